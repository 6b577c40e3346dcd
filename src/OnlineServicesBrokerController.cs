/*
 * Swaps the SpriteRenderer's material: GlitchOn applies GlitchMaterial, and GlitchOff puts back
 * StandardMaterial.
 */
using UnityEngine;

public class OnlineServicesBrokerController : MonoBehaviour {

    public Material StandardMaterial;
    public Material GlitchMaterial;

    public void GlitchOn()
    {
        this.transform.GetComponent<SpriteRenderer>().material = GlitchMaterial;
    }

    public void GlitchOff()
    {
        this.transform.GetComponent<SpriteRenderer>().material = StandardMaterial;
    }
}

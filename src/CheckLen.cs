using UnityEngine;

/// <summary>
/// Logs the current clip length of Animator layer 0 on every frame.
/// </summary>
public class CheckLen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("DONGO "+this.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length.ToString());
    }
}

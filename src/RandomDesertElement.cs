using UnityEngine;
using AC;

/// <summary>
/// Can place the object at a random height between two markers.
/// </summary>
public class RandomDesertElement : MonoBehaviour
{
    public GameObject MarkerTop;
    public GameObject MarkerBottom;
    public bool randomizePosition;
    // Start is called before the first frame update
    void Start()
    {


}

    // Update is called once per frame
    void Update()
    {
        
    }

    void RandomizePos(){
        // Random.Range with float bounds accepts them in either order.
        float y = Random.Range(MarkerTop.transform.position.y, MarkerBottom.transform.position.y);
        // The new position has x and z set to 0 before snapping, so only y comes from the markers.
        transform.position = PixelTools.SnapVector(new Vector3(0, y, 0), true);
     }
}

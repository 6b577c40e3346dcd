using UnityEngine;
using AC;

/// <summary>
/// Keeps the starting position so WobY can move around it.
/// </summary>
public class RotatingLetter : MonoBehaviour
{
    public float speed;
    Vector3 startPosition;
    public float wobYAmount;
    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        WobY();
    }

    void WobY()
    {
        // Swings between startPosition.y ± wobYAmount over a 2π-second period.
        var yOffset = wobYAmount * Mathf.Sin(Time.time);
        transform.position = (new Vector3(transform.position.x, startPosition.y + yOffset, transform.position.z));
    }
}

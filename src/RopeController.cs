/*
 * Builds and drives a physics rope behind the submarine. Start creates NodesNumber copies of
 * NodePrefab and joins each to the one before it through its spring, distance and fixed joints. It
 * pins the first node to RopeStart and the last to RopeAnchor. Each frame, Update moves RopeStart
 * to the player's position offset by XDistance and YDistance. It then recolors every node between
 * ColorA and ColorB by its vertical distance from FadeStart, and moves the anchor onto the player.
 */
using UnityEngine;

public class RopeController : MonoBehaviour
{
    public GameObject[] nodes;
    public GameObject NodePrefab;
    public GameObject RopeContainer;
    public GameObject RopeStart;
    public GameObject ThePlayer;
    public float XDistance;
    public float YDistance;
    public float GravityShift;
    public Vector2 SubmarineAttachPointOffset;
    public Color ColorA;
    public Color ColorB;
    public GameObject FadeStart;
    public float FadeDistance;
    public float FadeStep;
    public GameObject RopeAnchor;
    private Rigidbody2D AnchorRigidBody;
    public int NodesNumber = 256;
    void Start()
    {
        InitAnchor();
        FadeDistance = Mathf.Abs(FadeStart.transform.position.y);
        // Overrides any inspector value with the object of this exact name, which must exist or
        // the per-frame position reads throw.
        ThePlayer = GameObject.Find ("The Player (Submarine)");
        nodes = new GameObject[NodesNumber];
        for (int i = 0; i < NodesNumber; i++)
        {
            nodes [i] = GameObject.Instantiate (NodePrefab);
            if (i != 0) {
                // Each later node subtracts GravityShift once from the prefab's gravity scale:
                // prefab scale 1 and shift 0.2 give every node 0.8, not a growing offset.
                nodes [i].transform.GetComponent<Rigidbody2D> ().gravityScale = nodes [i].transform.GetComponent<Rigidbody2D> ().gravityScale - GravityShift;
                nodes [i].transform.GetComponent<SpringJoint2D> ().connectedBody = nodes [i - 1].transform.GetComponent<Rigidbody2D> ();
                nodes [i].transform.GetComponent<DistanceJoint2D> ().connectedBody = nodes [i - 1].transform.GetComponent<Rigidbody2D> ();

                nodes [i].transform.GetComponent<FixedJoint2D> ().connectedBody = nodes [i - 1].transform.GetComponent<Rigidbody2D> ();
            } else {
                // The first node has no predecessor, so its spring is off and its fixed and
                // distance joints attach to RopeStart, with the fixed joint's anchors zeroed and
                // auto-configuration off so it sits on RopeStart's origin.
                nodes [i].transform.GetComponent<SpringJoint2D> ().enabled = false;


                nodes [i].transform.GetComponent<FixedJoint2D> ().anchor = new Vector2 (0f, 0f);
                nodes [i].transform.GetComponent<FixedJoint2D> ().connectedAnchor = new Vector2 (0f, 0f);
                nodes [i].transform.GetComponent<FixedJoint2D> ().autoConfigureConnectedAnchor = false;
                nodes [i].transform.GetComponent<FixedJoint2D> ().connectedBody = RopeStart.GetComponent<Rigidbody2D>();
                nodes [i].transform.GetComponent<FixedJoint2D> ().enabled = true;
                nodes [i].transform.GetComponent<DistanceJoint2D> ().connectedBody = RopeStart.GetComponent<Rigidbody2D> ();
                nodes [i].transform.GetComponent<DistanceJoint2D> ().enabled = true;
            }
        }

        // Re-points the last node's fixed joint from its neighbour to RopeAnchor at
        // SubmarineAttachPointOffset, holding both rope ends. With NodesNumber 1, the single
        // node's fixed joint ends on the anchor while its distance joint stays on RopeStart.
        var fixedJoint = nodes [NodesNumber - 1].transform.GetComponent<FixedJoint2D> ();

        fixedJoint.anchor = SubmarineAttachPointOffset;
        fixedJoint.connectedBody = RopeAnchor.transform.GetComponent<Rigidbody2D> ();
        fixedJoint.enabled = true;
    }

    void Update()
    {

        MoveRopeStart ();
        DoGradient ();
        MoveAnchor ();


    }

    void MoveRopeStart()
    {
        var playerPos = ThePlayer.transform.position;
        Vector2 ropeStartPos = new Vector2 (playerPos.x + XDistance, playerPos.y + YDistance);
        // Writes the Rigidbody2D position directly, so the rope start jumps to the offset point,
        // while MoveAnchor goes through MovePosition.
        RopeStart.transform.GetComponent<Rigidbody2D> ().position = ropeStartPos;
    }

    void InitAnchor()
    {
        AnchorRigidBody = RopeAnchor.GetComponent<Rigidbody2D> ();
        MoveAnchor ();
    }

    void MoveAnchor()
    {
        AnchorRigidBody.MovePosition(new Vector2(ThePlayer.transform.position.x,ThePlayer.transform.position.y));
    }

    void DoGradient()
    {
        for (int i = 0; i < nodes.Length; i++) {
            float distance = Mathf.Abs (nodes [i].transform.position.y - FadeStart.transform.position.y);
            // lerper equals FadeStep divided by distance: with FadeStep 2, a node 10 units away
            // gets 0.2 toward ColorB. Nodes nearer than FadeStep give more than 1, and a distance
            // of 0 gives infinity; Color.Lerp clamps both to ColorB.
            var lerper = 1 / (distance / FadeStep);
            nodes [i].GetComponent<SpriteRenderer> ().color = Color.Lerp (ColorA, ColorB, lerper);
        }
    }
}

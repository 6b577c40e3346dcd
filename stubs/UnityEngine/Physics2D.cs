// Stand-in for UnityEngine's 2D physics: nothing is simulated. Bodies keep their position and settings; colliders and
// joints keep enabled and their fields.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public float gravityScale = 1f;

        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }

        /// <summary>
        /// The body jumps to the point at once here; Unity moves it during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 p) { position = p; }
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public sealed class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; public float edgeRadius; }

    public sealed class PolygonCollider2D : Collider2D
    {
        Vector2[][] paths = { new Vector2[0] };
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor, connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }

    public sealed class DistanceJoint2D : AnchoredJoint2D { public float distance = 1f; public bool autoConfigureDistance = true, maxDistanceOnly; }
    public sealed class SpringJoint2D : AnchoredJoint2D { public float distance = 1f, frequency, dampingRatio; public bool autoConfigureDistance = true; }
    public sealed class FixedJoint2D : AnchoredJoint2D { public float frequency, dampingRatio; }
}

// Stand-in for UnityEngine's 2D physics: nothing is simulated. Bodies keep their position and settings; colliders and
// joints keep enabled and their fields.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1f, drag, angularDrag = 0.05f, gravityScale = 1f, inertia;
        public bool isKinematic, simulated = true, freezeRotation, useAutoMass;
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;

        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public float rotation { get { return transform.eulerAngles.z; } set { transform.eulerAngles = new Vector3(0, 0, value); } }

        public void MovePosition(Vector2 p) { position = p; }
        public void MoveRotation(float angle) { rotation = angle; }
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.fixedDeltaTime / mass; }
        public void AddTorque(float torque) { angularVelocity += torque; }
        public bool IsSleeping() { return velocity == Vector2.zero; }
        public void WakeUp() { }
        public void Sleep() { velocity = Vector2.zero; }
    }

    public class PhysicsMaterial2D : Object { public float friction = 0.4f, bounciness; }

    public class Collider2D : Behaviour
    {
        public bool isTrigger, usedByEffector;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        public Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); } }
        public bool OverlapPoint(Vector2 point) { return false; }
    }

    public sealed class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public sealed class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; public float edgeRadius; }
    public sealed class CapsuleCollider2D : Collider2D { public Vector2 size = Vector2.one; }
    public sealed class EdgeCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }

    public sealed class PolygonCollider2D : Collider2D
    {
        Vector2[][] paths = { new Vector2[0] };
        public Vector2[] points { get { return paths[0]; } set { paths[0] = value; } }
        public int pathCount { get { return paths.Length; } set { System.Array.Resize(ref paths, value); for (int i = 0; i < value; i++) if (paths[i] == null) paths[i] = new Vector2[0]; } }
        public Vector2[] GetPath(int index) { return paths[index]; }
        public void SetPath(int index, Vector2[] points) { paths[index] = points; }
        public int GetTotalPointCount() { int n = 0; foreach (Vector2[] p in paths) n += p.Length; return n; }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public bool enableCollision;
        public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor, connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }

    public sealed class DistanceJoint2D : AnchoredJoint2D { public float distance = 1f; public bool autoConfigureDistance = true, maxDistanceOnly; }
    public sealed class SpringJoint2D : AnchoredJoint2D { public float distance = 1f, frequency, dampingRatio; public bool autoConfigureDistance = true; }
    public sealed class HingeJoint2D : AnchoredJoint2D { public bool useMotor, useLimits; }
    public sealed class FixedJoint2D : AnchoredJoint2D { public float frequency, dampingRatio; }
    public sealed class RelativeJoint2D : Joint2D { public float maxForce, maxTorque; }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return new RaycastHit2D(); }
        public static Collider2D OverlapPoint(Vector2 point) { return null; }
    }
}

// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider { }

    // What the host passes with OnCollisionEnter/Stay/Exit.
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public enum RigidbodyConstraints
    {
        FreezePositionY = 4,
        FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;

        public void MovePosition(Vector3 position) => transform.position = position;
    }
}

// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
namespace UnityEngine.AI
{
    // Walks straight to its destination at speed, one step per frame (StandInHost.RunFrames).
    public class NavMeshAgent : Behaviour
    {
        Vector3 dest;
        bool hasDest;

        public float speed = 3.5f;

        public bool SetDestination(Vector3 target) { dest = target; hasDest = true; return true; }

        internal void Move(float dt)
        {
            if (!enabled || !gameObject.activeInHierarchy || !hasDest) return;
            Vector3 pos = transform.position;
            if (Vector3.Distance(pos, dest) <= 0f) return;
            Vector3 next = Vector3.MoveTowards(pos, dest, speed * dt);
            Vector3 flat = new Vector3(next.x - pos.x, 0, next.z - pos.z);
            if (flat.sqrMagnitude > 1e-10f) transform.rotation = Quaternion.LookRotation(flat);
            transform.position = next;
        }
    }

    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
    }

    public static class NavMesh
    {
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            // Ignores areaMask and the navmesh: the path is just the two end points and always
            // succeeds, whereas Unity searches the baked navmesh and can fail.
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }

        public static int GetAreaFromName(string areaName) => areaName == "Walkable" ? 0 : areaName == "Not Walkable" ? 1 : areaName == "Jump" ? 2 : 3;
    }
}

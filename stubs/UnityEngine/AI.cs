// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
namespace UnityEngine.AI
{
    // Walks straight to its destination at speed, one step per frame (StandInHost.Step).
    public class NavMeshAgent : Behaviour
    {
        Vector3 dest;
        bool hasDest;

        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public Vector3 velocity { get; private set; }

        public Vector3 destination { get => hasDest ? dest : transform.position; set => SetDestination(value); }
        public bool hasPath => hasDest;
        public float remainingDistance => hasDest ? Vector3.Distance(transform.position, dest) : 0f;

        public bool SetDestination(Vector3 target) { dest = target; hasDest = true; return true; }
        public void ResetPath() { hasDest = false; velocity = Vector3.zero; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; hasDest = false; return true; }

        internal void Move(float dt)
        {
            velocity = Vector3.zero;
            if (!enabled || !gameObject.activeInHierarchy || !hasDest || isStopped) return;
            Vector3 pos = transform.position;
            if (Vector3.Distance(pos, dest) <= stoppingDistance) return;
            Vector3 next = Vector3.MoveTowards(pos, dest, speed * dt);
            Vector3 flat = new Vector3(next.x - pos.x, 0, next.z - pos.z);
            if (flat.sqrMagnitude > 1e-10f) transform.rotation = Quaternion.LookRotation(flat);
            transform.position = next;
            velocity = (next - pos) / dt;
        }
    }

    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }

        public static int GetAreaFromName(string areaName) => areaName == "Walkable" ? 0 : areaName == "Not Walkable" ? 1 : areaName == "Jump" ? 2 : 3;
    }
}

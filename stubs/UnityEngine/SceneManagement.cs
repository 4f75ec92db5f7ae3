// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; } = 0.9f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load is carried out at the end of the current frame (StandInHost.RunFrames), as Unity finishes it on a later frame.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            Engine.pendingLoads.Add((sceneBuildIndex, op));
            return op;
        }
    }
}

// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; } = 0.9f;
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Both loads are carried out at the end of the current frame (StandInHost.Step), as Unity finishes them on a later frame.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            Engine.pendingLoads.Add((sceneBuildIndex, op));
            return op;
        }

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingLoads.Add((sceneBuildIndex, null));
    }
}

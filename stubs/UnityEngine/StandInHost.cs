// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Host side of the stand-in: what Unity's player loop and scene loader would do. Nothing in the game calls it.
    public static class StandInHost
    {
        public static float FrameTime = 0.02f;
        public static List<Touch> Touches = new List<Touch>();
        public static Vector3 MousePosition;

        public static int CurrentScene => Engine.currentScene;

        public static void Reset()
        {
            Engine.Reset();
            Random.InitState(Random.DefaultSeed);
            Touches = new List<Touch>();
            MousePosition = Vector3.zero;
            GUI.lastLabel = null;
        }

        public static void RegisterScene(int index, Action build) => Engine.scenes[index] = build;
        public static void LoadScene(int index) => Engine.LoadSceneNow(index);

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Engine.Step();
        }

        public static void RunSeconds(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            RunFrames(n);
        }
    }
}

// Stand-in for the Unity engine, written for this project: scenes by build index, loaded at the start
// of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;
        static int pending = -1;

        /// <summary>Adds a scene at the next build index, with the method that builds its objects.</summary>
        public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int buildIndex) { pending = buildIndex; }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            int index = pending;
            pending = -1;
            foreach (var g in Engine.roots.Where(r => !r.persistent).ToList()) Engine.DestroyNow(g);
            active = new Scene { name = scenes[index].name, buildIndex = index };
            Engine.building = true;
            try { scenes[index].build(); }
            finally { Engine.building = false; }
            Engine.Wake();
        }

        internal static void Clear()
        {
            scenes.Clear();
            active = new Scene();
            pending = -1;
        }
    }
}

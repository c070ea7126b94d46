// Stands in for the Unity engine's scene loading; the host registers one builder per build index.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static Action[] scenes;
        static int? pending;
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// Loads at the end of the frame, as the engine does.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending is int index)
                Load(index);
        }

        internal static void Load(int index)
        {
            Unload(false);
            Runtime.loading = true;
            int first = Runtime.objects.Count;
            scenes[index]();
            Runtime.loading = false;
            active = new Scene { buildIndex = index };
            foreach (GameObject built in Runtime.objects.Skip(first).ToList())
            {
                if (built.activeInHierarchy)
                    built.components.ForEach(Runtime.Enable);
            }
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        /// <summary>
        /// Drops every object but those kept by DontDestroyOnLoad (all of them when starting over),
        /// disabling the active ones; objects made while disabling go too.
        /// </summary>
        internal static void Unload(bool everything)
        {
            pending = null;
            List<GameObject> dropped;
            while ((dropped = Runtime.objects.Where(g => everything || !Root(g).kept).ToList()).Count > 0)
            {
                Runtime.objects.RemoveAll(dropped.Contains);
                foreach (GameObject g in dropped)
                {
                    g.destroyed = true;
                    if (g.activeInHierarchy)
                        g.components.ForEach(Runtime.Disable);
                }
            }
        }

        static GameObject Root(GameObject g)
        {
            return g.transform.parent == null ? g : Root(g.transform.parent.gameObject);
        }
    }
}

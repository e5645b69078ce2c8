// Stand-in for the Unity engine's UnityEngine.SceneManagement (scenes are built by the host's registered builders).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int pendingIndex = -1;
        static AsyncOperation pendingOp;

        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pendingIndex = sceneBuildIndex;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        internal static void Reset()
        {
            builders.Clear();
            pendingIndex = -1;
            pendingOp = null;
        }

        // End of frame: destroy every root not kept by DontDestroyOnLoad, then build the scene.
        internal static void ProcessPending()
        {
            if (pendingOp == null || !pendingOp.allowSceneActivation) return;
            int index = pendingIndex;
            AsyncOperation op = pendingOp;
            pendingIndex = -1;
            pendingOp = null;
            foreach (GameObject r in Engine.roots.ToArray()) if (!r.keep) Engine.DestroyNow(r);
            if (builders.TryGetValue(index, out Action build))
            {
                Engine.BeginDefer();
                try { build(); }
                catch (Exception e) { Debug.LogException(e); }
                finally { Engine.EndDefer(); }
            }
            else Debug.LogError($"Scene with build index {index} couldn't be loaded: no builder is registered for it.");
            op.Finish();
        }
    }
}

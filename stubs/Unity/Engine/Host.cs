// The host's part of the engine stand-in (not Unity API): scene builders, the frame loop, clicks and reset.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static double lastFrame = -1;
        static PointerEventData pointerData;
        internal static GameObject pressed;

        // Set by Application.Quit(); the start reads it.
        public static bool QuitRequested { get; set; }

        public static void RegisterScene(int index, Action build) => SceneManager.builders[index] = build;
        public static void LoadScene(int index) => SceneManager.LoadScene(index);

        // A blank object for scene builders.
        public static GameObject CreateBlank(string name, Transform parent = null)
        {
            GameObject g = new GameObject(name) { isBlank = true };
            if (parent != null) g.transform.SetParent(parent, false);
            return g;
        }

        // Runs an action on the main thread at the start of the next frame (thread-safe).
        public static void Post(Action action) => posted.Enqueue(action);

        // Runs exactly one frame now.
        public static void Step()
        {
            double now = Time.clock.Elapsed.TotalSeconds;
            float dt = lastFrame < 0 ? 1f / Math.Max(1, Application.targetFrameRate) : (float)(now - lastFrame);
            lastFrame = now;
            Time.frameCount++;
            // The frame time is not capped in this stub, while Unity limits deltaTime to
            // Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            while (posted.TryDequeue(out Action a))
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            Engine.RunStarts();
            if (pressed != null) Pointer();
            float keep = Time.deltaTime;
            // FixedUpdate runs exactly once per Step, with deltaTime set to fixedDeltaTime. Unity
            // instead runs it zero or more times per frame to keep pace with elapsed time.
            Time.deltaTime = Time.fixedDeltaTime;
            Engine.RunFixedUpdate();
            Time.deltaTime = keep;
            Engine.RunUpdate();
            Engine.RunCoroutines();
            Engine.RunLateUpdate();
            Engine.RunEndOfFrame();
            SceneManager.ProcessPending();
        }

        // Runs frames in real time at Application.targetFrameRate for that long (or until Application.Quit).
        public static void Run(float seconds) => RunUntil(() => false, seconds);

        // Runs frames in real time until done() is true (returns true) or the time is up (returns false).
        public static bool RunUntil(Func<bool> done, float timeoutSeconds)
        {
            double end = Time.clock.Elapsed.TotalSeconds + timeoutSeconds;
            while (true)
            {
                if (done()) return true;
                if (QuitRequested || Time.clock.Elapsed.TotalSeconds >= end) return false;
                double frameStart = Time.clock.Elapsed.TotalSeconds;
                Step();
                double wait = 1.0 / Math.Max(1, Application.targetFrameRate) - (Time.clock.Elapsed.TotalSeconds - frameStart);
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(Math.Min(wait, Math.Max(0, end - Time.clock.Elapsed.TotalSeconds))));
            }
        }

        // Presses the pointer on this object in one frame and releases it in the next.
        public static void Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogWarning($"Click: '{(go is null ? "null" : go.name)}' is not an active object.");
                return;
            }
            pressed = go;
            try
            {
                Input.pointer = 1;
                Step();
                Input.pointer = 3;
                Step();
            }
            finally
            {
                Input.pointer = 0;
                pressed = null;
                pointerData = null;
            }
        }

        static void Pointer()
        {
            GameObject go = pressed;
            if (Input.pointer == 1)
            {
                Vector2 pos = Input.mousePosition;
                pointerData = new PointerEventData(null) { position = pos };
                for (Transform t = go.transform; t != null; t = t.parent) pointerData.hovered.Add(t.gameObject);
                GameObject down = ExecuteEvents.GetEventHandler<IPointerDownHandler>(go);
                if (down != null) ExecuteEvents.Execute(down, pointerData, ExecuteEvents.pointerDownHandler);
                pointerData.pointerPress = down != null ? down : ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
                // OnMouseDown goes straight to the scripts on the pressed object, while Unity
                // picks the receiver by a raycast that needs a collider on the object.
                MouseMessage(go, "OnMouseDown");
            }
            else if (Input.pointer == 3 && pointerData != null)
            {
                GameObject press = pointerData.pointerPress;
                if (press != null) ExecuteEvents.Execute(press, pointerData, ExecuteEvents.pointerUpHandler);
                GameObject clickHandler = go ? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go) : null;
                if (press != null && press == clickHandler)
                    ExecuteEvents.Execute(press, pointerData, ExecuteEvents.pointerClickHandler);
                if (go)
                {
                    MouseMessage(go, "OnMouseUp");
                    MouseMessage(go, "OnMouseUpAsButton");
                }
            }
        }

        static void MouseMessage(GameObject go, string message)
        {
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Engine.Call(mb, message);
        }

        // Destroys every object and clears scenes, registrations, PlayerPrefs and queues.
        public static void Reset()
        {
            Engine.Reset();
            SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.DeleteAll();
            while (posted.TryDequeue(out _)) { }
            Input.pointer = 0;
            pressed = null;
            pointerData = null;
            QuitRequested = false;
            Time.timeScale = 1f;
            lastFrame = -1;
        }
    }
}

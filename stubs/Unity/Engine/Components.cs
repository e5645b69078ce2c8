// Stand-in for the Unity engine's plain components (rendering, audio, animation, camera): they keep values only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material materialF;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Fixed at one Sprites/Default material made on first read, and a set material comes back
        /// as is; Unity instead hands out a copy of the shared material.
        /// </summary>
        public Material material { get => materialF ?? (materialF = new Material(Shader.Find("Sprites/Default"))); set => materialF = value; }
        public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, Math.Max(0, value)); }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool useWorldSpace { get; set; } = true;
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Camera : Behaviour
    {
        // The enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                // Unity returns null when no enabled camera is tagged MainCamera; only this stub
                // falls back to another camera.
                Camera any = null;
                foreach (Object o in Engine.FindAll(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (!c.enabledF) continue;
                    if (c.go.CompareTag("MainCamera")) return c;
                    if (any == null) any = c;
                }
                return any;
            }
        }
        public float orthographicSize { get; set; } = 5f;

        // Orthographic, centred on the camera; one screen height spans 2 * orthographicSize.
        float UnitsPerPixel => orthographicSize * 2f / Screen.height;
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
            => transform.TransformPoint(new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, position.z));
        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
    }

    public sealed class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length) && isActiveAndEnabled;
        public void Play() { startedAt = Time.time; }
        public void Stop() { startedAt = -1f; }
    }

    public sealed class Animation : Behaviour
    {
        string playing;
        float endsAt;
        public bool isPlaying => playing != null && Time.time < endsAt;
        // A clip lasts one second.
        public bool Play() => Play("default");
        public bool Play(string animation)
        {
            // Any name plays and true is returned; Unity returns false when the named animation
            // cannot be played.
            playing = animation;
            endsAt = Time.time + 1f;
            return true;
        }
        public void Stop() { playing = null; }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float normalized;
        public bool IsName(string name) => Animator.StringToHash(name) == hash;
        public float length => 1f;
        public float normalizedTime => normalized;
    }

    // A trigger enters the state of the same name; a state lasts one second (normalizedTime reaches 1).
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        int state = StringToHash("Idle");
        float stateStart;
        public float speed { get; set; } = 1f;
        /// <summary>
        /// Unity's hash is the same in every run; string.GetHashCode can differ between processes
        /// on modern .NET.
        /// </summary>
        public static int StringToHash(string name) => name == null ? 0 : name.GetHashCode();
        public void SetTrigger(string name) { state = StringToHash(name); stateStart = Time.time; }
        public void ResetTrigger(string name) { }
        public void SetBool(string name, bool value) => bools[name] = value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => new AnimatorStateInfo { hash = state, normalized = (Time.time - stateStart) * speed };
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

// Stand-in for the Unity engine's Transform and RectTransform (hierarchy and TRS math; headless).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public partial class Transform : Component, IEnumerable
    {
        internal Transform parentF;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPositionF;
        Quaternion localRotationF = Quaternion.identity;
        Vector3 localScaleF = Vector3.one;

        public Vector3 localPosition { get => localPositionF; set => localPositionF = value; }
        public Vector3 localScale { get => localScaleF; set => localScaleF = value; }
        public Vector3 localEulerAngles { get => localRotationF.eulerAngles; set => localRotationF = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => parentF == null ? localPositionF : parentF.TransformPoint(localPositionF);
            set => localPositionF = parentF == null ? value : parentF.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentF == null ? localRotationF : parentF.rotation * localRotationF;
            set => localRotationF = parentF == null ? value : Quaternion.Inverse(parentF.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Private in this stub, unlike Unity, where lossyScale is public; it multiplies local
        /// scales up the parent chain.
        /// </summary>
        Vector3 lossyScale => parentF == null ? localScaleF : Vector3.Scale(parentF.lossyScale, localScaleF);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        /// <summary>
        /// Composes position, rotation and the product of scales separately, so for a rotated child
        /// under a non-uniformly scaled parent it can differ from Unity, which applies the full
        /// local-to-world matrix.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 TransformVector(Vector3 v) => rotation * Vector3.Scale(lossyScale, v);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
        }

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo)
            => position += relativeTo == Space.World ? translation : rotation * translation;
        public void Rotate(Vector3 eulers) => localRotationF = localRotationF * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        public Transform parent { get => parentF; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentF) if (t == p) return true; return false; }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p != null && p.IsChildOf(this)) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool wasActive = go.activeInHierarchy;
            if (parentF != null) parentF.children.Remove(this);
            else Engine.RemoveRoot(go);
            parentF = p;
            if (p != null) { p.children.Add(this); go.isAsset = p.go.isAsset; }
            else Engine.AddRoot(go);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScaleF = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
            }
            if (go.activeInHierarchy != wasActive) Engine.ActivationChanged(go, !wasActive);
        }
        public int GetSiblingIndex() => parentF != null ? parentF.children.IndexOf(this) : Engine.RootIndex(go);
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here, unlike Unity, which reorders the scene's root
            // objects.
            if (parentF == null) return;
            List<Transform> list = parentF.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // Finds a descendant by path ("a/b"); on a blank object each missing child is created, blank.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children) if (!c.destroyed && c.go.name == part) { next = c; break; }
                if (next == null && t.go.isBlank) next = Engine.BlankChild(t.go, part).tr;
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        internal virtual void CopyFrom(Transform s)
        {
            localPositionF = s.localPositionF;
            localRotationF = s.localRotationF;
            localScaleF = s.localScaleF;
        }
    }

    // Anchors stay at the parent's centre: anchoredPosition is the local x/y and the size is sizeDelta.
    public sealed partial class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                Vector2 d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
            }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                Vector2 d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += Vector2.Scale(d, pivot);
            }
        }
        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            if (s is RectTransform r) { pivot = r.pivot; sizeDelta = r.sizeDelta; }
        }
    }
}

// Stand-in for the Unity engine's Transform (plain replacement; draws nothing).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Position is the parent's position plus the local one; rotation and scale are not applied to children.
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform() { }

        public Vector3 position
        {
            get => parentTr == null ? localPosition : parentTr.position + localPosition;
            set { localPosition = parentTr == null ? value : value - parentTr.position; }
        }
        public Quaternion rotation
        {
            get => parentTr == null ? localRotation : parentTr.rotation * localRotation;
            set { localRotation = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set { localRotation = Quaternion.Euler(value); } }

        public Transform parent { get => parentTr; set { SetParent(value, true); } }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this || (p != null && p.IsChildOf(this))) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            Scene.ActivationChanged(go, was);
        }

        public Transform root { get { var t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
        public int childCount => children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, whereas Unity
        /// raises its own exception for a child index out of bounds.
        /// </summary>
        public Transform GetChild(int index) => children[index];
        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parentTr) if (t == p) return true;
            return false;
        }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var seg in n.Split('/'))
            {
                if (seg.Length == 0) continue;
                t = t.children.Find(c => c.go.name == seg);
                if (t == null) return null;
            }
            return t;
        }

        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}

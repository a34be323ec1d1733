// Stand-in for Unity's UnityEngine.Transform: the hierarchy, local and world position, rotation and scale, child lookup.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public sealed class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children_ = new List<Transform>();
        Transform parent_;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parent_; }
            set
            {
                Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
                SetParentRaw(value);
                position = pos; rotation = rot;
                Vector3 ps = parent_ == null ? Vector3.one : parent_.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }

        internal void SetParentRaw(Transform p)
        {
            bool wasActive = gameObject_.activeInHierarchy;
            if (parent_ != null) parent_.children_.Remove(this);
            else Engine.roots_.Remove(gameObject_);
            parent_ = p;
            if (p != null) p.children_.Add(this);
            else if (!gameObject_.asset_ && !gameObject_.destroyed_) Engine.roots_.Add(gameObject_);
            if (p != null && p.gameObject_.asset_) gameObject_.asset_ = true;
            bool isActive = gameObject_.activeInHierarchy;
            if (wasActive != isActive) Engine.ActivationChanged(gameObject_, isActive);
        }

        internal void CopyLocal(Transform t) { localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale; }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
        public Quaternion rotation
        {
            get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
            set
            {
                if (value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0) value = Quaternion.identity;  // Unity normalizes what it's given: new Quaternion() turns nothing
                localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
            }
        }
        public Vector3 position
        {
            get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
            set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Transform root { get { return parent_ == null ? this : parent_.root; } }
        public int childCount { get { return children_.Count; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        public void Translate(Vector3 t) { position = position + rotation * t; }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        public Transform GetChild(int index) { return children_[index]; }

        // A child by name, or a path of names joined by '/', inactive ones included.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children_) if (c.gameObject_.name == part && !c.destroyed_) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public IEnumerator GetEnumerator() { return children_.ToArray().GetEnumerator(); }
    }
}

// Stand-in for Unity's UnityEngine.Transform: hierarchy, local and world position and scale (rotation is only stored).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount { get { return mChildren.Count; } }
        public Vector3 lossyScale { get { return mParent is null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return mParent is null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
            set { localPosition = mParent is null ? value : Divide(value - mParent.position, mParent.lossyScale); }
        }

        // Like Unity, re-parenting keeps the world position and scale.
        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (ReferenceEquals(value, mParent)) return;
                Vector3 worldPosition = position, worldScale = lossyScale;
                SetParentRaw(value);
                position = worldPosition;
                localScale = value is null ? worldScale : Divide(worldScale, value.lossyScale);
                Lifecycle.Sync(gameObject);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            mParent?.mChildren.Remove(this);
            mParent = value;
            value?.mChildren.Add(this);
        }

        public Transform GetChild(int index) { return mChildren[index]; }

        // A child by name, or a path of child names separated by '/'.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                t = t.mChildren.Find(c => c.name == part);
                if (t is null) return null;
            }
            return t;
        }

        // Over a snapshot, so scripts may destroy or move children while iterating.
        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}

// Stand-in for Unity's Transform and RectTransform: a tree of objects with positions. World
// position is the parent's world position plus the local position (rotation and scale do not move
// children here); a RectTransform's anchoredPosition is its local x and y.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [System.NonSerialized] private Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException; Unity throws a
        /// UnityException for it.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public bool IsChildOf(Transform ancestor) { return this == ancestor || (parentTransform != null && parentTransform.IsChildOf(ancestor)); }
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy && gameObject.Live;
            SetParentSilently(newParent, worldPositionStays);
            bool now = gameObject.activeInHierarchy && gameObject.Live;
            if (was && !now) Engine.Deactivate(gameObject);
            else if (!was && now) Engine.Activate(gameObject);
        }

        internal void SetParentSilently(Transform newParent, bool worldPositionStays)
        {
            if (newParent == null) gameObject.scene = gameObject.scene;
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Enumeration runs over a copy of the children taken at this call, so reparenting inside a
        /// foreach skips nothing; Unity's enumerator reads the live child list by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}

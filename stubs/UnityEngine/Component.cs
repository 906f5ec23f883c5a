// Stand-in for Unity's Component/Behaviour/Transform/RectTransform (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectValue;
        [NonSerialized] internal bool destroying;

        public GameObject gameObject => gameObjectValue;
        public Transform transform => gameObjectValue?.transform;
        public override string name { get => gameObjectValue?.name; set { if (gameObjectValue != null) gameObjectValue.name = value; } }

        public T GetComponent<T>() => gameObjectValue.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObjectValue.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObjectValue.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObjectValue.GetComponentsInChildren<T>(includeInactive);

        /// <summary>Called when the GameObject's active state may have changed (Behaviour dispatches messages).</summary>
        internal virtual void Refresh() { }

        internal virtual void Destroy()
        {
            if (destroyed) return;
            destroying = true;
            Refresh();
            destroyed = true;
            if (!(this is Transform)) gameObjectValue?.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledValue = true;
        [NonSerialized] internal bool awoken, live;

        public bool enabled
        {
            get => enabledValue;
            set { if (enabledValue == value) return; enabledValue = value; if (gameObjectValue != null) Refresh(); }
        }

        internal override void Refresh()
        {
            bool active = !destroying && gameObjectValue != null && gameObjectValue.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                OnAwake();
                active = !destroying && gameObjectValue.activeInHierarchy;
            }
            bool shouldLive = active && enabledValue;
            if (shouldLive && !live) { live = true; OnBecameEnabled(); }
            else if (!shouldLive && live) { live = false; OnBecameDisabled(); }
            if (!active) OnBecameInactive();
        }

        internal virtual void OnAwake() { }
        internal virtual void OnBecameEnabled() { }
        internal virtual void OnBecameDisabled() { }
        internal virtual void OnBecameInactive() { }
    }

    /// <summary>World position = parent position + parent rotation * local position (parent scale is ignored); world rotation = parent rotation * local rotation.</summary>
    public class Transform : Component
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Transform parentValue;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentValue == null ? localPosition : parentValue.position + parentValue.rotation * localPosition;
            set => localPosition = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position);
        }

        public Quaternion rotation
        {
            get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
            set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        internal Vector3 lossyScale
        {
            get
            {
                var s = localScale;
                // This multiplies per axis and ignores rotation, while Unity's lossyScale also
                // reflects rotated scaled parents, so the two differ once a scaled parent is
                // rotated.
                for (var p = parentValue; p != null; p = p.parentValue) s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
                return s;
            }
        }

        public Transform parent { get => parentValue; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public bool IsChildOf(Transform ancestor)
        {
            for (var t = this; t != null; t = t.parentValue)
                if (t == ancestor) return true;
            return false;
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            for (var p = newParent; p != null; p = p.parentValue)
                if (p == this) throw new InvalidOperationException("A transform cannot be parented to itself or its descendant.");
            var worldPosition = position;
            var worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            AttachTo(newParent);
            // Only world position and rotation are kept here; Unity's SetParent with
            // worldPositionStays also adjusts localScale so the world scale stays the same.
            if (worldPositionStays) { position = worldPosition; rotation = worldRotation; }
            if (wasActive != gameObject.activeInHierarchy) gameObject.RefreshTree();
        }

        internal void AttachTo(Transform newParent)
        {
            parentValue?.children.Remove(this);
            parentValue = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>Finds a descendant by a "/"-separated path of child names (inactive children included).</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var child in current.children)
                    if (child.name == part) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var direction = worldPosition - position;
            if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction, worldUp);
        }

        internal void CopyLocal(Transform source)
        {
            localPosition = source.localPosition;
            localRotation = source.localRotation;
            localScale = source.localScale;
        }
    }

    /// <summary>Every GameObject's transform; the anchored position is the local position (anchors and pivot at the centre).</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }

        internal void CopyLocal(RectTransform source)
        {
            base.CopyLocal(source);
            anchorMin = source.anchorMin;
            anchorMax = source.anchorMax;
            sizeDelta = source.sizeDelta;
        }
    }
}

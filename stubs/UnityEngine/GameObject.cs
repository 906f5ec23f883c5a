// Stand-in for UnityEngine.GameObject (Unity engine): components, activation (Awake/OnEnable/OnDisable dispatch) and lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rectTransform;
        internal bool activeSelfValue = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            rectTransform = new RectTransform();
            Attach(rectTransform);
            Host.objects.Add(this);
        }

        public Transform transform => rectTransform;
        public GameObject gameObject => this;
        public int layer { get; set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (rectTransform.parent == null || rectTransform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy) RefreshTree();
        }

        /// <summary>Brings every component of this subtree in line with its current active state (depth first, in child order).</summary>
        internal void RefreshTree()
        {
            foreach (var c in components.ToArray())
                if (!c.destroyed && c.gameObject == this) c.Refresh();
            foreach (var child in rectTransform.children.ToArray())
                if (child.parent == rectTransform) child.gameObject.RefreshTree();
        }

        internal void Attach(Component c)
        {
            c.gameObjectValue = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(Transform).IsAssignableFrom(typeof(T))) throw new InvalidOperationException("A GameObject has exactly one Transform.");
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (activeInHierarchy) c.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.destroyed && c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            var found = new List<T>();
            Collect(found, false, true);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive, false);
            return found.ToArray();
        }

        bool Collect<T>(List<T> found, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return false;
            foreach (var c in components)
                if (!c.destroyed && c is T t) { found.Add(t); if (firstOnly) return true; }
            foreach (var child in rectTransform.children)
                if (child.gameObject.Collect(found, includeInactive, firstOnly) && firstOnly) return true;
            return false;
        }

        /// <summary>
        /// This tears the subtree down at once, children first; Unity's Object.Destroy instead
        /// leaves the object in place until the current frame's update loop has finished.
        /// </summary>
        internal void Destroy()
        {
            if (destroyed) return;
            foreach (var child in rectTransform.children.ToArray()) child.gameObject.Destroy();
            bool wasActive = activeInHierarchy;
            activeSelfValue = false;
            if (wasActive) RefreshTree();
            foreach (var c in components.ToArray()) c.Destroy();
            rectTransform.AttachTo(null);
            destroyed = true;
            Host.objects.Remove(this);
        }
    }
}

// Stand-in for UnityEngine.Object (Unity engine): destroyed-equals-null semantics, Instantiate (hierarchy cloning) and DestroyImmediate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName;
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>A copy of a non-GameObject asset (Material overrides it).</summary>
        internal virtual Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, false, t => { t.position = position; t.rotation = rotation; });
        }

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            return Clone(original, parent, worldPositionStays, null);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go: go.Destroy(); break;
                case Transform _: Debug.Log("Destroying the transform component is not permitted. Destroy the GameObject instead."); break;
                case Component c: c.Destroy(); break;
                default: obj.destroyed = true; break;
            }
        }

        static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<Transform> place)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            if (place != null) place(root.transform);
            if (parent != null)
            {
                if (worldPositionStays) { root.transform.position = source.transform.position; root.transform.rotation = source.transform.rotation; }
                root.transform.SetParent(parent, worldPositionStays);
            }
            root.SetActive(source.activeSelf);
            return original is Component ? map[original] : root;
        }

        /// <summary>New GameObjects and blank components mirroring the source hierarchy; the root starts inactive.</summary>
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.activeSelfValue = false;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            go.rectTransform.CopyLocal(source.rectTransform);
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.activeSelfValue = child.gameObject.activeSelf;
                childCopy.transform.AttachTo(go.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied except [NonSerialized] ones declared in this
                    // stub assembly, so private fields without [SerializeField] and
                    // [NonSerialized] fields of game scripts carry over to the clone; Unity's
                    // Instantiate copies only serialized fields and leaves the rest at their
                    // initial values.
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) && field.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                    field.SetValue(to, CloneValue(field.GetValue(from), map));
                }
            }
        }

        /// <summary>Remaps references into the cloned hierarchy; arrays, lists and events get their own copies.</summary>
        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < arrayCopy.Length; i++) arrayCopy.SetValue(CloneValue(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) listCopy.Add(CloneValue(item, map));
                    return listCopy;
                case UnityEventBase unityEvent: return unityEvent.Clone(d => RemapDelegate(d, map));
                // Delegates are copied, retargeted to the clone when they have a single target
                // inside the hierarchy; Unity does not serialize delegate fields, so its clone
                // keeps the field's initial value.
                case Delegate d: return RemapDelegate(d, map);
                // Any other reference, such as a plain [Serializable] class instance or a
                // dictionary, is shared with the original; Unity gives each clone its own copy of
                // a serializable class and does not copy a dictionary.
                default: return value;
            }
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            if (d.Target is Object target && map.TryGetValue(target, out var mapped) && d.GetInvocationList().Length == 1)
                return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
            return d;
        }
    }
}

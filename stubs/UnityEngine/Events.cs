// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        /// <summary>A new event of the same type with the same listeners (each passed through remap); used by Instantiate.</summary>
        internal abstract UnityEventBase Clone(Func<Delegate, Delegate> remap);
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }

        /// <summary>
        /// The copy keeps the runtime listeners; Unity's Instantiate drops listeners added with
        /// AddListener and keeps only persistent ones.
        /// </summary>
        internal override UnityEventBase Clone(Func<Delegate, Delegate> remap)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (var l in listeners) copy.listeners.Add((UnityAction)remap(l));
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }

        internal override UnityEventBase Clone(Func<Delegate, Delegate> remap)
        {
            var copy = (UnityEvent<T0>)Activator.CreateInstance(GetType(), true);
            foreach (var l in listeners) copy.listeners.Add((UnityAction<T0>)remap(l));
            return copy;
        }
    }
}

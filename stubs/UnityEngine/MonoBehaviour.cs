// Stand-in for Unity's MonoBehaviour, messages found by reflection, and coroutines (Coroutine, YieldInstruction, WaitForSeconds, WaitForSecondsRealtime).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Host calls the messages here, found by reflection and cached per type and name, and
    /// Host.Step resumes each ready coroutine once per frame after Update. StartCoroutine runs the
    /// first step at once. A coroutine ends when its enumerator stack empties, when it throws, or
    /// when it is stopped; stopping one resumes the coroutines waiting on it.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        [NonSerialized] internal bool started;

        /// <summary>The instance method of that name declared on this class or a base class (public or private), or null.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) { found = m; break; }
            return methods[(type, name)] = found;
        }

        /// <summary>Calls the message if the script has it; exceptions are logged and recorded, as Unity does.</summary>
        internal bool SendMessage(string name, object argument = null)
        {
            var method = FindMethod(GetType(), name);
            if (method == null) return false;
            var parameters = method.GetParameters();
            if (parameters.Length == 1 && argument != null && !parameters[0].ParameterType.IsInstanceOfType(argument)) return false;
            Host.Run(() => method.Invoke(this, parameters.Length == 0 ? null : new[] { argument }), GetType().Name + "." + name);
            return true;
        }

        internal override void OnAwake() => SendMessage("Awake");
        internal override void OnBecameEnabled() => SendMessage("OnEnable");
        internal override void OnBecameDisabled() => SendMessage("OnDisable");
        internal override void OnBecameInactive() => StopAllCoroutines();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                // Unity reports this case with an error log; this stub writes it with Debug.Log
                // instead, and in both the call returns null.
                Debug.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routine?.Stop();

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Host.coroutines.ToArray())
                if (c.owner == this && c.root == routine) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Host.coroutines.ToArray())
                if (c.owner == this) c.Stop();
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A wait in unscaled time: it runs out while timeScale is 0.</summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of enumerators (nested IEnumerator yields run inside it) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool done;
        internal Coroutine waitingOn;
        internal int yieldFrame;
        internal float? resumeAt;
        internal bool realtime;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            this.root = root;
            stack.Push(root);
        }

        internal bool Ready => !done && waitingOn == null && Host.frameCount > yieldFrame && (resumeAt == null || (realtime ? Time.unscaledTime : Time.time) >= resumeAt.Value);

        /// <summary>Runs the body up to its next yield.</summary>
        internal void Advance()
        {
            waitingOn = null;
            resumeAt = null;
            while (!done)
            {
                var top = stack.Peek();
                bool moved = false;
                if (!Host.Run(() => moved = top.MoveNext(), owner.GetType().Name + " coroutine")) { Stop(); return; }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                yieldFrame = Host.frameCount;
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case Coroutine other when !other.done: waitingOn = other; other.waiters.Add(this); return;
                    case Coroutine _: continue;
                    case WaitForSeconds wait: resumeAt = Time.time + wait.seconds; realtime = false; return;
                    case WaitForSecondsRealtime wait: resumeAt = Time.unscaledTime + wait.seconds; realtime = true; return;
                    default: return;
                }
            }
        }

        internal void Stop()
        {
            if (done) return;
            done = true;
            Host.coroutines.Remove(this);
            foreach (var waiter in waiters.ToArray())
                if (!waiter.done && waiter.waitingOn == this) waiter.Advance();
            waiters.Clear();
        }
    }
}

// Stand-in for Unity's Animator, RuntimeAnimatorController, AnimationClip and AnimationEvent: plays clip time and fires events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName { get; set; }
        public Object objectReferenceParameter { get; set; }
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        public AnimationClip() { }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }

        public float length { get; set; }
        public AnimationEvent[] events => eventList.ToArray();
        public void AddEvent(AnimationEvent evt) => eventList.Add(evt);
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController() { }
        public RuntimeAnimatorController(params AnimationClip[] clips) { animationClips = clips ?? new AnimationClip[0]; }

        public AnimationClip[] animationClips { get; } = new AnimationClip[0];
    }

    /// <summary>
    /// When enabled it starts the controller's first clip; each frame the clip
    /// time grows by scaled delta * speed and each event whose time is passed fires once, calling functionName on the
    /// MonoBehaviours of this GameObject.
    /// </summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly HashSet<AnimationEvent> fired = new HashSet<AnimationEvent>();
        [NonSerialized] AnimationClip clip;
        [NonSerialized] float clipTime;
        RuntimeAnimatorController controller;

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; if (live) StartClip(controller?.animationClips.FirstOrDefault()); }
        }

        /// <summary>Layers and parameters only blend what is drawn; nothing is drawn here.</summary>
        public void SetLayerWeight(int layerIndex, float weight) { }
        public void SetFloat(string name, float value) { }
        /// <summary>As the trigger's transition, a clip of that name, if the controller has one, starts playing.</summary>
        public void SetTrigger(string name)
        {
            var named = controller?.animationClips.FirstOrDefault(c => c != null && c.name == name);
            if (named != null) StartClip(named);
        }

        /// <summary>A clip of that name, if the controller has one, starts playing.</summary>
        public void Play(string stateName)
        {
            var named = controller?.animationClips.FirstOrDefault(c => c != null && c.name == stateName);
            if (named != null) StartClip(named);
        }

        internal override void OnBecameEnabled() => StartClip(controller?.animationClips.FirstOrDefault());

        void StartClip(AnimationClip c)
        {
            clip = c;
            clipTime = 0f;
            fired.Clear();
        }

        internal void Advance(float deltaTime)
        {
            var current = clip;
            if (current == null) return;
            clipTime += deltaTime * speed;
            foreach (var e in current.events)
            {
                if (fired.Contains(e) || clipTime < e.time) continue;
                fired.Add(e);
                bool received = false;
                foreach (var m in gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    var method = MonoBehaviour.FindMethod(m.GetType(), e.functionName);
                    if (method == null) continue;
                    received = true;
                    var parameters = method.GetParameters();
                    var args = parameters.Length == 0 ? null : new object[] { parameters[0].ParameterType.IsInstanceOfType(e.objectReferenceParameter) ? e.objectReferenceParameter : null };
                    Host.Run(() => method.Invoke(m, args), m.GetType().Name + "." + e.functionName);
                }
                if (!received) Debug.Log("AnimationEvent '" + e.functionName + "' on animation '" + current.name + "' has no receiver!");
                if (!live || clip != current) return;
            }
        }
    }
}

// Stand-in for Unity's AudioSource and AudioClip; no sound device, only the playing state.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name, float lengthSeconds) { this.name = name; length = lengthSeconds; }

        public float length { get; }
    }

    /// <summary>isPlaying holds from Play until Stop, or for a non-looping clip until its length has passed in unscaled time.</summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;

        public bool isPlaying => playing && live && clip != null && (loop || Time.unscaledTime - startedAt < clip.length);

        public void Play()
        {
            if (clip == null || !live) return;
            playing = true;
            startedAt = Time.unscaledTime;
        }

        public void Stop() => playing = false;

        internal override void OnBecameDisabled() => playing = false;
    }
}

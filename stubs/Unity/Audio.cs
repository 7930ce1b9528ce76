// Stands in for UnityEngine.AudioSource and AudioClip. Nothing is heard: a source is playing for
// its clip's length in game time, or until Stop when it loops. Each Play is recorded on standard
// error as "[sound] SOURCE: CLIP".
using System;
using StandIn;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        float vol = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] double endTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get => vol; set => vol = Mathf.Clamp(value, 0f, 1f); }

        public bool isPlaying => playing && on && (loop || Runtime.time < endTime);

        public void Play()
        {
            if (clip == null || !on) return;
            playing = true;
            endTime = Runtime.time + clip.length;
            Console.Error.WriteLine("[sound] " + gameObject.name + ": " + clip.name);
        }

        public void Stop() => playing = false;
    }
}

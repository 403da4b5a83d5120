// Stand-in for Unity's Renderer, ParticleSystem, Animation and AudioSource: no output, just state driven by Host frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    // function: sent by name to the Animation's gameObject when the clip ends.
    public class AnimationClip : Object
    {
        public float length;
        public string function;
    }

    public class Animation : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        private AnimationClip mPlaying;
        private float mStartTime;

        public bool isPlaying { get { return !(mPlaying is null); } }

        public AnimationClip GetClip(string name) { return clips.Find(c => c.name == name); }

        public bool Play(string name)
        {
            mPlaying = GetClip(name);
            mStartTime = Time.time;
            if (mPlaying is null) Debug.LogError("Animation clip " + name + " not found on " + gameObject.name);
            return !(mPlaying is null);
        }

        // Called by Host after Update each frame.
        internal void Tick()
        {
            if (mPlaying is null || Time.time - mStartTime < mPlaying.length - 1e-4f) return;
            var function = mPlaying.function;
            mPlaying = null;
            if (!string.IsNullOrEmpty(function)) gameObject.SendMessage(function);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        // Every clip name ever played on this source (Play and PlayOneShot).
        public List<string> Played = new List<string>();
        private List<(AudioClip clip, float start)> mOneShots = new List<(AudioClip, float)>();
        private bool mPlaying;
        private float mStartTime;

        public bool isPlaying { get { return mPlaying && !(clip is null) && (loop || Time.time - mStartTime < clip.length); } }

        // The clip names heard right now: the playing clip and one-shots within their length (none when muted).
        public List<string> Sounding
        {
            get
            {
                var names = new List<string>();
                if (mute) return names;
                if (isPlaying) names.Add(clip.name);
                foreach (var s in mOneShots) if (Time.time - s.start < s.clip.length) names.Add(s.clip.name);
                return names;
            }
        }

        public void Play()
        {
            if (clip is null) return;
            mPlaying = true;
            mStartTime = Time.time;
            Played.Add(clip.name);
        }

        public void Stop() { mPlaying = false; }

        public void PlayOneShot(AudioClip oneShot)
        {
            mOneShots.RemoveAll(s => Time.time - s.start >= s.clip.length);
            mOneShots.Add((oneShot, Time.time));
            Played.Add(oneShot.name);
        }
    }
}

// Stands in for Unity's Motion, AnimationClip and the legacy Animation component: clips and what is playing, no playback.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Motion : Object
    {
    }

    public class AnimationClip : Motion
    {
        // Settable here so that the start can give placeholder clips a length.
        public float length { get; set; }

        public bool isLooping { get; set; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> m_clips = new Dictionary<string, AnimationClip>();
        AnimationClip m_playing;
        float m_startTime;

        public AnimationClip clip { get; set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_clips[newName] = clip;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationClip c;
            return m_clips.TryGetValue(name, out c) ? c : null;
        }

        public bool Play()
        {
            if (clip == null)
                return false;
            start(clip);
            return true;
        }

        public bool Play(string animation)
        {
            AnimationClip c = GetClip(animation);
            if (c == null)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            start(c);
            return true;
        }

        public void CrossFade(string animation)
        {
            // Switches to the clip at once; Unity's CrossFade blends into it over 0.3 seconds by
            // default.
            Play(animation);
        }

        void start(AnimationClip c)
        {
            m_playing = c;
            m_startTime = Time.time;
        }

        public bool isPlaying
        {
            get { return m_playing != null && (m_playing.isLooping || Time.time < m_startTime + m_playing.length); }
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && (GetClip(name) == m_playing || (m_playing.name == name));
        }

        public void Stop()
        {
            m_playing = null;
        }
    }
}

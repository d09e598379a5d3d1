// Stands in for Unity's Animator, RuntimeAnimatorController and AnimatorOverrideController: controller and parameter state, no playback.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        readonly AnimationClip[] m_clips;

        // Not in Unity, where controllers come from the editor: the start builds one from its clips.
        public RuntimeAnimatorController(params AnimationClip[] clips)
        {
            m_clips = clips;
        }

        public virtual AnimationClip[] animationClips { get { return (AnimationClip[])m_clips.Clone(); } }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> m_overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController()
        {
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        AnimationClip[] originalClips
        {
            get { return runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0]; }
        }

        // The controller's clips with the overrides in their places.
        public override AnimationClip[] animationClips
        {
            get
            {
                AnimationClip[] clips = originalClips;
                for (int i = 0; i < clips.Length; i++)
                {
                    AnimationClip o;
                    if (m_overrides.TryGetValue(clips[i].name, out o) && o != null)
                        clips[i] = o;
                }
                return clips;
            }
        }

        public AnimationClip this[string name]
        {
            get
            {
                AnimationClip o;
                if (m_overrides.TryGetValue(name, out o) && o != null)
                    return o;
                foreach (AnimationClip c in originalClips)
                    if (c.name == name)
                        return c;
                return null;
            }
            set { m_overrides[name] = value; }
        }

        public AnimationClip this[AnimationClip clip]
        {
            get { return this[clip.name]; }
            set { this[clip.name] = value; }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_parameters = new Dictionary<int, object>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public bool applyRootMotion { get; set; }

        public float speed { get; set; } = 1f;

        internal string m_state;

        // FNV-1a of the name: the same name always gives the same id.
        public static int StringToHash(string name)
        {
            // Unity computes its hashes differently, so ids copied as numbers from a Unity project
            // need not match these.
            uint h = 2166136261;
            foreach (char c in name)
                h = (h ^ c) * 16777619;
            return (int)h;
        }

        public void Play(string stateName)
        {
            // Only records the name; Unity's animator moves to that state and plays it.
            m_state = stateName;
        }

        public void SetInteger(int id, int value) { m_parameters[id] = value; }

        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }

        public int GetInteger(int id) { return get<int>(id); }

        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }

        public void SetBool(int id, bool value) { m_parameters[id] = value; }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }

        public bool GetBool(int id) { return get<bool>(id); }

        public bool GetBool(string name) { return GetBool(StringToHash(name)); }

        public void SetFloat(int id, float value) { m_parameters[id] = value; }

        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }

        public float GetFloat(int id) { return get<float>(id); }

        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }

        /// <summary>
        /// Stays true until the id is set again; Unity clears a trigger once a transition consumes
        /// it.
        /// </summary>
        public void SetTrigger(int id) { m_parameters[id] = true; }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

        T get<T>(int id)
        {
            object v;
            // Missing ids and wrong types give the default silently; Unity's animator warns about
            // a parameter it lacks.
            return m_parameters.TryGetValue(id, out v) && v is T ? (T)v : default(T);
        }
    }
}

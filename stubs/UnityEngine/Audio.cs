// Stands in for Unity's AudioClip, AudioSource and AudioListener: what would play, silently.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = (float)lengthSamples / frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        float m_startTime;
        bool m_playing;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool mute { get; set; }

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get { return m_playing && clip != null && (loop || Time.time < m_startTime + clip.length); }
        }

        public void Play()
        {
            m_playing = true;
            m_startTime = Time.time;
            PlayerLoop.soundPlayed(this, clip);
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayerLoop.soundPlayed(this, clip);
        }

        /// <summary>
        /// Does nothing here, not even report the sound; Unity creates a temporary object that
        /// plays the clip and is destroyed after it.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}

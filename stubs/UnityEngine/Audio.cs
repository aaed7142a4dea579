// Stand-in for Unity's audio (the Unity engine is not rebuilt; no sound is made): sources keep their clip,
// volume, mute, loop and playing state; a clip is a named placeholder with a length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        float startedAt = -1f;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool mute { get; set; }

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public int priority { get; set; } = 128;

        public float time { get; set; }

        /// <summary>Playing from Play until the clip's length has passed (for ever when looping), or Stop.</summary>
        public bool isPlaying
        {
            get
            {
                if (startedAt < 0f) return false;
                if (loop || clip == null) return true;
                return Time.unscaledTime - startedAt < clip.length / System.Math.Max(0.01f, System.Math.Abs(pitch));
            }
        }

        public void Play() { startedAt = Time.unscaledTime; }

        public void Stop() { startedAt = -1f; }

        public void Pause() { startedAt = -1f; }

        public void UnPause() { Play(); }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }

        public static float volume { get; set; } = 1f;
    }
}

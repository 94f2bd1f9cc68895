// Stand-in for UnityEngine's AudioSource, AudioClip and ParticleSystem: no sound and no particles, only the play state the game sets.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Settable by the host or a test; a blank clip is silent and 0 s long.
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void PlayDelayed(float delay) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        float _duration = 5f;

        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Clear(bool withChildren) { }

        public struct MainModule
        {
            readonly ParticleSystem _ps;

            internal MainModule(ParticleSystem ps) { _ps = ps; }

            public float duration { get { return _ps._duration; } set { _ps._duration = value; } }
        }
    }
}

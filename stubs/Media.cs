// Stand-in for the Unity engine's sound, particles and rendering: plain state, nothing is heard or drawn.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        float startTime;

        // The clip and the time of the last one-shot, for the host to show.
        public AudioClip oneShot { get; private set; }
        public float oneShotTime { get; private set; }

        public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length);

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip sound)
        {
            oneShot = sound;
            oneShotTime = Time.time;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material own;

        // Each renderer has its own material, as Unity's material property gives.
        public Material material => own ??= new Material();
    }

    public class MeshFilter : Component
    {
    }
}

// Stands in for UnityEngine's audio: AudioClip keeps its samples, AudioSource keeps state (playing until a
// non-looping clip's length has passed), AudioListener.volume is a value. Nothing is heard.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear }

    public class AudioClip : Object
    {
        float[] data = new float[0];
        int channels;
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip
        {
            name = name, channels = channels, length = frequency > 0 ? (float)lengthSamples / frequency : 0f, data = new float[lengthSamples * channels]
        };

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels, n = Math.Min(data.Length, this.data.Length - start);
            if (n < 0) return false;
            Array.Copy(data, 0, this.data, start, n);
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }

        public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length);
        public void Play() { playing = clip != null; startTime = Time.time; }
        public void Stop() { playing = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource s = go.AddComponent<AudioSource>();
            s.clip = clip;
            s.volume = volume;
            s.spatialBlend = 1f;
            s.Play();
            Destroy(go, clip.length);
        }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>
        /// The volume goes back to 1 on each Host.onReset. The static constructor adds that hook,
        /// and C# runs it on first use of the class.
        /// </summary>
        static AudioListener() { Host.onReset += () => volume = 1f; }
        public static float volume { get; set; } = 1f;
    }
}

// Stand-in for UnityEngine's audio: AudioClip holds its samples (OGG decoded by NVorbis), AudioSource
// plays in stand-in time (nothing is heard), AudioListener keeps the master volume, Microphone is one
// device that records silence.
using System;
using System.IO;

namespace UnityEngine
{
    public enum AudioType { MPEG = 13, OGGVORBIS = 14 }

    public class AudioClip : Object
    {
        float[] data; // interleaved
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => (float)samples / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
            => Create(name, lengthSamples, channels, frequency, stream);

        public bool GetData(float[] data, int offsetSamples)
        {
            Array.Copy(this.data, offsetSamples * channels, data, 0, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, this.data, offsetSamples * channels, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
            return true;
        }

        internal static AudioClip FromOgg(byte[] ogg, string name)
        {
            using var r = new NVorbis.VorbisReader(new MemoryStream(ogg), true);
            var clip = Create(name, (int)r.TotalSamples, r.Channels, r.SampleRate, false);
            int got = 0, n;
            while (got < clip.data.Length && (n = r.ReadSamples(clip.data, got, clip.data.Length - got)) > 0) got += n;
            return clip;
        }
    }

    // The master volume of everything heard (0 to 1), kept for the host to read.
    public class AudioListener : Behaviour { public static float volume = 1f; }

    public class AudioSource : Behaviour
    {
        float started;
        bool playing;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying => playing && clip != null && (loop || Time.time - started < clip.length);

        public void Play() { playing = true; started = Time.time; }
        public void Stop() => playing = false;
    }

    public static class Microphone
    {
        const string Device = "Stand-in microphone";
        static AudioClip clip;
        static double started;
        static bool looping;

        public static string[] devices => new[] { Device };

        /// <summary>
        /// The device name is ignored by this stub's methods, since every call uses its one device;
        /// Unity records from the named device, with null meaning the default one.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            started = Time.timeAsDouble;
            looping = loop;
            return clip;
        }

        // The samples written so far: the elapsed stand-in time, until a non-looping clip is full.
        public static int GetPosition(string deviceName)
        {
            if (clip == null) return 0;
            int n = (int)Math.Round((Time.timeAsDouble - started) * clip.frequency);
            return looping ? n % clip.samples : Math.Min(n, clip.samples);
        }

        public static bool IsRecording(string deviceName) => clip != null && (looping || GetPosition(deviceName) < clip.samples);

        public static void End(string deviceName) => clip = null;
    }
}

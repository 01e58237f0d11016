// Stand-in for the Unity engine's audio: clips, sources, the listener's mix (stereo, 44100 Hz,
// blocks of 1024 frames handed to OnAudioFilterRead beside it), the reverb filter (enabled only),
// the mixer (exposed parameters, no DSP) and the microphone device, which records the 16-bit PCM
// WAV named by MICROPHONE_WAV in real time (silence without one).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum FFTWindow { Rectangular }

    public sealed class AudioClip : Object
    {
        internal float[] data;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int from = offsetSamples * channels;
            Array.Copy(this.data, from, data, 0, Math.Min(data.Length, this.data.Length - from));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int to = offsetSamples * channels;
            Array.Copy(data, 0, this.data, to, Math.Min(data.Length, this.data.Length - to));
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float pitch = 1;
        /// <summary>
        /// dopplerLevel, spread and reverbZoneMix are only stored here and the mix ignores them,
        /// whereas Unity applies them to the sound.
        /// </summary>
        public float dopplerLevel = 1;
        public float spread;
        public float reverbZoneMix = 1;
        double position;

        public bool isPlaying { get; private set; }

        public float time
        {
            get { return clip == null ? 0 : (float)(position / clip.frequency); }
            set { if (clip != null) position = Math.Clamp(value, 0, clip.length) * (double)clip.frequency; }
        }

        public void Play() { isPlaying = clip != null && clip.samples > 0; }

        public void Stop()
        {
            isPlaying = false;
            position = 0;
        }

        internal override void Deactivated() { Stop(); }

        // Frame index of the clip, wrapped when looping.
        int Frame(double at)
        {
            int i = (int)Math.Floor(at);
            return loop ? (i % clip.samples + clip.samples) % clip.samples : Math.Clamp(i, 0, clip.samples - 1);
        }

        // Adds this source to a stereo block; a negative pitch plays backwards.
        internal void MixInto(float[] block)
        {
            double step = pitch * clip.frequency / 44100.0;
            for (int f = 0; f < block.Length / 2 && isPlaying; f++)
            {
                int i = Frame(position) * clip.channels;
                if (!mute)
                {
                    block[2 * f] += clip.data[i];
                    block[2 * f + 1] += clip.data[i + (clip.channels > 1 ? 1 : 0)];
                }
                position += step;
                if (position >= clip.samples || position < 0)
                {
                    if (loop) position = Frame(position);
                    else Stop();
                }
            }
        }

        // Magnitudes of a plain DFT of the 2 * spectrum.Length samples before the play position.
        public void GetSpectrumData(float[] spectrum, int channel, FFTWindow window)
        {
            Array.Clear(spectrum);
            if (!isPlaying) return;
            // The window argument is ignored, and no window is applied to the samples.
            int n = spectrum.Length * 2;
            var x = new float[n];
            for (int j = 0; j < n; j++)
            {
                double at = position - n + j;
                if (loop || at >= 0) x[j] = clip.data[Frame(at) * clip.channels + Math.Min(channel, clip.channels - 1)];
            }
            var cos = new double[n];
            var sin = new double[n];
            for (int m = 0; m < n; m++)
            {
                cos[m] = Math.Cos(2 * Math.PI * m / n);
                sin[m] = Math.Sin(2 * Math.PI * m / n);
            }
            for (int k = 0; k < spectrum.Length; k++)
            {
                double re = 0, im = 0;
                for (int j = 0; j < n; j++)
                {
                    int m = (int)((long)k * j % n);
                    re += x[j] * cos[m];
                    im -= x[j] * sin[m];
                }
                spectrum[k] = (float)(Math.Sqrt(re * re + im * im) / n);
            }
        }
    }

    /// <summary>
    /// An empty filter: enabling it changes nothing in the mix, whereas Unity applies reverb.
    /// </summary>
    public class AudioReverbFilter : Behaviour { }

    public class AudioListener : Behaviour
    {
        const int BlockFrames = 1024;
        static double owed;
        static float[] previous = new float[BlockFrames * 2], last = new float[BlockFrames * 2];

        // Mixes the playing sources for the time that passed, block by block.
        internal static void Mix(float deltaTime)
        {
            owed += deltaTime * 44100.0;
            if (owed < BlockFrames) return;
            var sources = Engine.Live<AudioSource>();
            var listener = Engine.Live<AudioListener>().FirstOrDefault();
            var filters = listener == null ? new MonoBehaviour[0]
                : listener.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToArray();
            for (; owed >= BlockFrames; owed -= BlockFrames)
            {
                var block = new float[BlockFrames * 2];
                foreach (var s in sources)
                    if (s.isPlaying) s.MixInto(block);
                foreach (var m in filters)
                    Engine.Send(m, "OnAudioFilterRead", block, 2);
                previous = last;
                last = block;
            }
        }

        // The most recent samples.Length frames of one channel of the output.
        public static void GetOutputData(float[] samples, int channel)
        {
            int frames = Math.Min(samples.Length, BlockFrames * 2);
            for (int i = 0; i < frames; i++)
            {
                int f = BlockFrames * 2 - frames + i;
                samples[i] = f < BlockFrames ? previous[2 * f + channel] : last[2 * (f - BlockFrames) + channel];
            }
        }
    }

    public static class Microphone
    {
        static AudioClip clip;
        static float[] recording;
        static System.Diagnostics.Stopwatch since;
        static int written;
        static bool looping;

        /// <summary>
        /// The device name is ignored here, so every device plays the same WAV file; Unity records
        /// from the device that is named.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            recording = ReadWav(Environment.GetEnvironmentVariable("MICROPHONE_WAV"), frequency);
            written = 0;
            looping = loop;
            since = System.Diagnostics.Stopwatch.StartNew();
            return clip;
        }

        public static int GetPosition(string deviceName)
        {
            Fill();
            return since == null ? 0 : written % clip.samples;
        }

        public static void End(string deviceName)
        {
            Fill();
            since = null;
        }

        // Writes what the device heard up to now; the frame loop calls it as its input.
        internal static void Fill()
        {
            if (since == null) return;
            long now = (long)(since.Elapsed.TotalSeconds * clip.frequency);
            if (!looping) now = Math.Min(now, clip.samples);
            for (; written < now; written++)
                clip.data[written % clip.samples] = written < recording.Length ? recording[written] : 0;
        }

        // First channel of a 16-bit PCM WAV, taken at the clip's rate.
        static float[] ReadWav(string path, int frequency)
        {
            if (string.IsNullOrEmpty(path)) return new float[0];
            var r = new BinaryReader(File.OpenRead(path));
            r.ReadBytes(12);
            int channels = 1, rate = frequency;
            while (true)
            {
                string id = new string(r.ReadChars(4));
                int size = r.ReadInt32();
                if (id == "fmt ")
                {
                    r.ReadInt16();
                    channels = r.ReadInt16();
                    rate = r.ReadInt32();
                    r.ReadBytes(size - 8);
                }
                else if (id == "data")
                {
                    var pcm = r.ReadBytes(size);
                    r.Dispose();
                    int frames = pcm.Length / 2 / channels;
                    var result = new float[(int)((long)frames * frequency / rate)];
                    for (int i = 0; i < result.Length; i++)
                        result[i] = BitConverter.ToInt16(pcm, (int)((long)i * rate / frequency) * channels * 2) / 32768f;
                    return result;
                }
                else r.ReadBytes(size);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Values are only stored and no audio passes through the mixer, so setting a pitch or
    /// distortion changes nothing that is heard, unlike in Unity.
    /// </summary>
    public class AudioMixer : Object
    {
        // The parameters the host exposes, with their values.
        public readonly System.Collections.Generic.Dictionary<string, float> exposed = new System.Collections.Generic.Dictionary<string, float>();

        public bool GetFloat(string name, out float value) { return exposed.TryGetValue(name, out value); }

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }
    }
}

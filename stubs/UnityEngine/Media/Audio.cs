// Stand-in for the Unity engine (UnityEngine.AudioSource, AudioClip): playback state is kept and follows the game clock; no sound is played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum AudioType
    {
        UNKNOWN = 0,
        ACC = 1,
        AIFF = 2,
        IT = 10,
        MOD = 12,
        MPEG = 13,
        OGGVORBIS = 14,
        S3M = 17,
        WAV = 20,
        XM = 21,
        XMA = 22,
        VAG = 23,
        AUDIOQUEUE = 24
    }

    public enum AudioDataLoadState
    {
        Unloaded = 0,
        Loading = 1,
        Loaded = 2,
        Failed = 3
    }

    public sealed class AudioClip : Object
    {
        private float[] m_Data;

        private AudioClip()
        {
            name = "";
        }

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public AudioDataLoadState loadState { get; internal set; } = AudioDataLoadState.Loaded;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // A lengthSamples of 0 passes here and gives an empty clip, while Unity throws
            // ArgumentException unless channels, frequency and lengthSamples are all above 0.
            if (channels < 1 || frequency < 1 || lengthSamples < 0)
            {
                throw new ArgumentException("AudioClip.Create: invalid channels, frequency or length");
            }
            return new AudioClip
            {
                name = name ?? "",
                samples = lengthSamples,
                channels = channels,
                frequency = frequency,
                m_Data = new float[lengthSamples * channels]
            };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            if (m_Data == null || data == null)
            {
                return false;
            }
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++)
            {
                int j = start + i;
                // Samples past the clip's end read as 0 here, while Unity wraps the read around to
                // the start of the clip.
                data[i] = j >= 0 && j < m_Data.Length ? m_Data[j] : 0f;
            }
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null)
            {
                return false;
            }
            if (m_Data == null)
            {
                m_Data = new float[samples * channels];
            }
            int start = offsetSamples * channels;
            // Samples past the clip's end are dropped here, while Unity wraps the write around to
            // the start of the clip.
            for (int i = 0; i < data.Length && start + i < m_Data.Length; i++)
            {
                if (start + i >= 0)
                {
                    m_Data[start + i] = data[i];
                }
            }
            return true;
        }

        // Reads a WAV file's header (and its PCM or float samples); other formats give a named clip of length 0.
        internal static AudioClip FromFile(string name, byte[] bytes)
        {
            AudioClip clip = new AudioClip { name = name ?? "", samples = 0, channels = 1, frequency = 44100 };
            if (bytes == null || bytes.Length < 12 || ReadTag(bytes, 0) != "RIFF" || ReadTag(bytes, 8) != "WAVE")
            {
                return clip;
            }
            int format = 0, ch = 0, rate = 0, bits = 0;
            int pos = 12;
            while (pos + 8 <= bytes.Length)
            {
                string id = ReadTag(bytes, pos);
                int size = BitConverter.ToInt32(bytes, pos + 4);
                int body = pos + 8;
                if (size < 0 || body > bytes.Length)
                {
                    break;
                }
                if (id == "fmt " && size >= 16 && body + 16 <= bytes.Length)
                {
                    format = BitConverter.ToUInt16(bytes, body);
                    ch = BitConverter.ToUInt16(bytes, body + 2);
                    rate = BitConverter.ToInt32(bytes, body + 4);
                    bits = BitConverter.ToUInt16(bytes, body + 14);
                    if (format == 0xFFFE && size >= 26 && body + 26 <= bytes.Length)
                    {
                        format = BitConverter.ToUInt16(bytes, body + 24);
                    }
                }
                else if (id == "data" && ch > 0 && rate > 0 && bits >= 8)
                {
                    int available = Math.Min(size, bytes.Length - body);
                    int bytesPerSample = bits / 8;
                    int frames = available / (bytesPerSample * ch);
                    clip.channels = ch;
                    clip.frequency = rate;
                    clip.samples = frames;
                    clip.m_Data = new float[frames * ch];
                    for (int i = 0; i < frames * ch; i++)
                    {
                        int o = body + i * bytesPerSample;
                        clip.m_Data[i] = Sample(bytes, o, bits, format);
                    }
                    return clip;
                }
                pos = body + size + (size & 1);
            }
            return clip;
        }

        private static float Sample(byte[] b, int o, int bits, int format)
        {
            if (format == 3 && bits == 32)
            {
                return BitConverter.ToSingle(b, o);
            }
            switch (bits)
            {
                case 8: return (b[o] - 128) / 128f;
                case 16: return BitConverter.ToInt16(b, o) / 32768f;
                case 24: return ((b[o] | (b[o + 1] << 8) | ((sbyte)b[o + 2] << 16))) / 8388608f;
                case 32: return BitConverter.ToInt32(b, o) / 2147483648f;
                default: return 0f;
            }
        }

        private static string ReadTag(byte[] b, int o) => o + 4 <= b.Length ? System.Text.Encoding.ASCII.GetString(b, o, 4) : "";
    }

    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private bool m_Playing;
        private bool m_Paused;
        private float m_Time;
        private double m_Stamp;

        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool mute { get; set; }
        public float spatialBlend { get; set; }

        public AudioClip clip
        {
            get => m_Clip;
            set
            {
                m_Clip = value;
                m_Time = 0f;
                m_Stamp = Time.timeAsDouble;
            }
        }

        public bool isPlaying
        {
            get
            {
                Advance();
                return m_Playing && !m_Paused;
            }
        }

        public float time
        {
            get
            {
                Advance();
                return m_Time;
            }
            set
            {
                Advance();
                m_Time = m_Clip != null && m_Clip.length > 0f ? Mathf.Clamp(value, 0f, m_Clip.length) : Math.Max(0f, value);
            }
        }

        /// <summary>
        /// Position moves only when a member here runs, by the change in Time.timeAsDouble since
        /// the last call times pitch, while in Unity the audio system advances playback on its own.
        /// </summary>
        private void Advance()
        {
            double now = Time.timeAsDouble;
            if (m_Playing && !m_Paused && m_Clip != null)
            {
                m_Time += (float)(now - m_Stamp) * pitch;
                float len = m_Clip.length;
                if (len > 0f && m_Time >= len)
                {
                    if (loop)
                    {
                        m_Time %= len;
                    }
                    else
                    {
                        m_Time = 0f;
                        m_Playing = false;
                    }
                }
            }
            m_Stamp = now;
        }

        public void Play()
        {
            Advance();
            if (m_Clip == null)
            {
                return;
            }
            if (m_Playing && !m_Paused)
            {
                m_Time = 0f;
            }
            m_Playing = true;
            m_Paused = false;
        }

        /// <summary>
        /// This body is empty, so nothing plays and neither isPlaying nor time changes, while Unity
        /// plays the clip over the source's current clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void Stop()
        {
            Advance();
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
        }

        public void Pause()
        {
            Advance();
            if (m_Playing)
            {
                m_Paused = true;
            }
        }

        public void UnPause()
        {
            Advance();
            m_Paused = false;
        }
    }
}

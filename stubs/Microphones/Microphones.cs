// Stand-in for the Windows audio capture endpoints (the microphones the setup tool lists and
// records from). Each microphone is a folder under the folder named by the environment variable
// WOV_MICROPHONES; the WAV files in it (16 kHz, mono, 16-bit PCM), in name order, are read in turn
// as what the person says. A folder holding a file named "unsupported" is a microphone without
// wake-on-voice support. The used (default) microphone is named in the file "used" in that folder;
// when it is missing the first microphone is used.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace MicrophoneEndpoints
{
    public class Microphones
    {
        public const string RootVariable = "WOV_MICROPHONES";
        public const int SampleRate = 16000;

        static readonly Dictionary<string, int> s_nextRecording = new Dictionary<string, int>();
        string m_lastUsedName;

        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable(RootVariable);
                if (String.IsNullOrEmpty(root))
                    root = Path.Combine(Path.GetTempPath(), "wov_microphones");
                return root;
            }
        }

        /// <summary>Names of the present microphones, in name order.</summary>
        public static string[] GetNames(bool includeUnsupported)
        {
            if (!Directory.Exists(Root))
                return new string[0];
            return Directory.GetDirectories(Root)
                .Where(d => includeUnsupported || !File.Exists(Path.Combine(d, "unsupported")))
                .Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        public static bool IsSupported(string name)
        {
            string dir = Path.Combine(Root, name);
            return Directory.Exists(dir) && !File.Exists(Path.Combine(dir, "unsupported"));
        }

        /// <summary>The used microphone's name, or "" when no supported microphone is present.</summary>
        public string GetUsedName()
        {
            m_lastUsedName = CurrentUsedName();
            return m_lastUsedName;
        }

        /// <summary>Index of the used microphone in GetNames(includeUnsupported), or -1.</summary>
        public int GetUsedIndex(bool includeUnsupported)
        {
            return Array.IndexOf(GetNames(includeUnsupported), GetUsedName());
        }

        /// <summary>Makes the microphone at this index of GetNames(includeUnsupported) the used one.</summary>
        public void SetUsed(uint index, bool includeUnsupported)
        {
            string[] names = GetNames(includeUnsupported);
            if (index >= names.Length)
                throw new ArgumentOutOfRangeException("index");
            File.WriteAllText(Path.Combine(Root, "used"), names[index]);
            m_lastUsedName = names[index];
        }

        /// <summary>True when the used microphone differs from the one this object last reported
        /// (another one was chosen, or it disappeared).</summary>
        public bool HasUsedChanged()
        {
            return CurrentUsedName() != (m_lastUsedName ?? CurrentUsedName());
        }

        static string CurrentUsedName()
        {
            string file = Path.Combine(Root, "used");
            if (File.Exists(file))
            {
                string name = File.ReadAllText(file).Trim();
                if (name.Length > 0 && IsSupported(name))
                    return name;
            }
            string[] names = GetNames(false);
            return names.Length > 0 ? names[0] : "";
        }

        /// <summary>Reads the next recording of the used microphone (the WAV files in turn) as 16 kHz mono samples.</summary>
        public short[] ReadNextRecording()
        {
            string name = CurrentUsedName();
            if (name.Length == 0)
                throw new IOException("No microphone is present under " + Root);
            string dir = Path.Combine(Root, name);
            string[] files = Directory.GetFiles(dir, "*.wav").OrderBy(f => f, StringComparer.Ordinal).ToArray();
            if (files.Length == 0)
                throw new IOException("The microphone " + name + " has no recordings (*.wav) in " + dir);
            int next;
            lock (s_nextRecording)
            {
                s_nextRecording.TryGetValue(dir, out next);
                s_nextRecording[dir] = next + 1;
            }
            return ReadWave(files[next % files.Length]);
        }

        /// <summary>Reads a 16 kHz mono 16-bit PCM WAV file.</summary>
        public static short[] ReadWave(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF")
                    throw new InvalidDataException(path + " is no WAV file");
                reader.ReadInt32();
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "WAVE")
                    throw new InvalidDataException(path + " is no WAV file");
                bool formatSeen = false;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    if (id == "fmt ")
                    {
                        short format = reader.ReadInt16(), channels = reader.ReadInt16();
                        int rate = reader.ReadInt32();
                        reader.ReadInt32();
                        reader.ReadInt16();
                        short bits = reader.ReadInt16();
                        if ((format != 1 && format != -2) || channels != 1 || rate != SampleRate || bits != 16)
                            throw new InvalidDataException(path + " is not 16 kHz mono 16-bit PCM");
                        reader.BaseStream.Seek(size - 16 + (size & 1), SeekOrigin.Current);
                        formatSeen = true;
                    }
                    else if (id == "data" && formatSeen)
                    {
                        size = (int)Math.Min(size, reader.BaseStream.Length - reader.BaseStream.Position);
                        var samples = new short[size / 2];
                        Buffer.BlockCopy(reader.ReadBytes(samples.Length * 2), 0, samples, 0, samples.Length * 2);
                        return samples;
                    }
                    else
                        reader.BaseStream.Seek(size + (size & 1), SeekOrigin.Current);
                }
                throw new InvalidDataException(path + " holds no audio data");
            }
        }
    }
}

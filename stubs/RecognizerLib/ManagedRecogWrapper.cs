// Stand-in for the native speech recognizer of the setup tool (its managed wrapper
// RecognizerLibWrapper.ManagedRecogWrapper). It records through the microphone stand-in
// (MicrophoneEndpoints), rejects a too-quiet recording by its peak level, and scores enrollment
// and tests by a plain similarity of the recordings' feature vectors (per time segment: log energy,
// zero-crossing rate and the share of high-frequency energy), correlated between recordings.
// A user's model is the mean feature vector of the three enrollment recordings, kept in the files
// recog.raw (the vector) and search.raw (the recordings' lengths) of the user's model folder.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using MicrophoneEndpoints;

namespace RecognizerLibWrapper
{
    public interface IManagedLogger
    {
        void LogMessage(string message, EventLogEntryType type);
    }

    public enum RecordResult
    {
        Ok = 1,
        TooQuiet = 2,
        Stopped = 3
    }

    public class ManagedRecogWrapper
    {
        public const string RecogFileName = "recog.raw";
        public const string SearchFileName = "search.raw";
        // Below this peak (about -30 dBFS) a recording counts as too quiet.
        public const float QuietPeak = 0.03f;
        const int Segments = 16;
        const int ChunkSamples = Microphones.SampleRate / 20;

        readonly IManagedLogger m_logger;
        readonly Microphones m_microphones = new Microphones();
        readonly float[][] m_tempRecordings = new float[3][];
        float[] m_tempModel;
        readonly List<KeyValuePair<string, float[]>> m_users = new List<KeyValuePair<string, float[]>>();
        float[] m_lastTest;

        public ManagedRecogWrapper(IManagedLogger logger)
        {
            m_logger = logger;
        }

        /// <summary>Starts a new enrollment: forgets the temporary user's recordings and model.</summary>
        public void InitTempUser()
        {
            for (int i = 0; i < m_tempRecordings.Length; i++)
                m_tempRecordings[i] = null;
            m_tempModel = null;
        }

        /// <summary>Records one utterance from the used microphone, at its own pace, reporting the
        /// peak of each 50 ms to onPeak; stops early when shouldStop says so. The 16-bit samples go
        /// to audio.</summary>
        public RecordResult Record(Func<bool> shouldStop, Action<float> onPeak, out byte[] audio)
        {
            short[] samples = m_microphones.ReadNextRecording();
            audio = new byte[samples.Length * 2];
            Buffer.BlockCopy(samples, 0, audio, 0, audio.Length);
            float peak = 0;
            for (int start = 0; start < samples.Length; start += ChunkSamples)
            {
                if (shouldStop())
                    return RecordResult.Stopped;
                int chunkPeak = 0;
                for (int i = start; i < Math.Min(samples.Length, start + ChunkSamples); i++)
                    chunkPeak = Math.Max(chunkPeak, Math.Abs((int)samples[i]));
                peak = Math.Max(peak, chunkPeak / 32768f);
                onPeak(chunkPeak / 32768f);
                Thread.Sleep(ChunkSamples * 1000 / Microphones.SampleRate);
            }
            onPeak(0);
            if (peak < QuietPeak)
            {
                m_logger.LogMessage("Recording too quiet (peak " + peak.ToString("0.000") + ")", EventLogEntryType.Warning);
                return RecordResult.TooQuiet;
            }
            return RecordResult.Ok;
        }

        /// <summary>Keeps a recording as enrollment phrase 0, 1 or 2 of the temporary user.</summary>
        public void SetEnrollmentPhrase(int phrase, byte[] audio)
        {
            m_tempRecordings[phrase] = Features(audio);
            m_tempModel = null;
        }

        /// <summary>The enrollment score: the mean similarity of the three phrases to each other (0..1).</summary>
        public float ReturnScore()
        {
            if (m_tempRecordings.Any(r => r == null))
                return 0;
            return (Similarity(m_tempRecordings[0], m_tempRecordings[1]) +
                    Similarity(m_tempRecordings[0], m_tempRecordings[2]) +
                    Similarity(m_tempRecordings[1], m_tempRecordings[2])) / 3;
        }

        /// <summary>Builds the temporary user's model from its three phrases.</summary>
        public void Enroll()
        {
            if (m_tempRecordings.Any(r => r == null))
                throw new InvalidOperationException("Three phrases must be recorded before enrollment.");
            m_tempModel = new float[m_tempRecordings[0].Length];
            for (int i = 0; i < m_tempModel.Length; i++)
                m_tempModel[i] = (m_tempRecordings[0][i] + m_tempRecordings[1][i] + m_tempRecordings[2][i]) / 3;
        }

        /// <summary>Scores a test recording: its best similarity to the enrolled temporary user and,
        /// unless onlyTempUser, to the known users (0 when there is no model).</summary>
        public float Test(byte[] audio, bool onlyTempUser)
        {
            m_lastTest = Features(audio);
            float best = 0;
            if (m_tempModel != null)
                best = Similarity(m_lastTest, m_tempModel);
            if (!onlyTempUser || m_tempModel == null)
                foreach (var user in m_users)
                    best = Math.Max(best, Similarity(m_lastTest, user.Value));
            return best;
        }

        /// <summary>Saves the temporary user's model into the model folder and adds it to the known users;
        /// the temporary user is then used up (HasEnrolledUser is false until the next enrollment).</summary>
        public void AddUser(string modelDir)
        {
            if (m_tempModel == null)
                throw new InvalidOperationException("No enrolled user to add.");
            Directory.CreateDirectory(modelDir);
            string recog = Path.Combine(modelDir, RecogFileName);
            using (var writer = new BinaryWriter(File.Create(recog)))
                foreach (float f in m_tempModel)
                    writer.Write(f);
            File.WriteAllText(Path.Combine(modelDir, SearchFileName), Segments.ToString());
            m_users.RemoveAll(u => u.Key == recog);
            m_users.Add(new KeyValuePair<string, float[]>(recog, m_tempModel));
            m_tempModel = null;
            m_logger.LogMessage("User model saved to " + modelDir, EventLogEntryType.Information);
        }

        /// <summary>Loads the known users: files[i, 0] is user i's recognition model, files[i, 1] its
        /// search file, ids[i] its key phrase. A count of 0 leaves only the default phrase.</summary>
        public void InitUsers(int count, string[,] files, string[] ids)
        {
            m_users.Clear();
            for (int i = 0; i < count; i++)
            {
                byte[] data = File.ReadAllBytes(files[i, 0]);
                var model = new float[data.Length / 4];
                Buffer.BlockCopy(data, 0, model, 0, model.Length * 4);
                m_users.Add(new KeyValuePair<string, float[]>(files[i, 0], model));
            }
            m_logger.LogMessage("Recognizer users: " + count, EventLogEntryType.Information);
        }

        /// <summary>True when a temporary user has been enrolled since InitTempUser.</summary>
        public bool HasEnrolledUser
        {
            get { return m_tempModel != null; }
        }

        // Per segment of the voiced span: log energy, zero-crossing rate, high-frequency share;
        // each kind normalized over the segments.
        static float[] Features(byte[] audio)
        {
            var s = new short[audio.Length / 2];
            Buffer.BlockCopy(audio, 0, s, 0, s.Length * 2);
            int peak = s.Length == 0 ? 0 : s.Max(v => Math.Abs((int)v));
            int first = Array.FindIndex(s, v => Math.Abs((int)v) > peak / 10);
            int last = Array.FindLastIndex(s, v => Math.Abs((int)v) > peak / 10);
            var f = new float[Segments * 3];
            if (first < 0 || last - first < Segments * 2)
                return f;
            int length = last - first + 1;
            for (int seg = 0; seg < Segments; seg++)
            {
                int a = first + seg * length / Segments, b = first + (seg + 1) * length / Segments;
                double energy = 0, diff = 0;
                int crossings = 0;
                for (int i = a; i < b; i++)
                {
                    energy += (double)s[i] * s[i];
                    if (i > a)
                    {
                        diff += (double)(s[i] - s[i - 1]) * (s[i] - s[i - 1]);
                        if ((s[i] >= 0) != (s[i - 1] >= 0))
                            crossings++;
                    }
                }
                f[seg] = (float)Math.Log10(1 + energy / (b - a));
                f[Segments + seg] = (float)crossings / (b - a);
                f[2 * Segments + seg] = (float)(diff / (diff + 4 * energy + 1));
            }
            for (int kind = 0; kind < 3; kind++)
            {
                var part = new ArraySegment<float>(f, kind * Segments, Segments);
                double mean = part.Average(), sd = Math.Sqrt(part.Average(v => (v - mean) * (v - mean)));
                for (int i = kind * Segments; i < (kind + 1) * Segments; i++)
                    f[i] = sd < 1e-6 ? 0 : (float)((f[i] - mean) / sd);
            }
            return f;
        }

        // The correlation of two feature vectors, below 0 counted as 0.
        static float Similarity(float[] x, float[] y)
        {
            double xy = 0, xx = 0, yy = 0;
            for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
            {
                xy += x[i] * y[i];
                xx += x[i] * x[i];
                yy += y[i] * y[i];
            }
            if (xx == 0 || yy == 0)
                return 0;
            return (float)Math.Max(0, xy / Math.Sqrt(xx * yy));
        }
    }
}

/*
 * Stand-in for the wake-on-voice audio driver and its endpoint, which these machines lack. One
 * device per process keeps what the real driver keeps: presence, master enable, the model
 * configuration, the loaded pipeline, driver (KS) streams per speech mode, listener streams per
 * process id with their wait handles and notification queues, the PP module state and the last
 * orientation passed in. The native interfaces IIntelWovControl and IIntelWovListener call into it.
 * Plug/Unplug, SetDriverEnabled, ChangePpModuleConfiguration and SpeakWakePhrase play the part of
 * the hardware and of the user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

public sealed class WovDevice
{
    public const int S_OK = 0;
    public const int S_FALSE = 1;
    public const int E_INVALIDARG = unchecked((int)0x80070057);
    public const int E_HANDLE = unchecked((int)0x80070006);
    public const int E_NOT_READY = unchecked((int)0x80070015);      // ERROR_NOT_READY: no device
    public const int E_MOD_NOT_FOUND = unchecked((int)0x8007007E);  // PP DLL not found
    public const int E_NOT_FOUND = unchecked((int)0x80070490);      // no such stream
    public const int E_ALREADY_EXISTS = unchecked((int)0x800700B7);
    public const int E_BAD_STATE = unchecked((int)0x8007139F);      // ERROR_INVALID_STATE

    // Listener notification kinds reported by LQueryNotif.
    public const int NotifNone = 0;
    public const int NotifWakeUp = 1;
    public const int NotifData = 3;

    // Speech mode numbers as the wrapper passes them (eCalrinoSpeechModeWrapper).
    public const int ModeKpd = 4;
    // Power mode numbers as the wrapper passes them (eCalrinoPowerModeTypeWrapper).
    public const int PowerModeUnsupported = 0;
    public const int PowerModeRetention = 1;

    public static readonly WovDevice Instance = new WovDevice();

    internal readonly object Sync = new object();

    // Endpoint properties.
    public bool Present = true;
    public bool DspPreprocessing = true;
    public uint MicChannels = 2;
    public uint ReferenceChannels = 1;
    public uint MaxWupDataSize = 64000;
    public uint OnsetBufferFrames = 16000;   // history kept before the phrase (1 s at 16 kHz)
    public readonly MicCoordinates[] Microphones =
    {
        new MicCoordinates { usType = 0, wXCoord = -35, wYCoord = 0, wZCoord = 0, wVerticalAngle = 0, wHorizontalAngle = 0 },
        new MicCoordinates { usType = 0, wXCoord = 35, wYCoord = 0, wZCoord = 0, wVerticalAngle = 0, wHorizontalAngle = 0 },
    };

    // Driver state.
    public bool Enabled;
    public bool PersistentEnabled;
    public bool ControlOpen;
    public string PpDllName;
    public bool PpDllLoaded;
    public string PpConfigurationFile;
    public string PpOutputFile;
    public byte[] PpConfigurationBlob;
    public uint GlobalKpdSensitivity, GlobalSvSensitivity;
    public string RecogObjPath, SearchObjPath;
    public Pipeline LoadedPipeline;
    public readonly Dictionary<int, KsStream> KsStreams = new Dictionary<int, KsStream>();

    // Listener state.
    public readonly Dictionary<uint, ListenerStream> ListenerStreams = new Dictionary<uint, ListenerStream>();
    public bool StopStreamingOnWup = true;
    public uint ListenerKpdSensitivity, ListenerSvSensitivity;
    public string GrammarFilePath, NetFilePath;
    public int LastSimpleOrientation = int.MinValue;
    public bool LastOrientationSimpleOnly;
    public float LastPitch, LastRoll;

    // One wait handle per client process id, kept for the life of the device: the service may
    // still be waiting on a handle when its stream goes away, so handles are never closed.
    private readonly Dictionary<uint, AutoResetEvent> m_streamHandles = new Dictionary<uint, AutoResetEvent>();

    internal AutoResetEvent StreamHandle(uint _pid)
    {
        AutoResetEvent handle;
        if (!m_streamHandles.TryGetValue(_pid, out handle))
            m_streamHandles[_pid] = handle = new AutoResetEvent(false);
        handle.Reset();
        return handle;
    }

    internal readonly AutoResetEvent ConfigEvent = new AutoResetEvent(false);
    internal readonly AutoResetEvent PpModuleEvent = new AutoResetEvent(false);

    public class Pipeline
    {
        public uint MicChannels, ReferenceChannels, MicCoordinates;
        public int Mode;
        public bool Preprocessed, UsesPpDll;
    }

    public class KsStream
    {
        public uint Pid;
        public bool Started;
        public bool Armed;
    }

    public class ListenerStream
    {
        public uint Pid;
        public string File;
        public uint Channels;
        public int Mode;
        public bool Preprocessing;
        public bool Started;
        public bool Open;
        public AutoResetEvent Handle;
        public readonly Queue<int> Notifications = new Queue<int>();
        public uint OnsetFrames, PhraseFrames;
        public bool BufferWarning;
        public ushort KeyPhraseId, SvScore;
        public uint PendingFrames;   // audio held since the wake-up (onset history and phrase), not yet read
        public ulong FramesRead;
    }

    public struct MicCoordinates
    {
        public ushort usType;
        public short wXCoord, wYCoord, wZCoord, wVerticalAngle, wHorizontalAngle;
    }

    // ---- hardware and user actions ----

    /// <summary>The endpoint appears; the driver signals its configuration event.</summary>
    public void Plug()
    {
        lock (Sync) Present = true;
        ConfigEvent.Set();
    }

    /// <summary>The endpoint goes away; running streams end and the configuration event is signalled.</summary>
    public void Unplug()
    {
        lock (Sync)
        {
            Present = false;
            KsStreams.Clear();
            LoadedPipeline = null;
        }
        ConfigEvent.Set();
    }

    /// <summary>The wake-on-voice switch of the driver's own settings is flipped.</summary>
    public void SetDriverEnabled(bool _enabled)
    {
        lock (Sync) Enabled = PersistentEnabled = _enabled;
        ConfigEvent.Set();
    }

    /// <summary>The PP module reports a change of its configuration.</summary>
    public void ChangePpModuleConfiguration()
    {
        PpModuleEvent.Set();
    }

    /// <summary>
    /// Someone speaks the wake phrase. Every started and armed driver stream detects it: its
    /// client's listener stream gets the wake-up metadata and its audio (onset history and phrase,
    /// up to MaxWupDataSize frames) as pending data, a wake-up notification is queued and the
    /// stream's wait handle is signalled. With StopStreamingOnWup the driver stream is then
    /// disarmed until it is stopped and started again. Returns how many streams were woken.
    /// </summary>
    public int SpeakWakePhrase(uint _phraseFrames = 12000, ushort _keyPhraseId = 1, ushort _svScore = 0)
    {
        int woken = 0;
        lock (Sync)
        {
            if (!Present || !Enabled)
                return 0;
            foreach (var ks in KsStreams.Values)
            {
                ListenerStream ls;
                if (!ks.Started || !ks.Armed || !ListenerStreams.TryGetValue(ks.Pid, out ls))
                    continue;
                ls.OnsetFrames = OnsetBufferFrames;
                ls.PhraseFrames = _phraseFrames;
                ls.BufferWarning = ls.Notifications.Count > 0; // an unread wake-up is overwritten
                ls.KeyPhraseId = _keyPhraseId;
                ls.SvScore = _svScore;
                ls.PendingFrames = Math.Min(ls.PendingFrames + OnsetBufferFrames + _phraseFrames, MaxWupDataSize);
                ls.Notifications.Enqueue(NotifWakeUp);
                if (StopStreamingOnWup)
                    ks.Armed = false;
                ls.Handle.Set();
                woken++;
            }
        }
        return woken;
    }

    internal bool ChannelsFit(uint _mic, uint _ref)
    {
        return _mic <= MicChannels && _ref <= ReferenceChannels;
    }
}

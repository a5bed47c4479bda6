/*
 * Stand-in for the native listener interface of the wake-on-voice audio driver: listener streams
 * per client process id, their wait handles and notification queues, wake-up metadata, the
 * listener configuration, PP configuration saving and orientation data. Works on the device
 * stand-in WovDevice and returns HRESULTs.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Every call but Create and Release holds the shared WovDevice's lock, and a call that names a
/// stream finds it by client process id, giving E_NOT_FOUND when that id has none. CreateStream
/// refuses zero channels and a second stream for the same id, and takes that id's wait handle from
/// the device after resetting it. After SpeakWakePhrase queues a wake-up and signals the handle,
/// the client takes it with QueryNotif; OpenStream queues a data notice if audio is pending, and
/// Read moves the pending frames into FramesRead. Stop keeps the stream but clears Started and
/// Open, while DestroyStream removes it.
/// </summary>
public unsafe struct IIntelWovListener
{
    private int m_refCount;

    public static int Create(out IIntelWovListener* _listener)
    {
        _listener = (IIntelWovListener*)Marshal.AllocHGlobal(sizeof(IIntelWovListener));
        _listener->m_refCount = 1;
        return WovDevice.S_OK;
    }

    public int Release()
    {
        int left = --m_refCount;
        if (left == 0)
        {
            fixed (IIntelWovListener* self = &this)
                Marshal.FreeHGlobal((IntPtr)self);
        }
        return left;
    }

    private static WovDevice Dev { get { return WovDevice.Instance; } }

    private static int Find(uint _pid, out WovDevice.ListenerStream _stream)
    {
        return Dev.ListenerStreams.TryGetValue(_pid, out _stream) ? WovDevice.S_OK : WovDevice.E_NOT_FOUND;
    }

    /// <summary>A present endpoint keeps its driver streams in retention mode; without one nothing is supported.</summary>
    public int GetSupportedPowerMode(out int _powerMode)
    {
        lock (Dev.Sync)
        {
            _powerMode = Dev.Present ? WovDevice.PowerModeRetention : WovDevice.PowerModeUnsupported;
            return WovDevice.S_OK;
        }
    }

    public int CreateStream(uint _pid, string _file, uint _channels, int _mode, bool _preprocessing)
    {
        lock (Dev.Sync)
        {
            if (_channels == 0)
                return WovDevice.E_INVALIDARG;
            if (Dev.ListenerStreams.ContainsKey(_pid))
                return WovDevice.E_ALREADY_EXISTS;
            Dev.ListenerStreams[_pid] = new WovDevice.ListenerStream
            {
                Pid = _pid, File = _file, Channels = _channels, Mode = _mode, Preprocessing = _preprocessing,
                Handle = Dev.StreamHandle(_pid)
            };
            return WovDevice.S_OK;
        }
    }

    public int DestroyStream(uint _pid)
    {
        lock (Dev.Sync)
        {
            WovDevice.ListenerStream s;
            int hr = Find(_pid, out s);
            if (hr != WovDevice.S_OK)
                return hr;
            Dev.ListenerStreams.Remove(_pid);
            return WovDevice.S_OK;
        }
    }

    public int WaitHandle(uint _pid, out IntPtr _handle)
    {
        lock (Dev.Sync)
        {
            WovDevice.ListenerStream s;
            int hr = Find(_pid, out s);
            _handle = hr == WovDevice.S_OK ? s.Handle.SafeWaitHandle.DangerousGetHandle() : IntPtr.Zero;
            return hr;
        }
    }

    public int Start(uint _pid)
    {
        lock (Dev.Sync)
        {
            WovDevice.ListenerStream s;
            int hr = Find(_pid, out s);
            if (hr == WovDevice.S_OK)
                s.Started = true;
            return hr;
        }
    }

    public int Stop(uint _pid)
    {
        lock (Dev.Sync)
        {
            WovDevice.ListenerStream s;
            int hr = Find(_pid, out s);
            if (hr == WovDevice.S_OK)
            {
                s.Started = false;
                s.Open = false;
            }
            return hr;
        }
    }

    public int Configure(bool _stopStreamingOnWup, uint _kpdSensitivity, uint _svSensitivity, string _grammarFile, string _netFile)
    {
        lock (Dev.Sync)
        {
            if (!string.IsNullOrEmpty(_grammarFile) && !File.Exists(_grammarFile))
                return WovDevice.E_INVALIDARG;
            Dev.StopStreamingOnWup = _stopStreamingOnWup;
            Dev.ListenerKpdSensitivity = _kpdSensitivity;
            Dev.ListenerSvSensitivity = _svSensitivity;
            Dev.GrammarFilePath = _grammarFile;
            Dev.NetFilePath = _netFile;
            return WovDevice.S_OK;
        }
    }

    public int CloseAllSessions()
    {
        lock (Dev.Sync)
        {
            Dev.ListenerStreams.Clear();
            return WovDevice.S_OK;
        }
    }

    public int QueryMetadata(uint _pid, out uint _onsetFrames, out uint _phraseFrames, out bool _bufferWarning, out ushort _keyPhraseId, out ushort _svScore)
    {
        lock (Dev.Sync)
        {
            WovDevice.ListenerStream s;
            int hr = Find(_pid, out s);
            _onsetFrames = 0; _phraseFrames = 0; _bufferWarning = false; _keyPhraseId = 0; _svScore = 0;
            if (hr == WovDevice.S_OK)
            {
                _onsetFrames = s.OnsetFrames;
                _phraseFrames = s.PhraseFrames;
                _bufferWarning = s.BufferWarning;
                _keyPhraseId = s.KeyPhraseId;
                _svScore = s.SvScore;
            }
            return hr;
        }
    }

    public int QuerySpeechMode(uint _pid, out int _mode)
    {
        lock (Dev.Sync)
        {
            WovDevice.ListenerStream s;
            int hr = Find(_pid, out s);
            _mode = hr == WovDevice.S_OK ? s.Mode : 0;
            return hr;
        }
    }

    /// <summary>Writes the PP module's current configuration blob to its output file.</summary>
    public int SavePpConfigurationBlob()
    {
        lock (Dev.Sync)
        {
            if (!Dev.PpDllLoaded || string.IsNullOrEmpty(Dev.PpOutputFile))
                return WovDevice.E_BAD_STATE;
            File.WriteAllBytes(Dev.PpOutputFile, Dev.PpConfigurationBlob ?? new byte[0]);
            return WovDevice.S_OK;
        }
    }

    /// <summary>Takes the oldest pending notification of the stream; NotifNone when there is none.</summary>
    public int QueryNotif(uint _pid, out int _type)
    {
        lock (Dev.Sync)
        {
            WovDevice.ListenerStream s;
            int hr = Find(_pid, out s);
            _type = WovDevice.NotifNone;
            if (hr == WovDevice.S_OK && s.Notifications.Count > 0)
                _type = s.Notifications.Dequeue();
            return hr;
        }
    }

    /// <summary>Opens the audio after a wake-up for the client to read; pending audio is signalled as stream data.</summary>
    public int OpenStream(uint _pid)
    {
        lock (Dev.Sync)
        {
            WovDevice.ListenerStream s;
            int hr = Find(_pid, out s);
            if (hr == WovDevice.S_OK)
            {
                s.Open = true;
                if (s.PendingFrames > 0)
                {
                    s.Notifications.Enqueue(WovDevice.NotifData);
                    s.Handle.Set();
                }
            }
            return hr;
        }
    }

    /// <summary>
    /// Moves the pending audio to its client (what remains after a stop too); reports the buffer
    /// fill it had, in percent of MaxWupDataSize frames.
    /// </summary>
    public int Read(uint _pid, out double _performance)
    {
        lock (Dev.Sync)
        {
            WovDevice.ListenerStream s;
            int hr = Find(_pid, out s);
            _performance = 0;
            if (hr != WovDevice.S_OK)
                return hr;
            _performance = 100.0 * s.PendingFrames / Dev.MaxWupDataSize;
            s.FramesRead += s.PendingFrames;
            s.PendingFrames = 0;
            return WovDevice.S_OK;
        }
    }

    public int PassOrientationData(int _simpleOrientation, bool _simpleOnly, float _pitch, float _roll)
    {
        lock (Dev.Sync)
        {
            Dev.LastSimpleOrientation = _simpleOrientation;
            Dev.LastOrientationSimpleOnly = _simpleOnly;
            Dev.LastPitch = _pitch;
            Dev.LastRoll = _roll;
            return WovDevice.S_OK;
        }
    }
}

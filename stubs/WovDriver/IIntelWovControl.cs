/*
 * Stand-in for the native control interface of the wake-on-voice audio driver (driver enable,
 * model configuration, pipeline and driver streams, PP module loading, status and microphone
 * array queries). A block of unmanaged memory per opened interface; every call works on the
 * device stand-in WovDevice and returns an HRESULT.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

public unsafe struct IIntelWovControl
{
    private int m_refCount;

    public static int Create(out IIntelWovControl* _control)
    {
        _control = (IIntelWovControl*)Marshal.AllocHGlobal(sizeof(IIntelWovControl));
        _control->m_refCount = 1;
        return WovDevice.S_OK;
    }

    public int Release()
    {
        int left = --m_refCount;
        if (left == 0)
        {
            fixed (IIntelWovControl* self = &this)
                Marshal.FreeHGlobal((IntPtr)self);
        }
        return left;
    }

    private static WovDevice Dev { get { return WovDevice.Instance; } }

    public int LoadPpApiDll(string _dllName)
    {
        lock (Dev.Sync)
        {
            if (string.IsNullOrEmpty(_dllName))
            {
                Dev.PpDllName = null;
                Dev.PpDllLoaded = false;
                return WovDevice.S_OK;
            }
            string path = Path.IsPathRooted(_dllName) ? _dllName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _dllName);
            if (!File.Exists(path))
                return WovDevice.E_MOD_NOT_FOUND;
            Dev.PpDllName = path;
            Dev.PpDllLoaded = true;
            return WovDevice.S_OK;
        }
    }

    /// <summary>S_OK when an endpoint supporting wake on voice is there, S_FALSE when none is.</summary>
    public int InitializeKsControl()
    {
        lock (Dev.Sync)
        {
            if (!Dev.Present)
                return WovDevice.S_FALSE;
            Dev.ControlOpen = true;
            Dev.Enabled = Dev.PersistentEnabled;
            return WovDevice.S_OK;
        }
    }

    public int UnloadKsControl()
    {
        lock (Dev.Sync)
        {
            Dev.ControlOpen = false;
            Dev.KsStreams.Clear();
            Dev.LoadedPipeline = null;
            return WovDevice.S_OK;
        }
    }

    /// <summary>The running state always changes; with _persist it is also the state the next session starts with.</summary>
    public int SetWOVMasterEnable(bool _enable, bool _persist)
    {
        lock (Dev.Sync)
        {
            Dev.Enabled = _enable;
            if (_persist)
                Dev.PersistentEnabled = _enable;
            if (!_enable)
                Dev.KsStreams.Clear();
            return WovDevice.S_OK;
        }
    }

    public int SetConfiguration(uint _kpdSensitivity, uint _svSensitivity, string _recogObjPath, string _searchObjPath)
    {
        lock (Dev.Sync)
        {
            if (!Dev.ControlOpen)
                return WovDevice.E_HANDLE;
            if (_recogObjPath == null || _searchObjPath == null)
                return WovDevice.E_INVALIDARG;
            Dev.GlobalKpdSensitivity = _kpdSensitivity;
            Dev.GlobalSvSensitivity = _svSensitivity;
            Dev.RecogObjPath = _recogObjPath;
            Dev.SearchObjPath = _searchObjPath;
            return WovDevice.S_OK;
        }
    }

    /// <summary>S_FALSE with zeroed values while the endpoint is gone.</summary>
    public int GetKsStatus(out bool _enabled, out bool _preprocessing, out uint _micChannels, out uint _referenceChannels, out uint _micCoordinates)
    {
        lock (Dev.Sync)
        {
            _enabled = false; _preprocessing = false; _micChannels = 0; _referenceChannels = 0; _micCoordinates = 0;
            if (!Dev.ControlOpen)
                return WovDevice.E_HANDLE;
            if (!Dev.Present)
                return WovDevice.S_FALSE;
            _enabled = Dev.Enabled;
            _preprocessing = Dev.DspPreprocessing;
            _micChannels = Dev.MicChannels;
            _referenceChannels = Dev.ReferenceChannels;
            _micCoordinates = (uint)Dev.Microphones.Length;
            return WovDevice.S_OK;
        }
    }

    /// <summary>
    /// Fills the header and as many coordinates as _coordinates holds; _count becomes the number
    /// of microphones the endpoint has.
    /// </summary>
    public int GetMicArray(out ushort _version, out ushort _arrayType, out short _hAngleBegin, out short _hAngleEnd,
        out short _vAngleBegin, out short _vAngleEnd, out ushort _bandLo, out ushort _bandHi, out ushort _count,
        WovDevice.MicCoordinates[] _coordinates)
    {
        lock (Dev.Sync)
        {
            _version = 0; _arrayType = 0; _hAngleBegin = 0; _hAngleEnd = 0; _vAngleBegin = 0; _vAngleEnd = 0; _bandLo = 0; _bandHi = 0; _count = 0;
            if (!Dev.ControlOpen)
                return WovDevice.E_HANDLE;
            if (!Dev.Present)
                return WovDevice.E_NOT_READY;
            _version = 0x0100;
            _arrayType = 0;            // linear
            _hAngleBegin = -180; _hAngleEnd = 180; _vAngleBegin = -90; _vAngleEnd = 90;
            _bandLo = 80; _bandHi = 7500;
            _count = (ushort)Dev.Microphones.Length;
            int n = _coordinates == null ? 0 : Math.Min(_coordinates.Length, Dev.Microphones.Length);
            Array.Copy(Dev.Microphones, _coordinates ?? new WovDevice.MicCoordinates[0], n);
            return WovDevice.S_OK;
        }
    }

    /// <summary>
    /// Builds the capture pipeline. A preprocessed pipeline runs on the DSP when the endpoint has
    /// it, else in the loaded PP DLL; _usesPpDll tells which.
    /// </summary>
    public int LoadKsPipeline(uint _micChannels, uint _referenceChannels, int _mode, bool _preprocessed, uint _micCoordinates, out bool _usesPpDll)
    {
        lock (Dev.Sync)
        {
            _usesPpDll = false;
            if (!Dev.ControlOpen)
                return WovDevice.E_HANDLE;
            if (!Dev.Present)
                return WovDevice.E_NOT_READY;
            if (!Dev.ChannelsFit(_micChannels, _referenceChannels) || _micCoordinates > Dev.Microphones.Length)
                return WovDevice.E_INVALIDARG;
            _usesPpDll = _preprocessed && !Dev.DspPreprocessing && Dev.PpDllLoaded;
            Dev.LoadedPipeline = new WovDevice.Pipeline
            {
                MicChannels = _micChannels, ReferenceChannels = _referenceChannels, MicCoordinates = _micCoordinates,
                Mode = _mode, Preprocessed = _preprocessed, UsesPpDll = _usesPpDll
            };
            return WovDevice.S_OK;
        }
    }

    /// <summary>Hands the PP DLL its configuration file (read as the blob) and the file it saves to.</summary>
    public int SetPpConfigurationBlobPath(string _configurationFile, string _outputFile)
    {
        lock (Dev.Sync)
        {
            if (!Dev.PpDllLoaded)
                return WovDevice.E_BAD_STATE;
            if (!string.IsNullOrEmpty(_configurationFile) && !File.Exists(_configurationFile))
                return WovDevice.E_INVALIDARG;
            Dev.PpConfigurationFile = _configurationFile;
            Dev.PpOutputFile = _outputFile;
            Dev.PpConfigurationBlob = string.IsNullOrEmpty(_configurationFile) ? new byte[0] : File.ReadAllBytes(_configurationFile);
            return WovDevice.S_OK;
        }
    }

    public int CreateKsStream(uint _pid, int _mode)
    {
        lock (Dev.Sync)
        {
            if (!Dev.ControlOpen)
                return WovDevice.E_HANDLE;
            if (Dev.LoadedPipeline == null || Dev.LoadedPipeline.Mode != _mode)
                return WovDevice.E_BAD_STATE;
            if (Dev.KsStreams.ContainsKey(_mode))
                return WovDevice.E_ALREADY_EXISTS;
            Dev.KsStreams[_mode] = new WovDevice.KsStream { Pid = _pid };
            return WovDevice.S_OK;
        }
    }

    /// <summary>Starts and arms the driver stream; a non-KPD stream needs a model configuration first.</summary>
    public int StartStream(uint _pid, int _mode)
    {
        lock (Dev.Sync)
        {
            WovDevice.KsStream ks;
            if (!Dev.KsStreams.TryGetValue(_mode, out ks) || ks.Pid != _pid)
                return WovDevice.E_NOT_FOUND;
            if (_mode != WovDevice.ModeKpd && Dev.RecogObjPath == null)
                return WovDevice.E_BAD_STATE;
            ks.Started = true;
            ks.Armed = true;
            return WovDevice.S_OK;
        }
    }

    /// <summary>S_FALSE when no stream of that mode runs.</summary>
    public int StopKsStream(int _mode)
    {
        lock (Dev.Sync)
        {
            return Dev.KsStreams.Remove(_mode) ? WovDevice.S_OK : WovDevice.S_FALSE;
        }
    }

    public IntPtr WovConfigWaitHandle()
    {
        return Dev.ConfigEvent.SafeWaitHandle.DangerousGetHandle();
    }

    public IntPtr PpModuleWaitHandle()
    {
        return Dev.PpModuleEvent.SafeWaitHandle.DangerousGetHandle();
    }

    public int IsWOVEnabled(out bool _enabled)
    {
        lock (Dev.Sync)
        {
            _enabled = false;
            if (!Dev.ControlOpen)
                return WovDevice.E_HANDLE;
            _enabled = Dev.Enabled;
            return WovDevice.S_OK;
        }
    }

    public int GetConfiguration(out bool _enabled, out uint _maxWupDataSize)
    {
        lock (Dev.Sync)
        {
            _enabled = false; _maxWupDataSize = 0;
            if (!Dev.ControlOpen)
                return WovDevice.E_HANDLE;
            _enabled = Dev.Enabled;
            _maxWupDataSize = Dev.MaxWupDataSize;
            return WovDevice.S_OK;
        }
    }
}

/*
 * Declares the COM interfaces the server's classes implement, all derived from IUnknown and marked
 * PreserveSig. Each method therefore returns its status value directly, and a failure is not
 * turned into an exception. The order of the methods fixes their vtable slots, so native clients
 * depend on it. The Guids come from the implementing classes' InterfaceId constants, except
 * IClassFactory's, which is the standard one.
 */
using System;
using System.Runtime.InteropServices;

namespace CyteTia
{
    /// <summary>
    /// IClassFactory as the COM runtime calls it on the registered class objects.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000001-0000-0000-C000-000000000046")]
    public interface IClassFactory
    {
        /// <summary>
        /// Returns an HRESULT; _ppvObject receives the new object's interface pointer.
        /// </summary>
        [PreserveSig]
        int CreateInstance([In] IntPtr _pUnkOuter, [In] ref System.Guid _riid, [Out] out IntPtr _ppvObject);

        [PreserveSig]
        int LockServer(bool _fLock);
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid(CalrinoClientProxy.InterfaceId)]
    public interface ICalrinoClientProxy
    {
        /// <summary>
        /// The vendor string crosses as a BSTR that the server allocates and the caller frees; the
        /// other values are plain out numbers and flags.
        /// </summary>
        [PreserveSig]
        UInt32 CPQuery(
            System.Guid _applicationGuid,
            UInt32 _callerPid,
            [MarshalAs(UnmanagedType.BStr)] out string _preprocessingVendor,
            out bool _dspPreprocessingAvailable,
            out bool _dinglessModeAvailable,
            out bool _csWupDetectionAvailable,
            out UInt32 _micArrayChannels,
            out UInt32 _loopbackChannels,
            out UInt32 _defaultPreprocessingValue,
            out UInt32 _ksMicCoordArrayLen);

        /// <summary>
        /// Passed by ref, so the geometry, including its SafeArray of coordinates, is marshalled in
        /// and then back out.
        /// </summary>
        [PreserveSig]
        UInt32 CPMicArrayQuery(UInt32 _callerPid, ref INTEL_KSAUDIO_MIC_ARRAY_GEOMETRY _micArrayGeometry);

        [PreserveSig]
        UInt32 CPCreateStream(UInt32 _callerPid, [MarshalAs(UnmanagedType.BStr)] string _sharedMemoryName, UInt32 _wupMode, UInt32 _streamType);

        [PreserveSig]
        UInt32 CPDestroyStream(UInt32 _callerPid);

        [PreserveSig]
        UInt32 CPStart(UInt32 _callerPid);

        /// <summary>
        /// None of the bool parameters in these COM methods carries a MarshalAs, so they cross as
        /// VARIANT_BOOL.
        /// </summary>
        [PreserveSig]
        UInt32 CPStop(UInt32 _callerPid, bool _arm);

        [PreserveSig]
        UInt32 CPEventQuery(
            UInt32 _callerPid,
            out UInt32 _onsetBufferFrames,
            out UInt32 _phraseFrames,
            out UInt32 _bufferWarningFlags,
            out UInt16 _keyPhraseId,
            out UInt16 _svScore);
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid(CalrinoPpConfigProxy.InterfaceId)]
    public interface ICalrinoPpConfigProxy
    {
        [PreserveSig]
        bool PPSetConfigRegPath([MarshalAs(UnmanagedType.BStr)] string _ppConfigRegPath);
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid(CalrinoWovSetupProxy.InterfaceId)]
    public interface ICalrinoWovSetupProxy
    {
        [PreserveSig]
        CalrinoWovTypes.eWovSetupErrorCodes SPIsWovEnabled(out bool _isWovEnabled);

        /// <summary>
        /// The structure comes back with BSTR fields allocated by the server; the client owns and
        /// frees them.
        /// </summary>
        [PreserveSig]
        CalrinoWovTypes.eWovSetupErrorCodes SPGetRegistryOptions(out CalrinoWovSetupConfiguration _wovAppConfiguration);

        [PreserveSig]
        CalrinoWovTypes.eWovSetupErrorCodes SPSetRegistryOptions(CalrinoWovSetupConfiguration _wovAppConfiguration);

        [PreserveSig]
        CalrinoWovTypes.eWovSetupErrorCodes SPGetDriverConfiguration(out bool _isWovEnabled, out UInt32 _maxWupDataSize);

        [PreserveSig]
        CalrinoWovTypes.eWovSetupErrorCodes SPConfigureHPAL(bool _stopStreamingOnWup, UInt32 _keyPhraseDetectionSensitivity, UInt32 _svSensitivity,
            [MarshalAs(UnmanagedType.BStr)] string _sGrammarFilePath, [MarshalAs(UnmanagedType.BStr)] string _sNetFilePath);
    }
}

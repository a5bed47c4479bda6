/*
 * Types of the driver wrappers' API: speech and power modes, the setup configuration kept in the
 * service's settings, and the microphone array geometry both as the COM-marshalled structures
 * clients receive and as the wrapper classes the control wrapper fills.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The native calls receive these values cast to int, so the numbers, not the names, must match
/// what the driver expects.
/// </summary>
public enum eCalrinoSpeechModeWrapper : uint
{
    WOV_SPEECH_MODE_UNSPECIFIED = 0,
    WOV_SPEECH_MODE_DICTATION = 1,
    eCalrinoSpeechModeGrammar = 2,
    eCalrinoSpeechModeRawStream = 3,
    eCalrinoSpeechMode_KPD = 4,
}

/// <summary>
/// LGetSupportedPowerMode returns this through a plain cast, so other numbers can appear too.
/// </summary>
public enum eCalrinoPowerModeTypeWrapper : uint
{
    WOV_POWER_MODE_UNSUPPORTED = 0,
    eCalrinoPowerModeRetentionModeIfAvailable = 1,
}

/// <summary>
/// Uses sequential layout and is marshalled field by field, so the fields must keep this order for
/// native clients. The flags cross as 4-byte BOOLs and each string as a BSTR.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct CalrinoWovSetupConfiguration
{
    [MarshalAs(UnmanagedType.Bool)] public bool wovMasterEnable;
    [MarshalAs(UnmanagedType.Bool)] public bool useInitialStartupCmd;
    public uint microphonePolicy;

    public uint userKPDSensitivity;
    public uint userSVSensitivity;
    [MarshalAs(UnmanagedType.BStr)] public string userRecogObjPath;
    [MarshalAs(UnmanagedType.BStr)] public string userSearchObjPath;

    public uint oemKPDSensitivity;
    public uint oemKPDSensitivityHPAL;
    [MarshalAs(UnmanagedType.BStr)] public string oemRecogObjPath;
    [MarshalAs(UnmanagedType.BStr)] public string oemSearchObjPath;

    public uint intelKPDSensitivity;
    public uint intelKPDSensitivityHPAL;
    [MarshalAs(UnmanagedType.BStr)] public string intelRecogObjPath;
    [MarshalAs(UnmanagedType.BStr)] public string intelSearchObjPath;

    public uint userKPDSensitivityHPAL;
    public uint userSVSensitivityHPAL;
    [MarshalAs(UnmanagedType.BStr)] public string userRecogObjPathHPAL;
    [MarshalAs(UnmanagedType.BStr)] public string userSearchObjPathHPAL;
}

/// <summary>
/// Six 2-byte fields make 12 bytes per element in sequential layout; each element is sent as a
/// record of KsMicCoord's SafeArray.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct INTEL_KSAUDIO_MICROPHONE_COORDINATES
{
    public ushort usType;
    public short wXCoord;
    public short wYCoord;
    public short wZCoord;
    public short wVerticalAngle;
    public short wHorizontalAngle;
}

[StructLayout(LayoutKind.Sequential)]
public struct INTEL_KSAUDIO_MIC_ARRAY_GEOMETRY
{
    public ushort usVersion;
    public ushort usMicArrayType;
    /// <summary>
    /// Here the vertical angles come before the horizontal ones, while GetMicArray's call lists
    /// horizontal first, so match fields by name, not by position.
    /// </summary>
    public short wVerticalAngleBegin;
    public short wVerticalAngleEnd;
    public short wHorizontalAngleBegin;
    public short wHorizontalAngleEnd;
    public ushort usFrequencyBandLo;
    public ushort usFrequencyBandHi;
    public ushort usNumberOfMicrophones;
    /// <summary>
    /// Crosses as a SAFEARRAY of VT_RECORD elements, each laid out as
    /// INTEL_KSAUDIO_MICROPHONE_COORDINATES.
    /// </summary>
    [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
    public INTEL_KSAUDIO_MICROPHONE_COORDINATES[] KsMicCoord;
}

/// <summary>
/// A class rather than a struct, so GetMicArray can fill entries in place inside the caller's
/// array.
/// </summary>
public class IntelKSAudioMicCoordinatesWrapper
{
    public ushort usType;
    public short wXCoord;
    public short wYCoord;
    public short wZCoord;
    public short wVerticalAngle;
    public short wHorizontalAngle;
}

public class IntelKsAudioMicArrayGeometryWrapper
{
    public ushort usVersion;
    public ushort usMicArrayType;
    public short wVerticalAngleBegin;
    public short wVerticalAngleEnd;
    public short wHorizontalAngleBegin;
    public short wHorizontalAngleEnd;
    public ushort usFrequencyBandLo;
    public ushort usFrequencyBandHi;
    public ushort usNumberOfMicrophones;
    /// <summary>
    /// Its length sets how many coordinates GetMicArray copies. GetMicArray creates entries where
    /// they are null, and a null array gets none.
    /// </summary>
    public IntelKSAudioMicCoordinatesWrapper[] KsMicCoord;
}

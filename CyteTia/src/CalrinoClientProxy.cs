/*
 * Implements a COM object that negotiates and drives audio streams for calling processes, keyed by
 * caller PID, and returns eWovErrorCodes values instead of throwing. CPQuery records per PID
 * whether DSP PP was available, and CPCreateStream consumes that record, so each query allows one
 * stream creation. CPStart and CPStop drive the stream. CPStop with arm set rebuilds the stream
 * from settings saved at creation, and CPDestroyStream tears it down and drops those settings.
 * Device state lives in the Control and StreamAndNotificationReader singletons, and per-PID data
 * lives in two instance dictionaries.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;

namespace CyteTia
{
    /// <summary>
    /// ClassInterfaceType.None exposes no class interface, so COM clients reach this object only
    /// through ICalrinoClientProxy; ClassId is the CLSID that ComServer registers and
    /// CalrinoClientProxyFactory matches.
    /// </summary>
    [Guid(ClassId), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class CalrinoClientProxy : ICalrinoClientProxy
    {
        // -------------------- Implementation

        internal const string ClassId = "5C91AFD9-7D06-4113-913E-D72DA91CE676";
        /// <summary>
        /// Interface id whose Interface registry key Unregister deletes.
        /// </summary>
        internal const string InterfaceId = "941D219B-7601-4375-B68A-61E23A4C8425";
        /// <summary>
        /// Vendor name CPQuery reports when GetKsStatus says DSP PP is available; otherwise the
        /// name is read from the registry.
        /// </summary>
        private const string PreprocessingVendor = "Intel";

        #region ComRegFuncs
        // These routines are never called in a normal session.

        [ComRegisterFunction]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Register(Type _type)
        {
            // Any failure in the registry steps below is logged and rethrown as
            // ApplicationException, so the registering tool sees registration fail.
            try
            {
                // Both proxy classes register under this same AppID; the "B" specifier gives the
                // braced form that registry key names use.
                var guid = new Guid(WovService.ApplicationId).ToString("B");
                // The CLSID key is opened rather than created, so it must already exist; otherwise
                // OpenSubKey returns null and the next call throws into the catch.
                using (var classesRoot = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + _type.GUID.ToString("B"), true))
                {
                    using (var serverPathRoot = classesRoot.CreateSubKey("LocalServer32"))
                    {
                        // The default value of LocalServer32 names this assembly's file, marking
                        // the class as served by a separate executable instead of a DLL loaded
                        // into the client.
                        serverPathRoot.SetValue("", Assembly.GetExecutingAssembly().Location, RegistryValueKind.String);
                    }
                    classesRoot.SetValue("AppID", guid, RegistryValueKind.String);
                    // Removing InprocServer32 leaves LocalServer32 as the only activation path;
                    // this overload throws if the key is absent, which also ends in the catch.
                    classesRoot.DeleteSubKeyTree("InprocServer32");
                }
                using (var appIdRoot = Registry.ClassesRoot.CreateSubKey(@"AppID\" + guid))
                {
                    // LocalService makes COM start the Windows service named CyteTia to serve
                    // activation requests for classes under this AppID.
                    appIdRoot.SetValue("LocalService", "CyteTia", RegistryValueKind.String);
                    appIdRoot.SetValue("", "CyteTia", RegistryValueKind.String);
                }
            }
            catch (Exception)
            {
                Control.Instance.LogMessage("Registration of the Intel client proxy module has failed!", EventLogEntryType.Error);
                throw new ApplicationException("Registration of the Intel client proxy module has failed!");
            }
        }

        [ComUnregisterFunction]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Unregister(Type _type)
        {
            try
            {
                // Passing false tolerates a missing AppID key, because the shared AppID may
                // already be gone after the other proxy class unregistered; the two deletions
                // below throw if their keys are missing.
                Registry.ClassesRoot.DeleteSubKeyTree(@"AppID\" + (new Guid(WovService.ApplicationId).ToString("B")), false);
                Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + _type.GUID.ToString("B"));
                Registry.ClassesRoot.DeleteSubKeyTree(@"Interface\" + (new Guid(InterfaceId).ToString("B")));
            }
            catch (Exception)
            {
                Control.Instance.LogMessage("Deregistration of the Intel client proxy module has failed!", EventLogEntryType.Error);
                throw new ApplicationException("Deregistration of the Intel client proxy module has failed!");
            }
        }

        #endregion ComRegFuncs

        /// <summary>
        /// Maps caller PID to the DSP PP availability that CPQuery reported. CPCreateStream removes
        /// the entry, so a new query is needed before each creation. ConcurrentDictionary lets
        /// calls from different clients update it without a lock.
        /// </summary>
        private ConcurrentDictionary<uint, bool> m_queryCallerPpModes = new ConcurrentDictionary<uint, bool>();
        /// <summary>
        /// Settings of each created stream whose speech mode is not unspecified, keyed by caller
        /// PID, so CPStop with arm can rebuild it. CPDestroyStream, a disarming CPStop and a failed
        /// restart remove the entry.
        /// </summary>
        private ConcurrentDictionary<uint, RestartableStream> m_restartableStreams = new ConcurrentDictionary<uint, RestartableStream>();

        /// <summary>
        /// Each instance bumps ComServer's client proxy count; ComServer.Init must have run first,
        /// because the counter methods write to the event log it stores.
        /// </summary>
        public CalrinoClientProxy()
        {
            ComServer.Instance.IncrementClientProxyCount();
        }

        /// <summary>
        /// The matching decrement happens when the garbage collector finalizes this object, not at
        /// the moment the COM client releases it.
        /// </summary>
        ~CalrinoClientProxy()
        {
            ComServer.Instance.DecrementClientProxyCount();
        }

        /// <summary>
        /// Reports device capabilities to a caller and arms it for one CPCreateStream. The out
        /// values are zeroed on the early and exception paths. A WOV_ERROR_NOT_READY from
        /// GetKsStatus still fills every out value and the negotiation record.
        /// </summary>
        public UInt32 CPQuery(
            System.Guid _applicationGuid,
            UInt32 _callerPid,
            out string _preprocessingVendor,
            out bool _dspPreprocessingAvailable,
            out bool _dinglessModeAvailable,
            out bool _csWupDetectionAvailable,
            out UInt32 _micArrayChannels,
            out UInt32 _loopbackChannels,
            out UInt32 _defaultPreprocessingValue,
            out UInt32 _ksMicCoordArrayLen)
        {
            UInt32 res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;
            StreamAndNotificationReader.Instance.ForceCheckStatus();
            // The call is refused only when both checks fail: an unsupported power mode is
            // tolerated while KS control is active, and inactive KS control is tolerated while a
            // power mode is supported.
            if (Control.Instance.GetSupportedPowerMode() == eCalrinoPowerModeTypeWrapper.WOV_POWER_MODE_UNSUPPORTED &&
                !Control.Instance.IsKsControlActive)
            {
                _preprocessingVendor = "";
                _dinglessModeAvailable = false;
                _csWupDetectionAvailable = false;
                _dspPreprocessingAvailable = false;
                _micArrayChannels = 0;
                _loopbackChannels = 0;
                _defaultPreprocessingValue = 0;
                _ksMicCoordArrayLen = 0;
                return (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            }

            // Assigned before the try, so it stays true even when the catch below resets the other
            // out values.
            _dinglessModeAvailable = true;
            // The stored PID becomes the one caller allowed to open dictation or eDefault streams
            // in CPCreateStream; each query overwrites it with the latest caller.
            StreamAndNotificationReader.Instance.HasDragonCalled = true;
            StreamAndNotificationReader.Instance.DragonPID = _callerPid;

            try
            {
                var ksStatus = Control.Instance.GetKsStatus(
                    out _csWupDetectionAvailable,
                    out _dspPreprocessingAvailable,
                    out _micArrayChannels,
                    out _loopbackChannels,
                    out _ksMicCoordArrayLen);

                // A false status sets the result to WOV_ERROR_NOT_READY but does not return, so
                // the vendor, the default mode and the negotiation record are still produced from
                // whatever GetKsStatus wrote.
                if (!ksStatus)
                {
                    Control.Instance.LogMessage("WoV device is not active!", EventLogEntryType.Error);
                    res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NOT_READY;
                }

                // Overwrites any earlier record for this PID; CPCreateStream compares it with the
                // live status to detect a change in PP support between the two calls.
                m_queryCallerPpModes[_callerPid] = _dspPreprocessingAvailable;

                if (_dspPreprocessingAvailable)
                {
                    _preprocessingVendor = PreprocessingVendor;
                }
                else
                {
                    try
                    {
                        // Without DSP PP the vendor comes from the registry; a failed read is
                        // logged and reported as "Unknown" instead of failing the whole query.
                        _preprocessingVendor = WOVRegistryControler.GetPpDllVendor();
                    }
                    catch (Exception)
                    {
                        Control.Instance.LogMessage("Failed to retrieve PP DLL vendor name!", EventLogEntryType.Error);
                        _preprocessingVendor = "Unknown";
                    }
                }

                bool defaultComplianceAvailable = false;
                bool preferPpDll = false;

                // Registry flags pick the default stream type: compliance off gives eRaw,
                // compliance on with preferPpDll gives eRaw, and compliance on without preferPpDll
                // gives ePreprocessed. CPCreateStream resolves eDefault with the same table.
                WOVRegistryControler.GetNuanceDefaultValues(
                    ref defaultComplianceAvailable,
                    ref preferPpDll);

                // Dictate default preprocessing mode (and driver working mode) together with preprocessing vendor name:
                if (!defaultComplianceAvailable)
                {
                    _defaultPreprocessingValue = (UInt32)CalrinoWovTypes.eStreamType.eRaw;
                }
                else
                {
                    if (preferPpDll)
                    {
                        _defaultPreprocessingValue = (UInt32)CalrinoWovTypes.eStreamType.eRaw;
                    }
                    else
                    {
                        _defaultPreprocessingValue = (UInt32)CalrinoWovTypes.eStreamType.ePreprocessed;
                    }
                }

                Control.Instance.LogMessage("Query data:" +
                    "\nPP vendor: " + _preprocessingVendor +
                    "\nCS detection available: " + _csWupDetectionAvailable +
                    "\nPP available: " + _dspPreprocessingAvailable +
                    "\nMic channels: " + _micArrayChannels +
                    "\nLoopback channels: " + _loopbackChannels + "\n", EventLogEntryType.Error);
            }
            catch (Exception ex)
            {
                // Any exception from the steps above becomes WOV_ERROR_OTHER with the remaining
                // out values reset, since out parameters must be assigned before the method
                // returns.
                Control.Instance.LogMessage("Failed to query driver data! Inner message: " + ex.ToString(), EventLogEntryType.Error);
                res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
                _preprocessingVendor = "";
                _csWupDetectionAvailable = false;
                _dspPreprocessingAvailable = false;
                _micArrayChannels = 0;
                _loopbackChannels = 0;
                _defaultPreprocessingValue = 0;
                _ksMicCoordArrayLen = 0;
            }

            return res;
        }

        /// <summary>
        /// Fills the caller's geometry structure in place through GetMicArray; a false result maps
        /// to WOV_ERROR_KSAUDIO_FAILURE.
        /// </summary>
        public UInt32 CPMicArrayQuery(
            UInt32 _callerPid,
            ref INTEL_KSAUDIO_MIC_ARRAY_GEOMETRY _micArrayGeometry)
        {
            UInt32 res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;
            if (!Control.Instance.GetMicArray(ref _micArrayGeometry))
            {
                res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_KSAUDIO_FAILURE;
            }

            return res;
        }

        /// <summary>
        /// Snapshot taken when a stream is created and used by CPStop to rebuild it. It holds
        /// whether the stream was preprocessed, whether creation reported PP DLL use, and the
        /// stream's speech mode.
        /// </summary>
        private struct RestartableStream
        {
            public bool IsPreprocessed;
            public bool UsesPpDll;
            public eCalrinoSpeechModeWrapper StreamSpeechMode;
        };

        /// <summary>
        /// Creates the caller's stream after a CPQuery by the same PID. The steps run in order:
        /// access check, reader thread and device status, consumption of the query record,
        /// resolution of the stream type and channel count, AddFile on the shared memory name, then
        /// CreateKsStream. A failure after AddFile releases the file handle.
        /// </summary>
        public UInt32 CPCreateStream(
            UInt32 _callerPid,
            string _sharedMemoryName,
            UInt32 _wupMode,
            UInt32 _streamType)
        {
            UInt32 res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;
            // Starts as a failure value so the generic catch can tell whether AddFile had
            // succeeded and a handle must be closed.
            var addFileResult = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;

            try
            {
                var mode = (eCalrinoSpeechModeWrapper)_wupMode;
                var streamType = (CalrinoWovTypes.eStreamType)_streamType;

                // Only the PID stored by the latest CPQuery may request dictation mode or an
                // eDefault stream; any other caller gets WOV_ERROR_ACCESS_DENIED through the
                // dedicated catch.
                if (_callerPid != StreamAndNotificationReader.Instance.DragonPID)
                {
                    if (mode == eCalrinoSpeechModeWrapper.WOV_SPEECH_MODE_DICTATION || streamType == CalrinoWovTypes.eStreamType.eDefault)
                    {
                        throw new UnauthorizedAccessException();
                    }
                }

                // Without a live reader thread nothing is touched and the result is
                // WOV_ERROR_NOT_READY.
                if (Control.Instance.IsReaderThreadAlive())
                {
                    bool areWovNotificationsEnabled;
                    bool isPreprocessingEnabled;
                    uint micChannelsCount;
                    uint referenceChannelsCount;
                    uint ksMicCoordArrayLen;

                    var ksStatus = Control.Instance.GetKsStatus(
                        out areWovNotificationsEnabled,
                        out isPreprocessingEnabled,
                        out micChannelsCount,
                        out referenceChannelsCount,
                        out ksMicCoordArrayLen);

                    if (!ksStatus)
                    {
                        Control.Instance.LogMessage("WoV device is not active!", EventLogEntryType.Error);
                        return (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NOT_READY;
                    }

                    bool queryReportedPp;
                    // The record is removed before any later check, so even a creation that fails
                    // afterwards needs a fresh CPQuery.
                    var streamCreationToQuery = m_queryCallerPpModes.TryRemove(_callerPid, out queryReportedPp);

                    if (!streamCreationToQuery)
                    {
                        // Cannot create stream prior to the QUERY call OR the stream creation is done more than once after QUERY
                        return (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NEGOTIATION;
                    }

                    // eDefault is resolved with the same registry table CPQuery used for
                    // _defaultPreprocessingValue, so the caller gets the type it was told is the
                    // default unless the registry changed in between.
                    if (streamType == CalrinoWovTypes.eStreamType.eDefault)
                    {
                        bool defaultComplianceAvailable = false;
                        bool preferPpDll = false;

                        WOVRegistryControler.GetNuanceDefaultValues(
                            ref defaultComplianceAvailable,
                            ref preferPpDll);

                        if (!defaultComplianceAvailable)
                        {
                            streamType = CalrinoWovTypes.eStreamType.eRaw;
                        }
                        else
                        {
                            if (preferPpDll)
                            {
                                streamType = CalrinoWovTypes.eStreamType.eRaw;
                            }
                            else
                            {
                                streamType = CalrinoWovTypes.eStreamType.ePreprocessed;
                            }
                        }
                    }

                    bool isPpStream;
                    uint ksChannelCnt;

                    // Any other resolved type, including a value outside the enum, takes the raw
                    // branch.
                    if (streamType == CalrinoWovTypes.eStreamType.ePreprocessed)
                    {
                        // A preprocessed stream is refused when the live DSP PP availability
                        // differs from what CPQuery reported, since the caller negotiated against
                        // the earlier value.
                        if (queryReportedPp != isPreprocessingEnabled)
                        {
                            Control.Instance.LogMessage(
                                "PP support has changed since the last check! Previously: " +
                                ((queryReportedPp) ? "enabled" : "disabled") + ".",
                                EventLogEntryType.Error);

                            return (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NEGOTIATION;
                        }

                        isPpStream = true;
                        // A preprocessed stream carries a single channel.
                        ksChannelCnt = 1;
                    }
                    else
                    {
                        isPpStream = false;
                        // Raw streams carry every mic and reference channel; for example, 4 mic
                        // and 2 reference channels give 6.
                        ksChannelCnt = referenceChannelsCount + micChannelsCount;
                    }

                    // AddFile receives the shared memory name, channel count, mode and stream
                    // kind; its code becomes the method result at the end of this branch.
                    addFileResult =
                        StreamAndNotificationReader.Instance.AddFile(
                            _callerPid,
                            _sharedMemoryName,
                            ksChannelCnt,
                            mode,
                            isPpStream);

                    if (addFileResult == CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS)
                    {
                        bool streamCreationPpUsage;
                        // streamCreationPpUsage reports how CreateKsStream set up PP; it is
                        // checked next and saved for restarts.
                        Control.Instance.CreateKsStream(
                            _callerPid,
                            micChannelsCount,
                            referenceChannelsCount,
                            mode,
                            isPpStream,
                            ksMicCoordArrayLen,
                            out streamCreationPpUsage);

                        // When this check trips, the reader's stream for this PID is destroyed and
                        // WOV_ERROR_NEGOTIATION is returned before any restart record is saved.
                        if (streamType == CalrinoWovTypes.eStreamType.ePreprocessed
                            && streamCreationPpUsage == isPreprocessingEnabled)
                        {
                            // Unsuccessful PP stream creation due to PP support change
                            StreamAndNotificationReader.Instance.DestroyStream(_callerPid, false);
                            Control.Instance.LogMessage(
                                "PP support has changed since the last check! Now using PP DLL",
                                EventLogEntryType.Error);

                            return (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NEGOTIATION;
                        }

                        // register off-ding stream as restartable
                        if (mode != eCalrinoSpeechModeWrapper.WOV_SPEECH_MODE_UNSPECIFIED)
                        {
                            // Streams with WOV_SPEECH_MODE_UNSPECIFIED are never recorded, so
                            // CPStop with arm refuses them. A failure to record is only logged,
                            // and stream creation still succeeds.
                            try
                            {
                                m_restartableStreams[_callerPid] = new RestartableStream
                                {
                                    IsPreprocessed = isPpStream,
                                    UsesPpDll = streamCreationPpUsage,
                                    StreamSpeechMode = mode
                                };
                            }
                            catch
                            {
                                Control.Instance.LogMessage(
                                    "Failed to mark stream as restartable! Any attempt to restart this stream, after its closure, will fail.",
                                    EventLogEntryType.Error);
                            }
                        }
                    }
                    else
                    {
                        // The AddFile error code is logged and later returned, and CloseFileHandle
                        // runs anyway with any exception swallowed.
                        Control.Instance.LogMessage("Failed to add new client session. Error code: " + addFileResult, EventLogEntryType.Error);
                        // prevent handle leak if undestroyed
                        try
                        {
                            StreamAndNotificationReader.Instance.CloseFileHandle(_callerPid);
                        }
                        catch (Exception) { }
                    }
                    // Reached after both AddFile success and AddFile failure, so the result is
                    // exactly AddFile's code.
                    res = (UInt32)addFileResult;
                }
                else
                {
                    res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NOT_READY;
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Raised only by the PID check above.
                res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_ACCESS_DENIED;
            }
            catch (Exception ex)
            {
                // prevent handle leak if undestroyed
                if (addFileResult == CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS)
                {
                    // The handle is closed only when AddFile had succeeded, for example when
                    // CreateKsStream throws afterwards.
                    StreamAndNotificationReader.Instance.CloseFileHandle(_callerPid);
                }

                Control.Instance.LogMessage("Failed to create an audio stream! Inner message: " + ex.ToString(), EventLogEntryType.Error);
                res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            }

            return res;
        }

        /// <summary>
        /// Tears down the caller's stream and drops its restart record even when DestroyStream
        /// throws, so a later CPStop with arm is refused with WOV_ERROR_ACCESS_DENIED.
        /// </summary>
        public UInt32 CPDestroyStream(UInt32 _callerPid)
        {
            var res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;

            try
            {
                try
                {
                    StreamAndNotificationReader.Instance.DestroyStream(_callerPid, false);
                }
                catch (Exception)
                { res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER; }
            }
            finally
            {
                try
                {
                    RestartableStream restartableStream;
                    m_restartableStreams.TryRemove(_callerPid, out restartableStream);
                }
                catch {}
            }

            return res;
        }

        /// <summary>
        /// Starts streaming for the caller and returns the reader's Start code; a dead reader
        /// thread or an exception gives WOV_ERROR_OTHER.
        /// </summary>
        public UInt32 CPStart(UInt32 _callerPid)
        {
            var res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;
            if (Control.Instance.IsReaderThreadAlive())
            {
                try
                {
                    res = (UInt32)StreamAndNotificationReader.Instance.Start(_callerPid);
                    Control.Instance.LogMessage("Streaming session started.", EventLogEntryType.Information);
                }
                catch (Exception ex)
                {
                    Control.Instance.LogMessage("Failed to start the audio stream! Inner message: " + ex.ToString(), EventLogEntryType.Error);
                    res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
                }
            }
            else
            {
                res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            }

            return res;
        }

        /// <summary>
        /// Stops the caller's stream. With _arm false the restart record is dropped. With _arm true
        /// the stream is rebuilt from that record, which needs an earlier CPCreateStream with a
        /// mode other than unspecified. The restart path's early returns replace any code set by a
        /// failed Stop.
        /// </summary>
        public UInt32 CPStop(UInt32 _callerPid, bool _arm)
        {
            var res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;
            if (Control.Instance.IsReaderThreadAlive())
            {
                try
                {
                    StreamAndNotificationReader.Instance.Stop(_callerPid);
                    Control.Instance.LogMessage("Streaming session stopped.", EventLogEntryType.Information);
                }
                catch (Exception ex)
                {
                    Control.Instance.LogMessage("An error occurred while trying to stop the stream.\n" + ex.Message, EventLogEntryType.Error);
                    res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
                }

                // Runs even when Stop threw, so a restart is still attempted.
                try
                {
                    RestartableStream restartableStream;
                    if (_arm)
                    {
                        if (!m_restartableStreams.TryGetValue(_callerPid, out restartableStream))
                        {
                            Control.Instance.LogMessage("Stream is not eligible to be restarted!", EventLogEntryType.Error);
                            // No record means the stream was never created, was created in
                            // unspecified mode, was destroyed, or was disarmed by an earlier
                            // CPStop.
                            return (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_ACCESS_DENIED;
                        }


                        bool areWovNotificationsEnabled;
                        bool isPreprocessingEnabled;
                        uint micChannelsCount;
                        uint referenceChannelsCount;
                        uint ksMicCoordArrayLen;

                        // Channel counts are read afresh, so a restart uses the device's current
                        // configuration, while the mode and the preprocessed flag come from the
                        // record.
                        var ksStatus = Control.Instance.GetKsStatus(
                            out areWovNotificationsEnabled,
                            out isPreprocessingEnabled,
                            out micChannelsCount,
                            out referenceChannelsCount,
                            out ksMicCoordArrayLen);

                        if (!ksStatus)
                        {
                            Control.Instance.LogMessage("WoV device is not active!", EventLogEntryType.Error);
                            return (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NOT_READY;
                        }

                        // Only this restart path passes true to DestroyStream; every other
                        // teardown in this class passes false.
                        StreamAndNotificationReader.Instance.DestroyStream(_callerPid, true);

                        bool streamCreationPpUsage;
                        Control.Instance.CreateKsStream(
                            _callerPid,
                            micChannelsCount,
                            referenceChannelsCount,
                            restartableStream.StreamSpeechMode,
                            restartableStream.IsPreprocessed,
                            ksMicCoordArrayLen,
                            out streamCreationPpUsage);

                        // If PP DLL use differs from creation time, the rebuilt stream is
                        // destroyed and WOV_ERROR_NEGOTIATION is returned; the restart record is
                        // kept in that case.
                        if (streamCreationPpUsage != restartableStream.UsesPpDll)
                        {
                            StreamAndNotificationReader.Instance.DestroyStream(_callerPid, false);
                            Control.Instance.LogMessage("PP support has changed since the last stream creation!", EventLogEntryType.Error);
                            return (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NEGOTIATION;
                        }

                        Control.Instance.LogMessage("Streaming session restarted.", EventLogEntryType.Information);
                    }
                    else
                    {
                        // A stop without arm ends restart eligibility for this stream.
                        m_restartableStreams.TryRemove(_callerPid, out restartableStream);
                    }

                }
                catch (Exception ex)
                {
                    // A failure while rebuilding drops the restart record, so the stream cannot be
                    // re-armed until it is created again.
                    try
                    {
                        RestartableStream restartableStream;
                        m_restartableStreams.TryRemove(_callerPid, out restartableStream);
                    }
                    catch {}
                    Control.Instance.LogMessage("An error occurred while trying to recreate the stream.\n" + ex.Message, EventLogEntryType.Error);
                    res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
                }
            }
            else
            {
                res = (UInt32)CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            }

            return res;
        }

        /// <summary>
        /// Returns event data for the caller's stream from the reader's EventQuery.
        /// </summary>
        public UInt32 CPEventQuery(
        UInt32 _callerPid,
        out UInt32 _onsetBufferFrames,
        out UInt32 _phraseFrames,
        out UInt32 _bufferWarningFlags,
        out UInt16 _keyPhraseId,
        out UInt16 _svScore)
        {
            // The out values are zeroed first so they are defined when the reader thread is dead
            // and WOV_ERROR_OTHER is returned.
            _onsetBufferFrames = 0;
            _phraseFrames = 0;
            _bufferWarningFlags = 0;
            _keyPhraseId = 0;
            _svScore = 0;

            var errCode = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            if (Control.Instance.IsReaderThreadAlive())
            {
                errCode = StreamAndNotificationReader.Instance.EventQuery(
                    _callerPid,
                    out _onsetBufferFrames,
                    out _phraseFrames,
                    out _bufferWarningFlags,
                    out _keyPhraseId,
                    out _svScore);
            }

            return (UInt32)errCode;
        }
    }
}

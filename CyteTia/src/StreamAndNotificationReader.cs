/*
 * Brokers wake-on-voice streams between client processes and the m_listener wrapper through a
 * singleton whose ThreadRun loop waits on exit, driver-control, client-change, PP-module and
 * per-client handles. AddFile creates a stream and registers its handle; ThreadRun dispatches
 * signalled handles to HandleWovEvent, HandleControlEvent or a configuration save, and sets the
 * global notification event so the registered client calls EventQuery. DestroyStream stops the
 * driver stream and then CloseFileHandle removes the client, while a timer and ForceCheckStatus
 * drop streams of exited processes. m_clientsPids, m_notificationsToClients and
 * m_clientRegisteredForNotifications form the shared client state, guarded by m_syncEventTypeObject
 * and m_syncClientRemovalWithEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using GarreTor;
using Microsoft.Win32.SafeHandles;
using System.Security.AccessControl;
using System.Security.Principal;

namespace CyteTia
{
    /// <summary>
    /// StreamAndNotificationReader class
    /// </summary>
    public class StreamAndNotificationReader : IDisposable
    {
        /// <summary>
        /// Can be used to disable PP module event processing temporarily if issues are found
        /// </summary>
        public static volatile bool IgnorePpModuleEvent = false;
        /// <summary>
        /// Guards the registration, notification-status and script fields. Monitor locks are
        /// re-entrant, so paths that already hold it, such as HandleWovEvent, can still call the
        /// locking setters and reach CloseFileHandle through DestroyStream.
        /// </summary>
        private static object m_syncEventTypeObject = new object();

        // Sync object for notification/event object removal scenario
        private static object m_syncClientRemovalWithEvent = new object();
        /// <summary>
        /// Serializes the first construction in Instance so only one constructor run can assign
        /// m_instance.
        /// </summary>
        private static object m_syncObj = new object();
        /// <summary>
        /// Set true only after the constructor has returned; a failed construction leaves it false
        /// and m_instance null, so the next Instance access tries again.
        /// </summary>
        private static bool m_isCreated = false;

        /// <summary>
        /// Name of event signaling WOV notifications
        /// </summary>
        private const string m_notificationEventName = @"Global\CyteTia_Notification";

        /// <summary>
        /// Named auto-reset event the clients wait on; each Set releases one waiter, which then
        /// calls EventQuery to learn why it was woken.
        /// </summary>
        private EventWaitHandle m_notificationEvent;
        /// <summary>
        /// Mirrors the driver's enabled state as applied by SetWOVNotifications; while it is false
        /// AddFile refuses non-grammar streams and EventQuery reports
        /// WOV_ERROR_NOTIFICATIONS_ARE_DISABLED to non-clients.
        /// </summary>
        private volatile bool m_areNotificationsEnabled;
        /// <summary>
        /// One-shot flag for the registered client: ThreadRun raises it on a PP module event,
        /// EventQuery turns it into PREPROCESSING_STATUS_CHANGED and clears it, and CloseFileHandle clears
        /// it together with the registration.
        /// </summary>
        private volatile bool m_ppModuleStatusChanged;

        /// <summary>
        /// Shared status returned by EventQuery: NO_NOTIFICATION until a wake event, SUCCESS after
        /// HandleWovEvent sees one or a non-registered client queries, and WOV_ERROR_OTHER once
        /// ThreadLogErrorAndDie has run.
        /// </summary>
        private volatile CalrinoWovTypes.eWovErrorCodes m_lastNotificationSuccessful = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NO_NOTIFICATION;

        // Dummy PID used to init/stop feature
        private const uint m_fakePid = 4;
        /// <summary>
        /// Mode handed to Control.Instance.CreateKsStream for the script stream; it matches the
        /// raw-stream mode CreateWovScriptStream passes to AddFile for m_fakePid.
        /// </summary>
        private const eCalrinoSpeechModeWrapper m_callScriptStreamMode = eCalrinoSpeechModeWrapper.eCalrinoSpeechModeRawStream;

        /// <summary>
        /// Constructor
        /// </summary>
        private StreamAndNotificationReader()
        {
            // Field initializers have already created m_listener, m_clientsPids and the default
            // control and PP events before this body runs, so the code below can use them.
            m_disposed = false;

            // Create notification event
            SecurityIdentifier identity = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            // Grants the built-in Users group only wait and set rights, so client processes
            // running as ordinary users can wait on the event and signal it.
            var rule = new EventWaitHandleAccessRule(identity, EventWaitHandleRights.Synchronize | EventWaitHandleRights.Modify, AccessControlType.Allow);
            var security = new EventWaitHandleSecurity();
            security.AddAccessRule(rule);

            bool eventCreationSuccessful = false;
            // The Global prefix puts the event in the machine-wide namespace; the out flag is
            // false when an event of that name already existed and was opened rather than created.
            m_notificationEvent = new EventWaitHandle(false, EventResetMode.AutoReset, m_notificationEventName, out eventCreationSuccessful, security);

            // Construction stops unless this call created the event itself, so a second owner of
            // the name is refused; the opened event, the default events and the listener are
            // released first.
            if (!eventCreationSuccessful)
            {
                m_notificationEvent.Close();
                m_controlEvent.Close();
                m_ppModuleEvent.Close();
                m_listener.Dispose();
                throw new Exception();
            }
                        
            // Create thread exit event
            try
            {
                // m_exitEvent ends ThreadRun and m_clientChangesEvent tells it to rebuild its wait
                // array; both sit at fixed slots of m_awaitedEvents.
                m_exitEvent = new AutoResetEvent(false);
                m_clientChangesEvent = new AutoResetEvent(false);

                m_awaitedEvents[m_exitEventInd] = m_exitEvent;
                m_awaitedEvents[m_clientChangesInd] = m_clientChangesEvent;

                WaitHandle controlEvent = null;
                WaitHandle ppModuleEvent = null;

                // If reopening REs turned on -> RE handles handled manually
                if (m_listener.LGetSupportedPowerMode() == eCalrinoPowerModeTypeWrapper.eCalrinoPowerModeRetentionModeIfAvailable)
                {
                    // When the listener reports eCalrinoPowerModeRetentionModeIfAvailable, the
                    // control and PP handles come from Control.Instance and are wrapped with
                    // ownsHandle false, so closing the wrapper leaves the native handle open for
                    // its owner.
                    SafeWaitHandle controlHandle = new SafeWaitHandle(Control.Instance.GetWovConfigWaitHandle(), false);
                    controlEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
                    controlEvent.SafeWaitHandle = controlHandle;

                    SafeWaitHandle ppModuleHandle = new SafeWaitHandle(Control.Instance.GetPpModuleWaitHandle(), false);
                    ppModuleEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
                    ppModuleEvent.SafeWaitHandle = ppModuleHandle;
                }
                else // Default mode
                {
                    // Otherwise the service's own auto-reset events m_controlEvent and
                    // m_ppModuleEvent fill the control and PP slots.
                    controlEvent = m_controlEvent;
                    ppModuleEvent = m_ppModuleEvent;
                }

                // Slots 0 to 3 are now exit, control, client changes and PP module, matching the
                // index constants ThreadRun compares the WaitAny result with.
                m_awaitedEvents[m_controlEventInd] = controlEvent;
                m_awaitedEvents[m_ppModuleEventInd] = ppModuleEvent;

                TimerCallback cb = new TimerCallback(CheckStatus);
                // Created with due time Infinite, so the timer stays idle until AddFile registers
                // the first client; its state argument is the live m_clientsPids set, which
                // CheckStatus reads on each tick.
                m_removePhantomStreamsTimer = new Timer(cb, m_clientsPids, Timeout.Infinite, TimerPeriod);

                Control.Instance.LogMessage("Stream and notification reader module has been successfully initialized\n", EventLogEntryType.Information);
            }
            catch (Exception _ex)
            {
                // The notification event is closed before rethrowing, so the named event is
                // released and the exception leaves Instance with m_instance still unset.
                Control.Instance.LogMessage("Stream and notification reader module initialization failed!\n" + _ex.Message, EventLogEntryType.Error);
                m_notificationEvent.Close();
                throw;
            }
        }

        /// <summary>
        /// Returns true after first object (singleton) creation
        /// </summary>
        public static bool IsCreated
        {
            get
            {
                return m_isCreated;
            }
            protected set
            {
            }
        }

        /// <summary>
        /// Provides access to the instance of this singleton
        /// </summary>
        public static StreamAndNotificationReader Instance
        {
            get
            {
                // Construction runs inside the lock, so concurrent first callers wait and all
                // receive the same object; if the constructor throws, each later access retries
                // it.
                lock (m_syncObj)
                {
                    if (m_instance == null)
                    {
                        m_instance = new StreamAndNotificationReader();
                        m_isCreated = true;
                    }
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Whether has a dragon program been called/seen by WOV
        /// </summary>
        public bool HasDragonCalled
        {
            get
            {
                return m_dragonCalled;
            }
            set
            {
                // Written under m_syncEventTypeObject so HandleWovEvent, which checks it while
                // holding the same lock, sees a stable value during its script decision; reads go
                // through the volatile field without locking.
                lock (m_syncEventTypeObject)
                {
                    m_dragonCalled = value;
                }
            }
        }
        /// <summary>
        /// Dragon's process ID
        /// </summary>
        public uint DragonPID
        {
            get
            {
                return m_dragonPid;
            }
            set
            {
                // AddFile lets a caller whose pid equals this value replace the m_fakePid stream;
                // CloseFileHandlesByUser resets it to 0 when that process's session is closed.
                lock (m_syncEventTypeObject)
                {
                    m_dragonPid = value;
                }
            }
        }

        /// <summary>
        /// Whether the script startup functionality is enabled or not
        /// </summary>
        public bool CallScriptOnWup
        {
            get
            {
                return m_callScriptOnWup;
            }
            set
            {
                lock (m_syncEventTypeObject)
                {
                    // The script path is re-read from the registry on every set; with an empty
                    // path the feature is switched off whatever value is assigned, so
                    // HandleWovEvent and CreateWovScriptStream do not act on a missing script.
                    m_initialStartupCmdScriptPath = WOVRegistryControler.GetTheInitialStartupCmdScriptFilepath();
                    if (m_initialStartupCmdScriptPath != "")
                    {
                        m_callScriptOnWup = value;
                    }
                    else
                    {
                        m_callScriptOnWup = false;
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether notifications are enabled
        /// </summary>
        public bool AreNotificationsEnabled
        {
            get
            {
                return m_areNotificationsEnabled;
            }
            private set
            {
                // Private setter: only SetWOVNotifications changes the flag, and it does so under
                // m_syncEventTypeObject.
                lock (m_syncEventTypeObject)
                {
                    m_areNotificationsEnabled = value;
                }
            }
        }


        /// <summary>
        /// Calls LStart function from HPAL layer
        /// </summary>
        /// <param name="_callerPid">The caller PID</param>
        /// <returns></returns>
        public CalrinoWovTypes.eWovErrorCodes Start(uint _callerPid)
        {
            CalrinoWovTypes.eWovErrorCodes error = CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;

            // Listener failures are logged with the caller pid and mapped to WOV_ERROR_OTHER
            // instead of being thrown, so callers only see the error code.
            try
            {
                m_listener.LStart(_callerPid);
            }
            catch (Exception _ex)
            {
                Control.Instance.LogMessage("Listener module couldn't start the stream! "
                    + "Inner message: " + _ex.Message
                    + "; Caller PID: " + _callerPid,
                    EventLogEntryType.Error);

                error = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            }

            return error;
        }

        /// <summary>
        /// Calls LStop function from HPAL layer
        /// </summary>
        /// <param name="_callerPid">The caller PID</param>
        /// <returns></returns>
        public CalrinoWovTypes.eWovErrorCodes Stop(uint _callerPid)
        {
            CalrinoWovTypes.eWovErrorCodes error = CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;

            // Same mapping as Start: any exception from the listener becomes WOV_ERROR_OTHER.
            try
            {
                m_listener.LStop(_callerPid);
            }
            catch (Exception _ex)
            {
                Control.Instance.LogMessage("Listener module couldn't stop the stream! "
                    + "Inner message: " + _ex.Message
                    + "; Caller PID: " + _callerPid,
                    EventLogEntryType.Error);

                error = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            }

            return error;
        }

        /// <summary>
        /// Calls LCreateStream function from HPAL layer
        /// </summary>
        /// <param name="_callerPid">The caller PID</param>
        /// <param name="_file">Grammar file</param>
        /// <param name="_channelsCount">Number of channels</param>
        /// <param name="_streamMode">Streaming mode</param>
        /// <param name="_enablePreprocessing">Enable microphone array processing</param>
        /// <returns></returns>
        public CalrinoWovTypes.eWovErrorCodes AddFile(uint _callerPid, string _file, UInt32 _channelsCount, eCalrinoSpeechModeWrapper _streamMode, bool _enablePreprocessing)
        {
            // Grammar streams skip every check here; only other modes need notifications enabled
            // and must claim the single registration slot held in
            // m_clientRegisteredForNotifications.
            if (_streamMode != eCalrinoSpeechModeWrapper.eCalrinoSpeechModeGrammar)
            {                                
                if (!AreNotificationsEnabled)
                {
                    // NOTIFICATIONS NOT ENABLED - ONLY ERROR
                    return CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NOTIFICATIONS_ARE_DISABLED;
                }

                // A nonzero registration means the slot is taken, and the only displacement
                // allowed is of the m_fakePid script stream by a caller whose pid equals
                // DragonPID. Example: registered 4, caller 1300 and DragonPID 1300 destroys the
                // dummy stream and continues; registered 1500 returns WOV_ERROR_ANOTHER_CLIENT.
                if (m_clientRegisteredForNotifications > 0)
                {
                    // SOMEBODY ALREADY REGISTERED FOR NOTIFICATIONS
                    // CHECK IF CALLED BY DRAGON
                    if (m_clientRegisteredForNotifications == m_fakePid && _callerPid == DragonPID)
                    {
                        // IF RAW STREAM EXISTS DISABLE IT
                        try
                        {
                            Control.Instance.LogMessage("Client call detected. Disabling the initial startup command script...", EventLogEntryType.Information);
                            // Full destroy, so CloseFileHandle resets the registration to 0 and
                            // this caller can take the slot further down.
                            DestroyStream(m_fakePid, false);
                        }
                        catch (Exception)
                        {
                            Control.Instance.LogMessage("An error occurred while disablingthe initial startup command script thread!", EventLogEntryType.Error);
                            return CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
                        }
                    }
                    else
                    {
                        // IF RAW STREAM DOESN'T EXIST -> ANOTHER CLIENT IS REGISTERED -> ONLY ERROR
                        return CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_ANOTHER_CLIENT;
                    }
                }
            }

            // Streams of processes that have already exited are removed before the new stream is
            // created.
            CalrinoWovTypes.eWovErrorCodes error = CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;

            // CHECK DRIVER FOR CHANGES
            ForceCheckStatus();
                                    
            // The listener stream is created first; the pid is recorded in the client sets only
            // after this succeeds, so a failed creation leaves nothing in m_clientsPids.
            try
            {
                m_listener.LCreateStream(_callerPid, _file, _channelsCount, _streamMode, _enablePreprocessing);
            }
            catch (Exception _ex)
            {
                Control.Instance.LogMessage("Listener module create a stream! "
                    + "Inner message: " + _ex.Message
                    + "; Caller PID: " + _callerPid,
                    EventLogEntryType.Error);

                error = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            }

            if (error == CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS)
            {
                // ALLOW HANDLING
                try
                {
                    // Holding m_syncEventTypeObject keeps the set insertion, handle mapping and
                    // registration together relative to EventQuery and the registration reset in
                    // CloseFileHandle.
                    lock (m_syncEventTypeObject)
                    {
                        // HERE IS A POINT WHERE ENABLING FILE HANDLING IS CALLED -> 
                        // -> SINCE IT'S A LAST STEP, I'M ADDING CLIENT HERE -> ONCE FILE HANDLING IS ENABLED HANDLING CAN WORK
                        if (m_clientsPids.Add(_callerPid) == false)
                        {
                            // A pid already in the set yields WOV_ERROR_OTHER; its existing
                            // mapping and registration stay as they were.
                            error = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
                        }
                        else
                        {
                            // NEW CLIENT ADDED

                            SafeWaitHandle processHndl = new SafeWaitHandle(m_listener.LWaitHandle(_callerPid), false);
                            // The listener's per-client handle is wrapped without ownership, so
                            // the wrapper kept as a dictionary key does not close the native
                            // handle.
                            EventWaitHandle processEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
                            processEvent.SafeWaitHandle = processHndl;

                            m_notificationsToClients[processEvent] = _callerPid;
                            // Signalling m_clientChangesEvent makes ThreadRun rebuild its wait
                            // array; the new handle is only waited on after that rebuild.
                            m_clientChangesEvent.Set();

                            // REGISTER FOR NOTIFICATIONS                        
                            if (_streamMode != eCalrinoSpeechModeWrapper.eCalrinoSpeechModeGrammar)
                            {
                                // Only non-grammar clients take the registration that EventQuery
                                // and the PP module path key on.
                                m_clientRegisteredForNotifications = _callerPid;
                            }

                            // CHECK PEER CONNECTIONS
                            if (m_clientsPids.Count == 1)
                            {
                                // The first client starts the phantom-stream timer;
                                // CloseFileHandle stops it again when the count returns to 0.
                                m_removePhantomStreamsTimer.Change(TimerPeriod, TimerPeriod);
                            }
                        }
                    }
                }
                catch (Exception _ex)
                {
                    Control.Instance.LogMessage("Stream creation error! "
                        + "Inner message: " + _ex.Message
                        + "; Caller PID: " + _callerPid,
                        EventLogEntryType.Error);

                    try
                    {
                        // Rollback: the listener stream created above is destroyed so a failed
                        // registration does not leave a stream without a client entry.
                        m_listener.LDestroyStream(_callerPid);
                    }
                    catch (Exception _exDestroy)
                    {
                        Control.Instance.LogMessage("Stream creation rollback failed! "
                            + "Inner message: " + _exDestroy.Message
                            + "; Caller PID: " + _callerPid,
                            EventLogEntryType.Error);
                    }

                    error = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
                }
            }

            return error;
        }

        /// <summary>
        /// Close file handle
        /// </summary>
        /// <param name="_callerPid">The caller PID</param>
        public void CloseFileHandle(uint _callerPid)
        {
            // SAME PID -> DISABLE NOTIFICATIONS
            if (m_clientRegisteredForNotifications == _callerPid)
            {
                // Clearing the registration frees the slot for the next AddFile and discards a
                // pending PP-change flag that was meant for this client.
                lock (m_syncEventTypeObject) 
                {
                    m_clientRegisteredForNotifications = 0; // RESET CLIENT FOR NOTIFICATIONS
                    m_ppModuleStatusChanged = false;
                }
            }

            // REMOVE EVENT FROM AWAITED LIST
            try
            {
                // First throws when no handle maps to this pid, which ends in the warning below
                // and lets the rest of the teardown continue; after a removal, the signal makes
                // ThreadRun drop the handle from its wait array.
                var processHndl = m_notificationsToClients.First(x => x.Value == _callerPid).Key;
                uint identifier;
                if (m_notificationsToClients.TryRemove(processHndl, out identifier))
                {
                    m_clientChangesEvent.Set();                        
                }
            }
            catch (Exception _ex)
            {
                Control.Instance.LogMessage("Failed to remove awaited event! Inner message:\n" + _ex, EventLogEntryType.Warning);
            }

            // REMOVE CLIENT FROM CLIENT LIST
            try
            {
                // A pid missing from the set is only logged; the stream is still destroyed below.
                if (m_clientsPids.Remove(_callerPid) == false)
                {
                    Control.Instance.LogMessage("Failed to remove client from list of clients!", EventLogEntryType.Warning);
                }
                else
                {
                    // Last client gone: an infinite due time disables the timer while keeping its period.
                    if (m_clientsPids.Count == 0)
                    {
                        // NO MORE CLIENTS -> STOP TIMER
                        m_removePhantomStreamsTimer.Change(Timeout.Infinite, TimerPeriod);
                    }
                }
            }
            catch (Exception _ex)
            {
                Control.Instance.LogMessage("Failed to remove client! Inner message:\n" + _ex, EventLogEntryType.Warning);
            }

            // DESTROY STREAM
            try
            {
                // Unlike the earlier steps, a listener failure here is rethrown after logging, so
                // DestroyStream and its callers see it; the client entries are already removed by
                // then.
                m_listener.LDestroyStream(_callerPid);
            }
            catch (Exception _ex)
            {
                Control.Instance.LogMessage("Listener module couldn't destroy the stream! "
                    + "Inner message: " + _ex.Message
                    + "; Caller PID: " + _callerPid,
                    EventLogEntryType.Error);

                throw;
            }
        }



        /// <summary>
        /// Calls LCfg function from HPAL layer
        /// </summary>
        /// <param name="_stopStreamingOnWup">Whether WOV should stop streamming on key phrase</param>
        /// <param name="_keyPhraseDetectionSensitivity">Key phrase detection level</param>
        /// <param name="_svSensitivity">Speaker verification level</param>
        /// <param name="_sGrammarFilePath">CFG file path</param>
        /// <param name="_sNetFilePath">PP config blob file path</param>
        public CalrinoWovTypes.eWovErrorCodes ConfigureHPAL(bool _stopStreamingOnWup, UInt32 _keyPhraseDetectionSensitivity, UInt32 _svSensitivity, string _sGrammarFilePath, string _sNetFilePath)
        {
            CalrinoWovTypes.eWovErrorCodes error = CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;

            // Passes all settings to the listener in one call; any exception becomes
            // WOV_ERROR_OTHER.
            try
            {
                m_listener.LCfg(_stopStreamingOnWup, _keyPhraseDetectionSensitivity, _svSensitivity, _sGrammarFilePath, _sNetFilePath);
            }
            catch (Exception ex)
            {
                Control.Instance.LogMessage("HPAL Listener returned an error during it's configuration! Inner message: " + ex.Message, EventLogEntryType.Error);
                error = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            }

            return error;
        }

        /// <summary>
        /// Queries the device for the supported power mode.
        /// </summary>
        /// <returns>The power mode supported by the device.</returns>
        public eCalrinoPowerModeTypeWrapper GetSupportedPowerMode()
        {
            // The constructor reads the same value to choose between driver-provided and local
            // control and PP events.
            return m_listener.LGetSupportedPowerMode();
        }

       

        /// <summary>
        /// Close file handles if process invoking the method is running
        /// under specified user
        /// </summary>
        /// <param name="_sid">SID of user that is attempting to log</param>
        public void CloseFileHandlesByUser(int _sid)
        {
            // With no clients there is nothing to close, so the process snapshot is skipped.
            if (m_clientsPids.Count > 0)
            {
                try
                {
                    List<Process> processes = new List<Process>(Process.GetProcesses());
                    // _sid is compared with Process.SessionId, and a process also has to be a
                    // registered client pid, so only streams this reader owns are touched.
                    // Example: clients {1300, 1500} with only 1300 in the given session destroys
                    // just 1300.
                    List<Process> filteredProcesses = processes.FindAll(x => x.SessionId == _sid &&
                                                                            m_clientsPids.SafeAny(y => (int)y == x.Id));

                    foreach (var proc in filteredProcesses)
                    {
                        // Full destroy through the singleton, which removes the pid from
                        // m_clientsPids and the wait array and frees the registration if it held
                        // it.
                        StreamAndNotificationReader.Instance.DestroyStream((uint)proc.Id, false);

                        // When the closed process is the DragonPID one, the script guard is reset,
                        // so HandleWovEvent may launch the script again later.
                        if (proc.Id == DragonPID)
                        {
                            HasDragonCalled = false;
                            DragonPID = 0;
                        }
                    }

                }
                catch (Exception)
                {
                    // One failure stops the loop for the remaining processes and is only logged.
                    Control.Instance.LogMessage("An error occurred while closing streams associated with user logging off.", EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Enables or disables WOV notifications
        /// </summary>
        /// <param name="_enable">True -> enables, False -> disables</param>
        public void SetWOVNotifications(bool _enable)
        {
            // Acts only on a change, so repeated calls with the current value do nothing and log
            // nothing.
            if (_enable != AreNotificationsEnabled)
            {
                if (_enable == false)
                {
                    // DISABLE WOV NOTIFICATIONS
                    AreNotificationsEnabled = false;

                    // STOP/DESTROY STREAM
                    if (m_clientRegisteredForNotifications > 0)
                    {
                        // The flag is already cleared, so AddFile rejects new non-grammar streams;
                        // destroying the registered stream also clears the registration.
                        DestroyStream(m_clientRegisteredForNotifications, false);
                        // Wakes the waiting client; its EventQuery then finds its pid gone and,
                        // with notifications off, gets WOV_ERROR_NOTIFICATIONS_ARE_DISABLED.
                        m_notificationEvent.Set();
                    }

                    Control.Instance.LogMessage("Disabling WOV notifications.", EventLogEntryType.Information);
                }
                else
                {
                    // ENABLE WOV NOTIFICATIONS
                    AreNotificationsEnabled = true;

                    // Enabling only sets the flag; streams appear later through AddFile calls or,
                    // on a driver change, through CreateWovScriptStream.
                    Control.Instance.LogMessage("Enabling WOV notifications.", EventLogEntryType.Information);
                }
            }
        }

        /// <summary>
        /// Close file handles if module hasn't been disposed
        /// </summary>
        public void CloseFileHandles()
        {
            // The loop is asked to stop first; the maps are then emptied locally and the listener
            // closes all its sessions, without per-client DestroyStream calls.
            Stop();
            if (m_listener != null)
            {
                // CLEAR DICTIONARIES
                m_notificationsToClients.Clear();
                m_clientsPids.Clear();
                m_listener.LCloseAllSessions();
            }
        }

        /// <summary>
        /// Calls LQueryMetadata function from HPAL layer
        /// </summary>
        /// <param name="_callerPid">The caller PID</param>
        /// <param name="_onsetBufferFrames">Buffer holding the speech onset data</param>
        /// <param name="_phraseFrames">Buffer holding the detected phrase</param>
        /// <param name="_bufferWarningFlags">Buffer warning and state change flags</param>
        /// <param name="_keyPhraseId">Identifier of the key phrase that was spotted</param>
        /// <param name="_svScore">Speaker verification score</param>
        /// <returns>Status of performed function</returns>
        public CalrinoWovTypes.eWovErrorCodes EventQuery(uint _callerPid, out uint _onsetBufferFrames, out uint _phraseFrames,
                                                        out uint _bufferWarningFlags, out ushort _keyPhraseId, out ushort _svScore)
        {
            // Starts from the shared status, and every out value is zeroed first so paths that
            // skip the listener still return defined results.
            CalrinoWovTypes.eWovErrorCodes error = m_lastNotificationSuccessful;

            _onsetBufferFrames = 0;
            _phraseFrames = 0;
            _bufferWarningFlags = 0;
            _keyPhraseId = 0;
            _svScore = 0;

            try
            {
                // Only pids with a live stream get metadata; other callers get an error that tells
                // disabled notifications apart from a stream that was never created.
                if (m_clientsPids.Contains(_callerPid))
                {
                    lock (m_syncEventTypeObject)
                    {
                        // The registered client gets the shared status unchanged plus the one-shot
                        // PREPROCESSING_STATUS_CHANGED flag. Example: after a PP module event the first
                        // query returns the flag and the next one returns none.
                        if (_callerPid == m_clientRegisteredForNotifications)
                        {
                            // JUST SHOW WHETHER PP MODULE HAS CHANGED STATE!
                            if (m_ppModuleStatusChanged)
                            {
                                m_ppModuleStatusChanged = false;
                                _bufferWarningFlags |= (uint)CalrinoWovTypes.eIntelWovBufferWarningFlags.WOV_BUFFERFLAGS_PREPROCESSING_STATUS_CHANGED;
                            }
                        }
                        else
                        {
                            // NOTHING JUST SUCCESS -> SUCCESS
                            if (error == CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NO_NOTIFICATION)
                            {
                                // Other clients see NO_NOTIFICATION as SUCCESS, and the shared
                                // status is reset to SUCCESS, which also changes what the
                                // registered client's next query returns.
                                error = CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;
                            }
                            // RESET - SO THAT THE NEXT QUERY RETURNS (SUCCESS)
                            m_lastNotificationSuccessful = CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;
                        }

                        // LOAD DATA                    
                        bool bBufferWarning = false;
                        // The listener fills frame counts, key phrase id and score by ref; its
                        // boolean warning is mapped to DATA_DISCONTINUITY just below.
                        m_listener.LQueryMetadata(_callerPid, ref _onsetBufferFrames, ref _phraseFrames, ref bBufferWarning, ref _keyPhraseId, ref _svScore);

                        // SET BUFFER WARNING FLAG
                        if (bBufferWarning)
                        {
                            _bufferWarningFlags |= (uint)CalrinoWovTypes.eIntelWovBufferWarningFlags.WOV_BUFFERFLAGS_DATA_DISCONTINUITY;
                        }
                    }
                }
                else if (!m_areNotificationsEnabled)
                {
                    error = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_NOTIFICATIONS_ARE_DISABLED;
                }
                else
                {
                    error = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_STREAM_SESSION_NOT_STARTED;
                }
            }
            catch (Exception _ex)
            {
                // Any exception, including one from the listener, is logged with its full text and
                // yields WOV_ERROR_OTHER.
                Control.Instance.LogMessage("Failed to query event data! Inner message: " + _ex.ToString(), EventLogEntryType.Error);
                error = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            }

            return error;
        }


        /// <summary>
        /// Query server from a different context for speech mode (LocalDictation,OnlineDictation, RawStream)
        /// </summary>
        /// <param name="_pid">Process ID</param>
        /// <param name="_speechMode">Result</param>
        private void QuerySpeechMode(uint _pid, out eCalrinoSpeechModeWrapper _speechMode)
        {
            // Grammar is the initial value of the ref argument the listener fills.
            eCalrinoSpeechModeWrapper speechMode = eCalrinoSpeechModeWrapper.eCalrinoSpeechModeGrammar;
            m_listener.LQuerySpeechMode(_pid, ref speechMode);
            _speechMode = speechMode;
        }


        /// <summary>
        /// Thread main loop - according to triggerring event decides whether stream data processing or notification processing should be called
        /// </summary>
        public void ThreadRun()
        {
            // m_run is set before the first wait so Stop's polling sees the loop as running; the
            // calling thread stays in this loop until it ends.
            m_run = true;
            Control.Instance.LogMessage("WOV feature is now running.\n", EventLogEntryType.Information);

            // The loop waits on its own array, which a client change replaces, while
            // m_awaitedEvents keeps only the four fixed slots.
            WaitHandle[] awaitedEvents = m_awaitedEvents;
            int clientsHandlesCount = m_awaitedHandlesCount;

            while (m_run)
            {
                try
                {
                    // WaitAny returns the lowest index among signalled handles, so exit wins over
                    // control, client changes and PP events, and all of these win over client
                    // handles.
                    int ind = WaitHandle.WaitAny(awaitedEvents);

                    if (ind == m_exitEventInd)
                    {
                        m_run = false;
                    }
                    else if (ind == m_controlEventInd)
                    {
                        // HandleControlEvent returns false when the device cannot be
                        // reinitialized, which ends the loop.
                        m_run = HandleControlEvent();
                    }
                    else if (ind == m_clientChangesInd)
                    {
                        // The previous array is no longer waited on, so the PP DLL events that
                        // AddPpDllEvent replaced can be closed now.
                        EventWaitHandle replaced;
                        while (m_replacedPpDllConfigEvents.TryDequeue(out replaced))
                            replaced.Close();

                        // Rebuilds the array as the four fixed handles, then the client handles,
                        // then the PP DLL config event last if one exists. Example: two clients
                        // and a config event give 4 + 2 + 1 = 7 handles, with the config event at
                        // index 6.
                        if (!m_notificationsToClients.IsEmpty)
                        {
                            // CREATE NEW HANDLES
                            WaitHandle[] clients = m_notificationsToClients.Keys.ToArray();
                            clientsHandlesCount = m_awaitedHandlesCount + clients.Length;

                            if (m_ppDllConfigEvent != null)
                                clientsHandlesCount++;

                            awaitedEvents = new WaitHandle[clientsHandlesCount];

                            // COPY MANDATORY AWAITHABLE EVENTS
                            m_awaitedEvents.CopyTo(awaitedEvents, 0);

                            // COPY CLIENT HANDLES
                            clients.CopyTo(awaitedEvents, m_awaitedHandlesCount);

                            // COPY EVENT IF POSSIBLE
                            if (m_ppDllConfigEvent != null)
                                awaitedEvents[clientsHandlesCount - 1] = m_ppDllConfigEvent;
                        }
                        else
                        {
                            // CREATE NEW HANDLES
                            awaitedEvents = m_awaitedEvents;
                            // With no clients the array falls back to the fixed four, so the PP
                            // DLL config event is not waited on either.
                            clientsHandlesCount = m_awaitedHandlesCount;
                        }
                    }
                    else if (ind == m_ppModuleEventInd)
                    {
                        // The static IgnorePpModuleEvent switch mutes this path at run time
                        // without changing the wait array; the signal is still consumed.
                        if (!IgnorePpModuleEvent)
                        {
                            Control.Instance.LogMessage("Detected PP module configuration change.", EventLogEntryType.Information);

                            // NOTIFY ONLY IF CLIENTS ARE AT PLACE TO REGISTER FOR NOTIFICATIONS
                            if (m_clientRegisteredForNotifications > 0)
                            {
                                // The change is recorded only while a client is registered, so a
                                // change with no client is dropped rather than reported later.
                                lock (m_syncEventTypeObject)
                                {
                                    m_ppModuleStatusChanged = true;
                                }
                                // The event is set after the flag was raised under the lock, so
                                // the woken client's EventQuery already finds it.
                                m_notificationEvent.Set();
                                Control.Instance.LogMessage("Notifying client about the PP module configuration change.", EventLogEntryType.Information);
                            }
                        }
                    }
                    else if (ind >= m_awaitedHandlesCount && ind < clientsHandlesCount)
                    {
                        // LOCK REMOVE-WAITHABLE -> HANDLE EVENTS SYNCHRONIZATION
                        uint pid;
                        // Client-handle indexes: the handle is resolved to its pid under the lock
                        // DestroyStream holds, so a stream being removed at the same time is
                        // either found with its pid or not at all.
                        bool bFound = false;

                        lock (m_syncClientRemovalWithEvent)
                        {
                            bFound = m_notificationsToClients.TryGetValue(awaitedEvents[ind], out pid);
                        }

                        // A handle no longer in the map counts as the config event only when it
                        // sits in the last slot; any other unknown handle is ignored.
                        if (bFound) // Event is WOV event
                        {
                            HandleWovEvent(pid);
                        }
                        else if (m_ppDllConfigEvent != null && ind == clientsHandlesCount - 1) // Event is PP module config event
                        {
                            Control.Instance.LogMessage("Saving PP DLL configuration blob.", EventLogEntryType.Information);

                            try
                            {
                                // Save failures are logged but do not stop the loop, unlike the
                                // catch below.
                                m_listener.LSavePpConfigurationBlob();
                            }
                            catch (Exception _ex)
                            {
                                Control.Instance.LogMessage("An error has occurred while saving PP DLL configuration blob! Inner message: " + _ex.Message, EventLogEntryType.Error);
                            }
                        }
                    }
                }
                catch (Exception _ex)
                {
                    // Any other exception ends the loop through ThreadLogErrorAndDie, which also
                    // wakes clients with WOV_ERROR_OTHER.
                    ThreadLogErrorAndDie(_ex.Message);
                }
            }
        }

        /// <summary>
        /// Handles notification for specified client
        /// </summary>
        /// <param name="_pid">The caller PID</param>
        private void HandleWovEvent(uint _pid)
        {
            int notificationType = 0;
            // The listener reports what kind of signal arrived for this client; 1 and 3 are
            // handled, and any other value ends the loop.
            m_listener.LQueryNotif(_pid, ref notificationType);

            if (notificationType == 1) // WOV LISTENING - client will handle stream
            {
                // Wake events are ignored while notifications are off: no status change and no
                // client wake-up.
                if (m_areNotificationsEnabled)
                {
                    // Taken in DestroyStream's order (removal, then event type), since the script
                    // path below destroys the script stream while the timer may destroy a stream.
                    lock (m_syncClientRemovalWithEvent)
                    lock (m_syncEventTypeObject)
                    {
                        // The shared status becomes SUCCESS, which the next EventQuery returns.
                        m_lastNotificationSuccessful = CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;

                        // WE NEED TO STOP THE STREAM HERE - AT LEAST, HPAL WILL RETURN REMAINING FRAMES IN THE BUFFER!                        
                        if (CallScriptOnWup
                            && Control.Instance.IsScriptTrusted
                            && !HasDragonCalled
                            && m_clientsPids.Count == 1
                            &&
                            m_clientsPids.Contains(m_fakePid)) // make sure that the only client is the dummy one
                        {
                            // NOW START THE SCRIPT
                            Control.Instance.LogMessage("Now starting the initial startup script.", EventLogEntryType.Information);
                            // The script runs only while CallScriptOnWup holds, Control reports
                            // the script as trusted, it has not run yet and m_fakePid is the sole
                            // client. The wrapper's bool result goes to HasDragonCalled, so a
                            // successful start blocks further starts; the setter re-enters the
                            // lock already held here.
                            try
                            {
                                HasDragonCalled = NativeCallProcessAsUser.CallProcessAsUserWrapper(m_initialStartupCmdScriptPath);
                            }
                            catch (Exception _ex)
                            {
                                // TO STOP TRYING TO START THE SCRIPT
                                HasDragonCalled = true;
                                // A thrown start also sets HasDragonCalled, so the next wake event
                                // does not retry.
                                Control.Instance.LogMessage("Couldn't start the initial startup script.\n" + _ex.Message, EventLogEntryType.Error);
                            }

                            // IF RAW STREAM EXISTS DISABLE IT
                            try
                            {
                                // The dummy stream is destroyed whether or not the script started,
                                // which clears the registration and leaves no client until one
                                // calls AddFile.
                                DestroyStream(m_fakePid, false);
                            }
                            catch (Exception ex)
                            {
                                Control.Instance.LogMessage("An error has occurred while closing the stream.\n" + ex.Message, EventLogEntryType.Error);
                            }
                        }
                        else
                        {
                            // Open stream if client that triggered any type of notification
                            m_listener.LOpenStream(_pid);
                        }
                    }

                    // NOTIFY
                    if (m_clientRegisteredForNotifications > 0)
                    {
                        // Wakes the registered client whichever process triggered the event; with
                        // no registration nobody is signalled.
                        m_notificationEvent.Set();
                    }
                }
            }
            else if (notificationType == 3) // STREAM DATA
            {
                // Data is read only while some client remains; a signal arriving after the last
                // client left is skipped.
                if (m_clientsPids.Count != 0)
                {
                    ProcessData(_pid);
                }
            }
            else
            {
                // Any notification kind other than wake and stream data stops the loop and marks
                // the status as failed.
                ThreadLogErrorAndDie("Unexpected notification type!");
            }
        }

        /// <summary>
        /// Reads whether draver has enabled or disabled WOV notifications. Used at the beginning of the application.
        /// </summary>
        public void ReadWovStatus()
        {                       
            // CHECK SERVICE STATUS
            bool driverEnabledWov;
            try
            {
                bool runableMicChecked;
                uint micChannelsCount, referenceChannelsCount, ksMicCoordArrayLen;

                // Only the enabled flag is used here; the other status outputs are discarded.
                Control.Instance.GetKsStatus(out driverEnabledWov, out runableMicChecked, out micChannelsCount, out referenceChannelsCount, out ksMicCoordArrayLen);
            }
            catch (Exception)
            {
                // A failing status read switches the feature off in Control and here, destroying
                // any registered stream, and then rethrows to the caller.
                Control.Instance.LogMessage("Driver connection lost!\nPlease re-enable WOV notifications in order to establish new connection.", EventLogEntryType.Error);

                // DESTROY AND DISABLE
                Control.Instance.DisableWOVfeature();
                SetWOVNotifications(false);

                throw;
            }

            // CHECK LOG
            String state = driverEnabledWov ? "enabled" : "disabled";
            // Unlike HandleControlEvent, applying the state here creates no script stream.
            Control.Instance.LogMessage("WoV notifications are " + state + ".", EventLogEntryType.Information);

            // SET IT
            SetWOVNotifications(driverEnabledWov);
        }

        /// <summary>
        /// When some driver configuration was changed, it calls services configuration methods to match driver configuration
        /// </summary>
        private bool HandleControlEvent()
        {
            Control.Instance.LogMessage("Received driver status changed notification.", EventLogEntryType.Information);

            bool driverEnabledWov, runableMicChecked;
            uint micChannelsCount, referenceChannelsCount, ksMicCoordArrayLen;

            // CHECK SERVICE STATUS
            try
            {
                // A false result is treated as lost KS control, which is reinitialized once; if
                // that fails the feature is disabled and the false return ends ThreadRun.
                bool retVal = Control.Instance.GetKsStatus(out driverEnabledWov, out runableMicChecked, out micChannelsCount, out referenceChannelsCount, out ksMicCoordArrayLen);
                if (retVal == false)
                {
                    if (Control.Instance.InitializeKsControl() == false)
                    {
                        Control.Instance.LogMessage("Device supporting WoV is disabled!\nPlease re-enable WOV device.", EventLogEntryType.Error);
                        Control.Instance.DisableWOVfeature();
                        SetWOVNotifications(false);
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions disable the feature and propagate to ThreadRun, whose catch then ends
                // the loop.
                Control.Instance.LogMessage("Driver connection lost!\nPlease re-enable WOV notifications in order to establish new connection.", EventLogEntryType.Error);

                // DESTROY AND DISABLE
                Control.Instance.DisableWOVfeature();
                SetWOVNotifications(false);

                throw;
            }

            // CHECK WHETHER ENABLED STATUS IS ALREADY APPLIED
            if (AreNotificationsEnabled != driverEnabledWov)
            {
                // Only a real change of the enabled state is applied, so repeated driver signals
                // with the same state cause no stream work.
                Control.Instance.LogMessage("Applying driver configuration changes.", EventLogEntryType.Information);

                SetWOVNotifications(driverEnabledWov);

                // START SCRIPT STREAM
                if (driverEnabledWov)
                {
                    // SetWOVNotifications runs first because AddFile inside CreateWovScriptStream
                    // rejects non-grammar streams while notifications are off; the channel counts
                    // come from the GetKsStatus call above.
                    CreateWovScriptStream(micChannelsCount, referenceChannelsCount, ksMicCoordArrayLen);
                }
            }

            return true;
        }

        /// <summary>
        /// Whenever WOV is enabled, script stream is created
        /// </summary>
        public void CreateWovScriptStream(uint _micChannelsCount, uint _referenceChannelsCount, uint _ksMicCoordArrayLen)
        {
            // Does nothing unless CallScriptOnWup was enabled with a non-empty script path, nor
            // while the script stream or a client already holds the registration (a settings
            // save on a running service).
            if (m_callScriptOnWup && m_clientRegisteredForNotifications == 0)
            {
                CalrinoWovTypes.eWovErrorCodes error = CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS;
                // Registers m_fakePid as a raw-stream client with an empty file, one channel and
                // no preprocessing.
                error = AddFile(m_fakePid, "", 1, eCalrinoSpeechModeWrapper.eCalrinoSpeechModeRawStream, false);

                if (error == CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS)
                {
                    // FORWARD DATA ONLY WHEN IT'S ON
                    bool bSendData;
                    // The driver stream starts only after the listener stream exists.
                    Control.Instance.CreateKsStream(m_fakePid, _micChannelsCount, _referenceChannelsCount, m_callScriptStreamMode, false, _ksMicCoordArrayLen, out bSendData);
                    Control.Instance.LogMessage("Now starting to listen for the key phrase.", EventLogEntryType.Information);
                }
                else
                {
                    Control.Instance.LogMessage("An error has occurred while trying to create initial stream! Code: " + error, EventLogEntryType.Error);
                    // A creation failure turns notifications off and throws; when called from
                    // HandleControlEvent this reaches ThreadRun's catch and ends the loop.
                    SetWOVNotifications(false);
                    throw new Exception("Stream creation error!");
                }
            }
        }

        /// <summary>
        /// Passes stream data to listener
        /// </summary>
        /// <param name="_pid">Client's ID</param>
        private void ProcessData(uint _pid)
        {
            double performance = 0;
            // The listener returns a performance figure by ref; values above
            // PerformanceWarningLevel, 50, only log a warning, and the data is processed either
            // way.
            m_listener.LRead(_pid, ref performance);

            if (performance > PerformanceWarningLevel)
            {
                Control.Instance.LogMessage("Streaming performance is dangerously high - " + performance, EventLogEntryType.Warning);
            }
        }

        /// <summary>
        /// Signals PP module configuration modification
        /// </summary>
        /// <param name="_eventName">Signaling event name</param>
        public void AddPpDllEvent(string _eventName)
        {
            // Same access rule as the notification event, so processes running as ordinary users
            // can wait on and set this event.
            SecurityIdentifier identity = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            var rule = new EventWaitHandleAccessRule(identity, EventWaitHandleRights.Synchronize | EventWaitHandleRights.Modify, AccessControlType.Allow);
            var security = new EventWaitHandleSecurity();
            security.AddAccessRule(rule);

            bool eventCreationSuccessful = false;
            // Unlike the constructor, an existing event of this name is accepted and opened.
            EventWaitHandle notificationEvent = new EventWaitHandle(false, EventResetMode.AutoReset, _eventName, out eventCreationSuccessful, security);
            
            if (eventCreationSuccessful)
            {
                Control.Instance.LogMessage("PP DLL event created.", EventLogEntryType.Information);
            }
            else
            {
                Control.Instance.LogMessage("Opened an existing PP DLL event.", EventLogEntryType.Information);
            }

            // The previous event is given up only when it refers to a different native handle, so
            // re-adding the same event keeps it. ThreadRun's wait array may still hold it, so it
            // is queued for ThreadRun to close at its next rebuild instead of being closed here.
            EventWaitHandle previous = m_ppDllConfigEvent;

            // APPLY                        
            m_ppDllConfigEvent = notificationEvent;
            // DISPOSE EXISTING
            if (previous != null && previous.SafeWaitHandle.DangerousGetHandle() != notificationEvent.SafeWaitHandle.DangerousGetHandle())
                m_replacedPpDllConfigEvents.Enqueue(previous);
            // The new event joins the wait array at the next rebuild, and only while clients
            // exist; this signal triggers that rebuild.
            m_clientChangesEvent.Set();       
        }

        /// <summary>
        /// Method in charge of passing device orientation to Core
        /// </summary>
        /// <param name="_simpleOrientation">Simplified laptop mode based of GRS data</param>
        /// <param name="_pitch">Raw sensor data</param>
        /// <param name="_roll">Raw sensor data</param>
        public void PassOrientationData(int _simpleOrientation, bool _isSimpleOnly = true, float _pitch = 0, float _roll = 0)
        {
            // Passes the values straight to the listener; when only the simple orientation is
            // given, pitch and roll default to 0.
            m_listener.LPassOrientationData(_simpleOrientation, _isSimpleOnly, _pitch, _roll);
        }

        /// <summary>
        /// Log and die in case of serious error
        /// </summary>
        private void ThreadLogErrorAndDie(string _message)
        {
            // The failure status is stored before the event is set, so the woken client's
            // EventQuery returns WOV_ERROR_OTHER.
            lock (m_syncEventTypeObject)
            {
                m_lastNotificationSuccessful = CalrinoWovTypes.eWovErrorCodes.WOV_ERROR_OTHER;
            }
            m_notificationEvent.Set();

            Control.Instance.LogMessage("An error has occurred while processing notifications!\n" + _message +
                "\nNotifications will now stop.", EventLogEntryType.Error);

            // Clearing m_run makes ThreadRun leave after the current iteration and lets Stop's
            // polling return early.
            m_run = false;
        }

        /// <summary>
        /// Makes processing loop exit
        /// </summary>
        public void Stop()
        {
            try
            {
                // Signalling the exit event makes ThreadRun leave at its next wait; the loop below
                // polls m_run for at most 200 × 5 ms, about one second, and returns even if the
                // thread is still running. Any exception is swallowed.
                m_exitEvent.Set();

                int c = 200;
                while (m_run && c > 0)
                {
                    Thread.Sleep(5);
                    c--;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Check notification waithandles 
        /// </summary>
        public void ForceCheckStatus()
        {
            // Runs the timer's check synchronously on the caller's thread, skipping the process
            // snapshot when no client exists.
            if (m_clientsPids.Count > 0)
            {
                CheckStatus(m_clientsPids);
            }
        }

        /// <summary>
        /// Check notification waithandles
        /// </summary>
        /// <param name="_stateInfo">Clients pid list</param>
        public void CheckStatus(Object _stateInfo)
        {
            try
            {
                // The state is the client set given to the timer at construction or passed by
                // ForceCheckStatus.
                ConcurentHash<uint> clients = (ConcurentHash<uint>)_stateInfo;
                if (clients.Count > 0)
                {
                    // Dead pids are collected first and destroyed afterwards, because
                    // DestroyStream removes them from the set being enumerated. Example: clients
                    // {1300, 1500} with only 1500 still running collects 1300 and destroys its
                    // stream.
                    List<uint> unclosedStreams = new List<uint>();
                    Process[] processes = Process.GetProcesses();

                    foreach (uint pid in clients)
                    {
                        if (!processes.Any(x => x.Id == pid))
                        {
                            // ADD STREAMS WITH INVALID HANDLES
                            unclosedStreams.Add(pid);
                        }
                    }

                    // DESTROY STREAMS WITH INVALID HANDLES
                    foreach (uint streamPid in unclosedStreams)
                    {
                        // Full destroy; an exception stops the remaining removals and is logged
                        // below, and pids still in the set are seen again by later checks.
                        DestroyStream(streamPid, false);
                        Control.Instance.LogMessage("Service has successfully removed an unclosed stream.", EventLogEntryType.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                Control.Instance.LogMessage("Service couldn't remove an unclosed stream. Inner message:\n" + ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Destroys stream according to the specified frontend
        /// </summary>
        /// <param name="_callerPid">Critical stream PID</param>
        /// <param name="_minorDestroy">Performs full or partial stream destruction</param>
        public void DestroyStream(uint _callerPid, bool _minorDestroy)
        {
            // Held across the whole teardown so ThreadRun's handle-to-pid lookup cannot interleave
            // with the removal of the same client.
            lock(m_syncClientRemovalWithEvent)
            {
                eCalrinoSpeechModeWrapper speechMode;

                try
                {
                    // The mode must be known first, since Control stops the KS stream by mode; a
                    // failed query aborts before anything is stopped.
                    QuerySpeechMode(_callerPid, out speechMode);
                }
                catch (Exception)
                {
                    Control.Instance.LogMessage("An error has occurred while querying client application data!", EventLogEntryType.Error);
                    throw; // throw funcion has NO PARAMETERS! Original exception will be forwarded
                }

                try
                {
                    // A failed stop is rethrown and skips CloseFileHandle, so the client entries
                    // remain.
                    Control.Instance.StopKsStream(speechMode);
                }
                catch (Exception _ex)
                {
                    Control.Instance.LogMessage("An error has occurred while stopping the stream! Inner message:\n" + _ex, EventLogEntryType.Error);
                    throw;
                }

                // CLOSE FILEHANDLE
                if (_minorDestroy == false)
                {                        
                    // _minorDestroy true stops only the driver stream and keeps the listener
                    // stream and client entries; false also removes those.
                    try
                    {
                        CloseFileHandle(_callerPid);
                    }
                    catch (Exception)
                    {
                        Control.Instance.LogMessage("An error has occurred while closing the stream!", EventLogEntryType.Error);
                        throw; // throw funcion has NO PARAMETERS! Original exception will be forwarded
                    }
                }
            }
        }

        /// <summary>
        /// Cleans up the resources used
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Managed handles are closed only when called from Dispose; the listener is disposed in
        /// both cases, and m_disposed makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool _disposing)
        {
            if (!m_disposed)
            {
                // CLEAN MANAGED RESOURCES
                if (_disposing)
                {
                    // Runs before the events are closed, so Stop can still signal the exit event,
                    // and before the listener is disposed, since it still calls
                    // m_listener.LCloseAllSessions.
                    CloseFileHandles();

                    if (m_ppDllConfigEvent != null)
                        m_ppDllConfigEvent.Close();
                    EventWaitHandle replaced;
                    while (m_replacedPpDllConfigEvents.TryDequeue(out replaced))
                        replaced.Close();

                    if (m_removePhantomStreamsTimer != null)
                    {
                        m_removePhantomStreamsTimer.Dispose();
                    }

                    if (m_notificationEvent != null)
                    {
                        m_notificationEvent.Close();
                    }

                    if (m_clientChangesEvent != null)
                    {
                        m_clientChangesEvent.Close();
                    }

                    if (m_exitEvent != null)
                    {
                        m_exitEvent.Close();
                    }

                    if (m_controlEvent != null)
                    {
                        m_controlEvent.Close();
                        m_controlEvent = null;
                    }

                    if (m_ppModuleEvent != null)
                    {
                        m_ppModuleEvent.Close();
                        m_ppModuleEvent = null;
                    }

                    // A disposed reader stops being the singleton, so a later start builds a new one.
                    lock (m_syncObj)
                    {
                        if (m_instance == this)
                        {
                            m_instance = null;
                            m_isCreated = false;
                        }
                    }
                }

                // CLEAN UNMANAGED RESOURCES
                if (m_listener != null)
                {
                    m_listener.Dispose();
                    m_listener = null;
                }

                // CLEAN THE FIELDS
                m_disposed = true;
            }
        }

        // Native stream reading
        private AutoResetEvent m_exitEvent;
        private AutoResetEvent m_clientChangesEvent;                       
        /// <summary>
        /// Used for the control and PP slots only outside retention mode; Dispose closes and nulls
        /// both.
        /// </summary>
        private AutoResetEvent m_controlEvent = new AutoResetEvent(false);
        private AutoResetEvent m_ppModuleEvent = new AutoResetEvent(false);
        private EventWaitHandle m_ppDllConfigEvent = null;
        /// <summary>
        /// PP DLL events replaced by AddPpDllEvent; ThreadRun closes them before it rebuilds its
        /// wait array, Dispose closes any left.
        /// </summary>
        private ConcurrentQueue<EventWaitHandle> m_replacedPpDllConfigEvents = new ConcurrentQueue<EventWaitHandle>();
        /// <summary>
        /// Created as a field initializer so the constructor can query the power mode; only Dispose
        /// sets it to null, which CloseFileHandles checks.
        /// </summary>
        private IntelWovListenerWrapper m_listener = new IntelWovListenerWrapper();

        private bool m_disposed;
        private volatile bool m_run;

        /// <summary>
        /// Number of fixed wait slots; client handles start at this index in ThreadRun's array.
        /// </summary>
        private const int m_awaitedHandlesCount = 4; // Exit event, WOV event, Client change - event, PP module event
        private const int m_exitEventInd = 0;
        private const int m_controlEventInd = 1;
        private const int m_clientChangesInd = 2;
        private const int m_ppModuleEventInd = 3;

        /// <summary>
        /// Holds only the four fixed handles; ThreadRun copies it into a larger array when clients
        /// exist.
        /// </summary>
        private WaitHandle[] m_awaitedEvents = new WaitHandle[m_awaitedHandlesCount];
        /// <summary>
        /// Key is the wrapper around a client's listener wait handle, value its pid; ThreadRun
        /// waits on the keys and maps a signalled key back to its pid.
        /// </summary>
        private ConcurrentDictionary<WaitHandle, uint> m_notificationsToClients = new ConcurrentDictionary<WaitHandle, uint>();

        // Script on WUP
        private volatile bool m_callScriptOnWup;
        private volatile bool m_dragonCalled;
        private volatile string m_initialStartupCmdScriptPath = "";
        private volatile uint m_dragonPid;

        // Clients
        private volatile uint m_clientRegisteredForNotifications;
        /// <summary>
        /// Pids with a live stream; it is also the timer's state object, so the timer and
        /// ForceCheckStatus inspect the same set.
        /// </summary>
        private ConcurentHash<uint> m_clientsPids = new ConcurentHash<uint>();
        private const int TimerPeriod = 120 * 1000; // 120s

        // Timer to remove phantom streams
        Timer m_removePhantomStreamsTimer;

        // Warning
        private const double PerformanceWarningLevel = 50;


        /// <summary>
        /// Assigned once inside Instance's lock; volatile so readers outside the lock see the
        /// constructed object.
        /// </summary>
        private static volatile StreamAndNotificationReader m_instance = null;
    }
}

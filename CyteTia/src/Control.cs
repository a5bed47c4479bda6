/*
 * Manages the service's single connection to the audio driver through m_control. Init reads stored
 * settings, loads the PP module and opens driver communication. If that works, it starts the
 * reader thread and applies the stored enable state; if not, a watcher thread waits on the
 * driver's configuration event and repeats the same setup when a capable device appears. Driver
 * calls that query or change stream state are serialized by the static m_syncCalls lock, and a
 * file watcher revokes trust in the startup script, and with it the script call on wake-up, when
 * the file changes. Orientation sensors feed StreamAndNotificationReader, with simple-orientation
 * reports throttled to one per second.
 */
using System;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32.SafeHandles;
using System.Security.Principal;

using ExplicitDemoLib;
using Windows.Foundation;
using Windows.Devices.Sensors;
using System.Configuration.Install;



namespace CyteTia
{
    /// <summary>
    /// Process-wide singleton reached through Instance; the private constructor builds the driver
    /// wrapper, and Init must run with an event log before other work, because LogMessage writes
    /// only through that log.
    /// </summary>
    public class Control : IDisposable
    {
        /// <summary>
        /// Static lock so entries from the watcher thread, sensor callbacks and service calls are
        /// written one at a time.
        /// </summary>
        private static object m_syncEventLog = new object();
        /// <summary>
        /// Assigned by Init; until then every LogMessage call fails inside its catch and the
        /// message is dropped.
        /// </summary>
        private EventLog m_eventLog;

        /// <summary>
        /// Static reader thread running StreamAndNotificationReader.Instance.ThreadRun; Restart
        /// builds a new one only when this is null or no longer alive.
        /// </summary>
        private static Thread m_readerThread = null;
        /// <summary>
        /// Auto-reset event that Init and Dispose set to make DeviceWatcherThread leave its wait
        /// loop.
        /// </summary>
        private AutoResetEvent m_deviceAddedWatcherExitEvent= new AutoResetEvent(false);
        private static Thread m_deviceAddedWatcher= null;
        /// <summary>
        /// Indices into m_awaitedEvents; WaitAny returns the lowest index when several handles are
        /// signalled, so the exit event at 0 wins over a pending device event at 1.
        /// </summary>
        private const int m_deviceAddedWatcherExitEventInd = 0;
        private const int m_deviceAddedEventInd = 1;
        private const int m_awaitedHandlesCount = 2;
        /// <summary>
        /// Filled by DeviceWatcherThread each time it starts: slot 0 the exit event, slot 1 the
        /// driver's configuration event.
        /// </summary>
        private WaitHandle[] m_awaitedEvents = new WaitHandle[m_awaitedHandlesCount];
        /// <summary>
        /// True from the start of DeviceWatcherThread until it returns; Dispose polls it and Init
        /// checks it to decide whether the exit event must be set.
        /// </summary>
        private volatile bool m_isDeviceAddedWatcherRunning = false;

        /// <summary>
        /// Wrapper around the driver and PP module calls; created in the constructor, disposed and
        /// set to null in Dispose.
        /// </summary>
        private IntelWovControlWrapper m_control;
        /// <summary>
        /// Set only by Init: true when driver communication opened there, false when it failed and
        /// the device watcher was started instead.
        /// </summary>
        private volatile bool m_ksControlActive = false;
        /// <summary>
        /// Static lock serializing configuration and stream calls to the driver;
        /// BeginWovConfiguration and CreateKsStream call other methods that take it again, which
        /// works because Monitor locks are reentrant on the same thread.
        /// </summary>
        private static object m_syncCalls = new object();
        /// <summary>
        /// Guards changes to m_isScriptTrusted against BeginWovConfiguration's check-and-copy into
        /// CallScriptOnWup.
        /// </summary>
        private static object m_syncScriptTrust = new object();

        /// <summary>
        /// File events that count as a change to the watched script: content writes, renames,
        /// directory name, attribute and security descriptor changes.
        /// </summary>
        private const System.IO.NotifyFilters FilterFileChanges = NotifyFilters.LastWrite
                                                                | NotifyFilters.FileName
                                                                | NotifyFilters.DirectoryName
                                                                | NotifyFilters.Attributes
                                                                | NotifyFilters.Security;

        /// <summary>
        /// Created by InitializeScriptSecurityWatcher when the script is to run on wake-up;
        /// disposed by DisableWOVfeature and Dispose.
        /// </summary>
        private FileSystemWatcher m_scriptSecurityWatcher = null;
        private volatile bool m_isScriptTrusted = false;
        /// <summary>
        /// Reads go straight to the volatile field; the setter takes m_syncScriptTrust so a revoke
        /// can't land between BeginWovConfiguration reading the flag and setting CallScriptOnWup.
        /// </summary>
        public bool IsScriptTrusted
        {
            get { return m_isScriptTrusted; }
            private set
            {
                lock (m_syncScriptTrust)
                {
                    m_isScriptTrusted = value;
                }
            }
        }

        public bool IsKsControlActive
        {
            get { return m_ksControlActive; }
            private set 
            { 
                m_ksControlActive = value; 
            }
        }

        /// <summary>
        /// True only while a reader thread exists and is running; a created but unstarted thread
        /// counts as not alive.
        /// </summary>
        public bool IsReaderThreadAlive()
        {
            if (m_readerThread != null && m_readerThread.IsAlive)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Opens driver communication and starts the reader thread when none is running. Returns
        /// false when no endpoint supports the feature and throws when initialization or the
        /// enabled query fails. With a live reader thread it returns true at once without touching
        /// the driver.
        /// </summary>
        private bool Restart()
        {
            if (m_readerThread == null || m_readerThread.IsAlive == false)
            {
                LogMessage("Initializing driver communication.\n", EventLogEntryType.Information);
                bool isEnabled = false;
                try
                {
                    // Goes through Instance rather than this, so it acts on the current singleton.
                    isEnabled = Control.Instance.InitializeKsControl();
                }
                catch (Exception)
                {
                    LogMessage("An error has occurred while initializing driver communication! Notifications won't be send.", EventLogEntryType.Error);
                    // Rethrown after logging, so DeviceWatcherThread and BeginWovConfiguration see
                    // the failure.
                    throw;
                }

                if (!isEnabled)
                {
                    LogMessage("No audio endpoint supports Intel(R) Wake on Voice.", EventLogEntryType.Warning);
                    return false;
                }

                // Created before the enabled query but started only if the driver reports the
                // feature enabled; an unstarted thread has IsAlive false, so a later Restart
                // replaces it.
                m_readerThread = new Thread(StreamAndNotificationReader.Instance.ThreadRun);

                bool isWovEnabled;
                // Any result other than WOV_SUCCESS means the driver query threw; it becomes an
                // ApplicationException here.
                CalrinoWovTypes.eWovSetupErrorCodes err = this.IsWOVEnabled(out isWovEnabled);
                if (err != CalrinoWovTypes.eWovSetupErrorCodes.WOV_SUCCESS)
                    throw new ApplicationException("Failed to communicate with the driver.");

                if (isWovEnabled)
                    m_readerThread.Start();
            }
            return true;
        }

        private static object m_syncObj = new object();
        private static volatile Control m_instance = null;
        private bool m_disposed = false;
        /// <summary>
        /// Lazily creates the singleton under m_syncObj, so concurrent first calls from service and
        /// sensor threads share one object; IsCreated becomes true on that first creation.
        /// </summary>
        public static Control Instance
        {
            get
            {
                lock (m_syncObj)
                {
                    if (m_instance == null)
                    {
                        m_instance = new Control();
                        m_isCreated = true;
                    }

                    return m_instance;
                }
            }
        }

        /// <summary>
        /// Body of m_deviceAddedWatcher. Wraps the driver's configuration wait handle and loops on
        /// WaitAny until the exit event fires or a device event leads to full setup: stored
        /// settings, Restart, BeginWovConfiguration, then sensors and script watch. A false Restart
        /// keeps waiting for the next device event; other exceptions are logged and the loop goes
        /// on unless settings retrieval failed.
        /// </summary>
        private void DeviceWatcherThread()
        {
            m_isDeviceAddedWatcherRunning = true;
            LogMessage("Now awaiting for WOV sensory device enable.", EventLogEntryType.Information);
            try
            {
                // ownsHandle is false, so releasing this SafeWaitHandle does not close the native
                // handle, which remains with m_control.
                SafeWaitHandle safeWaitHandle = new SafeWaitHandle(Control.Instance.GetWovConfigWaitHandle(), false);
                EventWaitHandle deviceAddedEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
                // Swapping in the driver's handle makes waits on deviceAddedEvent wait on the
                // driver event.
                deviceAddedEvent.SafeWaitHandle = safeWaitHandle;
                m_awaitedEvents[m_deviceAddedWatcherExitEventInd] = m_deviceAddedWatcherExitEvent;
                m_awaitedEvents[m_deviceAddedEventInd] = deviceAddedEvent;

                bool shouldBeRunning = true;
                do
                {
                    int awaitedEvent = WaitHandle.WaitAny(m_awaitedEvents);
                    if (awaitedEvent == m_deviceAddedWatcherExitEventInd)
                    {
                        shouldBeRunning = false;
                    }
                    else if(awaitedEvent == m_deviceAddedEventInd)
                    {
                        try
                        {
                            LogMessage("Device event detected, configuring the WOV feature...", EventLogEntryType.Information);

                            CalrinoWovSetupConfiguration config = new CalrinoWovSetupConfiguration();

                            CalrinoWovTypes.eWovSetupErrorCodes res = WOVRegistryControler.GetRegistryOptions(ref config);
                            // WOV_ERROR_OTHER clears shouldBeRunning before throwing, so the catch
                            // below logs it and the loop ends; any other result code continues
                            // with config as GetRegistryOptions left it.
                            if (res == CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER)
                            {
                                shouldBeRunning = false;
                                throw new ApplicationException("Failed to retrieve settings from the storage.");
                            }

                            if (!Restart())
                            {
                                LogMessage("Couldn't configure WoV! No device supports Intel(R) Wake on Voice.", EventLogEntryType.Error);
                                // continue jumps to the loop condition; shouldBeRunning is still
                                // true, so the thread waits for the next device event.
                                continue;
                            }

                            // Uses the freshly read stored settings, so a device that appears
                            // later gets the same enable and script choice Init would have
                            // applied.
                            BeginWovConfiguration(config.wovMasterEnable, config.useInitialStartupCmd);
                            InitializeSensoryAndSecurity();

                            // One successful configuration ends the watcher; DisableWOVfeature
                            // starts a new one when needed.
                            shouldBeRunning = false;
                        }
                        catch (Exception ex)
                        {
                            LogMessage(ex.Message, EventLogEntryType.Error);
                        }
                    }

                } while (shouldBeRunning);
            }
            catch (Exception ex)
            {
                LogMessage(ex.Message, EventLogEntryType.Error);
            }
            // Reached on every exit path, including the outer catch, so Dispose's polling loop can
            // finish.
            m_isDeviceAddedWatcherRunning = false;
        }


        public static bool IsCreated
        {
            get { return m_isCreated; }
            protected set { }
        }
        private static bool m_isCreated = false;


        /// <summary>
        /// Private so instances come only from Instance.
        /// </summary>
        private Control()
        {
            m_control = new IntelWovControlWrapper();
        }

        /// <summary>
        /// Standard dispose pattern: the real work is in Dispose(bool) and finalization is
        /// suppressed afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops the orientation timer, asks the watcher thread to exit and waits for it, then
        /// closes the exit event. With disposing true it also drops the script watcher and clears
        /// the singleton reference. Finally it turns off the master enable in the driver before
        /// disposing m_control.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (Control.m_delaySimpleOrientationReport != null)
                {
                    Control.m_delaySimpleOrientationReport.Stop();
                    Control.m_delaySimpleOrientationReport.Dispose();
                }

                if (m_deviceAddedWatcher != null && m_isDeviceAddedWatcherRunning)
                {
                    m_deviceAddedWatcherExitEvent.Set();
                    // Polls the running flag every 5 ms up to 200 times, so Dispose waits about
                    // one second at most before closing the event the thread may still be waiting
                    // on.
                    for(int i = 200; m_isDeviceAddedWatcherRunning && i > 0; i--)
                    {
                        Thread.Sleep(5);
                    }
                }
                m_deviceAddedWatcherExitEvent.Close();

                if (disposing)
                {
                    if(m_scriptSecurityWatcher != null)
                    {
                        m_scriptSecurityWatcher.Dispose();
                        m_scriptSecurityWatcher = null;
                    }

                    if (Control.m_instance != null)
                        Control.m_instance = null;
                }
                if (m_control != null)
                {
                    // Master enable goes off before the wrapper is disposed, while the driver
                    // connection still exists.
                    m_control.SetWOVMasterEnable(false, false);
                    m_control.Dispose();
                    m_control = null;
                }
            }
        }

        /// <summary>
        /// Needs an event log with a non-empty Source, else ArgumentException. Throws if stored
        /// settings can't be read or the PP module can't be loaded. Returns false after starting
        /// the device watcher when driver communication can't be opened; returns true after
        /// starting the reader thread and applying the stored configuration.
        /// </summary>
        public bool Init(EventLog _log)
        {
            if (_log == null || _log.Source == null || _log.Source == "")
                throw new System.ArgumentException("No access to event log or the source hasn't been specified.");

            m_isDeviceAddedWatcherRunning = false;
            m_eventLog = _log;
            CalrinoWovSetupConfiguration config = new CalrinoWovSetupConfiguration();
            CalrinoWovTypes.eWovSetupErrorCodes res = WOVRegistryControler.GetRegistryOptions(ref config);
            if (res == CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_INVALID_VALUE)
            {
                throw new ApplicationException("Failed to initialize the settings storage.");
            }

            if (res == CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER)
            {
                throw new ApplicationException("Failed to retrieve settings from the storage.");
            }

            // The script starts trusted; the file watcher set up in InitializeSensoryAndSecurity
            // clears this on any change.
            m_isScriptTrusted = true;

            try
            {
                // GetPpDllName fills dllName by reference; any load failure is rewrapped with the
                // inner message only.
                String dllName = "";
                WOVRegistryControler.GetPpDllName(ref dllName);
                m_control.LoadPpApiDll(dllName);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Failed to load PP module. Inner exception: " + ex.Message);
            }

            IsKsControlActive = false;

            // Exceptions from opening driver communication are logged as warnings, not thrown, so
            // the service stays up and falls back to waiting for a device.
            try
            {
                if (!InitializeKsControl())
                {
                    LogMessage("No audio endpoint supports Intel(R) Wake on Voice.", EventLogEntryType.Warning);
                }
                else
                    IsKsControlActive = true;

            }
            catch(Exception ex)
            {
                LogMessage("An error has occurred while initializing driver communication! Notifications won't be send.\n" + ex.Message, EventLogEntryType.Warning);
                IsKsControlActive = false;
            }

            if(!IsKsControlActive)
            {
                LogMessage("Now awaiting for WOV sensory device enable.", EventLogEntryType.Information);
                // Returns false while the watcher thread finishes setup in the background.
                Control.m_deviceAddedWatcher = new Thread(DeviceWatcherThread);
                Control.m_deviceAddedWatcher.Start();

                return false;
            }

            // A watcher from an earlier call is told to exit, and the static reference is then
            // dropped.
            if(m_isDeviceAddedWatcherRunning)
                m_deviceAddedWatcherExitEvent.Set();
            m_deviceAddedWatcher = null;

            // Must be set before InitializeSensoryAndSecurity, which reads it to decide whether to
            // watch the script file.
            StreamAndNotificationReader.Instance.CallScriptOnWup = config.useInitialStartupCmd;

            InitializeSensoryAndSecurity();

            // Unlike Restart, this starts the reader thread without first asking the driver
            // whether the feature is enabled.
            m_readerThread = new Thread(StreamAndNotificationReader.Instance.ThreadRun);
            m_readerThread.Start();

            // Runs last, after the reader thread exists; it may reset CallScriptOnWup according to
            // the trust flag.
            BeginWovConfiguration(config.wovMasterEnable, config.useInitialStartupCmd);

            return true;
        }

        /// <summary>
        /// Sets up the script watch when the script runs on wake-up, then the sensors. The simple
        /// orientation sensor is required and the inclinometer optional. With no simple sensor,
        /// orientation -1 is sent once and nothing is registered. With both, orientation plus pitch
        /// and roll are sent and InclinometerChanged registered. With only the simple sensor,
        /// orientation is sent with the second argument true and zero angles, and throttled
        /// SimpleOrientationChanged is registered.
        /// </summary>
        private void InitializeSensoryAndSecurity()
        {
            if(StreamAndNotificationReader.Instance.CallScriptOnWup)
            {
                String scriptFile = WOVRegistryControler.GetTheInitialStartupCmdScriptFilepath();
                // The path comes from storage each time; the watcher covers only that one file.
                InitializeScriptSecurityWatcher(scriptFile);
            }

            try
            {
                m_simpleSensor = SimpleOrientationSensor.GetDefault();
                if (m_simpleSensor == null)
                {
                    throw new System.Exception("No simple orientation sensors were found.");
                }
            }
            catch (System.Exception ex)
            {
                LogMessage("An error has occurred while configuring orientation sensors! Orientation changes won't be notified. Inner message: " + ex.Message, EventLogEntryType.Warning);
                m_simpleSensor = null;
                m_inclinometer = null;
            }

            if (m_simpleSensor != null)
            {
                try
                {
                    m_inclinometer = Inclinometer.GetDefault();
                    // A missing inclinometer is only a warning; the simple sensor is still used
                    // below.
                    if (m_inclinometer == null)
                    {
                        LogMessage("No orientation sensors were found. Orientation changes won't be notified.", EventLogEntryType.Warning);
                    }
                    else //configuration is correct, register for changes
                    {
                        uint minReportIntervalMs = m_inclinometer.MinimumReportInterval;
                        // Uses the larger of the sensor minimum and 1000 ms: a minimum of 16 ms
                        // gives 1000 ms, a minimum of 2000 ms gives 2000 ms.
                        m_inclinometer.ReportInterval = minReportIntervalMs > Control.ReportingOrientationChangesIntervalMs ? minReportIntervalMs : ReportingOrientationChangesIntervalMs;
                        LogMessage("Registering for inclinometer changes.", EventLogEntryType.Information);
                    }
                }
                catch (System.Exception)
                {
                    // Any failure here also drops the simple sensor, so the -1 path below runs.
                    LogMessage("An error has occurred while configuring orientation sensors! Orientation changes won't be notified.", EventLogEntryType.Warning);
                    m_simpleSensor = null;
                    m_inclinometer = null;
                }
            }

            if (m_simpleSensor == null)
            {
                // Orientation -1 is passed when no usable sensor exists.
                StreamAndNotificationReader.Instance.PassOrientationData(-1, true, 0.0f, 0.0f);
                return;
            }
            else
            {
                int val = (int)m_simpleSensor.GetCurrentOrientation();
                if (m_inclinometer != null)
                {
                    InclinometerReading reading = m_inclinometer.GetCurrentReading();
                    StreamAndNotificationReader.Instance.PassOrientationData(val, false, reading.PitchDegrees, reading.RollDegrees);
                    // The handler is attached after the first reading is sent, so the reader gets
                    // a value even if no change ever fires.
                    m_inclinometer.ReadingChanged -= new TypedEventHandler<Inclinometer, InclinometerReadingChangedEventArgs>(InclinometerChanged);
                    m_inclinometer.ReadingChanged += new TypedEventHandler<Inclinometer, InclinometerReadingChangedEventArgs>(InclinometerChanged);
                }
                else
                {
                    StreamAndNotificationReader.Instance.PassOrientationData(val, true, 0.0f, 0.0f);
                    // Starting at now means a change within the first second is deferred to the
                    // timer.
                    Control.LastReadOffset = System.DateTimeOffset.Now;
                    // A new lock object is made on every call; the callbacks lock on whatever
                    // object the field holds when they run.
                    Control.m_syncOrientationTimestamp = new Object();
                    // The timer is created once and reused on later calls; Dispose stops and
                    // disposes it.
                    if (m_delaySimpleOrientationReport == null)
                    {
                        m_delaySimpleOrientationReport = new System.Timers.Timer();
                        m_delaySimpleOrientationReport.Elapsed += new System.Timers.ElapsedEventHandler(SimpleOrientationChangedDelayedCall);
                    }

                    LogMessage("Registering for simple orientation changes.", System.Diagnostics.EventLogEntryType.Information);
                    m_simpleSensor.OrientationChanged -= new TypedEventHandler<SimpleOrientationSensor, SimpleOrientationSensorOrientationChangedEventArgs>(SimpleOrientationChanged);
                    m_simpleSensor.OrientationChanged += new TypedEventHandler<SimpleOrientationSensor, SimpleOrientationSensorOrientationChangedEventArgs>(SimpleOrientationChanged);
                }
            }
        }

        /// <summary>
        /// Tears down driver communication, ignoring errors, drops the inclinometer and the script
        /// watcher, then starts a fresh device watcher thread so setup repeats when a capable
        /// device appears; on the watcher thread itself none is started, since that watcher keeps
        /// waiting. BeginWovConfiguration calls this when the driver connection is lost.
        /// </summary>
        public void DisableWOVfeature()
        {
            try
            {
                m_control.UnloadKsControl();
            }
            catch (System.Exception)
            {
            }

            // With m_inclinometer null, InclinometerChanged ignores further readings.
            m_inclinometer = null;

            if (m_scriptSecurityWatcher != null)
            {
                m_scriptSecurityWatcher.Dispose();
                m_scriptSecurityWatcher = null;
            }
            LogMessage("Now awaiting for WOV sensory device enable.", EventLogEntryType.Information);
            try
            {
                if (Thread.CurrentThread != Control.m_deviceAddedWatcher)
                {
                    Control.m_deviceAddedWatcher = new Thread(DeviceWatcherThread);
                    Control.m_deviceAddedWatcher.Start();
                }
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Returns the wrapper's answer; false means no endpoint supports the feature, as Restart
        /// and Init log, and failures surface as exceptions.
        /// </summary>
        public bool InitializeKsControl()
        {
            return m_control.InitializeKsControl();
        }

        /// <summary>
        /// Watches only the script's file name within its directory. Trust is set before
        /// EnableRaisingEvents, so a change reported right after watching starts cannot be
        /// overwritten by a later true.
        /// </summary>
        private void InitializeScriptSecurityWatcher(String _scriptFilepath)
        {
            m_scriptSecurityWatcher = new FileSystemWatcher(Path.GetDirectoryName(_scriptFilepath), Path.GetFileName(_scriptFilepath));

            m_scriptSecurityWatcher.NotifyFilter = FilterFileChanges;
            m_scriptSecurityWatcher.Changed += new FileSystemEventHandler(OnChanged);
            m_scriptSecurityWatcher.Deleted += new FileSystemEventHandler(HandleDistrustEvent);
            m_scriptSecurityWatcher.Renamed += new RenamedEventHandler(HandleDistrustEvent);
            m_scriptSecurityWatcher.Created += new FileSystemEventHandler(HandleDistrustEvent);
            m_scriptSecurityWatcher.Error += new ErrorEventHandler(OnError);
            IsScriptTrusted = true;
            m_scriptSecurityWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Any write or attribute change revokes trust and clears CallScriptOnWup, as the other
        /// file events do.
        /// </summary>
        private void OnChanged(object source, FileSystemEventArgs e)
        {
            try
            {
                String message = "Detected initialStartupCmd script change.";
                IsScriptTrusted = false;
                CyteTia.StreamAndNotificationReader.Instance.CallScriptOnWup = false;
                message += " Script can no longer be trusted.";
                LogMessage(message, EventLogEntryType.Information);
            }
            catch(System.Exception)
            {
                IsScriptTrusted = false;
                // Clearing the script call is tried separately so a failure there cannot undo the
                // revoked trust.
                try
                {
                    CyteTia.StreamAndNotificationReader.Instance.CallScriptOnWup = false;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Shared by Deleted, Renamed and Created, which revoke trust with no further check.
        /// Exceptions are swallowed because this runs on a watcher callback thread.
        /// </summary>
        private void HandleDistrustEvent(object source, EventArgs e)
        {
            try
            {
                IsScriptTrusted = false;
                LogMessage("Detected initialStartupCmd file change. Script can no longer be trusted.", EventLogEntryType.Information);
                CyteTia.StreamAndNotificationReader.Instance.CallScriptOnWup = false;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// A watcher error means changes may have been missed, so trust is revoked and the script
        /// call is turned off.
        /// </summary>
        private void OnError(object source, ErrorEventArgs e)
        {
            try
            {
                IsScriptTrusted = false;
                LogMessage("An error has occurred while watching initialStartupCmd file changes. Script can no longer be trusted. Error message:\n" + e.GetException().Message, EventLogEntryType.Error);
                CyteTia.StreamAndNotificationReader.Instance.CallScriptOnWup = false;
            }
            catch (System.Exception)
            {
            }
                
        }

        /// <summary>
        /// Applies the requested master enable and script setting under m_syncCalls. It copies the
        /// script flag only while the script is trusted, and calls the driver only when the request
        /// differs from AreNotificationsEnabled. Enabling runs Restart; with no capable device,
        /// notifications go back off and _isEnabled becomes false, so no script stream is made.
        /// When enabled, it reads channel counts and creates the script stream; a lost driver here
        /// disables the feature, restarts device watching and rethrows.
        /// </summary>
        public void BeginWovConfiguration(bool _isEnabled, bool _callScriptOnWup)
        {
            lock (m_syncCalls)
            {
                // Called before the comparison with AreNotificationsEnabled below.
                StreamAndNotificationReader.Instance.ReadWovStatus();

                LogMessage("Initiating WOV configuration process.", EventLogEntryType.Information);
                // Lock order is m_syncCalls then m_syncScriptTrust; the IsScriptTrusted setter
                // takes only the inner lock, so the two can't deadlock.
                lock (m_syncScriptTrust)
                {
                    if (m_isScriptTrusted)
                    {
                        CyteTia.StreamAndNotificationReader.Instance.CallScriptOnWup = _callScriptOnWup;
                    }
                    else
                    {
                        CyteTia.StreamAndNotificationReader.Instance.CallScriptOnWup = false;
                    }
                }

                if (StreamAndNotificationReader.Instance.AreNotificationsEnabled != _isEnabled)
                {
                    m_control.SetWOVMasterEnable(_isEnabled, true);

                    if (!_isEnabled)
                    {
                        LogMessage("Notifications will now be disabled.", EventLogEntryType.Information);
                        CyteTia.StreamAndNotificationReader.Instance.SetWOVNotifications(false);
                        // Disabling also closes the reader's file handles.
                        CyteTia.StreamAndNotificationReader.Instance.CloseFileHandles();
                    }
                    else
                    {
                        LogMessage("Notifications will now be enabled.", EventLogEntryType.Information);
                        CyteTia.StreamAndNotificationReader.Instance.SetWOVNotifications(true);
                        if (!Restart())
                        {
                            LogMessage("WoV capable device missing during configuration!", EventLogEntryType.Error);
                            try
                            {
                                CyteTia.StreamAndNotificationReader.Instance.SetWOVNotifications(false);
                            }
                            catch (Exception)
                            {
                            }
                            // Forcing false skips stream creation below.
                            _isEnabled = false;
                        }
                    }
                }

                if(_isEnabled)
                {
                    bool areWovNotificationsEnabled, isPreprocessingEnabled;
                    uint micChannelsCount;
                    uint referenceChannelsCount;
                    uint ksMicCoordArrayLen;
                    try
                    {
                        // Takes m_syncCalls again on this thread; reentrant.
                        Instance.GetKsStatus(out areWovNotificationsEnabled, out isPreprocessingEnabled, out micChannelsCount, out referenceChannelsCount, out ksMicCoordArrayLen);
                    }
                    catch(Exception)
                    {
                        Instance.LogMessage("Driver connection lost!\nPlease re-enable WOV notifications in order to establish new connection.", EventLogEntryType.Error);
                        Instance.DisableWOVfeature();
                        StreamAndNotificationReader.Instance.SetWOVNotifications(false);
                        // Rethrown after cleanup, so the caller sees the failure and the device
                        // watcher is already running.
                        throw;
                    }
                    StreamAndNotificationReader.Instance.CreateWovScriptStream(micChannelsCount, referenceChannelsCount, ksMicCoordArrayLen);
                }
                LogMessage("WOV configuration process successfully initiated.", EventLogEntryType.Information);
            }
        }
        /// <summary>
        /// Picks one model set to send to the driver, decided only by which recognition path is
        /// non-empty: user first, then OEM, then the last set. KPD sensitivity and search path come
        /// from the chosen set, but SV sensitivity is always userSVSensitivity. Example: empty user
        /// path and non-empty OEM path sends oemKPDSensitivity, userSVSensitivity and both OEM
        /// paths. With all three empty it throws if wovMasterEnable is set, else sends zeros and
        /// empty paths.
        /// </summary>
        public void SetConfiguration(CalrinoWovSetupConfiguration _config)
        {
            uint globalK;
            uint globalSV;
            String recogObjPath;
            String searchObjPath;
            lock (m_syncCalls)
            {
                globalK = 0;
                globalSV = 0;
                recogObjPath = null;
                searchObjPath = null;

                if (_config.userRecogObjPath == "")
                {
                    if (_config.oemRecogObjPath == "")
                    {
                        if (_config.intelRecogObjPath == "")
                        {
                            if (_config.wovMasterEnable)
                                throw new System.ApplicationException("Sensory data file missing.");
                            else
                            {
                                globalK = 0;// these values should be ignored
                                globalSV = 0;
                                recogObjPath = "";
                                searchObjPath = "";
                            }
                        }
                        else
                        {
                            globalK = _config.intelKPDSensitivity;
                            globalSV = _config.userSVSensitivity;
                            recogObjPath = _config.intelRecogObjPath;
                            searchObjPath = _config.intelSearchObjPath;
                        }
                    }
                    else
                    {
                        globalK = _config.oemKPDSensitivity;
                        globalSV = _config.userSVSensitivity;
                        recogObjPath = _config.oemRecogObjPath;
                        searchObjPath = _config.oemSearchObjPath;
                    }
                }
                else //user model
                {
                    globalK = _config.userKPDSensitivity;
                    globalSV = _config.userSVSensitivity;
                    recogObjPath = _config.userRecogObjPath;
                    searchObjPath = _config.userSearchObjPath;
                }
                // Called while m_syncCalls is held, also when reached from CreateKsStream.
                m_control.SetConfiguration(globalK, globalSV, recogObjPath, searchObjPath);
                LogMessage("Stream successfully configured.", EventLogEntryType.Information);
            }
        }

        /// <summary>
        /// Delegates to the reader singleton; no driver lock is taken.
        /// </summary>
        public eCalrinoPowerModeTypeWrapper GetSupportedPowerMode()
        {
            return StreamAndNotificationReader.Instance.GetSupportedPowerMode();
        }

        /// <summary>
        /// The driver fills local variables passed by ref, which are then copied to the out
        /// parameters. Returns the wrapper's own result; failures are logged and rethrown rather
        /// than turned into false.
        /// </summary>
        public bool GetKsStatus(out bool _areWovNotificationsEnabled, out bool _isPreprocessingEnabled, out uint _micChannelsCount, out uint _referenceChannelsCount, out uint _ksMicCoordArrayLen)
        {
            bool result = false;
            try
            {
                lock (m_syncCalls)
                {
                    bool areWovNotificationsEnabled = false;
                    bool isPreprocessingEnabled = false;
                    uint micChannelsCount = 0;
                    uint referenceChannelsCount = 0;
                    uint ksMicCoordArrayLen = 0;
                    result = m_control.GetKsStatus(ref areWovNotificationsEnabled, ref isPreprocessingEnabled, ref micChannelsCount, ref referenceChannelsCount, ref ksMicCoordArrayLen);
                    _areWovNotificationsEnabled = areWovNotificationsEnabled;
                    _isPreprocessingEnabled = isPreprocessingEnabled;
                    _micChannelsCount = micChannelsCount;
                    _referenceChannelsCount = referenceChannelsCount;
                    _ksMicCoordArrayLen = ksMicCoordArrayLen;
                }
            }
            catch (Exception ex)
            {
                LogMessage("An error occurred while trying to retrieve KS status.\n" + ex.Message, EventLogEntryType.Error);
                throw;
            }
            return result;
        }

        /// <summary>
        /// The caller sets usNumberOfMicrophones to its capacity. A wrapper structure with that
        /// many coordinate entries goes to the driver; only the smaller of capacity and reported
        /// count is copied back, while usNumberOfMicrophones becomes the driver's count. Example:
        /// capacity 4, driver reports 2: KsMicCoord has 4 entries, 2 filled, count 2. With capacity
        /// 0, KsMicCoord is not allocated and no coordinates are copied.
        /// </summary>
        public bool GetMicArray(ref INTEL_KSAUDIO_MIC_ARRAY_GEOMETRY _micArrayGeometry)
        {
            bool ret = true;
            try
            {
                lock (m_syncCalls)
                {
                    // For window WNF_UserService_sc.exe, it cannot update the data sturcture INTEL_KSAUDIO_MIC_ARRAY_GEOMETRY which is defined the head IntelKSAudio.h file.
                    // It cannot call the KS API correctly to retrieve the miphone array info and be not able to display it in UI.
                    // Create the new data structure is the only way to fit it.
                    IntelKsAudioMicArrayGeometryWrapper structIntelKsAudioMicArrayGeometry = new IntelKsAudioMicArrayGeometryWrapper();
                    ushort ArraySize = _micArrayGeometry.usNumberOfMicrophones;
                    if (ArraySize > 0)
                    {
                        // Replaces whatever array the caller passed in, sized to the requested
                        // capacity.
                        _micArrayGeometry.KsMicCoord = new INTEL_KSAUDIO_MICROPHONE_COORDINATES[ArraySize];
                        structIntelKsAudioMicArrayGeometry.usNumberOfMicrophones = ArraySize;
                        // For loop to initialize the array the struct
                        structIntelKsAudioMicArrayGeometry.KsMicCoord = new IntelKSAudioMicCoordinatesWrapper[ArraySize];
                        for (ushort i = 0; i < ArraySize; i++)
                        {
                            structIntelKsAudioMicArrayGeometry.KsMicCoord[i] = new IntelKSAudioMicCoordinatesWrapper();
                        }
                    }

                    //Call core layer wrapper
                    ret = m_control.GetMicArray(structIntelKsAudioMicArrayGeometry);

                    // Limits copying to entries that exist on both sides.
                    ArraySize = ArraySize < structIntelKsAudioMicArrayGeometry.usNumberOfMicrophones ? ArraySize : structIntelKsAudioMicArrayGeometry.usNumberOfMicrophones;
                    for (int j = 0; j < ArraySize; j++)
                    {
                        _micArrayGeometry.KsMicCoord[j].usType = structIntelKsAudioMicArrayGeometry.KsMicCoord[j].usType;
                        _micArrayGeometry.KsMicCoord[j].wHorizontalAngle = structIntelKsAudioMicArrayGeometry.KsMicCoord[j].wHorizontalAngle;
                        _micArrayGeometry.KsMicCoord[j].wVerticalAngle = structIntelKsAudioMicArrayGeometry.KsMicCoord[j].wVerticalAngle;
                        _micArrayGeometry.KsMicCoord[j].wXCoord = structIntelKsAudioMicArrayGeometry.KsMicCoord[j].wXCoord;
                        _micArrayGeometry.KsMicCoord[j].wYCoord = structIntelKsAudioMicArrayGeometry.KsMicCoord[j].wYCoord;
                        _micArrayGeometry.KsMicCoord[j].wZCoord = structIntelKsAudioMicArrayGeometry.KsMicCoord[j].wZCoord;

                    }

                    _micArrayGeometry.usFrequencyBandHi = structIntelKsAudioMicArrayGeometry.usFrequencyBandHi;
                    _micArrayGeometry.usFrequencyBandLo = structIntelKsAudioMicArrayGeometry.usFrequencyBandLo;
                    _micArrayGeometry.usMicArrayType = structIntelKsAudioMicArrayGeometry.usMicArrayType;
                    // The driver's count, not the number of coordinates copied.
                    _micArrayGeometry.usNumberOfMicrophones = structIntelKsAudioMicArrayGeometry.usNumberOfMicrophones;
                    _micArrayGeometry.usVersion = structIntelKsAudioMicArrayGeometry.usVersion;
                    _micArrayGeometry.wHorizontalAngleBegin = structIntelKsAudioMicArrayGeometry.wHorizontalAngleBegin;
                    _micArrayGeometry.wHorizontalAngleEnd = structIntelKsAudioMicArrayGeometry.wHorizontalAngleEnd;
                    _micArrayGeometry.wVerticalAngleBegin = structIntelKsAudioMicArrayGeometry.wVerticalAngleBegin;
                    _micArrayGeometry.wVerticalAngleEnd = structIntelKsAudioMicArrayGeometry.wVerticalAngleEnd;

                }
            }
            catch (Exception ex)
            {
                LogMessage("An error occurred while trying to retrieve KS mic array.\n" + ex.Message, EventLogEntryType.Error);
                throw;
            }
            return ret;
        }
        /// <summary>
        /// Builds and starts a driver stream for _pid under m_syncCalls. It loads the pipeline,
        /// retrying once after 1 s, and sends PP module configuration when a preprocessed stream
        /// uses the DLL. It then creates the stream, loads the stored model configuration unless
        /// the mode is KPD, and starts it. Errors are logged and rethrown; a second pipeline
        /// failure propagates.
        /// </summary>
        public void CreateKsStream(uint _pid, uint _micChannelsCount, uint _referenceChannelsCount, eCalrinoSpeechModeWrapper _mode, bool _preprocessed, uint _ksMicCoordArrayLen, out bool _usesPpDll)
        {
            try
            {
                lock (m_syncCalls)
                {
                    _usesPpDll = false;

                    // Static flag held true for the whole call and cleared in finally, even when
                    // creation fails.
                    StreamAndNotificationReader.IgnorePpModuleEvent = true;
                    try
                    {
                        m_control.LoadKsPipeline(_micChannelsCount, _referenceChannelsCount, _mode, _preprocessed, _ksMicCoordArrayLen, ref _usesPpDll);
                    }
                    catch (Exception ex)
                    {
                        LogMessage("An error occurred while trying to create KS stream.\n" + ex.Message + "\nNow retrying stream creation...", EventLogEntryType.Warning);
                        Thread.Sleep(1000);
                        // The retry is not guarded; a second failure goes to the outer catch.
                        m_control.LoadKsPipeline(_micChannelsCount, _referenceChannelsCount, _mode, _preprocessed, _ksMicCoordArrayLen, ref _usesPpDll);
                    }

                    if (_preprocessed)
                    {
                        if (_usesPpDll)
                        {
                            try
                            {
                                String dllPath = "";
                                String cfgBlobPath = "";
                                String ppModuleEventName = "";
                                WOVRegistryControler.GetPpDllConfigurationOptions(ref dllPath, ref cfgBlobPath, ref ppModuleEventName);
                                // Empty values from storage skip that step.
                                if (dllPath != "")
                                {
                                    m_control.SetPpConfigurationBlobPath(dllPath, cfgBlobPath);
                                }
                                if (ppModuleEventName != "")
                                {
                                    StreamAndNotificationReader.Instance.AddPpDllEvent(ppModuleEventName);
                                }
                            }
                            catch (Exception ex)
                            {
                                // PP configuration failure is only a warning; stream creation
                                // continues.
                                LogMessage("An error occurred while trying to send the configuration blob to the PP module.\n" + ex.Message, EventLogEntryType.Warning);
                            }
                        }
                    }


                    LogMessage("Now creating (" + (_preprocessed ? "preprocessed" : "raw") + ", mode: " + _mode + ", preprocessing: " + (_usesPpDll ? "DLL" : "FW") + ") stream...", EventLogEntryType.Information);
                    m_control.CreateKsStream(_pid, _mode);

                    // Non-KPD modes need the stored model configuration; any result other than
                    // WOV_SUCCESS aborts creation before StartStream.
                    if (_mode != eCalrinoSpeechModeWrapper.eCalrinoSpeechMode_KPD)
                    {
                        LogMessage("Now loading the stream configuration", EventLogEntryType.Information);
                        CalrinoWovSetupConfiguration config = new CalrinoWovSetupConfiguration();
                        if (WOVRegistryControler.GetRegistryOptions(ref config) != CalrinoWovTypes.eWovSetupErrorCodes.WOV_SUCCESS)
                        {
                            throw new System.ApplicationException("Couldn't obtain registry settings!");
                        }
                        // Re-enters m_syncCalls on this thread.
                        SetConfiguration(config);
                    }
                    LogMessage("Starting stream...", EventLogEntryType.Information);
                    m_control.StartStream(_pid, _mode);

                    LogMessage("Stream creation has finished.", EventLogEntryType.Information);
                }
            }
            catch (Exception ex)
            {
                LogMessage("An error occurred while trying to create KS stream.\n" + ex.Message, EventLogEntryType.Error);
                throw;
            }
            finally
            {
                StreamAndNotificationReader.IgnorePpModuleEvent = false;
            }
        }

        /// <summary>
        /// Logs and rethrows driver failures so the caller decides how to recover.
        /// </summary>
        public void StopKsStream(eCalrinoSpeechModeWrapper _mode)
        {
            try
            {
                lock (m_syncCalls)
                {
                    m_control.StopKsStream(_mode);
                }
            }
            catch (Exception ex)
            {
                LogMessage("An error occurred while trying to stop KS stream.\n" + ex.Message, EventLogEntryType.Error);
                throw;
            }
        }

        /// <summary>
        /// Native handle owned by m_control; DeviceWatcherThread wraps it without taking ownership.
        /// </summary>
        public IntPtr GetWovConfigWaitHandle()
        {
            return m_control.WovConfigWaitHandle();
        }

        public IntPtr GetPpModuleWaitHandle()
        {
            return m_control.PpModuleWaitHandle();
        }

        /// <summary>
        /// A driver exception is logged and turned into WOV_ERROR_OTHER with _isWOVEnabled false;
        /// Restart treats any non-success as a communication failure.
        /// </summary>
        public CalrinoWovTypes.eWovSetupErrorCodes IsWOVEnabled(out bool _isWOVEnabled)
        {
            bool isEnabled = false;
            CalrinoWovTypes.eWovSetupErrorCodes retVal = CalrinoWovTypes.eWovSetupErrorCodes.WOV_SUCCESS;
            try
            {
                isEnabled = m_control.IsWOVEnabled();
            }
            catch (Exception ex)
            {
                LogMessage(ex.Message, EventLogEntryType.Error);
                isEnabled = false;
                retVal = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;
            }
            _isWOVEnabled = isEnabled;
            return retVal;
        }

        /// <summary>
        /// Same error handling as IsWOVEnabled; the out values come from locals that start at false
        /// and 0.
        /// </summary>
        public CalrinoWovTypes.eWovSetupErrorCodes GetDriverConfiguration(out bool _isWOVEnabled, out UInt32 _maxWupDataSize)
        {
            bool isEnabled = false;
            uint maxWupDataSize = 0;
            CalrinoWovTypes.eWovSetupErrorCodes retVal = CalrinoWovTypes.eWovSetupErrorCodes.WOV_SUCCESS;
            try
            {
                m_control.GetConfiguration(ref isEnabled, ref maxWupDataSize);
            }
            catch (Exception ex)
            {
                LogMessage(ex.Message, EventLogEntryType.Error);
                retVal = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;
            }
            _isWOVEnabled = isEnabled;
            _maxWupDataSize = maxWupDataSize;
            return retVal;
        }

        #region OrientationSensors
        private const uint OrientationChangesIntervalMs = 16u;
        /// <summary>
        /// Minimum gap between simple-orientation reports, and the floor for the inclinometer
        /// report interval.
        /// </summary>
        private const uint ReportingOrientationChangesIntervalMs = 1000u;

        /// <summary>
        /// Time of the last simple-orientation report, compared with each event's timestamp to
        /// throttle reports.
        /// </summary>
        public static DateTimeOffset LastReadOffset;
        public static Object m_syncOrientationTimestamp;

        /// <summary>
        /// Fires once per deferred report; SimpleOrientationChangedDelayedCall stops it before
        /// reading.
        /// </summary>
        public static System.Timers.Timer m_delaySimpleOrientationReport = null;


        Windows.Devices.Sensors.SimpleOrientationSensor m_simpleSensor = null;
        Windows.Devices.Sensors.Inclinometer m_inclinometer = null;


        /// <summary>
        /// Throttles reports to one per second. An event less than 1000 ms after the last report
        /// starts the timer for the rest of that second, unless it is running, and is otherwise
        /// dropped. Example: last report at 0 ms, change at 300 ms gives a 700 ms interval firing
        /// near 1000 ms. Later events report args.Orientation at once and store its timestamp.
        /// </summary>
        static void SimpleOrientationChanged(SimpleOrientationSensor sender, SimpleOrientationSensorOrientationChangedEventArgs args)
        {
            try
            {
                double timeDiff = args.Timestamp.Subtract(LastReadOffset).TotalMilliseconds;
                if (timeDiff < Control.ReportingOrientationChangesIntervalMs)
                {
                    // Further changes while the timer runs are dropped; the delayed call reads the
                    // orientation current at that moment.
                    if (m_delaySimpleOrientationReport.Enabled == false)
                    {
                        m_delaySimpleOrientationReport.Interval = Control.ReportingOrientationChangesIntervalMs - timeDiff;
                        m_delaySimpleOrientationReport.Start();
                    }
                }
                else
                {
                    int val = (int)args.Orientation;
                    StreamAndNotificationReader.Instance.PassOrientationData(val, true, 0.0f, 0.0f);
                    lock (m_syncOrientationTimestamp)
                    {
                        Control.LastReadOffset = args.Timestamp;
                    }
                    Instance.LogMessage("Detected simple orientation change. " + args.Orientation.ToString(), EventLogEntryType.Information);
                }
            }
            catch (System.Exception ex)
            {
                Instance.LogMessage("Simple orientation reading error: " + ex.Message, EventLogEntryType.Error);
            }
        }

        static void SimpleOrientationChangedDelayedCall(object sender, EventArgs e)
        {
            try
            {
                // Stopped first so the next early event can start it again.
                m_delaySimpleOrientationReport.Stop();
                SimpleOrientation orientation = Instance.m_simpleSensor.GetCurrentOrientation();
                StreamAndNotificationReader.Instance.PassOrientationData((int)orientation, true, 0.0f, 0.0f);
                lock(m_syncOrientationTimestamp)
                {
                    // Uses the local clock rather than a sensor timestamp, since the timer event
                    // carries none.
                    Control.LastReadOffset = DateTimeOffset.Now;
                }
                Control.Instance.LogMessage("Detected simple orientation change. " + orientation.ToString(), EventLogEntryType.Information);
            }
            catch (System.Exception ex)
            {
                Control.Instance.LogMessage("Simple orientation reading error: " + ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Sends simple orientation with pitch and roll on each inclinometer reading, paced only by
        /// the report interval set earlier. Does nothing once either sensor reference is null, as
        /// after DisableWOVfeature; yaw is only logged.
        /// </summary>
        static void InclinometerChanged(object sender, InclinometerReadingChangedEventArgs e)
        {
            try
            {
                if (Control.Instance.m_simpleSensor != null && Control.Instance.m_inclinometer != null)
                {
                    int val = (int)Control.Instance.m_simpleSensor.GetCurrentOrientation();
                    InclinometerReading reading = e.Reading;
                    StreamAndNotificationReader.Instance.PassOrientationData(val, false, reading.PitchDegrees, reading.RollDegrees);
                    Instance.LogMessage("Detected orientation change. " +
                                                                ", Pitch: " + reading.PitchDegrees +
                                                                ", Roll: " + reading.RollDegrees +
                                                                ", Yaw" + reading.YawDegrees +
                                                                ", Timestamp:" + reading.Timestamp, EventLogEntryType.Information);
                }
            }
            catch (System.Exception ex)
            {
                Instance.LogMessage("Orientation reading error: " + ex.Message, EventLogEntryType.Error);
            }
        }
        #endregion

        /// <summary>
        /// Writes under the static lock; any failure, including a missing log before Init, is
        /// swallowed so logging never throws into callers. The default type is Error.
        /// </summary>
        public void LogMessage(String _message, EventLogEntryType _type = EventLogEntryType.Error)
        {
            lock (m_syncEventLog)
            {
                try
                {
                    m_eventLog.WriteEntry(_message, _type);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

/*
 * End-to-end tests of WovService against WovDevice. Each test starts the service through the
 * shared host and calls it through its three COM proxies or the Control and
 * StreamAndNotificationReader singletons. It acts on the device as hardware or user, then asserts
 * on device state, return codes and files. The constructor resets the device, rewrites the script
 * and settings, deletes the marker file and removes the stored preprocessing defaults. Dispose
 * stops the service, so every test starts from a stopped service and a disabled device. The first
 * group checks one job per test; the second checks the rules those jobs depend on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CyteTia;
using Microsoft.Win32;
using Windows.Devices.Sensors;
using Xunit;
using E = CyteTia.CalrinoWovTypes.eWovErrorCodes;
using S = CyteTia.CalrinoWovTypes.eWovSetupErrorCodes;

namespace CyteTiaTests
{
    [Collection("CyteTia service")]
    public class CyteTiaServiceTests : IDisposable
    {
        /// <summary>
        /// Pid the tests look up in ListenerStreams to see whether the service holds its own
        /// startup-script stream; no process with this id is started here.
        /// </summary>
        const uint FakePid = 4;
        /// <summary>
        /// The raw speech mode as a uint, the form the proxy calls take.
        /// </summary>
        const uint Raw = (uint)eCalrinoSpeechModeWrapper.eCalrinoSpeechModeRawStream;
        readonly CyteTiaHost m_host;
        readonly WovDevice m_device = WovDevice.Instance;

        public CyteTiaServiceTests(CyteTiaHost _host)
        {
            m_host = _host;
            m_host.ResetDevice();
            m_host.WriteScript();
            m_host.WriteSettings();
            File.Delete(m_host.Marker);
            using (var k = Registry.LocalMachine.CreateSubKey(CyteTiaHost.NuanceKey))
            {
                k.DeleteValue("SpeechPreprocessing", false);
                k.DeleteValue("PreprocessingVendor", false);
            }
        }

        public void Dispose()
        {
            m_host.Stop();
        }

        /// <summary>
        /// Only the default stream type is passed back; the other outputs are dropped and each call
        /// uses a new GUID. A successful query is what allows one later CPCreateStream for the same
        /// pid.
        /// </summary>
        static E Query(ICalrinoClientProxy _client, uint _pid, out uint _defaultStreamType)
        {
            string vendor; bool dsp, dingless, cs; uint mics, loop, coords;
            return (E)_client.CPQuery(Guid.NewGuid(), _pid, out vendor, out dsp, out dingless, out cs, out mics, out loop, out _defaultStreamType, out coords);
        }

        static E Query(ICalrinoClientProxy _client, uint _pid)
        {
            uint ignored;
            return Query(_client, _pid, out ignored);
        }

        /// <summary>
        /// Returns the result code together with the buffer flags and phrase frames; the onset,
        /// phrase id and SV score are dropped.
        /// </summary>
        static E EventQuery(ICalrinoClientProxy _client, uint _pid, out uint _flags, out uint _phraseFrames)
        {
            uint onset; ushort id, sv;
            return (E)_client.CPEventQuery(_pid, out onset, out _phraseFrames, out _flags, out id, out sv);
        }

        /// <summary>
        /// A child process that lives for 60 seconds supplies a real pid and session id to own a
        /// stream; the tests kill it themselves.
        /// </summary>
        static Process Sleeper()
        {
            return Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false });
        }

        // ---- one test per job ----

        [Fact]
        public void StartRegistersClassObjectsOpensDriverAndStopUndoesItInOrder()
        {
            // With the script enabled, the service opens its own stream at start; the FakePid
            // assertion below relies on this.
            m_host.WriteSettings(_enable: true, _useScript: true);
            m_host.Start();

            object o;
            // All three class objects must be registered while the service runs.
            Assert.Equal(0, CyteTiaHost.Activate(CyteTiaHost.ClientClsid, out o));
            Assert.Equal(0, CyteTiaHost.Activate(CyteTiaHost.PpConfigClsid, out o));
            Assert.Equal(0, CyteTiaHost.Activate(CyteTiaHost.SetupClsid, out o));
            Assert.True(Control.Instance.IsKsControlActive);
            Assert.True(Control.Instance.IsReaderThreadAlive());
            Assert.True(m_device.Enabled);
            Assert.True(m_device.ListenerStreams.ContainsKey(FakePid));   // the script stream of BeginWovConfiguration

            // After stop, activation fails with class-not-registered, the device is disabled, no
            // listener stream remains and the reader singleton no longer exists.
            m_host.Stop();
            Assert.Equal(ComNativeMethods.REGDB_E_CLASSNOTREG, CyteTiaHost.Activate(CyteTiaHost.ClientClsid, out o));
            Assert.False(m_device.Enabled);
            Assert.Empty(m_device.ListenerStreams);
            Assert.False(StreamAndNotificationReader.IsCreated);
        }

        [Fact]
        public void WithoutDeviceTheWatcherConfiguresTheFeatureWhenOneAppears()
        {
            m_host.WriteSettings(_enable: true, _useScript: true);
            // Starting with no device leaves the driver control closed and no reader thread until
            // Plug signals the configuration event.
            m_device.Present = false;
            m_host.Start();
            Assert.False(Control.Instance.IsKsControlActive);
            Assert.False(Control.Instance.IsReaderThreadAlive());

            m_device.Plug();
            // The service reacts on its own thread, so this polls instead of asserting at once.
            Assert.True(CyteTiaHost.WaitFor(() => Control.Instance.IsReaderThreadAlive() && m_device.ListenerStreams.ContainsKey(FakePid)));
            Assert.True(m_device.Enabled);
        }

        [Fact]
        public void ClientSessionGoesThroughEveryClientProxyCall()
        {
            m_host.Start();
            var client = CyteTiaHost.Activate<ICalrinoClientProxy>(CyteTiaHost.ClientClsid);
            // The test's own process id, which stays alive for the whole test.
            uint pid = (uint)Process.GetCurrentProcess().Id;

            Assert.Equal(E.WOV_SUCCESS, Query(client, pid));
            // One microphone goes in; the reply must overwrite it with the device's two and copy
            // their coordinates.
            var geometry = new INTEL_KSAUDIO_MIC_ARRAY_GEOMETRY { usNumberOfMicrophones = 1 };
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPMicArrayQuery(pid, ref geometry));
            Assert.Equal(2, geometry.usNumberOfMicrophones);
            Assert.Equal(m_device.Microphones[0].wXCoord, geometry.KsMicCoord[0].wXCoord);

            Assert.Equal(E.WOV_SUCCESS, (E)client.CPCreateStream(pid, "shm", Raw, (uint)CalrinoWovTypes.eStreamType.eRaw));
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPStart(pid));
            Assert.True(m_device.ListenerStreams[pid].Started);

            // OpenExisting throws if the service has not created this global event, so this also
            // checks that it exists.
            using (var notification = EventWaitHandle.OpenExisting(@"Global\CyteTia_Notification"))
            {
                // 777 frames make the read total easy to recognise: with the default 16000 onset
                // frames, the service should read 16000 + 777 = 16777 frames. That is below
                // MaxWupDataSize of 64000, so nothing is cut.
                Assert.Equal(1, m_device.SpeakWakePhrase(_phraseFrames: 777));
                Assert.True(notification.WaitOne(5000));
            }
            uint flags, phrase;
            Assert.Equal(E.WOV_SUCCESS, EventQuery(client, pid, out flags, out phrase));
            Assert.Equal(777u, phrase);
            // The service's read opened the listener stream after the wake-up.
            Assert.True(m_device.ListenerStreams[pid].Open);
            Assert.True(CyteTiaHost.WaitFor(() => m_device.ListenerStreams[pid].FramesRead == m_device.OnsetBufferFrames + 777));   // stream data read

            // A plain stop, then destroy: afterwards the device has neither this listener stream
            // nor any driver stream.
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPStop(pid, false));
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPDestroyStream(pid));
            Assert.False(m_device.ListenerStreams.ContainsKey(pid));
            Assert.Empty(m_device.KsStreams);
        }

        [Fact]
        public void PpConfigProxyStoresAGoodNodeAndRefusesABadOne()
        {
            const string good = @"SOFTWARE\CyteTiaTests\PpGood", bad = @"SOFTWARE\CyteTiaTests\PpBad";
            using (var k = Registry.LocalMachine.CreateSubKey(good))
                k.SetValue("ppDllConfigurationFile", m_host.Model);   // no event name
            using (var k = Registry.LocalMachine.CreateSubKey(bad))
            {
                k.SetValue("ppDllConfigurationFile", m_host.Model);
                k.SetValue("ppDllOutputFile", m_host.Model);
                k.SetValue("ppDllEventName", "LocalEvent");           // lacks Global\
            }
            m_host.Start();
            var pp = CyteTiaHost.Activate<ICalrinoPpConfigProxy>(CyteTiaHost.PpConfigClsid);

            // The good node has a configuration file and no event name. The bad one names an event
            // without the Global\ prefix, and the third node does not exist.
            Assert.True(pp.PPSetConfigRegPath(good));
            Assert.False(pp.PPSetConfigRegPath(bad));
            Assert.False(pp.PPSetConfigRegPath(@"SOFTWARE\CyteTiaTests\NoSuchNode"));
            // Only the accepted node ends up in ppDllConfigurationRegNodePath; the two refusals
            // leave it as it was.
            using (var k = Registry.LocalMachine.OpenSubKey(CyteTiaHost.ConfigKey))
                Assert.Equal(good, k.GetValue("ppDllConfigurationRegNodePath"));
            // Removes both test nodes; false tolerates their absence.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\CyteTiaTests", false);
        }

        [Fact]
        public void SetupProxyReadsStoresAndAppliesTheSettings()
        {
            m_host.WriteSettings(_enable: true, _useScript: true);
            m_host.Start();
            var setup = CyteTiaHost.Activate<ICalrinoWovSetupProxy>(CyteTiaHost.SetupClsid);
            bool enabled; uint maxWup;
            Assert.Equal(S.WOV_SUCCESS, setup.SPIsWovEnabled(out enabled));
            Assert.True(enabled);
            Assert.Equal(S.WOV_SUCCESS, setup.SPGetDriverConfiguration(out enabled, out maxWup));
            // The reported maximum wake-up data size must match the device's own value.
            Assert.Equal(m_device.MaxWupDataSize, maxWup);

            CalrinoWovSetupConfiguration config;
            Assert.Equal(S.WOV_SUCCESS, setup.SPGetRegistryOptions(out config));
            // Writing the options back unchanged must keep the script stream armed, and the
            // wake-up that follows shows it by running the script.
            Assert.Equal(S.WOV_SUCCESS, setup.SPSetRegistryOptions(config));      // unchanged, script stream running
            Assert.Equal(1, m_device.SpeakWakePhrase());
            Assert.True(CyteTiaHost.WaitFor(() => File.Exists(m_host.Marker)));
            // Three changes at once. A user sensitivity and user model paths that name an existing
            // file should make the service pick the user model with sensitivity 321. Master enable
            // off should disable the driver, stop notifications and drop the script stream.
            config.userKPDSensitivity = 321;
            config.userRecogObjPath = config.userSearchObjPath = m_host.Model;
            config.wovMasterEnable = false;
            Assert.Equal(S.WOV_SUCCESS, setup.SPSetRegistryOptions(config));
            Assert.Equal(321u, m_device.GlobalKpdSensitivity);          // user model chosen
            Assert.False(m_device.Enabled);
            Assert.False(StreamAndNotificationReader.Instance.AreNotificationsEnabled);
            Assert.False(m_device.ListenerStreams.ContainsKey(FakePid));

            // A user model path to a missing file is refused as invalid. HPAL setup fails with
            // WOV_ERROR_OTHER for a missing configuration file. With an existing file and false as
            // the first argument it succeeds and leaves StopStreamingOnWup off.
            config.userRecogObjPath = Path.Combine(m_host.Dir, "missing.bin");
            Assert.Equal(S.WOV_ERROR_INVALID_VALUE, setup.SPSetRegistryOptions(config));
            Assert.Equal(S.WOV_ERROR_OTHER, setup.SPConfigureHPAL(true, 1, 1, Path.Combine(m_host.Dir, "missing.cfg"), ""));
            Assert.Equal(S.WOV_SUCCESS, setup.SPConfigureHPAL(false, 7, 8, m_host.Model, ""));
            Assert.False(m_device.StopStreamingOnWup);
        }

        [Fact]
        public void StartupScriptRunsOnFirstWakeUpAndATrustedFileThatChangesIsNoLongerRun()
        {
            m_host.WriteSettings(_enable: true, _useScript: true);
            m_host.Start();
            // First run: the wake-up runs the script, and the service then drops its script
            // stream.
            Assert.Equal(1, m_device.SpeakWakePhrase());
            Assert.True(CyteTiaHost.WaitFor(() => File.Exists(m_host.Marker)));
            Assert.True(CyteTiaHost.WaitFor(() => !m_device.ListenerStreams.ContainsKey(FakePid)));
            m_host.Stop();

            File.Delete(m_host.Marker);
            // After a restart IsScriptTrusted starts true; making the file writable by anyone must
            // clear it without any call from the test.
            m_host.Start();
            Assert.True(Control.Instance.IsScriptTrusted);
            CyteTiaHost.Chmod("777", m_host.Script);                      // anyone may now rewrite it
            Assert.True(CyteTiaHost.WaitFor(() => !Control.Instance.IsScriptTrusted));
            Assert.True(CyteTiaHost.WaitFor(() => !StreamAndNotificationReader.Instance.CallScriptOnWup));   // cleared after the log entry
            Assert.Equal(1, m_device.SpeakWakePhrase());
            // The assertion is that nothing happens, so the test waits half a second before
            // checking that no marker appeared.
            Thread.Sleep(500);
            Assert.False(File.Exists(m_host.Marker));
        }

        [Fact]
        public void OrientationReachesTheListener()
        {
            m_host.Start();
            // With no sensor installed the service passes -1 as the simple orientation.
            Assert.Equal(-1, m_device.LastSimpleOrientation);
            m_host.Stop();

            var simple = new SimpleOrientationSensor(SimpleOrientation.Faceup);
            var inclinometer = new Inclinometer();
            SimpleOrientationSensor.Install(simple);
            Inclinometer.Install(inclinometer);
            // Reported before start, so the service must read the current value when it starts:
            // pitch 5. Both sensors are present, so the orientation is not simple-only.
            inclinometer.Report(5, 6, 7);
            m_host.Start();
            Assert.Equal((int)SimpleOrientation.Faceup, m_device.LastSimpleOrientation);
            Assert.False(m_device.LastOrientationSimpleOnly);
            Assert.Equal(5f, m_device.LastPitch);

            simple.Report(SimpleOrientation.Rotated90DegreesCounterclockwise);
            inclinometer.Report(30, 40, 0);
            // Waits on the inclinometer values, which were reported last, then checks the simple
            // orientation reported before them.
            Assert.True(CyteTiaHost.WaitFor(() => m_device.LastPitch == 30f && m_device.LastRoll == 40f));
            Assert.Equal((int)SimpleOrientation.Rotated90DegreesCounterclockwise, m_device.LastSimpleOrientation);
        }

        [Fact]
        public void ExitedClientsAndLoggedOffSessionsLoseTheirStreams()
        {
            m_host.Start();
            var client = CyteTiaHost.Activate<ICalrinoClientProxy>(CyteTiaHost.ClientClsid);
            using (var gone = Sleeper())
            using (var loggedOff = Sleeper())
            {
                // Two live callers, each of which queries first and then creates a stream: one in
                // grammar mode, one raw.
                uint gonePid = (uint)gone.Id, offPid = (uint)loggedOff.Id;
                Assert.Equal(E.WOV_SUCCESS, Query(client, gonePid));
                Assert.Equal(E.WOV_SUCCESS, (E)client.CPCreateStream(gonePid, "a", (uint)eCalrinoSpeechModeWrapper.eCalrinoSpeechModeGrammar, 1));
                Assert.Equal(E.WOV_SUCCESS, Query(client, offPid));
                Assert.Equal(E.WOV_SUCCESS, (E)client.CPCreateStream(offPid, "b", Raw, 1));

                gone.Kill();
                gone.WaitForExit();
                // Runs the liveness check now, so the dead pid's stream is gone immediately while
                // the live one stays.
                StreamAndNotificationReader.Instance.ForceCheckStatus();
                Assert.False(m_device.ListenerStreams.ContainsKey(gonePid));
                Assert.True(m_device.ListenerStreams.ContainsKey(offPid));

                // A logoff of the live process's session removes its stream and resets the
                // reader's stored caller pid to 0, even though the process is still running.
                m_host.LogOff(loggedOff.SessionId);
                Assert.False(m_device.ListenerStreams.ContainsKey(offPid));
                Assert.Equal(0u, StreamAndNotificationReader.Instance.DragonPID);
                // The process is still alive, so it is killed here before disposal.
                loggedOff.Kill();
            }
        }

        [Fact]
        public void DriverStatusAndPpModuleEventsReachTheRegisteredClient()
        {
            m_host.Start();
            var client = CyteTiaHost.Activate<ICalrinoClientProxy>(CyteTiaHost.ClientClsid);
            uint pid = (uint)Process.GetCurrentProcess().Id, flags, phrase;
            Assert.Equal(E.WOV_SUCCESS, Query(client, pid));
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPCreateStream(pid, "shm", Raw, 1));

            using (var notification = EventWaitHandle.OpenExisting(@"Global\CyteTia_Notification"))
            {
                // A PP module change signals the client without any wake-up. The first event query
                // reports the preprocessing-status flag; the second reports 0.
                m_device.ChangePpModuleConfiguration();
                Assert.True(notification.WaitOne(5000));
                Assert.Equal(E.WOV_ERROR_NO_NOTIFICATION, EventQuery(client, pid, out flags, out phrase));   // no wake-up yet
                Assert.Equal((uint)CalrinoWovTypes.eIntelWovBufferWarningFlags.WOV_BUFFERFLAGS_PREPROCESSING_STATUS_CHANGED, flags);
                EventQuery(client, pid, out flags, out phrase);
                Assert.Equal(0u, flags);                                  // reported once

                // Disabling the driver makes event queries report that notifications are disabled,
                // and the client's stream is removed.
                m_device.SetDriverEnabled(false);
                Assert.True(notification.WaitOne(5000));
                Assert.Equal(E.WOV_ERROR_NOTIFICATIONS_ARE_DISABLED, EventQuery(client, pid, out flags, out phrase));
                Assert.False(m_device.ListenerStreams.ContainsKey(pid));
            }
        }

        // ---- rules the jobs rest on ----

        [Fact]
        public void OutOfOrderAndForbiddenCallsGetTheirErrorCodes()
        {
            m_host.Start();
            var client = CyteTiaHost.Activate<ICalrinoClientProxy>(CyteTiaHost.ClientClsid);
            // other is pid 1, used only as a second caller id.
            uint dragon = (uint)Process.GetCurrentProcess().Id, other = 1;
            // Query of one caller makes it the Dragon caller; everyone else may not ask for
            // dictation or leave the stream type to the service.
            Assert.Equal(E.WOV_ERROR_NEGOTIATION, (E)client.CPCreateStream(dragon, "s", Raw, 1));
            Assert.Equal(E.WOV_SUCCESS, Query(client, dragon));
            Assert.Equal(E.WOV_ERROR_ACCESS_DENIED, (E)client.CPCreateStream(other, "s", (uint)eCalrinoSpeechModeWrapper.WOV_SPEECH_MODE_DICTATION, 1));
            Assert.Equal(E.WOV_ERROR_ACCESS_DENIED, (E)client.CPCreateStream(other, "s", Raw, (uint)CalrinoWovTypes.eStreamType.eDefault));
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPCreateStream(dragon, "s", Raw, 1));
            Assert.Equal(E.WOV_ERROR_NEGOTIATION, (E)client.CPCreateStream(dragon, "s", Raw, 1));   // one creation per query
            Assert.Equal(E.WOV_SUCCESS, Query(client, other));
            // While the first caller holds a stream, the second caller's creation is refused even
            // after its own query.
            Assert.Equal(E.WOV_ERROR_ANOTHER_CLIENT, (E)client.CPCreateStream(other, "s", Raw, 1));
            Assert.Equal(E.WOV_ERROR_ACCESS_DENIED, (E)client.CPStop(other, true));                 // nothing to re-arm
            uint flags, phrase;
            // A caller with no stream gets session-not-started from event queries and
            // WOV_ERROR_OTHER from destroy.
            Assert.Equal(E.WOV_ERROR_STREAM_SESSION_NOT_STARTED, EventQuery(client, other, out flags, out phrase));
            Assert.Equal(E.WOV_ERROR_OTHER, (E)client.CPDestroyStream(other));
        }

        [Fact]
        public void DefaultStreamTypeFollowsTheDictationDefaults()
        {
            m_host.Start();
            var client = CyteTiaHost.Activate<ICalrinoClientProxy>(CyteTiaHost.ClientClsid);
            uint pid = (uint)Process.GetCurrentProcess().Id, defaultType;

            Assert.Equal(E.WOV_SUCCESS, Query(client, pid, out defaultType));
            Assert.Equal((uint)CalrinoWovTypes.eStreamType.eRaw, defaultType);        // no defaults stored

            using (var k = Registry.LocalMachine.CreateSubKey(CyteTiaHost.NuanceKey))
            {
                // SpeechPreprocessing 1 with PreprocessingVendor 0 makes preprocessed the default.
                // A stream created with eDefault then uses preprocessing and one channel.
                k.SetValue("SpeechPreprocessing", 1, RegistryValueKind.DWord);
                k.SetValue("PreprocessingVendor", 0, RegistryValueKind.DWord);
            }
            Assert.Equal(E.WOV_SUCCESS, Query(client, pid, out defaultType));
            Assert.Equal((uint)CalrinoWovTypes.eStreamType.ePreprocessed, defaultType);
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPCreateStream(pid, "s", Raw, (uint)CalrinoWovTypes.eStreamType.eDefault));
            Assert.True(m_device.ListenerStreams[pid].Preprocessing);
            Assert.Equal(1u, m_device.ListenerStreams[pid].Channels);
            // The stream is destroyed so the next query can run with changed defaults.
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPDestroyStream(pid));

            using (var k = Registry.LocalMachine.CreateSubKey(CyteTiaHost.NuanceKey))
                k.SetValue("PreprocessingVendor", 1, RegistryValueKind.DWord);       // prefers the PP DLL
            Assert.Equal(E.WOV_SUCCESS, Query(client, pid, out defaultType));
            Assert.Equal((uint)CalrinoWovTypes.eStreamType.eRaw, defaultType);
        }

        [Fact]
        public void ReArmLetsTheStreamWakeAgainAndPlainStopDoesNot()
        {
            m_host.Start();
            var client = CyteTiaHost.Activate<ICalrinoClientProxy>(CyteTiaHost.ClientClsid);
            uint pid = (uint)Process.GetCurrentProcess().Id;
            Assert.Equal(E.WOV_SUCCESS, Query(client, pid));
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPCreateStream(pid, "s", Raw, 1));
            // Step by step: the wake-up disarms the stream, so a second phrase wakes nothing. A
            // re-arming stop makes it wake again. A plain stop leaves it silent, and re-arming is
            // then refused.
            Assert.Equal(1, m_device.SpeakWakePhrase());
            Assert.Equal(0, m_device.SpeakWakePhrase());                  // disarmed by the wake-up

            Assert.Equal(E.WOV_SUCCESS, (E)client.CPStop(pid, true));
            Assert.Equal(1, m_device.SpeakWakePhrase());
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPStop(pid, false));
            Assert.Equal(0, m_device.SpeakWakePhrase());
            Assert.Equal(E.WOV_ERROR_ACCESS_DENIED, (E)client.CPStop(pid, true));   // no longer restartable
        }

        [Fact]
        public void ATrustedScriptWhoseContentsChangeIsNoLongerTrusted()
        {
            m_host.WriteSettings(_enable: true, _useScript: true);
            m_host.Start();
            Assert.True(Control.Instance.IsScriptTrusted);
            // Owner and mode stay the same, so the service must notice a change to the content
            // alone.
            File.AppendAllText(m_host.Script, "echo changed\n");              // same owner and mode
            Assert.True(CyteTiaHost.WaitFor(() => !Control.Instance.IsScriptTrusted));
        }

        [Fact]
        public void ReplacingThePpDllEventKeepsTheLoopRunning()
        {
            m_host.Start();
            var client = CyteTiaHost.Activate<ICalrinoClientProxy>(CyteTiaHost.ClientClsid);
            uint pid = (uint)Process.GetCurrentProcess().Id;
            Assert.Equal(E.WOV_SUCCESS, Query(client, pid));
            Assert.Equal(E.WOV_SUCCESS, (E)client.CPCreateStream(pid, "s", Raw, 1));
            // Fifty rounds, each of which wakes the stream, switches the PP DLL event between two
            // names (i % 2 gives 0 and 1) while the loop is reading, then re-arms the stream.
            for (int i = 0; i < 50; i++)
            {
                Assert.Equal(1, m_device.SpeakWakePhrase());                // the loop opens the stream and reads it
                StreamAndNotificationReader.Instance.AddPpDllEvent(@"Global\CyteTiaTestsPp" + i % 2);
                Assert.Equal(E.WOV_SUCCESS, (E)client.CPStop(pid, true));
            }
            // Gives the loop time to handle the last switch before checking that its thread still
            // runs.
            Thread.Sleep(200);
            Assert.True(Control.Instance.IsReaderThreadAlive());
        }

        [Fact]
        public void AScriptOthersMayWriteIsNeverTrusted()
        {
            // Mode 757 lets others write the script, so the service must neither call it on
            // wake-up nor open its script stream.
            m_host.WriteScript("757");
            m_host.WriteSettings(_enable: true, _useScript: true);
            m_host.Start();
            Assert.False(StreamAndNotificationReader.Instance.CallScriptOnWup);
            Assert.False(m_device.ListenerStreams.ContainsKey(FakePid));
        }
    }
}

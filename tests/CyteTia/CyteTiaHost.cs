/*
 * Shared xUnit fixture for the service tests. It makes a temporary folder holding a model file and
 * builds one WovService. It gives tests helpers to write the service's registry settings and a
 * startup script, and to reset the WovDevice singleton and the sensor hooks. It drives the
 * protected OnStart, OnStop and OnSessionChange through reflection, activates the service's COM
 * classes out of process, and polls for conditions. All tests in the collection share this one
 * instance and run one after another, so each must reset the state it relies on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using CyteTia;
using Microsoft.Win32;
using Windows.Devices.Sensors;
using Xunit;

namespace CyteTiaTests
{
    [CollectionDefinition("CyteTia service")]
    public class CyteTiaCollection : ICollectionFixture<CyteTiaHost> { }

    /// <summary>
    /// One WovService per test process (CoInitializeSecurity succeeds once per process), started
    /// and stopped through the methods the service control manager calls, with its settings in
    /// the service's key of Mono's registry and its files in a temporary folder.
    /// </summary>
    public class CyteTiaHost : IDisposable
    {
        public const string ConfigKey = @"SYSTEM\CurrentControlSet\Services\CyteTia\Config";
        public const string NuanceKey = @"Software\Nuance\Intel";
        public const string ClientClsid = "5C91AFD9-7D06-4113-913E-D72DA91CE676";
        public const string PpConfigClsid = "A68F8E1F-D0A0-40BE-992F-AB82814DDD25";
        public const string SetupClsid = "1E38E370-F556-4940-A0E8-20992793DAA0";

        /// <summary>
        /// A new GUID in the name keeps each run's folder separate; Dispose deletes it recursively.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "cytetia-tests-" + Guid.NewGuid().ToString("N"));
        public string Script { get { return Path.Combine(Dir, "startup.sh"); } }
        public string Marker { get { return Path.Combine(Dir, "started.txt"); } }
        public string Model { get { return Path.Combine(Dir, "model.bin"); } }
        public WovService Service;
        public bool Running;

        public CyteTiaHost()
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllText(Model, "model");
            Service = new WovService();
        }

        public static WovDevice Device { get { return WovDevice.Instance; } }

        public void WriteScript(string _mode = "755")
        {
            // When run, the script writes Marker, so a test detects a run by that file appearing.
            // Mode 755 lets only the owner write it; tests pass 757 or 777 to open it to others.
            File.WriteAllText(Script, "#!/bin/sh\necho started > " + Marker + "\n");
            Chmod(_mode, Script);
        }

        public static void Chmod(string _mode, string _path)
        {
            // Waits for chmod to exit so the new mode is in place before returning; the exit code
            // is not checked.
            using (var p = Process.Start("chmod", _mode + " " + _path)) p.WaitForExit();
        }

        public void WriteSettings(bool _enable = true, bool _useScript = false)
        {
            // CreateSubKey also opens an existing key, so each call rewrites every value listed.
            // All sensitivities become 100 and every object path is empty except the two set to
            // Model, the only ones naming an existing file.
            using (var k = Registry.LocalMachine.CreateSubKey(ConfigKey))
            {
                k.SetValue("wovMasterEnable", _enable ? 1 : 0, RegistryValueKind.DWord);
                k.SetValue("useInitialStartupCmd", _useScript ? 1 : 0, RegistryValueKind.DWord);
                k.SetValue("initialStartupCmd", Script);
                k.SetValue("microphonePolicy", 0, RegistryValueKind.DWord);
                foreach (var n in new[] { "userKPDSensitivity", "userSVSensitivity", "oemKPDSensitivity", "oemKPDSensitivityHPAL",
                                          "intelKPDSensitivity", "intelKPDSensitivityHPAL", "userKPDSensitivityHPAL", "userSVSensitivityHPAL" })
                    k.SetValue(n, 100, RegistryValueKind.DWord);
                foreach (var n in new[] { "userRecogObjPath", "userSearchObjPath", "oemRecogObjPath", "oemSearchObjPath", "userRecogObjPathHPAL", "userSearchObjPathHPAL" })
                    k.SetValue(n, "");
                k.SetValue("intelRecogObjPath", Model);
                k.SetValue("intelSearchObjPath", Model);
                k.SetValue("ppDllName", "");
                k.SetValue("ppDllConfigurationFile", "");
                // With false, a missing value is not an error, so a node path left by an earlier
                // test is cleared.
                k.DeleteValue("ppDllConfigurationRegNodePath", false);
            }
        }

        /// <summary>A device present, disabled, with DSP preprocessing; no sensors.</summary>
        public void ResetDevice()
        {
            var d = Device;
            // Device is one object for the whole process, so every test begins from these values.
            // int.MinValue means no orientation has been passed yet, which keeps it apart from the
            // -1 the service sends when no sensor is present.
            d.Present = true; d.DspPreprocessing = true; d.PersistentEnabled = false; d.Enabled = false; d.StopStreamingOnWup = true; d.LastSimpleOrientation = int.MinValue;
            // Installing null removes any sensor an earlier test installed.
            SimpleOrientationSensor.Install(null);
            Inclinometer.Install(null);
        }

        public void Start()
        {
            // OnStart is protected on ServiceBase, so it is invoked by reflection with an empty
            // argument array.
            typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Service, new object[] { new string[0] });
            Running = true;
        }

        public void Stop()
        {
            // Both the per-test Dispose and the fixture's Dispose call Stop, and some tests stop
            // midway, so a second Stop must do nothing.
            if (!Running) return;
            Running = false;
            typeof(ServiceBase).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Service, null);
        }

        public void LogOff(int _sessionId)
        {
            // SessionChangeDescription offers no public way to set its values, so its first
            // constructor is called by reflection. The arguments must follow that constructor's
            // order: the reason, then the session id.
            var ctor = typeof(SessionChangeDescription).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)[0];
            var change = ctor.Invoke(new object[] { SessionChangeReason.SessionLogoff, _sessionId });
            typeof(WovService).GetMethod("OnSessionChange", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Service, new[] { change });
        }

        public static int Activate(string _clsid, out object _object)
        {
            Guid clsid = new Guid(_clsid), iid = ComNativeMethods.IID_IUnknown;
            IntPtr unknown;
            _object = null;
            // Asks COM for IUnknown from an out-of-process server, as a real client would. On
            // success a wrapper is made and the raw reference released, so only the wrapper keeps
            // one. On failure the HRESULT is returned unchanged, for example REGDB_E_CLASSNOTREG
            // after the service stops.
            int hr = ComNativeMethods.CoCreateInstance(ref clsid, IntPtr.Zero, CLSCTX.LOCAL_SERVER, ref iid, out unknown);
            if (hr == 0)
            {
                _object = Marshal.GetObjectForIUnknown(unknown);
                Marshal.Release(unknown);
            }
            return hr;
        }

        public static T Activate<T>(string _clsid)
        {
            object o;
            // Fails the test unless activation returned S_OK, then casts to the requested
            // interface.
            Assert.Equal(0, Activate(_clsid, out o));
            return (T)o;
        }

        public static bool WaitFor(Func<bool> _condition, int _ms = 5000)
        {
            var sw = Stopwatch.StartNew();
            // Checks the condition at least once, then polls every 20 ms. Returns false once more
            // than _ms have passed; a condition that is already true returns at once, even with
            // _ms of 0.
            while (!_condition())
            {
                if (sw.ElapsedMilliseconds > _ms) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        public void Dispose()
        {
            Stop();
            // Only IOException from the delete is ignored; any other exception propagates.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}

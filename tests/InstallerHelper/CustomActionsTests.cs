/*
 * Runs the installer custom actions against the local machine registry, temporary files and
 * installutil, each time with a Session built from "key=value" pairs whose log goes to a
 * StringWriter, so a test checks the ActionResult, the logged text and the side effects. The
 * constructor saves the six service Config values; Dispose puts them back or deletes them and
 * removes the lock file and temporary folder. A running service is simulated by a lock file
 * holding a live process id, and CommandsSent reads the commands sent to that service back out of
 * the Trace output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using InstallerHelper;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using Xunit;

namespace Tests.InstallerHelper
{
    // One class: the actions share the CyteTia Config key, so these tests run one after another.
    public class CustomActionsTests : IDisposable
    {
        /// <summary>
        /// Opened under HKEY_LOCAL_MACHINE, so the tests need rights to write there.
        /// </summary>
        const string ConfigKey = "SYSTEM\\CurrentControlSet\\Services\\CyteTia\\Config";
        /// <summary>
        /// The values the update action is checked for; each is saved before and restored after a
        /// test so the machine's settings are left as found.
        /// </summary>
        static readonly string[] ValueNames = { "intelKPDSensitivity", "intelKPDSensitivityHPAL", "userSVSensitivity",
            "userSVSensitivityHPAL", "intelDataReservedObjPath", "intelDataBlobObjPath" };

        /// <summary>
        /// A fresh folder and service name per test instance keep lock files, copied assemblies and
        /// trace lines from clashing between tests; the name is "IhSvc" plus 8 hex digits.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "ih-tests-" + Guid.NewGuid().ToString("N"));
        readonly string serviceName = "IhSvc" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Collects Trace output, which CommandsSent reads the commands sent to the service from.
        /// </summary>
        readonly StringWriter trace = new StringWriter();
        readonly TraceListener listener;
        readonly object[] savedValues;

        public CustomActionsTests()
        {
            Directory.CreateDirectory(dir);
            listener = new TextWriterTraceListener(trace);
            Trace.Listeners.Add(listener);
            // CreateSubKey also creates the key if it is missing; an absent value is saved as
            // null.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ConfigKey))
                savedValues = ValueNames.Select(n => key.GetValue(n)).ToArray();
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(listener);
            File.Delete(LockFile);
            Directory.Delete(dir, true);
            // A null saved value means the value did not exist, so it is deleted, with false so a
            // value the test never wrote does not throw.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ConfigKey))
                for (int i = 0; i < ValueNames.Length; i++)
                    if (savedValues[i] == null)
                        key.DeleteValue(ValueNames[i], false);
                    else
                        key.SetValue(ValueNames[i], savedValues[i]);
        }

        /// <summary>
        /// The tests place the service's lock file at this path in the temp folder, named after the
        /// service.
        /// </summary>
        string LockFile => Path.Combine(Path.GetTempPath(), serviceName + ".lock");

        /// <summary>
        /// Each argument is split at its first '=', so "A=b=c" sets A to "b=c"; every argument must
        /// contain '=' or Substring throws. With no arguments the session has no data at all.
        /// </summary>
        Session NewSession(params string[] keyValues)
        {
            var data = new CustomActionData();
            foreach (string kv in keyValues)
                data[kv.Substring(0, kv.IndexOf('='))] = kv.Substring(kv.IndexOf('=') + 1);
            return new Session(data, output);
        }

        // The service counts as running while its lock file holds the pid of a live process: this one.
        void StartService() => File.WriteAllText(LockFile, Process.GetCurrentProcess().Id + "\n");

        /// <summary>
        /// Keeps the trace lines that mention this service followed by " (pid" and takes each
        /// line's last space-separated word, in order, so a line ending in "195" yields "195".
        /// </summary>
        string[] CommandsSent() => trace.ToString().Split('\n')
            .Where(l => l.Contains(serviceName + " (pid")).Select(l => l.Trim().Split(' ').Last()).ToArray();

        // CyteTia's service assembly named after the service, given relative to the working directory as
        // the runner's README command does (Mono's installutil takes a leading '/' for an option).
        string ServicePath()
        {
            string file = Path.Combine(dir, serviceName + ".exe");
            // Copying into dir gives each test its own file, which Dispose deletes with the
            // folder.
            File.Copy(typeof(CyteTia.WovService).Assembly.Location, file);
            return Relative(file);
        }

        static string Relative(string file)
        {
            // The trailing '/' makes Uri treat the working directory as a folder; without it
            // MakeRelativeUri would resolve against its parent. For cwd /home/u/run and file
            // /tmp/x/a.exe the result is ../../../tmp/x/a.exe, and unescaping turns %20 and the
            // like back into characters.
            string cwd = Environment.CurrentDirectory.TrimEnd('/') + "/";
            return Uri.UnescapeDataString(new Uri(cwd).MakeRelativeUri(new Uri(file)).ToString());
        }

        /// <summary>
        /// Builds the layout the update action reads; each flag set false, or a null threshold,
        /// leaves out exactly one input for a failure test.
        /// </summary>
        Session UpdateSession(string threshold, bool folder = true, bool keyPhrase = true, bool reserved = true)
        {
            string programData = Path.Combine(dir, "pd");
            // Built with the action's own separator, so it matches with or without MONO_IOMAP.
            string models = programData + "\\models\\" + "en-US";
            if (folder)
            {
                Directory.CreateDirectory(models);
                // An unrelated file in the models folder; the blob path assertion shows the action
                // picks the key phrase file by its name.
                File.WriteAllText(Path.Combine(models, "readme.txt"), "other");
                if (keyPhrase)
                    File.WriteAllText(Path.Combine(models, "lpe_package_en-US.bin"), "kp");
                if (threshold != null)
                    File.WriteAllText(Path.Combine(models, "default.threshold"), threshold + "\r\n");
            }
            string reservedFile = Path.Combine(dir, "reserved.bin");
            if (reserved)
                File.WriteAllText(reservedFile, "r");
            // The reserved file path is passed even when the file was not written, so its absence
            // is what the action sees.
            return NewSession("ProgramDataDir=" + programData, "SPOKENLANGUAGE_VALUE=en-US", "DataReservedFilePath=" + reservedFile);
        }

        static object ConfigValue(string name)
        {
            // Opened read-only; GetValue gives null for an absent value.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ConfigKey))
                return key.GetValue(name);
        }

        [Fact]
        public void UpdateDefaultProperties_WritesSensitivitiesAndPathsToTheServiceConfig()
        {
            // 1.5 in eight-bit fixed point is 1.5 × 256 = 384, expected for both key phrase
            // sensitivities.
            Assert.Equal(ActionResult.Success, CustomActions.UpdateDefaultProperties(UpdateSession("1.5")));

            Assert.Equal(384, ConfigValue("intelKPDSensitivity"));
            Assert.Equal(384, ConfigValue("intelKPDSensitivityHPAL"));
            Assert.Equal(int.MaxValue, ConfigValue("userSVSensitivity"));
            Assert.Equal(int.MaxValue, ConfigValue("userSVSensitivityHPAL"));
            Assert.Equal(Path.Combine(dir, "reserved.bin"), ConfigValue("intelDataReservedObjPath"));
            Assert.EndsWith("lpe_package_en-US.bin", (string)ConfigValue("intelDataBlobObjPath"));
            Assert.StartsWith(dir, (string)ConfigValue("intelDataBlobObjPath"));
        }

        /// <summary>
        /// -2.25 × 256 = -576 exactly; 0.999 × 256 = 255.744 is expected as 255, so the fraction is
        /// dropped rather than rounded up.
        /// </summary>
        [Theory]
        [InlineData("-2.25", -576)]
        [InlineData("0.999", 255)]
        public void UpdateDefaultProperties_ConvertsTheThresholdToSignedEightBitFixedPoint(string threshold, int expected)
        {
            Assert.Equal(ActionResult.Success, CustomActions.UpdateDefaultProperties(UpdateSession(threshold)));

            Assert.Equal(expected, ConfigValue("intelKPDSensitivity"));
        }

        [Theory]
        [InlineData("folder", "does not exits!")]
        [InlineData("keyPhrase", "Missing default key phrase file!")]
        [InlineData("threshold", "Missing default threashold!")]
        [InlineData("reserved", "reserved.bin does not exits!")]
        public void UpdateDefaultProperties_FailsWithTheErrorMessageWhenAnInputIsMissing(string missing, string reason)
        {
            // Maps the missing input to the flags: "threshold" passes null so no threshold file is
            // written, and each other name turns its own flag off.
            Session session = UpdateSession(missing == "threshold" ? null : "1.5", missing != "folder", missing != "keyPhrase", missing != "reserved");

            Assert.Equal(ActionResult.Failure, CustomActions.UpdateDefaultProperties(session));

            Assert.Contains("[Error] Intel(R) Wake on Voice installation has failed!", output.ToString());
            Assert.Contains(reason, output.ToString());
            // The failure must come before any registry write starts.
            Assert.DoesNotContain("Setting registry values.", output.ToString());
        }

        /// <summary>
        /// With PREVIOUSVERSIONSINSTALLED empty the running service is expected to get commands 195
        /// then 192; with "False" it gets none.
        /// </summary>
        [Theory]
        [InlineData("", new[] { "195", "192" })]
        [InlineData("False", new string[0])]
        public void InstallWoVService_InstallsAndSwitchesTheModeOfTheRunningService(string previousVersion, string[] commands)
        {
            // Written before the action so the service counts as running when the action checks.
            StartService();

            ActionResult result = CustomActions.InstallWoVService(NewSession("WoVServicePath=" + ServicePath(),
                "PREVIOUSVERSIONSINSTALLED=" + previousVersion, "WoVServiceName=" + serviceName));

            Assert.Equal(ActionResult.Success, result);
            Assert.Contains("Service was successfully installed.", output.ToString());
            Assert.Contains("M: OnAfterInstall", output.ToString());     // installutil ran CyteTia's installer
            Assert.Equal(commands, CommandsSent());
        }

        [Fact]
        public void InstallWoVService_ReportsAStoppedServiceAfterInstalling()
        {
            // No lock file exists, so the service counts as stopped: installing still succeeds,
            // but an error is logged and no command is sent.
            ActionResult result = CustomActions.InstallWoVService(NewSession("WoVServicePath=" + ServicePath(),
                "PREVIOUSVERSIONSINSTALLED=", "WoVServiceName=" + serviceName));

            Assert.Equal(ActionResult.Success, result);
            Assert.Contains("[Error] Intel(R) Wake on Voice service is not running!", output.ToString());
            Assert.Empty(CommandsSent());
        }

        [Fact]
        public void InstallWoVService_FailsWithAWarningWhenInstallUtilFails()
        {
            // Mono's installutil reads an absolute Unix path as an unknown option: usage text, exit code 1.
            ActionResult result = CustomActions.InstallWoVService(NewSession("WoVServicePath=" + Path.Combine(dir, serviceName + ".exe"),
                "PREVIOUSVERSIONSINSTALLED=", "WoVServiceName=" + serviceName));

            Assert.Equal(ActionResult.Failure, result);
            // installutil's exit code is reported in the log.
            Assert.Contains("Service installation error! Error code: 1", output.ToString());
            Assert.Contains("[Warning] Failed to install Intel(R) Wake on Voice service!", output.ToString());
        }

        [Fact]
        public void UninstallWoVService_RunsInstallUtilUninstall()
        {
            Assert.Equal(ActionResult.Success, CustomActions.UninstallWoVService(NewSession("WoVServicePath=" + ServicePath())));

            // installutil is expected to be taken from the running runtime's directory.
            Assert.Contains("InstallUtil path: " + Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), "installutil.exe"), output.ToString());
            Assert.Contains("M: OnAfterUninstall", output.ToString());
            Assert.DoesNotContain("[Warning]", output.ToString());
        }

        // An installer that writes more than a pipe holds, as verbose install logging easily does.
        [System.ComponentModel.RunInstaller(true)]
        public class VerboseInstaller : System.Configuration.Install.Installer
        {
            /// <summary>
            /// 200000 characters is well past what a pipe buffer holds, so installutil blocks
            /// unless its output is read while it runs.
            /// </summary>
            public override void Install(System.Collections.IDictionary stateSaver) { Console.Write(new string('v', 200000)); base.Install(stateSaver); }
            public override void Uninstall(System.Collections.IDictionary savedState) { Console.Write(new string('v', 200000)); base.Uninstall(savedState); }
        }

        [Fact]
        public void InstallAndUninstallWoVService_ReadAllOfAVerboseInstallUtilOutput()
        {
            // This test assembly, with its libraries beside it.
            string path = Relative(new Uri(typeof(VerboseInstaller).Assembly.CodeBase).LocalPath);
            // Run on a task with a 60 second limit so a blocked installutil fails the test instead
            // of hanging the run.
            var run = System.Threading.Tasks.Task.Run(() =>
            {
                CustomActions.InstallWoVService(NewSession("WoVServicePath=" + path, "PREVIOUSVERSIONSINSTALLED=", "WoVServiceName=" + serviceName));
                CustomActions.UninstallWoVService(NewSession("WoVServicePath=" + path));
            });

            Assert.True(run.Wait(60000), "installutil blocked on its full output pipe");
            // Two lines carrying the whole 200000-character run, one from install and one from
            // uninstall, show each output was read in full.
            Assert.Equal(2, output.ToString().Split('\n').Count(l => l.Contains(new string('v', 200000))));
        }

        [Fact]
        public void UninstallWoVService_WarnsButSucceedsOnACriticalError()
        {
            // No WoVServicePath at all: the uninstall is expected to warn yet still report
            // Success.
            Assert.Equal(ActionResult.Success, CustomActions.UninstallWoVService(NewSession()));

            Assert.Contains("[Warning] Critical error has occurred during Intel(R) Wake on Voice service removal!", output.ToString());
        }

        [Fact]
        public void SaveAndSwitchThenRestoreWoVMode_SendTheCustomCommandsInOrderToTheRunningService()
        {
            StartService();

            Assert.Equal(ActionResult.Success, CustomActions.SaveAndSwitchWoVMode(NewSession("WoVServiceName=" + serviceName)));
            Assert.Equal(ActionResult.Success, CustomActions.RestoreWoVMode(NewSession("WoVServiceName=" + serviceName)));

            // Save and switch sends 195 then 192; restore sends 194, in that order.
            Assert.Equal(new[] { "195", "192", "194" }, CommandsSent());
        }

        [Fact]
        public void SaveAndSwitchAndRestoreWoVMode_LogThatAStoppedServiceCannotSwitch()
        {
            // A lock file left by a service that has ended names no live process.
            var ended = Process.Start(new ProcessStartInfo("true") { UseShellExecute = false });
            // Waits up to ten seconds for the short-lived process to end; its id is then written
            // as a lock file naming no live process.
            Assert.True(ended.WaitForExit(10000));
            File.WriteAllText(LockFile, ended.Id.ToString());

            Assert.Equal(ActionResult.Success, CustomActions.SaveAndSwitchWoVMode(NewSession("WoVServiceName=" + serviceName)));
            Assert.Equal(ActionResult.Success, CustomActions.RestoreWoVMode(NewSession("WoVServiceName=" + serviceName)));

            // Each of the two actions logs once that it cannot switch, and neither sends a
            // command.
            Assert.Equal(2, output.ToString().Split('\n').Count(l => l.StartsWith("Intel(R) Wake on Voice service is not running! Cannot switch WoV mode!")));
            Assert.Empty(CommandsSent());
        }
    }
}

/*
 * Windows Installer custom actions that set up and manage a voice wake service and its registry
 * configuration. UpdateDefaultProperties reads deferred custom action data, finds the language's
 * model and threshold files, turns the threshold text into a fixed-point integer and writes it
 * with the file paths under the service's Config key. InstallWoVService and UninstallWoVService
 * run installutil from the hosting runtime's directory on the service binary. After a successful
 * install, InstallWoVService may call SaveAndSwitchWoVMode, which, like RestoreWoVMode, sends
 * custom control codes to the running service. Problems reach the user as Record messages and the
 * MSI log, but only UpdateDefaultProperties and InstallWoVService ever return Failure.
 */
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;

namespace InstallerHelper
{
    public class CustomActions
    {
        /// <summary>
        /// Numeric control codes passed to ServiceController.ExecuteCommand, which accepts only
        /// custom codes from 128 to 255, so every value here stays in that range.
        /// </summary>
        enum Commands
        {
            EnableIntelWoVMode = 192,
            EnableNativeWindows10WoVMode = 193,
            SwitchToPreinstalledWoVMode = 194,
            SavePreinstalledWoVMode = 195,
            ArmService = 200
        }

        /// <summary>
        /// Runs with CustomActionData, so ProgramDataDir, SPOKENLANGUAGE_VALUE and
        /// DataReservedFilePath must all be passed in. Any missing folder, file or key raises an
        /// exception that the catch turns into an error dialog and Failure.
        /// </summary>
        [CustomAction]
        public static ActionResult UpdateDefaultProperties(Session session)
        {
            session.Log("Begin reading config values.");
            ActionResult result = ActionResult.Success;
            try
            {
                string programDataDir = session.CustomActionData["ProgramDataDir"];
                string languageCode = session.CustomActionData["SPOKENLANGUAGE_VALUE"];
                string dataReservedFilePath = session.CustomActionData["DataReservedFilePath"];
                session.Log("Language code: " + languageCode);
                int iTh = 0;
                string kwPath = "";
                string thrs = "";
                // For example, ProgramDataDir "C:\Data" with language "en-US" gives
                // "C:\Data\models\en-US".
                string modelsPath = programDataDir + "\\models\\" + languageCode;
                if (!Directory.Exists(modelsPath))
                    throw new Exception("Directory " + modelsPath + " does not exits!");
                session.Log("Models path: " + modelsPath);
                string[] modelsFiles = Directory.GetFiles(modelsPath);
                // If several files match, the last one enumerated wins. The "lpe_package" prefix
                // test ignores case, but the ".threshold" extension test is exact and
                // case-sensitive, and a file matching the prefix is never taken as the threshold.
                foreach (string file in modelsFiles)
                {
                    if (Path.GetFileName(file).StartsWith("lpe_package", StringComparison.CurrentCultureIgnoreCase))
                        kwPath = file;
                    else
                        if (Path.GetExtension(file) == ".threshold")
                            thrs = file;
                }
                if (kwPath.Length == 0)
                    throw new Exception("Missing default key phrase file!");
                if (thrs.Length == 0)
                    throw new Exception("Missing default threashold!");
                if (!File.Exists(dataReservedFilePath))
                    throw new Exception("File " + dataReservedFilePath + " does not exits!");
                session.Log("Default key phrase file path: " + kwPath);
                session.Log("Default threashold file path: " + thrs);
                // The whole file is parsed as one number with the invariant culture, so "0.5"
                // works but "0,5" throws. Surrounding whitespace such as a trailing newline is
                // accepted by double.Parse.
                string sth = File.ReadAllText(thrs);
                session.Log("Threshold value: " + sth);
                iTh = FloatToFixed(sth);
                {
                    session.Log("Setting registry values.");
                    // The Config key must already exist: OpenSubKey returns null otherwise, the
                    // first SetValue throws, and the catch reports Failure.
                    using (RegistryKey subKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\CyteTia\\Config", RegistryKeyPermissionCheck.ReadWriteSubTree))
                    {
                        subKey.SetValue("intelKPDSensitivity", iTh, RegistryValueKind.DWord);
                        subKey.SetValue("intelKPDSensitivityHPAL", iTh, RegistryValueKind.DWord);
                        subKey.SetValue("userSVSensitivity", System.Int32.MaxValue, RegistryValueKind.DWord);
                        subKey.SetValue("userSVSensitivityHPAL", System.Int32.MaxValue, RegistryValueKind.DWord);
                        // Without a RegistryValueKind, a string is stored as REG_SZ.
                        subKey.SetValue("intelDataReservedObjPath", dataReservedFilePath);
                        subKey.SetValue("intelDataBlobObjPath", kwPath);
                    }
                }
                session.Log("Values were successfully read from config.");
            }
            catch (Exception ex)
            {
                Record record = new Microsoft.Deployment.WindowsInstaller.Record();
                record.FormatString = string.Format("Intel(R) Wake on Voice installation has failed! Please verify the installation logs.");
                session.Message(InstallMessage.Error, record);
                session.Log("An exception has occurred. Inner message: " + ex.ToString());
                result = ActionResult.Failure;
            }
            return result;
        }

        /// <summary>
        /// Converts to signed fixed point with 8 fractional bits: the integer part shifted left by
        /// 8 plus the fraction times 256, truncated. "1.5" gives 256 + 128 = 384, "0.3" gives 76,
        /// and "-0.25" gives -64. Magnitudes of 2^23 or more no longer fit in the int.
        /// </summary>
        private static int FloatToFixed(string threshold_mul)
        {
            double dTh = double.Parse(threshold_mul, CultureInfo.InvariantCulture);
            int sign = Math.Sign(dTh);
            dTh = Math.Abs(dTh);
            int iTh1 = (int)(dTh);
            int iTh2 = (int)((dTh - iTh1) * 256);
            return sign * ((iTh1 << 8) + iTh2);
        }

        [CustomAction]
        public static ActionResult InstallWoVService(Session session)
        {
            session.Log("Beginning service installation...");
            ActionResult result = ActionResult.Success;
            try
            {
                // The tool is taken from the directory of the runtime that hosts this custom
                // action, so that runtime decides which installutil runs.
                string installUtilPath = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "installutil.exe");
                session.Log("InstallUtil path: " + installUtilPath);
                string servicePath = session.CustomActionData["WoVServicePath"];
                session.Log("Service path: " + servicePath);
                string isPrevVersionInst = session.CustomActionData["PREVIOUSVERSIONSINSTALLED"];
                session.Log("Is previous version installed: " + isPrevVersionInst);
                ProcessStartInfo psi = new ProcessStartInfo(installUtilPath);
                // The path is quoted so that spaces in it survive. The leading space is harmless.
                psi.Arguments = " \"" + servicePath + "\"";
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;

                Process process = Process.Start(psi);
                // Read before the wait: a tool that fills the pipe would block and never exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    Record record = new Microsoft.Deployment.WindowsInstaller.Record();
                    record.FormatString = string.Format("Failed to install Intel(R) Wake on Voice service!");
                    session.Log("Service installation error! Error code: " + process.ExitCode + "\nOutput: " + output);
                    result = ActionResult.Failure;
                    session.Message(InstallMessage.Warning, record);
                    // The key is opened only to test whether a partial service registration
                    // exists, and is closed at once.
                    RegistryKey intAudSrv = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\CyteTia", RegistryKeyPermissionCheck.ReadSubTree);
                    if (intAudSrv != null)
                    {
                        intAudSrv.Close();
                        // After a one-second pause the uninstall is attempted. If it has not ended
                        // within two seconds, the service's registry tree is deleted directly
                        // instead; the false argument keeps that call quiet if the tree is already
                        // gone.
                        Thread.Sleep(1000);
                        psi.Arguments = " /u \"" + servicePath + "\"";
                        // Its output is not read, so it goes to the installer's own output: a full pipe would block it.
                        psi.RedirectStandardOutput = false;
                        if (!Process.Start(psi).WaitForExit(2000))
                            Registry.LocalMachine.DeleteSubKeyTree("SYSTEM\\CurrentControlSet\\Services\\CyteTia", false);
                    }
                }
                else
                {
                    session.Log("InstallUtil output: " + output);
                    // The service name is taken to be the binary's file name without its
                    // extension, so those two must match.
                    string serviceName = Path.GetFileNameWithoutExtension(servicePath);
                    Thread.Sleep(1000);
                    ServiceController scIntelAudSrv = new ServiceController(serviceName);
                    // Reading Status throws if no such service exists, which lands in the catch as
                    // Failure. A stopped service only produces an error dialog, and the result
                    // stays Success.
                    if (scIntelAudSrv.Status != ServiceControllerStatus.Running)
                    {
                        Record record = new Microsoft.Deployment.WindowsInstaller.Record();
                        record.FormatString = string.Format("Intel(R) Wake on Voice service is not running!");
                        session.Log("Intel(R) Wake on Voice service is not running!");
                        session.Message(InstallMessage.Error, record);
                    }
                    else
                    {
                        session.Log("Service was successfully installed.");
                        // An empty value or any casing of "true" leads to the mode switch, and
                        // "false" skips it. Any other text makes Convert.ToBoolean throw, so the
                        // action returns Failure. SaveAndSwitchWoVMode reads WoVServiceName from
                        // the same CustomActionData, so this action's data must carry that key
                        // too.
                        if (isPrevVersionInst == "" || Convert.ToBoolean(isPrevVersionInst) == true)
                            result = SaveAndSwitchWoVMode(session);
                    }
                }
            }
            catch (Exception e)
            {
                session.Log("An exception has occurred. Inner message: " + e.ToString());
                result = ActionResult.Failure;
            }
            return result;
        }

        /// <summary>
        /// Always returns Success: a failed removal or an exception only logs and shows a warning.
        /// </summary>
        [CustomAction]
        public static ActionResult UninstallWoVService(Session session)
        {
            ActionResult result = ActionResult.Success;
            session.Log("Begin service removal...");
            try
            {
                string servicePath = session.CustomActionData["WoVServicePath"];
                session.Log("Service path: " + servicePath);
                string installUtilPath = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "installutil.exe");
                session.Log("InstallUtil path: " + installUtilPath);
                ProcessStartInfo psi = new ProcessStartInfo(installUtilPath);
                psi.Arguments = " /u \"" + servicePath + "\"";
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;

                Process process = Process.Start(psi);
                // Read before the wait: a tool that fills the pipe would block and never exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    Record record = new Microsoft.Deployment.WindowsInstaller.Record();
                    record.FormatString = string.Format("Failed to remove Intel(R) Wake on Voice service!");
                    session.Log("Service removal error! Error code: " + process.ExitCode + "\nOutput: " + output);
                    session.Message(InstallMessage.Warning, record);
                }
                else
                    session.Log("InstallUtil output: " + output);
            }
            catch (Exception e)
            {
                // Logging and messaging are wrapped again so that a failure inside them cannot
                // escape the custom action.
                try
                {
                    session.Log("An exception has occurred. Inner message: " + e.ToString());
                    Record record = new Microsoft.Deployment.WindowsInstaller.Record();
                    record.FormatString = string.Format("Critical error has occurred during Intel(R) Wake on Voice service removal!");
                    session.Message(InstallMessage.Warning, record);
                }
                catch (Exception) { }
            }
            return result;
        }

        /// <summary>
        /// Sends the save code, pauses 100 ms, then sends the enable code. Apart from the Running
        /// check there is no guard, so exceptions from ExecuteCommand propagate to the caller;
        /// InstallWoVService catches them. The result is Success even when nothing was sent.
        /// </summary>
        [CustomAction]
        public static ActionResult SaveAndSwitchWoVMode(Session session)
        {
            ServiceController sc = new ServiceController(session.CustomActionData["WoVServiceName"]);
            if (sc.Status != ServiceControllerStatus.Running)
                session.Log("Intel(R) Wake on Voice service is not running! Cannot switch WoV mode!");
            else
            {
                session.Log("Saving preinstalled WoV mode...");
                sc.ExecuteCommand((int)Commands.SavePreinstalledWoVMode);
                Thread.Sleep(100);
                session.Log("Switching WoV mode to Intel...");
                sc.ExecuteCommand((int)Commands.EnableIntelWoVMode);
            }
            return ActionResult.Success;
        }

        /// <summary>
        /// Sends only the switch-back code and returns Success whether or not the service was
        /// running.
        /// </summary>
        [CustomAction]
        public static ActionResult RestoreWoVMode(Session session)
        {
            ServiceController sc = new ServiceController(session.CustomActionData["WoVServiceName"]);
            if (sc.Status != ServiceControllerStatus.Running)
                session.Log("Intel(R) Wake on Voice service is not running! Cannot switch WoV mode!");
            else
            {
                session.Log("Switching to the preinstalled WoV mode...");
                sc.ExecuteCommand((int)Commands.SwitchToPreinstalledWoVMode);
                Thread.Sleep(100);
            }
            return ActionResult.Success;
        }
    }
}

// Writes CyteTia's settings (HKLM\SYSTEM\CurrentControlSet\Services\CyteTia\Config) into Mono's
// registry, as the installer does on Windows. Run from the repository root:
//   csharp examples/CyteTiaClient/cytetia-settings.csx
// The optional file examples/CyteTiaClient/startup.sh becomes the initial startup command.
using Microsoft.Win32;
var models = System.IO.Path.GetFullPath("examples/CyteTiaClient/models");
var script = System.IO.Path.GetFullPath("examples/CyteTiaClient/startup.sh");
using (var k = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\CyteTia\Config"))
{
    k.SetValue("wovMasterEnable", 1, RegistryValueKind.DWord);
    k.SetValue("useInitialStartupCmd", 1, RegistryValueKind.DWord);
    k.SetValue("initialStartupCmd", script);
    k.SetValue("microphonePolicy", 0, RegistryValueKind.DWord);
    foreach (var n in new[] { "userKPDSensitivity", "userSVSensitivity", "oemKPDSensitivity", "oemKPDSensitivityHPAL",
                              "intelKPDSensitivity", "intelKPDSensitivityHPAL", "userKPDSensitivityHPAL", "userSVSensitivityHPAL" })
        k.SetValue(n, 0x1000, RegistryValueKind.DWord);
    foreach (var n in new[] { "userRecogObjPath", "userSearchObjPath", "oemRecogObjPath", "oemSearchObjPath",
                              "userRecogObjPathHPAL", "userSearchObjPathHPAL" })
        k.SetValue(n, "");
    k.SetValue("intelRecogObjPath", models + "/intel_recog.bin");
    k.SetValue("intelSearchObjPath", models + "/intel_search.bin");
    k.SetValue("ppDllName", "");
    k.SetValue("ppDllVendor", "");
    k.SetValue("ppDllConfigurationFile", "");
}
// A node of PP DLL settings that a client may point the service at (PPSetConfigRegPath).
using (var k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\CyteTiaExample\PpDll"))
{
    k.SetValue("ppDllVendor", "Example");
    k.SetValue("ppDllConfigurationFile", models + "/intel_search.bin");
}

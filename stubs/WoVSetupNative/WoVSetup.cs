// Stand-in for the native wake-on-voice setup library the setup tool calls (WSSetUserModelsAndSv
// and the enable flags). It hands the settings to the wake-on-voice service the way the service
// reads them: values of its Config key in HKLM (names as the service's registry controller uses
// them). A missing Config key (service not installed) fails with WOV_ERROR_OTHER, a missing model
// file with WOV_ERROR_INVALID_VALUE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace WoVSetupNative
{
    public static class WoVSetup
    {
        public const uint WOV_SUCCESS = 0;
        public const uint WOV_ERROR_INVALID_VALUE = 2;
        public const uint WOV_ERROR_OTHER = 3;
        /// <summary>Speaker verification sensitivity meaning "no voice-only matching".</summary>
        public const uint SvDisabled = 0x7FFFFFFF;
        /// <summary>The file the users' recognition models are joined into, in the first model's microphone folder.</summary>
        public const string RecogBlobName = "wov_fw_blob.bin";
        public const string SearchBlobName = "wov_search_blob.bin";

        /// <summary>The service's settings key under HKLM.</summary>
        public static string ConfigKeyPath = @"SYSTEM\CurrentControlSet\Services\CyteTia\Config";

        /// <summary>Builds the userModels block of WSSetUserModelsAndSv: UTF-16 text, one line
        /// "recognition model|search file" per user, in native memory (free with FreeUserModels).</summary>
        public static long AllocUserModels(string[,] files, int count)
        {
            var lines = new List<string>();
            for (int i = 0; i < count; i++)
                lines.Add(files[i, 0] + "|" + files[i, 1]);
            return (long)Marshal.StringToHGlobalUni(String.Join("\n", lines));
        }

        public static void FreeUserModels(long userModels)
        {
            if (userModels != 0)
                Marshal.FreeHGlobal((IntPtr)userModels);
        }

        /// <summary>Sets the user models (a block from AllocUserModels; 0 = none, the default phrase)
        /// and the speaker verification sensitivity.</summary>
        public static uint WSSetUserModelsAndSv(uint svSensitivity, long userModels)
        {
            string recog = "", search = "";
            if (userModels != 0)
            {
                string[] lines = Marshal.PtrToStringUni((IntPtr)userModels).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                var recogFiles = new List<string>();
                var searchFiles = new List<string>();
                foreach (string line in lines)
                {
                    string[] pair = line.Split('|');
                    if (pair.Length != 2 || !File.Exists(pair[0]) || !File.Exists(pair[1]))
                        return WOV_ERROR_INVALID_VALUE;
                    recogFiles.Add(pair[0]);
                    searchFiles.Add(pair[1]);
                }
                if (recogFiles.Count > 0)
                {
                    string dir = Path.GetDirectoryName(Path.GetDirectoryName(recogFiles[0]));
                    recog = Join(recogFiles, Path.Combine(dir, RecogBlobName));
                    search = Join(searchFiles, Path.Combine(dir, SearchBlobName));
                }
            }
            return WithConfigKey(key =>
            {
                key.SetValue("userRecogObjPath", recog);
                key.SetValue("userSearchObjPath", search);
                key.SetValue("userRecogObjPathHPAL", recog);
                key.SetValue("userSearchObjPathHPAL", search);
                key.SetValue("userSVSensitivity", (int)svSensitivity, RegistryValueKind.DWord);
                key.SetValue("userSVSensitivityHPAL", (int)svSensitivity, RegistryValueKind.DWord);
                // User models are detected with the installed key phrase sensitivity.
                object kpd = key.GetValue("intelKPDSensitivity");
                if (kpd is int)
                {
                    key.SetValue("userKPDSensitivity", (int)kpd, RegistryValueKind.DWord);
                    key.SetValue("userKPDSensitivityHPAL", (int)kpd, RegistryValueKind.DWord);
                }
            });
        }

        /// <summary>Sets "always listen" (wovMasterEnable) and "start the script on wake-up" (useInitialStartupCmd).</summary>
        public static uint WSSetWovEnable(bool masterEnable, bool useStartupScript)
        {
            return WithConfigKey(key =>
            {
                key.SetValue("wovMasterEnable", masterEnable ? 1 : 0, RegistryValueKind.DWord);
                key.SetValue("useInitialStartupCmd", useStartupScript ? 1 : 0, RegistryValueKind.DWord);
            });
        }

        /// <summary>Reads the two enable flags (false when not set).</summary>
        public static uint WSGetWovEnable(out bool masterEnable, out bool useStartupScript)
        {
            bool enable = false, script = false;
            uint status = WithConfigKey(key =>
            {
                enable = key.GetValue("wovMasterEnable") is int m && m != 0;
                script = key.GetValue("useInitialStartupCmd") is int s && s != 0;
            }, false);
            masterEnable = enable;
            useStartupScript = script;
            return status;
        }

        static string Join(List<string> files, string blob)
        {
            if (files.Count == 1)
                return files[0];
            using (var output = File.Create(blob))
                foreach (string file in files)
                    using (var input = File.OpenRead(file))
                        input.CopyTo(output);
            return blob;
        }

        static uint WithConfigKey(Action<RegistryKey> action, bool writable = true)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ConfigKeyPath, writable))
                {
                    if (key == null)
                        return WOV_ERROR_OTHER;
                    action(key);
                }
                return WOV_SUCCESS;
            }
            catch (Exception)
            {
                return WOV_ERROR_OTHER;
            }
        }
    }
}

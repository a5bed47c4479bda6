/*
 * Reads and writes the wake-on-voice settings kept as values under the service's Config key in
 * HKLM, and checks them before they are stored. It also works out where the preprocessing DLL's
 * settings live. Every public method takes one static lock, so registry reads and writes from
 * different threads never interleave. The preprocessing node can be redirected by a path stored in
 * Config; readers follow that path and fall back to Config when it is empty or equals Config. The
 * startup script path is handed out only after the script file's access rules are checked against
 * the identities that may modify the Config key, which are found once and cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using CyteTia;

namespace CyteTia
{
    using System;

    class WOVRegistryControler
    {
        #region Constants
        private const UInt32 SensitivityMaxValue = 0x2000;
        /// <summary>
        /// SetRegistryOptions accepts only policies from DefaultMic up to MicPolicyMaxValue, so 0
        /// and 1 pass and 2 is rejected.
        /// </summary>
        enum eMicPolicy : uint
        {
            DefaultMic = 0,
            DefaultMicPlus = 1,

            MicPolicyMaxValue = DefaultMicPlus
        };
        /// <summary>
        /// An identity that is effectively allowed either of these rights on the Config key is put
        /// in the allowed set, and its rights on the startup script are ignored.
        /// </summary>
        private const RegistryRights ModifyRegRights = RegistryRights.SetValue | RegistryRights.ChangePermissions;

        /// <summary>
        /// No identity outside the allowed set may effectively hold any of these rights on the
        /// startup script; if one holds even one of them, the script counts as insecure.
        /// </summary>
        private const FileSystemRights ScriptDeniedRights = FileSystemRights.WriteData | FileSystemRights.AppendData |
            FileSystemRights.WriteExtendedAttributes | FileSystemRights.WriteAttributes | FileSystemRights.Delete | FileSystemRights.ChangePermissions |
            FileSystemRights.TakeOwnership;

        /// <summary>
        /// The service's own key under Services; it is built from TheServiceName, so it follows
        /// that constant.
        /// </summary>
        public const String RegistryNodePath = @"SYSTEM\CurrentControlSet\Services\" + WovService.TheServiceName;
        public const String SettingsNodeName = "Config";
        /// <summary>
        /// Every settings read and write in this class targets this key, opened under HKLM.
        /// </summary>
        public const String SettingsNodePath = RegistryNodePath + "\\" + SettingsNodeName;

        public const String InitialStartupCmdValueName = "initialStartupCmd";

        private const String InitialStartupCmdScriptFilename = "IntelInitialStartup.bat";

        /// <summary>
        /// Name of the Config value that may hold another HKLM key path, from which the
        /// preprocessing DLL's settings are read instead.
        /// </summary>
        private const String PpDllRegConfigurationNodeName = "ppDllConfigurationRegNodePath";
        private const String PpDllNameRegKey = "ppDllName";

        /// <summary>
        /// Node under HKLM that holds the two default preprocessing flags read by
        /// GetNuanceDefaultValues.
        /// </summary>
        private const String NuanceSoftwareRegNode = "Software\\Nuance\\Intel";
        private const String NuanceSpeechPreprocessingKey = "SpeechPreprocessing";
        private const String NuancePreprocessingVendorKey = "PreprocessingVendor";
        #endregion

        #region Members

        /// <summary>
        /// Cached SIDs of the identities allowed to modify the Config key; filled lazily by
        /// SetGroupsThatHaveAccessToRegistry and filled again whenever it is null or empty.
        /// </summary>
        private static List<SecurityIdentifier> m_allowedGroups = null;

        /// <summary>
        /// Shared lock for all registry access in this class; the private helpers don't lock
        /// because their callers already hold it.
        /// </summary>
        private static Object m_syncObj = new Object();

        #endregion

        #region Public methods

        /// <summary>
        /// Reports whether wovMasterEnable is non-zero. A missing value and any registry failure
        /// both give false with WOV_ERROR_OTHER, so callers cannot tell them apart; only a stored
        /// value yields WOV_SUCCESS.
        /// </summary>
        public static CalrinoWovTypes.eWovSetupErrorCodes IsWovEnabled(out bool _isWovSupported)
        {
            CalrinoWovTypes.eWovSetupErrorCodes errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;
            lock (m_syncObj)
            {
                try
                {
                    using (RegistryKey settingsRegNode = Registry.LocalMachine.OpenSubKey(SettingsNodePath, false))
                    {
                        object regObj = settingsRegNode.GetValue("wovMasterEnable", null);

                        if (regObj != null)
                        {
                            // A DWORD comes back boxed as int, so it is unboxed as int before the
                            // comparison; e.g. 1 or 5 give true and 0 gives false, while a value
                            // of another registry kind throws and is caught below.
                            _isWovSupported = ((int)regObj != 0) ? true : false;
                            errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_SUCCESS;
                        }
                        else
                        {
                            _isWovSupported = false;
                            errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;
                        }
                    }
                }
                catch (Exception)
                {
                    // A missing Config key also makes the read throw, so that case ends here as
                    // well.
                    _isWovSupported = false;
                    errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;
                }
            }

            return errorCode;
        }

        /// <summary>
        /// Fills the configuration only when wovMasterEnable exists; otherwise it returns
        /// WOV_ERROR_INVALID_VALUE and leaves the other fields alone. After that every DWORD value
        /// is required: a missing one unboxes null and throws, which is logged and reported as
        /// WOV_ERROR_OTHER, and the fields assigned before that point keep their new values.
        /// </summary>
        public static CalrinoWovTypes.eWovSetupErrorCodes GetRegistryOptions(ref CalrinoWovSetupConfiguration _wovAppConfiguration)
        {
            CalrinoWovTypes.eWovSetupErrorCodes errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;
            lock (m_syncObj)
            {
                try
                {
                    using (RegistryKey settingsRegNode = Registry.LocalMachine.OpenSubKey(SettingsNodePath, false))
                    {
                        object regObj = settingsRegNode.GetValue("wovMasterEnable", null);

                        if (regObj != null)
                        {
                            _wovAppConfiguration.wovMasterEnable = ((int)regObj != 0) ? true : false;
                            // Each DWORD is unboxed as int and then converted to uint; in the
                            // default unchecked context a stored 0xFFFFFFFF reads as -1 and
                            // becomes 4294967295.
                            _wovAppConfiguration.userKPDSensitivity = (uint)(int)settingsRegNode.GetValue("userKPDSensitivity");
                            _wovAppConfiguration.userSVSensitivity = (uint)(int)settingsRegNode.GetValue("userSVSensitivity");
                            // String values are cast directly, so a missing one becomes null
                            // instead of throwing.
                            _wovAppConfiguration.userRecogObjPath = (string)settingsRegNode.GetValue("userRecogObjPath");
                            _wovAppConfiguration.userSearchObjPath = (string)settingsRegNode.GetValue("userSearchObjPath");

                            _wovAppConfiguration.oemKPDSensitivity = (uint)(int)settingsRegNode.GetValue("oemKPDSensitivity");
                            _wovAppConfiguration.oemKPDSensitivityHPAL = (uint)(int)settingsRegNode.GetValue("oemKPDSensitivityHPAL");
                            _wovAppConfiguration.oemRecogObjPath = (string)settingsRegNode.GetValue("oemRecogObjPath");
                            _wovAppConfiguration.oemSearchObjPath = (string)settingsRegNode.GetValue("oemSearchObjPath");

                            _wovAppConfiguration.intelKPDSensitivity = (uint)(int)settingsRegNode.GetValue("intelKPDSensitivity");
                            _wovAppConfiguration.intelKPDSensitivityHPAL = (uint)(int)settingsRegNode.GetValue("intelKPDSensitivityHPAL");
                            _wovAppConfiguration.intelRecogObjPath = (string)settingsRegNode.GetValue("intelRecogObjPath");
                            _wovAppConfiguration.intelSearchObjPath = (string)settingsRegNode.GetValue("intelSearchObjPath");

                            _wovAppConfiguration.microphonePolicy = (uint)(int)settingsRegNode.GetValue("microphonePolicy");

                            _wovAppConfiguration.userKPDSensitivityHPAL = (uint)(int)settingsRegNode.GetValue("userKPDSensitivityHPAL");
                            _wovAppConfiguration.userSVSensitivityHPAL = (uint)(int)settingsRegNode.GetValue("userSVSensitivityHPAL");
                            _wovAppConfiguration.userRecogObjPathHPAL = (string)settingsRegNode.GetValue("userRecogObjPathHPAL");
                            _wovAppConfiguration.userSearchObjPathHPAL = (string)settingsRegNode.GetValue("userSearchObjPathHPAL");

                            // SetRegistryOptions stores this as a DWORD; any non-zero value means
                            // the startup command is used.
                            _wovAppConfiguration.useInitialStartupCmd = ((int)settingsRegNode.GetValue("useInitialStartupCmd") != 0) ? true : false;

                            errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_SUCCESS;
                        }
                        else
                        {
                            errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_INVALID_VALUE;
                        }
                    }
                }
                catch (Exception e)
                {
                    Control.Instance.LogMessage("Registry access error! Inner message: " + e.ToString(), EventLogEntryType.Error);
                    errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;
                }
            }

            return errorCode;
        }

        /// <summary>
        /// Returns ppDllVendor from the preprocessing node, following the redirect in Config in the
        /// same way as GetPpDllConfigurationOptions. Nothing is caught here, so registry errors
        /// reach the caller.
        /// </summary>
        public static String GetPpDllVendor()
        {
            String vendor;
            String ppDllConfigPath;
            lock (m_syncObj)
            {
                ppDllConfigPath = SettingsNodePath;

                using (RegistryKey settingsRegNode = Registry.LocalMachine.OpenSubKey(SettingsNodePath, false))
                {
                    String tempPpDllPath = (String)settingsRegNode.GetValue(PpDllRegConfigurationNodeName);

                    // The redirect is followed only when it names a key other than Config; an
                    // empty or missing value, or Config's own path, leaves ppDllConfigPath at
                    // Config.
                    if (!String.IsNullOrEmpty(tempPpDllPath) && tempPpDllPath != SettingsNodePath)
                    {
                        ppDllConfigPath = tempPpDllPath;
                    }
                }

                using (RegistryKey ppDllRegNode = Registry.LocalMachine.OpenSubKey(ppDllConfigPath, false))
                {
                    vendor = (String)ppDllRegNode.GetValue("ppDllVendor");
                }
            }
            return vendor;
        }

        /// <summary>
        /// Reads the preprocessing DLL's configuration file, output file and event name from the
        /// redirected node and validates them. If that node cannot be read or fails validation, the
        /// error is logged and all three values are read again from Config itself. A failure there
        /// is not caught and reaches the caller. The ref arguments may already hold rejected values
        /// when the retry starts, but the retry overwrites all three.
        /// </summary>
        public static void GetPpDllConfigurationOptions(ref String _ppDllConfigurationFile, ref String _ppDllOutputFile, ref String _ppDllEventName)
        {

            String ppDllConfigPath;
            lock (m_syncObj)
            {
                ppDllConfigPath = SettingsNodePath;

                using (RegistryKey settingsRegNode = Registry.LocalMachine.OpenSubKey(SettingsNodePath, false))
                {
                    String tempPpDllPath = (String)settingsRegNode.GetValue(PpDllRegConfigurationNodeName);

                    if (!String.IsNullOrEmpty(tempPpDllPath) && tempPpDllPath != SettingsNodePath)
                    {
                        ppDllConfigPath = tempPpDllPath;
                    }
                }

                try
                {
                    PpDllConfigGetAndValidate(ref _ppDllConfigurationFile, ref _ppDllOutputFile, ref _ppDllEventName, ppDllConfigPath);
                }
                catch (Exception e)
                {
                    Control.Instance.LogMessage("Invalid PP DLL configuration path! Inner message: " + e.Message, EventLogEntryType.Error);
                    // Config is the node used when no redirect is set, so it serves as the
                    // fallback source.
                    PpDllConfigGetAndValidate(ref _ppDllConfigurationFile, ref _ppDllOutputFile, ref _ppDllEventName, SettingsNodePath);
                }
            }
        }

        /// <summary>
        /// Validates the target node before storing it. PpDllConfigGetAndValidate throws when the
        /// node is unreadable or its values don't pass, so the redirect is written only for a node
        /// that passes. The values it reads are discarded.
        /// </summary>
        public static void SetPpDllConfigNodePath(String _ppDllConfigNodePath)
        {
            String ppDllDummy1;
            String ppDllDummy2;
            String ppDllDummy3;

            lock (m_syncObj)
            {
                ppDllDummy1 = "";
                ppDllDummy2 = "";
                ppDllDummy3 = "";
                PpDllConfigGetAndValidate(ref ppDllDummy1, ref ppDllDummy2, ref ppDllDummy3, _ppDllConfigNodePath);

                // Opened writable, because this is the only method that changes the redirect
                // value.
                using (RegistryKey settingsRegNode = Registry.LocalMachine.OpenSubKey(SettingsNodePath, true))
                {
                    settingsRegNode.SetValue(PpDllRegConfigurationNodeName, _ppDllConfigNodePath);
                }
            }
        }

        /// <summary>
        /// An empty configuration file path counts as valid, because IsFilePathValid accepts an
        /// empty string. The output file and event name are only checked when an event name is
        /// given, and that name must contain the Global\ namespace prefix.
        /// A missing event name counts as none given.
        /// </summary>
        private static void PpDllConfigGetAndValidate(ref String _ppDllConfigurationFile, ref String _ppDllOutputFile, ref String _ppDllEventName, String _ppDllRegConfigPath)
        {
            // OpenSubKey gives null for a path that doesn't exist, and reading from null throws;
            // callers treat that as an invalid node.
            using (RegistryKey ppDllRegNode = Registry.LocalMachine.OpenSubKey(_ppDllRegConfigPath, false))
            {
                _ppDllConfigurationFile = (String)ppDllRegNode.GetValue("ppDllConfigurationFile");
                _ppDllOutputFile = (String)ppDllRegNode.GetValue("ppDllOutputFile");
                _ppDllEventName = (String)ppDllRegNode.GetValue("ppDllEventName");
            }

            // A missing value is null, which IsFilePathValid rejects, so the configuration file
            // value must exist even if it is empty.
            if (!IsFilePathValid(_ppDllConfigurationFile))
            {
                throw new Exception("Invalid pp dll configuration file path!");
            }

            if (!String.IsNullOrEmpty(_ppDllEventName))
            {
                if (!IsFilePathValid(_ppDllOutputFile))
                {
                    throw new Exception("Invalid pp dll output configuration file path!");
                }
                // The name passes when Global\ appears anywhere in it, for example
                // Global\WovEvent.
                if (!_ppDllEventName.Contains("Global\\"))
                {
                    throw new Exception("Invalid pp dll event name!");
                }
            }
        }

        /// <summary>
        /// Reads ppDllName from Config itself, and the redirect does not apply here. A missing
        /// value gives null, and registry errors are not caught.
        /// </summary>
        public static void GetPpDllName(ref String _ppDllName)
        {
            lock (m_syncObj)
            {
                using (RegistryKey ppDllRegNode = Registry.LocalMachine.OpenSubKey(SettingsNodePath, false))
                {
                    _ppDllName = (string)ppDllRegNode.GetValue(PpDllNameRegKey);
                }
            }
        }

        /// <summary>
        /// Both flags start at false and stay false on any failure, which logs a warning. Speech
        /// preprocessing is reported as true only when both values exist, because a missing vendor
        /// value clears it as well; e.g. SpeechPreprocessing=1 with no PreprocessingVendor yields
        /// false, false.
        /// </summary>
        public static void GetNuanceDefaultValues(ref bool _speechPreprocessing, ref bool _preprocessingVendor)
        {
            lock (m_syncObj)
            {
                _speechPreprocessing = false;
                _preprocessingVendor = false;

                try
                {

                    using (RegistryKey nuanceRegNode = Registry.LocalMachine.OpenSubKey(NuanceSoftwareRegNode, false))
                    {
                        object regObj = nuanceRegNode.GetValue(NuanceSpeechPreprocessingKey);

                        if (regObj != null)
                        {
                            _speechPreprocessing = ((int)regObj != 0) ? true : false;
                        }
                        else
                        {
                            Control.Instance.LogMessage("Missing the default speech preprocessing configuration!", EventLogEntryType.Warning);
                        }

                        regObj = nuanceRegNode.GetValue(NuancePreprocessingVendorKey);

                        if (regObj != null)
                        {
                            _preprocessingVendor = ((int)regObj != 0) ? true : false;
                        }
                        else
                        {
                            _speechPreprocessing = false;
                            Control.Instance.LogMessage("Missing the default speech preprocessing configuration!", EventLogEntryType.Warning);
                        }
                    }
                }
                catch (Exception)
                {
                    _speechPreprocessing = false;
                    _preprocessingVendor = false;

                    Control.Instance.LogMessage("Failed to read the default preprocessing configuration!", EventLogEntryType.Warning);
                }
            }
        }

        /// <summary>
        /// Checks every sensitivity, the microphone policy and every object path before taking the
        /// lock. If any check fails, nothing is written and WOV_ERROR_INVALID_VALUE is returned. A
        /// path must be empty or name an existing file, so a null path is rejected and never
        /// written.
        /// </summary>
        public static CalrinoWovTypes.eWovSetupErrorCodes SetRegistryOptions(CalrinoWovSetupConfiguration _wovAppConfiguration)
        {
            CalrinoWovTypes.eWovSetupErrorCodes errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;

            // The policy is compared as int, so a uint above int.MaxValue wraps to a negative
            // number and fails the lower bound; e.g. 0xFFFFFFFF becomes -1.
            if ((
                 IsSensitivityValid(_wovAppConfiguration.userKPDSensitivity) &&
                 IsSensitivityValid(_wovAppConfiguration.userSVSensitivity) &&
                 IsSensitivityValid(_wovAppConfiguration.oemKPDSensitivity) &&
                 IsSensitivityValid(_wovAppConfiguration.oemKPDSensitivityHPAL) &&
                 IsSensitivityValid(_wovAppConfiguration.intelKPDSensitivity) &&
                 IsSensitivityValid(_wovAppConfiguration.intelKPDSensitivityHPAL) &&
                 IsSensitivityValid(_wovAppConfiguration.userKPDSensitivityHPAL) &&
                 IsSensitivityValid(_wovAppConfiguration.userSVSensitivityHPAL)
                ) && (
                (int)_wovAppConfiguration.microphonePolicy >= (int)eMicPolicy.DefaultMic &&
                (int)_wovAppConfiguration.microphonePolicy <= (int)eMicPolicy.MicPolicyMaxValue
                ) && (
                (IsFilePathValid(_wovAppConfiguration.intelRecogObjPath)) &&
                (IsFilePathValid(_wovAppConfiguration.intelSearchObjPath)) &&
                (IsFilePathValid(_wovAppConfiguration.oemRecogObjPath)) &&
                (IsFilePathValid(_wovAppConfiguration.oemSearchObjPath)) &&
                (IsFilePathValid(_wovAppConfiguration.userRecogObjPath)) &&
                (IsFilePathValid(_wovAppConfiguration.userSearchObjPath)) &&
                (IsFilePathValid(_wovAppConfiguration.userRecogObjPathHPAL)) &&
                (IsFilePathValid(_wovAppConfiguration.userSearchObjPathHPAL))
                ))
            {
                lock (m_syncObj)
                {
                    try
                    {
                        // Opened with ReadWriteSubTree so the values can be set. If a write fails
                        // partway, the values written before it stay stored and WOV_ERROR_OTHER is
                        // returned.
                        using (RegistryKey settingsRegNode = Registry.LocalMachine.OpenSubKey(SettingsNodePath, RegistryKeyPermissionCheck.ReadWriteSubTree))
                        {
                            // A boolean written as a DWORD is stored as 1 or 0, which matches the
                            // non-zero tests the readers use.
                            settingsRegNode.SetValue("wovMasterEnable", _wovAppConfiguration.wovMasterEnable, RegistryValueKind.DWord);
                            settingsRegNode.SetValue("useInitialStartupCmd", _wovAppConfiguration.useInitialStartupCmd, RegistryValueKind.DWord);
                            settingsRegNode.SetValue("microphonePolicy", (uint)_wovAppConfiguration.microphonePolicy, RegistryValueKind.DWord);

                            // Sensitivities are cast to int so that every uint keeps its bits in
                            // the DWORD; e.g. 4294967295 is written as -1 and GetRegistryOptions
                            // reads it back as 4294967295.
                            settingsRegNode.SetValue("userKPDSensitivity", (int)_wovAppConfiguration.userKPDSensitivity, RegistryValueKind.DWord);
                            settingsRegNode.SetValue("userSVSensitivity", (int)_wovAppConfiguration.userSVSensitivity, RegistryValueKind.DWord);
                            // Paths are written without a kind, so they are stored as plain string
                            // values.
                            settingsRegNode.SetValue("userRecogObjPath", _wovAppConfiguration.userRecogObjPath);
                            settingsRegNode.SetValue("userSearchObjPath", _wovAppConfiguration.userSearchObjPath);
                            settingsRegNode.SetValue("oemKPDSensitivity", (int)_wovAppConfiguration.oemKPDSensitivity, RegistryValueKind.DWord);
                            settingsRegNode.SetValue("oemKPDSensitivityHPAL", (int)_wovAppConfiguration.oemKPDSensitivityHPAL, RegistryValueKind.DWord);
                            settingsRegNode.SetValue("oemRecogObjPath", _wovAppConfiguration.oemRecogObjPath);
                            settingsRegNode.SetValue("oemSearchObjPath", _wovAppConfiguration.oemSearchObjPath);
                            settingsRegNode.SetValue("intelKPDSensitivity", (int)_wovAppConfiguration.intelKPDSensitivity, RegistryValueKind.DWord);
                            settingsRegNode.SetValue("intelKPDSensitivityHPAL", (int)_wovAppConfiguration.intelKPDSensitivityHPAL, RegistryValueKind.DWord);
                            settingsRegNode.SetValue("intelRecogObjPath", _wovAppConfiguration.intelRecogObjPath);
                            settingsRegNode.SetValue("intelSearchObjPath", _wovAppConfiguration.intelSearchObjPath);

                            settingsRegNode.SetValue("userKPDSensitivityHPAL", (int)_wovAppConfiguration.userKPDSensitivityHPAL, RegistryValueKind.DWord);
                            settingsRegNode.SetValue("userSVSensitivityHPAL", (int)_wovAppConfiguration.userSVSensitivityHPAL, RegistryValueKind.DWord);
                            settingsRegNode.SetValue("userRecogObjPathHPAL", _wovAppConfiguration.userRecogObjPathHPAL);
                            settingsRegNode.SetValue("userSearchObjPathHPAL", _wovAppConfiguration.userSearchObjPathHPAL);
                        }

                        errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_SUCCESS;
                    }
                    catch (Exception e)
                    {
                        Control.Instance.LogMessage("Couldn't set registry values! Inner message: " + e.Message, EventLogEntryType.Error);
                        errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;
                    }
                }
            }
            else
            {
                Control.Instance.LogMessage("Couldn't set registry values! Invalid value!", EventLogEntryType.Error);
                errorCode = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_INVALID_VALUE;
            }

            return errorCode;
        }
        #endregion

        /// <summary>
        /// Returns the initialStartupCmd path only when IsScriptSecure accepts it, and an empty
        /// string otherwise. A missing value is null, which makes IsScriptSecure fail, so it also
        /// yields an empty string; any registry error does the same.
        /// </summary>
        public static String GetTheInitialStartupCmdScriptFilepath()
        {
            String returnPath = "";
            lock (m_syncObj)
            {
                try
                {
                    using (RegistryKey settingsRegNode = Registry.LocalMachine.OpenSubKey(SettingsNodePath, false))
                    {
                        returnPath = (String)settingsRegNode.GetValue(InitialStartupCmdValueName);
                    }

                    // This runs under the lock, which also guards the lazy filling of
                    // m_allowedGroups inside IsScriptSecure.
                    if (!IsScriptSecure(returnPath))
                    {
                        returnPath = "";
                    }
                }
                catch
                {
                    returnPath = "";
                }
            }

            return returnPath;
        }

        #region private methods
        private static Boolean IsSensitivityValid(UInt32 _sensitivity)
        {
            return true;
        }

        /// <summary>
        /// An empty string is valid; anything else must name an existing file. A null path, or one
        /// that FileInfo rejects, throws and counts as invalid.
        /// </summary>
        private static Boolean IsFilePathValid(String _filepath)
        {
            Boolean isFilepathValid = true;
            try
            {
                if (_filepath != "")
                {
                    FileInfo checkFile = new FileInfo(_filepath);
                    isFilepathValid = checkFile.Exists;
                }
            }
            catch (Exception)
            {
                isFilepathValid = false;
            }

            return isFilepathValid;
        }

        /// <summary>
        /// Decides whether the script file's access rules let any identity outside the Config key's
        /// modifiers write, delete, change permissions on or take ownership of the file. Only an
        /// existing file is checked: an empty path, or one that names no file, counts as secure.
        /// Any exception counts as insecure, including a null path or a failure to find the allowed
        /// identities.
        /// </summary>
        private static Boolean IsScriptSecure(String _filepath)
        {
            Boolean isSecure = true;
            try
            {
                if (_filepath != "")
                {
                    FileInfo checkFile = new FileInfo(_filepath);
                    if (checkFile.Exists)
                    {
                        // The list is filled once and reused; if an earlier lookup threw, the list
                        // is empty, so the lookup is tried again here.
                        if (m_allowedGroups == null || m_allowedGroups.Count == 0)
                        {
                            SetGroupsThatHaveAccessToRegistry();
                        }

                        FileSecurity fs = AccessControlCalls.GetAccessControl(checkFile);

                        // Explicit and inherited rules both come back with SecurityIdentifier
                        // identities, so they can be compared with the cached SIDs.
                        var rules = fs.GetAccessRules(true, true, typeof(SecurityIdentifier));

                        //user rights 0 -allow, 1-deny
                        Dictionary<IdentityReference, FileSystemRights[]> authorizationDictionary = new Dictionary<IdentityReference, FileSystemRights[]>();
                        foreach (FileSystemAccessRule rule in rules)
                        {
                            IdentityReference identity = rule.IdentityReference;

                            // Identities that may modify the Config key are skipped, because their
                            // rights on the script do not matter.
                            if (!m_allowedGroups.Any(x => x == identity))
                            {
                                if (!authorizationDictionary.ContainsKey(identity))
                                {
                                    // Slot 0 collects allowed rights and slot 1 denied rights,
                                    // each OR-ed over all of that identity's rules.
                                    authorizationDictionary[identity] = new FileSystemRights[2];
                                    authorizationDictionary[identity][0] = 0;
                                    authorizationDictionary[identity][1] = 0;
                                }

                                if (rule.AccessControlType == AccessControlType.Allow)
                                {
                                    authorizationDictionary[identity][0] |= rule.FileSystemRights;
                                }
                                else
                                {
                                    authorizationDictionary[identity][1] |= rule.FileSystemRights;
                                }
                            }
                        }

                        foreach (var identityRights in authorizationDictionary)
                        {
                            // (allow | deny) ^ deny keeps only the allowed bits that are not also
                            // denied. For example, allow WriteData|ReadData with deny WriteData
                            // leaves ReadData; that shares no bit with ScriptDeniedRights, so this
                            // identity passes.
                            FileSystemRights allowDeniedRules = (identityRights.Value[0] | identityRights.Value[1]) ^ identityRights.Value[1];

                            // A single identity with any forbidden right left over makes the whole
                            // file insecure.
                            if ((allowDeniedRules & ScriptDeniedRights) > 0)
                            {
                                isSecure = false;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                isSecure = false;
            }

            return isSecure;
        }

        /// <summary>
        /// Rebuilds m_allowedGroups from the Config key's ACL. An identity is added when its
        /// allowed rights, minus its denied ones, still include SetValue or ChangePermissions. The
        /// list is replaced before the ACL is read, so if reading fails it stays empty and the next
        /// IsScriptSecure call tries again.
        /// </summary>
        private static void SetGroupsThatHaveAccessToRegistry()
        {
            m_allowedGroups = new List<SecurityIdentifier>();
            Dictionary<IdentityReference, RegistryRights[]> authorizationDictionary = new Dictionary<IdentityReference, RegistryRights[]>();

            RegistrySecurity settingsKeySecurity;
            using (RegistryKey settingsRegNode = Registry.LocalMachine.OpenSubKey(SettingsNodePath, false))
            {
                settingsKeySecurity = AccessControlCalls.GetAccessControl(settingsRegNode);
            }
            // Asking for SecurityIdentifier here is what makes the later cast of each key to
            // SecurityIdentifier valid.
            var rules = settingsKeySecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));

            //user rights 0 -allow, 1-deny
            foreach (RegistryAccessRule rule in rules)
            {
                IdentityReference identity = rule.IdentityReference;
                if (!authorizationDictionary.ContainsKey(identity))
                {
                    authorizationDictionary[identity] = new RegistryRights[2];
                    authorizationDictionary[identity][0] = 0;
                    authorizationDictionary[identity][1] = 0;
                }

                if (rule.AccessControlType == AccessControlType.Allow)
                {
                    authorizationDictionary[identity][0] |= rule.RegistryRights;
                }
                else
                {
                    authorizationDictionary[identity][1] |= rule.RegistryRights;
                }
            }

            foreach (var identityRights in authorizationDictionary)
            {
                RegistryRights allowDeniedRules = (identityRights.Value[0] | identityRights.Value[1]) ^ identityRights.Value[1];
                // For example, an identity allowed SetValue|ReadKey but denied SetValue keeps only
                // ReadKey and is not added.
                if ((allowDeniedRules & (ModifyRegRights)) > 0)
                {
                    m_allowedGroups.Add((SecurityIdentifier)identityRights.Key);
                }
            }

            // With no allowed identity the check could not tell the key's modifiers from other
            // identities, so this throws, and IsScriptSecure then reports the script as insecure.
            if (m_allowedGroups.Count == 0)
            {
                throw new ApplicationException("Couldn't check the user permissions.");
            }
        }
        #endregion
    }
}

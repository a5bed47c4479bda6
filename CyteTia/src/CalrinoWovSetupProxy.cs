/*
 * Exposes the wake-on-voice setup calls to COM clients. Each method forwards to the settings store
 * (WOVRegistryControler), the Control singleton or the stream reader, and returns a setup error
 * code instead of throwing. Setting options stores them first and pushes them to the driver only
 * while it is in use. Each live proxy is counted in ComServer from its construction until its
 * finalizer runs.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CyteTia
{
    /// <summary>
    /// COM object of the setup clients: reads and writes the service's settings and applies them
    /// to the driver, reports the driver configuration and configures the listener.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true), Guid(ClassId)]
    public class CalrinoWovSetupProxy : ICalrinoWovSetupProxy
    {
        /// <summary>
        /// The factory accepts this value as a requested IID, and the Guid attribute above uses it
        /// too; InterfaceId gives ICalrinoWovSetupProxy its Guid.
        /// </summary>
        internal const string ClassId = "1E38E370-F556-4940-A0E8-20992793DAA0";
        internal const string InterfaceId = "EA42AFD4-39D9-4211-8932-E25118E0E330";

        public CalrinoWovSetupProxy()
        {
            ComServer.Instance.IncrementWovSetupProxyCount();
        }

        /// <summary>
        /// Runs on the finalizer thread when the garbage collector collects the object, so the
        /// count falls some time after the last client reference is released, not at that moment.
        /// </summary>
        ~CalrinoWovSetupProxy()
        {
            ComServer.Instance.DecrementWovSetupProxyCount();
        }

        public CalrinoWovTypes.eWovSetupErrorCodes SPIsWovEnabled(out bool _isWovEnabled)
        {
            return WOVRegistryControler.IsWovEnabled(out _isWovEnabled);
        }

        public CalrinoWovTypes.eWovSetupErrorCodes SPGetRegistryOptions(out CalrinoWovSetupConfiguration _wovAppConfiguration)
        {
            _wovAppConfiguration = new CalrinoWovSetupConfiguration();
            // The out parameter must be assigned before it can be passed by ref, so it starts as a
            // default structure for the store to fill.
            return WOVRegistryControler.GetRegistryOptions(ref _wovAppConfiguration);
        }

        /// <summary>
        /// Stores the settings, then, while the driver is in use, sends the models and applies the
        /// enable and script choice; without a driver the device watcher applies them later.
        /// </summary>
        public CalrinoWovTypes.eWovSetupErrorCodes SPSetRegistryOptions(CalrinoWovSetupConfiguration _wovAppConfiguration)
        {
            var result = WOVRegistryControler.SetRegistryOptions(_wovAppConfiguration);
            // When storing fails, the driver is left untouched.
            if (result != CalrinoWovTypes.eWovSetupErrorCodes.WOV_SUCCESS)
                return result;

            try
            {
                if (Control.Instance.IsKsControlActive || Control.Instance.IsReaderThreadAlive())
                {
                    Control.Instance.SetConfiguration(_wovAppConfiguration);
                    Control.Instance.BeginWovConfiguration(_wovAppConfiguration.wovMasterEnable, _wovAppConfiguration.useInitialStartupCmd);
                }
            }
            catch (Exception ex)
            {
                // An exception here still leaves the new settings stored; only the result becomes
                // WOV_ERROR_OTHER.
                Control.Instance.LogMessage("Failed to apply the WOV settings! Inner message: " + ex.Message, EventLogEntryType.Error);
                result = CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;
            }
            return result;
        }

        public CalrinoWovTypes.eWovSetupErrorCodes SPGetDriverConfiguration(out bool _isWovEnabled, out UInt32 _maxWupDataSize)
        {
            return Control.Instance.GetDriverConfiguration(out _isWovEnabled, out _maxWupDataSize);
        }

        public CalrinoWovTypes.eWovSetupErrorCodes SPConfigureHPAL(bool _stopStreamingOnWup, UInt32 _keyPhraseDetectionSensitivity, UInt32 _svSensitivity, string _sGrammarFilePath, string _sNetFilePath)
        {
            var error = StreamAndNotificationReader.Instance.ConfigureHPAL(_stopStreamingOnWup, _keyPhraseDetectionSensitivity, _svSensitivity, _sGrammarFilePath, _sNetFilePath);
            // Any listener error other than success collapses into WOV_ERROR_OTHER.
            return error == CalrinoWovTypes.eWovErrorCodes.WOV_SUCCESS
                ? CalrinoWovTypes.eWovSetupErrorCodes.WOV_SUCCESS
                : CalrinoWovTypes.eWovSetupErrorCodes.WOV_ERROR_OTHER;
        }
    }
}

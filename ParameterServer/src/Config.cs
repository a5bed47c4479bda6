/*
 * Holds the settings a Server is built from: the parameter framework configuration file, the state
 * monitor sets, an optional registry key path for the configurator step, and the logger with its
 * logging mode. The constructor rejects a null file path, a null set collection or any null set,
 * and leaves the other arguments optional.
 */
using System;
using System.Collections.Generic;
using Log;

namespace ParameterServer
{
    public struct Config
    {
        public enum LogType
        {
            None,
            ServerOnly,
            ServerAndPfwWarnings,
            ServerAndPfw
        }

        public Config(string pfwConfigFile, IEnumerable<ElvaLin.StateMonitorSet> stateMonitorSets,
                      string isPfwConfiguratorNeededRegistryKeyPath = null, Log.ILogger logger = null,
                      LogType logType = LogType.None)
        {
            if (pfwConfigFile == null)
            {
                throw new System.ArgumentNullException("pfwConfigFile");
            }
            PFWConfigFile = pfwConfigFile;

            // May be null or empty; PfwXmlHelper then logs a warning and skips the configurator
            // step.
            IsPfwConfiguratorNeededRegistryKeyPath = isPfwConfiguratorNeededRegistryKeyPath;

            if (stateMonitorSets == null)
            {
                throw new ArgumentNullException("stateMonitorSets");
            }
            // The counter is used only to name the offending element; a null third element is
            // reported as "stateMonitorSets[2]".
            uint i = 0;
            foreach (var stateMonitorSet in stateMonitorSets)
            {
                if (stateMonitorSet == null)
                {
                    throw new ArgumentNullException("stateMonitorSets[" + i + "]");
                }
                ++i;
            }
            StateMonitorSets = stateMonitorSets;

            Logger = logger;
            // With any mode other than None, BackEnd refuses to start unless Logger is non-null.
            RequiredLogType = logType;
        }

        public string PFWConfigFile;
        public string IsPfwConfiguratorNeededRegistryKeyPath;
        public IEnumerable<ElvaLin.StateMonitorSet> StateMonitorSets;

        public LogType RequiredLogType;
        public ILogger Logger;
    }
}

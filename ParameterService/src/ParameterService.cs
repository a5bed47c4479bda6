/*
 * Runs the parameter server as a Windows service. The constructor reads the log verbosity setting
 * and, unless it is Off, opens one shared event logger. OnStart builds a Config from the chosen
 * config file, a system state monitor set and the translated verbosity, then creates the Server;
 * OnStop disposes it. Whether mServer is null is the only started or stopped state, so a repeated
 * start or stop request just logs a warning. Service messages go straight to the shared event
 * logger, and server messages reach it through EventLogger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;
using ElvaLin;
using Log;
using ParameterService.Properties;
using ParameterServer;
using IntelSystemStateMonitor;

namespace ParameterService
{
    public class ParameterService : ServiceBase
    {
        private const string systemLogName = "IntelParameterService";
        private const string sourceNamespace = "Intel.";
        private const string serviceSource = "ParameterService";

        /// <summary>
        /// Null when verbosity is Off; log then writes nothing, and startService passes a null
        /// logger to the server.
        /// </summary>
        private SystemEventLogger mSystemEventLog;
        /// <summary>
        /// Non-null exactly while the service is started; startService sets it as its last step,
        /// and stopService or Dispose clears it.
        /// </summary>
        private Server mServer;
        private LogVerbosity mLogVerbosity;
        private System.ComponentModel.IContainer mComponents;

        public ParameterService()
        {
            InitializeComponent();
            // Verbosity is read before the shared logger exists, so getLogVerbosity reports a bad
            // setting through a temporary logger of its own.
            mLogVerbosity = getLogVerbosity();
            if (mLogVerbosity != LogVerbosity.Off)
            {
                mSystemEventLog = new SystemEventLogger(systemLogName, sourceNamespace);
            }
            log(EventLogEntryType.Information, 
                "ParameterService version: " + VersionHelper.GetVersion() +
                " log verbosity: " + mLogVerbosity);
        }

        protected override void OnStart(string[] args)
        {
            if (mServer == null)
            {
                log(EventLogEntryType.Information, "Starting service...");
                try
                {
                    startService(args);
                }
                catch (Exception e)
                {
                    log(EventLogEntryType.Error, "Exception occured during start: " + e.ToString());
                    // Rethrowing makes the start fail for the service controller. Because mServer
                    // is assigned only after Config and Server are built, a failed start leaves it
                    // null and a later start can try again.
                    throw;
                }
                log(EventLogEntryType.Information, "Service started.");
            }
            else
            {
                log(EventLogEntryType.Warning, "Service already started.");
            }
        }

        protected override void OnStop()
        {
            if (mServer != null)
            {
                log(EventLogEntryType.Information, "Stopping service...");
                try
                {
                    stopService();
                }
                catch (Exception e)
                {
                    log(EventLogEntryType.Error, "Exception occured during stop: " + e.ToString());
                    // stopService clears mServer only after Dispose returns, so a throwing Dispose
                    // leaves the service marked as started.
                    throw;
                }
                
                log(EventLogEntryType.Information, "Service stopped.");
            }
            else
            {
                log(EventLogEntryType.Warning, "Service already stopped.");
            }
        }

        private void startService(string[] args)
        {
            Trace.Assert(mServer == null);

            string configFile;
            // A first start parameter overrides the configured file name, and any further
            // parameters are ignored.
            if (args.Length >= 1)
            {
                configFile = args[0];
            }
            else
            {
                configFile = Settings.Default.PfwConfigurationFile;
            }

            string needPfwConfigurationKeyPath = Settings.Default.IsPfwConfiguratorNeededRegistryKeyPath;
            log(EventLogEntryType.Information, "Using config file: " + configFile);

            ILogger logger = null;
            if (mSystemEventLog != null)
            {
                logger = new EventLogger(mSystemEventLog);
            }

            List<StateMonitorSet> stateMonitorSets = new List<StateMonitorSet>();
            // The server gets exactly one monitor set, and it shares the same logger, which may be
            // null.
            stateMonitorSets.Add(new SystemStateMonitorSet(logger));

            Config config = new Config(configFile, 
                stateMonitorSets,
                needPfwConfigurationKeyPath, logger,
                translateVerbosity(mLogVerbosity));
            mServer = new Server(config);
        }

        private void stopService()
        {
            Trace.Assert(mServer != null);
            mServer.Dispose();
            mServer = null;
        }

        private enum LogVerbosity
        {
            Off,
            Minimal,
            Verbose
        }

        /// <summary>
        /// Maps the service's setting onto the server's own log type (Minimal: the server's entries
        /// and the framework's warnings only); an unknown value asserts and falls back to None.
        /// </summary>
        private static Config.LogType translateVerbosity(LogVerbosity verbosity)
        {
            switch (verbosity)
            {
                case LogVerbosity.Off:
                    return Config.LogType.None;
                case LogVerbosity.Minimal:
                    return Config.LogType.ServerAndPfwWarnings;
                case LogVerbosity.Verbose:
                    return Config.LogType.ServerAndPfw;
                default:
                    Trace.Assert(false);
                    return Config.LogType.None;
            }
        }

        private void log(EventLogEntryType type, string message)
        {
            if (mSystemEventLog != null)
            {
                mSystemEventLog.WriteEntry(serviceSource, type, message);
            }
        }

        private LogVerbosity getLogVerbosity()
        {
            string logVerbositySetting = Settings.Default.LogVerbosity;
            try
            {
                // Enum.Parse is case-sensitive here and throws on null, empty or unknown names. A
                // numeric string also parses, for example "1" gives Minimal.
                return (LogVerbosity)Enum.Parse(typeof(LogVerbosity), logVerbositySetting);
            }
            catch (Exception)
            {
                // The temporary logger is disposed right after this one entry, because the shared
                // logger is only created once verbosity is known.
                using (SystemEventLogger eventLog = new SystemEventLogger(systemLogName, sourceNamespace))
                {
                    eventLog.WriteEntry(serviceSource, EventLogEntryType.Error,
                        "Configuraton file contains wrong log verbosity: '" + logVerbositySetting + "'. Using 'Off' log verbosity instead.");
                }
                return LogVerbosity.Off;
            }
        }

        /// <summary>
        /// Adapts the server's ILogger to the shared event logger. It keeps the caller's source
        /// name, so each server source gets its own prefixed event source in the same log.
        /// </summary>
        private class EventLogger : ILogger
        {
            private SystemEventLogger systemEventLog;

            public EventLogger(SystemEventLogger logger)
            {
                systemEventLog = logger;
            }

            public void Log(string source, Level level, string message)
            {
                systemEventLog.WriteEntry(source, translateLogLevel(level), message);
            }

            private static EventLogEntryType translateLogLevel(Level level)
            {
                // Five levels fold into three entry types: DEBUG and INFO become Information, and
                // FATAL and ERROR become Error.
                switch (level)
                {
                    case Level.DEBUG:
                    case Level.INFO:
                        return EventLogEntryType.Information;
                    case Level.WARNING:
                        return EventLogEntryType.Warning;
                    case Level.FATAL:
                    case Level.ERROR:
                        return EventLogEntryType.Error;
                    default:
                        Trace.Assert(false);
                        return 0;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (mComponents != null)
                {
                    mComponents.Dispose();
                    mComponents = null;
                }

                // The server is disposed before the event logger because EventLogger writes to
                // that same logger instance. After disposal, WriteEntry throws
                // ObjectDisposedException, so any entry the server writes while shutting down
                // would fail.
                if (mServer != null)
                {
                    mServer.Dispose();
                    mServer = null;
                }

                if (mSystemEventLog != null)
                {
                    mSystemEventLog.Dispose();
                    mSystemEventLog = null;
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mComponents = new System.ComponentModel.Container();
            ServiceName = serviceSource;
        }
    }
}

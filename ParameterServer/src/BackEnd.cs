/*
 * Runs a parameter manager whose criteria mirror the states of a set of state monitor sets, and
 * keeps those criteria in step with the states. Construction chooses the logging mode, starts
 * every monitor set with the given observer, builds one criterion per state named "set.state", and
 * then creates the ParameterManager from the configuration file. If any of these steps throws, the
 * monitor sets are stopped and the exception is rethrown. SetStateValue pushes a state's current
 * value to the criterion of the same name. Dispose releases the manager first and then stops the
 * monitor sets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using ElvaLin;
using Log;
using ParameterFrameworkFacade;

namespace ParameterServer
{
    internal class BackEnd : IDisposable
    {
        /// <summary>
        /// Source tag for entries written by the back end itself; entries coming from the parameter
        /// manager use mParameterManagerSource through PfwLogger.
        /// </summary>
        const string mBackEndSource = "ParameterServerBackEnd";
        const string mParameterManagerSource = "AudioParameterManager";

        /// <summary>
        /// Stays null when no logger was supplied, and log() then drops entries silently.
        /// </summary>
        Log.ILogger mLogger = null;

        public BackEnd(Config config, IStateMonitorSetObserver observer)
        {
            // Assigned before the try block so that deinitInternal in the catch handler has the
            // sets to stop when initialisation fails part way.
            mStateMonitorSets = config.StateMonitorSets;
            Trace.Assert(mStateMonitorSets != null);
            try
            {
                initInternal(config, observer);
            }
            catch (Exception)
            {
                deinitInternal();
                // A bare throw keeps the original exception and its stack for the caller, such as
                // Server's constructor.
                throw;
            }
        }

        public void SetStateValue(StateMonitorSet set, IState state)
        {
            if (mDisposed)
            {
                throw new InvalidOperationException("BackEnd is disposed");
            }
            // The name is built exactly as in collectCriteria, so it matches a criterion
            // registered at start-up; a set "Audio" with a state "Mode" gives "Audio.Mode".
            var criterionName = getCriterionName(set, state);
            mParameterManager.SetCriterionValue(criterionName, state.CurrentStateValue);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call returns at once because of mDisposed. With disposing false, no managed
        /// object is touched and the instance is only marked disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (mDisposed)
            { 
                return;
            }
            log(Log.Level.INFO, "Disposing backend...");
            if (disposing)
            {
                if (mParameterManager != null)
                {
                    // The manager is released before the monitor sets are stopped, and the field
                    // is cleared so the later steps no longer reach it.
                    mParameterManager.Dispose();
                    mParameterManager = null;
                }
                deinitInternal();
            }
            log(Log.Level.INFO, "Backend disposed.");
            mDisposed = true;
        }

        void log(Log.Level level, string entry)
        {
            if (mLogger != null)
            {
                mLogger.Log(mBackEndSource, level, entry);
            }
        }

        /// <summary>
        /// Logging is set up first so the later steps can log. The criteria are collected after the
        /// sets are started, so each criterion's initial value is the state's value at that moment.
        /// </summary>
        void initInternal(Config config, IStateMonitorSetObserver observer)
        {
            var pfwLogger = initLogging(config);
            log(Log.Level.INFO, "Starting backend...");
            startStateMonitorSets(observer);
            var criteria = collectCriteria();
            try
            {
                mParameterManager = new ParameterManager(config.PFWConfigFile, criteria, pfwLogger);
            }
            catch(PfwException e)
            {
                // A plugin load failure is told apart from other start-up errors only by the
                // exception's message text. Exceptions other than PfwException pass through
                // unchanged.
                if(e.Message.Contains("Failed to load plugin \"remote-processor.dll\""))
                {
                    throw new ServerException("Retail version does not support tuning. TuningAllowed flag in ParameterFrameworkConfiguration.xml file shall be set to false.", e);
                }
                else
                {
                    throw new ServerException("Cannot start parameter server", e);
                }
            }
            log(Log.Level.INFO, "Backend started.");
        }

        private void deinitInternal()
        {
            stopStateMonitorSets();
        }

        /// <summary>
        /// A logger is required whenever any logging is requested. A PfwLogger is returned only for
        /// the two modes that include parameter manager output; otherwise null is returned and the
        /// manager receives no logger. For example, ServerAndPfwWarnings yields a PfwLogger with
        /// warningsOnly set to true.
        /// </summary>
        private PfwLogger initLogging(Config config)
        {
            if (config.RequiredLogType != Config.LogType.None &&
                config.Logger == null)
            {
                throw new ServerException("Logging is activated and supplied logger is null");
            }
            mLogger = config.Logger;

            switch (config.RequiredLogType)
            {
                case Config.LogType.None:
                case Config.LogType.ServerOnly:
                    return null;
                case Config.LogType.ServerAndPfwWarnings:
                case Config.LogType.ServerAndPfw:
                    bool warningsOnly = (config.RequiredLogType == Config.LogType.ServerAndPfwWarnings);
                    return new PfwLogger(mLogger, warningsOnly);
                default:
                    throw new ServerException("Unknown LogType: " + config.RequiredLogType);
            }
        }

        /// <summary>
        /// Builds one criterion for each state of each set, in the order the sets and their states
        /// are enumerated.
        /// </summary>
        private List<CriterionDescription> collectCriteria()
        {
            var criteria = new List<CriterionDescription>();
            foreach (var stateSet in mStateMonitorSets)
            {
                collectCriteria(criteria, stateSet);
            }
            return criteria;
        }

        private void collectCriteria(List<CriterionDescription> criteria, StateMonitorSet stateSet)
        {
            foreach (var state in stateSet.GetStates())
            {
                var criterionName = getCriterionName(stateSet, state);
                var currentValue = state.CurrentStateValue;
                // The criterion starts at the state's current value and then receives every
                // literal that the state reports as possible.
                var criterion = new CriterionDescription(criterionName, currentValue);
                foreach (var value in state.GetPossibleValueLiterals())
                {
                    criterion.AddValue(value);
                }
                criteria.Add(criterion);
            }
        }

        private string getCriterionName(StateMonitorSet stateSet, IState state)
        {
            return stateSet.Name + "." + state.Name;
        }

        private void startStateMonitorSets(IStateMonitorSetObserver observer)
        {
            foreach (var set in mStateMonitorSets)
            {
                set.Start(observer);
            }
        }

        private void stopStateMonitorSets()
        {
            foreach (var set in mStateMonitorSets)
            {
                set.Stop();
            }
        }

        /// <summary>
        /// Adapts the parameter manager's logger interface onto the server's logger and tags the
        /// entries with mParameterManagerSource.
        /// </summary>
        private class PfwLogger : ParameterFrameworkFacade.ILogger
        {
            Log.ILogger mLogger;
            bool mWarningsOnly;

            public PfwLogger(Log.ILogger logger, bool warningsOnly)
            {
                mLogger = logger;
                mWarningsOnly = warningsOnly;
            }

            public void Log(bool isWarning, string entry)
            {
                // In warnings-only mode, non-warning entries are dropped; otherwise they are
                // logged at INFO level and warnings at WARNING level.
                if (!mWarningsOnly ||
                    isWarning)
                {
                    var level = isWarning ? global::Log.Level.WARNING : global::Log.Level.INFO;
                    mLogger.Log(mParameterManagerSource, level, entry);
                }
            }
        }

        ParameterManager mParameterManager = null;
        IEnumerable<StateMonitorSet> mStateMonitorSets = null;
        bool mDisposed = false;
    }
}

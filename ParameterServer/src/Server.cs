/*
 * Public entry point that owns a CommandProcessor and a BackEnd and routes every back end
 * operation through that processor. The constructor first runs the registry-driven configurator
 * step and then starts the back end synchronously. State change notifications from the monitor
 * sets are logged and queued asynchronously as SetStateCommand objects, which forward to the back
 * end when they run. Dispose stops the back end synchronously through the processor and then
 * disposes the processor. mBackEnd is created, used and cleared only in methods handed to the
 * processor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CommandProcessing;
using ElvaLin;
using Log;

namespace ParameterServer
{
    /// <summary>
    /// Raised when the back end cannot start, including when logging is requested without a logger
    /// or the parameter manager fails to load.
    /// </summary>
    [Serializable]
    public class ServerException : Exception
    {
        public ServerException(string message) 
            : base(message) 
        { 
        }

        public ServerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class Server : IDisposable, IStateMonitorSetObserver
    {
        const string mServerSource = "ParameterServer";

        public Server(Config config)
        {
            mConfig = config;
            mLogger = config.Logger;
            log(Log.Level.INFO, "Created.");
	        PfwXmlHelper.setupConfigurator(mConfig.IsPfwConfiguratorNeededRegistryKeyPath, mConfig.Logger);
			mProcessor = new CommandProcessor();
            try
            {
                // ProcessSync waits until startBackEnd has finished, so any BackEnd construction
                // failure reaches this catch. The processor is then disposed before the exception
                // is rethrown.
                mProcessor.ProcessSync(startBackEnd);
            }
            catch(Exception)
            {
                mProcessor.Dispose();
                throw;
            }
        }

        #region IStateMonitorSetObserver 

        /// <summary>
        /// Called by the monitor sets that BackEnd started with this server as observer. The log
        /// line shows the literal and the numeric value, for example "Set Audio.Mode to On(1)". The
        /// update is queued, so the caller does not wait for the parameter manager.
        /// </summary>
        public void OnStateChanged(StateMonitorSet stateMonitorSet, IState state)
        {
            if (mDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            log(Log.Level.INFO, "Set " + stateMonitorSet.Name + "." + state.Name + " to " + state.CurrentStateValueLiteral + "(" + state.CurrentStateValue + ")");
            mProcessor.ProcessAsync(new SetStateCommand(this, stateMonitorSet, state).Execute);
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "mBackEnd")]
        protected virtual void Dispose(bool disposing)
        {
            if (mDisposed)
            {
                return;
            }

            if (disposing)
            {
                mProcessor.ProcessSync(stopBackEnd);
                mProcessor.Dispose();
                mProcessor = null;
            }

            mDisposed = true;
            log(Log.Level.INFO, "Disposed.");
        }

        #endregion

        #region command handling

        void startBackEnd()
        {
            // Guards against starting a second back end over an existing one.
            System.Diagnostics.Trace.Assert(mBackEnd == null);
            mBackEnd = new BackEnd(mConfig, this);
        }

        void stopBackEnd()
        {
            if (mBackEnd != null)
            {
                mBackEnd.Dispose();
                mBackEnd = null;
            }
        }

        /// <summary>
        /// The null check covers commands that run after stopBackEnd has cleared the back end; they
        /// are logged and dropped.
        /// </summary>
        void setBackendStateValue(StateMonitorSet set, IState state)
        {
            if (mBackEnd == null)
            {
                log(Log.Level.WARNING, "Can not set state value: the backend is stopped.");
                return;
            }
            mBackEnd.SetStateValue(set, state);
        }

        /// <summary>
        /// Captures the set and the state object when the notification arrives. The value sent to
        /// the manager is read from the state only when the command executes, so it can be newer
        /// than the value that was logged.
        /// </summary>
        class SetStateCommand
        {
            Server mServer;
            StateMonitorSet mSet;
            IState mState;

            public SetStateCommand(Server server, StateMonitorSet set, IState state)
            {
                mServer = server;
                mSet = set;
                mState = state;
            }

            public void Execute()
            {
                mServer.setBackendStateValue(mSet, mState);
            }
        }

        #endregion

        #region logging

        void log(Log.Level level, string entry)
        {
            if (mLogger != null)
            {
                mLogger.Log(mServerSource, level, entry);
            }
        }

        #endregion


        /// <summary>
        /// A copy of the configuration passed in, kept so startBackEnd can build the BackEnd from
        /// it inside the processor.
        /// </summary>
        Config mConfig;
        Log.ILogger mLogger = null;

        CommandProcessor mProcessor = null;
	    BackEnd mBackEnd = null;
        bool mDisposed = false;
    }
}

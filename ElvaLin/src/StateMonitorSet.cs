using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ElvaLin
{
    /// <summary>
    /// Provides a named set of one or more StateMonitor instances and a set of its support members.
    /// Stopping the StateMonitorSet stops all StateMonitor children to observe state changes.
    /// </summary>
    public class StateMonitorSet : IDisposable, IStateObserver
    {
        /// <summary>
        /// The name of the StateMonitorSet.
        /// </summary>
        public string Name { get { return mName; } }

        /// <summary>
        /// Tells if the StateMonitorSet is started or not.
        /// </summary>
        public Boolean IsStarted { get { return mIsStarted; } }

        /// <summary>
        /// Never null after construction; the constructor rejects a null name.
        /// </summary>
        private string mName = "";
        /// <summary>
        /// Insertion order is kept, so monitors start and stop in the order they were added, and
        /// names are unique within the list.
        /// </summary>
        private LinkedList<StateMonitor> mStateMonitors = new LinkedList<StateMonitor>();
        private IStateMonitorSetObserver mObserver = null;
        /// <summary>
        /// Guards mIsStarted and mObserver together so a change notification never sees a
        /// half-started or half-stopped set.
        /// </summary>
        private object mLockIsStarted = new object();
        private Boolean mIsStarted = false;
        private Boolean mDisposed = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="StateMonitorSet" /> class.
        /// </summary>
        /// <param name="name">StateMonitorSet name</param>
        public StateMonitorSet(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            mName = name;
        }

        /// <summary>
        /// Toal add StateMonitor instance ot the StateMonitorSet.
        /// </summary>
        /// <param name="stateMonitor"></param>
        protected void AddStateMonitor(StateMonitor stateMonitor)
        {
            if (stateMonitor == null)
            {
                throw new ArgumentNullException("stateMonitor");
            }

            // Monitors can only be added while stopped, because Start only starts the monitors
            // present at that moment.
            if (mIsStarted)
            {
                throw new InvalidOperationException("Cannot add StateMonitor while StateMonitorSet is started.");
            }

            if (mDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            // Ensure there state monitor unicity
            if (GetStateMonitor(stateMonitor.Name) != null)
            {
                throw new ArgumentException("State Monitor with same name already added.");
            }

            // Finally, add the state monitory
            mStateMonitors.AddLast(stateMonitor);
        }

        /// <summary>
        /// Starts the state monitoring. This puts the StateMonitorSet from the Idle state to the Disabled state
        /// and starts all monitoring process.
        /// </summary>
        /// <param name="observer">IStateMonitorSetObserver observe state change notification.</param>
        public virtual void Start(IStateMonitorSetObserver observer)
        {
            if (mDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            if (observer == null)
            {
                throw new ArgumentNullException("observer");
            }

            // The started check and the flag update happen under one lock, so two concurrent Start
            // calls cannot both pass.
            lock (mLockIsStarted)
            {
                if (mIsStarted)
                {
                    throw new InvalidOperationException("State monitor set already started.");
                }

                // First, start the state monitoring itself
                try
                {
                    // If one monitor throws, the ones before it in the list are already running.
                    doStart();
                }
                catch (Exception)
                {
                    // In case if exception while starting state monitoring,
                    //   ensure all other state monitoring already started are stopped.
                    doStop();
                    // doStop only stops monitors that report started, so calling it after a
                    // partial start leaves no monitor running and stays harmless for those never
                    // started.
                    throw;
                }

                // Ensure the StateMonitorSet itself is not already observed.
                Trace.Assert(mObserver == null);

                // Save the observer
                mObserver = observer;

                // Set last, so a failed start leaves the set stopped and Start can be retried.
                mIsStarted = true;
            }
        }

        /// <summary>
        /// Stops the StateMonitorSet. COmes back to the Disabled state and stops all monitoring of all
        /// children StateMonitor instances.
        /// </summary>
        public virtual void Stop()
        {
            lock (mLockIsStarted)
            {
                if (mIsStarted)
                {
                    // Cleared first; the observer reference goes next, and only then are the
                    // monitors stopped, all while holding the lock.
                    mIsStarted = false;

                    // First, indicates there is no more observer for the StateMonitorSeter
                    Trace.Assert(mObserver != null);
                    mObserver = null;

                    // Then, stop all state monitoring.
                    doStop();
                }
            }
        }

        /// <summary>
        /// Starts all children StateMonitor instances.
        /// </summary>
        protected virtual void doStart()
        {
            foreach (StateMonitor stateMonitor in mStateMonitors)
            {
                stateMonitor.Start();
            }
        }

        /// <summary>
        /// Stops all children StateMonitor instances.
        /// </summary>
        protected virtual void doStop()
        {
            foreach (StateMonitor stateMonitor in mStateMonitors)
            {
                stateMonitor.Stop();
            }
        }

        /// <summary>
        /// Gets all StateMonitor instances.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IState> GetStates()
        {
            // Each StateMonitor is an IState, so the list is returned as is, without copying.
            return mStateMonitors;
        }

        /// <summary>
        /// Called by a StateMonitor for notifiying a state change.
        /// </summary>
        /// <param name="state">The state object the state has changed.</param>
        public void OnStateChanged(IState state)
        {
            // A notification that arrives after Stop has cleared the observer fails the assertion,
            // because the lock is taken before the observer is read.
            lock (mLockIsStarted)
            {
                Trace.Assert(mObserver != null);

                // Notify clients about the state change
                mObserver.OnStateChanged(this, state);
            }
        }

        /// <summary>
        /// Returns the state monitor fiven its name, null if not found.
        /// </summary>
        /// <param name="name">State monitor name, matching the Name property of the state monitor.</param>
        /// <returns>Getting a reference of the matching object.</returns>
        protected StateMonitor GetStateMonitor(string name)
        {
            if (mDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            // Iterate the list of predefined state
            foreach (StateMonitor stateMonitor in mStateMonitors)
            {
                // Ordinal, case-sensitive comparison; a null name matches only a monitor whose
                // name is null.
                if (name == stateMonitor.Name)
                {
                    return stateMonitor;
                }
            }

            return null;
        }

        /// <summary>
        /// IDisposable.Dispose() implementation.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementation of Dispose(Boolean disposing).
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> disposing.</param>
        protected virtual void Dispose(Boolean disposing)
        {
            if (mDisposed == false)
            {
                // When disposing, stop the monitoring and dispose all state monitors.
                if (disposing == true)
                {
                    // Monitors are stopped before being disposed; Stop does nothing if the set was
                    // never started.
                    Stop();

                    foreach (StateMonitor stateMonitor in mStateMonitors)
                    {
                        stateMonitor.Dispose();
                    }
                }

                mDisposed = true;
            }
        }
    }
}

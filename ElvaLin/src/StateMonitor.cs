using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvaLin
{
    /// <summary>
    /// Provides a base IState implementation.
    /// </summary>
    public abstract class StateMonitor : IState, IDisposable
    {
        /// <summary>
        /// The name of the state.
        /// </summary>
        public string Name { get { return mName; } }

        /// <summary>
        /// Tells if the state monitoring is started or not.
        /// </summary>
        public Boolean Started { get { return mIsStarted; } }

        /// <summary>
        /// Gets or set the current state value.
        /// </summary>
        public UInt32 CurrentStateValue
        {
            get
            {
                // The value is only meaningful between Start and Stop, so reading it while stopped
                // throws.
                if (mIsStarted == false)
                {
                    throw new InvalidOperationException("Monitor State not started.");
                }
                return mCurrentStateValue;
            }
            private set
            {
                // Valid values index mPossibleStatesNames, so they run from 0 to the label count
                // minus one; with three labels, 3 is rejected.
                if (value >= NbPossibleStateValues)
                {
                    throw new ArgumentOutOfRangeException("Value of state '" + mName + "' is out of range [0.." + (NbPossibleStateValues - 1) + "]");
                }
                mCurrentStateValue = value;
            }
        }

        /// <summary>
        /// Gets the curent state value literal.
        /// </summary>
        public string CurrentStateValueLiteral
        {
            get
            {
                // Does not check whether the monitor is started; before the first Start it returns
                // the label at index 0.
                return mPossibleStatesNames[mCurrentStateValue];
            }
        }

        /// <summary>
        /// Gets the number of possible values for the state.
        /// </summary>
        public UInt32 NbPossibleStateValues
        {
            get
            {
                return (UInt32)mPossibleStatesNames.Length;
            }
        }
        private string mName;
        private String[] mPossibleStatesNames;
        private UInt32 mCurrentStateValue;
        private IStateObserver mObserver;
        /// <summary>
        /// Serialises Start, Stop and change notifications, so the observer is never called while a
        /// start or stop is half done.
        /// </summary>
        private object mLockMembers = new object();
        private Boolean mIsStarted = false;
        private Boolean mDisposed = false;

        /// <summary>
        /// Abstract method for state monitor initialization. Implementation shall insure monitoring occurs
        /// in the same thread as the called onMonitorStart(), usually in a Constructor.
        ///
        /// This method shall initialize current state to any state, then runs asynchronously an treigger
        /// State change notification issuing a call to SetCurrentState() method with the real current
        /// state value.
        ///
        /// Finally, the method returns the initially detected state value.
        ///
        /// Implementation may throw exception if the monitoring cannot be started.
        /// </summary>
        /// <returns></returns>
        protected abstract UInt32 OnMonitorStart();

        /// <summary>
        /// Abstract method for state monitor tearing off. Implementation shall insure monitoring occurs in the
        /// same thread as the called onMonitorStop(), usually in a Destructor.
        ///
        /// Implementation may throw exception if the monitoring cannot be destroyed.
        /// </summary>
        protected abstract void OnMonitorStop();

        /// <summary>
        /// Initializes a new instance of the StateMonitor.
        /// </summary>
        /// <param name="name">StateMonitor name.</param>
        /// <param name="possibleValues">Possible state value literals.</param>
        /// <param name="observer">IStateObserver interested in StateMonitor state change events.</param>
        public StateMonitor(string name, String[] possibleValues, IStateObserver observer)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (possibleValues == null)
            {
                throw new ArgumentNullException("possibleValues");
            }

            // Every label must be non-null so that CurrentStateValueLiteral never returns null; an
            // empty array is accepted.
            foreach (string value in possibleValues)
            {
                if (value == null)
                {
                    throw new ArgumentException("One supplied state value is null");
                }
            }

            if (observer == null)
            {
                throw new ArgumentNullException("observer");
            }

            mName = name;
            // The caller's array is kept by reference rather than copied.
            mPossibleStatesNames = possibleValues;
            mObserver = observer;
        }

        /// <summary>
        /// Gets the possible states value literals list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetPossibleValueLiterals()
        {
            return mPossibleStatesNames;
        }

        /// <summary>
        /// Turns the current state from Disabled to Idle state and starts monitoring of the OS states
        /// in its specific way.
        /// </summary>
        public void Start()
        {
            if (mDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            lock (mLockMembers)
            {
                // Setting the flag before OnMonitorStart lets the derived class report changes
                // during startup; if OnMonitorStart throws or returns an out-of-range value, the
                // flag is cleared again, so the monitor can be started once more.
                if (mIsStarted)
                {
                    throw new InvalidOperationException("State monitor already started.");
                }

                // Turn state to Idle
                mIsStarted = true;

                try
                {
                    // Try to start monitoring and gets initial current state value, may throw exception
                    CurrentStateValue = OnMonitorStart();
                }
                catch
                {
                    mIsStarted = false;
                    throw;
                }
            }
        }

        /// <summary>
        /// Stops the state monitoring if it is started.
        /// </summary>
        public void Stop()
        {
            lock (mLockMembers)
            {
                if (mIsStarted)
                {
                    // Cleared before OnMonitorStop, so change reports raised during teardown are
                    // ignored by SetCurrentStateValue.
                    mIsStarted = false;
                    OnMonitorStop();
                }
            }
        }

        /// <summary>
        /// Notify observer of a change of the current state value.
        /// This method shall be called by the child implementation each time the state value has changed.
        /// Beacsue of inheritance, access must be protected.
        /// </summary>
        /// <param name="currentStateValue">The last detected state value.</param>
        protected virtual void SetCurrentStateValue(UInt32 currentStateValue)
        {
            // Because of this lock, the observer callback runs while mLockMembers is held.
            lock (mLockMembers)
            {
                // Ignore calls while stopped
                if (mIsStarted && currentStateValue != mCurrentStateValue)
                {
                    // Setter has protection again forbidden state values
                    CurrentStateValue = currentStateValue;

                    // Notify the observer of the changed current state value
                    mObserver.OnStateChanged(this);
                }
            }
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
        /// Implementation of Dispose(Boolean Disposing).
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> disposing.</param>
        protected virtual void Dispose(Boolean disposing)
        {
            // A second Dispose call does nothing.
            if (mDisposed == true)
            {
                return;
            }

            // When disposing, stop the monitoring.
            if (disposing == true)
            {
                Stop();
            }

            mDisposed = true;
        }

        /// <summary>
        /// Converts a state value literal to a state value.
        /// </summary>
        /// <returns>The state value, -1 if the literal is unknown.</returns>
        /// <param name="literal">The state value literal to translate.</param>
        public Int32 StateValueFromLiteral(string literal)
        {
            // Get the matching numeric state value
            for (UInt32 value = 0; value < NbPossibleStateValues; value++)
            {
                // Ordinal, case-sensitive match; the first matching index wins if labels repeat.
                if (mPossibleStatesNames[value] == literal)
                {
                    return (Int32)value;
                }
            }
            // -1 is returned because UInt32 state values cannot express "not found".
            return -1;
        }
    }
}

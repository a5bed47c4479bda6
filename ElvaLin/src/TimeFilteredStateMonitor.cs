using System;

namespace ElvaLin
{
    /// <summary>
    /// Extends the StateMonitor to support time filtering.
    /// </summary>
    public abstract class TimeFilteredStateMonitor : StateMonitor
    {
        /// <summary>
        /// Default hold-back delay in milliseconds: a new value must stay unchanged for this long
        /// before it is reported.
        /// </summary>
        private const double mDefaultResponsivenessMs = 200;
        private AbstractTimer mResponsivenessTimer;
       	/// <summary>
       	/// The last differing value reported by the derived class, applied when the timer fires.
       	/// </summary>
       	private uint mPendingValue;
        private bool mDisposed = false;

        /// <summary>
        /// Read every time a change starts the timer, so changes to it apply from the next pending
        /// value onwards.
        /// </summary>
        public double ResponsivenessMs { get; set; } = mDefaultResponsivenessMs;

        /// <summary>
        /// Abstract method hiding privously defined abstract method.
        /// </summary>
        /// <returns></returns>
        protected abstract uint OnTimeFilteredMonitorStart();

        /// <summary>
        /// Abstract method hiding privously defined abstract method.
        /// </summary>
        protected abstract void OnTimeFilteredMonitorStop();

        /// <summary>
        /// Initializes a new instance of the TimeFilteredStateMonitor.
        /// </summary>
        /// <param name="name">Name of the StateMonitor.</param>
        /// <param name="possibleValues">Possible state value litterals.</param>
        /// <param name="observer">IStateObserver interested in StateMonitor change events.</param>
        /// <param name="timer">AbstractTimer instance to use for time filtering.</param>
        public TimeFilteredStateMonitor(string name,
                                        string[] possibleValues,
                                        IStateObserver observer,
                                        AbstractTimer timer)
            : base(name, possibleValues, observer)
        {
            // Saves reference to the timer
            mResponsivenessTimer = timer;

            // Attach responsiveness timer expiration event
            mResponsivenessTimer.Elapsed += new EventHandler(onTimerExpiration);
        }

        /// <summary>
        /// Initializes a new instance of the TimeFilteredStateMonitor.
        /// </summary>
        /// <param name="name">Name of the StateMonitor.</param>
        /// <param name="possibleValues">Possible state value litterals.</param>
        /// <param name="observer">IStateObserver interested in StateMonitor change events.</param>
        public TimeFilteredStateMonitor(string name,
                                        string[] possibleValues,
                                        IStateObserver observer)
            : this(name, possibleValues, observer, new SystemTimer())
        {
        }

        /// <summary>
        /// Entry point for derived class for monitoring initialization. (StateMonitor implementation).
        /// </summary>
        /// <returns></returns>
        protected sealed override uint OnMonitorStart()
        {
            // Simply pass the result to the derived class
            return OnTimeFilteredMonitorStart();
        }

        /// <summary>
        /// Entry point for derived class for monitoring tearing off. (StateMonitor implementation).
        /// </summary>
        protected sealed override void OnMonitorStop()
        {
            // Stop the responsiveness timer,
            mResponsivenessTimer.Stop();

            // Pass the result to the derived class
            OnTimeFilteredMonitorStop();
        }

        /// <summary>
        /// Sets the current state value.
        /// </summary>
        /// <param name="value">Last received IState state value.</param>
        protected override void SetCurrentStateValue(uint value)
        {
            // Checked before the timer is touched, because the timer is disposed together with
            // this monitor.
            if (mDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            // Stop the timer
            mResponsivenessTimer.Stop();

            // Save only if different from the current value.
            if (value.Equals(CurrentStateValue) != true)
            {
                // Save pending value
                mPendingValue = value;

                // Initialize responsiveness time
                mResponsivenessTimer.Interval = ResponsivenessMs;

                // Start the responsiveness timer
                mResponsivenessTimer.Start();
            }
        }

        /// <summary>
        /// Notifies the timer has elapsed.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        private void onTimerExpiration(object source, EventArgs args)
        {
            // The pending value is applied once: the timer would elapse again every interval.
            mResponsivenessTimer.Stop();

            // Save state usingd the private method (which is time filtering capable)
            base.SetCurrentStateValue(mPendingValue);
        }

        /// <summary>
        /// Disposes the state monitor and its responsiveness timer, stopping the monitoring.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The flag is set before base.Dispose, whose own guard still lets it run once.
            if (mDisposed == false)
            {
                if (disposing == true)
                {
                    // Stop monitoring while the timer is still usable
                    Stop();

                    // Remove the timer expiration event to not use the object anymore
                    mResponsivenessTimer.Elapsed -= new EventHandler(onTimerExpiration);
                    // The timer is disposed here, whether it was passed to the constructor or
                    // created by it.
                    mResponsivenessTimer.Dispose();
                }
                mDisposed = true;

                // Stop monitoring calling the base class implementation
                base.Dispose(disposing);
            }
        }
    }
}

using System;

namespace ElvaLin
{
    /// <summary>
    /// This call is a abstraction of a timer. It allows the IStateMonitor implementation to use a timer without
    /// specifying any specific timer implemetation. This serves two purposes: Providing the same interface
    /// independent if IStateMonitor are native or not native, and allowing the TimeFilteredIStateMonitor to be unit
    /// tested.
    /// </summary>
    public abstract class AbstractTimer
        : IDisposable
    {
        /// <summary>
        /// Gets or sets the interval of the timer.
        /// </summary>
        public abstract Double Interval { get; set; }

        /// <summary>
        /// Tells of the time is started or not.
        /// </summary>
        public abstract Boolean Enabled { get; }

        /// <summary>
        /// An event specifying that the timer has expired.
        /// </summary>
        public abstract event EventHandler Elapsed;

        /// <summary>
        /// Starts the timer.
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// Stops the timer.
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// IDisposable.Dispose() implementation.
        /// </summary>
        public void Dispose()
        {
            // Runs the overridable cleanup first, then tells the GC no finalizer pass is needed
            // for this instance.
            Dispose(true);
            // Derived timers release their wrapped resources by overriding Dispose(Boolean); this
            // base class holds nothing to free itself.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementation of Dispose(Boolean Disposing).
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> disposing.</param>
        protected virtual void Dispose(Boolean disposing)
        {
        }
    }
}

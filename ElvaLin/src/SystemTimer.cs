using System;
using System.Timers;

namespace ElvaLin
{
    /// <summary>
    /// This class implements an abstraction of a timer wrapping the System.Timers.Timer class.
    ///
    /// This class serves two purposes: 
    /// - Providing the same interface for native and not native delegate based IStateMonitor implementations,
    /// - Abstract the delegation design to be able to unit test the abstract TimeFilteredIStateMonitor class.
    /// </summary>
    public class SystemTimer
        : AbstractTimer
    {
        private bool mDisposed = false;
        /// <summary>
        /// Created together with the wrapper and released in Dispose, so the wrapper owns it.
        /// </summary>
        private System.Timers.Timer mTimer = new System.Timers.Timer();

        /// <summary>
        /// Initializes a new instance of the Timer.
        /// </summary>
        public SystemTimer()
            : base()
        {
            // One handler is attached for the whole lifetime; subscribers are kept separately in
            // Elapsed, so they can change without touching the wrapped timer.
            mTimer.Elapsed += new ElapsedEventHandler(onElapsed);
        }
        /// <summary>
        /// Gets or sets the interval in millisecond.
        /// </summary>
        public override Double Interval
        {
            get
            {
                if (mDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                return mTimer.Interval;
            }
			set {
				if (mDisposed) {
					throw new ObjectDisposedException (GetType ().Name);
				}

				mTimer.Interval = value;
			}
		}

        /// <summary>
        /// Indicates if the timer is templed or not.
        /// </summary>
        public override Boolean Enabled
        {
            get
            {
                if (mDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                return mTimer.Enabled;
            }
        }
			
		/// <summary>
		/// Event raised when the timer has expired.
		/// </summary>
		/// <value>The elapsed.</value>
		public override event EventHandler Elapsed;

        /// <summary>
        /// Starts the timer.
        /// </summary>
        public override void Start()
        {
            if (mDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            mTimer.Start();
        }

        /// <summary>
        /// Stops the timer.
        /// </summary>
        public override void Stop()
        {
            if (mDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            mTimer.Stop();
        }

        /// <summary>
        /// Forwards the expiration of the wrapped timer to the Elapsed subscribers.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void onElapsed(Object source, EventArgs e)
        {
            // Timers.Timer raises Elapsed on a thread-pool thread, so subscribers run off the
            // caller's thread.
            // Read once, so a subscriber leaving on another thread cannot null it between check and call.
            EventHandler handler = Elapsed;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        	
        /// <summary>
        /// Implementation of Dispose(Boolean disposing).
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> disposing.</param>
        protected override void Dispose(Boolean disposing)
        {
            if (mDisposed == false)
            {
	            // When disposing, unregisters interest to the timer expiration event.
	            if (disposing == true)
	            {
	                // Dispose the timer
	                mTimer.Elapsed -= new ElapsedEventHandler(onElapsed);
	                mTimer.Dispose();
	                // After this point every member except Dispose throws ObjectDisposedException,
	                // thanks to the mDisposed checks.
	                mTimer = null;
	            }
	    
	            mDisposed = true;
            }
    		// Always called, even on repeat calls; the base implementation does nothing.
    		base.Dispose(disposing);
    	}
	}
}

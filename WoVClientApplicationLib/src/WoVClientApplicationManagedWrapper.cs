/*
 * Stops a native streaming session in stages: a flag tells the polling loop to stop, a wait lasts
 * one buffer interval, and then the native stop and close calls run. Flags set elsewhere decide
 * which native calls Dispose makes, and stopping passes the native status to OnWoVStatusRecived
 * subscribers.
 */
using System;
using System.Timers;

using WoVClientApplicationDataTypes;

namespace WoVClientApplicationLib
{
    public class WoVClientApplicationManagedWrapper : IDisposable
    {
        private unsafe void** waitHandles;
        private int _bufferTimeInterval;
        /// <summary>
        /// Volatile, so a loop on another thread sees a cleared flag at once instead of a cached
        /// value.
        /// </summary>
        private volatile bool _streamStarted;
        private volatile bool _whileLoopRunning;
        private volatile bool _streamCreated;
        private bool _singleEvent;

        public event EventHandler<NotificationRecivedEventArgs> OnWoVNotificationRecived;
        public event EventHandler<StreamBufferRecivedEventArgs> OnWoVStreamBufferRecived;
        public event EventHandler<StatusNotificationEventArgs> OnWoVStatusRecived;

        /// <summary>
        /// bufferTimeInterval is the wait, in milliseconds, between two buffer reads of a session;
        /// the first wait handle is an auto-reset event that the unregister call signals.
        /// </summary>
        public unsafe WoVClientApplicationManagedWrapper(int bufferTimeInterval)
        {
            _bufferTimeInterval = bufferTimeInterval;
            waitHandles = (void**)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(long)).ToPointer();
            *(long*)waitHandles = Module1.CreateEventW(false, false);
        }

        /// <summary>
        /// Closes the interface whenever it was created, even if no session was started.
        /// </summary>
        private void StopHandlesAndNotifications()
        {
            if (_streamStarted)
            {
                _whileLoopRunning = false;
                _streamStarted = false;
                Module1.IntelWoVClntApp__StopStreamingSession(0);
            }

            if ( _streamCreated )
            {
                // Cleared, so a second Dispose does not close the closed interface again.
                _streamCreated = false;
                Module1.IntelWoVClntApp__CloseWoVStreamingInterface();
            }
        }

        public unsafe void WoVUnregisterNotificationHandle()
        {
            _whileLoopRunning = false;
            // Waits one buffer interval plus 100 so a running loop can see the cleared flag before
            // the first wait handle is signalled.
            Module1.Sleep((uint)(_bufferTimeInterval + 100));
            Module1.SetEvent(*(long*)waitHandles);
        }

        public void WoVUnregisterStreamSession()
        {
            _whileLoopRunning = false;
        }
        public void WoVStopStreamingSession()
        {
            _whileLoopRunning = false;
            Module1.Sleep((uint)(_bufferTimeInterval + 100));
            _streamStarted = false;

            // With _singleEvent true this passes 0 and the message reads Stop(False); otherwise it
            // passes 1 and the message reads Stop(True).
            var stopStreamStatus = Module1.IntelWoVClntApp__StopStreamingSession(_singleEvent ? 0 : 1);
            // Copying the delegate first means a subscriber removed between the check and the call
            // cannot cause a null invocation.
            var handler = OnWoVStatusRecived;
            if (handler != null)
                handler(this, new StatusNotificationEventArgs((IntelWoVErrorCodes)stopStreamStatus, string.Format("IntelWovInterfaceNamespace::Stop({0})", !_singleEvent)));
        }

        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is released, so native cleanup happens only through
            // Dispose().
            if (disposing)
            {
                this.StopHandlesAndNotifications();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

/*
 * The one service instance behind both contracts: it owns one streaming-session wrapper, forwards
 * each API call to it and keeps the Terminate flag between calls. Calls run one at a time.
 */
using System;
using System.ServiceModel;
using WoVClientApplicationDataTypes;
using WoVClientApplicationLib;

namespace WoVWrapper
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WoVServiceApiWrapper : IWoVServiceApiWrapper, IWoVServiceManager, IDisposable
    {
        // Milliseconds between two buffer reads of a streaming session.
        private const int BufferTimeInterval = 10;

        private readonly WoVClientApplicationManagedWrapper wrapper = new WoVClientApplicationManagedWrapper(BufferTimeInterval);
        private volatile bool terminate;

        public WoVServiceApiWrapper()
        {
            // Mono creates the instance at the first call (one for each contract's endpoint) and,
            // unlike the framework, does not dispose it when the host closes.
            if (OperationContext.Current != null)
                OperationContext.Current.Host.Closed += OnHostClosed;
        }

        // Mono raises Closed again when the closed host is disposed.
        private void OnHostClosed(object sender, EventArgs e)
        {
            ((ServiceHostBase)sender).Closed -= OnHostClosed;
            Dispose();
        }

        public bool Terminate
        {
            get { return terminate; }
            set { terminate = value; }
        }

        public void WoVUnregisterNotificationHandle()
        {
            wrapper.WoVUnregisterNotificationHandle();
        }

        public void WoVUnregisterStreamSession()
        {
            wrapper.WoVUnregisterStreamSession();
        }

        public StatusNotificationEventArgs WoVStopStreamingSession()
        {
            StatusNotificationEventArgs status = null;
            EventHandler<StatusNotificationEventArgs> onStatus = (sender, e) => status = e;
            wrapper.OnWoVStatusRecived += onStatus;
            try
            {
                wrapper.WoVStopStreamingSession();
            }
            finally
            {
                wrapper.OnWoVStatusRecived -= onStatus;
            }
            return status;
        }

        public void Dispose()
        {
            wrapper.Dispose();
        }
    }
}

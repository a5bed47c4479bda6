using System;
using System.Net.NetworkInformation;
using ElvaLin;
using Log;

namespace IntelSystemStateMonitor
{
    /// <summary>
    /// The set "System" of the system state monitors: the network availability, as state
    /// "Network" with the values "Disconnected" and "Connected".
    /// </summary>
    public class SystemStateMonitorSet : StateMonitorSet
    {
        public SystemStateMonitorSet(ILogger logger)
            : base("System")
        {
            AddStateMonitor(new NetworkAvailabilityMonitor(this, logger));
        }

        /// <summary>
        /// Reports whether any network interface other than loopback or tunnel is up, re-read on
        /// each availability change the system raises; the time filtering drops short flaps.
        /// </summary>
        private class NetworkAvailabilityMonitor : TimeFilteredStateMonitor
        {
            private const string source = "SystemStateMonitor";
            private ILogger mLogger;

            /// <summary>
            /// Mono closes its netlink socket's descriptor when the last availability handler is
            /// removed, but leaves the socket's own handle and pending receive on that number, so
            /// they later close or read whatever the process opens under it next. A handler that
            /// stays keeps the socket open, so Stop's removal never is the last.
            /// </summary>
            static NetworkAvailabilityMonitor()
            {
                NetworkChange.NetworkAvailabilityChanged += delegate { };
            }

            public NetworkAvailabilityMonitor(IStateObserver observer, ILogger logger)
                : base("Network", new[] { "Disconnected", "Connected" }, observer)
            {
                mLogger = logger;
            }

            protected override uint OnTimeFilteredMonitorStart()
            {
                NetworkChange.NetworkAvailabilityChanged += onAvailabilityChanged;
                uint value = readValue();
                log(Level.INFO, "Network availability at start: " + value);
                return value;
            }

            protected override void OnTimeFilteredMonitorStop()
            {
                NetworkChange.NetworkAvailabilityChanged -= onAvailabilityChanged;
            }

            private void onAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
            {
                uint value = readValue();
                log(Level.DEBUG, "Network availability changed: " + value);
                try
                {
                    SetCurrentStateValue(value);
                }
                catch (Exception ex) when (ex is InvalidOperationException || ex is ObjectDisposedException)
                {
                    // The change raced with Stop or Dispose: the monitor no longer reports.
                    log(Level.WARNING, "Network availability change ignored: " + ex.Message);
                }
            }

            /// <summary>
            /// Mono's NetworkInterface.GetIsNetworkAvailable always returns true, so the interfaces
            /// are read here the way Windows reads them for it.
            /// </summary>
            private static uint readValue()
            {
                foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                        networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                        networkInterface.OperationalStatus == OperationalStatus.Up)
                    {
                        return 1;
                    }
                }
                return 0;
            }

            private void log(Level level, string entry)
            {
                if (mLogger != null)
                {
                    mLogger.Log(source, level, entry);
                }
            }
        }
    }
}

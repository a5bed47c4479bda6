/*
 * Starts the parameter service in-process through reflection and uses its event log to check two
 * things: the network criterion reaches the framework, and it follows changes until stop. It then
 * checks that stopping leaves sockets opened afterwards untouched. The constructor points the
 * event log at a per-test temporary folder and moves the current directory to the test binaries;
 * Dispose undoes both. entries() reads that log under the service's own logger lock, and waitFor
 * polls it for the latest network criterion. mLog must be set before the first entries() call,
 * since the lock needs the logger object.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using ElvaLin;
using ParameterServer;
using Xunit;
using Service = ParameterService.ParameterService;

namespace Tests.ParameterService
{
    public class ServiceTests : IDisposable
    {
        /// <summary>
        /// The service, server, config and monitor internals are private instance members, reached
        /// only through reflection with these flags.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
        /// <summary>
        /// A fresh folder for each test instance, so event-log files of one test are never read by
        /// another; Dispose deletes it recursively.
        /// </summary>
        readonly string mFolder = Path.Combine(Path.GetTempPath(), "ps-service-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor changes the current directory, so Dispose can put back
        /// the one the runner started in.
        /// </summary>
        readonly string mDirectory = Directory.GetCurrentDirectory();

        public ServiceTests()
        {
            // The event log as files; the settings' configuration file is looked up in the exe's folder, as under mono-service.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + mFolder);
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(mDirectory);
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            Directory.Delete(mFolder, true);
        }

        object mLog; // the service's event logger, which writes under its own lock: entries are read whole under it

        string[] entries()
        {
            lock (mLog)
            using (var log = new EventLog("IntelParameterService"))
                return log.Entries.Cast<EventLogEntry>().Select(e => e.Source + ": " + e.Message).ToArray();
        }

        /// <summary>
        /// Builds the exact entry text expected for a network value: 1 gives the connected form and
        /// any other value gives the disconnected one, so 0 and 2 read alike.
        /// </summary>
        static string criterion(uint value) { return "Intel.AudioParameterManager: Criterion System.Network = " + (value == 1 ? "Connected(1)" : "Disconnected(0)"); }

        /// <summary>Waits until the framework's last System.Network value is the given one.</summary>
        bool waitFor(uint value)
        {
            // Only the most recent network entry counts, so older entries with the same value do
            // not satisfy the wait; Last throws while no such entry exists yet.
            return CyteTiaTests.CyteTiaHost.WaitFor(() => entries().Last(e => e.Contains("Criterion System.Network")) == criterion(value));
        }

        [Fact]
        public void StartFeedsNetworkChangesToTheFrameworkUntilStop()
        {
            using (var service = new Service())
            {
                // Read before OnStart, so every later entries() call locks on the logger the
                // service writes through.
                mLog = typeof(Service).GetField("mSystemEventLog", Hidden).GetValue(service);
                // OnStart is protected on ServiceBase, so it is invoked by reflection, with an
                // empty argument array.
                typeof(ServiceBase).GetMethod("OnStart", Hidden).Invoke(service, new object[] { new string[0] });
                var server = typeof(Service).GetField("mServer", Hidden).GetValue(service);
                var set = ((Config)typeof(Server).GetField("mConfig", Hidden).GetValue(server)).StateMonitorSets.Single();
                var network = (StateMonitor)set.GetStates().Single();
                // The starting value; for 0 and 1, 1 - value is the other one (0 gives 1, 1 gives
                // 0).
                uint value = network.CurrentStateValue;
                Assert.Contains("Intel.ParameterService: Using config file: ParameterFrameworkConfiguration.xml", entries());
                Assert.Contains(criterion(value), entries());

                // The monitor reports the other value, then the system's availability-changed event reads the real one back.
                typeof(TimeFilteredStateMonitor).GetMethod("SetCurrentStateValue", Hidden).Invoke(network, new object[] { 1 - value });
                Assert.True(waitFor(1 - value));
                network.GetType().GetMethod("onAvailabilityChanged", Hidden).Invoke(network, new object[] { null, null });
                Assert.True(waitFor(value));

                // Port 0 lets the system choose a free loopback port, which the client reads back
                // from LocalEndpoint.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                typeof(ServiceBase).GetMethod("OnStop", Hidden).Invoke(service, null);
                Assert.False(set.IsStarted);
                Assert.Equal("Intel.ParameterService: Service stopped.", entries().Last());

                // Stop leaves nothing behind that closes or reads a socket opened after it under the same descriptor number.
                using (var client = new TcpClient())
                {
                    client.Connect((IPEndPoint)listener.LocalEndpoint);
                    using (var accepted = listener.AcceptTcpClient())
                    {
                        // The first byte, read asynchronously and awaited for up to 5 seconds,
                        // shows the connection works before the collection.
                        var read = client.GetStream().ReadAsync(new byte[1], 0, 1);
                        accepted.GetStream().WriteByte(1);
                        Assert.True(read.Wait(5000));
                        // Forcing a collection and waiting for finalizers runs anything the
                        // stopped service left to finalize; the second byte must still arrive
                        // afterwards.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        accepted.GetStream().WriteByte(2);
                        Assert.Equal(2, client.GetStream().ReadByte());
                    }
                }
                listener.Stop();
            }
        }
    }
}

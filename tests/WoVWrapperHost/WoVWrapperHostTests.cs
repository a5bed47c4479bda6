/*
 * Tests the WoVWrapperHost program end to end by launching its executable under mono as a separate
 * process, then checking its console output, its event-log files and its net.tcp service. HostRun
 * gives each test a free loopback port and a private event-log folder, passed through
 * MONO_EVENTLOG_TYPE, so that runs do not share state. The host needs two launches: the first only
 * creates the event source and exits, so most tests call WithEventSource before StartServing.
 * StartServing waits for the start line, Client then opens WCF channels to the served Uri, and
 * Dispose kills a process left running and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using WoVClientApplicationDataTypes;
using WoVWrapper;
using Xunit;

namespace Tests.WoVWrapperHost
{
    /// <summary>Runs the host's Main as its user does: mono WoVWrapperHost.exe [port], own event-log folder.</summary>
    internal sealed class HostRun : IDisposable
    {
        // CodeBase: the runner may load a shadow copy without the host's libraries beside it.
        private static readonly string Exe = new Uri(typeof(WoVClientApplication.WoVWrapperHost.WoVWrapperHost).Assembly.CodeBase).LocalPath;
        /// <summary>
        /// A unique folder per instance keeps each test's event source and log entries apart from
        /// other tests.
        /// </summary>
        public readonly string EventLogFolder = Path.Combine(Path.GetTempPath(), "wovhost-" + Guid.NewGuid().ToString("N"));
        public readonly int Port = FreePort();
        public Process Process { get; private set; }

        public string Uri { get { return "net.tcp://localhost:" + Port; } }

        /// <summary>
        /// Binding to port 0 lets the OS choose an unused loopback port, and the listener is
        /// stopped at once so that the host can bind that port later.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public Process Start(params string[] args)
        {
            // Exe is quoted so that a path with spaces stays one argument, while args are joined
            // with spaces and not quoted.
            var info = new ProcessStartInfo("mono", "\"" + Exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            // Points Mono's event log at a local file store in EventLogFolder, which the tests
            // read back as files under WoVClientAppHostLog.
            info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + EventLogFolder;
            // The process is kept so that Dispose can kill it and tests can wait on its exit.
            return Process = Process.Start(info);
        }

        /// <summary>The whole output of a run that must end within the timeout.</summary>
        public string RunToEnd(params string[] args)
        {
            var p = Start(args);
            // Reading starts before WaitForExit, so a host that writes more than the pipe buffer
            // cannot block while waiting for a reader.
            var output = p.StandardOutput.ReadToEndAsync();
            Assert.True(p.WaitForExit(30000), "host did not end");
            return output.Result;
        }

        /// <summary>A first run creates the event source, so that the next run serves.</summary>
        public HostRun WithEventSource()
        {
            Assert.Contains("need to restart", RunToEnd());
            return this;
        }

        public void StartServing()
        {
            // Only the first line is read, and the host keeps running until Dispose kills it or it
            // ends itself.
            var line = Start(Port.ToString()).StandardOutput.ReadLineAsync();
            Assert.True(line.Wait(30000), "host did not start");
            Assert.Equal("Service started at: " + Uri, line.Result);
        }

        public T Client<T>()
        {
            return ChannelFactory<T>.CreateChannel(new NetTcpBinding(SecurityMode.None), new EndpointAddress(Uri));
        }

        public void Dispose()
        {
            // Killing a process that has already exited throws, hence the check.
            if (Process != null && !Process.HasExited)
                Process.Kill();
            if (Directory.Exists(EventLogFolder))
                Directory.Delete(EventLogFolder, true);
        }
    }

    public class WoVWrapperHostStartTests
    {
        [Fact]
        public void FirstRunCreatesTheEventSourceAndTheNextRunServesOnThePort()
        {
            using (var host = new HostRun())
            {
                // Even when given a port, the first run prints only this line and does not serve.
                Assert.Equal("Created IntelWoVClientAppHost EventSource, need to restart the application...", host.RunToEnd(host.Port.ToString()).Trim());
                Assert.True(Directory.Exists(Path.Combine(host.EventLogFolder, "WoVClientAppHostLog", "IntelWoVClientAppHost")));
                host.StartServing();
            }
        }

        [Fact]
        public void WithoutAPortItAsksForOneAndEnds()
        {
            using (var host = new HostRun().WithEventSource())
                Assert.Equal("Please specify service port number", host.RunToEnd().Trim());
        }

        [Fact]
        public void APortInUseIsLoggedAsAWarningAndTheProgramEnds()
        {
            using (var host = new HostRun().WithEventSource())
            {
                // Holding the port on loopback before the host starts makes the host's endpoint
                // open fail.
                var occupant = new TcpListener(IPAddress.Loopback, host.Port);
                occupant.Start();
                try
                {
                    Assert.DoesNotContain("Service started", host.RunToEnd(host.Port.ToString()));
                }
                finally
                {
                    occupant.Stop();
                }
                // Single requires the failed run to have written exactly one log file.
                var entry = Directory.GetFiles(Path.Combine(host.EventLogFolder, "WoVClientAppHostLog"), "*.log").Select(File.ReadAllText).Single();
                Assert.Contains("EntryType: 2", entry); // Warning
                Assert.Contains("Error opening endpoint on address " + host.Uri + ", AddressAlreadyInUseException was thrown.", entry);
            }
        }
    }

    public class WoVWrapperHostServeTests
    {
        [Fact]
        public void AClientCallsEachOperationAndGetsTheStopStatus()
        {
            using (var host = new HostRun().WithEventSource())
            {
                host.StartServing();
                var api = host.Client<IWoVServiceApiWrapper>();
                api.WoVUnregisterNotificationHandle();
                api.WoVUnregisterStreamSession();
                // Stopping a session that was never started returns a status instead of throwing.
                var status = api.WoVStopStreamingSession();
                Assert.Equal(IntelWoVErrorCodes.WOV_ERROR_STREAM_SESSION_NOT_STARTED, status.Status);
                Assert.Equal("IntelWovInterfaceNamespace::Stop(True)", status.Message);
                // Only this machine reaches it: the port is listened on at the loopback address alone.
                var listeners = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Where(e => e.Port == host.Port);
                Assert.NotEmpty(listeners);
                Assert.All(listeners, e => Assert.True(IPAddress.IsLoopback(e.Address), e.ToString()));
            }
        }
    }

    public class WoVWrapperHostTerminateTests
    {
        [Fact]
        public void SettingTerminateClosesTheHostAndEndsTheProgram()
        {
            using (var host = new HostRun().WithEventSource())
            {
                host.StartServing();
                host.Client<IWoVServiceManager>().Terminate = true;
                // The host polls Terminate each second from ten seconds after it opens.
                Assert.True(host.Process.WaitForExit(20000), "host did not end");
                // Exit code 0 shows that the host closed normally rather than being killed.
                Assert.Equal(0, host.Process.ExitCode);
            }
        }
    }
}

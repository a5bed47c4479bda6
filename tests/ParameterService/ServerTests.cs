/*
 * Starts a Server with a config file written to a temporary folder, one AudioSet holding a test
 * monitor, and a ListLogger that keeps each log line as "source LEVEL: entry", so tests check the
 * log text and whether the set is still started. start() builds the Config, filling in a default
 * for each argument it is not given. The tests cover the dispose order, the NeedConfigure registry
 * flag, start failures that must leave the set stopped, and an update that reaches the server
 * while its backend is stopping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElvaLin;
using Microsoft.Win32;
using ParameterServer;
using Xunit;
using TestMonitor = Tests.ElvaLin.Monitor;

namespace Tests.ParameterService
{
    class ListLogger : Log.ILogger
    {
        readonly List<string> mEntries = new List<string>();
        /// <summary>
        /// Add and copy both lock mEntries, so Entries gives a consistent snapshot even while
        /// another thread logs.
        /// </summary>
        public void Log(string source, Log.Level level, string entry) { lock (mEntries) mEntries.Add(source + " " + level + ": " + entry); }
        public string[] Entries { get { lock (mEntries) return mEntries.ToArray(); } }
        /// <summary>
        /// True when any entry contains the text anywhere.
        /// </summary>
        public bool Has(string text) { return Entries.Any(e => e.Contains(text)); }
    }

    /// <summary>Set "Audio" with the monitor "Jack"; can report a change while it is being stopped.</summary>
    class AudioSet : StateMonitorSet
    {
        public TestMonitor Jack;
        public bool NotifyOnStop;
        /// <summary>
        /// Kept by Start so Stop can call the observer directly.
        /// </summary>
        IStateMonitorSetObserver mObserver;
        public AudioSet() : base("Audio")
        {
            // Jack's observer is the set itself, and it starts at 1.
            Jack = new TestMonitor("Jack", this) { Initial = 1 };
            AddStateMonitor(Jack);
        }
        public override void Start(IStateMonitorSetObserver observer) { mObserver = observer; base.Start(observer); }
        public override void Stop()
        {
            // Reports Jack as changed just before stopping, only when started, so the server
            // receives an update while it is shutting down.
            if (NotifyOnStop && IsStarted) mObserver.OnStateChanged(this, Jack);
            base.Stop();
        }
    }

    public class ServerTests : IDisposable
    {
        readonly string mFolder = Path.Combine(Path.GetTempPath(), "ps-tests-" + Guid.NewGuid().ToString("N"));
        readonly ListLogger mLogger = new ListLogger();
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets a fresh, stopped set and
        /// an empty log.
        /// </summary>
        readonly AudioSet mSet = new AudioSet();

        public ServerTests() { Directory.CreateDirectory(mFolder); }
        public void Dispose() { Directory.Delete(mFolder, true); }

        string configFile(string content = "<ParameterFrameworkConfiguration TuningAllowed=\"false\"/>")
        {
            var file = Path.Combine(mFolder, "ParameterFrameworkConfiguration.xml");
            File.WriteAllText(file, content);
            return file;
        }

        /// <summary>
        /// A null file means the default config with TuningAllowed false; registryPath stays null
        /// when not given.
        /// </summary>
        Server start(string file = null, string registryPath = null, Config.LogType logType = Config.LogType.ServerAndPfw, Log.ILogger logger = null)
        {
            return new Server(new Config(file ?? configFile(), new[] { mSet }, registryPath, logger ?? mLogger, logType));
        }

        [Fact]
        public void StopDisposesManagerThenStopsSets()
        {
            var server = start();
            server.Dispose();
            Assert.False(mSet.IsStarted);
            Assert.False(mSet.Jack.Started);
            // Reverse, Take(4), Reverse yields the last four entries in their original order.
            var tail = mLogger.Entries.Reverse().Take(4).Reverse().ToArray();
            Assert.Equal(new[]
            {
                "ParameterServerBackEnd INFO: Disposing backend...",
                "AudioParameterManager INFO: Parameter manager stopped",
                "ParameterServerBackEnd INFO: Backend disposed.",
                "ParameterServer INFO: Disposed."
            }, tail);
            // After Dispose a late state change is expected to throw ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => server.OnStateChanged(mSet, mSet.Jack));
        }

        [Theory]
        [InlineData(null, "Missing value 'NeedConfigure'")]
        [InlineData("maybe", "Invalid value for NeedConfigure")]
        [InlineData("false", "has not been invoked")]
        [InlineData("true", "will be invoked")]
        public void ConfiguratorRunsOnceWhenFlagIsTrue(string flag, string expected)
        {
            // A unique key per run under HKEY_LOCAL_MACHINE, deleted in finally; for the null row
            // no NeedConfigure value is written.
            var path = @"SOFTWARE\WoVTests\ParameterServer-" + Guid.NewGuid().ToString("N");
            using (var key = Registry.LocalMachine.CreateSubKey(path))
                if (flag != null) key.SetValue("NeedConfigure", flag);
            try
            {
                using (start(registryPath: path)) { }
                Assert.True(mLogger.Has(expected));
                Assert.Equal(flag == "true", mLogger.Has("PfwXmlWrapper INFO: Configured"));
                using (var key = Registry.LocalMachine.OpenSubKey(path))
                    Assert.Equal(flag == "true" ? "False" : flag, key.GetValue("NeedConfigure")?.ToString());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(path);
            }
        }

        [Fact]
        public void MissingRegistryKeyOnlyWarns()
        {
            // The key is never created, so the server only logs a warning and still starts.
            using (start(registryPath: @"SOFTWARE\WoVTests\Missing-" + Guid.NewGuid().ToString("N")))
                Assert.True(mLogger.Has("PfwXmlHelper WARNING: Registry key"));
        }

        [Fact]
        public void TuningAllowedWithoutPluginGivesRetailMessageAndStopsSets()
        {
            // Tuning on without a plugin fails with the retail message wrapping a PfwException,
            // and the set must be stopped again.
            var e = Assert.Throws<ServerException>(() => start(configFile("<ParameterFrameworkConfiguration TuningAllowed=\"true\"/>")));
            Assert.StartsWith("Retail version does not support tuning.", e.Message);
            Assert.IsType<ParameterFrameworkFacade.PfwException>(e.InnerException);
            Assert.False(mSet.IsStarted);

            // A config file that does not exist gives only the generic start failure.
            e = Assert.Throws<ServerException>(() => start(Path.Combine(mFolder, "none.xml")));
            Assert.Equal("Cannot start parameter server", e.Message);
            Assert.False(mSet.IsStarted);
        }

        [Fact]
        public void NullLoggerWithLoggingOnFailsTheStart()
        {
            // Logging on with a null logger fails the start; the two-argument Config below then
            // starts fine with its defaults.
            var e = Assert.Throws<ServerException>(() => new Server(new Config(configFile(), new[] { mSet }, null, null, Config.LogType.ServerOnly)));
            Assert.Equal("Logging is activated and supplied logger is null", e.Message);
            Assert.False(mSet.IsStarted);
            using (new Server(new Config(configFile(), new[] { mSet }))) { Assert.True(mSet.IsStarted); }
        }

        [Fact]
        public void UpdateQueuedAfterBackendStopOnlyWarns()
        {
            mSet.NotifyOnStop = true;
            // The queued update runs once the stop command returns, unless Dispose cancels the
            // processor first (about half the rounds); 40 rounds make it run at least once.
            for (int i = 0; i < 40 && !mLogger.Has("backend is stopped"); i++)
                start().Dispose();
            // The warning comes from the update AudioSet.Stop queues, once it runs after the
            // backend has stopped.
            Assert.True(mLogger.Has("ParameterServer WARNING: Can not set state value: the backend is stopped."));
        }
    }
}

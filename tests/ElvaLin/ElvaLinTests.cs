/*
 * Tests the state monitor classes through small subclasses: Monitor has three states (A, B, C, so
 * valid values 0 to 2), Set groups monitors, and Filtered pairs a two-state monitor with
 * ManualTimer so timing is driven by the test. Observer turns each notification into a string such
 * as "M=2" or "T.N=1", so a test can compare the exact sequence and count of notifications. The
 * tests check that only real changes are reported while started, that bad values and repeated
 * starts throw, that a set forwards and rolls back, and that a filtered value waits for the timer.
 */
using System;
using System.Collections.Generic;
using ElvaLin;
using Xunit;

namespace Tests.ElvaLin
{
    /// <summary>
    /// Records notifications in arrival order; the two-argument form prefixes the set name, so a
    /// change forwarded by a set can be told from a direct one.
    /// </summary>
    class Observer : IStateObserver, IStateMonitorSetObserver
    {
        public List<string> Seen = new List<string>();
        public void OnStateChanged(IState state) { Seen.Add(state.Name + "=" + state.CurrentStateValue); }
        public void OnStateChanged(StateMonitorSet set, IState state) { Seen.Add(set.Name + "." + state.Name + "=" + state.CurrentStateValue); }
    }

    /// <summary>
    /// OnMonitorStart returns Initial, which becomes the current value; setting StartError makes
    /// Start throw instead, and every start or stop is appended to Calls.
    /// </summary>
    class Monitor : StateMonitor
    {
        public uint Initial;
        public Exception StartError;
        public List<string> Calls;
        /// <summary>
        /// Passing one Calls list to several monitors gives a single log of start and stop order
        /// across a set; without it each monitor gets its own list.
        /// </summary>
        public Monitor(string name, IStateObserver observer, List<string> calls = null)
            : base(name, new[] { "A", "B", "C" }, observer) { Calls = calls ?? new List<string>(); }
        protected override uint OnMonitorStart() { Calls.Add("start " + Name); if (StartError != null) throw StartError; return Initial; }
        protected override void OnMonitorStop() { Calls.Add("stop " + Name); }
        public void Report(uint value) { SetCurrentStateValue(value); }
    }

    class Set : StateMonitorSet
    {
        /// <summary>
        /// Monitors are added in argument order, which the failed-start test relies on when it
        /// expects One to start before Two and Three never to start.
        /// </summary>
        public Set(string name, params StateMonitor[] monitors) : base(name)
        {
            foreach (var m in monitors) AddStateMonitor(m);
        }
        public void Add(StateMonitor monitor) { AddStateMonitor(monitor); }
    }

    /// <summary>Timer that elapses only when the test says so.</summary>
    class ManualTimer : AbstractTimer
    {
        bool mEnabled;
        public override double Interval { get; set; }
        public override bool Enabled { get { return mEnabled; } }
        public override event EventHandler Elapsed;
        public override void Start() { mEnabled = true; }
        public override void Stop() { mEnabled = false; }
        /// <summary>
        /// Raises Elapsed only between Start and Stop, so firing a timer the monitor has stopped
        /// does nothing, as the dropped-change test needs.
        /// </summary>
        public void Fire() { if (mEnabled) Elapsed(this, EventArgs.Empty); }
    }

    class Filtered : TimeFilteredStateMonitor
    {
        public Filtered(IStateObserver observer, AbstractTimer timer) : base("F", new[] { "Off", "On" }, observer, timer) { }
        protected override uint OnTimeFilteredMonitorStart() { return 0; }
        protected override void OnTimeFilteredMonitorStop() { }
        public void Report(uint value) { SetCurrentStateValue(value); }
    }

    public class StateMonitorTests
    {
        [Fact]
        public void NotifiesOnlyChangedValuesWhileStarted()
        {
            var observer = new Observer();
            var monitor = new Monitor("M", observer) { Initial = 1 };
            // Reported before Start: the test expects it to be ignored, since the value after
            // Start is Initial (1) and no "M=2" comes from here.
            monitor.Report(2);
            monitor.Start();
            Assert.Equal(1u, monitor.CurrentStateValue);
            // 1 equals the current value, so nothing is sent; the first 2 gives "M=2" and the
            // repeated 2 is dropped as unchanged.
            monitor.Report(1);
            monitor.Report(2);
            monitor.Report(2);
            monitor.Stop();
            // After Stop a report is not delivered and reading the value throws.
            monitor.Report(0);
            Assert.Equal(new[] { "M=2" }, observer.Seen);
            Assert.Throws<InvalidOperationException>(() => monitor.CurrentStateValue);
        }

        [Fact]
        public void RejectsOutOfRangeValueAndSecondStart()
        {
            var observer = new Observer();
            var bad = new Monitor("Bad", observer) { Initial = 3 };
            // Initial 3 is past the last index 2, so Start throws and leaves the monitor stopped,
            // which is why a second Start with 2 succeeds.
            Assert.Throws<ArgumentOutOfRangeException>(() => bad.Start());
            Assert.False(bad.Started);
            bad.Initial = 2;
            bad.Start();
            Assert.Equal(2u, bad.CurrentStateValue);

            var monitor = new Monitor("M", observer);
            monitor.Start();
            Assert.Throws<InvalidOperationException>(() => monitor.Start());
            // Out-of-range reports throw without changing the value, and start values are never
            // sent to the observer, so Seen stays empty.
            Assert.Throws<ArgumentOutOfRangeException>(() => monitor.Report(3));
            Assert.Equal(0u, monitor.CurrentStateValue);
            Assert.Empty(observer.Seen);
        }
    }

    public class StateMonitorSetTests
    {
        [Fact]
        public void ForwardsChangesWithTheSetWhileStarted()
        {
            var observer = new Observer();
            var set = new Set("T");
            // The monitor's observer is the set, so a change goes monitor to set to the outer
            // observer and arrives as "T.N=1".
            var inner = new Monitor("N", set);
            set.Add(inner);
            set.Start(observer);
            Assert.Throws<InvalidOperationException>(() => set.Start(observer));
            inner.Report(1);
            set.Stop();
            // Stopping the set stops the inner monitor too, so this report is never seen.
            inner.Report(2);
            Assert.Equal(new[] { "T.N=1" }, observer.Seen);
            Assert.False(inner.Started);
        }

        [Fact]
        public void RejectsDuplicateMonitorName()
        {
            var observer = new Observer();
            // The second monitor named "M" makes the constructor's second AddStateMonitor call
            // throw.
            Assert.Throws<ArgumentException>(() => new Set("S", new Monitor("M", observer), new Monitor("M", observer)));
        }

        [Fact]
        public void FailedStartStopsTheMonitorsStartedBefore()
        {
            var calls = new List<string>();
            var observer = new Observer();
            var first = new Monitor("One", observer, calls);
            var second = new Monitor("Two", observer, calls) { StartError = new InvalidOperationException("no") };
            var third = new Monitor("Three", observer, calls);
            var set = new Set("S", first, second, third);
            // Two throws on start after One has started; the set is expected to stop One again and
            // never reach Three.
            Assert.Throws<InvalidOperationException>(() => set.Start(observer));
            Assert.False(set.IsStarted);
            Assert.False(first.Started);
            Assert.False(third.Started);
            Assert.Contains("stop One", calls);
            Assert.DoesNotContain("start Three", calls);

            // The set can be started again once the cause is gone.
            second.StartError = null;
            // Once the error is cleared the same set starts fully, and Dispose stops its monitors.
            set.Start(observer);
            Assert.True(first.Started && second.Started && third.Started);
            set.Dispose();
            Assert.False(first.Started);
        }
    }

    public class TimeFilteredStateMonitorTests
    {
        [Fact]
        public void ReportsNewValueOnlyWhenTimerElapses()
        {
            var observer = new Observer();
            var timer = new ManualTimer();
            // ResponsivenessMs is expected to become the timer interval, 50.
            var monitor = new Filtered(observer, timer) { ResponsivenessMs = 50 };
            monitor.Start();
            // A change only starts the timer; the value stays 0 and nothing is sent until Fire.
            monitor.Report(1);
            Assert.True(timer.Enabled);
            Assert.Equal(50, timer.Interval);
            Assert.Equal(0u, monitor.CurrentStateValue);
            Assert.Empty(observer.Seen);
            // Firing commits 1, notifies "F=1" and stops the timer.
            timer.Fire();
            Assert.Equal(1u, monitor.CurrentStateValue);
            Assert.Equal(new[] { "F=1" }, observer.Seen);
            Assert.False(timer.Enabled);
            monitor.Dispose();
        }

        [Fact]
        public void DropsChangeBackToCurrentValue()
        {
            var observer = new Observer();
            var timer = new ManualTimer();
            var monitor = new Filtered(observer, timer);
            monitor.Start();
            monitor.Report(1);
            // Going back to the current value 0 before the timer fires cancels the pending change,
            // so the timer is stopped and Fire does nothing.
            monitor.Report(0);
            Assert.False(timer.Enabled);
            timer.Fire();
            Assert.Empty(observer.Seen);
            Assert.Equal(0u, monitor.CurrentStateValue);
            monitor.Dispose();
        }
    }
}

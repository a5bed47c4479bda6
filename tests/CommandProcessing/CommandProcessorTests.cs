/*
 * Checks how CommandProcessor runs commands. Queued asynchronous commands must run in the order
 * they were submitted, on one worker thread that is not the caller's. A synchronous command blocks
 * until it is done and rethrows its exception on the caller. The worker keeps serving after a
 * command throws, in either mode. Calls after Dispose throw ObjectDisposedException. Waits end on
 * a final command that sets an event, with a five-second limit, so a stalled worker fails the test
 * instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CommandProcessing;
using Xunit;

namespace Tests.CommandProcessing
{
    public class CommandProcessorTests
    {
        [Fact]
        public void AsyncCommandsRunInOrderOnTheProcessorThread()
        {
            // Both collections are touched only by the worker and are read after done.Wait, so
            // they need no lock.
            var order = new List<int>();
            var threads = new HashSet<int>();
            var done = new ManualResetEventSlim();
            using (var processor = new CommandProcessor())
            {
                for (int i = 0; i < 20; i++)
                {
                    // A for loop shares one i across iterations, so capturing i directly could
                    // record later values; the copy gives each command its own number.
                    int n = i;
                    processor.ProcessAsync(() => { order.Add(n); threads.Add(Thread.CurrentThread.ManagedThreadId); });
                }
                // This is queued last, so once it fires all twenty earlier commands have run.
                processor.ProcessAsync(done.Set);
                Assert.True(done.Wait(5000));
            }
            Assert.Equal(20, order.Count);
            for (int i = 0; i < 20; i++)
                Assert.Equal(i, order[i]);
            // Exactly one thread id, and not the test's own: every command ran on the same worker.
            Assert.Single(threads);
            Assert.DoesNotContain(Thread.CurrentThread.ManagedThreadId, threads);
        }

        [Fact]
        public void ProcessSyncReturnsAfterItsCommandAndRethrowsOnTheCaller()
        {
            using (var processor = new CommandProcessor())
            {
                bool ran = false;
                // The queued 100 ms sleep makes ProcessSync wait behind a pending command, so ran
                // being true shows it waited for its own command.
                processor.ProcessAsync(() => Thread.Sleep(100));
                processor.ProcessSync(() => { Thread.Sleep(50); ran = true; });
                Assert.True(ran);

                int caller = Thread.CurrentThread.ManagedThreadId;
                int worker = 0;
                var e = Assert.Throws<InvalidOperationException>(() => processor.ProcessSync(() =>
                {
                    worker = Thread.CurrentThread.ManagedThreadId;
                    throw new InvalidOperationException("boom");
                }));
                Assert.Equal("boom", e.Message);
                Assert.NotEqual(caller, worker);

                // The worker survived the synchronous failure.
                ran = false;
                processor.ProcessSync(() => ran = true);
                Assert.True(ran);

                // and an asynchronous one.
                var done = new ManualResetEventSlim();
                // An asynchronous exception has no caller to reach; the next command still setting
                // the event shows that the worker survived it.
                processor.ProcessAsync(() => { throw new InvalidOperationException("async boom"); });
                processor.ProcessAsync(done.Set);
                Assert.True(done.Wait(5000));
            }
        }

        [Fact]
        public void UseAfterDisposeThrowsObjectDisposed()
        {
            var processor = new CommandProcessor();
            processor.Dispose();
            // A second Dispose must not throw.
            processor.Dispose();
            Assert.Throws<ObjectDisposedException>(() => processor.ProcessAsync(() => { }));
            Assert.Throws<ObjectDisposedException>(() => processor.ProcessSync(() => { }));
        }
    }
}

namespace CommandProcessing
{
	using System;
	using System.Collections.Concurrent;
	using System.Threading;

	/// <summary>
	/// Asynchronously executes commands.
	/// <para>
	/// This class allows commands to be queued and then processed asynchronously in order.
	/// Commands must be defined as instances of the Command delegate. The ProcessAsync
	/// method is used to add commands to the queue for execution. It is thread-safe. After use
	/// the Dispose() method must be called to release resources.
	/// </para>
	/// </summary>
	public class CommandProcessor : IDisposable
	{
		/// <summary>
		/// Delegate for commands that can be executed by the command processor. Passed to the
		/// ProcessAsync and ProcessSync methods.
		/// </summary>
		public delegate void Command();

		private bool mDisposed = false;

		private Thread mThread;
		private CancellationTokenSource mCanceller = new CancellationTokenSource();
		private BlockingCollection<CommandContainer> mCommandQueue = new BlockingCollection<CommandContainer>();

		public CommandProcessor()
		{
			mThread = new Thread(run);
			mThread.Start();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private class CommandContainer
		{
			private Exception mThrownException;
			private Command mCommand;
			private bool mIsSynchronous;

			internal CommandContainer(Command command, bool synchronous)
			{
				mCommand = command;
				mIsSynchronous = synchronous;
			}

			internal void Execute()
			{
				mCommand.Invoke();
			}

			internal void setThrownException(Exception e)
			{
				mThrownException = e;
			}

			internal Exception getThrownException()
			{
				return mThrownException;
			}

			internal bool isSynchronous()
			{
				return mIsSynchronous;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// Repeated Dispose calls are no-ops.
			if (mDisposed)
				return;
			if (disposing)
			{
				// Stop the thread.
				mCanceller.Cancel();
				// Join waits for any command already running to finish before the queue and token
				// source are disposed under it.
				mThread.Join();

				// Release resources (Managed objects with a Dispose() method should have it called here).
				mThread = null;
				mCanceller.Dispose();
				mCanceller = null;
				mCommandQueue.Dispose();
				mCommandQueue = null;
			}

			mDisposed = true;
		}

		/// <summary>
		/// Submits a command to be processed asynchronously.
		/// </summary>
		/// <param name="command"> Command to be processed. </param>
		public void ProcessAsync(Command command)
		{
			if (mDisposed)
				throw new ObjectDisposedException(GetType().Name);
			mCommandQueue.Add(new CommandContainer(command, false));
		}

		/// <summary>
		/// Submits a command to be processed, waiting for the command to be processed. This allows
		/// commands to be treated as transitional operations.
		/// <para>
		/// This method will block until the command completes. If the command throws an exception
		/// it will be propagated to the caller.
		/// </para>
		/// </summary>
		/// <param name="command"> Command to be processed. </param>
		public void ProcessSync(Command command)
		{
			if (mDisposed)
				throw new ObjectDisposedException(GetType().Name);
			CommandContainer c = new CommandContainer(command, true);
			// Holding the lock on the container before queueing means the worker cannot lock it
			// and pulse until Monitor.Wait below releases the lock, so the pulse is never sent
			// before this thread waits.
			lock(c)
			{
				// Add to queue.
				mCommandQueue.Add(c);
				// Wait for processing to complete.
				Monitor.Wait(c);
			}
			// The exception is rethrown on the calling thread; its original stack trace is
			// replaced by this throw site.
			if (c.getThrownException() != null)
				throw c.getThrownException();
		}

		private void run()
		{
			while (!mCanceller.IsCancellationRequested)
			{
				try
				{
					// Take wakes with OperationCanceledException once Dispose cancels the token,
					// so an idle worker can exit without a sentinel item.
					CommandContainer c = mCommandQueue.Take(mCanceller.Token);
					process(c);
				}
				catch (OperationCanceledException)
				{
						// ignore.
				}
			}
		}

		private void process(CommandContainer container)
		{
			// Lock on container so not signalled if another thread waiting on the container.
			lock(container)
			{
				try
				{
					container.Execute();
				}
				catch (Exception e)
				{
					if (container.isSynchronous())
					{
						// The exception is passed back to the caller for sync operations.
						container.setThrownException(e);
					}
					else
					{
						// An async command has no caller to take its exception: it is dropped, so the
						// thread lives on and the later commands still run.
					}
				}
				// Allow other threads to continue.
				if (container.isSynchronous())
					Monitor.Pulse(container);
			}
		}
	}

}

/*
 * Wraps a native listener pointer; Dispose(true) and Dispose(false) both call ReleaseListener, so
 * cleanup is the same either way.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
public partial class IntelWovListenerWrapper : IDisposable
{
	private unsafe IIntelWovListener* m_listener;
	private void Destroy()
	{
		ReleaseListener();
	}
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseListener();
		}
		else
		{
			ReleaseListener();
		}
	}
	public void Dispose()
	{
		Dispose(true);
		// The finalizer is skipped after this explicit release.
		GC.SuppressFinalize(this);
	}
}

/*
 * Wraps a native control pointer; public Dispose calls Dispose(true), and both values of disposing
 * release the control in the same way.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace ExplicitDemoLib
{
	public partial class IntelWovControlWrapper : IDisposable
	{
		private unsafe IIntelWovControl* m_control;
		private void Destroy()
		{
			ReleaseControl();
		}
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseControl();
			}
			else
			{
				ReleaseControl();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			// Stops the finalizer from running once the control has been released explicitly.
			GC.SuppressFinalize(this);
		}
	}
}

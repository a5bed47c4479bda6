/*
 * Wraps setup-application work in a disposable class: the constructor runs Initialize once, and
 * the public Dispose routes through the overridable Dispose(bool) before suppressing finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace WoVSetupApplicationLib
{
    /// <summary>
    /// Subclasses extend cleanup by overriding Dispose(bool); the public Dispose always passes
    /// true.
    /// </summary>
    public class WoVSetupApplicationManagedWrapper : System.IDisposable
    {
        public WoVSetupApplicationManagedWrapper()
        {
            // Initialize is private and called only here, so each instance initializes exactly
            // once.
            Initialize();
        }

        private void Initialize()
        {
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            // Call the private Dispose(bool) helper and indicate 
            // that we want to clean up managed and unmanaged resources.
            Dispose(true);
            // Take yourself off the Finalization queue
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }
}

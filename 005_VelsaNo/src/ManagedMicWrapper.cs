/*
 * Implements the dispose pattern for a microphone wrapper: explicit disposal goes through Destroy,
 * the other path goes straight to FinalizeNative, so both end in the same release routine.
 */
using ManagedRecogLib;
using ModelsControllerLib;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Configuration.Install;

public class ManagedMicWrapper : IDisposable
{
    public ManagedMicWrapper()
    {
    }

    private void Destroy()
    {
        FinalizeNative();
    }

    private void FinalizeNative()
    {
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Both branches end in FinalizeNative, so release behaves the same whether or not disposal
        // was explicit.
        if (disposing == true)
        {
            Destroy();//This calls the destructor
        }
        else
        {
            FinalizeNative();//This calls the finalizer
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // After Dispose(true) has released the object, this tells the runtime to skip finalizing
        // it.
        GC.SuppressFinalize(this);
    }
}

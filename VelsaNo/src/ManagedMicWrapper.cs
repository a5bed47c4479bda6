/*
 * Implements the dispose pattern for a microphone wrapper: explicit disposal goes through Destroy,
 * the other path goes straight to FinalizeNative, so both end in the same release routine.
 */
using RecognizerLibWrapper;
using IntelModelsControllerLib;
using System;
using System.Collections.Generic;
using MicrophoneEndpoints;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Configuration.Install;

public class ManagedMicWrapper : IDisposable
{
    private Microphones m_microphones;
    private bool m_listUnsupported;

    public ManagedMicWrapper()
    {
        m_microphones = new Microphones();
    }

    public string GetUsedMicrophoneName()
    {
        return m_microphones.GetUsedName();
    }

    /// <summary>Fills namesList with the microphones (those without wake-on-voice support too when
    /// listUnsupported) and returns the used one's index, or -1 when no microphone supports it.</summary>
    public int GetMicrophonesNamesList(bool listUnsupported, ref List<string> namesList)
    {
        m_listUnsupported = listUnsupported;
        namesList.Clear();
        namesList.AddRange(Microphones.GetNames(listUnsupported));
        if (Microphones.GetNames(false).Length == 0)
            return -1;
        return m_microphones.GetUsedIndex(listUnsupported);
    }

    public bool HasUsedMicrophoneChanged()
    {
        return m_microphones.HasUsedChanged();
    }

    /// <summary>Uses the microphone at this index of the last GetMicrophonesNamesList.</summary>
    public void SetUsedMicByIndex(uint index)
    {
        m_microphones.SetUsed(index, m_listUnsupported);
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

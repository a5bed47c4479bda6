/*
 * The native calls of the client wrapper: the wake-on-voice client library and the Win32 event
 * and wait calls, served here by their stand-ins (stubs/WoVClientNative).
 */
using WoVClientNative;

namespace WoVClientApplicationLib
{
    internal static class Module1
    {
        internal static uint IntelWoVClntApp__StopStreamingSession(int rearm)
        {
            return IntelWoVClntApp.StopStreamingSession(rearm);
        }

        internal static void IntelWoVClntApp__CloseWoVStreamingInterface()
        {
            IntelWoVClntApp.CloseWoVStreamingInterface();
        }

        internal static long CreateEventW(bool manualReset, bool initialState)
        {
            return Kernel32.CreateEventW(manualReset, initialState);
        }

        internal static int SetEvent(long handle)
        {
            return Kernel32.SetEvent(handle);
        }

        internal static void Sleep(uint milliseconds)
        {
            Kernel32.Sleep(milliseconds);
        }
    }
}

// Stand-in for the Win32 kernel32 calls of the client wrapper (CreateEventW, SetEvent, Sleep), which
// Mono lacks: event handles are numbers naming managed events, Sleep waits on the calling thread.
using System.Collections.Generic;
using System.Threading;

namespace WoVClientNative
{
    public static class Kernel32
    {
        private static readonly Dictionary<long, EventWaitHandle> events = new Dictionary<long, EventWaitHandle>();
        private static long lastHandle = 0x100;

        public static long CreateEventW(bool manualReset, bool initialState)
        {
            lock (events)
            {
                lastHandle += 4;
                events.Add(lastHandle, new EventWaitHandle(initialState, manualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset));
                return lastHandle;
            }
        }

        /// <summary>Returns nonzero on success, 0 for a handle that names no event.</summary>
        public static int SetEvent(long handle)
        {
            EventWaitHandle e;
            lock (events)
            {
                if (!events.TryGetValue(handle, out e))
                    return 0;
            }
            return e.Set() ? 1 : 0;
        }

        public static void Sleep(uint milliseconds)
        {
            Thread.Sleep(milliseconds == uint.MaxValue ? Timeout.Infinite : (int)milliseconds);
        }
    }
}

// Stand-in for the native wake-on-voice client library (its IntelWoVClntApp__StopStreamingSession and
// IntelWoVClntApp__CloseWoVStreamingInterface exports), which this machine lacks. It keeps the state of
// the one streaming interface and session of this process and answers with the library's status codes.
namespace WoVClientNative
{
    public static class IntelWoVClntApp
    {
        private const uint WOV_SUCCESS = 0;
        private const uint WOV_ERROR_STREAM_SESSION_NOT_STARTED = 15;

        private static readonly object sync = new object();
        private static bool interfaceOpen;
        private static bool sessionStarted;

        /// <summary>rearm (nonzero) would re-arm wake-up detection once the session has stopped.</summary>
        public static uint StopStreamingSession(int rearm)
        {
            lock (sync)
            {
                if (!interfaceOpen || !sessionStarted)
                    return WOV_ERROR_STREAM_SESSION_NOT_STARTED;
                sessionStarted = false;
                return WOV_SUCCESS;
            }
        }

        public static void CloseWoVStreamingInterface()
        {
            lock (sync)
            {
                sessionStarted = false;
                interfaceOpen = false;
            }
        }
    }
}

namespace CyteTia
{
    /// <summary>
    /// The numeric values are part of the interface seen by clients, so they must not be
    /// renumbered.
    /// </summary>
    public class CalrinoWovTypes
    {
        // error definition
        public enum eWovErrorCodes : uint
        {
            WOV_SUCCESS                             = 0, // Success
            WOV_ERROR_ALREADY_REGISTERED            = 1, // "Another client is already registered";
            WOV_ERROR_ANOTHER_CLIENT                = 2, // an other client is connected;
            WOV_ERROR_BUFFER_NOT_READY              = 3, // buffer not ready;
            WOV_ERROR_CONNETION_LOST                = 4, // "RPC connection has been lost";
            WOV_ERROR_EVENT_OBJECT_WAIT_FAILED      = 5, // WaitForSingleObject has failed;
            WOV_ERROR_INSUFFICIENT_ACCESS_RIGHTS    = 6, // Missing file/registry access rights;
            WOV_ERROR_INVALID_VALUE                 = 7, // invalid input to dll method;
            WOV_ERROR_KSMICARRAY_NOT_SUPPORTED      = 8, // "KSPROPERTY_AUDIO_MIC_ARRAY_GEOMETRY ";
            WOV_ERROR_KSMICARRAY_TO_SMALL           = 9, // The buffer of the KSPROPERTY_AUDIO_MIC_ARRAY_GEOMETRY call is to small
            WOV_ERROR_MISSING_QUERY_FUNCTION_CALL   = 10, // not all callback function are called
            WOV_ERROR_NO_NOTIFICATION               = 11, // no more notifications are signaled
            WOV_ERROR_NOTIFICATIONS_ARE_DISABLED    = 12, // notification are disable for this client/user;
            WOV_ERROR_OTHER                         = 13, // general error;
            WOV_ERROR_PP_API_SUPPORT_CHANGE         = 14, // pp api support has been changed
            WOV_ERROR_STREAM_SESSION_NOT_STARTED    = 15,
            WOV_ERROR_NOT_READY                     = 16, // the WoV device is not active
            WOV_ERROR_KSAUDIO_FAILURE               = 17, // the driver couldn't answer the microphone array query
            WOV_ERROR_ACCESS_DENIED                 = 18, // the caller may not ask for this mode or stream type
            WOV_ERROR_NEGOTIATION                   = 19, // stream created without a preceding query, or PP support changed since it
        };

        // setup and settings error codes
        public enum eWovSetupErrorCodes: uint
        {
            WOV_SUCCESS             = 0, // Success
            WOV_SETUP_ERROR_CONNETION_LOST = 1, // RPC connection has been lost
            WOV_ERROR_INVALID_VALUE     = 2, // invalid input to dll method
            WOV_ERROR_OTHER             = 3, // general error
        };

        // stream format enumeration
        public enum eStreamType: uint
        {
            eDefault        =   0,      // returned bei IntelWOVLibGetWOVStreamFormat if client is not registered
            eRaw            =   1,      // raw stream data user for KPD or VIP
            ePreprocessed   =   2,      // PP DLL generated stream for SearchCommand data
        };

        // buffer flags
        public enum eIntelWovBufferWarningFlags: uint
        {
            WOV_BUFFERFLAGS_NONE                    = 0x00, // no warrings
            WOV_BUFFERFLAGS_DATA_DISCONTINUITY      = 0x01, // according to WASAPI flags: AUDCLNT_BUFFERFLAGS_DATA_DISCONTINUITY
            WOV_BUFFERFLAGS_PREPROCESSING_STATUS_CHANGED = 0x02, // this flag is set if the query function change its sample format and switch between KPD and SearchCommand
        };

        /// <summary>
        /// Values after eError are numbered implicitly from 1 upward, so inserting a new value
        /// shifts every value that follows it.
        /// </summary>
        public enum eEventType
        {
            eError = 0,
            eWup,  
            eOrientationChanged,
            eDataReady
        };
    }
}

/*
 * Types the client wrapper hands to its callers: the status codes of the wake-on-voice service
 * and the arguments of the wrapper's events.
 */
using System;
using System.Runtime.Serialization;

namespace WoVClientApplicationDataTypes
{
    /// <summary>
    /// Status codes the wake-on-voice service returns to clients; the values are those of the
    /// service's eWovErrorCodes.
    /// </summary>
    public enum IntelWoVErrorCodes : uint
    {
        WOV_SUCCESS                             = 0,
        WOV_ERROR_ALREADY_REGISTERED            = 1,
        WOV_ERROR_ANOTHER_CLIENT                = 2,
        WOV_ERROR_BUFFER_NOT_READY              = 3,
        WOV_ERROR_CONNETION_LOST                = 4,
        WOV_ERROR_EVENT_OBJECT_WAIT_FAILED      = 5,
        WOV_ERROR_INSUFFICIENT_ACCESS_RIGHTS    = 6,
        WOV_ERROR_INVALID_VALUE                 = 7,
        WOV_ERROR_KSMICARRAY_NOT_SUPPORTED      = 8,
        WOV_ERROR_KSMICARRAY_TO_SMALL           = 9,
        WOV_ERROR_MISSING_QUERY_FUNCTION_CALL   = 10,
        WOV_ERROR_NO_NOTIFICATION               = 11,
        WOV_ERROR_NOTIFICATIONS_ARE_DISABLED    = 12,
        WOV_ERROR_OTHER                         = 13,
        WOV_ERROR_PP_API_SUPPORT_CHANGE         = 14,
        WOV_ERROR_STREAM_SESSION_NOT_STARTED    = 15,
        WOV_ERROR_NOT_READY                     = 16,
        WOV_ERROR_KSAUDIO_FAILURE               = 17,
        WOV_ERROR_ACCESS_DENIED                 = 18,
        WOV_ERROR_NEGOTIATION                   = 19,
    }

    public class NotificationRecivedEventArgs : EventArgs
    {
    }

    public class StreamBufferRecivedEventArgs : EventArgs
    {
    }

    /// <summary>A status and the call that returned it; a data contract so that it can travel to a service's caller.</summary>
    [DataContract]
    public class StatusNotificationEventArgs : EventArgs
    {
        public StatusNotificationEventArgs(IntelWoVErrorCodes status, string message)
        {
            Status = status;
            Message = message;
        }

        [DataMember]
        public IntelWoVErrorCodes Status { get; private set; }

        [DataMember]
        public string Message { get; private set; }
    }
}

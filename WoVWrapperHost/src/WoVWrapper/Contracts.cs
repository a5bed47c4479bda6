/*
 * The two contracts the host serves on one net.tcp address: the client API of the streaming-session
 * wrapper, and the manager whose Terminate flag ends the host.
 */
using System.ServiceModel;
using WoVClientApplicationDataTypes;

namespace WoVWrapper
{
    [ServiceContract]
    public interface IWoVServiceApiWrapper
    {
        [OperationContract]
        void WoVUnregisterNotificationHandle();

        [OperationContract]
        void WoVUnregisterStreamSession();

        /// <summary>Returns the status the wrapper raises through OnWoVStatusRecived.</summary>
        [OperationContract]
        StatusNotificationEventArgs WoVStopStreamingSession();
    }

    [ServiceContract]
    public interface IWoVServiceManager
    {
        /// <summary>Set by a client to end the host; read by the host's loop.</summary>
        bool Terminate { [OperationContract] get; [OperationContract] set; }
    }
}

namespace LandeRen.API.SignalR
{
    public partial class SignalRService
    {
        private const string CMSG_MESSAGE_TYPE = "type";
        private const string CMSG_MESSAGE_DATA = "data";
        private const string CMSG_DEVICE_SETTINGS_MESSAGE_TYPE = "DeviceSettings";
        private const string CMSG_PROCESS_ALLOWED_MESSAGE_TYPE = "ProcessAllowed";
        private const string CMSG_TOKEN_PREFIX = "Bearer ";

        private const string CMSG_RECONNECT_WITHOUT_CREDENTIALS = "Reconnect requested without credentials.";
        private const string CMSG_CONNECTION_FAILED_AUTH = "Connection to the hub failed.";
        private const string CMSG_CLOSED_CONNECTION = "Connection closed.";
        private const string CMSG_CREDENTIALS_CLEARED = "Credentials cleared, connection closed.";
        private const string CMSG_HEALTH_CHECK_FAILED = "Health check failed.";
        private const string CMSG_HEALTH_CHECK_RESET = "Health check reset";
        private const string CMSG_HEALTH_CHECK_RECONNECT = "Health check reconnect";
        private const string CMSG_DISCONNECTED_HEALTH_RECONNECT = "Disconnected, health check reconnect";
        private const string CMSG_STALE_STATE = "Connection stuck in state ";
        private const string CMSG_STALE_STATE_AGE = " for ";
        private const string CMSG_STALE_STATE_SUFFIX = " s.";
        private const string CMSG_STALE_STATE_RESET = "Stale state reset";
        private const string CMSG_STALE_STATE_RECONNECT = "Stale state reconnect";
        private const string CMSG_RECONNECT_LOOP_FAILED = "Reconnect loop failed.";
        private const string CMSG_CONNECTION_STATE = "Connection state: ";
        private const string CMSG_IS_NEW = " -> ";
        private const string CMSG_CONNECTION_STATE_CHANGED = "Connection state change handler failed.";
        private const string CMSG_DISCONNECT_RECONNECT_REASON = "Disconnected";
        private const string CMSG_STOP_TRANSPORT_COMMS_FAILURE = "Stopping the transport failed.";
        private const string CMSG_ENDPOINT_REGISTRATION_TIMEOUT = "Endpoint registration timed out.";
        private const string CMSG_ENDPOINT_REGISTRATION_FAILED = "Endpoint registration failed.";
        private const string CMSG_RECONNECT_ATTEMPT_FAILED = "Reconnect attempt ";
        private const string CMSG_RECONNECT_ATTEMPT_FAILED_SUFFIX = " failed.";
        private const string CMSG_RECONNECT_EXHAUSTED = "Reconnect attempts exhausted.";
        private const string CMSG_MESSAGE_HANDLER_ERROR = "Message handler failed.";
        private const string CMSG_PRESENT_MESSAGE_ERROR = "Message event handler failed.";
        private const string CMSG_PRESENT_DEVICE_SETTINGS_ERROR = "Device settings event handler failed.";
        private const string CMSG_DISCONNECT_FAILED = "Disconnect failed.";
    }
}

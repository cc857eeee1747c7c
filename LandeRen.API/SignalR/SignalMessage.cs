namespace LandeRen.API.SignalR
{
    public class SignalMessage
    {
        public string MessageType { get; set; }

        public string Data { get; set; }
    }
}

/*
 * Hands a received SignalMessage to event handlers; the message can only be set through the
 * internal constructor, because the setter is private.
 */
using System;
using LandeRen.API.SignalR;

namespace LandeRen.API.EventArgs
{
    public class MessageReceivedEventArgs : System.EventArgs
    {
        private SignalMessage message;
        internal MessageReceivedEventArgs(SignalMessage message)
        {
            this.Message = message;
        }
        public SignalMessage Message
        {
            get
            {
                return message;
            }

            private set
            {
                message = value;
            }
        }
    }
}

/*
 * Carries a SignalR client connection's previous and current ConnectionState to event handlers.
 * The internal constructor sets both through private setters, so code outside this assembly can
 * read the pair but cannot build or change it.
 */
using System;
using Microsoft.AspNet.SignalR.Client;

namespace LandeRen.API.EventArgs
{
    public class ConnectionStateChangedEventArgs : System.EventArgs
    {
        private ConnectionState oldState;
        private ConnectionState newState;
        /// <summary>
        /// The argument order is old, then new; swapping them reverses the reported transition.
        /// </summary>
        internal ConnectionStateChangedEventArgs(ConnectionState oldState, ConnectionState newState)
        {
            this.OldState = oldState;
            this.NewState = newState;
        }
        public ConnectionState OldState
        {
            get
            {
                return oldState;
            }

            private set
            {
                oldState = value;
            }
        }
        public ConnectionState NewState
        {
            get
            {
                return newState;
            }

            private set
            {
                newState = value;
            }
        }
    }
}

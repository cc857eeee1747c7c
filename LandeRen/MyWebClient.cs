using System;
using System.Net;

namespace CyberLock
{
    // A WebClient whose requests time out after the given milliseconds.
    internal class MyWebClient : WebClient
    {
        private readonly int timeout;

        internal MyWebClient(int timeout)
        {
            this.timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            request.Timeout = timeout;
            return request;
        }
    }
}

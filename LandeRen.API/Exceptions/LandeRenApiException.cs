using System;

namespace LandeRen.API.Exceptions
{
    public class LandeRenApiException : Exception
    {
        public LandeRenApiException(string message) : base(message)
        {
        }

        public LandeRenApiException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

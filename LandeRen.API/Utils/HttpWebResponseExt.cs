using System.Net;

namespace LandeRen.API.Utils
{
    public static class HttpWebResponseExt
    {
        /// <summary>
        /// Gets the response of a request, also when the server answers with an error status (4xx/5xx).
        /// </summary>
        public static HttpWebResponse GetResponse(HttpWebRequest request, bool throwOnError)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (!throwOnError && ex.Status == WebExceptionStatus.ProtocolError && ex.Response != null)
            {
                return (HttpWebResponse)ex.Response;
            }
        }
    }
}

/*
 * Error body pairing a general message with an exception's message text.
 */
namespace LandeRen.API.Entities
{
    public class ErrorResponse
    {
        public string Message { get; set; }
        public string ExceptionMessage { get; set; }
    }
}

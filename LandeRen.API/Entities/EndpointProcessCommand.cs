/*
 * Plain data shapes for a command about one process on an endpoint and for its acknowledgement:
 * the command, the request reporting its outcome, and the response echoing the command's status.
 */
using System;

namespace LandeRen.API.Entities
{
    public class EndpointProcessCommand
    {
        public long Id { get; set; }
        /// <summary>
        /// Nullable, so a command can be built without a linked account process; FileSize below is
        /// nullable in the same way.
        /// </summary>
        public int? AccountProcessId { get; set; }
        public string ActionType { get; set; }
        public string Hash { get; set; }
        public long? FileSize { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string Publisher { get; set; }
        /// <summary>
        /// Not nullable, so an unset value stays DateTime.MinValue rather than null.
        /// </summary>
        public DateTime RequestedUtc { get; set; }
    }

    public class EndpointProcessCommandAckRequest
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorCode { get; set; }
        public int? ResultScore { get; set; }
    }

    public class EndpointProcessCommandAckResponse
    {
        public bool Success { get; set; }
        public long CommandId { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
        public bool Idempotent { get; set; }
    }
}

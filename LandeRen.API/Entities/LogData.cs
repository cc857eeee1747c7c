/*
 * Log entry payload whose JSON field names are pinned by Newtonsoft attributes, so renaming a
 * property leaves the wire name unchanged.
 */
using Newtonsoft.Json;
using System;

namespace LandeRen.API.Entities
{
    // Payload Model
    public class LogData
    {
        /// <summary>
        /// Every field is a string, so Level and Exception arrive as raw text with no enum or type
        /// conversion.
        /// </summary>
        [JsonProperty("SenderId")]
        public string SenderId { get; set; }

        [JsonProperty("Level")]
        public string Level { get; set; }

        [JsonProperty("Message")]
        public string Message { get; set; }

        [JsonProperty("Exception")]
        public string Exception { get; set; }

        [JsonProperty("Identity")]
        public string Identity { get; set; }

        [JsonProperty("LoggerName")]
        public string LoggerName { get; set; }

        [JsonProperty("Location")]
        public string Location { get; set; }

        [JsonProperty("SenderVersion")]
        public string SenderVersion { get; set; }
    }
}

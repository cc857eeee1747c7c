/*
 * Links a process to an account and an endpoint, with whether it is resolved and how.
 */
using System;

namespace LandeRen.API.Entities
{
    public class ProcessRequest
    {
        #region Properties
        public int Id { get; set; }
        public int AccountId { get; set; }
        public int EndpointId { get; set; }
        public int ProcessId { get; set; }
        public bool IsResolved { get; set; }
        public string Resolution { get; set; }
        /// <summary>
        /// Not nullable, so an unset value stays DateTime.MinValue.
        /// </summary>
        public DateTime DateTime { get; set; }
        #endregion Properties
    }
}

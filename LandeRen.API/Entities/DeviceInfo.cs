/*
 * Describes one device as a mutable set of values: a numeric id, three optional timestamps, and
 * strings for its user agent, machine and version. Each property passes straight through to its
 * backing field, and some fields are declared just above their property rather than at the top,
 * which changes nothing at run time.
 */
using System;

namespace LandeRen.API.Entities
{
    public class DeviceInfo
    {
        /// <summary>
        /// Unlike AccountData.Id, which is a long, this id is an int, so it cannot hold values
        /// above int.MaxValue (2147483647).
        /// </summary>
        private int id;
        private DateTime? _dateCreated;
        private DateTime? _dateUpdated;
        /// <summary>
        /// Nullable, so a device with no confirmation time reads null here rather than a default
        /// date.
        /// </summary>
        private DateTime? _dateConfirmed;
        private string userAgent;
        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }
        public DateTime? DateCreated
        {
            get
            {
                return _dateCreated;
            }

            set
            {
                _dateCreated = value;
            }
        }
        public DateTime? DateUpdated
        {
            get
            {
                return _dateUpdated;
            }

            set
            {
                _dateUpdated = value;
            }
        }

        public DateTime? DateConfirmed
        {
            get
            {
                return _dateConfirmed;
            }

            set
            {
                _dateConfirmed = value;
            }
        }

        public string UserAgent
        {
            get
            {
                return userAgent;
            }

            set
            {
                userAgent = value;
            }
        }

        private string machineID;

        public string MachineID
        {
            get
            {
                return machineID;
            }

            set
            {
                machineID = value;
            }
        }

        private string machineName;

        public string MachineName
        {
            get
            {
                return machineName;
            }

            set
            {
                machineName = value;
            }
        }

        /// <summary>
        /// Kept as a string, so version text is stored verbatim and is never parsed or compared
        /// here.
        /// </summary>
        private string vsVersion;

        public string VSVersion
        {
            get
            {
                return vsVersion;
            }

            set
            {
                vsVersion = value;
            }
        }
    }
}

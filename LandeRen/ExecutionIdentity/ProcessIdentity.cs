/*
 * Records which identity a process runs under (classification, account name and SID) as a
 * serializable contract and derives checks from it. IsVerifiedSystem accepts the system
 * classification only with one of three well-known SID constants, and IsControllingUser requires
 * an interactive user whose SID matches a supplied one, ignoring case. UserForLog turns the record
 * into a log label, reusing IsVerifiedSystem and falling back to fixed labels when data is
 * missing.
 */
using System;
using System.Runtime.Serialization;
using CyberLock.CyberLockService;

namespace CyberLock.ExecutionIdentity
{
    [DataContract(Namespace = "urn:landeren:execution-identity:v1")]
    public sealed class ProcessIdentity
    {
        /// <summary>
        /// Order fixes each member's position when serialized; the derived properties below have no
        /// DataMember and are not serialized.
        /// </summary>
        [DataMember(Order = 0)]
        public ProcessIdentityKind Classification { get; set; }

        [DataMember(Order = 1)]
        public string AccountName { get; set; }

        [DataMember(Order = 2)]
        public string ProcessSid { get; set; }

        public bool IsVerifiedSystem
        {
            get
            {
                // A system classification with any other SID yields false, which UserForLog
                // reports as FAILED-CLOSED.
                return Classification == ProcessIdentityKind.SystemIdentity
                    && (ProcessSid == ExecutionIdentityConstants.LocalSystemSid
                        || ProcessSid == ExecutionIdentityConstants.LocalServiceSid
                        || ProcessSid == ExecutionIdentityConstants.NetworkServiceSid);
            }
        }

        public bool IsControllingUser(string controllingSid)
        {
            // The whitespace checks stop two empty SIDs from counting as a match.
            return Classification == ProcessIdentityKind.InteractiveUser
                && !string.IsNullOrWhiteSpace(ProcessSid)
                && !string.IsNullOrWhiteSpace(controllingSid)
                && string.Equals(ProcessSid, controllingSid, StringComparison.OrdinalIgnoreCase);
        }

        public string UserForLog
        {
            get
            {
                switch (Classification)
                {
                    case ProcessIdentityKind.SystemIdentity:
                        return IsVerifiedSystem ? "SYSTEM" : "FAILED-CLOSED";
                    case ProcessIdentityKind.OtherExecutionIdentity:
                        return "NamedExecution";
                    case ProcessIdentityKind.InteractiveUser:
                        if (!string.IsNullOrWhiteSpace(AccountName))
                        {
                            // For PC\operator the label is operator, and a name without a
                            // backslash is used whole. A name ending in a backslash leaves an
                            // empty label and falls through to FAILED-CLOSED.
                            int index = AccountName.LastIndexOf('\\');
                            string name = index >= 0 ? AccountName.Substring(index + 1) : AccountName;
                            if (!string.IsNullOrWhiteSpace(name))
                                return name;
                        }
                        return "FAILED-CLOSED";
                    default:
                        // Reached for any classification value not handled above.
                        return "UNREADABLE";
                }
            }
        }
    }
}

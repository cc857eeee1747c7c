// Written from its caller (ProcessIdentity.IsVerifiedSystem): the well-known service-account SIDs.
namespace CyberLock.ExecutionIdentity
{
    internal static class ExecutionIdentityConstants
    {
        internal const string LocalSystemSid = "S-1-5-18";
        internal const string LocalServiceSid = "S-1-5-19";
        internal const string NetworkServiceSid = "S-1-5-20";
    }
}

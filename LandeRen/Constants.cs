namespace CyberLock
{
    // Names of the settings (VSSettings) that the cloud client reads.
    internal static class Constants
    {
        internal const string MachineGUID = "Connection.LandeRenGUID";
        internal const string CyberLockURL = "Connection.LandeRenURL";
    }
}

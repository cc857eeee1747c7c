namespace CyberLock
{
    // Written from its caller (Main.cs: the endpoint command processor's isEligible).
    // No setting file key holds it; polling stays on, the maintenance coordinator gates it by login and licence.
    internal static partial class LocalSettings
    {
        internal static bool CommandPollingEnabled = true;
    }
}

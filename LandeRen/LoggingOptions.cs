namespace CyberLock
{
    // Values of the Options.LoggingLevel setting.
    internal static class LoggingOptions
    {
        internal const string Default = "Default";
    }
}

namespace CyberLock
{
    // CurrentData members of the service group's callers that the built copies lack (from the 004 copy,
    // production_csharp/client_update/Constants.cs).
    internal static partial class CurrentData
    {
        // Map to track existing WhitelistCloudUpload records (ProcessHash -> result)
        internal static System.Collections.Concurrent.ConcurrentDictionary<string, int> WhitelistCloudUploadMap = new System.Collections.Concurrent.ConcurrentDictionary<string, int>();
    }
}

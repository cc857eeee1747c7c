namespace CyberLock
{
    // CurrentData members of their callers that the built copies lack (from the left-out copy,
    // LeftOut/LanroTor/production_csharp/client_update/Constants.cs).
    internal static partial class CurrentData
    {
        // Map to track existing WhitelistCloudUpload records (ProcessHash -> result)
        internal static System.Collections.Concurrent.ConcurrentDictionary<string, int> WhitelistCloudUploadMap = new System.Collections.Concurrent.ConcurrentDictionary<string, int>();
    }
}

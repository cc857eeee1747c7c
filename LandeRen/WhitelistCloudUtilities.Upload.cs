using System.Configuration;

namespace CyberLock
{
    // The missing half of WhitelistCloudUtilities: the address files are uploaded to. The Whitelist Cloud
    // service can't be had here; the appSettings key "WhitelistCloudUploadUrl" names one, and without it
    // UploadProcessPathToProcessInfoTable takes its own "no address" path.
    internal partial class WhitelistCloudUtilities
    {
        private static string GetUploadUrl()
        {
            return ConfigurationManager.AppSettings["WhitelistCloudUploadUrl"];
        }
    }
}

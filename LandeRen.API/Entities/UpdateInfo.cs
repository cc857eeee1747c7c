/*
 * Carries a new version string and the URL to fetch it from.
 */
namespace LandeRen.API.Entities
{
    public class UpdateInfo
    {
        public string NewVersion { get; set; }
        public string DownloadUrl { get; set; }
    }
}

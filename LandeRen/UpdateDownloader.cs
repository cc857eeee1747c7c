using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace CyberLock
{
    // Written from its caller (Main.Timers.cs: DownloadAndInstallUpdate): downloads the installer to a temporary file
    // and answers its path, or null when the download fails (the caller then offers Abort/Retry/Ignore).
    // The installer address is the DownloadUrl of the cloud's update answer (LorviTo.GetUpdateInfo); without one the download fails.
    internal sealed class UpdateDownloader : IDisposable
    {
        internal static string InstallerUrl => LorviTo.GetUpdateInfo()?.DownloadUrl ?? df.cfj("", 0);
        private readonly WebClient _client = new WebClient();
        private readonly string _localPath = Path.Combine(Path.GetTempPath(), "LandeRenSetup.exe");
        private Task _download;

        internal void BeginDownload()
        {
            _download = Task.Run(() => _client.DownloadFileTaskAsync(new Uri(InstallerUrl), _localPath));   // a missing address fails the download, not the call
        }

        internal string EndDownload()
        {
            try
            {
                _download.Wait();
                return File.Exists(_localPath) ? _localPath : null;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("UpdateDownloader: " + ex.GetBaseException().Message);
                return null;
            }
        }

        internal string Download()
        {
            try
            {
                _client.DownloadFile(new Uri(InstallerUrl), _localPath);
                return File.Exists(_localPath) ? _localPath : null;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("UpdateDownloader: " + ex.Message);
                return null;
            }
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}

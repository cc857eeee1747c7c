using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LanroTor
{
    class WindowsSandbox
    {
        static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        internal static bool isWindowsSandboxInstalled()
        {
            bool f64 = false;

            if ((System.IO.File.Exists((f64 ? @"C:\Windows\System32\WindowsSandbox.exe" : @"C:\Windows\SysWOW64\WindowsSandbox.exe"))))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal static void RunInWindowsSandbox(ProcessContainer newProcess, string URL)
        {
            string SandboxFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + @"\" + "SandBox";

            if (CurrentData.WindowsSandboxIsInstalled == false)
            {
                if ((MessageBox.Show(CurrentData.RM.GetString("StringSandboxNotInstalled") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("StringHowToInstallIt"), CurrentData.RM.GetString("StringSandboxNotInstalled"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes))
                {
                    System.Diagnostics.Process.Start("https://docs.microsoft.com/en-us/windows/security/threat-protection/windows-sandbox/windows-sandbox-install");
                }
                return;
            }

            if (Directory.Exists(SandboxFolder))
            {
                System.IO.DirectoryInfo D = new System.IO.DirectoryInfo(SandboxFolder);
                foreach (FileInfo F in D.GetFiles())
                {
                    try
                    {
                        var SandBoxFile = new FileInfo(F.FullName);

                        do
                        {
                            if (SandBoxFile.IsReadOnly)
                                SandBoxFile.IsReadOnly = false;

                            F.Delete();

                        } while (false);
                    }
                    catch (Exception ex)
                    {
                        do
                        {
                            DeveloperLog.LogError("RunInWindowsSandbox: " + ex.Message + " : " + ex.StackTrace);

                        } while (false);
                    }
                }
            }
            else
            {
                Directory.CreateDirectory(SandboxFolder);
            }

            BuildWSB(newProcess, URL);

            if (string.IsNullOrEmpty(URL))
            {
                File.Copy(newProcess.newProcess.ProcessPath, Path.Combine(SandboxFolder, newProcess.newProcess.ProcessName), true);
                DeleteEverythingFromStream(Path.Combine(SandboxFolder, newProcess.newProcess.ProcessName));
            }

            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() { FileName = @"c:\Windows\sandbox\sandbox.wsb" });
            }
            catch (Exception ex)
            {
                do
                {
                    DeveloperLog.LogError("WindowsSandbox_RunInWindowsSandbox_2: " + ex.Message + " : " + ex.StackTrace);

                } while (false);
            }
        }

        /// <summary>
        /// Build WSB file to link executable file to Microsoft Sandbox
        /// </summary>
        static bool BuildWSB(ProcessContainer newProcess, string URL)
        {
            bool result = false;
            try
            {
                string wsbfile_path = @"c:\Windows\sandbox\sandbox.wsb";

                if ((File.Exists(wsbfile_path)))
                {
                    File.Delete(wsbfile_path);
                }
                if ((File.Exists(wsbfile_path) == false))
                {
                    var myFile = File.Create(wsbfile_path);
                    myFile.Close();
                }

                using (StreamWriter sw = File.AppendText(wsbfile_path))
                {
                    sw.WriteLine(@"<Configuration>");
                    sw.WriteLine(@"<MappedFolders>");
                    sw.WriteLine(@"<MappedFolder>");
                    sw.WriteLine(@"<HostFolder>" + Environment.GetFolderPath(Environment.SpecialFolder.Windows) + @"\sandbox" + @"</HostFolder>");
                    sw.WriteLine(@"<ReadOnly>false</ReadOnly>");
                    sw.WriteLine(@"</MappedFolder>");
                    sw.WriteLine(@"</MappedFolders>");
                    sw.WriteLine(@"<LogonCommand>");
                    if ((string.IsNullOrEmpty(URL)))
                    {
                        sw.WriteLine(@"<Command>start " + Environment.GetFolderPath(Environment.SpecialFolder.Windows) + @"\sandbox" + @"\" + newProcess.newProcess.ProcessName + " --incognito" + @"</Command>");
                    }
                    else
                    {
                        sw.WriteLine(@"<Command>" + @"start """" """ + System.Security.SecurityElement.Escape(URL.Replace("\"", string.Empty)) + @"""</Command>");
                    }
                    sw.WriteLine(@"</LogonCommand>");
                    sw.WriteLine(@"</Configuration>");
                }
                result = true;
            }
            catch (Exception ex)
            {
                do
                {
                    DeveloperLog.LogError("BuildWSB_2: " + ex.Message + " : " + ex.StackTrace);

                } while (false);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Delete all alternate data streams of a file
        /// </summary>
        static void DeleteEverythingFromStream(string file)
        {
            try
            {
                NativeMethods.WIN32_FIND_STREAM_DATA findStreamData;
                var hFile = NativeMethods.FindFirstStreamW(file,
                    IntPtr.Zero,
                    out findStreamData,
                    0);

                if( hFile != INVALID_HANDLE_VALUE)
                {
                    do
                    {
                        if (findStreamData.StreamName != "::$DATA")
                        {
                            NativeMethods.DeleteFile(file + findStreamData.StreamName);
                        }
                    } while ((NativeMethods.FindNextStreamW(hFile, out findStreamData)));
                }
            }
            catch (Exception ex)
            {
                do
                {
                    DeveloperLog.LogError("DeleteEverythingFromStream: " + ex.Message + " : " + ex.StackTrace);

                } while (false);
            }
        }
    }
}

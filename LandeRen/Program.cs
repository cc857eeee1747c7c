using System;
using System.Management;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace CyberLock
{
    static class Program
    {
        internal static string ControllingUserSid
        {
            get;
            private set;
        }

        [STAThread]
        static void Main()
        {
            if (!Utilities.IsWindowsServer())
            {
                RunApplication("APP_INSTANCE_MUTEX", () => Application.Run(new Main()));
            }
            else if (IsCurrentWindowsSessionActive())
            {
                RunApplication("APP_SESSION_INSTANCE_MUTEX", () => Application.Run(new Main()));
            }
        }

        private static void RunApplication(string uniqueId, Action launch)
        {
            bool createdNew;
            using (Mutex m = new Mutex(true, uniqueId, out createdNew))
            {
                if (createdNew)
                {
                    try
                    {
                        try
                        {
                            using (var wi = WindowsIdentity.GetCurrent())
                            {
                                ControllingUserSid = wi.User?.Value;
                            }
                        }
                        catch (SystemException) // should only pass in unusual circumstances, e.g. distro not supporting, tic-46 docker
                        {
                            ControllingUserSid = null;
                        }

                        HandleAssemblyResolve();

                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);

                        Application.ThreadException += Application_ThreadException;
                        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

                        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                        launch();
                    }
                    finally
                    {
                        if (createdNew)
                        {
                            m.ReleaseMutex();
                        }
                    }
                }
                else
                {
                    DeveloperLog.LogInfo("Application " + uniqueId + " already running - Exiting");
                }
            }
        }

        private static bool IsCurrentWindowsSessionActive()
        {
            string currentLogin = WindowsIdentity.GetCurrent().Name.ToLower();

            using (var win32OperatingSystem = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            {
                foreach (ManagementObject managementObject in win32OperatingSystem.Get())
                {
                    string lastUsername = (string)managementObject["LastLoggedOnUser"];
                    string registeredUsername = (string)managementObject["RegisteredUser"];

                    if (lastUsername.Contains(@"\") && registeredUsername.Contains("@"))
                    {
                        string localUsername = GetStringBetween(registeredUsername, @"\", "");
                        string domainName = GetStringBetween(registeredUsername, "@", "");
                        if (localUsername != null && domainName != null && (localUsername + @"\" + domainName).ToLower() == currentLogin)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private static string GetStringBetween(string value, string stringPrefix, string stringSuffix)
        {
            if (String.IsNullOrEmpty(value) || String.IsNullOrEmpty(stringPrefix) || stringSuffix == null)
            {
                return null;
            }

            int prefixIndex = value.IndexOf(stringPrefix);
            if (prefixIndex == -1)
            {
                return null;
            }
            prefixIndex += stringPrefix.Length;

            int suffixIndex = stringSuffix.Length == 0 ? value.Length : value.IndexOf(stringSuffix, prefixIndex); // an empty suffix reads to the end
            if (suffixIndex == -1)
            {
                return null;
            }

            return value.Substring(prefixIndex, suffixIndex - prefixIndex);
        }

        private static void HandleAssemblyResolve()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                var assemblyName = new AssemblyName(args.Name).Name;
                var resourceName = "LandeRen." + assemblyName + ".dll";

                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    if (stream == null)
                    {
                        Console.WriteLine("Can't load the specified resource: " + resourceName);
                        return null;
                    }
                    var assemblyData = new byte[stream.Length];
                    stream.Read(assemblyData, 0, assemblyData.Length);
                    return Assembly.Load(assemblyData);
                }
            };
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            DeveloperLog.LogError("Unhandled exception: " + e.Exception.Message + " " + e.Exception.StackTrace + " " + e.Exception.InnerException?.Message);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                DeveloperLog.LogError("Domain Unhandled exception: " + ex.Message + " " + ex.StackTrace + " " + ex.InnerException?.Message);
            }
            else
            {
                DeveloperLog.LogError("Domain Unhandled exception: " + e.ExceptionObject?.ToString());
            }
        }
    }
}

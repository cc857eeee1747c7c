using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace LanroTor
{
    //Version v7.0.0
    static class Program
    {
        [STAThread]
        static void Main()
        {
            string MutexString = string.Format("Local\\m" + "u" + @"t" + @"e" + @"x" + @"_" + @"{0}", System.Security.Principal.WindowsIdentity.GetCurrent().User);
            bool createdNew;

            using (Mutex OneAndOnlyOne = new Mutex(true, MutexString, out createdNew))
            {
                if (createdNew == false)
                    return;

                RegisterForAssemblyResolve();
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
                    Application.Run(new Main());
                }
                OneAndOnlyOne.ReleaseMutex();
            }

        }

        static void RegisterForAssemblyResolve()
        {
            AppDomain.CurrentDomain.AssemblyResolve +=
                (sender, args) =>
                {
                    string resource = Assembly.GetExecutingAssembly().GetName().Name + ".Libs." + new AssemblyName(args.Name).Name + ".dll";
                    using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
                    {
                        if (stream == null)
                        {
                            Console.WriteLine("This app requires Resource " + resource);
                            return null;
                        }
                        byte[] _Data = new byte[stream.Length];
                        stream.Read(_Data, 0, _Data.Length);

                        Assembly loadedAssembly = Assembly.Load(_Data);
                        return loadedAssembly;
                    }
                };
        }

        static void OnThreadException(object sender, ThreadExceptionEventArgs t)
        {
            DeveloperLog.LogError("OnThreadException: " + t.Exception.Message + " : " + t.Exception.StackTrace + t.Exception.InnerException);
        }

        static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            DeveloperLog.LogError("OnUnhandledException: " + (e.ExceptionObject as Exception).Message + " : " + (e.ExceptionObject as Exception).StackTrace + (e.ExceptionObject as Exception).InnerException);
        }
    }
}

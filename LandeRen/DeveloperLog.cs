/*
 * Provides one process-wide log4net logger for developer diagnostics. The static constructor runs
 * before the first logging call. It looks for a config file named after the current process and
 * configures log4net from it, or falls back to basic configuration. Every LogDebug, LogError and
 * LogInfo overload then forwards to that same logger. InitWebLogging can attach one more root
 * appender at any later point.
 */
using System;
using System.IO;
using System.Linq;
using log4net;

namespace CyberLock
{
    internal static class DeveloperLog
    {
        private static ILog _log;
        internal const string LOG_CONF_DIR = @"C:\Program Files\LandeRen";

        // Statically initialize log variable to first call
        static DeveloperLog()
        {
            string workingDir;
            string strAppName;
            string strLogConfFilePath;
            System.Xml.XmlDocument log4NetConfig = new System.Xml.XmlDocument();
            // Removes ".vshost" so a run under the Visual Studio hosting process looks up the same
            // config file as the plain executable.
            strAppName = System.Diagnostics.Process.GetCurrentProcess().ProcessName.Replace(".vshost", string.Empty);

            if (strAppName.Contains(".registration"))
            {
                // Keeps only the text before ".registration", so "Foo.registration" becomes "Foo"
                // and shares Foo.exe.config with the main program.
                strAppName = strAppName.Substring(0, strAppName.IndexOf(".registration"));
            }

            // Despite its name, workingDir holds the full config file path, for example C:\Program
            // Files\LandeRen\Foo.exe.config.
            workingDir = System.IO.Path.Combine(LOG_CONF_DIR, string.Format(@"{0}.exe.config", strAppName));
            if (File.Exists(workingDir))
            {
                strLogConfFilePath = workingDir;
                log4NetConfig.Load(strLogConfFilePath);
                log4net.Config.XmlConfigurator.Configure(log4NetConfig.DocumentElement);
            }
            else
            {
                // Without that file, log4net still gets its basic configuration, so the logger
                // below writes somewhere rather than being left unconfigured.
                log4net.Config.BasicConfigurator.Configure();
            }
            _log = LogManager.GetLogger("DeveloperLog");
        }

        internal static void LogDebug(string msg)
        {
            _log.Debug(msg);
        }

        internal static void LogDebug(string format, params object[] args)
        {
            _log.DebugFormat(format, args);
        }

        internal static void LogError(string msg)
        {
            _log.Error(msg);
        }

        internal static void LogError(string format, params object[] args)
        {
            _log.ErrorFormat(format, args);
        }

        internal static void LogInfo(string msg)
        {
            _log.Info(msg);
        }

        internal static void LogInfo(string format, params object[] args)
        {
            _log.InfoFormat(format, args);
        }

        // Hands the log on to the cloud through the WebLogger appender.
        internal static void InitWebLogging()
        {
            var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository();
            // The lookup by name means repeated calls attach the appender only once.
            if (hierarchy.Root.GetAppender(nameof(WebLogger)) == null)
            {
                var appender = new WebLogger { Name = nameof(WebLogger) };
                // ActivateOptions is called before the appender is attached, as log4net expects
                // for appenders built in code.
                appender.ActivateOptions();
                hierarchy.Root.AddAppender(appender);
                hierarchy.Configured = true;
            }
        }
    }
}

/*
 * Static log4net wrapper for this library. The static constructor runs once, on first use: it
 * removes ".vshost" from the current process name and looks for "<name>.log4net.config" in the
 * install folder. If the file is there, log4net is configured from its root element; otherwise it
 * falls back to BasicConfigurator. Every method forwards to one logger named DriverTransport at
 * debug, info or error level, and the format overloads use the matching Format calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using log4net;
using log4net.Config;

internal static class AppLog
{
    private static readonly ILog logger;
    internal const string InstallPath = @"C:\Program Files\LandeRen";

   
    static AppLog()
    {
        string fileName;
        string configFile;
        XmlDocument log4NetConfig = new XmlDocument();
        // For a process named "Agent.vshost" this gives "Agent", so the file sought is
        // "Agent.log4net.config".
        fileName = Process.GetCurrentProcess().ProcessName.Replace(".vshost", string.Empty);
        if (fileName.Contains(".vshost"))
        {
            fileName = fileName.Substring(0, fileName.IndexOf("."));
        }
        configFile = Path.Combine(InstallPath, string.Format("{0}.log4net.config", fileName));
        if (File.Exists(configFile))
        {
            log4NetConfig.Load(configFile);
            XmlConfigurator.Configure(log4NetConfig.DocumentElement);
        }
        else
        {

            BasicConfigurator.Configure();
        }
        logger = LogManager.GetLogger("DriverTransport");
        
    }
    public static void LogDebug(string str)
    {
        logger.Debug(str);
    }
    public static void LogDebug(string format, params object[] args)
    {
        logger.DebugFormat(format, args);
    }
    public static void LogError(string str)
    {
        logger.Error(str);
    }
    public static void LogError(string format, params object[] args)
    {
        logger.ErrorFormat(format, args);
    }
    public static void LogInfo(string str)
    {
        logger.Info(str);
    }
    public static void LogInfo(string format, params object[] args)
    {
        logger.InfoFormat(format, args);
    }
}

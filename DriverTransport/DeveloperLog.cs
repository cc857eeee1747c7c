/*
 * Sends the program's debug, info and error messages to one log4net logger. The static constructor
 * runs once, before first use, and loads a configuration file named after the running process from
 * a fixed folder. If that file is absent, it falls back to log4net's basic console setup.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using log4net;
using log4net.Config;
using Microsoft.Win32;
using System.IO;

namespace DriverTransport
{ 
  public static class DeveloperLog
  {
    private static ILog LOG;
    public const string LOG_CONF_DIR = "C:\\Program Files\\LandeRen";

    static DeveloperLog()
    {
      string processName;
      string path2;
      XmlDocument log4netConfig = new XmlDocument();
      // A process named "Tool.vshost" becomes "Tool". The dot check below then cuts any other name
      // at its first dot, so "Tool.Worker" reads "Tool.log4net.conf".
      processName = Process.GetCurrentProcess().ProcessName.Replace(".vshost", String.Empty);
      if (processName.Contains("."))
      {
        processName = processName.Substring(0, processName.IndexOf("."));
      }
      path2 = Path.Combine(LOG_CONF_DIR, String.Format("{0}.log4net.conf", processName));
      if (File.Exists(path2))
      {
        log4netConfig.Load(path2);
        log4net.Config.XmlConfigurator.Configure(log4netConfig.DocumentElement);
      }
      else
      {
        // Without a per-process file, messages still reach the console.
        BasicConfigurator.Configure();
      }
      // Every method below writes through this single named logger.
      LOG = LogManager.GetLogger("BasicLog");
    }

    public static void LogDebug(string msg)
    {
      LOG.Debug(msg);
    }

    /// <summary>
    /// Formatting is left to log4net's DebugFormat.
    /// </summary>
    public static void LogDebug(string format, params object[] args)
    {
      LOG.DebugFormat(format, args);
    }

    public static void LogError(string msg)
    {
      LOG.Error(msg);
    }

    public static void LogError(string format, params object[] args)
    {
      LOG.ErrorFormat(format, args);
    }

    public static void LogInfo(string msg)
    {
      LOG.Info(msg);
    }

    public static void LogInfo(string format, params object[] args)
    {
      LOG.InfoFormat(format, args);
    }
  }
}

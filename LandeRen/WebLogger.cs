/*
 * A log4net appender that turns each logging event into a LogData record and passes it to
 * LorviTo.Instance.LogEvent. Events at Warn or below are dropped, except messages starting with
 * "GUARDIAN:", which are sent at any level.
 */
using System;
using LandeRen.API.Entities;
using log4net.Appender;
using log4net.Core;

namespace CyberLock
{
    internal class WebLogger : AppenderSkeleton
    {

		private string _guid;

        protected override void Append(LoggingEvent loggingEvent)
        {
            LogData logData = new LogData();
            logData.SenderId = this.GetGUID();
            logData.Level = loggingEvent.Level.ToString();
            logData.Location = loggingEvent.LocationInformation.FullInfo;
            logData.Message = loggingEvent.RenderedMessage;
            logData.Exception = loggingEvent.GetExceptionString();
            logData.Identity = loggingEvent.Identity;
            logData.LoggerName = loggingEvent.LoggerName;
            logData.SenderVersion = LocalSettings._CurrentVersionNumber;
            // The record is fully built before this check, and a message with this exact
            // case-sensitive prefix bypasses the level filter.
            if (logData.Message.StartsWith("GUARDIAN:"))
            {
                LorviTo.Instance.LogEvent(logData);
                return;
            }

			// Warn, Info, Debug and any lower level return here, so only Error and higher reach
			// the second send.
			if (loggingEvent.Level <= Level.Warn) return;
            LorviTo.Instance.LogEvent(logData);
        }

        /// <summary>
        /// Fills the sender id lazily from LocalSettings._GUID, then the Connection.LandeRenGUID
        /// setting, then CSM.Get().GetMachineGUID(). A non-empty id is cached for this appender's
        /// lifetime; an empty result is retried on the next event.
        /// </summary>
        private string GetGUID()
        {
            if (string.IsNullOrEmpty(_guid))
            {
                _guid = LocalSettings._GUID;
            }
            if (string.IsNullOrEmpty(_guid))
            {
                _guid = VSSettings.GetStringItem("Connection.LandeRenGUID");
            }
            if (string.IsNullOrEmpty(_guid))
            {
                _guid = CSM.Get().GetMachineGUID();
            }
            return _guid;
        }


        public WebLogger()
        {
            _guid = string.Empty;
        }
    }
}

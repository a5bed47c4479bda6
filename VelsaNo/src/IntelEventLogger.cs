/*
 * A single shared logger that passes exception text to LogMessage with the Error entry type.
 */
using System.Diagnostics;
using RecognizerLibWrapper;


partial class IntelEventLogger : IManagedLogger
{
        

        #region Singleton instance

        /// <summary>
        /// Created once, when the type is first used, and shared by every caller.
        /// </summary>
        static readonly IntelEventLogger m_instance = new IntelEventLogger();

        public static IntelEventLogger Instance
        {
            get { return m_instance; }
        }

        #endregion

        EventLog m_log;
        string m_log_filepath;

        private string EventLogName = "Application";

        private string LogSource = "Intel(R) WoV user tool";

        public virtual void LogException(string _message)
        {
            LogMessage(_message, EventLogEntryType.Error);
        }

        /// <summary>
        /// Writes an entry to the Application log under LogSource, creating the source on first use.
        /// </summary>
        public void LogMessage(string _message, EventLogEntryType _type)
        {
            lock (this)
            {
                if (m_log == null)
                {
                    if (!EventLog.SourceExists(LogSource))
                    {
                        EventLog.CreateEventSource(LogSource, EventLogName);
                    }
                    m_log = new EventLog(EventLogName);
                    m_log.Source = LogSource;
                }
                m_log.WriteEntry(_message, _type);
            }
        }
}

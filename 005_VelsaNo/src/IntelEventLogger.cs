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
}

/*
 * Writes entries to a named Windows event log and registers each event source the first time it is
 * used. Source names get the namespace given at construction as a prefix, for example "Intel." +
 * "ParameterService" gives "Intel.ParameterService". One EventLog instance serves all sources, so
 * its Source is switched before every write.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace ParameterService
{
    internal class SystemEventLogger : IDisposable
    {
        private bool mDisposed = false;

        private string logName;
        private string sourceNamespace;

        EventLog eventLog;

        /// <summary>
        /// Caches sources already handled, so the registry check and creation run once per source
        /// per instance.
        /// </summary>
        HashSet<string> knownSources = new HashSet<string>();

        public SystemEventLogger(string logName, string sourceNamespace)
        {
            this.logName = logName;
            this.sourceNamespace = sourceNamespace;

            eventLog = new EventLog(logName);
        }

        public void WriteEntry(string sourceName, EventLogEntryType level, string message)
        {
            if (mDisposed)
            {
                throw new ObjectDisposedException("Object disposed");
            }

            string fullSource = sourceNamespace + sourceName;

            // Setting Source and writing must happen together, or a concurrent caller could switch
            // Source in between.
            lock (this)
            {
                if (!knownSources.Contains(fullSource))
                {
                    knownSources.Add(fullSource);

                    if (!EventLog.SourceExists(fullSource))
                        EventLog.CreateEventSource(fullSource, logName);
                }

                eventLog.Source = fullSource;

                eventLog.WriteEntry(message, level);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose is a no-op; afterwards WriteEntry throws.
            if (mDisposed) return;
            if (disposing)
            {
                eventLog.Dispose();
                eventLog = null;
            }
            mDisposed = true;
        }
    }
}

using System;
using System.Diagnostics;

namespace Jalralia.SDK.Configuration
{
    /// <summary>
    /// Writes entries to the Windows event log under a given source and log name. Creating or
    /// deleting a source needs administrative rights.
    /// </summary>
    public class EventLogger
    {
        private EventLog m_log = null;
        private readonly string Log;

        public EventLogger(string source, string LogName)
        {
            Log = LogName;

            if (!EventLog.SourceExists(source, Environment.MachineName))
            {
                //An event log source should not be created and immediately used.
                //There is a latency time to enable the source, it should be created
                //prior to executing the application that uses the source.
                EventLog.CreateEventSource(source, Log);
            }
            else // the source exists, possibly under a different logname.
            {
                // A source can belong to only one log, so a source registered elsewhere is moved
                // to this log.
                string logName = EventLog.LogNameFromSourceName(source, ".");
                if (logName != Log)
                {
                    // Deleting the source also affects other applications that use it.
                    EventLog.DeleteEventSource(source, Environment.MachineName);
                    EventLog.CreateEventSource(source, Log);
                }
            }

            m_log = new EventLog(Log, Environment.MachineName, source) ;
        }

       /// <summary>
       /// Debug messages are written at Information level, because the event log has no debug
       /// level.
       /// </summary>
       public void Debug(string text)
        {
            m_log.WriteEntry(text, EventLogEntryType.Information);
        }

        public void Warn(string text)
        {
            m_log.WriteEntry(text, EventLogEntryType.Warning);
        }

        public void Error(string text)
        {
            m_log.WriteEntry(text, EventLogEntryType.Error);
        }

        public void Error(string text, Exception ex)
        {
            // Only the stack trace is logged, not the exception message.
            Error(text + "\n" + ex.StackTrace);
        }
    }
}

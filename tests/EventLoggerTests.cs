/*
 * Writes one entry per level through EventLogger and reads them back with
 * System.Diagnostics.EventLog. Debug is expected as Information, Warn as Warning and Error as
 * Error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Jalralia.SDK.Configuration;
using Xunit;

namespace Jalralia.SDK.Tests
{
    public class EventLoggerTests
    {
        [Fact]
        public void EntriesReadBackWithTheirTypes()
        {
            string folder = Path.Combine(Path.GetTempPath(), "jalralia-eventlog-" + Guid.NewGuid().ToString("N"));
            // Under Mono, this variable points the event log at a local folder. The folder is new
            // for each run, so entries from earlier runs are not read back.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);

            var logger = new EventLogger("JalraliaTests", "JalraliaLog");
            logger.Debug("debug text");
            logger.Warn("warn text");
            logger.Error("error text", new InvalidOperationException("boom"));

            var entries = new EventLog("JalraliaLog").Entries.Cast<EventLogEntry>().ToList();
            Assert.Equal(EventLogEntryType.Information, entries.Single(e => e.Message == "debug text").EntryType);
            Assert.Equal(EventLogEntryType.Warning, entries.Single(e => e.Message == "warn text").EntryType);
            // The error entry's message begins with its text and a line break, so the test matches
            // only that prefix.
            Assert.Equal(EventLogEntryType.Error, entries.Single(e => e.Message.StartsWith("error text\n")).EntryType);
        }
    }
}

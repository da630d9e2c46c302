/*
 * Checks three parts of the document engine. TextField accepts a confidence only from 0 to 1
 * inclusive. The Parse(string) overload calls the ref overload with cleanInput false and its own
 * copy of the text. timedRegex returns all matches, or null for an invalid pattern or for a match
 * that runs out of time.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Text.RegularExpressions;
using Jalralia.SDK.DocumentEngine;
using Xunit;

namespace Jalralia.SDK.Tests
{
    public class DocumentEngineTests
    {
        /// <summary>
        /// Records the flag it was called with and overwrites the ref text, so the test can see
        /// what the overload passed and whether the change reaches the caller.
        /// </summary>
        private class RecordingParser : TextFieldParser
        {
            public bool? CleanInput;

            public override ITextField Parse(ref string text, bool cleanInput)
            {
                CleanInput = cleanInput;
                text = "changed";
                return new TextField(text, 1f);
            }
        }

        [Fact]
        public void TextFieldConfidenceAcceptsBothEndsAndRejectsOutside()
        {
            Assert.Equal(0f, new TextField("a", 0f).Confidence);
            Assert.Equal(1f, new TextField("a", 1f).Confidence);
            Assert.Throws<ArgumentOutOfRangeException>(() => new TextField("a", 1.0001f));
            Assert.Throws<ArgumentOutOfRangeException>(() => new TextField("a", -0.01f));
        }

        [Fact]
        public void ParseStringForwardsWithoutCleaningAndLeavesCallerTextAlone()
        {
            var parser = new RecordingParser();
            string text = "Total 12.00";
            ITextField field = parser.Parse(text);

            Assert.False(parser.CleanInput);
            Assert.Equal("changed", field.Text);
            // The override changed only the overload's own copy of the string.
            Assert.Equal("Total 12.00", text);
        }

        [Fact]
        public void TimedRegexReturnsMatchesAndNullOnTimeoutOrInvalidPattern()
        {
            MatchCollection found = TextFieldParserBase<ITextField>.timedRegex("a1 b22 c333", @"\d+", RegexOptions.None);
            Assert.Equal(3, found.Count);
            Assert.Equal("333", found[2].Value);

            Assert.Null(TextFieldParserBase<ITextField>.timedRegex("abc", "([a-", RegexOptions.None, 1));
            // The nested quantifiers make the match backtrack over forty a's followed by "!", far
            // beyond the timeout of 1.
            Assert.Null(TextFieldParserBase<ITextField>.timedRegex(new string('a', 40) + "!", "^(a+)+$", RegexOptions.None, 1));

            // The timed-out match stops too, and leaves no thread spinning behind.
            Process self = Process.GetCurrentProcess();
            // First waits so the timed-out work has a moment to stop, then samples processor time
            // over one second. Less than 500 ms of CPU in that second means no thread is still
            // running the match flat out.
            Thread.Sleep(200);
            self.Refresh();
            TimeSpan used = self.TotalProcessorTime;
            Thread.Sleep(1000);
            self.Refresh();
            Assert.True(self.TotalProcessorTime - used < TimeSpan.FromMilliseconds(500));
        }
    }
}

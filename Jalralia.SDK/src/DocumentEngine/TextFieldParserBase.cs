using System;
using System.Threading;
using System.Text.RegularExpressions;

namespace Jalralia.SDK.DocumentEngine
{
    /// <summary>
    /// Base for parsers that turn text into one field of type TField. Subclasses supply only the
    /// ref overload; the plain overload forwards to it.
    /// </summary>
    public abstract class TextFieldParserBase<TField> : ITextFieldParserBase<TField> where TField : ITextField
    {
        public abstract TField Parse(ref string text, bool cleanInput);

        public virtual TField Parse(string text)
        {
            // Forwards with cleanInput false, so text is passed unchanged and any change the
            // parser makes to the local copy is not seen by the caller.
            return this.Parse(ref text, false);
        }
        
        /// <summary>
        /// Time-out regular expression that breaks after 10 seconds or executes it successfully. 
        /// </summary>
        /// <param name="strIn">String where you search</param>
        /// <param name="regexPattern">Regular Expression to match</param>
        /// <param name="options">RegexOptions</param>
        /// <returns>MatchCollection</returns>
        public static MatchCollection timedRegex(string strIn, string regexPattern, RegexOptions options)
        {
            // The default limit is 10 seconds.
            return timedRegex(strIn, regexPattern, options, 10);
        }

        /// <summary>
        /// Time-out regular expression that breaks after 'TimeOutInSecs' seconds or executes it successfully. 
        /// </summary>
        /// <param name="strIn">String where you search</param>
        /// <param name="regexPattern">Regular Expression</param>
        /// <param name="options">RegexOptions</param>
        /// <param name="TimeOutInSecs">Number of Seconds</param>
        /// <returns>MatchCollection</returns>
        /// <example>
        /// MatchCollection collection = timedRegex(input, "(.*)\n(.*)\n", RegexOptions.Compiled);
        /// </example>
        public static MatchCollection timedRegex(string strIn, string regexPattern, RegexOptions options, int TimeOutInSecs)
        {
            MatchCollection collections = null;
            AutoResetEvent waitHandle = null;

            Thread thread = null;

            try
            {
                waitHandle = new AutoResetEvent(false);

                // The match runs on its own thread so the caller can stop waiting after the limit.
                // The results come back through the captured collections variable.
                thread = new Thread(() => doRegexMatch(strIn, regexPattern, options, TimeSpan.FromSeconds(TimeOutInSecs), ref waitHandle, out collections));
                // As a background thread, a match that is still running does not keep the process
                // alive at shutdown.
                thread.IsBackground = true;
                thread.Name = "TextFieldParserBase";
                thread.Start();

                // WaitOne takes milliseconds, so 10 seconds gives 10000. The product is an int, so
                // very large second counts overflow.
                int nTimeInMilliseconds = 1000 * TimeOutInSecs;
                bool bTimedOut = !waitHandle.WaitOne(nTimeInMilliseconds, false);


                if (bTimedOut)
                {
                    // Interrupt only stops a thread that is blocked in a wait, sleep or join; the
                    // match itself stops at the same limit. The caller gets null either way.
                    thread.Interrupt();
                    collections = null;
                }
                else
                {
                    // The handle is set just before the worker returns, so this join is short.
                    thread.Join();
                }


                waitHandle.Close();
                waitHandle = null;
            }
            catch { }

            // The result is null on timeout and on any exception: the catch here swallows what fails
            // on this thread, and doRegexMatch turns an invalid pattern into null on the worker
            // thread. Callers must check for null.
            return collections;
        }


        private static void doRegexMatch(string strIn, string regexPattern, RegexOptions options, TimeSpan matchTimeout, ref AutoResetEvent waitHandle, out MatchCollection collections)
        {
            collections = null;
            try
            {
                // MatchCollection is evaluated lazily. The matching itself mostly runs when Count is
                // read, so the Count check below does the work before the handle is signalled.
                collections = Regex.Matches(strIn, regexPattern, options, matchTimeout);

                if (collections.Count > 0)
                {
                }
            }
            catch (ArgumentException)
            {
                // An invalid pattern gives null here, on the worker thread, so the caller returns null.
                collections = null;
            }
            catch (RegexMatchTimeoutException)
            {
                // A match that runs past the limit stops here, and gives null as well.
                collections = null;
            }

            // After a timeout the caller closes the handle and sets it to null through the captured
            // variable, so it is read once, and a handle closed in between is not signalled.
            AutoResetEvent handle = waitHandle;
            if (handle != null)
            {
                try
                {
                    handle.Set();
                }
                catch (ObjectDisposedException) { }
            }
        }
    }
}

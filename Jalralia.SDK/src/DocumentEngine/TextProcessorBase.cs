using System.Diagnostics;

namespace Jalralia.SDK.DocumentEngine
{
    /// <summary>
    /// Base class for Jalralia SDK text processors.
    /// </summary>
    /// <typeparam name="TResult">Result that inherits from <see cref="ITextProcessorResult"/></typeparam>
    public abstract class TextProcessorBase<TResult> : ITextProcessorBase<TResult> where TResult : ITextProcessorResult
    {
        /// <summary>
        /// Process a text corresponding to one of our workflows.
        /// </summary>
        /// <param name="text">Text to be processed.</param>
        /// <returns>The <see cref="TResult"/></returns>
        public abstract TResult Process(string text);
    }
}

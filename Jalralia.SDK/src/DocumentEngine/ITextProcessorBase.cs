namespace Jalralia.SDK.DocumentEngine
{
    #region Public Enumerations
    /// <summary>
    /// Jalralia Document Engine Workflows
    /// </summary>
    public enum NCDocumentEngineWorkflow
    {
        /// <summary>
        /// The values are fixed by number and must not be reordered.
        /// </summary>
        PROC_IMAGE = 0,
        PROC_IMAGE_AND_OCR = 1,
        PROC_IMAGE_AND_OCR_AND_PARSE = 2,
        PROC_OCR_AND_PARSE = 3,
        PROC_PARSE = 4,
        PROC_FORMATDOC = 5,
        PROC_THUMBNAIL = 6
    };
    #endregion

    /// <summary>
    /// Base interface for Jalralia SDK text processors.
    /// </summary>
    /// <typeparam name="TResult">Result that inherits from <see cref="ITextProcessorResult"/></typeparam>
    public interface ITextProcessorBase<TResult> where TResult : ITextProcessorResult
    {
        /// <summary>
        /// Process a text corresponding to one of our workflows.
        /// </summary>
        /// <param name="text">Text to be processed.</param>
        /// <returns>The <see cref="TResult"/></returns>
        TResult Process(string text);
    }
}

using System;

namespace Jalralia.SDK.DocumentEngine
{
    #region Text Field Representation
    /// <summary>
    /// Text Field Representation
    /// </summary>
    public interface ITextField
    {
        /// <summary>
        /// Returns field text
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Returns field confidence
        /// </summary>
        float Confidence { get; set; }
    }
    #endregion

    /// <summary>
    /// Base interface for Jalralia SDK field parsers.
    /// </summary>
    /// <typeparam name="TField">The <see cref="ITextField"/></typeparam>
    public interface ITextFieldParserBase<TField> where TField : ITextField
    {
        /// <summary>
        /// Parse a text that contains an Expense Category
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="cleanInput">Boolean. If true it removes all symbols except alphanumerical.</param>
        /// <returns></returns>
        TField Parse(ref string text, bool cleanInput);

        /// <summary>
        /// Parse a text that contains an Expense Category
        /// </summary>
        /// <param name="text">Text</param>
        /// <returns>Parsed <see cref="TField"/>. If none, returns default.</returns>
        TField Parse(string text);
    }
}

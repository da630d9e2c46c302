namespace Jalralia.SDK.DocumentEngine
{
    /// <summary>
    /// Represents the base class from which all field parsers extend from.
    /// </summary>
    public abstract class TextFieldParser : TextFieldParserBase<ITextField>, ITextFieldParser
    {
    }
}

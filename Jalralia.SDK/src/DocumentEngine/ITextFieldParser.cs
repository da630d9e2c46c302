namespace Jalralia.SDK.DocumentEngine
{
    /// <summary>
    /// Parser of plain <see cref="ITextField"/> values.
    /// </summary>
    public interface ITextFieldParser : ITextFieldParserBase<ITextField>
    {
    }
}

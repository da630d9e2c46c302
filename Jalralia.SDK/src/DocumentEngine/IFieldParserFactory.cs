namespace Jalralia.SDK.DocumentEngine
{
    /// <summary>
    /// Marker interface of the parser factories that a caller of the SDK implements.
    /// </summary>
    public interface IFieldParserFactory
    {
    }
}

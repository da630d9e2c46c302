namespace Jalralia.SDK.DocumentEngine
{
    /// <summary>
    /// Marker base for parser factories. It adds no members to IFieldParserFactory.
    /// </summary>
    public abstract class FieldParserFactory : IFieldParserFactory
    {
    }
}

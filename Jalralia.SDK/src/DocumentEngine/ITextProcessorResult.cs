namespace Jalralia.SDK.DocumentEngine
{
    /// <summary>
    /// Marker interface of the results that text processors return.
    /// </summary>
    public interface ITextProcessorResult
    {
    }
}

/*
 * Empty abstract base that result classes implementing ITextProcessorResult can derive from.
 */
namespace Jalralia.SDK.DocumentEngine
{
    public abstract class TextProcessorResult : ITextProcessorResult
    {
    }
}

using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
    /// <summary>
    /// Defines a page acquired by a TWAIN capture source.
    /// </summary>
    public interface ITwainCapturePage : ICapturePage
    {
    }

    /// <summary>
    /// A page acquired by a TWAIN capture source.
    /// </summary>
    public class TwainCapturePage : CapturePage, ITwainCapturePage
    {
        public TwainCapturePage(byte[] frontImage, byte[] rearImage, int pageNumber)
            : base(frontImage, rearImage, pageNumber)
        {
        }
    }
}

using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// A Jalralia Capture Page.
    /// </summary>
    public class JalraliaCapturePage : CapturePage, IJalraliaCapturePage
    {
        /// <summary>
        /// Construct a Jalralia Capture Page.
        /// </summary>
        /// <param name="frontImage">A byte array containing the front image.</param>
        /// <param name="rearImage">A byte array containing the rear image.</param>
        /// <param name="pageNumber">The page number of the page in the sequence.</param>
        public JalraliaCapturePage(byte[] frontImage, byte[] rearImage, int pageNumber)
            : base(frontImage, rearImage, pageNumber)
        {
        }
    }
}

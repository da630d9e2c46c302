namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// Event arguments class for events of type IJalraliaCaptureProvider.
    /// </summary>
    public class JalraliaCaptureProviderEventArgs : CaptureProviderEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCaptureSourceCollection, IJalraliaCapturePage, IJalraliaCaptureSourceResult>
    {
        /// <summary>
        /// Construct a JalraliaCaptureProviderEventArgs.
        /// </summary>
        /// <param name="captureProvider">The capture provider instance in which to wrap as event arguements.</param>
        public JalraliaCaptureProviderEventArgs(IJalraliaCaptureProvider captureProvider) :
            base(captureProvider)
        {
        }
    }
}

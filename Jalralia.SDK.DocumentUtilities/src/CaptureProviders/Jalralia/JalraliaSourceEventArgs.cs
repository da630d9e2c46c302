namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// Event arguments class for <see cref="IJalraliaCaptureSource"/> events.
    /// </summary>
    public class JalraliaSourceEventArgs : CaptureProviderSourceEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCaptureSourceCollection, IJalraliaCapturePage, IJalraliaCaptureSourceResult>
    {
        #region Public Members
        /// <summary>
        /// Construct a JalraliaSourceEventArgs.
        /// </summary>
        /// <param name="captureProvider">The outer capture provider instance in which to wrap as event arguments.</param>
        /// <param name="captureSource">The capture source instance in which to wrap as event arguments.</param>
        public JalraliaSourceEventArgs(IJalraliaCaptureProvider captureProvider, IJalraliaCaptureSource captureSource)
            : base(captureProvider, captureSource)
        {
        }
        #endregion
    }
}

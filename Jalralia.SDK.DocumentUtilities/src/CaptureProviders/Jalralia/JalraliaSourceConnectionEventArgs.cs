namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    ///  Event arguments passed on capture source connection change events. 
    /// </summary>
    public class JalraliaSourceConnectionEventArgs : CaptureProviderSourceConnectionEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCaptureSourceCollection, IJalraliaCapturePage, IJalraliaCaptureSourceResult>
    {
        /// <summary>
        /// Construct a JalraliaSourceConnectionEventArgs.
        /// </summary>
        /// <param name="captureProvider">The capture provider instance in which to wrap as event arguements.</param>
        /// <param name="captureSource">The capture source instance in which to wrap as event arguments.</param>
        /// <param name="connected">A value indicating whether or not the source is connected.</param>
        public JalraliaSourceConnectionEventArgs(IJalraliaCaptureProvider captureProvider, IJalraliaCaptureSource captureSource, bool connected)
            : base(captureProvider, captureSource, connected)
        {
        }
    }
}

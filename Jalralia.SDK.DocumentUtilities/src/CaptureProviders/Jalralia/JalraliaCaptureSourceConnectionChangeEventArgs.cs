namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// Object used as event arguments for a notification that a capture source has detected a connectivity change
    /// </summary>
    public class JalraliaCaptureSourceConnectionChangeEventArgs : CaptureSource.CaptureSourceConnectionChangeEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>
    {
        /// <summary>
        /// Hands the Jalralia source and its connection flag to the generic base; this type adds no
        /// state of its own.
        /// </summary>
        public JalraliaCaptureSourceConnectionChangeEventArgs(IJalraliaCaptureSource jalraliaSource, bool connected) : base(jalraliaSource, connected) { }
    }
}

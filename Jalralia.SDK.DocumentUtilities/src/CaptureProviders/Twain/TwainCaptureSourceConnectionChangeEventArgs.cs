/*
 * Event data for a TWAIN capture source connecting or disconnecting, handing the source and flag
 * to the generic base.
 */
namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
    /// <summary>
    /// Fixes the base's type parameters to the TWAIN source, settings, page and result interfaces.
    /// </summary>
    public class TwainCaptureSourceConnectionChangeEventArgs : CaptureSource.CaptureSourceConnectionChangeEventArgs<ITwainCaptureSource, ITwainCaptureSourceSettings, ITwainCapturePage, ITwainCaptureSourceResult>
    {
        public TwainCaptureSourceConnectionChangeEventArgs(ITwainCaptureSource twainSource, bool connected) :
            base(twainSource, connected)
        { }
    }
}

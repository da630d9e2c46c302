/*
 * Settings every capture source exposes; ICaptureSource constrains its settings type to this, and
 * ITwainCaptureSourceSettings adds TWAIN-only ones.
 */
namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings
{
	public interface ICaptureSourceSettings
	{
        Duplex Duplex { get; }
		Feeder Feeder { get; }
		AutoFeed AutoFeed { get; }
		Resolution Resolution { get; }
		ColorMode ColorMode { get; }
		ImageSize ImageSize { get; }
		Brightness Brightness { get; }
		Contrast Contrast { get; }
		Gamma Gamma { get; }
        DocumentFaceUp DocumentFaceUp { get; }
        CustomLEDBlink CustomLEDBlink { get; }
    }
}

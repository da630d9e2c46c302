/*
 * Extends the common capture settings with two TWAIN-only settings: source UI and transfer count.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;


namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
	public interface ITwainCaptureSourceSettings
		: ICaptureSourceSettings
	{
		SourceUI SourceUI { get; }
		TransferCount TransferCount { get; }
	}
}

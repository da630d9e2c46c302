using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain {
	/// <summary>
	/// Whether the data source shows its own user interface while acquiring.
	/// </summary>
	public class SourceUI : CaptureSourceSetting<bool> {
		internal SourceUI( bool supported, bool defaultValue ) : base( supported, defaultValue ) {
		}
	}
}

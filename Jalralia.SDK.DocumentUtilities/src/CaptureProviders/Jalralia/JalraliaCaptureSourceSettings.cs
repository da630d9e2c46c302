using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia {
	/// <summary>
	/// Represents the JALRALIA source settings.
	/// </summary>
	public class JalraliaCaptureSourceSettings : CaptureSourceSettings, IJalraliaCaptureSourceSettings {
		/// <summary>
		/// JALRALIA Capture Source Settings.
		/// </summary>
		/// <param name="settingsFactory">JALRALIA settings factory object</param>
		internal JalraliaCaptureSourceSettings( JalraliaCaptureSourceSettingsFactory settingsFactory ) : base( settingsFactory ) {
		}
	}
}

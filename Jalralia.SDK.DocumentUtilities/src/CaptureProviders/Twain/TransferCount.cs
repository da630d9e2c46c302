using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain {
	/// <summary>
	/// Represents the transfer count setting.
	/// </summary>
	public class TransferCount : CaptureSourceSetting<short> {
		/// <summary>
		/// Constructor for transfer count setting.
		/// </summary>
		/// <param name="supported">Supported by device flag</param>
		/// <param name="defaultValue">Default value</param>
		internal TransferCount( bool supported, short defaultValue ) : base( supported, defaultValue ) {
		}
	}
}

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings {
	/// <summary>
	/// Duplex (both sides of the sheet) on or off.
	/// </summary>
	public class Duplex : CaptureSourceSetting<bool> {
		internal Duplex( bool supported, bool defaultValue ) : base( supported, defaultValue ) {
		}
	}

	/// <summary>
	/// Feeder (every sheet in the feeder) on or off.
	/// </summary>
	public class Feeder : CaptureSourceSetting<bool> {
		internal Feeder( bool supported, bool defaultValue ) : base( supported, defaultValue ) {
		}
	}

	/// <summary>
	/// Automatic feeding on or off.
	/// </summary>
	public class AutoFeed : CaptureSourceSetting<bool> {
		internal AutoFeed( bool supported, bool defaultValue ) : base( supported, defaultValue ) {
		}
	}

	/// <summary>
	/// Document fed face up on or off.
	/// </summary>
	public class DocumentFaceUp : CaptureSourceSetting<bool> {
		internal DocumentFaceUp( bool supported, bool defaultValue ) : base( supported, defaultValue ) {
		}
	}

	/// <summary>
	/// Custom LED blinking on or off.
	/// </summary>
	public class CustomLEDBlink : CaptureSourceSetting<bool> {
		internal CustomLEDBlink( bool supported, bool defaultValue ) : base( supported, defaultValue ) {
		}
	}
}

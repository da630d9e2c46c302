namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings
{
	/// <summary>
	/// Defines capture source image resolutions
	/// </summary>
	public enum ImageResolution
	{
		/// <summary>
		/// The member names are resolutions, but the enum values are ordinals: _300 has the value
		/// 3, not 300.
		/// </summary>
		Default = 0,
		_150 = 1,
		_200 = 2,
		_300 = 3,
		_400 = 4,
		_600 = 5
	}
}

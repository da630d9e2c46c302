namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings
{
	/// <summary>
	/// Defines a capture source pixel type
	/// </summary>
	public enum PixelType : int
	{
		/// <summary>
		/// Unknown is value 0, the default.
		/// </summary>
		Unknown,
		RGB,
		Gray,
		BW
	}
}

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings
{
	/// <summary>
	/// Defines capture source image frame sizes
	/// </summary>
	public enum ImageFrameSize
	{
		/// <summary>
		/// Default is 0 and means the source's own frame size is used.
		/// </summary>
		Default = 0,
		A4 = 1, 
		USLetter = 2,
		USLegal = 3,
		A5 = 4,
		A8 = 5
	}
}

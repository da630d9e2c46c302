namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// Defines source operations
    /// </summary>
	public enum JalraliaCaptureSourceOperationType
	{
		/// <summary>
		/// None means the source is idle.
		/// </summary>
		None,
		Calibrate,
		Clean,
		Acquire
	}
}

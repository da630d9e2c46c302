namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// Defines source buttons
    /// </summary>
	public enum JalraliaCaptureSourceButton
	{
		/// <summary>
		/// The spelling of Uknown is part of the public name.
		/// </summary>
		Uknown,
		Scan,
		Custom
	}
}

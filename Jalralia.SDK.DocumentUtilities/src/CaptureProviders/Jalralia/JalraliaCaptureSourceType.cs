namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// Supported capture source types
    /// </summary>
	public enum JalraliaCaptureSourceType
	{
		/// <summary>
		/// Unknown is value 0 and is what an unassigned JalraliaCaptureSourceType field holds.
		/// </summary>
		Unknown,
		JalraliaMobile,
		JalraliaADF,
		JalraliaConnect,
		JalraliaMobile2008,
		JalraliaMobileSilver,
		JalraliaADF2008,
		JalraliaCardSilver,
		JalraliaCardWhite
	}
}

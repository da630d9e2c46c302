namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource
{
	/// <summary>
	/// Defines a capture source result
	/// </summary>
	public interface ICaptureSourceResult
	{
		/// <summary>
		/// ResultType gives the outcome in a form common to all providers, and Description is text
		/// to show to people.
		/// </summary>
		CaptureSourceResult ResultType { get; }
		string Description { get; }
	}
}

/*
 * Result type and codes for TWAIN operations, pairing a TWAIN-specific code with the common result
 * kind and its description.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;


namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
	public interface ITwainCaptureSourceResult
		: ICaptureSourceResult
	{
		TwainReturnCode Code { get; }
	}

	/// <summary>
	/// Defines Twain result codes
	/// </summary>
	/// <see cref="http://www.twain.org/documents/TWAIN-2.0.pdf"/>
	/// <see cref="http://www.twain.org/pages/devs/twain-r210/"/>
	public enum TwainReturnCode
	{
		/// <summary>
		/// Success is 0, so an unassigned TwainReturnCode field reads as Success.
		/// </summary>
		Success,
		UnknownError,
		LowMemory,
		NoDataSource,
		MaxConnections,
		OperationError,
		OperationCancelled,
		SourceInUse,
		PaperJam,
        InvalidImageParameters,
    }
}

/*
 * Provider-independent outcome kind returned through ICaptureSourceResult.ResultType.
 */
namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource
{
	public enum CaptureSourceResult
	{
		/// <summary>
		/// Value 0, the default.
		/// </summary>
		Success,
		Failure,
		Cancelled
	}
}

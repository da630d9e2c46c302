using System;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
	/// <summary>
	/// Adds the Jalralia-specific result code to the general result type and description.
	/// </summary>
	public interface IJalraliaCaptureSourceResult
		: ICaptureSourceResult
	{
		/// <summary>
		/// A Code other than Success gives the reason for a Failure or Cancelled ResultType.
		/// </summary>
		JalraliaResultCode Code { get; }
	}

    /// <summary>
    /// Capture result codes
    /// </summary>
	public enum JalraliaResultCode
	{
		/// <summary>
		/// Success is the first member, so it is also the default value of this enum.
		/// </summary>
		Success,
		GeneralFailure,
		OperationCancelled,
		SourceInUse,
		NoPaper,
		NoCalibrationData,
		Memory,
		CoverOpen,
		PaperJam
	}
}

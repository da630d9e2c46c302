using System;
using System.Windows.Forms;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
	/// <summary>
	/// Defines a capture source that is provided through a Jalralia Capture provider
	/// </summary>
	public interface IJalraliaCaptureSource
		: ICaptureSource<IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>
		, IDeviceReceiver
		, IEquatable<IJalraliaCaptureSource>
	{
		/// <summary>
		/// Gets the type of this source
		/// </summary>
        JalraliaCaptureSourceType SourceType { get; }

		/// <summary>
		/// Gets the device this source is using
		/// </summary>
		IDevice Device { get; }

		/// <summary>
		/// Occurs when a calibration operation completes
		/// </summary>
		event EventHandler<CaptureSourceOperationEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>> OnCalibrationComplete;

		/// <summary>
		/// Occurs when a cleaning operation completes
		/// </summary>
		event EventHandler<CaptureSourceOperationEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>> OnCleanComplete;

		/// <summary>
		/// Occurs when the source notifies that a button has been pressed
		/// </summary>
		event EventHandler<JalraliaCaptureSourceButtonEventArgs> OnButtonPressed;

		/// <summary>
		/// Gets the current source operation
		/// </summary>
		JalraliaCaptureSourceOperationType CurrentOperation { get; }

		/// <summary>
		/// Gets whether this source has paper
		/// </summary>
		bool HasPaper { get; }

        /// <summary>
        /// Starts a calibration operation
        /// </summary>
        void Calibrate();

        /// <summary>
        /// Starts a clean operation
        /// </summary>
        void Clean();
		/// <summary>
		/// Gets whether this source is calibrated or not.
		/// </summary>
		bool IsCalibrated { get; }
	}

	/// <summary>
	/// Defines a collection of nCapture capture sources
	/// </summary>
	public interface IJalraliaCaptureSourceCollection
		: ICaptureSourceCollection<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>
	{
        /// <summary>
        /// Gets a source by its device
        /// </summary>
		IJalraliaCaptureSource this[IDevice device] { get; }
		/// <summary>
		/// Gets a source by its type
		/// </summary>
		IJalraliaCaptureSource this[JalraliaCaptureSourceType type] { get; }
	}
}

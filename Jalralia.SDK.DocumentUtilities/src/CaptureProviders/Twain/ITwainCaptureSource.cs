using System.Windows.Forms;
using System;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
    /// <summary>
    /// Defines a Capture source that is provided through Twain
    /// </summary>
	public interface ITwainCaptureSource
		: ICaptureSource<ITwainCaptureSourceSettings, ITwainCapturePage, ITwainCaptureSourceResult>
		, IDeviceReceiver
		, IEquatable<ITwainCaptureSource>
	{
		/// <summary>
		/// Gets the parent window
		/// </summary>
		ITwainWindow Parent { get; }

		/// <summary>
		/// Gets or sets the application Twain identity
		/// </summary>
        TwainIdentity ApplicationIdentity { get; set; }

		/// <summary>
		/// Gets the source Twain Identity
		/// </summary>
        TwainIdentity Identity { get; }

        /// <summary>
        /// Returns whether the Windows message was handled by this source; a TWAIN source sends its
        /// notifications through the window message loop.
        /// </summary>
        bool PreFilterMessage(ref Message msg);
    }

	/// <summary>
	/// Adds lookup by TWAIN identity on top of lookup by name.
	/// </summary>
	public interface ITwainCaptureSourceCollection
		: ICaptureSourceCollection<ITwainCaptureSource, ITwainCaptureSourceSettings, ITwainCapturePage, ITwainCaptureSourceResult>
	{
        /// <summary>
        /// Gets a source by its TwainIdentity.
        /// </summary>
        ITwainCaptureSource this[TwainIdentity identity] { get; }
	}

}

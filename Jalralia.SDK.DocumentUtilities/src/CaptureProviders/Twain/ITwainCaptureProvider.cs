using System.Windows.Forms;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
    /// <summary>
    /// Defines a Twain capture provider
    /// </summary>
	public interface ITwainCaptureProvider
		: ICaptureProvider<ITwainCaptureSource, ITwainCaptureSourceSettings, ITwainCaptureSourceCollection, ITwainCapturePage, ITwainCaptureSourceResult>
	{
		/// <summary>
		/// Gets the parent window (used for Twain modal dialogs)
		/// </summary>
		IWin32Window Parent { get; }

		/// <summary>
		/// Gets or sets the TwainIdentity to use for this application
		/// </summary>
		TwainIdentity ApplicationIdentity { get; set; }
	}
}

/*
 * Combines a Windows Forms message filter with a Win32 owner window handle.
 */
using System.Windows.Forms;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
	public interface ITwainWindow
		: IMessageFilter
		, IWin32Window
	{
		bool IsFiltering { get; set; }
	}
}

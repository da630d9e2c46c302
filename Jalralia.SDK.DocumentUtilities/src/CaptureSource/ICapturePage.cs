using System;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource
{
	/// <summary>
	/// A page owns its image buffers and is IDisposable, so whoever takes a page disposes it.
	/// </summary>
	public interface ICapturePage
		: IDisposable
	{
		/// <summary>
		/// RearImage is only relevant for duplex captures.
		/// </summary>
		byte[] FrontImage { get; }
        byte[] RearImage { get; }
		/// <summary>
		/// Gets the page number of this page in the acquisition
		/// </summary>
		int PageNumber { get; }
	}
}

using System;

using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource {
	/// <summary>
	/// Represents the capture source acquire page event arguments.
	/// </summary>
    /// <typeparam name="TSource">Type of capture source type</typeparam>
    /// <typeparam name="TSettings">Type of capture source settings type</typeparam>
    /// <typeparam name="TPage">Type of capture source page type</typeparam>
	public class CaptureSourceAcquirePageEventArgs<TSource, TSettings, TPage, TResult> : CaptureSourceEventArgs<TSource, TSettings, TPage, TResult> where TSource : ICaptureSource<TSettings, TPage, TResult> where TSettings : ICaptureSourceSettings where TPage : ICapturePage where TResult : ICaptureSourceResult {
		/// <summary>
		/// Carries the page that was scanned with its source; both are fixed at construction and
		/// have no setters.
		/// </summary>
		private TPage m_page;

		/// <summary>
		/// Capture source acquire page event arguments constructor.
		/// </summary>
		/// <param name="captureSource">Capture source for this event</param>
		/// <param name="page">Capture page for this event</param>
		public CaptureSourceAcquirePageEventArgs( TSource captureSource, TPage page ) : base( captureSource ) {
			// The page is stored as given; null is not checked.
			this.m_page = page;
		}

		/// <summary>
		/// Get the capture page for this event.
		/// </summary>
		public TPage Page {
			get {
				return this.m_page;
			}
		}
	}
}

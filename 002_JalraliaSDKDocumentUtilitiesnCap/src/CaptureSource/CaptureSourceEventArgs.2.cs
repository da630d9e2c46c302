using System;

using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource {
	/// <summary>
	/// Represents the capture source event arguments.
	/// </summary>
	public class CaptureSourceEventArgs<TSource, TSettings, TPage, TResult> : EventArgs, ICaptureSourceEventArgs<TSource, TSettings, TPage, TResult> where TSource : ICaptureSource<TSettings, TPage, TResult> where TSettings : ICaptureSourceSettings where TPage : ICapturePage where TResult : ICaptureSourceResult {
		private TSource m_captureSource;

		/// <summary>
		/// Capture source event arguments constructor.
		/// </summary>
		public CaptureSourceEventArgs( TSource captureSource ) {
			// The source is stored as given; null is not checked.
			this.m_captureSource = captureSource;
		}

		/// <summary>
		/// Get the capture source object.
		/// </summary>
		public TSource Source {
			get {
				return this.m_captureSource;
			}
		}
	}
}

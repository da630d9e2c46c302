using System;

using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource {
	/// <summary>
	/// Represents the capture source event arguments.
	/// </summary>
	public partial class CaptureSourceEventArgs<TSource, TSettings, TPage, TResult> : EventArgs, ICaptureSourceEventArgs<TSource, TSettings, TPage, TResult> where TSource : ICaptureSource<TSettings, TPage, TResult> where TSettings : ICaptureSourceSettings where TPage : ICapturePage where TResult : ICaptureSourceResult {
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

using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource {
	/// <summary>
	/// Defines event arguments that carry a capture source.
	/// </summary>
	public interface ICaptureSourceEventArgs<TSource, TSettings, TPage, TResult> where TSource : ICaptureSource<TSettings, TPage, TResult> where TSettings : ICaptureSourceSettings where TPage : ICapturePage where TResult : ICaptureSourceResult {
		TSource Source { get; }
	}
}

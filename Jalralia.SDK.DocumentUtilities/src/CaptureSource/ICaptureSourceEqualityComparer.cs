using System.Collections.Generic;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource {
	/// <summary>
	/// Decides whether two capture sources are the same source, so a provider lists each only once.
	/// </summary>
	public interface ICaptureSourceEqualityComparer<TSource, TSettings, TPage, TResult> : IEqualityComparer<TSource> where TSource : ICaptureSource<TSettings, TPage, TResult> where TSettings : ICaptureSourceSettings where TPage : ICapturePage where TResult : ICaptureSourceResult {
	}
}

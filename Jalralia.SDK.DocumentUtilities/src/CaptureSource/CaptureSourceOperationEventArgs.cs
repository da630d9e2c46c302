using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource {
	/// <summary>
	/// Event arguments that carry a capture source and the result of the operation it completed.
	/// </summary>
	public class CaptureSourceOperationEventArgs<TSource, TSettings, TPage, TResult> : CaptureSourceEventArgs<TSource, TSettings, TPage, TResult> where TSource : ICaptureSource<TSettings, TPage, TResult> where TSettings : ICaptureSourceSettings where TPage : ICapturePage where TResult : ICaptureSourceResult {
		private TResult m_result;

		public CaptureSourceOperationEventArgs( TSource captureSource, TResult result ) : base( captureSource ) {
			this.m_result = result;
		}

		/// <summary>
		/// Get the operation result.
		/// </summary>
		public TResult Result {
			get {
				return this.m_result;
			}
		}
	}
}

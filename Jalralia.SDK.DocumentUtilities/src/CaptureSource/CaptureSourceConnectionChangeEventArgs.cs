using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource {
	/// <summary>
	/// Represents the capture source connection change event arguments.
	/// </summary>
	public class CaptureSourceConnectionChangeEventArgs<TSource, TSettings, TPage, TResult> : CaptureSourceEventArgs<TSource, TSettings, TPage, TResult> where TSource : ICaptureSource<TSettings, TPage, TResult> where TSettings : ICaptureSourceSettings where TPage : ICapturePage where TResult : ICaptureSourceResult {
		/// <summary>
		/// True for a connection, false for a removal; fixed at construction.
		/// </summary>
		private bool m_connected;

		/// <summary>
		/// Capture source connection change event arguments constructor.
		/// </summary>
		/// <param name="captureSource">Capture source for this event</param>
		/// <param name="connected">True if connected, otherwise false</param>
		public CaptureSourceConnectionChangeEventArgs( TSource captureSource, bool connected ) : base( captureSource ) {
			this.m_connected = connected;
		}

		/// <summary>
		/// Get if the capture source is connected.
		/// </summary>
		public bool Connected {
			get {
				return this.m_connected;
			}
		}
	}
}

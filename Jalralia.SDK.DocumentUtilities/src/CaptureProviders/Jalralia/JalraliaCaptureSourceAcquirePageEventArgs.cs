using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia {
	/// <summary>
	/// Represents JALRALIA capture source acquire page event arguments.
	/// </summary>
	public class JalraliaCaptureSourceAcquirePageEventArgs : CaptureSourceAcquirePageEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult> {
		/// <summary>
		/// JALRALIA Capture Source Acquire Page Event Arguments constructor.
		/// </summary>
		/// <param name="jalraliaSource">JALRALIA capture source object</param>
		/// <param name="page">JALRALIA capture page object</param>
		public JalraliaCaptureSourceAcquirePageEventArgs( IJalraliaCaptureSource jalraliaSource, IJalraliaCapturePage page ) : base( jalraliaSource, page ) {
		}
	}
}

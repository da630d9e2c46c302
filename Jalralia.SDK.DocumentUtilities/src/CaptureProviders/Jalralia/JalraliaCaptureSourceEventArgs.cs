using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia {
	/// <summary>
	/// Represents JALRALIA capture source event arguments.
	/// </summary>
	public class JalraliaCaptureSourceEventArgs : CaptureSourceEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult> {
		/// <summary>
		/// JALRALIA Capture Source Event Arguments constructor.
		/// </summary>
		/// <param name="jalraliaSource">JALRALIA capture source object</param>
		public JalraliaCaptureSourceEventArgs( IJalraliaCaptureSource jalraliaSource ) : base( jalraliaSource ) {
		}
	}
}

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia.Sources {
	/// <summary>
	/// JalraliaCardSilver capture source.
	/// </summary>
	public class JalraliaCardSilver : JalraliaCaptureSource {
		/// <summary>
		/// Constructs a new Jalralia CardSilver object.
		/// </summary>
		public JalraliaCardSilver() : base( JalraliaCaptureSourceType.JalraliaCardSilver ) {
		}
	}
}

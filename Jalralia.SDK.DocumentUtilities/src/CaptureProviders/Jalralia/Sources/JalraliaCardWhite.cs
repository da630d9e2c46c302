namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia.Sources {
	/// <summary>
	/// JalraliaCardWhite capture source.
	/// </summary>
	public class JalraliaCardWhite : JalraliaCaptureSource {
		/// <summary>
		/// Constructs a new Jalralia CardWhite object.
		/// </summary>
		public JalraliaCardWhite() : base( JalraliaCaptureSourceType.JalraliaCardWhite ) {
		}
	}
}

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia.Sources {
	/// <summary>
	/// JalraliaADF capture source.
	/// </summary>
	public class JalraliaADF : JalraliaCaptureSource {
		/// <summary>
		/// Constructs a new Jalralia ADF object.
		/// </summary>
		public JalraliaADF() : base( JalraliaCaptureSourceType.JalraliaADF ) {
		}
	}
}

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia.Sources {
	/// <summary>
	/// JalraliaConnect capture source.
	/// </summary>
	public class JalraliaConnect : JalraliaCaptureSource {
		/// <summary>
		/// Constructs a new Jalralia Connect object.
		/// </summary>
		public JalraliaConnect() : base( JalraliaCaptureSourceType.JalraliaConnect ) {
		}
	}
}

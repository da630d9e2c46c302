namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia.Sources {
	/// <summary>
	/// JalraliaMobileSilver capture source.
	/// </summary>
	public class JalraliaMobileSilver : JalraliaCaptureSource {
		/// <summary>
		/// Constructs a new Jalralia MobileSilver object.
		/// </summary>
		public JalraliaMobileSilver() : base( JalraliaCaptureSourceType.JalraliaMobileSilver ) {
		}
	}
}

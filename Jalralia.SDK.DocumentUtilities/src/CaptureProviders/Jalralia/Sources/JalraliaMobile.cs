namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia.Sources {
	/// <summary>
	/// JalraliaMobile capture source.
	/// </summary>
	public class JalraliaMobile : JalraliaCaptureSource {
		/// <summary>
		/// Constructs a new Jalralia Mobile object.
		/// </summary>
		public JalraliaMobile() : base( JalraliaCaptureSourceType.JalraliaMobile ) {
		}
	}
}

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia.Sources {
	/// <summary>
	/// JalraliaMobile2008 capture source.
	/// </summary>
	public class JalraliaMobile2008 : JalraliaCaptureSource {
		/// <summary>
		/// Constructs a new Jalralia Mobile2008 object.
		/// </summary>
		public JalraliaMobile2008() : base( JalraliaCaptureSourceType.JalraliaMobile2008 ) {
		}
	}
}

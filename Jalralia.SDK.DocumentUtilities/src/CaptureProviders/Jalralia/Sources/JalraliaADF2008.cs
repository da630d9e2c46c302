namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia.Sources {
	/// <summary>
	/// JalraliaADF2008 capture source.
	/// </summary>
	public class JalraliaADF2008 : JalraliaCaptureSource {
		/// <summary>
		/// Constructs a new Jalralia ADF2008 object.
		/// </summary>
		public JalraliaADF2008() : base( JalraliaCaptureSourceType.JalraliaADF2008 ) {
		}
	}
}

using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia.Sources;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia {
	/// <summary>
	/// Represents the JALRALIA capture provider.
	/// </summary>
	public class JalraliaCaptureProvider : CaptureProvider<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCaptureSourceCollection, IJalraliaCapturePage, IJalraliaCaptureSourceResult>, IJalraliaCaptureProvider {
		/// <summary>
		/// Constructor for JALRALIA capture provider.
		/// </summary>
		public JalraliaCaptureProvider() : base( "Jalralia Capture Provider", new JalraliaCaptureSourceCollection() ) {
			// add all capture sources in library
			// JALRALIA ADF
			this.AddCaptureSource( new JalraliaADF(), new JalraliaCaptureSourceEqualityComparer() );
			// Jalralia Connect
			this.AddCaptureSource( new JalraliaConnect(), new JalraliaCaptureSourceEqualityComparer() );
			// Jalralia ADF2008
			this.AddCaptureSource( new JalraliaADF2008(), new JalraliaCaptureSourceEqualityComparer() );
			// Jalralia Mobile
			this.AddCaptureSource( new JalraliaMobile(), new JalraliaCaptureSourceEqualityComparer() );
			// Jalralia Mobile 2008
			this.AddCaptureSource( new JalraliaMobile2008(), new JalraliaCaptureSourceEqualityComparer() );
			// Jalralia Mobile Silver
			this.AddCaptureSource( new JalraliaMobileSilver(), new JalraliaCaptureSourceEqualityComparer() );
			// Jalralia Card Silver
			this.AddCaptureSource( new JalraliaCardSilver(), new JalraliaCaptureSourceEqualityComparer() );
			// Jalralia Card White
			this.AddCaptureSource( new JalraliaCardWhite(), new JalraliaCaptureSourceEqualityComparer() );
		}

		/// <summary>
		/// Notify the manager a JALRALIA device has been connected.
		/// </summary>
		/// <param name="device">Device connected</param>
		public override void NotifyDeviceConnected( IDevice device ) {
			// Devices with no matching source in the collection are ignored without raising any
			// event.
			IJalraliaCaptureSource source = this.CaptureSources[device];
			if ( null == source ) {
				return;
			}

			// The source is told first so that handlers of the connection event see it already
			// updated.
			source.NotifyDeviceConnected( device );
			this.RaiseConnectionChangeEvent( source, true );
		}

		/// <summary>
		/// Notify the manager a JALRALIA device has been removed.
		/// </summary>
		/// <param name="device">Device removed</param>
		public override void NotifyDeviceRemoved( IDevice device ) {
			IJalraliaCaptureSource source = this.CaptureSources[device];
			if ( null == source ) {
				return;
			}

			// The source is updated before the removal event is raised, matching the order used on
			// connection.
			source.NotifyDeviceRemoved( device );
			this.RaiseConnectionChangeEvent( source, false );
		}

		/// <summary>
		/// Stub so JalraliaCaptureProvider can't be disposed
		/// </summary>
		public override void Dispose() {
			// We should never dispose static JalraliaCaptureProvider
			// Its for the user to enumerate and use when connected
		}
	}
}

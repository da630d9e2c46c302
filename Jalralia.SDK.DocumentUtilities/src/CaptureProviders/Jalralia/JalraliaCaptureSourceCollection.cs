using System;

using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;

using Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia.Sources;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia {
	/// <summary>
	/// Represents the JALRALIA capture source collection.
	/// </summary>
	public class JalraliaCaptureSourceCollection : CaptureSourceCollection<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>, IJalraliaCaptureSourceCollection {
		/// <summary>
		/// Get a capture source by device.
		/// </summary>
		/// <param name="device">Device to find source for</param>
		/// <returns>Jalralia capture source or null if not found</returns>
		public IJalraliaCaptureSource this[IDevice device] {
			get {
				lock ( m_sourceLock ) {
					if ( device == null ) {
						throw new NullReferenceException( "The device provided cannot be null." );
					}

					var enumerator = this.InternalList.GetEnumerator();
					while ( enumerator.MoveNext() ) {
						// A source is matched on vendor id and product id only; the first match in
						// list order is returned.
						if ( enumerator.Current.Device.VendorId.CompareTo( device.VendorId ) == 0 && enumerator.Current.Device.ProductId.CompareTo( device.ProductId ) == 0 ) {
							return enumerator.Current;
						}
					}

					return null;
				}
			}
		}

		/// <summary>
		/// Get a capture source by type.
		/// </summary>
		/// <param name="type">Capture source type</param>
		/// <returns>Capture source object or null if not found</returns>
		public IJalraliaCaptureSource this[JalraliaCaptureSourceType type] {
			get {
				lock ( m_sourceLock ) {
					// Unknown is refused because no source should be looked up by it; the
					// exception type is kept as callers may depend on it.
					if ( type == JalraliaCaptureSourceType.Unknown ) {
						throw new NullReferenceException( "The device type provided cannot be unknown." );
					}

					var enumerator = this.InternalList.GetEnumerator();
					while ( enumerator.MoveNext() ) {
						if ( enumerator.Current.SourceType == type ) {
							return enumerator.Current;
						}
					}

					return null;
				}
			}
		}

		/// <summary>
		/// JALRALIA Capture Source Collection constructor.
		/// </summary>
		public JalraliaCaptureSourceCollection() : base() {
		}
	}
}

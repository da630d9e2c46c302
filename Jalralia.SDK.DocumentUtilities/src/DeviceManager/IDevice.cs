/*
 * A connected device's identity: vendor, product, driver key and name; disposable.
 */
using System;

namespace Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager
{
	public interface IDevice
		: IDisposable
	{
		string VendorId { get; }
        string ProductId { get; }
        string DriverKey { get; }
        string Name { get; }
	}
}

/*
 * Holds known devices, the IDeviceReceiver instances registered through ConnectReceiver, and
 * device class GUIDs added or removed through the filter methods.
 */
using System;
using System.Collections.Generic;

namespace Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager
{
	public interface IDeviceManager
		: IDisposable
	{
		void ConnectReceiver(IDeviceReceiver receiver);
		void DisconnectReceiver(IDeviceReceiver receiver);


		void AddDeviceClassFilter(Guid deviceClass);
		void RemoveDeviceClassFilter(Guid deviceClass);

		ICollection<Guid> DeviceClassFilters { get; }
		ICollection<IDeviceReceiver> DeviceReceivers { get; }
        ICollection<IDevice> Devices { get; }
    }
}

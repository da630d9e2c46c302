/*
 * Device arrival, removal, suspend and resume callbacks; capture providers and sources implement
 * this.
 */
namespace Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager
{
	public interface IDeviceReceiver
	{
		void NotifyDeviceConnected(IDevice device);
		void NotifyDeviceRemoved(IDevice device);
		void NotifySystemSuspend();
		void NotifySystemResume();
	}
}

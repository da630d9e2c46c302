namespace Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager
{
	/// <summary>
	/// Defines a Device event
	/// </summary>
	public enum NCDeviceEvent
	{
		/// <summary>
		/// These values line up with the methods of IDeviceReceiver.
		/// </summary>
		SystemSuspend,
		SystemResume,
		DeviceConnected,
		DeviceRemoved
	}
}

/*
 * Carries one device and what happened to it, both fixed when the event arguments are created.
 */
using System;

namespace Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager
{
    /// <summary>
    /// A device event: the device it concerns and what happened.
    /// </summary>
    public class DeviceEventArgs : EventArgs
    {
        public DeviceEventArgs(IDevice device, NCDeviceEvent eventType)
        {
            m_device = device;
            m_eventType = eventType;
        }

        public IDevice Device
        {
            get { return m_device; }
        }

        public NCDeviceEvent EventType
        {
            get { return m_eventType; }
        }

        /// <summary>
        /// Readonly and set only in the constructor, so the arguments cannot change after they are
        /// raised.
        /// </summary>
        private readonly IDevice m_device;
        private readonly NCDeviceEvent m_eventType;
    }
}

using Jalralia.SDK.Common;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Jalralia.SDK.DocumentUtilities;

namespace Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager
{
    /// <summary>
    /// Wraps a native device manager. The native side reports device events through a callback, and
    /// this class keeps the list of connected devices and passes each event to every receiver and
    /// to OnDeviceEvent.
    /// </summary>
    public class DeviceManager : IDeviceManager
    {
        /// <summary>GUID definition of a Class / device  interface of any imaging based device</summary>
        /// <seealso cref="http://msdn.microsoft.com/en-us/library/ms791841.aspx#gcamera"/>
        public static readonly Guid GUID_DEVINTERFACE_IMAGE = new Guid("{6BDD1FC6-810F-11D0-BEC7-08002BE2092F}");
        /// <summary>GUID definition of a Class / device interface of any usb based device</summary>
        /// <seealso cref="http://msdn.microsoft.com/en-us/library/bb164271.aspx#usb_usb_device_setup"/>
        public static readonly Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("{A5DCBF10-6530-11D2-901F-00C04FB951ED}");

        #region IDeviceManager Members

        public event EventHandler<DeviceEventArgs> OnDeviceEvent;

        /// <summary>
        /// Adding a receiver that is already in the list does nothing. A new receiver is told at
        /// once about every device already known, so it starts with the same view as receivers
        /// added earlier.
        /// </summary>
        public void ConnectReceiver(IDeviceReceiver receiver)
        {
            if (null == receiver)
            {
                throw new NullReferenceException("The receiver cannot be null.");
            }

            // The device callback also takes this lock first, so no device event can reach the new
            // receiver while the known devices are being replayed to it. The receiver lock is
            // always taken before the device lock, in both places.
            lock (m_receiverLock)
            {
                // The == here compares IDeviceReceiver references, so only the same object counts
                // as a duplicate.
                foreach (IDeviceReceiver r in m_deviceReceivers)
                {
                    if (r == receiver)
                    {
                        return;
                    }
                }
                m_deviceReceivers.Add(receiver);

                lock (m_deviceLock)
                {
                    foreach (IDevice d in m_devices)
                    {
                        receiver.NotifyDeviceConnected(d);
                    }
                }
            }
        }

        /// <summary>
        /// Removing a receiver that is not in the list does nothing. The loop stops right after
        /// Remove because changing the list ends the enumeration.
        /// </summary>
        public void DisconnectReceiver(IDeviceReceiver receiver)
        {
            if (null == receiver)
            {
                throw new NullReferenceException("The receiver cannot be null.");
            }

            lock (m_receiverLock)
            {
                foreach (IDeviceReceiver r in m_deviceReceivers)
                {
                    if (r == receiver)
                    {
                        m_deviceReceivers.Remove(receiver);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// An empty Guid is rejected. A filter already in the list is not sent to the native side a
        /// second time.
        /// </summary>
        public void AddDeviceClassFilter(Guid deviceClass)
        {
            if (Guid.Empty == deviceClass)
            {
                throw new ArgumentException("The device class cannot be empty.", "deviceClass");
            }

            JalraliaInteropWrapper.JalraliaInteropError err;
            lock (m_filterLock)
            {
                foreach (Guid g in m_deviceClassFilters)
                {
                    if (g == deviceClass)
                    {
                        return;
                    }
                }
                // The Guid is added to the managed list only after the native call returns and its
                // status has gone through HandleInteropError, so the list follows what the native
                // side accepted.
                err = DocumentUtilitiesInterop.Instance.ncAddDeviceClassFilter(m_interopObj, deviceClass);
                DocumentUtilitiesInterop.Instance.HandleInteropError(err);

                m_deviceClassFilters.Add(deviceClass);
            }
        }

        /// <summary>
        /// Removing a filter that is not in the list does nothing and makes no native call. The
        /// loop breaks after Remove because the list has changed under the enumerator.
        /// </summary>
        public void RemoveDeviceClassFilter(Guid deviceClass)
        {
            if (Guid.Empty == deviceClass)
            {
                throw new ArgumentException("The device class cannot be empty.", "deviceClass");
            }

            JalraliaInteropWrapper.JalraliaInteropError err;
            lock (m_filterLock)
            {
                foreach (Guid g in m_deviceClassFilters)
                {
                    if (g == deviceClass)
                    {
                        err = DocumentUtilitiesInterop.Instance.ncRemoveDeviceClassFilter(m_interopObj, deviceClass);
                        DocumentUtilitiesInterop.Instance.HandleInteropError(err);
                        m_deviceClassFilters.Remove(g);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so callers see later changes. Access
        /// through it takes none of this class's locks.
        /// </summary>
        public ICollection<Guid> DeviceClassFilters
        {
            get
            {
                return m_deviceClassFilters;
            }
        }

        public ICollection<IDeviceReceiver> DeviceReceivers
        {
            get
            {
                return m_deviceReceivers;
            }
        }

        public ICollection<IDevice> Devices
        {
            get
            {
                return m_devices;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// The native handle is released at most once. It is set to zero afterwards, so a second
        /// Dispose, or the finalizer after Dispose, skips the native call.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Release unmanaged resources. If disposing is false, only the following code is executed.
            if (IntPtr.Zero != m_interopObj)
            {
                DocumentUtilitiesInterop.Instance.ncDisposeDeviceManager(m_interopObj);
                m_interopObj = IntPtr.Zero;
            }

            if (disposing)
            {
                // No managed resources to release
                GC.SuppressFinalize(this);
            }
        }

        // Use C# destructor syntax for finalization code.  This destructor will run only if the Dispose method does not get called.
        ~DeviceManager()
        {
            Dispose(false);
        }
        #endregion

        #region Private Data
        /// <summary>
        /// The delegate is kept in a field so it stays reachable for as long as this object. The
        /// native side holds only a function pointer to it, and that pointer must not outlive the
        /// delegate.
        /// </summary>
        private DocumentUtilitiesInterop.ncDeviceManagerCallback m_eventCallback;
        private IntPtr m_interopObj = IntPtr.Zero;
        /// <summary>
        /// These locks are static, so all DeviceManager instances share them and their operations
        /// wait on each other.
        /// </summary>
        private static readonly Object m_filterLock = new Object();
        private static readonly Object m_receiverLock = new Object();
        private static readonly Object m_deviceLock = new Object();

        private ICollection<Guid> m_deviceClassFilters;
        private ICollection<IDeviceReceiver> m_deviceReceivers;
        private List<IDevice> m_devices;
        #endregion

        #region Constructors
        public DeviceManager()
        {
            // The delegate has to exist before the native object is created, because it is passed
            // into the create call.
            m_eventCallback = new DocumentUtilitiesInterop.ncDeviceManagerCallback(__DeviceEventCallback);
            m_interopObj = DocumentUtilitiesInterop.Instance.ncCreateDeviceManager(m_eventCallback);

            m_deviceClassFilters = new List<Guid>();
            m_deviceReceivers = new List<IDeviceReceiver>();
            m_devices = new List<IDevice>();
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Called from native code with four UTF-16 string pointers. A Device is built for every
        /// event type, including suspend and resume. The receiver lock is held for the whole
        /// dispatch, so receivers and OnDeviceEvent handlers run under it and no other thread
        /// changes the receiver list mid-loop.
        /// </summary>
        private void __DeviceEventCallback(NCDeviceEvent eventType, IntPtr vid, IntPtr pid, IntPtr name, IntPtr driverKey)
        {
            lock (m_receiverLock)
            {

                // Marshal.PtrToStringUni returns null for a zero pointer, so any of these fields
                // can be null.
                String sVendorId = Marshal.PtrToStringUni(vid);
                String sProductId = Marshal.PtrToStringUni(pid);
                String sName = Marshal.PtrToStringUni(name);
                String sDriverKey = Marshal.PtrToStringUni(driverKey);

                Device device = new Device(sVendorId, sProductId, sName, sDriverKey);
                if (NCDeviceEvent.DeviceConnected == eventType)
                {
                    lock (m_deviceLock)
                    {
                        m_devices.Add(device);
                    }
                }
                else if (NCDeviceEvent.DeviceRemoved == eventType)
                {
                    lock (m_deviceLock)
                    {
                        // Removal matches on vendor id, product id and driver key, and removes at
                        // most one entry: that very entry, since two devices of one model are equal.
                        foreach (IDevice d in m_devices)
                        {
                            if (d.ProductId.CompareTo(device.ProductId) == 0 &&
                                d.VendorId.CompareTo(device.VendorId) == 0 &&
                                d.DriverKey == device.DriverKey)
                            {
                                m_devices.RemoveAll(entry => ReferenceEquals(entry, d));
                                break;
                            }
                        }
                    }
                }

                // Receivers are notified in the order they were connected, from a copy of the list,
                // so a receiver may disconnect itself while it is told. Event types other than
                // these four are not passed to receivers, but they are still raised through
                // OnDeviceEvent below.
                foreach (IDeviceReceiver r in new List<IDeviceReceiver>(m_deviceReceivers))
                {
                    switch (eventType)
                    {
                        case NCDeviceEvent.DeviceConnected:
                            r.NotifyDeviceConnected(device);
                            break;
                        case NCDeviceEvent.DeviceRemoved:
                            r.NotifyDeviceRemoved(device);
                            break;
                        case NCDeviceEvent.SystemResume:
                            r.NotifySystemResume();
                            break;
                        case NCDeviceEvent.SystemSuspend:
                            r.NotifySystemSuspend();
                            break;
                    }
                }

                if (null != OnDeviceEvent)
                {
                    OnDeviceEvent(this, new DeviceEventArgs(device, eventType));
                }
            }
        }

        #endregion
    }
}

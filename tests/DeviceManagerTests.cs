/*
 * Drives DeviceManager through the device folders. Writing or deleting a description file stands
 * for plugging or pulling a device, and the watcher reports the change. Each test records what a
 * Receiver and the OnDeviceEvent handler hear. It waits with Eventually for changes that must
 * appear, and uses Settle before checking that a change did not appear. The tests cover class
 * filters, two devices of the same model, a receiver that leaves from inside its own callback, and
 * a receiver that connects after a device is already present.
 */
using System.Collections.Generic;
using System.Linq;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
using Xunit;

namespace Jalralia.SDK.Tests
{
    public class DeviceManagerTests
    {
        /// <summary>
        /// Keeps every notification as text in arrival order. Notifications arrive on the watcher's
        /// thread, so the list is only touched under its own lock. A device's text is its ToString,
        /// which these tests expect as vid_pid, for example "04A9_1905".
        /// </summary>
        private class Receiver : IDeviceReceiver
        {
            public readonly List<string> Heard = new List<string>();
            /// <summary>
            /// When set, the receiver disconnects itself from this manager inside its connect
            /// notification.
            /// </summary>
            public DeviceManager LeaveOnConnect;
            public void NotifyDeviceConnected(IDevice device) { lock (Heard) Heard.Add("connected " + device); LeaveOnConnect?.DisconnectReceiver(this); }
            public void NotifyDeviceRemoved(IDevice device) { lock (Heard) Heard.Add("removed " + device); }
            public void NotifySystemSuspend() { lock (Heard) Heard.Add("suspend"); }
            public void NotifySystemResume() { lock (Heard) Heard.Add("resume"); }
            public bool Has(string what) { lock (Heard) return Heard.Contains(what); }
        }

        [Fact]
        public void TellsReceiversWhenAFilteredDeviceComesAndGoes()
        {
            var folders = new DeviceFolders();
            using (var manager = new DeviceManager())
            {
                var receiver = new Receiver();
                var events = new List<NCDeviceEvent>();
                manager.OnDeviceEvent += (sender, e) => { lock (events) events.Add(e.EventType); };
                manager.AddDeviceClassFilter(DeviceManager.GUID_DEVINTERFACE_USB_DEVICE);
                manager.ConnectReceiver(receiver);

                folders.Plug("scanner", "04A9", "1905", "Scanner");
                Assert.True(DeviceFolders.Eventually(() => receiver.Has("connected 04A9_1905")));
                Assert.Equal("Scanner", manager.Devices.Single().Name);
                var scanner = (Device)manager.Devices.Single();
                // Both the == operator and Equals(IDevice) must return false when a real device is
                // compared with null.
                Assert.False(scanner == null);
                Assert.False(scanner.Equals((IDevice)null));

                // A second scanner of the same model comes and goes; the first stays listed.
                folders.Plug("scanner2", "04A9", "1905", "Scanner");
                // The second scanner has the same vid and pid as the first, so its receiver string
                // is identical and only the event count shows that it arrived.
                Assert.True(DeviceFolders.Eventually(() => { lock (events) return events.Count == 2; }));
                folders.Pull("scanner2");
                Assert.True(DeviceFolders.Eventually(() => { lock (events) return events.Count == 3; }));
                // The remaining device is identified by its driver key, which Plug builds as
                // "key-" plus the file name. This shows that the right one of the two look-alikes
                // was removed.
                Assert.Equal("key-scanner", manager.Devices.Single().DriverKey);
                folders.Pull("scanner");
                Assert.True(DeviceFolders.Eventually(() => { lock (events) return events.Count == 4; }));

                Assert.True(receiver.Has("removed 04A9_1905"));
                Assert.Empty(manager.Devices);
                // The expected order is two connects, then two removals.
                lock (events) Assert.Equal(new[] { NCDeviceEvent.DeviceConnected, NCDeviceEvent.DeviceConnected, NCDeviceEvent.DeviceRemoved, NCDeviceEvent.DeviceRemoved }, events.ToArray());
            }
        }

        [Fact]
        public void OnlyFilteredClassesAreReportedUntilTheirFilterIsRemoved()
        {
            var folders = new DeviceFolders();
            using (var manager = new DeviceManager())
            {
                var receiver = new Receiver();
                manager.AddDeviceClassFilter(DeviceManager.GUID_DEVINTERFACE_USB_DEVICE);
                manager.ConnectReceiver(receiver);
                // The camera is plugged with the image class while only the USB filter is set, so
                // nothing may be reported.
                folders.Plug("camera", "0001", "0002", "Camera", DeviceFolders.ImageClass);
                DeviceFolders.Settle();
                Assert.Empty(receiver.Heard);

                manager.AddDeviceClassFilter(DeviceManager.GUID_DEVINTERFACE_IMAGE);
                // The camera is already present, so adding its class filter alone must report it,
                // without plugging it again.
                Assert.True(DeviceFolders.Eventually(() => receiver.Has("connected 0001_0002")));
                manager.RemoveDeviceClassFilter(DeviceManager.GUID_DEVINTERFACE_IMAGE);
                folders.Pull("camera");
                // The removal comes after the filter is gone, so it must stay silent; Settle gives
                // the watcher time to report it if it were going to.
                DeviceFolders.Settle();

                Assert.False(receiver.Has("removed 0001_0002"));
            }
        }

        [Fact]
        public void ALateReceiverHearsOfDevicesThereAndADisconnectedOneHearsNothing()
        {
            var folders = new DeviceFolders();
            using (var manager = new DeviceManager())
            {
                var early = new Receiver();
                // This receiver disconnects itself inside its first notification, which checks
                // that changing the receiver list during a callback does not stop delivery to
                // early.
                var leaving = new Receiver { LeaveOnConnect = manager };
                manager.AddDeviceClassFilter(DeviceManager.GUID_DEVINTERFACE_USB_DEVICE);
                manager.ConnectReceiver(leaving);
                manager.ConnectReceiver(early);
                folders.Plug("scanner", "04A9", "1905", "Scanner");
                Assert.True(DeviceFolders.Eventually(() => early.Has("connected 04A9_1905")));

                var late = new Receiver();
                manager.ConnectReceiver(late);
                manager.DisconnectReceiver(early);
                // The test expects the watcher to report an empty file named suspend as a system
                // suspend.
                folders.Touch("suspend");

                Assert.True(DeviceFolders.Eventually(() => late.Has("suspend")));
                // The late receiver is first told about the device that was already present when
                // it connected, and only then about the suspend.
                Assert.Equal("connected 04A9_1905", late.Heard.First());
                // early was disconnected before the suspend, so it must not hear of it.
                Assert.False(early.Has("suspend"));
            }
        }
    }
}

/*
 * Runs the ADF capture source of JalraliaCaptureProvider against the device folders. The provider
 * is connected to a DeviceManager as its receiver, and plugging the ADF file makes the source
 * available. Each test then loads the source, runs Acquire, Cancel or Calibrate, and checks the
 * pages and results gathered by the handlers set in the constructor. The assertions run right
 * after Acquire returns, so they expect every page event and completion event of a run to be
 * raised before Acquire returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
using Xunit;

namespace Jalralia.SDK.Tests
{
    public class JalraliaCaptureTests : IDisposable
    {
        /// <summary>
        /// Declared first because field initializers run in order, so the folder environment
        /// variables are set before the manager and provider are created.
        /// </summary>
        private readonly DeviceFolders m_folders = new DeviceFolders();
        private readonly DeviceManager m_manager = new DeviceManager();
        private readonly JalraliaCaptureProvider m_provider = new JalraliaCaptureProvider();
        private readonly List<IJalraliaCapturePage> m_pages = new List<IJalraliaCapturePage>();
        private readonly List<IJalraliaCaptureSourceResult> m_results = new List<IJalraliaCaptureSourceResult>();
        private readonly IJalraliaCaptureSource m_adf;

        public JalraliaCaptureTests()
        {
            m_manager.AddDeviceClassFilter(DeviceManager.GUID_DEVINTERFACE_USB_DEVICE);
            m_manager.ConnectReceiver(m_provider);
            // The ADF source exists before any device is plugged; its IsAvailable follows the
            // device.
            m_adf = m_provider.CaptureSources[JalraliaCaptureSourceType.JalraliaADF];
            m_adf.OnAcquirePageComplete += (sender, e) => m_pages.Add(e.Page);
            m_adf.OnAcquireComplete += (sender, e) => m_results.Add(e.Result);
        }

        public void Dispose()
        {
            // Unloads the source before the manager is disposed.
            m_adf.Unload();
            m_manager.Dispose();
        }

        private void PlugAndLoad()
        {
            m_folders.PlugAdf();
            // Load needs the device to be present; without it, Load throws
            // InvalidOperationException, as the calibration test shows.
            Assert.True(DeviceFolders.Eventually(() => m_adf.IsAvailable));
            m_adf.Load();
        }

        [Fact]
        public void ASourceComesWithItsDeviceAndScansTheFeeder()
        {
            var connections = new List<bool>();
            m_provider.OnSourceConnectionChange += (sender, e) => { lock (connections) connections.Add(e.Connected); };
            m_folders.AddSheets(3);
            PlugAndLoad();
            // A second run started when the first completes numbers its pages from 1 again.
            m_adf.OnAcquireComplete += (sender, e) => { if (m_results.Count == 1) m_adf.Acquire(); };

            // The second run is started by the handler added above, which runs after the
            // constructor's handler. At that point m_results holds one result, so only one extra
            // run starts. The expected page numbers show that the second run reads the same three
            // sheets again.
            m_adf.Acquire();
            // Pulling the device ends its availability and reports a disconnect after the connect.
            m_folders.Pull("adf");

            Assert.Equal(new[] { 1, 2, 3, 1, 2, 3 }, m_pages.Select(page => page.PageNumber).ToArray());
            Assert.All(m_pages, page => Assert.NotEmpty(page.FrontImage));
            Assert.Equal(new[] { CaptureSourceResult.Success, CaptureSourceResult.Success }, m_results.Select(result => result.ResultType).ToArray());
            Assert.True(DeviceFolders.Eventually(() => !m_adf.IsAvailable));
            lock (connections) Assert.Equal(new[] { true, false }, connections.ToArray());
        }

        [Fact]
        public void FeederOffTakesOneSheetAndDuplexTakesThemInPairs()
        {
            m_folders.AddSheets(3);
            PlugAndLoad();

            // With the feeder off, only one sheet is scanned.
            m_adf.Settings.Feeder.CurrentValue = false;
            m_adf.Acquire();
            m_adf.Settings.Feeder.CurrentValue = true;
            m_adf.Settings.Duplex.CurrentValue = true;
            m_adf.Acquire();

            // The first run gives page 1. In the duplex run, sheets 1 and 2 make page 1 front and
            // rear, and sheet 3 alone makes page 2 with no rear image.
            Assert.Equal(new[] { 1, 1, 2 }, m_pages.Select(page => page.PageNumber).ToArray());
            Assert.Null(m_pages[0].RearImage);
            Assert.NotNull(m_pages[1].RearImage);
            Assert.Null(m_pages[2].RearImage);
        }

        [Fact]
        public void AnEmptyFeederAndACancelMapToTheirResults()
        {
            PlugAndLoad();
            // Nothing is in the feed yet, so this run ends with NoPaper.
            m_adf.Acquire();
            m_folders.AddSheets(3);
            // Cancelling from the first page's event stops the run after that page.
            m_adf.OnAcquirePageComplete += (sender, e) => m_adf.Cancel();
            m_adf.Acquire();

            Assert.Equal(JalraliaResultCode.NoPaper, m_results[0].Code);
            Assert.Equal(CaptureSourceResult.Failure, m_results[0].ResultType);
            Assert.Single(m_pages);
            Assert.Equal(CaptureSourceResult.Cancelled, m_results[1].ResultType);
        }

        [Fact]
        public void CalibrationButtonsAndAnAbsentDevice()
        {
            // No device is plugged yet, so Load must throw.
            Assert.Throws<InvalidOperationException>(() => m_adf.Load());
            PlugAndLoad();
            var during = JalraliaCaptureSourceOperationType.None;
            var buttons = new List<JalraliaCaptureSourceButton>();
            // Captures the operation while the completion event is raised, to compare it with the
            // value after Calibrate returns.
            m_adf.OnCalibrationComplete += (sender, e) => during = m_adf.CurrentOperation;
            m_adf.OnButtonPressed += (sender, e) => { lock (buttons) buttons.Add(e.Button); };

            Assert.False(m_adf.IsCalibrated);
            m_adf.Calibrate();
            // The test expects an empty file named scan to be reported as the scan button. The
            // watcher reports it on its own thread, hence the wait.
            m_folders.Touch("scan");

            Assert.True(m_adf.IsCalibrated);
            Assert.Equal(JalraliaCaptureSourceOperationType.Calibrate, during);
            Assert.Equal(JalraliaCaptureSourceOperationType.None, m_adf.CurrentOperation);
            Assert.True(DeviceFolders.Eventually(() => { lock (buttons) return buttons.Contains(JalraliaCaptureSourceButton.Scan); }));
        }
    }
}

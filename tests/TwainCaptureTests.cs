/*
 * Tests the TWAIN capture provider against a real form and device folders, with sources named by
 * an environment variable. The constructor builds the provider around the form and connects it to
 * a device manager limited to USB devices. LoadedAdf wires the page and completion events, plugs
 * the ADF, waits until it is available and then loads it. The tests check the transfer-count
 * limit, the failure result for an empty feeder, lookup by an equal identity and that only a
 * source's own device makes it available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
using Xunit;

namespace Jalralia.SDK.Tests
{
    /// <summary>
    /// Opens a real window, so the tests run under Xvfb.
    /// </summary>
    public class TwainCaptureTests : IDisposable
    {
        private class TwainForm : Form, ITwainWindow
        {
            /// <summary>
            /// Null until LoadedAdf assigns it, so PreFilterMessage returns false for every message
            /// before a source is loaded.
            /// </summary>
            public ITwainCaptureSource Source;
            public bool IsFiltering { get; set; }
            public bool PreFilterMessage(ref Message message) { return Source != null && Source.PreFilterMessage(ref message); }
        }

        private readonly DeviceFolders m_folders = new DeviceFolders();
        private readonly TwainForm m_form = new TwainForm();
        private readonly DeviceManager m_manager = new DeviceManager();
        private readonly TwainCaptureProvider m_provider;
        private readonly List<ITwainCapturePage> m_pages = new List<ITwainCapturePage>();
        private readonly List<ITwainCaptureSourceResult> m_results = new List<ITwainCaptureSourceResult>();
        /// <summary>
        /// Holds one IsFiltering snapshot per page event, so a test can assert that filtering was
        /// on during each page and off once acquisition ended.
        /// </summary>
        private readonly List<bool> m_filteringDuringPages = new List<bool>();

        public TwainCaptureTests()
        {
            // Set before the provider is built; the first test expects CaptureSources to list
            // exactly these two names in this order.
            Environment.SetEnvironmentVariable("JALRALIA_TWAIN_SOURCES", "Jalralia ADF TWAIN;Other Scanner TWAIN");
            m_provider = new TwainCaptureProvider(m_form, new TwainIdentity { ProductName = "Tests" });
            m_manager.AddDeviceClassFilter(DeviceManager.GUID_DEVINTERFACE_USB_DEVICE);
            m_manager.ConnectReceiver(m_provider);
        }

        public void Dispose()
        {
            m_manager.Dispose();
            m_provider.Dispose();
            m_form.Dispose();
        }

        private ITwainCaptureSource LoadedAdf()
        {
            ITwainCaptureSource source = m_provider.CaptureSources["Jalralia ADF TWAIN"];
            m_form.Source = source;
            // Handlers are attached before Load and Acquire so no page or completion event is
            // missed.
            source.OnAcquirePageComplete += (sender, e) => { m_pages.Add(e.Page); m_filteringDuringPages.Add(m_form.IsFiltering); };
            // Each completion adds one entry, so the tests' Single() calls assert that acquisition
            // completed exactly once.
            source.OnAcquireComplete += (sender, e) => m_results.Add((ITwainCaptureSourceResult)e.Result);
            m_folders.PlugAdf();
            // Availability is polled rather than checked once, and Load runs only after the
            // plugged ADF has been seen.
            Assert.True(DeviceFolders.Eventually(() => source.IsAvailable));
            source.Load();
            return source;
        }

        [Fact]
        public void ListsTheSourcesAndScansNoMoreThanTheTransferCount()
        {
            m_folders.AddSheets(3);
            ITwainCaptureSource source = LoadedAdf();

            // With 3 sheets fed and a transfer count of 2, the expected outcome is 2 pages and a
            // Success code, not 3 pages.
            source.Settings.TransferCount.CurrentValue = 2;
            source.Acquire();

            Assert.Equal(new[] { "Jalralia ADF TWAIN", "Other Scanner TWAIN" }, m_provider.CaptureSources.Select(s => s.Name).ToArray());
            Assert.NotEqual(0U, m_provider.ApplicationIdentity.Id);
            Assert.Equal(2, m_pages.Count);
            Assert.Equal(TwainReturnCode.Success, m_results.Single().Code);
            Assert.All(m_filteringDuringPages, Assert.True);
            Assert.False(m_form.IsFiltering);
        }

        [Fact]
        public void AnEmptyFeederGivesAnErrorResult()
        {
            // No sheets are added here, so the feeder is empty.
            ITwainCaptureSource source = LoadedAdf();

            source.Acquire();

            Assert.Empty(m_pages);
            Assert.Equal(CaptureSourceResult.Failure, m_results.Single().ResultType);
            Assert.NotEqual(TwainReturnCode.Success, m_results.Single().Code);
        }

        [Fact]
        public void SourcesAreFoundByIdentityAndOnlyTheirOwnDeviceMakesThemAvailable()
        {
            ITwainCaptureSource other = m_provider.CaptureSources["Other Scanner TWAIN"];
            ITwainCaptureSource adf = m_provider.CaptureSources["Jalralia ADF TWAIN"];

            m_folders.PlugAdf();
            Assert.True(DeviceFolders.Eventually(() => adf.IsAvailable));
            // Pulled only after it was confirmed available, so the final assertion sees a real
            // change back to unavailable.
            m_folders.Pull("adf");

            // Copies every public property of the other source's identity into a new instance, so
            // the lookup is given an equal but separate object.
            var equalIdentity = new TwainIdentity();
            foreach (var property in typeof(TwainIdentity).GetProperties())
                property.SetValue(equalIdentity, property.GetValue(other.Identity));
            // Assert.Same shows the identity indexer matches by property values rather than by
            // reference.
            Assert.Same(other, m_provider.CaptureSources[equalIdentity]);
            // Only the ADF was plugged, so the other source must stay unavailable.
            Assert.False(other.IsAvailable);
            Assert.True(DeviceFolders.Eventually(() => !adf.IsAvailable));
        }
    }
}

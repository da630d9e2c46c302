/*
 * Checks three rules of the capture types without loading the native library. NamedProvider gives
 * a provider only a name and an empty Jalralia source collection, so the provider collection can
 * be looked up by name. NullFactory returns null for every setting, and FactorySettings passes it
 * to the CaptureSourceSettings constructor. The device test builds devices from two identifiers, a
 * name and a key.
 */
using System;
using System.Collections.Generic;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
using Xunit;

namespace Jalralia.SDK.Tests
{
    /// <summary>
    /// Rules of the capture types that run without the native library.
    /// </summary>
    public class CaptureRulesTests
    {
        /// <summary>
        /// The smallest concrete provider: a name, an empty Jalralia source collection and a
        /// Dispose that does nothing.
        /// </summary>
        private class NamedProvider : CaptureProvider<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCaptureSourceCollection, IJalraliaCapturePage, IJalraliaCaptureSourceResult>
        {
            public NamedProvider(string name) : base(name, new JalraliaCaptureSourceCollection()) { }
            public override void Dispose() { }
        }

        /// <summary>
        /// Every create method returns null, which drives the failure checked in
        /// SettingsRefuseAFactoryThatReturnsNull.
        /// </summary>
        private class NullFactory : CaptureSourceSettingsFactory
        {
            public override Duplex CreateDuplex() { return null; }
            public override Feeder CreateFeeder() { return null; }
            public override AutoFeed CreateAutoFeed() { return null; }
            public override Resolution CreateResolution() { return null; }
            public override ColorMode CreateColorMode() { return null; }
            public override ImageSize CreateImageSize() { return null; }
            public override Brightness CreateBrightness() { return null; }
            public override Contrast CreateContrast() { return null; }
            public override Gamma CreateGamma() { return null; }
            public override DocumentFaceUp CreateDocumentFaceUp() { return null; }
            public override CustomLEDBlink CreateCustomLEDBlink() { return null; }
        }

        /// <summary>
        /// A concrete subclass through which the test can run the CaptureSourceSettings constructor
        /// with any factory.
        /// </summary>
        private class FactorySettings : CaptureSourceSettings
        {
            public FactorySettings(CaptureSourceSettingsFactory factory) : base(factory) { }
        }

        [Fact]
        public void ProviderCollectionFindsByNameAndThrowsWhenAbsent()
        {
            var providers = new CaptureProviderCollection<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCaptureSourceCollection, IJalraliaCapturePage, IJalraliaCaptureSourceResult>();
            var second = new NamedProvider("second");
            providers.Add(new NamedProvider("first"));
            providers.Add(second);

            // The lookup returns the same instance that was added, and an absent name throws
            // KeyNotFoundException instead of returning null, unlike the identity indexer of
            // TwainCaptureSourceCollection.
            Assert.Same(second, providers["second"]);
            Assert.Throws<KeyNotFoundException>(() => providers["third"]);
        }

        [Fact]
        public void DevicesAreEqualByVendorAndProductIdOnly()
        {
            // Going by the test's name, the first two arguments are the vendor and product
            // identifiers. Devices that differ only in name and key are equal, and a difference in
            // either identifier makes them unequal.
            var device = new Device("04A9", "1905", "Scanner", "key-1");

            Assert.True(device.Equals(new Device("04A9", "1905", "Other name", "key-2")));
            Assert.False(device.Equals(new Device("04A9", "1906", "Scanner", "key-1")));
            Assert.False(device.Equals(new Device("04AA", "1905", "Scanner", "key-1")));
        }

        [Fact]
        public void SettingsRefuseAFactoryThatReturnsNull()
        {
            // Expects the constructor to fail with NullReferenceException rather than finish with
            // null settings.
            Assert.Throws<NullReferenceException>(() => new FactorySettings(new NullFactory()));
        }
    }
}

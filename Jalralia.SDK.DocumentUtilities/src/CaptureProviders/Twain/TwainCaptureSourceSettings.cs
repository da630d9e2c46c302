/*
 * Builds TWAIN settings from one native read. TwainSettingsFactory fetches the whole TWAIN block
 * through ncGetTwainCaptureSourceSettings, hands its embedded common part to the
 * JalraliaSettingsFactory base, and keeps the block to build SourceUI and TransferCount.
 * TwainCaptureSourceSettings receives the common settings from its base constructor and then asks
 * the same factory for the two TWAIN settings. InteropTwainCaptureSourceSettings goes the other
 * way: it packs the common settings first and the TWAIN fields after them, in the layout the
 * native side reads.
 */
using System;
using System.Runtime.InteropServices;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
    /// <summary>
    /// The settings of a TWAIN data source: the common ones, SourceUI and TransferCount.
    /// </summary>
    public class TwainCaptureSourceSettings : CaptureSourceSettings, ITwainCaptureSourceSettings
    {
        private SourceUI m_sourceUI;
        private TransferCount m_transferCount;

        /// <summary>
        /// The base constructor runs before this body, so the common settings are built from the
        /// factory first and the two TWAIN settings second.
        /// </summary>
        internal TwainCaptureSourceSettings(TwainSettingsFactory settingsFactory) : base(settingsFactory)
        {
            m_sourceUI = settingsFactory.CreateSourceUI();
            m_transferCount = settingsFactory.CreateTransferCount();
        }

        public SourceUI SourceUI { get { return m_sourceUI; } }

        public TransferCount TransferCount { get { return m_transferCount; } }
    }

    /// <summary>
    /// Reads a TWAIN source's settings through ncGetTwainCaptureSourceSettings; the common
    /// settings are built as for a Jalralia source.
    /// </summary>
    internal class TwainSettingsFactory : JalraliaSettingsFactory
    {
        private InteropTwainCaptureSourceSettings m_twainSettings;

        /// <summary>
        /// A constructor cannot run code before calling its base, so the native read happens in the
        /// static ReadSettings while arguments are evaluated; its result feeds both the base
        /// constructor and m_twainSettings.
        /// </summary>
        internal TwainSettingsFactory(IntPtr interopObj) : this(ReadSettings(interopObj))
        {
        }

        private TwainSettingsFactory(InteropTwainCaptureSourceSettings settings) : base(settings.settings)
        {
            m_twainSettings = settings;
        }

        private static InteropTwainCaptureSourceSettings ReadSettings(IntPtr interopObj)
        {
            var settings = new InteropTwainCaptureSourceSettings();
            var error = DocumentUtilitiesInterop.Instance.ncGetTwainCaptureSourceSettings(interopObj, ref settings);
            // The error code goes to HandleInteropError before the struct is returned and used.
            DocumentUtilitiesInterop.Instance.HandleInteropError(error);
            return settings;
        }

        public SourceUI CreateSourceUI()
        {
            // The constructor takes only the supported flag and the default value, so the current
            // value read from the native side is set afterward.
            return new SourceUI(m_twainSettings.sourceUI.supported, m_twainSettings.sourceUI.defaultValue) {
                CurrentValue = m_twainSettings.sourceUI.currentValue
            };
        }

        public TransferCount CreateTransferCount()
        {
            return new TransferCount(m_twainSettings.transferCount.supported, m_twainSettings.transferCount.defaultValue) {
                CurrentValue = m_twainSettings.transferCount.currentValue
            };
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct InteropTransferCountSetting
    {
        public bool supported;
        public short defaultValue;
        public short currentValue;
    }

    /// <summary>
    /// The common settings layout followed by the TWAIN fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct InteropTwainCaptureSourceSettings
    {
        /// <summary>
        /// Must stay the first field: the native layout is the common settings block followed by
        /// sourceUI and then transferCount.
        /// </summary>
        public InteropCaptureSourceSettings settings;
        public InteropOnOffSetting sourceUI;
        public InteropTransferCountSetting transferCount;

        public InteropTwainCaptureSourceSettings(ITwainCaptureSourceSettings twainSettings)
        {
            settings = new InteropCaptureSourceSettings(twainSettings);
            sourceUI = new InteropOnOffSetting(twainSettings.SourceUI);
            transferCount = new InteropTransferCountSetting { supported = twainSettings.TransferCount.IsSupported, defaultValue = twainSettings.TransferCount.DefaultValue, currentValue = twainSettings.TransferCount.CurrentValue };
        }
    }
}

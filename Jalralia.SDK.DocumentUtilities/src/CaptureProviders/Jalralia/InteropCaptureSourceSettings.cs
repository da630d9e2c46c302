/*
 * Mirrors the native capture settings as structs with sequential layout, so the whole set can be
 * passed to and from the native calls in one block. InteropCaptureSourceSettings is built from the
 * managed settings by copying each setting into its interop form. On/off and range settings have
 * constructors that copy every value. The three list settings are filled by object initializers
 * that set only the supported flag, the default value and the current value. Field order is the
 * native layout, so every struct's fields must stay in the order and width the native side
 * expects.
 */
using System;
using System.Runtime.InteropServices;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// An on/off setting as the native side lays it out. A bool field is a 4-byte int there.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct InteropOnOffSetting
    {
        public bool supported;
        public bool defaultValue;
        public bool currentValue;

        /// <summary>
        /// Reads the three properties straight from the setting, so a null setting throws here.
        /// </summary>
        public InteropOnOffSetting(CaptureSourceSetting<bool> setting)
        {
            supported = setting.IsSupported;
            defaultValue = setting.DefaultValue;
            currentValue = setting.CurrentValue;
        }
    }

    /// <summary>
    /// A list setting: supportedValues points at supportedValuesSize native ints, owned by the
    /// native side. Going to the native side the list is not sent.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct InteropResolutionSetting
    {
        public bool supported;
        public ImageResolution defaultValue;
        public ImageResolution currentValue;
        /// <summary>
        /// In a struct built by InteropCaptureSourceSettings this stays IntPtr.Zero and
        /// supportedValuesSize stays 0, because the initializers at 143 to 145 leave both at their
        /// defaults.
        /// </summary>
        public IntPtr supportedValues;
        public int supportedValuesSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct InteropColorModeSetting
    {
        public bool supported;
        public PixelType defaultValue;
        public PixelType currentValue;
        public IntPtr supportedValues;
        public int supportedValuesSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct InteropImageSizeSetting
    {
        public bool supported;
        public ImageFrameSize defaultValue;
        public ImageFrameSize currentValue;
        public IntPtr supportedValues;
        public int supportedValuesSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct InteropRangeSetting
    {
        public bool supported;
        public int defaultValue;
        public int currentValue;
        public int minValue;
        public int maxValue;
        public int step;

        /// <summary>
        /// Copies the minimum, maximum and step along with the values, so a range goes to the
        /// native side whole, unlike the list settings.
        /// </summary>
        public InteropRangeSetting(CaptureSourceSettingRange setting)
        {
            supported = setting.IsSupported;
            defaultValue = setting.DefaultValue;
            currentValue = setting.CurrentValue;
            minValue = setting.MinValue;
            maxValue = setting.MaxValue;
            step = setting.Step;
        }
    }

    /// <summary>
    /// The settings that ncGetCaptureSourceSettings fills and ncSetCaptureSourceSettings takes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct InteropCaptureSourceSettings
    {
        /// <summary>
        /// The order of these eleven fields sets every offset in the native block; inserting,
        /// removing or reordering one moves every field after it.
        /// </summary>
        public InteropOnOffSetting duplex;
        public InteropOnOffSetting feeder;
        public InteropOnOffSetting autofeed;
        public InteropResolutionSetting resolution;
        public InteropColorModeSetting colorMode;
        public InteropImageSizeSetting imageSize;
        public InteropRangeSetting brightness;
        public InteropRangeSetting contrast;
        public InteropRangeSetting gamma;
        public InteropOnOffSetting documentFaceUp;
        public InteropOnOffSetting customLEDBlink;

        /// <summary>
        /// Takes the source's current settings to hand to the native side.
        /// </summary>
        public InteropCaptureSourceSettings(ICaptureSourceSettings settings)
        {
            // Each setting property of the source must be non-null, because each interop
            // constructor and initializer reads its members directly.
            duplex = new InteropOnOffSetting(settings.Duplex);
            feeder = new InteropOnOffSetting(settings.Feeder);
            autofeed = new InteropOnOffSetting(settings.AutoFeed);
            // Only the supported flag, the default value and the current value are set here; the
            // list pointer and its size keep their zero defaults.
            resolution = new InteropResolutionSetting { supported = settings.Resolution.IsSupported, defaultValue = settings.Resolution.DefaultValue, currentValue = settings.Resolution.CurrentValue };
            colorMode = new InteropColorModeSetting { supported = settings.ColorMode.IsSupported, defaultValue = settings.ColorMode.DefaultValue, currentValue = settings.ColorMode.CurrentValue };
            imageSize = new InteropImageSizeSetting { supported = settings.ImageSize.IsSupported, defaultValue = settings.ImageSize.DefaultValue, currentValue = settings.ImageSize.CurrentValue };
            brightness = new InteropRangeSetting(settings.Brightness);
            contrast = new InteropRangeSetting(settings.Contrast);
            gamma = new InteropRangeSetting(settings.Gamma);
            documentFaceUp = new InteropOnOffSetting(settings.DocumentFaceUp);
            customLEDBlink = new InteropOnOffSetting(settings.CustomLEDBlink);
        }
    }
}

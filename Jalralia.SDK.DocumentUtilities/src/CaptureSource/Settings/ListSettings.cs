/*
 * Adds the list of supported values to a setting that already has a supported flag and a default
 * value. Resolution, ColorMode and ImageSize fix the value type to the image resolution, pixel
 * type and frame size. All constructors are internal, so only this assembly creates these
 * settings.
 */
using System.Collections.Generic;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings {
	/// <summary>
	/// A setting whose value is one of the values the source supports.
	/// </summary>
	public class CaptureSourceSettingList<T> : CaptureSourceSetting<T>, ICaptureSourceSettingList<T> where T : struct {
		private IList<T> m_supportedValues;

		internal CaptureSourceSettingList( bool supported, T defaultValue, IList<T> supportedValues ) : base( supported, defaultValue ) {
			// Keeps the reference it is given without copying it, so later changes to that list
			// show through SupportedValues, and a null list stays null.
			this.m_supportedValues = supportedValues;
		}

		public IList<T> SupportedValues {
			get {
				return this.m_supportedValues;
			}
		}
	}

	public class Resolution : CaptureSourceSettingList<ImageResolution> {
		internal Resolution( bool supported, ImageResolution defaultValue, IList<ImageResolution> supportedValues ) : base( supported, defaultValue, supportedValues ) {
		}
	}

	public class ColorMode : CaptureSourceSettingList<PixelType> {
		internal ColorMode( bool supported, PixelType defaultValue, IList<PixelType> supportedValues ) : base( supported, defaultValue, supportedValues ) {
		}
	}

	public class ImageSize : CaptureSourceSettingList<ImageFrameSize> {
		internal ImageSize( bool supported, ImageFrameSize defaultValue, IList<ImageFrameSize> supportedValues ) : base( supported, defaultValue, supportedValues ) {
		}
	}
}

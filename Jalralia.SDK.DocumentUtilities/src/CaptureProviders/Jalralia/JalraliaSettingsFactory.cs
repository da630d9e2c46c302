using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia {
	/// <summary>
	/// Defines a JALRALIA Capture Source Settings Factory.
	/// </summary>
	internal class JalraliaSettingsFactory : JalraliaCaptureSourceSettingsFactory {
		private InteropCaptureSourceSettings m_interopSettings;

		/// <summary>
		/// The native call fills the whole settings struct once here; every Create method below
		/// reads from this snapshot, so later driver changes are not seen until a new factory is
		/// built.
		/// </summary>
		internal JalraliaSettingsFactory( IntPtr interopObj ) {
			this.m_interopSettings = new InteropCaptureSourceSettings();
			var error = DocumentUtilitiesInterop.Instance.ncGetCaptureSourceSettings( interopObj, ref this.m_interopSettings );
			// Runs straight after the call so a failed read is reported before any Create method
			// can read a partly filled struct.
			DocumentUtilitiesInterop.Instance.HandleInteropError( error );
		}

		/// <summary>
		/// Builds the settings from a snapshot already read, such as the common part of a TWAIN
		/// source's settings.
		/// </summary>
		internal JalraliaSettingsFactory( InteropCaptureSourceSettings interopSettings ) {
			this.m_interopSettings = interopSettings;
		}

		/// <summary>
		/// Create a Jalralia Duplex setting from interop provided settings.
		/// </summary>
		/// <returns>Duplex setting</returns>
		public override Duplex CreateDuplex() {
			return new Duplex( this.m_interopSettings.duplex.supported, this.m_interopSettings.duplex.defaultValue ) {
				CurrentValue = this.m_interopSettings.duplex.currentValue,
			};
		}

		/// <summary>
		/// Create a Jalralia Feeder setting from interop provided settings.
		/// </summary>
		/// <returns>Feeder setting</returns>
		public override Feeder CreateFeeder() {
			return new Feeder( this.m_interopSettings.feeder.supported, this.m_interopSettings.feeder.defaultValue ) {
				CurrentValue = this.m_interopSettings.feeder.currentValue
			};
		}

		/// <summary>
		/// Create a Jalralia AutoFeed setting from interop provided settings.
		/// </summary>
		/// <returns>AutoFeed setting</returns>
		public override AutoFeed CreateAutoFeed() {
			return new AutoFeed( this.m_interopSettings.autofeed.supported, this.m_interopSettings.autofeed.defaultValue ) {
				CurrentValue = this.m_interopSettings.autofeed.currentValue
			};
		}

		/// <summary>
		/// Create a Jalralia Resolution setting from interop provided settings.
		/// </summary>
		/// <returns>Resolution setting</returns>
		public override Resolution CreateResolution() {
			// The array length comes from the driver's count, so a count of zero gives an empty
			// array and an empty list of supported values.
			int[] resolutionValues = new int[this.m_interopSettings.resolution.supportedValuesSize];
			// The copy is skipped on zero so the native pointer is never read when there are no
			// values, where it may not point at anything.
			if ( this.m_interopSettings.resolution.supportedValuesSize > 0 ) {
				Marshal.Copy( this.m_interopSettings.resolution.supportedValues, resolutionValues, 0, this.m_interopSettings.resolution.supportedValuesSize );
			}

			var resolutionList = new List<ImageResolution>();
			for ( int i = 0; i < resolutionValues.Length; i++ ) {
				// Each native integer is cast straight to the enum; a value the enum does not name
				// is kept as a plain number and no error is raised.
				resolutionList.Add( (ImageResolution)resolutionValues[i] );
			}

			// The object initializer runs after the constructor, so the driver's current value
			// replaces the default the base constructor put into CurrentValue.
			return new Resolution( this.m_interopSettings.resolution.supported, this.m_interopSettings.resolution.defaultValue, resolutionList ) {
				CurrentValue = this.m_interopSettings.resolution.currentValue
			};
		}

		/// <summary>
		/// Create a Jalralia Color Mode setting from interop provided settings.
		/// </summary>
		/// <returns>Color Mode setting</returns>
		public override ColorMode CreateColorMode() {
			// Same pattern as resolution: a zero count gives an empty list and skips the native
			// copy.
			int[] colorModeValues = new int[this.m_interopSettings.colorMode.supportedValuesSize];
			if ( this.m_interopSettings.colorMode.supportedValuesSize > 0 ) {
				Marshal.Copy( this.m_interopSettings.colorMode.supportedValues, colorModeValues, 0, this.m_interopSettings.colorMode.supportedValuesSize );
			}

			var colorModeList = new List<PixelType>();
			for ( int i = 0; i < colorModeValues.Length; i++ ) {
				colorModeList.Add( (PixelType)colorModeValues[i] );
			}

			return new ColorMode( this.m_interopSettings.colorMode.supported, this.m_interopSettings.colorMode.defaultValue, colorModeList ) {
				CurrentValue = this.m_interopSettings.colorMode.currentValue
			};
		}

		/// <summary>
		/// Create a Jalralia Image Size setting from interop provided settings.
		/// </summary>
		/// <returns>Image Size setting</returns>
		public override ImageSize CreateImageSize() {
			// Same pattern as resolution: a zero count gives an empty list and skips the native
			// copy.
			int[] imageSizeValues = new int[this.m_interopSettings.imageSize.supportedValuesSize];
			if ( this.m_interopSettings.imageSize.supportedValuesSize > 0 ) {
				Marshal.Copy( this.m_interopSettings.imageSize.supportedValues, imageSizeValues, 0, this.m_interopSettings.imageSize.supportedValuesSize );
			}

			var imageFrameSizeList = new List<ImageFrameSize>();
			for ( int i = 0; i < imageSizeValues.Length; i++ ) {
				imageFrameSizeList.Add( (ImageFrameSize)imageSizeValues[i] );
			}

			return new ImageSize( this.m_interopSettings.imageSize.supported, this.m_interopSettings.imageSize.defaultValue, imageFrameSizeList ) {
				CurrentValue = this.m_interopSettings.imageSize.currentValue
			};
		}

		/// <summary>
		/// Create a Jalralia Brightness setting from interop provided settings.
		/// </summary>
		/// <returns>Brightness setting</returns>
		public override Brightness CreateBrightness() {
			// Range settings pass minimum, maximum and step through as given; nothing here checks
			// that the current value lies within them.
			return new Brightness( this.m_interopSettings.brightness.supported, this.m_interopSettings.brightness.defaultValue, this.m_interopSettings.brightness.minValue, this.m_interopSettings.brightness.maxValue, this.m_interopSettings.brightness.step ) {
				CurrentValue = this.m_interopSettings.brightness.currentValue
			};
		}

		/// <summary>
		/// Create a Jalralia Contrast setting from interop provided settings.
		/// </summary>
		/// <returns>Contrast setting</returns>
		public override Contrast CreateContrast() {
			return new Contrast( this.m_interopSettings.contrast.supported, this.m_interopSettings.contrast.defaultValue, this.m_interopSettings.contrast.minValue, this.m_interopSettings.contrast.maxValue, this.m_interopSettings.contrast.step ) {
				CurrentValue = this.m_interopSettings.contrast.currentValue
			};
		}

		/// <summary>
		/// Create a Jalralia Gamma setting from interop provided settings.
		/// </summary>
		/// <returns>Gamma setting</returns>
		public override Gamma CreateGamma() {
			return new Gamma( this.m_interopSettings.gamma.supported, this.m_interopSettings.gamma.defaultValue, this.m_interopSettings.gamma.minValue, this.m_interopSettings.gamma.maxValue, this.m_interopSettings.gamma.step ) {
				CurrentValue = this.m_interopSettings.gamma.currentValue
			};
		}

		/// <summary>
		/// Create a Jalralia Document Face Up setting from interop provided settings.
		/// </summary>
		/// <returns>Document Face Up setting</returns>
		public override DocumentFaceUp CreateDocumentFaceUp() {
			return new DocumentFaceUp( this.m_interopSettings.documentFaceUp.supported, this.m_interopSettings.documentFaceUp.defaultValue ) {
				CurrentValue = this.m_interopSettings.documentFaceUp.currentValue
			};
		}

		/// <summary>
		/// Create a Jalralia Custom LED Blink setting from interop provided settings.
		/// </summary>
		/// <returns>Custom LED Blink setting</returns>
		public override CustomLEDBlink CreateCustomLEDBlink() {
			return new CustomLEDBlink( this.m_interopSettings.customLEDBlink.supported, this.m_interopSettings.customLEDBlink.defaultValue ) {
				CurrentValue = this.m_interopSettings.customLEDBlink.currentValue
			};
		}
	}
}

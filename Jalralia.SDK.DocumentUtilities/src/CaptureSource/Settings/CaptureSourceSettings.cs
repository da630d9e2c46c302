using System;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings {
	/// <summary>
	/// Represents the base capture source settings.
	/// </summary>
	public class CaptureSourceSettings : ICaptureSourceSettings {
		/// <summary>
		/// Duplex setting.
		/// </summary>
		private Duplex m_duplex = null;
		/// <summary>
		/// Feeder setting.
		/// </summary>
		private Feeder m_feeder = null;
		/// <summary>
		/// AutoFeed setting.
		/// </summary>
		private AutoFeed m_autofeed = null;
		/// <summary>
		/// Resolution setting.
		/// </summary>
		private Resolution m_resolution = null;
		/// <summary>
		/// Color Mode setting.
		/// </summary>
		private ColorMode m_colorMode = null;
		/// <summary>
		/// Image Size setting.
		/// </summary>
		private ImageSize m_imageSize = null;
		/// <summary>
		/// Brightness setting.
		/// </summary>
		private Brightness m_brightness = null;
		/// <summary>
		/// Contrast setting.
		/// </summary>
		private Contrast m_contrast = null;
		/// <summary>
		/// Gamma setting.
		/// </summary>
		private Gamma m_gamma = null;
		/// <summary>
		/// Document Face Up setting.
		/// </summary>
		private DocumentFaceUp m_documentfaceup = null;
		/// <summary>
		/// Custom LED Blink setting.
		/// </summary>
		private CustomLEDBlink m_customledblink = null;

		/// <summary>
		/// Base source settings constructor.
		/// </summary>
		public CaptureSourceSettings() {
			this.m_duplex = null;
			this.m_feeder = null;
			this.m_autofeed = null;
			this.m_resolution = null;
			this.m_colorMode = null;
			this.m_imageSize = null;
			this.m_brightness = null;
			this.m_contrast = null;
			this.m_gamma = null;
			this.m_documentfaceup = null;
			this.m_customledblink = null;
		}

		/// <summary>
		/// Base source settings constructor.
		/// </summary>
		/// <param name="settingsFactory">Settings factory</param>
		protected CaptureSourceSettings( CaptureSourceSettingsFactory settingsFactory ) : this() {
			// Every setting is created and set in turn; a factory returning null for any one
			// throws and the object is not built.
			this.SetDuplex( settingsFactory.CreateDuplex() );
			this.SetFeeder( settingsFactory.CreateFeeder() );
			this.SetAutoFeed( settingsFactory.CreateAutoFeed() );
			this.SetResolution( settingsFactory.CreateResolution() );
			this.SetColorMode( settingsFactory.CreateColorMode() );
			this.SetImageSize( settingsFactory.CreateImageSize() );
			this.SetBrightness( settingsFactory.CreateBrightness() );
			this.SetContrast( settingsFactory.CreateContrast() );
			this.SetGamma( settingsFactory.CreateGamma() );
			this.SetDocumentFaceUp( settingsFactory.CreateDocumentFaceUp() );
			this.SetCustomLEDBlink( settingsFactory.CreateCustomLEDBlink() );
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="duplex">Duplex setting</param>
		protected void SetDuplex( Duplex duplex ) {
			// Rejecting null keeps the getters below from ever returning null once the factory
			// constructor has run.
			if ( null == duplex ) {
				throw new NullReferenceException( "The duplex setting cannot be null." );
			}

			this.m_duplex = duplex;
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="feeder">Feeder setting</param>
		protected void SetFeeder( Feeder feeder ) {
			if ( null == feeder ) {
				throw new NullReferenceException( "The feeder setting cannot be null." );
			}

			this.m_feeder = feeder;
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="autofeed">AutoFeed setting</param>
		protected void SetAutoFeed( AutoFeed autofeed ) {
			if ( null == autofeed ) {
				throw new NullReferenceException( "The auto feed setting cannot be null." );
			}

			this.m_autofeed = autofeed;
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="resolution">Resolution setting</param>
		protected void SetResolution( Resolution resolution ) {
			if ( null == resolution ) {
				throw new NullReferenceException( "The resolution setting cannot be null." );
			}

			this.m_resolution = resolution;
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="colorMode">ColorMode setting</param>
		protected void SetColorMode( ColorMode colorMode ) {
			if ( null == colorMode ) {
				throw new NullReferenceException( "The color mode setting cannot be null." );
			}

			this.m_colorMode = colorMode;
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="imageSize">ImageSize setting</param>
		protected void SetImageSize( ImageSize imageSize ) {
			if ( null == imageSize ) {
				throw new NullReferenceException( "The image size setting cannot be null." );
			}

			this.m_imageSize = imageSize;
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="brightness">Brightness setting</param>
		protected void SetBrightness( Brightness brightness ) {
			if ( null == brightness ) {
				throw new NullReferenceException( "The brightness setting cannot be null." );
			}

			this.m_brightness = brightness;
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="contrast">Contrast setting</param>
		protected void SetContrast( Contrast contrast ) {
			if ( null == contrast ) {
				throw new NullReferenceException( "The contrast setting cannot be null." );
			}

			this.m_contrast = contrast;
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="gamma">Gamma setting</param>
		protected void SetGamma( Gamma gamma ) {
			if ( null == gamma ) {
				throw new NullReferenceException( "The gamma setting cannot be null." );
			}

			this.m_gamma = gamma;
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="documentfaceup">DocumentFaceUp setting</param>
		protected void SetDocumentFaceUp( DocumentFaceUp documentfaceup ) {
			if ( null == documentfaceup ) {
				throw new NullReferenceException( "The documentfaceup setting cannot be null." );
			}

			this.m_documentfaceup = documentfaceup;
		}

		/// <summary>
		/// Setting accessor for safety.
		/// </summary>
		/// <param name="customledblink">CustomLEDBlink setting</param>
		protected void SetCustomLEDBlink( CustomLEDBlink customledblink ) {
			if ( null == customledblink ) {
				throw new NullReferenceException( "The customledblink setting cannot be null." );
			}

			this.m_customledblink = customledblink;
		}

		/// <summary>
		/// Getter for the Duplex setting.
		/// </summary>
		public Duplex Duplex {
			// Returns null only when the public parameterless constructor was used, since that one
			// sets no settings.
			get {
				return this.m_duplex;
			}
		}

		/// <summary>
		/// Getter for the Feeder setting.
		/// </summary>
		public Feeder Feeder {
			get {
				return this.m_feeder;
			}
		}

		/// <summary>
		/// Getter for the AutoFeed setting.
		/// </summary>
		public AutoFeed AutoFeed {
			get {
				return this.m_autofeed;
			}
		}

		/// <summary>
		/// Getter for the Resolution setting.
		/// </summary>
		public Resolution Resolution {
			get {
				return this.m_resolution;
			}
		}

		/// <summary>
		/// Getter for the Color Mode setting.
		/// </summary>
		public ColorMode ColorMode {
			get {
				return this.m_colorMode;
			}
		}

		/// <summary>
		/// Getter for the Image Size setting.
		/// </summary>
		public ImageSize ImageSize {
			get {
				return this.m_imageSize;
			}
		}

		/// <summary>
		/// Getter for the Brightness setting.
		/// </summary>
		public Brightness Brightness {
			get {
				return this.m_brightness;
			}
		}

		/// <summary>
		/// Getter for the Contrast setting.
		/// </summary>
		public Contrast Contrast {
			get {
				return this.m_contrast;
			}
		}

		/// <summary>
		/// Getter for the Gamma setting.
		/// </summary>
		public Gamma Gamma {
			get {
				return this.m_gamma;
			}
		}

		/// <summary>
		/// Getter for the DocumentFaceUp setting.
		/// </summary>
		public DocumentFaceUp DocumentFaceUp {
			get {
				return this.m_documentfaceup;
			}
		}

		/// <summary>
		/// Getter for the CustomLEDBlink setting.
		/// </summary>
		public CustomLEDBlink CustomLEDBlink {
			get {
				return this.m_customledblink;
			}
		}
	}
}

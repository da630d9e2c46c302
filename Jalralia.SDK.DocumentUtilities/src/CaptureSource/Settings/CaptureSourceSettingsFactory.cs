namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings
{
    /// <summary>
    /// Factory for creating settings object.
    /// </summary>
    public abstract class CaptureSourceSettingsFactory
    {
        /// <summary>
        /// Create singe duplex object
        /// </summary>
        public abstract Duplex CreateDuplex();

        /// <summary>
        /// Create single feeder object.
        /// </summary>
        public abstract Feeder CreateFeeder();

        /// <summary>
        /// Create single auto feed object.
        /// </summary>
        public abstract AutoFeed CreateAutoFeed();

        /// <summary>
        /// Create single resolution object.
        /// </summary>
        public abstract Resolution CreateResolution();

        /// <summary>
        /// Create single color mode object.
        /// </summary>
        public abstract ColorMode CreateColorMode();

        /// <summary>
        /// Create single image size object.
        /// </summary>
        public abstract ImageSize CreateImageSize();

        /// <summary>
        /// Create single brightness object.
        /// </summary>
        public abstract Brightness CreateBrightness();

        /// <summary>
        /// Create single contrast object.
        /// </summary>
        public abstract Contrast CreateContrast();

        /// <summary>
        /// Create single gamma object.
        /// </summary>
        public abstract Gamma CreateGamma();

        /// <summary>
        /// Create single document face up object.
        /// </summary>
        public abstract DocumentFaceUp CreateDocumentFaceUp();

        /// <summary>
        /// Create single custom LED blink object.
        /// </summary>
        public abstract CustomLEDBlink CreateCustomLEDBlink();
    }
}

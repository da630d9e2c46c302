/*
 * Image processing on encoded image byte arrays: each operation takes bytes and returns bytes, so
 * steps such as crop, binarize and rotate can be chained by feeding one result into the next.
 */
using System;
using Jalralia.SDK.Imaging;

namespace Jalralia.SDK.DocumentUtilities.Imaging
{
    public interface IJalraliaImaging : IDisposable
    {

        #region Binarization(Thresholding) Method(s)

        /// <summary>
        /// Takes an explicit threshold; the overload without Threshold leaves that value to the
        /// implementation.
        /// </summary>
        byte[] Binarize(byte[] image, int Threshold);
        byte[] Binarize(byte[] image);

        #endregion

        #region BlankPageDetection Method(s)
        bool IsBlankPage(byte[] image);
        #endregion

        #region Cropping Method(s)

        /// <summary>
        /// Three crop overloads: automatic with optional triangular-edge removal, an explicit
        /// rectangle, or low and high hysteresis values.
        /// </summary>
        byte[] Crop(byte[] image, bool bRemoveTriangularEdges);

        byte[] Crop(byte[] image, System.Drawing.Rectangle cropRegion);
      
        byte[] Crop(byte[] image,double hysteresisLow,double hysteresisHi);
      
        #endregion

        #region Despeckling(Enhacement) Method(s)

        byte[] Enhance(byte[] image);

        #endregion

        #region Resizing Method(s)

        byte[] Resize(byte[] image, int width, int height);
         #endregion

        #region Rotation Method(s)

        /// <summary>
        /// Rotate by an ImageRotation value, by a double angle, or by ImageRotation plus an integer
        /// slope.
        /// </summary>
        byte[] Rotate(byte[] image, ImageRotation rotation);

        byte[] Rotate(byte[] image, double rotationAngle);

        byte[] Rotate(byte[] image, ImageRotation rotation, int slope);
       
        #endregion

        #region Zooming Method(s)

        byte[] Zoom(byte[] image, double zoomFactor);

        #endregion

        #region JalraliaFormat Conversion Methods
        /// <summary>
        /// Validate if the supplied image can be converted into a different imaging format
        /// </summary>
        /// <returns>boolean value indicating if the format conversion is possible</returns>
        bool CanConvert(byte[] image, JalraliaImageFormat currentFormat);
        /// <summary>
        /// Performs format conversion on a image
        /// </summary>
        byte[] ConvertImageFormat(byte[] image, JalraliaImageFormat currentFormat);
        #endregion

        #region CompressorMethods

        /// <summary>
        /// CompressionQuality is an Int32, as is the factor DetectJPEGCompressionFactor reports for
        /// an existing image.
        /// </summary>
        byte[] CompressJpegImage(byte[] image, JalraliaImageFormat currentFormat, Int32 CompressionQuality);

        Int32 DetectJPEGCompressionFactor(byte[] image);

        #endregion
    }
}

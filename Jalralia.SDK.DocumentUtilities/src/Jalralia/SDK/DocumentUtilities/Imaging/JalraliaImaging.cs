/*
 * Wraps one native image-processing object, held by a handle, and exposes its operations on
 * encoded image byte arrays. The constructor creates the native object, and Dispose or the
 * finalizer releases it. Most methods pass the handle, the input array and its length to one
 * native routine, then hand the returned error code to HandleInteropError before reading any
 * output. Methods that get a native output buffer copy it into a new managed array, free the
 * native memory with ncFreeMemory, and report the native allocation to the GC only while the copy
 * runs. Methods that return a bool, an int or out values skip the buffer steps.
 */
using System;
using Jalralia.SDK.Common;
using Jalralia.SDK.DocumentUtilities;
using Jalralia.SDK.Imaging;
using System.Runtime.InteropServices;


namespace Jalralia.SDK.DocumentUtilities.Imaging
{
    public class JalraliaImaging : IJalraliaImaging
    {
        #region Private Data
        /// <summary>
        /// Handle to the native facade object. IntPtr.Zero means it was never set or has been
        /// released; Dispose(bool) tests for it so the native object is released at most once.
        /// </summary>
        private IntPtr m_interopObj = IntPtr.Zero;

        #endregion


        #region Constructors
        public JalraliaImaging()
        {
            // The returned handle is stored without a check. Every later native call receives this
            // value as its first argument.
            m_interopObj = DocumentUtilitiesInterop.Instance.ncCreateNCImageFacadeObj();
        }
        #endregion


        #region IJalraliaImaging Members

        /// <summary>
        /// Manual binarization: the caller's threshold is passed through to ncManualBinarize
        /// unchanged, with no range check in this method.
        /// </summary>
        public byte[] Binarize(byte[] image, int Threshold)
        {
            // This and the other null checks throw NullReferenceException, not
            // ArgumentNullException, so a caller that catches only ArgumentNullException will not
            // catch it.
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }
            
            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            // The native routine assigns outData and outDataLength. The error goes to
            // HandleInteropError first; if that call throws, the method leaves before the
            // memory-pressure, copy and free steps.
            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncManualBinarize(m_interopObj, image, image.Length, Threshold, out outData, out outDataLength);
            
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);
            // Tells the GC that outDataLength native bytes are held until they are freed below;
            // RemoveMemoryPressure in finally balances it with the same count.
            // GC.AddMemoryPressure rejects a value of zero or less with
            // ArgumentOutOfRangeException, so a zero-length result throws here, before the try
            // block.
            GC.AddMemoryPressure(outDataLength);

            // An OutOfMemoryException from allocating or filling the managed array is caught only
            // to set this flag. The finally block can then free the native buffer and remove the
            // pressure before a new OutOfMemoryException is raised. Example: for outDataLength
            // 4096, 4096 bytes of pressure are added, a 4096-byte array is filled, the native
            // buffer is freed, and 4096 bytes of pressure are removed.
            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                // Copies exactly outDataLength bytes from the native buffer. Any exception other
                // than OutOfMemoryException propagates, but the finally block still runs first.
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                // Runs on every path that enters the try, so the native buffer is released whether
                // the copy succeeded or failed. The pointer is zeroed afterwards.
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    // This is a new exception, so the stack trace of the caught one is not carried
                    // over.
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }
		   /// <summary>
		   /// Adaptive binarization: same buffer flow as the threshold overload, but
		   /// ncAdaptiveBinarize gets no threshold argument.
		   /// </summary>
		   public byte[] Binarize(byte[] image)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }
            

            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncAdaptiveBinarize(m_interopObj, image, image.Length, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;

        }

        /// <summary>
        /// Returns a flag instead of a buffer, so there is no memory pressure or native free. The
        /// result starts false and is replaced by the native out value.
        /// </summary>
        public bool IsBlankPage(byte[] image)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            bool results = false;
            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncDetectBlankPage(m_interopObj, image, image.Length, out results);

            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            return results;
        }

        /// <summary>
        /// Automatic crop: bRemoveTriangularEdges is forwarded to ncCropImageAuto as given, and the
        /// cropped image comes back through the usual copy-and-free steps.
        /// </summary>
        public byte[] Crop(byte[] image, bool bRemoveTriangularEdges)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncCropImageAuto(m_interopObj, image, image.Length, bRemoveTriangularEdges, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }

        /// <summary>
        /// Manual crop: the rectangle is passed as its four edges, not as size. For example,
        /// Rectangle(10, 20, 100, 50) sends Left 10, Top 20, Right 110 and Bottom 70. This method
        /// does not check the region against the image bounds.
        /// </summary>
        public byte[] Crop(byte[] image, System.Drawing.Rectangle cropRegion)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncCropImageManual(m_interopObj, image, image.Length, 
                cropRegion.Left, cropRegion.Top, cropRegion.Right, cropRegion.Bottom, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                image = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }
		
	/// <summary>
	/// Forwards both hysteresis values to ncCropImageMobile in the order low then high. This method
	/// does not check that low is at most high.
	/// </summary>
	public byte[] Crop(byte[] image, double hysteresisLow, double hysteresisHi)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncCropImageMobile(m_interopObj, image, image.Length, hysteresisLow, hysteresisHi, out outData, out outDataLength);

            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }
        /// <summary>
        /// Passes the buffer to ncEnhanceBackground and returns a managed copy of the native
        /// result; the input array is not written to by this method.
        /// </summary>
        public byte[] Enhance(byte[] image)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncEnhanceBackground(m_interopObj, image, image.Length, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }

        /// <summary>
        /// Width and height go to ncResizeAspectRatioFixed unchanged. This method does not check
        /// that they are positive.
        /// </summary>
        public byte[] Resize(byte[] image, int width, int height)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncResizeAspectRatioFixed(m_interopObj, image, image.Length, width, height, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }

        /// <summary>
        /// Rotation by an ImageRotation value forwarded to ncRotate, with the same copy-and-free
        /// handling of the output buffer.
        /// </summary>
        public byte[] Rotate(byte[] image, ImageRotation rotation)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncRotate(m_interopObj, image, image.Length, rotation, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                image = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }


        /// <summary>
        /// Rotation by an arbitrary angle given as a double and forwarded to ncRotateAngle
        /// unchanged.
        /// </summary>
        public byte[] Rotate(byte[] image, double rotationAngle)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            byte[] results = null;
            // Needs no initial value, because an out argument is definitely assigned by the call
            // below.
            IntPtr outData;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncRotateAngle(m_interopObj, image, image.Length, rotationAngle, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }

        /// <summary>
        /// Combines an ImageRotation with an integer slope, and forwards both to ncRotateSlope in
        /// that order.
        /// </summary>
        public byte[] Rotate(byte[] image, ImageRotation rotation, int slope)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            byte[] results = null;
            IntPtr outData;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncRotateSlope(m_interopObj, image, image.Length, rotation, slope, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }

        /// <summary>
        /// The zoom factor is forwarded to ncZoom unchanged. This method does not check it against
        /// zero or negative values.
        /// </summary>
        public byte[] Zoom(byte[] image, double zoomFactor)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            byte[] results = null;
            IntPtr outData;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncZoom(m_interopObj, image, image.Length, zoomFactor, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }
		
		/// <summary>
		/// The image bytes are not inspected. Every format except Unknown returns true.
		/// </summary>
		public bool CanConvert(byte[] image, JalraliaImageFormat currentFormat)
        {
            // Only the enum value decides the result. ConvertImageFormat and CompressJpegImage use
            // it as a gate, so Unknown is rejected before any native call is made.
            return currentFormat != JalraliaImageFormat.Unknown;
        }

        /// <summary>
        /// currentFormat describes the input buffer. After the null and CanConvert checks it is
        /// passed to ncConvertImageBufferFormat; no target format is a parameter here.
        /// </summary>
        public byte[] ConvertImageFormat(byte[] image, JalraliaImageFormat currentFormat)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            // With currentFormat Unknown, this throws InvalidOperationException and the native
            // object is not touched.
            if (!CanConvert(image, currentFormat))
            {
                throw new System.InvalidOperationException("Unable to convert from the defined image format.");
            }

            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncConvertImageBufferFormat(m_interopObj, image, image.Length, currentFormat, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }

        /// <summary>
        /// currentFormat serves only the CanConvert gate and is not passed to the native routine.
        /// CompressionQuality goes to ncCompressImage unchanged, with no range check here.
        /// </summary>
        public byte[] CompressJpegImage(byte[] image,JalraliaImageFormat currentFormat, int CompressionQuality)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            if (!CanConvert(image, currentFormat))
            {
                throw new System.InvalidOperationException("Unable to convert from the defined image format.");
            }

            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncCompressImage(m_interopObj, image, image.Length, CompressionQuality, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }

        public int DetectJPEGCompressionFactor(byte[] image)
        {
            if (image == null)
            {
                throw new System.NullReferenceException("Image data cannot be null.");
            }

            // Starts at -1 and is replaced by the native out value when the call returns.
            int Quality = -1;
            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncDetectCompressionFactorBuffer(m_interopObj, image, image.Length, out Quality);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            return Quality;
        }

        /// <summary>
        /// Reads the file by name through the native object and returns its bytes as a managed
        /// copy. The filename is passed without a null or existence check in this method.
        /// </summary>
        public byte[] LoadToBuffer(string filename)
        {
            byte[] results = null;
            IntPtr outData = IntPtr.Zero;
            int outDataLength = 0;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncLoadImageBufferFromFile(m_interopObj, filename, out outData, out outDataLength);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            GC.AddMemoryPressure(outDataLength);

            bool throwMemoryException = false;
            try
            {
                results = new byte[outDataLength];
                Marshal.Copy(outData, results, 0, outDataLength);
            }
            catch (OutOfMemoryException )
            {
                throwMemoryException = true;
                results = null;
            }
            finally
            {
                DocumentUtilitiesInterop.Instance.ncFreeMemory(outData);
                outData = IntPtr.Zero;

                GC.RemoveMemoryPressure(outDataLength);
                if (throwMemoryException)
                {
                    throw new OutOfMemoryException();
                }
            }
            return results;
        }

        /// <summary>
        /// There is no explicit null check. A null imgToSave therefore throws
        /// NullReferenceException at imgToSave.Length, before the native call. No output buffer
        /// comes back, so there is no memory pressure or free.
        /// </summary>
        public void SaveImageBufferToFile(byte[] imgToSave, JalraliaImageFormat outImgFormat, string outFilename)
        {

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncSaveImageBufferToFile(
                m_interopObj,
                imgToSave,
                imgToSave.Length,
                outImgFormat,
                outFilename);

            DocumentUtilitiesInterop.Instance.HandleInteropError(err);
        }

        /// <summary>
        /// The native routine supplies both the validity flag and the detected format. IsValid
        /// starts false, and its final value is what the method returns.
        /// </summary>
        public bool ValidateImageFormat(string inFilename, out JalraliaImageFormat outImgFormat)
        {
            bool IsValid = false;

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncValidateImageFormat(m_interopObj, inFilename, out IsValid, out outImgFormat);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

            return IsValid;
        }

        /// <summary>
        /// The format is reported only through the out parameter. A null image throws
        /// NullReferenceException at image.Length, before the native call.
        /// </summary>
        public void GetImageFormatFromBuffer(byte[] image, out JalraliaImageFormat outImgFormat)
        {
            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncGetImageFormatFromBuffer(m_interopObj, image, image.Length,out outImgFormat);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);
        }

        /// <summary>
        /// All five out values come from a single native call; their meaning and units are whatever
        /// ncGetImageInformation writes.
        /// </summary>
        public void GetImageInformation(byte[] image, out int outWidth, out int outHeight, out int outHRes, out int outVRes, out int outBitDepth)
        {
            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncGetImageInformation(m_interopObj, image, image.Length, out outWidth, out outHeight, out outHRes, out outVRes, out outBitDepth);
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);
        }
		
		/// <summary>
		/// Both arrays are required and are checked separately, so the exception message tells
		/// which one was null. Each is passed with its own length.
		/// </summary>
		public void AutoClassify(byte[] processedImage, byte[] binarizedImage, out JalraliaDocumentType classifiedDocumentType)
        {
            if (processedImage == null)
            {
                throw new System.NullReferenceException("Processed Image data cannot be null.");
            }

            if (binarizedImage == null)
            {
                throw new System.NullReferenceException("Binary Image data cannot be null.");
            }

            JalraliaInteropWrapper.JalraliaInteropError err = DocumentUtilitiesInterop.Instance.ncAutoDetectDocumentType(m_interopObj, processedImage, processedImage.Length, binarizedImage, binarizedImage.Length, out classifiedDocumentType);
                            
            DocumentUtilitiesInterop.Instance.HandleInteropError(err);

        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Public disposal path: releases the native handle and suppresses finalization through
        /// Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Shared by Dispose and the finalizer. The native handle is released in both cases, and
        /// only the explicit Dispose path suppresses the finalizer.
        /// </summary>
        private void Dispose(bool bDisposing)
        {
            // Release unmanaged resources. If disposing is false, only the following code is executed.
            if (IntPtr.Zero != m_interopObj)
            {
                // The field is passed as an out argument, so the native routine may write to it.
                // It is then set to IntPtr.Zero explicitly, so a second Dispose finds the handle
                // cleared and does nothing.
                DocumentUtilitiesInterop.Instance.ncDisposeNCImageFacadeObj(out m_interopObj);
                m_interopObj = IntPtr.Zero;
            }

            if (bDisposing)
            {
                // No managed resources to release
                GC.SuppressFinalize(this);
            }
        }

        // Use C# destructor syntax for finalization code.  This destructor will run only if the Dispose method does not get called.
        ~JalraliaImaging()
        {
            // Called by the GC only if Dispose was not called first. Passing false releases the
            // native handle but skips GC.SuppressFinalize.
            Dispose(false);
        }
        #endregion

    }
}

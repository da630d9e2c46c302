using System;
using System.IO;
using System.Runtime.InteropServices;
using Jalralia.SDK.Common;
using Jalralia.SDK.Configuration;

namespace Jalralia.SDK.DocumentUtilities.Formats
{
    
    /// <summary>
    /// This class provides functionalities to create and delete formats out of jpeg files.
    /// </summary>
    public class JalraliaFormats : IJalraliaFormats, IDisposable
    {
        /// <summary>
        /// Zero means that no native object is held. Dispose uses this value as its guard.
        /// </summary>
        private IntPtr m_interopObj = IntPtr.Zero;


        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        /// <param name="docFormatOptions">A structure containing the document format options.</param>
        public JalraliaFormats(DocumentFormatOptions docFormatOptions)
        {
            // The directory fields are cleared before the options reach the native create call, so
            // any directories the caller set are never passed on. Each method receives its file
            // paths as arguments instead.
            docFormatOptions.InputDirectory = string.Empty;
            docFormatOptions.OutputDirectory = string.Empty;
            docFormatOptions.TempDirectory = string.Empty;
            m_interopObj = DocumentUtilitiesInterop.Instance.ncDocFormatCreate(docFormatOptions);            
        }

        /// <summary>
        /// Creates a multipage tif document out of a variable number of images (jpeg format).
        /// The input images will be appended to the output file in the given order.
        /// </summary>
        /// <param name="ImageFilesToAppend">An array of image filenames to be combined into a multi image tif.</param>
        /// <param name="outputFilePath">The name and full file path for the output document e.g. c:\\myDir\\myDoc.tif</param>
        public void CreateMultiPageTiff(string[] ImageFilesToAppend, string outputFilePath)
        {
            // An empty list is rejected before the native call. A null array fails earlier than
            // this, when Length is read.
            if (ImageFilesToAppend.Length == 0)
            {
                throw new InvalidDataException("Image paths cannot be empty");
            }
            // An existing output file is refused, so this method never overwrites a file.
            // File.Exists returns false for a null path or a directory path, so such paths pass
            // this check.
            if (File.Exists(outputFilePath))
            {
                throw new InvalidDataException("Output file already exists.");
            }
            JalraliaInteropWrapper.JalraliaInteropError errCode = 
            DocumentUtilitiesInterop.Instance.ncDocFormatCreateMultiPageTiff(m_interopObj, outputFilePath, ImageFilesToAppend, ImageFilesToAppend.Length);
            DocumentUtilitiesInterop.Instance.HandleInteropError(errCode);
        }

        /// <summary>
        /// Creates a PDF containing multiple image (jpeg) pages.
        /// The input images will be appended to the output file in the given order.
        /// </summary>
        /// <param name="FilesToAppend">An array of image file names to be combined into a pdf.</param>
        /// <param name="outputFilePath">The name and file path for the output pdf.</param>
        public void CreatePDF(string[] FilesToAppend, string outputFilePath)
        {
            if(FilesToAppend.Length == 0)
            {
                throw new InvalidDataException("Image Paths cannot be empty");
            }
            if (File.Exists(outputFilePath))
            {
                throw new InvalidDataException("Output file already exists.");
            }
            JalraliaInteropWrapper.JalraliaInteropError errCode = 
            DocumentUtilitiesInterop.Instance.ncDocFormatCreatePDF(m_interopObj, outputFilePath, FilesToAppend, FilesToAppend.Length);
            DocumentUtilitiesInterop.Instance.HandleInteropError(errCode);
        }

        /// <summary>
        /// Gets the number of pages of the input format file.
        /// </summary>
        /// <param name="inputFilePath">The name and path of the input format file e.g. c:\\myDir\\myDoc.pdf</param>
        /// <returns>An integer specifying the number of document pages.</returns>
        public int GetNumberOfPages(string inputFilePath)
        {
            int numpages = 0;
            JalraliaInteropWrapper.JalraliaInteropError errCode =
            DocumentUtilitiesInterop.Instance.ncDocFormatGetNumberOfPages(m_interopObj, inputFilePath, out numpages);
            DocumentUtilitiesInterop.Instance.HandleInteropError(errCode);
            return numpages;
        }
        
        /// <summary>
        /// Loads a page from a tiff image. This method is used to load a single page from
        /// a multiple image tiff. The individual pages are returned as byte[]. For single
        /// page format files like jpeg or png a startPage of 0 is used.
        /// </summary>
        /// <param name="inputFilePath">The name and file path of the input document</param>
        /// <param name="pageToLoad">The 0 based index of the page to load.</param>
        /// <returns>The loaded image as byte array.</returns>
        public byte[] LoadPage(string inputFilePath, int pageToLoad)
        {
            byte[] byteImage = new byte[0];
            IntPtr unmanagedPointer = IntPtr.Zero;
            int iSize = 0;
            JalraliaInteropWrapper.JalraliaInteropError errCode =
            DocumentUtilitiesInterop.Instance.ncDocFormatLoadPage(m_interopObj, inputFilePath, pageToLoad, out unmanagedPointer, out iSize);
            DocumentUtilitiesInterop.Instance.HandleInteropError(errCode);
            // The pressure is reported before the managed copy is made, so the GC accounts for the
            // native buffer and its managed copy existing at the same time.
            GC.AddMemoryPressure(iSize); // inform the GC that a lot of memory is allocated.
            bool bOutOfMemoryExceptionOccurred = false;
            // If the managed buffer cannot be allocated, the flag defers the exception so that the
            // native buffer is freed first; the finally block then throws a new
            // OutOfMemoryException, so the original stack trace is not kept.
            try
            {
                byteImage = new byte[iSize];
                Marshal.Copy(unmanagedPointer, byteImage, 0, iSize);
            }
            catch (OutOfMemoryException)
            {
                bOutOfMemoryExceptionOccurred = true;
            }
            finally
            {
                // The native buffer is freed on every path once the copy has been attempted,
                // including after a failed copy. The pointer is cleared so it cannot be reused.
                DocumentUtilitiesInterop.Instance.ncFreeMemory(unmanagedPointer);
                unmanagedPointer = IntPtr.Zero;
                // This balances the AddMemoryPressure call above with the same iSize, so the
                // pressure reported to the GC does not build up across calls.
                GC.RemoveMemoryPressure(iSize); // tell the GC about the memory usage adjustment
                if(bOutOfMemoryExceptionOccurred)
                {
                    throw new OutOfMemoryException();
                }
            }
            return byteImage;
        }

        /// <summary>
        /// Inserts a new document pages contained in an document into another document.
        /// for example insert a jpg into a pdf at pageToInsert position.
        /// </summary>
        /// <param name="inputFilePath">Specifies the path to the input document.</param>
        /// <param name="fileToInsertPath">Specifies the path to the document to be inserted (all pages).</param>
        /// <param name="pageToInsert">Specifies the page position for the insertion in the input file.</param>
        /// <param name="outputFilePath">The resulting output document with the inserted file.</param>
        public void InsertPage(string inputFilePath, string fileToInsertPath, int pageToInsert, string outputFilePath)
        {
            // An existing output file is refused, so the result is always written to a file that
            // did not exist before the call.
            if (File.Exists(outputFilePath))
            {
                throw new InvalidDataException("Output file already exists.");
            }
            JalraliaInteropWrapper.JalraliaInteropError errCode =
            DocumentUtilitiesInterop.Instance.ncDocFormatInsertPage(m_interopObj, inputFilePath, fileToInsertPath, pageToInsert, outputFilePath);
            DocumentUtilitiesInterop.Instance.HandleInteropError(errCode);
        }

        /// <summary>
        /// Deletes the specified page from the input document.
        /// </summary>
        /// <param name="inputFilePath">The path to the input document.</param>
        /// <param name="pageToDelete">The page number to delete in the input document.</param>
        /// <param name="outputFilePath">The new output document without the deleted page.</param>
        public void DeletePage(string inputFilePath, int pageToDelete, string outputFilePath)
        {
            // As in InsertPage, an existing output file is refused rather than overwritten.
            if (File.Exists(outputFilePath))
            {
                throw new InvalidDataException("Output file already exists.");
            }
            JalraliaInteropWrapper.JalraliaInteropError errCode =
            DocumentUtilitiesInterop.Instance.ncDocFormatDeletePage(m_interopObj, inputFilePath, pageToDelete, outputFilePath);
            DocumentUtilitiesInterop.Instance.HandleInteropError(errCode);
        }

        /// <summary>
		/// Extracts all pages of the input format specified by <paramref name="inputDocument"/> as
		/// bitmap fileformats into <paramref name="outputDirectory"/>.       
		/// The OutputFormats (ALL, TIFF, BMP, JPEG) are configured with the 
		/// 'ncDocFormatSetOutputFormat' function. 
		/// The default output format is TIFF.
		/// </summary>
		/// <remarks> 
		/// @note Slower but more accurate extraction is done when the 'accurateExtraction'
		/// paramter is set to true when calling the 'ncDocFormatCreate' function.
		/// 
		/// @attention This function cannot be used, if the format of the given
		/// document is 'DocFormat_Image' or 'DocFormat_Text'.
		/// </remarks>
		/// <param name="inputDocument">The file path/name of the document (in supported document format), from which images are to be extracted.</param>
		/// <param name="outputDirectory">The directory path where the extracted images are placed.</param>
        /// <param name="extractedImages">An array of files with extracted images.</param>
        public void Extract(string inputDocument, string outputDirectory, out string[] extractedImages)
        {
            int nNumOfBitmaps = 0;
            IntPtr imagesPtr = IntPtr.Zero;

            // CreateDirectory also creates any missing parent folders, so the native extraction
            // always receives an existing target folder.
            if (!Directory.Exists(outputDirectory))
            {
                Directory.CreateDirectory(outputDirectory);
            }
            JalraliaInteropWrapper.JalraliaInteropError errCode =
            DocumentUtilitiesInterop.Instance.ncDocFormatExtract(m_interopObj, inputDocument, outputDirectory, out imagesPtr, out nNumOfBitmaps);
            DocumentUtilitiesInterop.Instance.HandleInteropError(errCode);
            extractedImages = new string[nNumOfBitmaps];
            for (int nIndex = 0; nIndex < nNumOfBitmaps; ++nIndex)
            {
                // The native result is an array of nNumOfBitmaps pointers, read at pointer-size
                // steps. For example, on a 64-bit process entry 3 is at byte offset 24.
                IntPtr filePathPtr = Marshal.ReadIntPtr(imagesPtr, nIndex * IntPtr.Size);
                extractedImages[nIndex] = DocumentUtilitiesInterop.Instance.GetStringAnsi(filePathPtr, true);
            }
            // The pointer array itself is freed only after every string has been read from it.
            // When the count is zero, the loop is skipped but the array is still freed.
            DocumentUtilitiesInterop.Instance.ncFreeMemory(imagesPtr);
        }
        #region IDisposable Members

        /// <summary>
        /// Implementation of IDisposable to release unmanaged resources
        /// </summary>
        public void Dispose() 
        {            
            Dispose(true);
        }

        /// <summary>
        /// Dispose function to release memory
        /// </summary>
        private void Dispose(bool bDisposing)
        {          
            // The handle is set back to zero after disposal, so a second Dispose or a later
            // finalizer run skips the native call.
            if (m_interopObj != IntPtr.Zero)
            {
                DocumentUtilitiesInterop.Instance.ncDocFormatDispose(out m_interopObj);
                m_interopObj = IntPtr.Zero;
            }
            // Finalization is suppressed only on the explicit Dispose path. The finalizer path
            // passes false and still releases the native handle.
            if (bDisposing) 
            {
                // Take object out of the finalization queue of the GC
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Finalizer when there was no dispose call before
        /// </summary>
        ~JalraliaFormats()
        {
            Dispose(false);
        }

        #endregion IDisposable Members
    }
    
}

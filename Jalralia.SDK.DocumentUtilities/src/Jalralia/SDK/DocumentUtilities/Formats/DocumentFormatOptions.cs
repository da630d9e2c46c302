using System.Runtime.InteropServices;
using Jalralia.SDK.Common;
using Jalralia.SDK.Imaging;

namespace Jalralia.SDK.DocumentUtilities.Formats
{
    /// <summary>
    /// Represents the options utilized to generate a document.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct DocumentFormatOptions
	{

        /// <summary>
        /// Specifies the input directory.  This directory **shall** exist.
        /// </summary>
		internal string InputDirectory;

		/// <summary>
		/// Specifies the temp directory.  This directory **shall** exist.  
		/// </summary>
		internal string TempDirectory;

		/// <summary>
		/// Specifies the output directory.  This directory **shall** exist.
		/// </summary>
		internal string OutputDirectory;

        /// <summary>
        /// Specifies target document format.
        /// </summary>
		public NCDocumentFormat format_out;

		/// <summary>
        /// Specifies target image format.
		/// </summary>
		public JalraliaImageFormat OutputImageFormat;

		/// <summary>
        /// Specifies target image compression.
		/// </summary>
		public int Compression;

		/// <summary>
        /// Specifies the PDF library provider to utilize.
		/// </summary>
        public NCPDFLibraryProvider PDFLibraryProvider;
		

	}
}

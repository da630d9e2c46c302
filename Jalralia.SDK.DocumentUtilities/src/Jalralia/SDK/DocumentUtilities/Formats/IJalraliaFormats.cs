/*
 * File-based document operations: merge image files into a multi-page TIFF or PDF, and count,
 * load, insert, delete or extract pages.
 */
using System;


namespace Jalralia.SDK.DocumentUtilities.Formats
{
    public interface IJalraliaFormats : IDisposable
    {
        void CreateMultiPageTiff(string[] ImageFilesToAppend, string outputFilePath);
        void CreatePDF(string[] FilesToAppend, string outputFilePath);
        int GetNumberOfPages(string inputFilePath);
        byte[] LoadPage(string inputFilePath, int pageToLoad);
        /// <summary>
        /// Writes the result to outputFilePath rather than changing inputFilePath; DeletePage does
        /// the same.
        /// </summary>
        void InsertPage(string inputFilePath, string fileToInsertPath, int pageToInsert, string outputFilePath);
        void DeletePage(string inputFilePath, int pageToDelete, string outputFilePath);
        void Extract(string inputDocument, string outputDirectory, out string[] extractedImages);
    }
}

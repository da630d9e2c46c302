/*
 * Declares enumerations for document category, document format, OCR engine choice and PDF library
 * choice. Values are written out explicitly, so reordering members keeps their numbers. The OCR
 * and PDF provider enums give the same numbers, 1 and 2, to members with matching suffixes, but
 * mean different things by 0.
 */
namespace Jalralia.SDK.Common
{
    public enum FIELD_DOCUMENT_CATEGORY
    {
        Unknown = 0,
        Arts = 1,
        Entertainment = 2,
        Health = 3,
        Job = 4,
        Legal = 5,
        Markets = 6,
        Money = 7,
        Politics = 8,
        Sports = 9,
        Technology = 10
    };

    public enum NCDocumentFormat
    {
        ImagePDF = 0x0,
        ImageOnTextPDF = 0x1,
        MultipageTiff = 0x2,
        Image = 0x3,
        Text = 0x4,
        Digital = 0x5
    };

    public enum NCOCREngineProvider
    {
        OCRProvider_Unknown = 0x0,
        OCRProvider_Nuance = 0x1,
        OCRProvider_Abbyy = 0x02,
    };

    public enum NCPDFLibraryProvider
    {
        PDFProvider_QuickPDF = 0x0,
        PDFProvider_Nuance = 0x1,
        PDFProvider_Abbyy = 0x02,
    }
};

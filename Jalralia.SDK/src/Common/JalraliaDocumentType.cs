/*
 * Lists document types. Auto (-1) and Unclassified (-2) sit apart from the concrete types numbered
 * 1 to 8, and no member is 0.
 */
namespace Jalralia.SDK.Common
{
    /// <summary>
    /// Enumeration of document types
    /// </summary>
    public enum JalraliaDocumentType
    {
        Unclassified = -2,
        Auto = -1,
        Ereceipt = 1,
        Invoice = 2,
        Recipe = 3,
        Document = 4,
        BusinessCard = 5,
        Check = 6,
        Receipt = 7,
        Unknown = 8
    };
}

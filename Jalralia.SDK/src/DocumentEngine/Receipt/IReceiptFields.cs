// The field and parser interfaces that a caller of the SDK implements for receipts.
namespace Jalralia.SDK.DocumentEngine.Receipt
{
    #region Fields
    /// <summary>
    /// Empty marker interfaces over ITextField; each one only gives a receipt field its own type
    /// for parsers to target.
    /// </summary>
    public interface IReceiptTotalField : ITextField { }
    public interface IReceiptVendorField : ITextField { }
    public interface IReceiptTaxField : ITextField { }
    public interface IReceiptDateField : ITextField { }
    public interface IReceiptExpenseCategoryField : ITextField { }
    public interface IReceiptPaymentField : ITextField { }
    #endregion

    #region Field Parsers
    /// <summary>
    /// Each parser base accepts only its matching field type; for example, IReceiptTaxParserBase
    /// needs a TField that implements IReceiptTaxField.
    /// </summary>
    public interface IReceiptTotalParserBase<TField> : ITextFieldParserBase<TField> where TField : IReceiptTotalField { }
    public interface IReceiptVendorParserBase<TField> : ITextFieldParserBase<TField> where TField : IReceiptVendorField { }
    public interface IReceiptTaxParserBase<TField> : ITextFieldParserBase<TField> where TField : IReceiptTaxField { }
    public interface IReceiptDateParserBase<TField> : ITextFieldParserBase<TField> where TField : IReceiptDateField { }
    public interface IReceiptExpenseCategoryParserBase<TField> : ITextFieldParserBase<TField> where TField : IReceiptExpenseCategoryField { }
    public interface IReceiptPaymentParserBase<TField> : ITextFieldParserBase<TField> where TField : IReceiptPaymentField { }
    #endregion
}

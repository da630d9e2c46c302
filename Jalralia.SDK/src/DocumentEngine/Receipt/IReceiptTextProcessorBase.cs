/*
 * Declares a receipt text processor that holds one settable parser per field, and whose Process
 * returns a result with total, vendor, tax, date, expense category and payment fields. The result
 * constraint reuses the field types the parsers are bound to, so each parser's output fits the
 * matching result property directly.
 */
namespace Jalralia.SDK.DocumentEngine.Receipt
{
    #region Receipt Text Processor Base

    /// <summary>
    /// TResult comes first, then parser and field pairs in the order total, vendor, tax, date,
    /// expense category, payment.
    /// </summary>
    public interface IReceiptTextProcessorBase<TResult, TTotalParser, TTotalField, TVendorParser, TVendorField, TTaxParser, TTaxField, TDateParser, TDateField, TExpenseCatParser, TExpenseCatField, TPaymentParser, TPaymentField>
        : ITextProcessorBase<TResult>
        where TResult : IReceiptTextProcessorResultBase<TTotalField, TVendorField, TTaxField, TDateField, TExpenseCatField, TPaymentField>
        where TTotalParser : IReceiptTotalParserBase<TTotalField>
        where TTotalField : IReceiptTotalField
        where TVendorParser : IReceiptVendorParserBase<TVendorField>
        where TVendorField : IReceiptVendorField
        where TTaxParser : IReceiptTaxParserBase<TTaxField>
        where TTaxField : IReceiptTaxField
        where TDateParser : IReceiptDateParserBase<TDateField>
        where TDateField : IReceiptDateField
        where TExpenseCatParser : IReceiptExpenseCategoryParserBase<TExpenseCatField>
        where TExpenseCatField : IReceiptExpenseCategoryField
        where TPaymentParser : IReceiptPaymentParserBase<TPaymentField>
        where TPaymentField : IReceiptPaymentField
    {
        /// <summary>
        /// Settable, so parsers created by an IReceiptParserFactoryBase with the same parser and
        /// field types can be plugged in.
        /// </summary>
        TTotalParser TotalParser { get; set; }
        TVendorParser VendorParser { get; set; }
        TTaxParser TaxParser { get; set; }
        TDateParser DateParser { get; set; }
        TExpenseCatParser ExpenseCategoryParser { get; set; }
        TPaymentParser PaymentParser { get; set; }
    }

    /// <summary>
    /// Result type for Process; it extends ITextProcessorResult, as ITextProcessorBase requires.
    /// </summary>
    public interface IReceiptTextProcessorResultBase<TTotalField, TVendorField, TTaxField, TDateField, TExpenseCatField, TPaymentField>
        : ITextProcessorResult
        where TTotalField : IReceiptTotalField
        where TVendorField : IReceiptVendorField
        where TTaxField : IReceiptTaxField
        where TDateField : IReceiptDateField
        where TExpenseCatField : IReceiptExpenseCategoryField
        where TPaymentField : IReceiptPaymentField
    {
        TTotalField Total { get; set; }
        TVendorField Vendor { get; set; }
        TTaxField Tax { get; set; }
        TDateField Date { get; set; }
        TExpenseCatField ExpenseCategory { get; set; }
        TPaymentField Payment { get; set; }
    }

    #endregion Receipt Text Processor Base
}

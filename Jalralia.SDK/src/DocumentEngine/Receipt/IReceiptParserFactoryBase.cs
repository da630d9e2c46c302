namespace Jalralia.SDK.DocumentEngine.Receipt
{
    #region Receipt Parser Factory Base

    /// <summary>
    /// Creates the six receipt field parsers with the same type arguments as the receipt processor.
    /// </summary>
    public interface IReceiptParserFactoryBase<TTotalParser, TTotalField, TVendorParser, TVendorField, TTaxParser, TTaxField, TDateParser, TDateField, TExpenseCatParser, TExpenseCatField, TPaymentParser, TPaymentField> 
        : IFieldParserFactory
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
        /// Creates a Total Parser
        /// </summary>
        /// <returns>Receipt Total Parser</returns>
        TTotalParser CreateTotalParser();

        /// <summary>
        /// Creates a Vendor Name Parser
        /// </summary>
        /// <returns>Receipt Vendor Name Parser</returns>
        TVendorParser CreateVendorParser();

        /// <summary>
        /// Creates a Tax Parser
        /// </summary>
        /// <returns>Receipt Tax Parser</returns>
        TTaxParser CreateTaxParser();

        /// <summary>
        /// Creates a Date Parser
        /// </summary>
        /// <returns>Receipt Date Parser</returns>
        TDateParser CreateDateParser();

        /// <summary>
        /// Creates a Expense Category Parser
        /// </summary>
        /// <returns>Receipt Expense Category Parser</returns>
        TExpenseCatParser CreateExpenseCategoryParser();

        /// <summary>
        /// Creates a Payment Parser
        /// </summary>
        /// <returns>Receipt Payment Parser</returns>
        TPaymentParser CreatePaymentParser();
    }

    #endregion Receipt Parser Factory Base
}

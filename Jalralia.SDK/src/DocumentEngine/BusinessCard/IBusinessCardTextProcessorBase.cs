/*
 * Declares a business card text processor that holds one settable parser per field, and whose
 * Process returns a result holding one field of each kind. The result type's constraint reuses the
 * same six field types that the parsers are bound to. A parser's output can therefore be stored in
 * the matching result property without conversion.
 */
namespace Jalralia.SDK.DocumentEngine.BusinessCard
{
    #region Business Card Text Processor Base

    /// <summary>
    /// TResult comes first, then parser and field pairs in the order name, address, company, phone,
    /// email, website.
    /// </summary>
    public interface IBusinessCardTextProcessorBase<TResult, TNameParser, TNameField, TAddressParser, TAddressField, TCompanyParser, TCompanyField, TPhoneParser, TPhoneField, TEmailParser, TEmailField, TWebsiteParser, TWebsiteField>
        : ITextProcessorBase<TResult>
        where TResult : IBusinessCardTextProcessorResultBase<TNameField, TAddressField, TCompanyField, TPhoneField, TEmailField, TWebsiteField>
        where TNameParser : IBusinessCardNameParserBase<TNameField>
        where TNameField : IBusinessCardNameField
        where TAddressParser : IBusinessCardAddressParserBase<TAddressField>
        where TAddressField : IBusinessCardAddressField
        where TCompanyParser : IBusinessCardCompanyParserBase<TCompanyField>
        where TCompanyField : IBusinessCardCompanyField
        where TPhoneParser : IBusinessCardPhoneParserBase<TPhoneField>
        where TPhoneField : IBusinessCardPhoneField
        where TEmailParser : IBusinessCardEmailParserBase<TEmailField>
        where TEmailField : IBusinessCardEmailField
        where TWebsiteParser : IBusinessCardWebsiteParserBase<TWebsiteField>
        where TWebsiteField : IBusinessCardWebsiteField
    {
        /// <summary>
        /// Settable, so a caller can plug in parsers, such as ones created by an
        /// IBusinessCardParserFactoryBase with the same parser and field types.
        /// </summary>
        TNameParser NameParser { get; set; }
        TAddressParser AddressParser { get; set; }
        TCompanyParser CompanyParser { get; set; }
        TPhoneParser PhoneParser { get; set; }
        TEmailParser EmailParser { get; set; }
        TWebsiteParser WebsiteParser { get; set; }
    }

    /// <summary>
    /// Result type for Process; it extends ITextProcessorResult, as ITextProcessorBase requires,
    /// and holds one field per business card item.
    /// </summary>
    public interface IBusinessCardTextProcessorResultBase<TNameField, TAddressField, TCompanyField, TPhoneField, TEmailField, TWebsiteField>
        : ITextProcessorResult
        where TNameField : IBusinessCardNameField
        where TAddressField : IBusinessCardAddressField
        where TCompanyField : IBusinessCardCompanyField
        where TPhoneField : IBusinessCardPhoneField
        where TEmailField : IBusinessCardEmailField
        where TWebsiteField : IBusinessCardWebsiteField
    {
        TNameField Name { get; set; }
        TAddressField Address { get; set; }
        TCompanyField Company { get; set; }
        TPhoneField Phone { get; set; }
        TEmailField Email { get; set; }
        TWebsiteField Website { get; set; }
    }
    #endregion Business Card Text Processor Base
}

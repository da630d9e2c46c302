/*
 * Declares a factory contract that creates one parser for each of six business card fields: name,
 * address, company, phone, email and website. Each parser type parameter is constrained to parse
 * its paired field type. An implementation therefore fixes, at compile time, which field type each
 * created parser returns.
 */
namespace Jalralia.SDK.DocumentEngine.BusinessCard
{
    #region Business Card Parser Factory Base

    /// <summary>
    /// Type parameters come in parser and field pairs, in the order name, address, company, phone,
    /// email, website.
    /// </summary>
    public interface IBusinessCardParserFactoryBase<TNameParser, TNameField, TAddressParser, TAddressField, TCompanyParser, TCompanyField, TPhoneParser, TPhoneField, TEmailParser, TEmailField, TWebsiteParser, TWebsiteField>
        : IFieldParserFactory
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
        TNameParser CreateNameParser();

        TAddressParser CreateAddressParser();

        TCompanyParser CreateCompanyParser();

        TEmailParser CreateEmailParser();

        TPhoneParser CreatePhoneParser();

        TWebsiteParser CreateWebsiteParser();
    }

    #endregion Business Card Parser Factory Base
}

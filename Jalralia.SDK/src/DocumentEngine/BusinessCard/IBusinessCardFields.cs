// The field and parser interfaces that a caller of the SDK implements for business cards.
namespace Jalralia.SDK.DocumentEngine.BusinessCard
{
    #region Fields
    /// <summary>
    /// These interfaces add no members to ITextField; they only let a parser or factory be typed to
    /// one kind of business card field.
    /// </summary>
    public interface IBusinessCardNameField : ITextField { }
    public interface IBusinessCardAddressField : ITextField { }
    public interface IBusinessCardCompanyField : ITextField { }
    public interface IBusinessCardPhoneField : ITextField { }
    public interface IBusinessCardEmailField : ITextField { }
    public interface IBusinessCardWebsiteField : ITextField { }
    #endregion

    #region Field Parsers
    /// <summary>
    /// Each parser base constrains TField to its own field interface; for example,
    /// IBusinessCardPhoneParserBase only accepts a type that implements IBusinessCardPhoneField, so
    /// a phone parser cannot be declared over a name field.
    /// </summary>
    public interface IBusinessCardNameParserBase<TField> : ITextFieldParserBase<TField> where TField : IBusinessCardNameField { }
    public interface IBusinessCardAddressParserBase<TField> : ITextFieldParserBase<TField> where TField : IBusinessCardAddressField { }
    public interface IBusinessCardCompanyParserBase<TField> : ITextFieldParserBase<TField> where TField : IBusinessCardCompanyField { }
    public interface IBusinessCardPhoneParserBase<TField> : ITextFieldParserBase<TField> where TField : IBusinessCardPhoneField { }
    public interface IBusinessCardEmailParserBase<TField> : ITextFieldParserBase<TField> where TField : IBusinessCardEmailField { }
    public interface IBusinessCardWebsiteParserBase<TField> : ITextFieldParserBase<TField> where TField : IBusinessCardWebsiteField { }
    #endregion
}

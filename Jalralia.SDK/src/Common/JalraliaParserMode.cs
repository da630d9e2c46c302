namespace Jalralia.SDK.Common
{
    /// <summary>
    /// Jalralia Parser Modes
    /// </summary>
    public enum JalraliaParserMode
    {
        /// <summary>
        /// The values are fixed by number and must not be reordered.
        /// </summary>
        Parser_Default = 0x0,
        Parser_RuleBased = 0x1,
        Parser_StateBased = 0x2,
        Parser_Hybrid = 0x3,
    }
}

namespace Jalralia.SDK.Common
{
    /// <summary>
    /// Jalralia Classification Approach
    /// </summary>
    public enum JalraliaClassificationMode
    {
        /// <summary>
        /// The only mode defined.
        /// </summary>
        ClassifierV2 = 0x0,
    }
}

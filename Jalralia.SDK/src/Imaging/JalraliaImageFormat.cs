namespace Jalralia.SDK.Imaging
{
    /// <summary>
    /// Jalralia Image formats
    /// </summary>
    public enum JalraliaImageFormat
    {
        /// <summary>
        /// Unknown is -1, so 0 is Bitmap.
        /// </summary>
        Unknown = -1,
        Bitmap = 0,
        Jpeg = 1,
        Tiff = 2,
        Gif = 3,
        Png = 4
    }
}

/*
 * Defines image rotation values, image processing choices, and the NCImageInfo structure, laid out
 * in declaration order for marshalling.
 */
using System.Runtime.InteropServices;

namespace Jalralia.SDK.Imaging
{
    #region Enumerations
    /// <summary>
    /// Image rotation
    /// </summary>
    public enum ImageRotation
    {
        Auto = 0,
        None = 1,
        Right = 2,
        Down = 3,
        Left = 4,
        /// <summary>
        /// Flipped values are the matching unflipped value plus 128, so RightFlipped is Right (2) +
        /// 128 = 130.
        /// </summary>
        Flipped = 129,
        RightFlipped = 130,
        DownFlipped = 131,
        LeftFlipped = 132
    };
    #endregion

    /// <summary>
    /// Image Analysis Result Structure
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct NCImageInfo
    {
        public NCImageProcessingWorkflow iwDecision;
        public int nPhysicalWidth;
        public int nPhysicalHeight;
        /// <summary>
        /// Each bool is marshalled as a single byte rather than the default four-byte Win32 BOOL,
        /// so it takes one byte in the marshalled layout.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool bColor;
        public int nColorDegree;
        [MarshalAs(UnmanagedType.U1)]
        public bool bInverse;
        [MarshalAs(UnmanagedType.U1)]
        public bool bPortrait;
        public int nJigJagDegree;
        public int nTextNontextRatio;
        [MarshalAs(UnmanagedType.U1)]
        public bool bLogo;
    }


    /// <summary>
    /// Values 0 to 3 are what the iwDecision field of NCImageInfo carries.
    /// </summary>
    public enum NCImageProcessingWorkflow
    {
        NC_IMAGE_BINARIZATION = 0x00000000,
        NC_IMAGE_KEEP = 0x00000001,
        NC_IMAGE_GRAYSCALE = 0x00000002,
        NC_IMAGE_INVERT = 0x00000003,
    };
}

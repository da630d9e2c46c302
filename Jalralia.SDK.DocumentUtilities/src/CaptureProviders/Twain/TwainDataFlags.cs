using System;


namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
    /// <summary>
    /// Defines Twain Data Flags
    /// </summary>
    /// <see cref="http://www.twain.org/documents/TWAIN-2.0.pdf"/>
    [Flags]
	public enum TwainDataFlags : uint
	{
		/// <summary>
		/// [Flags] values are meant to be combined with bitwise OR, for example DG_CONTROL |
		/// DG_IMAGE is 0x0003.
		/// </summary>
		DG_CONTROL = 0x0001,
		DG_IMAGE = 0x0002,
		DG_AUDIO = 0x0004,
        DF_DSM2 = 0x10000000,
        DF_APP2 = 0x20000000,
        DF_DS2 = 0x40000000,
	}
}

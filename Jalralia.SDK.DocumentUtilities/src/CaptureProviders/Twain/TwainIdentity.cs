/*
 * TwainIdentity is the managed form of a TWAIN identity, and InteropTwainIdentity is the marshaled
 * layout passed to the native side. Their constructors copy all twelve fields in each direction.
 * Equality compares all twelve fields, while the hash uses only Id and ProductName. Any two equal
 * identities share those two values, so they always get equal hashes. Many unequal identities can
 * share a hash, for example two that differ only in Manufacturer.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
    /// <summary>
    /// The identity of a TWAIN application or data source. Two identities are equal when every
    /// field is equal.
    /// </summary>
    public class TwainIdentity : IEquatable<TwainIdentity>
    {
        public TwainIdentity()
        {
            // Starts the strings as empty rather than null; the numbers and flags keep their zero
            // defaults, so Id is 0.
            Info = Manufacturer = ProductFamily = ProductName = string.Empty;
        }

        internal TwainIdentity(InteropTwainIdentity identity)
        {
            Id = identity.Id;
            MajorNum = identity.MajorNum;
            MinorNum = identity.MinorNum;
            Language = identity.Language;
            Country = identity.Country;
            Info = identity.Info;
            ProtocolMajor = identity.ProtocolMajor;
            ProtocolMinor = identity.ProtocolMinor;
            SupportedGroups = identity.SupportedGroups;
            Manufacturer = identity.Manufacturer;
            ProductFamily = identity.ProductFamily;
            ProductName = identity.ProductName;
        }

        /// <summary>
        /// Given by the source manager; 0 until then.
        /// </summary>
        public uint Id { get; set; }
        public ushort MajorNum { get; set; }
        public ushort MinorNum { get; set; }
        public ushort Language { get; set; }
        public ushort Country { get; set; }
        public string Info { get; set; }
        public ushort ProtocolMajor { get; set; }
        public ushort ProtocolMinor { get; set; }
        public TwainDataFlags SupportedGroups { get; set; }
        public string Manufacturer { get; set; }
        public string ProductFamily { get; set; }
        public string ProductName { get; set; }

        public bool Equals(TwainIdentity other)
        {
            // Strings are compared with ==, which is ordinal and case-sensitive. Example:
            // identities that match except that one ProductName is "Scan" and the other is "scan"
            // are unequal. Two identities made by the parameterless constructor are equal.
            return other != null && Id == other.Id && MajorNum == other.MajorNum && MinorNum == other.MinorNum
                && Language == other.Language && Country == other.Country && Info == other.Info
                && ProtocolMajor == other.ProtocolMajor && ProtocolMinor == other.ProtocolMinor
                && SupportedGroups == other.SupportedGroups && Manufacturer == other.Manufacturer
                && ProductFamily == other.ProductFamily && ProductName == other.ProductName;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a TwainIdentity becomes null through as, and Equals(null)
            // returns false.
            return Equals(obj as TwainIdentity);
        }

        public override int GetHashCode()
        {
            // A null ProductName hashes as an empty string, so it does not throw. Example: Id 5
            // with ProductName "A" gives the same hash whatever the other ten fields hold.
            return Id.GetHashCode() ^ (ProductName ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// TWAIN's TW_IDENTITY layout: packed on 2 bytes, with TW_STR32 strings of 34 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    internal struct InteropTwainIdentity
    {
        public uint Id;
        public ushort MajorNum;
        public ushort MinorNum;
        public ushort Language;
        public ushort Country;
        /// <summary>
        /// SizeConst is in characters with ANSI marshaling, so each of these fields holds at most
        /// 33 characters plus the terminating null in the native block.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string Info;
        public ushort ProtocolMajor;
        public ushort ProtocolMinor;
        public TwainDataFlags SupportedGroups;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string Manufacturer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string ProductFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string ProductName;

        public InteropTwainIdentity(TwainIdentity identity)
        {
            // Copies every field, so a round trip from TwainIdentity to this struct and back gives
            // an equal identity as long as each string fits in its 34-character field and converts
            // to ANSI without change.
            Id = identity.Id;
            MajorNum = identity.MajorNum;
            MinorNum = identity.MinorNum;
            Language = identity.Language;
            Country = identity.Country;
            Info = identity.Info;
            ProtocolMajor = identity.ProtocolMajor;
            ProtocolMinor = identity.ProtocolMinor;
            SupportedGroups = identity.SupportedGroups;
            Manufacturer = identity.Manufacturer;
            ProductFamily = identity.ProductFamily;
            ProductName = identity.ProductName;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using Jalralia.SDK.Configuration;

namespace Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager
{
    /// <summary>
    /// Equality is defined by vendor id plus product id. Name and driver key are ignored.
    /// </summary>
    public class Device : IDevice
    {
        #region Constructors
        public Device()
        {
            m_vendorId = string.Empty;
            m_productId = string.Empty;
            m_name = string.Empty;
            m_driverKey = string.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor, which sets empty strings. The values passed in
        /// then overwrite them, including null values.
        /// </summary>
        public Device(string vid, string pid, string name, string driverKey) :
            this()
        {
            m_vendorId = vid;
            m_productId = pid;
            m_name = name;
            m_driverKey = driverKey;
        }
        #endregion

        #region Comparator Interface
        /// <summary>
        /// This operator is chosen only when the left operand is statically a Device. With two
        /// IDevice-typed operands, == compares references. A null operand equals only null.
        /// String.CompareTo uses a culture-sensitive comparison.
        /// </summary>
        public static bool operator ==(Device deviceA, IDevice deviceB)
        {
            if (ReferenceEquals(deviceA, null) || ReferenceEquals(deviceB, null))
                return ReferenceEquals(deviceA, deviceB);

            return (0 == deviceA.VendorId.CompareTo(deviceB.VendorId) &&
                    0 == deviceA.ProductId.CompareTo(deviceB.ProductId));
        }

        public static bool operator !=(Device deviceA, IDevice deviceB)
        {
           return !(deviceA == deviceB);
        }

        /// <summary>
        /// Only Device instances can compare equal here. Any other IDevice implementation gives
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            IDevice deviceB = obj as Device;
            if (null == deviceB)
            {
                return false;
            }
            else
            {
                return (this == deviceB);
            }
        }

        public bool Equals(IDevice device)
        {
            return (this == device);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode(); 
        }
        #endregion

        #region Properties
        private string m_vendorId;
        /// <summary>
        /// Identifies the vendor of the connected device. This value is determined by the vendor. 
        /// Each vendor, such as Logitech, Canon, or Apple, will use a different value, 
        /// even if they use the same chip.
        /// </summary>
        public string VendorId
        {
            get { return m_vendorId; }
        }

        private string m_productId;
        /// <summary>
        /// Is used by the vendor to identify each product. 
        /// Each product will have a different value, assigned by the manufacturer.
        /// </summary>
        public string ProductId
        {
            get { return m_productId; }
        }

        private string m_driverKey;
        /// <summary>
        ///  The typical driver key for a USB class device.
        /// </summary>
        public string DriverKey
        {
            get { return m_driverKey; }
        }

        private string m_name;
        public string Name
        {
            get { return m_name; }
        }


        #endregion

        #region Utility
        /// <summary>
        /// Returns the Concatenated Vendor ID and the Product ID as system wide unique identifier.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A vendor id of "V1" and a product id of "P2" give "V1_P2".
            return string.Format("{0}_{1}", VendorId, ProductId);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}

using RenlaTia;

namespace Telsadex.ComHidNative
{
    using System;

    internal class HidDeviceAttributes
    {
        internal HidDeviceAttributes(NativeMethods.HIDD_ATTRIBUTES attributes)
        {
            VendorId = attributes.VendorID;
            ProductId = attributes.ProductID;
            Version = attributes.VersionNumber;
            // "X4" gives four upper-case digits, so 0x07fd becomes "0x07FD". This differs from the
            // lower-case form used to match device paths.
            VendorHexId = "0x" + attributes.VendorID.ToString("X4");
            ProductHexId = "0x" + attributes.ProductID.ToString("X4");
        }

        /// <summary>
        /// Vendor ID for the device.
        /// </summary>
        public int VendorId
        {
            get;
            private set;
        }

        /// <summary>
        /// Product Code for the device.
        /// </summary>
        public int ProductId
        {
            get;
            private set;
        }

        /// <summary>
        /// Device Version Number.
        /// </summary>
        public int Version
        {
            get;
            private set;
        }

        /// <summary>
        /// 16bit VendorID in hex format.  e.g 0x04D8
        /// </summary>
        public string VendorHexId
        {
            // These hex strings can be set, unlike the numeric ids, so they can stop matching
            // VendorId and ProductId.
            get;
            set;
        }

        /// <summary>
        /// 16bit ProdID in hex format.  e.g 0x0001
        /// </summary>
        public string ProductHexId
        {
            get;
            set;
        }
    }
}

using System.Linq;
using System.Text;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
    /// <summary>
    /// Decodes and encodes the BELVALIX protocol data packet for automatic sending of measurement values.
    /// </summary>
    /// <remarks>
    /// Example: "1171"
    /// 1 = Enable auto send
    /// 17 = Angles to be measured in binary 00000001 = 0x01 = 1 and 00010001 = 0x11 = 17
    /// 1 = Send temperature as Celsius into the 7LL byte of general response
    /// </remarks>
    internal class ProtocolAutoSendCluster
    {
        private string mEnable;
        private ushort mAnglesBin;
        private string mIsTemperature;

        #region Constructor

        public ProtocolAutoSendCluster(string val)
        {
            SetValue(val);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the cluster value by converting to text or sets it with parsing.
        /// </summary>
        public string Value
        {
            get { return ToString(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Gets or sets the value if auto sending is enabled.
        /// </summary>
        public bool Enable
        {
            get { return mEnable == "1"; }
            set { mEnable = value ? "1" : "0"; }
        }

        /// <summary>
        /// Gets or sets the value that contains the angles to be measured in binary code.
        /// </summary>
        /// <remarks>
        /// Setting a value smaller than 0 or larger than 99 will result in an angle binary value of 0.
        /// </remarks>
        public ushort AnglesBin
        {
            get { return mAnglesBin; }
            // Values of 100 or more become 0, since only two digits fit in the packet. A ushort
            // can never be negative.
            set { mAnglesBin = value >= 000 && value < 100 ? value : (ushort)0; }
        }

        /// <summary>
        /// Gets or sets the value if temperature is included in 7LL byte of a general response.
        /// </summary>
        public bool IsTemperature
        {
            get { return mIsTemperature == "1"; }
            set { mIsTemperature = value ? "1" : "0"; }
        }

        #endregion

        #region Methods

        private void SetValue(string val)
        {
            // Strings other than 3–4 characters leave all fields unchanged. After construction
            // that means null, so ToString then yields only the angle digits.
            int nLen = !string.IsNullOrWhiteSpace(val) ? val.Length : 0;

            if (nLen >= 3 && nLen <= 4)
            {
                //Enable   
                mEnable = val[0].ToString();

                //Angles
                string sAngles = val.Substring(1, nLen - 2);
                // Reset first so that unparsable angle digits leave 0 rather than the previous
                // value.
                mAnglesBin = 0;
                sAngles.ConvertToUInt16(ref mAnglesBin);

                //Temperature
                mIsTemperature = val[nLen - 1].ToString();
            }
        }

        #endregion

        public override string ToString()
        {
            StringBuilder szb = new StringBuilder();
            szb.Append(mEnable);
            // Not zero-padded, so angle 1 gives "111" while 17 gives "1171". SetValue reads both
            // forms back correctly.
            szb.Append(mAnglesBin.ToString());
            szb.Append(mIsTemperature);

            return szb.ToString();
        }
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace DordaVik
{
    public class lorsaTecHelperTools
    {
        public delegate void ShutDownGlossToolsHandler();
        public event ShutDownGlossToolsHandler ShutDownGlossTools;

        public lorsaTecHelperTools()
        {
        }

        /// <summary>
        /// Maps the overflow bits of the wide error field (A1 1, A2 256, A3 65536) to the Int16
        /// layout of older measurement files (ERR_Ax_ADCOVERFLOW_OLD). Flags already in the old
        /// layout are kept, so the field may be converted again after more bits are set.
        /// </summary>
        public int ConvertToInt16ErrorField(int ErrorField)
        {
            int intRetVal = 0;
            if ((ErrorField & Codes.ErrorCodes.ERR_A1_ADCOVERFLOW) != 0 || (ErrorField & Codes.ErrorCodes.ERR_A1_ADCOVERFLOW_OLD) == Codes.ErrorCodes.ERR_A1_ADCOVERFLOW_OLD)
                intRetVal |= Codes.ErrorCodes.ERR_A1_ADCOVERFLOW_OLD;
            if ((ErrorField & Codes.ErrorCodes.ERR_A2_ADCOVERFLOW) != 0 || (ErrorField & Codes.ErrorCodes.ERR_A2_ADCOVERFLOW_OLD) == Codes.ErrorCodes.ERR_A2_ADCOVERFLOW_OLD)
                intRetVal |= Codes.ErrorCodes.ERR_A2_ADCOVERFLOW_OLD;
            if ((ErrorField & Codes.ErrorCodes.ERR_A3_ADCOVERFLOW) != 0 || (ErrorField & Codes.ErrorCodes.ERR_A3_ADCOVERFLOW_OLD) == Codes.ErrorCodes.ERR_A3_ADCOVERFLOW_OLD)
                intRetVal |= Codes.ErrorCodes.ERR_A3_ADCOVERFLOW_OLD;
            return intRetVal;
        }

        /// <summary>
        /// Maps an Int16 error field of an older measurement file back to the overflow bits of the
        /// wide layout.
        /// </summary>
        public int ConvertFromInt16ErrorField(int ErrorField)
        {
            int intRetVal = 0;
            if ((ErrorField & Codes.ErrorCodes.ERR_A1_ADCOVERFLOW_OLD) == Codes.ErrorCodes.ERR_A1_ADCOVERFLOW_OLD)
                intRetVal |= Codes.ErrorCodes.ERR_A1_ADCOVERFLOW;
            if ((ErrorField & Codes.ErrorCodes.ERR_A2_ADCOVERFLOW_OLD) == Codes.ErrorCodes.ERR_A2_ADCOVERFLOW_OLD)
                intRetVal |= Codes.ErrorCodes.ERR_A2_ADCOVERFLOW;
            if ((ErrorField & Codes.ErrorCodes.ERR_A3_ADCOVERFLOW_OLD) == Codes.ErrorCodes.ERR_A3_ADCOVERFLOW_OLD)
                intRetVal |= Codes.ErrorCodes.ERR_A3_ADCOVERFLOW;
            return intRetVal;
        }

        /// <summary>
        /// Turns a password typed by the user into the form kept in the settings file: a one-way
        /// SHA-512 hash, no key involved.
        /// </summary>
        public string Encrypt(string Text)
        {
            using (SHA512 sha = SHA512.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Text))).Replace("-", "");
            }
        }

        /// <summary>
        /// The stored passwords stay hidden: no decoder is written, so a stored value never turns
        /// back into a typed password.
        /// </summary>
        public string Decrypt(string Text)
        {
            return null;
        }
    }
}

/*
 * Converts text to and from uppercase hex of its UTF-8 bytes, so "Hi" becomes 4869 and back again.
 */
using System;
using System.Linq;
using System.Text;

namespace Telsadex.CommonLib {
    internal class ZclHexEncUtf8 {
        public ZclHexEncUtf8()
		{
		}

		public string ToHexString(string str)
        {
            var sb = new StringBuilder();

            byte[] bytes = Encoding.UTF8.GetBytes(str);
            foreach (byte t in bytes)
            {
                sb.Append(t.ToString("X2"));
            }

            return sb.ToString();
        }

        public string FromHexString(string hexString)
        {
            // Each pair of hex digits maps to one byte; an odd trailing digit is dropped, and a
            // non-hex pair makes Convert.ToByte throw FormatException.
            var bytes = new byte[hexString.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }

            return Encoding.UTF8.GetString(bytes);
        }
    }
}

/*
 * Byte-array extensions that decode a buffer as UTF-8 or as UTF-16 little-endian text and cut the
 * result at the first NUL character, so a zero-padded fixed-size buffer gives only its text.
 */
using System;
using System.Collections.Generic;
using System.Text; 

namespace Telsadex.ComHidNative
{
    internal static class Extensions
    {
        /// <summary>
        /// ToUTF8 string.
        /// </summary>
        /// <param name="buffer">The input buffer.</param>
        public static string ToUTF8String(this byte[] buffer)
        {
            string result = Encoding.UTF8.GetString(buffer);
            // For example, the bytes 'A','B',0,0 decode to "AB\0\0", IndexOf returns 2 and
            // Remove(2) gives "AB"; with no NUL, index is -1 and the whole string is returned.
            int index = result.IndexOf('\0');
            return index >= 0 ? result.Remove(index) : result;
        }
        
        /// <summary>
        /// ToUTF16 string.
        /// </summary>
        /// <param name="buffer">The input buffer.</param>
        public static string ToUTF16String(this byte[] buffer)
        {
            // Encoding.Unicode reads two bytes per character, so NUL here means a zero 16-bit
            // unit, not a single zero byte.
            string result = Encoding.Unicode.GetString(buffer);
            int index = result.IndexOf('\0');
            return index >= 0 ? result.Remove(index) : result;
        }
    }
}

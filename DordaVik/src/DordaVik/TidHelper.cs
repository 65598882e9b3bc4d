/*
 * Produces short random identifiers and reads one back out of pipe-delimited text. The constructor
 * fills mArr with one-character strings from four fixed byte ranges before any call. GetNextTid
 * joins two entries picked at random, and GetTid returns the third '|' field of a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DordaVik
{
    public class TidHelper
    {
        private Random mRandom;
        private string[] mArr;
        private int mLength;

        public TidHelper()
        {
            mRandom = new Random();
            SetArray();
        }

        public string GetNextTid()
        {
            // Next's upper bound is exclusive, so indices run 0..mLength-1; with 81 entries there
            // are 81*81 = 6561 possible identifiers, and repeats can occur.
            var rnd1 = mRandom.Next(0, mLength);
            var rnd2 = mRandom.Next(0, mLength);

            return mArr[rnd1] + mArr[rnd2];
        }

        public string GetTid(string data)
        {
            string tid = null;

            // "x|y|z" gives "z"; "x|y" has only two fields and gives null; a null data throws.
            var vals = data.Split('|').ToArray();
            if (vals.Length >= 3)
            {
                tid = vals[2]; 
            }
            return tid;
        }

        private void SetArray()
        {
            var tmp = new List<byte>();

            // The four ranges give 15 + 6 + 58 + 2 = 81 bytes, all below 128, so the ASCII
            // decoding maps each byte to exactly one char.
            for (byte i = 33; i <= 47; i++)
            {
                tmp.Add(i);
            }
            for (byte i = 59; i <= 64; i++)
            {
                tmp.Add(i);
            }
            for (byte i = 66; i <= 123; i++)
            {
                tmp.Add(i);
            }
            for (byte i = 125; i <= 126; i++)
            {
                tmp.Add(i);
            }

            var bArr = tmp.ToArray();
            var cArr = Encoding.ASCII.GetChars(bArr, 0, bArr.Length);
            mArr = cArr.Select(x => x.ToString()).ToArray();

            mLength = mArr.Length;
        }
    }
}

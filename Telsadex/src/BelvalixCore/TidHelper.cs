/*
 * Builds random two-character ids from a fixed set of 81 single characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telsadex.BelvalixCore
{
    internal class TidHelper
    {
        public const int cTidLen = 2;

        #region >> Variables

        private Random mRandom;
        private string[] mArr;
        private int mLength;

        #endregion

        #region >> Constructor

        public TidHelper()
        {
            mRandom = new Random();
            SetArray();
        }

        #endregion

        #region >> Methods

        public string GetNextTid()
        {
            // Next's upper bound is exclusive, so indices run 0..80; the two draws are
            // independent, so a character can repeat.
            int i = mRandom.Next(0, mLength);
            int j = mRandom.Next(0, mLength);
            return String.Concat(mArr[i], mArr[j]);
        }

        /// <summary>
        /// The four code ranges give 15 + 6 + 58 + 2 = 81 characters, so there are 81 * 81 = 6561
        /// possible ids.
        /// </summary>
        private void SetArray()
        {
            List<byte> lst = new List<byte>();
            for (byte i = 33; i <= 47; i++)
                lst.Add(i);
            for (byte i = 59; i <= 64; i++)
                lst.Add(i);
            for (byte i = 66; i <= 123; i++)
                lst.Add(i);
            for (byte i = 125; i <= 126; i++)
                lst.Add(i);
            var arr = lst.ToArray();
            char[] chars = Encoding.ASCII.GetChars(arr, 0, arr.Length);
            mArr = chars.Select(x => x.ToString()).ToArray();
            mLength = mArr.Length;
        }

        #endregion
    }
}

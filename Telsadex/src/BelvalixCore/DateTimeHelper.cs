/*
 * Formats date-times as two-digit day, month, four-digit year and 24-hour time, using the culture
 * passed in.
 */
using System;
using System.Globalization;

namespace Telsadex.BelvalixCore
{
    internal class DateTimeHelper
    {
        public const string cDateShortDatePatternFormat = "dd.MM.yyyy HH:mm:ss";

        #region >> Variables

        private CultureInfo mCulture;

        #endregion

        #region >> Constructor

        public DateTimeHelper(CultureInfo cutlure, string patternFormat)
        {
            mCulture = cutlure;
            // Writes the pattern into the culture object itself, so every other user of that
            // object sees the change. A read-only culture such as CultureInfo.InvariantCulture
            // throws here.
            mCulture.DateTimeFormat.ShortDatePattern = cDateShortDatePatternFormat;
        }

        #endregion

        #region >> Methods

        public string GetDateTime(DateTime dt)
        {
            return dt.ToString(mCulture.DateTimeFormat.ShortDatePattern, mCulture);
        }

        #endregion
    }
}

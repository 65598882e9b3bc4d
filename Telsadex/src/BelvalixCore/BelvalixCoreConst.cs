/*
 * Holds shared string, character, number and format constants, plus per-user folder paths under
 * the roaming ApplicationData folder. The path properties build on each other:
 * AppDataFolderApplication is the base, the Cache\Devc folder sits beneath it, and the Lock folder
 * beneath that. Each path is recomputed on every read rather than cached.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Telsadex.BelvalixCore
{
    ///////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The BelvalixCore internal common constant(ant)s.
    /// </summary>
    internal class BelvalixCoreConst
    {
        ///////////////////////////////////////////////////////////////////////
        // DEF
        ///////////////////////////////////////////////////////////////////////
        public const string cTelsadex = "Telsadex";
        public const string cAppDataPridaVan = "PridaVan";
        public const string cCache = "Cache";
        public const string cDevChange = "Devc";
        public const string cLock = "Lock";
        /// <summary>
        /// These are String.Format patterns, so String.Format(cHidHyphenInsert, 5) gives "hid-5".
        /// </summary>
        public const string cInsert = "{0}";
        public const string cHidHyphenInsert = "hid-{0}";
        public const string cLockHyphenInsert = "lock-{0}";
        public const string cPipe = "|";
        public const string cColon = ":";
        /// <summary>
        /// The string form and the char form both hold the same single NUL character.
        /// </summary>
        public const string cNullCharString = "\0";
        public const char cNullChar = '\0';
        public const char cPipeChar = '|';
        public const string cFileXmlExtension = ".xml";
        public const string cFileTxtExtension = ".txt";
        public const string cA1 = "A1";
        public const string cA2 = "A2";
        public const string cA3 = "A3";
        /// <summary>
        /// Digits are in ascending order, so each digit's index equals its value.
        /// </summary>
        public const string cNumbers = "0123456789";
        public const int cNumber1Neg = -1;
        public const int cNumber0 = 0;
        public const int cNumber1 = 1;
        public const int cNumber2 = 2;
        public const int cNumber3 = 3;
        public const int cNumber4 = 4;
        public const int cNumber5 = 5;
        public const int cNumber6 = 6;
        public const int cNumber7 = 7;
        public const int cNumber8 = 8;
        public const int cNumber10 = 10;
        public const int cNumber100 = 100;
        public const double cNumber1NegD = -1.0;
        /// <summary>
        /// F0 rounds to a whole number (2.6 gives "3"), and D2 pads an integer to two digits (7
        /// gives "07").
        /// </summary>
        public const string cNumberFormatF0 = "F0";
        public const string cNumberFormatF1 = "F1";
        public const string cNumberFormatD2 = "D2";
        public const string cNumberFormatD3 = "D3";
        public const string cStrZero = "0";
        public const string cStrOne = "1";
        /// <summary>
        /// One percent is 10000 parts per million, so 0.5 % times this gives 5000 ppm.
        /// </summary>
        public const double cPercentToPpm = 10000.0;
        //
        ///////////////////////////////////////////////////////////////////////
        // PRIVAT STATIC READONLY DATA
        ///////////////////////////////////////////////////////////////////////

        // in user profile
        public static string AppDataFolderApplication
        {
            get
            {
                // The two outer Path.Combine calls get one argument each and return it unchanged,
                // so the result is <ApplicationData>\Telsadex\PridaVan.
                return Path.Combine
                    (
                     Path.Combine
                        (
                         Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), cTelsadex), cAppDataPridaVan)
                        )
                    );
            }
        }
        public static string AppDataFolderCacheDevcs
        {
            get
            {
                // The result is <ApplicationData>\Telsadex\PridaVan\Cache\Devc.
                return Path.Combine(Path.Combine(AppDataFolderApplication, cCache), cDevChange);
            }
        }
        public static string AppDataFolderCacheDevcsLock
        {
            get
            {
                // This yields <ApplicationData>\Telsadex\PridaVan\Cache\Devc\Lock.
                return Path.Combine(AppDataFolderCacheDevcs, cLock);
            }
        }
    }
}

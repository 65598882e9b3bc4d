/*
 * Supplies localized strings and a fixed table of supported languages. The constructor tries to
 * load one resource set from the entry assembly and then fills the language table. SetCulture
 * picks the CultureInfo that GetText uses to look up a key. The caller's default text is returned
 * whenever the resources, the key or the lookup are missing. ReportLanguageExists checks the
 * stored culture name against the table's report flag, and the static members give invariant
 * number and culture formats that ignore the user's settings.
 */
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Collections;

namespace DordaVik
{
    // .NET Framework classes create and update culture-specific string output formats only if a
    // a CultureInfo or NumberFormatInfo object is created with a value of true for the useUserOverride  parameter
    // Date and time formatting just takes the current formatting
    public class lorsaTecCulture
    {
        public readonly static NumberFormatInfo cNumberFormatInfo = NumberFormatInfo.InvariantInfo;//create a single, culture-independent instance of NumberFormatInfo.
        public readonly static CultureInfo cCultureInfoInvariant = CultureInfo.InvariantCulture;//create a single, culture-independent instance of CultureInfo.

        /// <summary>
        /// NumberStyles.Any lets parsing accept signs, thousands separators, a decimal point, an
        /// exponent, a currency symbol and surrounding white space.
        /// </summary>
        public const System.Globalization.NumberStyles cNumberStyles = System.Globalization.NumberStyles.Any;

        private const string cLanguageReportExists = "1";
        private const string cLanguageReportNotExists = "0";
        /// <summary>
        /// Positions in each four-element language array: index 1 holds the culture name and index
        /// 3 holds the report flag.
        /// </summary>
        private const int cIndexCulture = 1;
        private const int cIndexLanguageReport = 3;

        private const string ClassCode = "003";

        private string m_stCulture;
        private CultureInfo mobjCulture;
        private ResourceManager LocRM;
        /// <summary>
        /// Maps each language's ID string to its array. The keys run from "0" upward without gaps,
        /// and ReportLanguageExists relies on that.
        /// </summary>
        private Hashtable mcolLanguages = new Hashtable();

        public lorsaTecCulture()
        {
            //default 
            try { LocRM = new ResourceManager("RaldaZa.GlossTools", Assembly.GetEntryAssembly()); }
            catch { }

            InitLanguages();
        }

        private void InitLanguages()
        {
            string[] arrLanguages;
            // Language report includes:
            // ID, Culture, Name of Language (netural), _Report (alreay done)

            arrLanguages = new string[] { "0", "", "English", cLanguageReportExists };
            // Hashtable.Add throws on a duplicate key, so each ID must be unique and the table can
            // be filled only once per instance.
            mcolLanguages.Add(arrLanguages[0].ToString(), arrLanguages);

            arrLanguages = new string[] { "1", "de-DE", "Deutsch", cLanguageReportExists };
            mcolLanguages.Add(arrLanguages[0].ToString(), arrLanguages);

            arrLanguages = new string[] { "2", "fr-FR", "Français", cLanguageReportExists };
            mcolLanguages.Add(arrLanguages[0].ToString(), arrLanguages);

            arrLanguages = new string[] { "3", "es-ES", "Español", cLanguageReportExists };
            mcolLanguages.Add(arrLanguages[0].ToString(), arrLanguages);

            arrLanguages = new string[] { "4", "sv-SE", "Svenska", cLanguageReportExists };
            mcolLanguages.Add(arrLanguages[0].ToString(), arrLanguages);

            arrLanguages = new string[] { "5", "it-IT", "Italiano", cLanguageReportExists };
            mcolLanguages.Add(arrLanguages[0].ToString(), arrLanguages);

            arrLanguages = new string[] { "6", "cs-CZ", "Cestina", cLanguageReportExists };
            mcolLanguages.Add(arrLanguages[0].ToString(), arrLanguages);

            arrLanguages = new string[] { "7", "ro-RO", "Romana", cLanguageReportNotExists };
            mcolLanguages.Add(arrLanguages[0].ToString(), arrLanguages);

            arrLanguages = new string[] { "8", "zh-CN", "Chinese", cLanguageReportNotExists };
            mcolLanguages.Add(arrLanguages[0].ToString(), arrLanguages);

            arrLanguages = new string[] { "9", "ja-JP", "Japanese", cLanguageReportNotExists };
            mcolLanguages.Add(arrLanguages[0].ToString(), arrLanguages);

        }

        public void SetCulture(string cult)
        {
            m_stCulture = cult;
            // Passing false for useUserOverride ignores the user's own regional settings. An
            // unknown culture name throws here, after m_stCulture has already been changed.
            mobjCulture = new CultureInfo(m_stCulture, false);
        }
        public string GetText(string Key, string DefaultText)
        {
            string stText = "";
            try
            {
                if (LocRM == null)
                {
                    return DefaultText;
                }

                // Until SetCulture has run, mobjCulture is null and ResourceManager uses the
                // current UI culture. A key that is absent returns null, and a missing resource
                // set throws, so both cases end in DefaultText.
                stText = LocRM.GetString(Key, mobjCulture);
                if (stText == null)
                {
                    stText = DefaultText;
                }
            }
            catch
            {
                stText = DefaultText;
            }
            return stText;
        }
        public string Culture
        {
            set
            {
                // Only the name changes here. GetText keeps the CultureInfo from the last
                // SetCulture call, while ReportLanguageExists compares against this name.
                m_stCulture = value;
            }
            get
            {
                return (m_stCulture);
            }
        }

        public System.Collections.Hashtable Languages
        {
            get
            {
                return (mcolLanguages);
            }

        }

        public bool ReportLanguageExists()
        {
            bool blnXXX = false;

            // Looks up the keys "0", "1", and so on up to Count-1, and stops at the first culture
            // match. For example, "fr-FR" matches ID 2, whose flag is "1", giving true, while
            // "ja-JP" gives false. A name that is not in the table leaves the result false.
            for (int i = 0; i < mcolLanguages.Count; i++)
            {
                string[] arrX1 = (string[])mcolLanguages[i.ToString()];

                if (arrX1[cIndexCulture] == m_stCulture)
                {
                    blnXXX = ((arrX1[cIndexLanguageReport] == cLanguageReportExists) ? true : false);
                    break;
                }
            }

            return (blnXXX);
        }
    }
}

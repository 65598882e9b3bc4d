namespace DordaVik
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class SharpIoHelper
    {
        /// <summary>
        /// Each constant is both the value compared against in the registry and the string recorded
        /// when that check matches.
        /// </summary>
        private const string cVersion33 = "3.3";
        private const string cVersion6720 = "6.7.2.0";

        public SharpIoHelper()
        {
            // The registry is read only here, so later changes to it are not seen by either
            // property.
            this.CheckVersion();
        }

        public string Versions
        {
            get
            {
                return this.GetVersions();
            }
        }
        public bool ExistsLatestDriver
        {
            get
            {
                // The null test is needed because CheckVersion stores null rather than an empty
                // array when nothing matched.
                return this.mVersions != null && this.mVersions.Length > 0 && this.mVersions.Contains(cVersion6720);
            }
        }

        /// <summary>
        /// Null when no check matched; otherwise one or two entries, in the order the checks run.
        /// </summary>
        private string[] mVersions = null;

        private string GetVersions()
        {
            var stb = new StringBuilder();
            if (this.mVersions != null)
            {
                foreach (var item in this.mVersions)
                {
                    if (stb.Length > 0)
                    {
                        stb.Append("; ");
                    }
                    stb.Append(item);
                }
            }
            // A null cache yields "-" rather than an empty string.
            if (stb.Length <= 0)
            {
                return "-";
            }
            return stb.ToString();
        }

        private void CheckVersion()
        {
            var addList = new List<string>();

            var helper = new RegistryHelper();
            // The same Version value is checked under the native key and under WOW6432Node, the
            // 32-bit registry view, and either match counts. Because || short-circuits, the second
            // key is read only when the first does not match.
            var ver = helper.IsEntryCompareLm(
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\BELVALIX1110&1781&07F9",
                "Version", SharpIoHelper.cVersion33, RegistryHelper.Option.Equal)
                || helper.IsEntryCompareLm(
                @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\BELVALIX1110&1781&07F9",
                "Version", SharpIoHelper.cVersion33, RegistryHelper.Option.Equal)
                ? SharpIoHelper.cVersion33 : null;
            if (ver != null)
            {
                addList.Add(ver);
                ver = null;
            }

            // This entry is matched on DisplayVersion with Option.EndWith instead of Option.Equal.
            ver =
                helper.IsEntryCompareLm(
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\AB40C01DDBEEF33FD4A656E4F5E8FCD10CED4C46",
                "DisplayVersion", SharpIoHelper.cVersion6720, RegistryHelper.Option.EndWith)
                ? SharpIoHelper.cVersion6720 : null;
            if (ver != null)
            {
                addList.Add(ver);
                ver = null;
            }

            // An empty list is stored as null, which both properties treat as "none found".
            this.mVersions = addList.Count > 0 ? addList.ToArray() : null;
        }
    }
}

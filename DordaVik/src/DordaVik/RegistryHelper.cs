using System;
using Microsoft.Win32;

namespace DordaVik
{
    /// <summary>
    /// Reads values below HKEY_LOCAL_MACHINE.
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// Equal: the entry equals the value. EndWith: the entry ends with the value. OptLE: the
        /// value, as a version, is less than or equal to the entry.
        /// </summary>
        public enum Option { Equal, EndWith, OptLE }

        /// <summary>
        /// False when the key or the value does not exist, or an OptLE text is no version.
        /// </summary>
        public bool IsEntryCompareLm(string SubKey, string ValueName, string Value, Option CompareOption)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SubKey))
                {
                    if (key == null)
                        return false;
                    object entry = key.GetValue(ValueName);
                    if (entry == null)
                        return false;
                    string strEntry = entry.ToString();
                    switch (CompareOption)
                    {
                        case Option.Equal:
                            return strEntry == Value;
                        case Option.EndWith:
                            return strEntry.EndsWith(Value);
                        case Option.OptLE:
                            return new Version(Value) <= new Version(strEntry);
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}

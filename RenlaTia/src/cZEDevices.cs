/*
 * Keeps known devices in a DictionaryBase map keyed by USB path, where every method lowercases the
 * path with the invariant culture before using the inner dictionary. A device added under one
 * casing can therefore be found, tested or removed under any other. Lookup by position or by
 * serial number walks the entries one by one.
 */
using Microsoft.VisualBasic.CompilerServices;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace RenlaTia
{
    public class cZEDevices : DictionaryBase
    {
        public cZEDevices()
        {
        }

        public cZEDevice this[string USBPath]
        {
            // A path that is not present yields null rather than an exception.
            get { return (cZEDevice)Dictionary[USBPath.ToLower(CultureInfo.InvariantCulture)]; }
        }

        public cZEDevice get_ItemByUSBPath(string USBPath)
        {
            return this[USBPath];
        }

        public void Add(cZEDevice Device)
        {
            // Adding a second device with the same path, in any casing, throws, because the
            // underlying dictionary rejects duplicate keys.
            Dictionary.Add(Device.USBPath.ToLower(CultureInfo.InvariantCulture), Device);
        }

        public bool Contains(string key)
        {
            return Dictionary.Contains(key.ToLower(CultureInfo.InvariantCulture));
        }

        public void Remove(string USBPath)
        {
            Dictionary.Remove(USBPath.ToLower(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Position follows the dictionary's enumeration order, not insertion order: index 0
        /// returns the first entry enumerated, and a negative index skips the loop and returns
        /// null.
        /// </summary>
        public cZEDevice get_ItemByCount(int index)
        {
            IEnumerator enumerator = Dictionary.GetEnumerator();
            DictionaryEntry DE = default;
            cZEDevice device = default;
            int i = 0;
            while (i <= index)
            {
                enumerator.MoveNext();
                if (enumerator.Current != null)
                {
                    DE = (DictionaryEntry)enumerator.Current;
                    device = this[Conversions.ToString(DE.Key)];
                }
                i = checked(i + 1);
            }

            return device;
        }

        public cZEDevice get_ItemBySerialNo(string SerialNo)
        {
            IEnumerator enumerator = Dictionary.GetEnumerator();
            DictionaryEntry DE = default;
            cZEDevice device = default;
            while (enumerator.MoveNext())
            {
                if (enumerator.Current != null)
                {
                    DE = (DictionaryEntry)enumerator.Current;
                    // This is a binary, case-sensitive comparison in which a null and an empty
                    // serial number count as equal; the first match ends the walk, and null is
                    // returned when nothing matches.
                    if (Operators.CompareString(this[Conversions.ToString(DE.Key)].SerialNo, SerialNo, false) == 0)
                    {
                        device = this[Conversions.ToString(DE.Key)];
                        break;
                    }
                }
            }

            return device;
        }
    }
}

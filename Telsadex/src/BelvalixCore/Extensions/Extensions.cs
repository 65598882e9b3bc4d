/*
 * Extension helpers used across the core: enum name lookups, named mutex access, MD5 text hashing,
 * null-safe numeric and date parsing, a compact timestamp, file and directory checks, and XML file
 * serialization. Most helpers report failure by returning false, null or a default value instead
 * of letting an exception out.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Telsadex.BelvalixCore.Extensions
{
	internal static class Extensions
	{
		internal const string cNumsHex = "0123456789ABCDEF";

		public static bool ContainsItems<T>(this IEnumerable<T> ienum)
		{
			// Count() walks the whole sequence unless it is a collection; true means at least one
			// element.
			return ienum != null && ienum.Count() > 0;
		}

		//Prevents Globalization affecting the Enum convert function
		public static string GetMemberNameFromEnum<T>(this string val) where T : struct, IConvertible
		{
			T resVal;
			// TryParse accepts a member name or a numeric string, so "2" returns the name of the
			// member whose value is 2, or "2" itself when no member has that value; unparsable
			// text returns null.
			bool isEnumCreated = Enum.TryParse(val, out resVal);
			if (!isEnumCreated)
				return null;
			return resVal.ToString();
		}

		//Helper function to get Enum value from string value
		public static T GetMemberFromEnum<T>(this string memberName) where T : struct, IConvertible
		{
			// Compares each member's ToString with memberName exactly; no match returns
			// default(T), the zero value.
			T[] resVal = (Enum.GetValues(typeof(T))) as T[];
			T resEnum = resVal.FirstOrDefault(x => x.ToString() == memberName);
			return resEnum;
		}

		/// <summary>
		/// Opens an existing mutex by name first; only when that throws is a new one created, with
		/// mutexOwned requesting initial ownership; null is returned if both attempts throw.
		/// </summary>
		public static Mutex GetMutex(this Mutex mutex, bool mutexOwned, string mutexName)
		{
			Mutex result = null;
			try {
				result = Mutex.OpenExisting(mutexName);
			}
			catch {
				try {
					result = new Mutex(mutexOwned, mutexName);
				}
				catch {
				}
			}
			return result;
		}

		public static bool IsMutexExisting(this string name)
		{
			// Any failure to open, such as no mutex of that name or no access to it, counts as not
			// existing.
			bool result = false;
			try {
				result = Mutex.OpenExisting(name) != null;
			}
			catch {
			}
			return result;
		}

		/// <summary>
		/// start is a composite format whose {0} receives the lowercase hex digest; for example
		/// "key-{0}" yields "key-" followed by 32 hex characters. A blank input or a null start
		/// gives null.
		/// </summary>
		public static string GetHashMd5AsString(this string input, string start)
		{
			string result = GetHashMd5AsString(input);
			if (result == null || start == null)
				return null;
			return string.Format(start, result);
		}

		private static string GetHashMd5AsString(this string input)
		{
			string result = null;
			// Null or whitespace-only input returns null rather than a hash.
			if (!string.IsNullOrWhiteSpace(input)) {
				using (MD5 md5 = MD5.Create()) {
					var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
					var sb = new StringBuilder();
					for (int i = 0; i < hash.Length; i++)
						sb.Append(hash[i].ToString("x2"));
					result = sb.ToString();
				}
			}
			return result;
		}


		/// <summary>
		/// Each ConvertTo parser returns false on null or empty text without touching val;
		/// otherwise it returns the TryParse result, which uses the current culture and sets val to
		/// zero on failure.
		/// </summary>
		public static bool ConvertToInt(this string data, ref int val)
		{
			if (string.IsNullOrEmpty(data))
				return false;

			return int.TryParse(data, out val);
		}

		public static bool ConvertToUlong(this string data, ref ulong val)
		{
			if (string.IsNullOrEmpty(data))
				return false;

			return ulong.TryParse(data, out val);
		}

		public static bool ConvertToDouble(this string data, ref double val)
		{
			if (string.IsNullOrEmpty(data))
				return false;

			// The current culture decides the decimal separator, so "1.5" can read differently
			// where a comma is used.
			return double.TryParse(data, out val);
		}

		public static bool ConvertToShort(this string data, ref short val)
		{
			if (string.IsNullOrEmpty(data))
				return false;

			return short.TryParse(data, out val);
		}

		public static bool ConvertToUShort(this string data, ref ushort val)
		{
			if (string.IsNullOrEmpty(data))
				return false;

			return ushort.TryParse(data, out val);
		}

		/// <summary>
		/// Same as ConvertToShort, since Int16 is short; ConvertToUInt16 likewise matches
		/// ConvertToUShort.
		/// </summary>
		public static bool ConvertToInt16(this string data, ref short val)
		{
			if (string.IsNullOrEmpty(data))
				return false;

			return short.TryParse(data, out val);
		}

		public static bool ConvertToUInt16(this string data, ref ushort val)
		{
			if (string.IsNullOrEmpty(data))
				return false;

			return ushort.TryParse(data, out val);
		}

		public static bool ConvertToDateTimeExact(this string data, string format, CultureInfo culture, ref DateTime val)
		{
			if (string.IsNullOrEmpty(data))
				return false;

			// The text must match format exactly under culture; on failure val is set to
			// DateTime.MinValue.
			return DateTime.TryParseExact(data, format, culture, DateTimeStyles.None, out val);
		}

		/// <summary>
		/// Emits the year, then two-digit month, day, hour, minute and second, then three-digit
		/// milliseconds, with no separators, so a four-digit year gives 17 characters.
		/// </summary>
		public static string DateTimeStamp(this DateTime dt)
		{
			var sb = new StringBuilder();
			sb.Append(dt.Year);
			sb.Append(dt.Month  .ToString("D2"));
			sb.Append(dt.Day    .ToString("D2"));
			sb.Append(dt.Hour   .ToString("D2"));
			sb.Append(dt.Minute .ToString("D2"));
			sb.Append(dt.Second .ToString("D2"));
			sb.Append(dt.Millisecond.ToString("D3"));
			return sb.ToString();
		}

		public static bool IsValidFilePath(this string path)
		{
			return !string.IsNullOrWhiteSpace(path) && File.Exists(path);
		}

		public static bool IsDirectoryOfTheFileExisting(this string path)
		{
			// Checks only the folder part; a bare file name has an empty directory, so the result
			// is false.
			return !string.IsNullOrWhiteSpace(path) && Directory.Exists(Path.GetDirectoryName(path));
		}

		public static bool SerializeFile<T>(this T instance, string path)
		{
			bool result = false;
			if (!string.IsNullOrWhiteSpace(path)) {
				try {
					var directory = Path.GetDirectoryName(path);
					// A bare file name has no directory part, so nothing is created and the file
					// is written to the current directory.
					if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
						Directory.CreateDirectory(directory);

					// FileMode.Create truncates an existing file, so a serialization that throws
					// midway can leave a partial file while the method returns false.
					using (var file = new FileStream(path, FileMode.Create)) {
						var serializer = new XmlSerializer(typeof(T));
						serializer.Serialize(file, instance);
					}
					result = true;
				}
				catch {
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null when the path is blank or missing, or when the file cannot be read or
		/// deserialized as type.
		/// </summary>
		public static object DeserializeFile(this string path, Type type)
		{
			object result = null;
			if (!string.IsNullOrWhiteSpace(path) && File.Exists(path)) {
				try {
					using (var file = new FileStream(path, FileMode.Open)) {
						var serializer = new XmlSerializer(type);
						result = serializer.Deserialize(file);
					}
				}
				catch {
				}
			}
			return result;
		}

	}
}

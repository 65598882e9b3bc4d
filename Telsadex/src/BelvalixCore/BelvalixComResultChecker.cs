/*
 * Sorts an invalid BelvalixComResult into a timeout (no data) or a device error (at least four
 * data entries).
 */
namespace Telsadex.BelvalixCore
{
	internal static class BelvalixComResultChecker
	{
		public static bool IsTimeout(BelvalixComResult result)
		{
			return !result.IsValid && result.Data == null;
		}

		public static bool IsError(BelvalixComResult result)
		{
			return !result.IsValid && result.Data != null && result.Data.Length >= 4;
		}

		/// <summary>
		/// The error code is compared with the fourth entry; IsError already rejects shorter data,
		/// so the index stays in range.
		/// </summary>
		public static bool IsError(BelvalixComResult result, string errorCode)
		{
			return IsError(result) && result.Data[3] == errorCode;
		}
	}
}

/*
 * Looks up the password for a BelvalixUserRoleBelvalix1130 role given by its member name.
 * GetRolePswds builds the table on every call, decoding each stored hex string to UTF-8 text
 * through ZclHexEncUtf8, with an empty password for User.
 */
using System.Collections.Generic;
using System.Linq;
using Telsadex.CommonLib;

namespace Telsadex.BelvalixCore
{
	internal class BelvalixUserRoleBelvalix1130Helper
	{
		public BelvalixUserRoleBelvalix1130Helper()
		{
		}

		public string GetPassword(string userRole)
		{
			// Matches the enum member name exactly and case-sensitively; an unknown or null name
			// makes First throw InvalidOperationException.
			return GetRolePswds().First(x => x.Key.ToString() == userRole).Value;
			
		}

		private KeyValuePair<BelvalixUserRoleBelvalix1130, string>[] GetRolePswds()
		{
			ZclHexEncUtf8 hex = new ZclHexEncUtf8();
			return new[]
			{
				new KeyValuePair<BelvalixUserRoleBelvalix1130, string>(BelvalixUserRoleBelvalix1130.User     , ""),
				new KeyValuePair<BelvalixUserRoleBelvalix1130, string>(BelvalixUserRoleBelvalix1130.CalUser  , hex.FromHexString("<CAL_USER_PASSWORD_HEX>")),
				new KeyValuePair<BelvalixUserRoleBelvalix1130, string>(BelvalixUserRoleBelvalix1130.FactAdmin, hex.FromHexString("<FACT_ADMIN_PASSWORD_HEX>")),
				new KeyValuePair<BelvalixUserRoleBelvalix1130, string>(BelvalixUserRoleBelvalix1130.Admin    , hex.FromHexString("<ADMIN_PASSWORD_HEX>"))
			};
		}

	}
}

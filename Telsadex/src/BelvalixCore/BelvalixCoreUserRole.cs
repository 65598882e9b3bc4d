/*
 * Holds the process-wide current user role and changes it only when a password check passes.
 * SetUserRole asks IsUserRolePasswordValid, which accepts the User role with any password. For the
 * other roles it hashes the password with ZclSha512 and compares the uppercase hex result with a
 * fixed table from GetRolePswds. On failure the role stays as it was, and until the first
 * successful call it is the enum's default value.
 */
using Telsadex.CommonLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Telsadex.BelvalixCore
{
	internal sealed class BelvalixCoreUserRole
	{
		static volatile BelvalixCoreUserRole mInstance;
		static object mLock = new Object();

		private BelvalixCoreUserRole () {}

		public static BelvalixCoreUserRole Instance
		{
			get
			{
				if (mInstance == null) {
					Monitor.Enter(mLock);
					try {
						if (mInstance == null)
							mInstance = new BelvalixCoreUserRole ();
					}
					finally {
						Monitor.Exit(Volatile.Read(ref mLock));
					}
				}
				return mInstance;
			}
		}

		public BelvalixUserRole UserRole {
			get;
			private set;
		}

		public bool SetUserRole (BelvalixUserRole userRole, string password)
		{
			bool valid = IsUserRolePasswordValid(userRole, password);
			if (valid)
				UserRole = userRole;
			return valid;
		}

		private bool IsUserRolePasswordValid(BelvalixUserRole userRole, string password)
		{
			// Short-circuit evaluation accepts User before any hashing, so its empty table entry
			// is never compared.
			return userRole == BelvalixUserRole.User || IsUserRolePswValid(userRole, password);
		}

		private bool IsUserRolePswValid(BelvalixUserRole userRole, string password)
		{
			// The password is hashed as UTF-8; a null password makes Encoding.GetBytes throw
			// ArgumentNullException.
			var sha512 = new ZclSha512(password);
			// First throws if the role has no entry in the table, so a new role member needs a row
			// in GetRolePswds.
			var rolePsw = GetRolePswds().First(x => x.Key == userRole);
			// The comparison is ordinal and case-sensitive; it matches because ZclSha512 emits
			// uppercase hex, as the table does.
			return rolePsw.Value == sha512.Hash;
		}

		/// <summary>
		/// Builds a new array on every call; the entries are stored SHA-512 digests, not passwords.
		/// </summary>
		private KeyValuePair<BelvalixUserRole, string>[] GetRolePswds()
		{
			//! Passwords encripted by ZclSha512 are:
			//! CalUser   - 4E83D736F7D2D8D285E92CBBB57DBBB728D1A70494348DB47943FCC9BA4412A077E4CAADE59A91B7C261FAA17FCD369F6F236F1D82A7C88B1894886CE2A07FC9
			//! PowerUser - F74C9CB10A91D21E057E9BE95F8C877965C74D04124DFD059BB1A89C9D499B1A4FA2F4EB507AFC38F3B3276F1B32357D86ED6EADCE8F2F92AA8368A89D7BBA78
			//! Admin     - 20200237326BA8B65693E9AD7D326C803E6E88CA147E81E2519B6E1D102DF07DA4A5878F2A59037F81D7AE9DEC02862756080AA7F616F4A0FDCD185D36BAECF8
			return new[]
			{
				new KeyValuePair<BelvalixUserRole, string>(BelvalixUserRole.User     , ""),
				new KeyValuePair<BelvalixUserRole, string>(BelvalixUserRole.CalUser  , "4E83D736F7D2D8D285E92CBBB57DBBB728D1A70494348DB47943FCC9BA4412A077E4CAADE59A91B7C261FAA17FCD369F6F236F1D82A7C88B1894886CE2A07FC9"),
				new KeyValuePair<BelvalixUserRole, string>(BelvalixUserRole.PowerUser, "F74C9CB10A91D21E057E9BE95F8C877965C74D04124DFD059BB1A89C9D499B1A4FA2F4EB507AFC38F3B3276F1B32357D86ED6EADCE8F2F92AA8368A89D7BBA78"),
				new KeyValuePair<BelvalixUserRole, string>(BelvalixUserRole.Admin    , "20200237326BA8B65693E9AD7D326C803E6E88CA147E81E2519B6E1D102DF07DA4A5878F2A59037F81D7AE9DEC02862756080AA7F616F4A0FDCD185D36BAECF8")
			};
		}


	}
}

using System.Collections.Generic;
using System.Linq;
using Telsadex.BelvalixCore;

namespace Telsadex.PridaVan
{
    /// <summary>
    /// Enables and disables the userrole of machines.
    /// </summary>
    /// <remarks>
    /// BELVALIX1130 has only one userrole password. 
    /// Therefore, when the admin or factadmin-userrole is set the corresponding userrole password will be taken for user.
    /// </remarks>
    internal class PridaVanUserRoleHelper
    {
        #region public member

        /// <summary>
        /// Sets the userrole to the machine.
        /// </summary>
        /// <param name="userRole">the userrole to set</param>
        /// <param name="password">the password of the userrole</param>
        /// <returns>true, when setting was successful, otherwise false</returns>
        public bool SetUserRole(PridaVanUserRole userRole, string password)
        {
            var ur = GetUserRoleInternal(userRole);
            return BelvalixCoreUserRole.Instance.SetUserRole(ur, password);
        }

        /// <summary>
        /// Gets the machine's userrole.
        /// </summary>
        /// <returns>returns the machine's userrole</returns>
        public PridaVanUserRole GetUserRole()
        {
            var ur = BelvalixCoreUserRole.Instance.UserRole;
            // First throws if the core role has no entry in the table.
            return GetRoleLut().First(x => x.Value == ur).Key;
        }
        #endregion public member

        #region private member
        private BelvalixUserRole GetUserRoleInternal(PridaVanUserRole userRole)
        {
            return GetRoleLut().First(x => x.Key == userRole).Value;
        }

        private KeyValuePair<PridaVanUserRole, BelvalixUserRole>[] GetRoleLut()
        {
            // The table is rebuilt on every call. Roles missing from it make the lookups throw.
            return new KeyValuePair<PridaVanUserRole, BelvalixUserRole>[]
            {
                new KeyValuePair<PridaVanUserRole, BelvalixUserRole>(PridaVanUserRole.User, BelvalixUserRole.User),
                new KeyValuePair<PridaVanUserRole, BelvalixUserRole>(PridaVanUserRole.CalUser, BelvalixUserRole.CalUser),
                new KeyValuePair<PridaVanUserRole, BelvalixUserRole>(PridaVanUserRole.PowerUser, BelvalixUserRole.PowerUser),
                new KeyValuePair<PridaVanUserRole, BelvalixUserRole>(PridaVanUserRole.Admin, BelvalixUserRole.Admin),
            };
        }
        #endregion member
    }
}

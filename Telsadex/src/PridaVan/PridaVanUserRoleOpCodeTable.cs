/*
 * Builds a table for each device model, indexed by opcode, that holds the lowest role number
 * needed to send that opcode, and caches each table in a static field after its first read.
 * Opcodes come by reflection from BelvalixOpCode. Every entry the model supports starts at 0, and
 * fixed lists raise chosen opcodes to 1, 2 or 3. Entries left at int.MinValue mark opcodes the
 * model never allows. PridaVanDevice.IsAuthorized rejects those entries and any entry above the
 * device's role number.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Telsadex.BelvalixCore;

namespace Telsadex.PridaVan
{
    /// <summary>
    /// This class contains a lookup table which return the required userrole to proceed a command sent to the device.
    /// </summary>
    internal class PridaVanUserRoleOpCodeTable
    {
        #region public member
        /// <summary>
        /// The required userrole for BELVALIX1110
        /// </summary>
        static public int[] UserRoleBelvalix1110
        {
            get
            {
                // The Create method writes the static field itself, so the new instance only
                // serves to run it. Later reads return the same cached array.
                if (cUserRoleBelvalix1110 == null) { new PridaVanUserRoleOpCodeTable().CreateUserRoleBelvalix1110(); }
                return cUserRoleBelvalix1110;
            }
        }

        /// <summary>
        /// The required userrole for BELVALIX1120
        /// </summary>
        static public int[] UserRoleBelvalix1120
        {
            get
            {
                if (cUserRoleBelvalix1120 == null) { new PridaVanUserRoleOpCodeTable().CreateUserRoleBelvalix1120(); }
                return cUserRoleBelvalix1120;
            }
        }

        /// <summary>
        /// The required userrole for BELVALIX1130
        /// </summary>
        static public int[] UserRoleBelvalix1130
        {
            get
            {
                if (cUserRoleBelvalix1130 == null) { new PridaVanUserRoleOpCodeTable().CreateUserRoleBelvalix1130(); }
                return cUserRoleBelvalix1130;
            }
        }
        #endregion public member

        #region private member
        private void CreateUserRoleBelvalix1110()
        {
            int[] filter = new int[] { };
            int[] caluser = new int[] { 64, 76 };
            int[] poweruser = new int[] { 8, 36, 68, 88, 92, 96 };
            int[] admin = new int[] { };
            cUserRoleBelvalix1110 = GetUserRoleForOpCode(2, filter, caluser, poweruser, admin);
        }

        private void CreateUserRoleBelvalix1120()
        {
            int[] filter = new int[] { };
            int[] caluser = new int[] { 64 };
            int[] poweruser = new int[] { 8, 36, 68 };
            int[] admin = new int[] { };
            cUserRoleBelvalix1120 = GetUserRoleForOpCode(1, filter, caluser, poweruser, admin);
        }

        private void CreateUserRoleBelvalix1130()
        {
            // Opcodes 111 and 112 are supported by this model but are reset to undefined, so no
            // role may send them.
            int[] filter = new int[] { 111, 112 };
            int[] calusers = new int[] { 64, 71, 73, 74, 75, 76, 77, 79, 83, 88, 91, 102 };
            int[] poweruser = new int[] { 8 };
            int[] admin = new int[] { 86, 89, 90, 93, 94, 95, 96, 98, 100 };
            cUserRoleBelvalix1130 = GetUserRoleForOpCode(4, filter, calusers, poweruser, admin);
        }

        /// <summary>
        /// The filter runs first, and SetUserRole only changes entries above int.MinValue. So a
        /// filtered opcode stays undefined even if a role list names it, and a later list overrides
        /// an earlier one for the same opcode.
        /// </summary>
        private int[] GetUserRoleForOpCode(int codeAssign, int[] filter, int[] calUsers, int[] powerUsers, int[] admins)
        {
            var intVarCodeUndef = int.MinValue;
            var ocs = GetOpCodeArray(codeAssign, 0);
            //clear all opcodes which are in use (filter)
            SetUserRole(ocs, filter, intVarCodeUndef);
            //update all opcodes which are in correspoding userrole
            SetUserRole(ocs, calUsers, 1);
            SetUserRole(ocs, powerUsers, 2);
            SetUserRole(ocs, admins, 3);
            return ocs;
        }

        private int[] GetOpCodeArray(int codeAssign, int userval)
        {
            var val = GetOpCode(codeAssign);
            // Example: supported opcodes {8, 12, 36, 64, 68} give a 69-entry array where indices
            // 8, 12, 36, 64 and 68 hold 0 and all others hold int.MinValue. With the BELVALIX1120
            // lists, 64 becomes 1, 8, 36 and 68 become 2, and 12 stays 0. An empty opcode set
            // gives an empty array.
            var size = val.Length != 0 ? val.Max() + 1 : 0;
            var ocs = new int[size];
            for (int i = 0; i < size; i++) { ocs[i] = int.MinValue; }
            for (int i = 0; i < val.Length; i++) { ocs[val[i]] = userval; }
            return ocs;
        }

        private int[] GetOpCode(int codeAssign)
        {
            var fis = typeof(BelvalixOpCode).GetFields(BindingFlags.Static | BindingFlags.Public);
            // Every public static field of BelvalixOpCode must carry a DeviceAssignOpCode as its first
            // attribute, or the cast fails. Matching requires all bits of codeAssign to be set.
            return fis.Select(q => new { f = q, a = q.GetCustomAttributes(true)[0] as DeviceAssignOpCode }).Where(a => (a.a.CodeAssign & codeAssign) == codeAssign).Select(a => a.a.OpCode).ToArray();
        }
        private void SetUserRole(int[] ocs, int[] values, int value)
        {
            for (int i = 0; i < values.Length; i++)
            {
                var intVarCode = values[i];
                // Every listed opcode must be smaller than the array's length. A listed opcode the
                // model does not support keeps int.MinValue.
                if (ocs[intVarCode] > int.MinValue) { ocs[values[i]] = value; }
            }
        }
        #endregion private member

        #region private field
        static private int[] cUserRoleBelvalix1110;
        static private int[] cUserRoleBelvalix1120;
        static private int[] cUserRoleBelvalix1130;
        #endregion private field
    }
}

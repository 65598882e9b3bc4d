/*
 * Builds the full op-code and var-code tables by reflection when the singleton is created and
 * answers per-device lookups from them. A device is an int flag, codeAssign, and table entries
 * carry flag masks matched against it by bitwise AND. Op-code lookups build an array indexed by op
 * code and var-code lookups an unfiltered device array, each cached in a dictionary the first time
 * a device is asked for. Cache access is serialized on the same lock that guards singleton
 * creation, while counting and name lookups read only the full tables. GetErrorData turns raw
 * error fields into enum member names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
    /// <summary>
    /// Process-wide singleton that builds the op-code and var-code tables once from the attributes
    /// on BelvalixOpCode and BelvalixVarCodes, then caches per-device views of them keyed by codeAssign.
    /// </summary>
    internal sealed class ProtocolHelperBelvalix
    {
        public const string c1110 = "1110";
        public const string c1120 = "1120";
        public const string c1130 = "1130";

        public const ushort cPid2040 = 0x07F8;
        public const ushort cPid2041 = 0x07F9;
        public const ushort cPid2045 = 0x07FD;

        public const int cNonAngleStart = 400;
        public const int cIndexErrorCode = 1;
        public const int cIndexErrorCodeDetail = 3;

        /// <summary>
        /// volatile so a thread that skips the lock in Instance sees the fully built object once
        /// the reference is set.
        /// </summary>
        static volatile ProtocolHelperBelvalix mInstance;
        /// <summary>
        /// Static, so it also serializes cache access across instances created after Reset.
        /// </summary>
        static object mLock = new object();

        /// <summary>
        /// Per-device caches filled lazily; op-code arrays hold null slots for op codes the device
        /// lacks.
        /// </summary>
        Dictionary<int, DeviceAssignOpCode[]> mDictOpCode;
        Dictionary<int, DeviceAssignVarCode[]> mDictVarCode;

        DeviceAssignOpCode[] mTableOpCode;
        DeviceAssignVarCode[] mTableVarCode;

        private ProtocolHelperBelvalix()
        {
            mDictOpCode = new Dictionary<int, DeviceAssignOpCode[]>();
            mDictVarCode = new Dictionary<int, DeviceAssignVarCode[]>();
            this.CreateTableOpCode();
            this.CreateTableVarCode();
        }

        /// <summary>
        /// The second null test under the lock stops two threads that both saw null from each
        /// constructing an instance.
        /// </summary>
        public static ProtocolHelperBelvalix Instance
        {
            get
            {
                if (mInstance == null)
                {
                    Monitor.Enter(mLock);
                    try
                    {
                        if (mInstance == null) mInstance = new ProtocolHelperBelvalix();
                    }
                    finally
                    {
                        Monitor.Exit(mLock);
                    }
                }
                return mInstance;
            }
        }

        /// <summary>
        /// An entry counts when its mask contains every bit of codeAssign. Non-angle codes count
        /// once and angle codes once per geometry, so 50 non-angle and 10 angle codes with numGeos
        /// 3 give 80.
        /// </summary>
        public int GetMaxNumberVarCodes(int codeAssign, int numGeos)
        {
            var count = 0;
            var countAngles = 0;

            foreach (var item in mTableVarCode)
            {
                if ((item.CodeAssign & codeAssign) == codeAssign)
                {
                    if (item.IsAngle) countAngles++;
                    else count++;
                }
            }
            return count + (numGeos * countAngles);
        }

        /// <summary>
        /// Counts the angle codes whose mask contains every bit of codeAssign.
        /// </summary>
        public int GetMaxNumberVarCodesAngles(int codeAssign, int numGeos)
        {
            var count = 0;

            foreach (var item in mTableVarCode)
            {
                if ((item.CodeAssign & codeAssign) == codeAssign && item.IsAngle) count++;
            }
            return count;
        }

        public DeviceAssignVarCode GetDeviceAssignVarCode(string name, int codeAssign)
        {
            return mTableVarCode.FirstOrDefault(x => x.Name == name && (x.CodeAssign & codeAssign) == codeAssign);
        }

        /// <summary>
        /// Searches all devices and returns the first entry with that var code.
        /// </summary>
        public DeviceAssignVarCode GetDeviceAssignVarCode(int varCodes)
        {
            return mTableVarCode.FirstOrDefault(x => x.VarCode == varCodes);
        }

        /// <summary>
        /// Returns -1 when the device has no entry for that op code.
        /// </summary>
        public int ExistsOpCodeReturnStep(int codeAssign, int opCode)
        {
            var di = this.GetDeviceAssignOpCode(codeAssign, opCode);
            if (di == null) return -1;
            return di.Step;
        }

        /// <summary>
        /// Out-of-range op codes and gaps in the table both give null; codeAssign must pass
        /// ExistsCodeAssign so that a table is built.
        /// </summary>
        public DeviceAssignOpCode GetDeviceAssignOpCode(int codeAssign, int opCode)
        {
            Monitor.Enter(mLock);
            try
            {
                var table = GetCreateTableOpCodeSpecific(codeAssign);
                return (opCode >= 0 && opCode < table.Length) ? table[opCode] : null;
            }
            finally
            {
                Monitor.Exit(mLock);
            }
        }

        public DeviceAssignVarCode[] GetDeviceAssignVarCodesAngles(int codeAssign)
        {
            Monitor.Enter(mLock);
            try
            {
                var table = GetCreateTableVarCodeSpecific(codeAssign, false);
                return table;
            }
            finally
            {
                Monitor.Exit(mLock);
            }
        }

        public DeviceAssignVarCode[] GetDeviceAssignVarCodesNonAngles(int codeAssign)
        {
            Monitor.Enter(mLock);
            try
            {
                var table = GetCreateTableVarCodeSpecific(codeAssign, true);
                return table;
            }
            finally
            {
                Monitor.Exit(mLock);
            }
        }

        /// <summary>
        /// FirstOrDefault on the dictionary returns a default pair with a null Value for a missing
        /// key, which triggers creation. Op codes 0, 2 and 5 give a six-slot array with slots 1, 3
        /// and 4 null; no matching entries give an empty array, and a repeated op code keeps the
        /// last entry. Callers hold mLock, as Dictionary does not support concurrent writes.
        /// </summary>
        DeviceAssignOpCode[] GetCreateTableOpCodeSpecific(int codeAssign)
        {
            //if non existing
            var kvp = mDictOpCode.FirstOrDefault(x => x.Key == codeAssign);
            var table = kvp.Value;
            //start creating
            if (table == null && this.ExistsCodeAssign(codeAssign))
            {
                var tableFiltered = mTableOpCode.Where(x => (x.CodeAssign & codeAssign) == codeAssign).ToArray();
                var maxIndex = (tableFiltered.Length <= 0) ? -1 : tableFiltered.Max(x => x.OpCode);
                table = new DeviceAssignOpCode[maxIndex + 1];
                foreach (var item in tableFiltered)
                {
                    table[item.OpCode] = item;
                }
                mDictOpCode.Add(codeAssign, table);
            }
            return table;
        }

        DeviceAssignVarCode[] GetCreateTableVarCodeSpecific(int codeAssign, bool? nonAngle)
        {
            var kvp = mDictVarCode.FirstOrDefault(x => x.Key == codeAssign);
            var table = kvp.Value;
            if (table == null && this.ExistsCodeAssign(codeAssign))
            {
                // Unlike the op-code table, an entry is kept when it shares any bit with
                // codeAssign.
                table = mTableVarCode.Where(x => (x.CodeAssign & codeAssign) != 0).ToArray();
                mDictVarCode.Add(codeAssign, table);
            }
            // The cached array stays unfiltered; true keeps non-angle entries, false angle entries
            // and null all, each filter building a new array.
            if (nonAngle != null)
            {
                if (nonAngle == true) table = table.Where(x => x.IsAngle == false).ToArray();
                else if (nonAngle == false) table = table.Where(x => x.IsAngle == true).ToArray();
            }
            return table;
        }

        /// <summary>
        /// True when codeAssign has no bits outside the three device flags; 0 also passes.
        /// </summary>
        bool ExistsCodeAssign(int codeAssign)
        {
            return (codeAssign & (int)(BelvalixDeviceType.BELVALIX1110 | BelvalixDeviceType.BELVALIX1120 | BelvalixDeviceType.BELVALIX1130)) == codeAssign;
        }

        /// <summary>
        /// Each public static field must carry at least one attribute; the first is cast to
        /// DeviceAssignOpCode, and one of another type leaves a null entry.
        /// </summary>
        void CreateTableOpCode()
        {
            var fis = typeof(BelvalixOpCode).GetFields(BindingFlags.Public | BindingFlags.Static);
            mTableOpCode = (fis == null) 
                ? new DeviceAssignOpCode[] { } 
                : fis.Select(x => x.GetCustomAttributes(true)[0] as DeviceAssignOpCode).ToArray();
        }

        /// <summary>
        /// Same scheme for var codes, using the first attribute of each public static field of
        /// BelvalixVarCodes.
        /// </summary>
        void CreateTableVarCode()
        {
            var fis = typeof(BelvalixVarCodes).GetFields(BindingFlags.Public | BindingFlags.Static);
            mTableVarCode = (fis == null) 
                ? new DeviceAssignVarCode[] { } 
                : fis.Select(x => x.GetCustomAttributes(true)[0] as DeviceAssignVarCode).ToArray();
        }

        /// <summary>
        /// Clears the cached singleton so the next Instance read rebuilds every table and cache;
        /// references already obtained keep the old object.
        /// </summary>
        public static void Reset()
        {
            mInstance = null;
        }

        /// <summary>
        /// Field 3 is read as the error code and field 4 as the detail, each null when data is too
        /// short. 1110 and 1120 give name, code, detail name and detail; 1130 gives name and code;
        /// other types give nothing. Blank entries are then removed, so positions shift when a name
        /// or field is missing, and null is returned when data.ContainsItems() is false.
        /// </summary>
        public string[] GetErrorData(BelvalixDeviceType devType, string[] data)
        {
            string[] arr = null;
            if (data.ContainsItems())
            {
                var dataErrorCode = (data.Length <= ProtocolHelperBelvalix.cIndexErrorCodeDetail) ? null : data[ProtocolHelperBelvalix.cIndexErrorCodeDetail];
                var dataErrorCodeDetail = (data.Length <= ProtocolHelperBelvalix.cIndexErrorCodeDetail + 1) ? null : data[ProtocolHelperBelvalix.cIndexErrorCodeDetail + 1];
                switch (devType)
                {
                    case BelvalixDeviceType.BELVALIX1110:
                        arr = new string[] 
                        { 
                            Extensions.Extensions.GetMemberNameFromEnum<ErrorCode1110>(dataErrorCode),
                            dataErrorCode, 
                            Extensions.Extensions.GetMemberNameFromEnum<ErrorDetail1110>(dataErrorCodeDetail),
                            dataErrorCodeDetail 
                        };
                        break;
                    case BelvalixDeviceType.BELVALIX1120:
                        arr = new string[]
                        {
                            Extensions.Extensions.GetMemberNameFromEnum<ErrorCode1120>(dataErrorCode),
                            dataErrorCode,
                            Extensions.Extensions.GetMemberNameFromEnum<ErrorDetail1120>(dataErrorCodeDetail),
                            dataErrorCodeDetail
                        };
                        break;
                    case BelvalixDeviceType.BELVALIX1130:
                        arr = new string[]
                        {
                            Extensions.Extensions.GetMemberNameFromEnum<ErrorCode1130>(dataErrorCode),
                            dataErrorCode
                        };
                        break;
                    default:
                        arr = new string[] { };
                        break;
                }
                arr = arr.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
            }
            return arr;
        }
    }
}

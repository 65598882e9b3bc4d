/*
 * Attribute types that tie a code-assign value and a step to an op code or a variable code;
 * DeviceAssignVarCode adds a value type, a name, set and get op codes and an angle flag. The
 * classes only store their constructor arguments in properties with private setters.
 */
using System;

namespace Telsadex.BelvalixCore
{
    internal class DeviceAssign : Attribute
    {
        public DeviceAssign(int codeAssign, int step)
        {
            this.CodeAssign = codeAssign;
            this.Step = step;
        }

        public int CodeAssign { get; private set; }
        public int Step { get; private set; }
    }

    internal class DeviceAssignOpCode : DeviceAssign
    {
        public DeviceAssignOpCode(int codeAssign, int step, int opCode)
            : base(codeAssign, step)
        {
            this.OpCode = opCode;
        }

        public int OpCode { get; private set; }
    }

    internal class DeviceBaseAssignVarCode : DeviceAssign
    {
        public DeviceBaseAssignVarCode(int codeAssign, int step, int varCode)
            : base(codeAssign, step)
        {
            this.VarCode = varCode;
        }

        public int VarCode { get; private set; }
    }

    internal class DeviceAssignVarCode : DeviceBaseAssignVarCode
    {
        public DeviceAssignVarCode(int codeAssign, int step, int varCode, Type valType)
            : base(codeAssign, step, varCode)
        {
            this.ValueType = valType;
        }
        public DeviceAssignVarCode(int codeAssign, int step, int varCode, Type valType, string name)
            : base(codeAssign, step, varCode)
        {
            this.ValueType = valType;
            this.Name = name;
        }
        /// <summary>
        /// Overloads that take fewer arguments leave Name null, OpCodeSet and OpCodeGet 0, and
        /// IsAngle false.
        /// </summary>
        public DeviceAssignVarCode(int codeAssign, int step, int varCode, Type valType, string name, int opCodeSet, int opCodeGet)
            : base(codeAssign, step, varCode)
        {
            this.ValueType = valType;
            this.Name = name;
            this.OpCodeSet = opCodeSet;
            this.OpCodeGet = opCodeGet;
        }
        /// <summary>
        /// The useVarArray argument is stored as IsAngle.
        /// </summary>
        public DeviceAssignVarCode(int codeAssign, int step, int varCode, Type valType, string name, int opCodeSet, int opCodeGet, bool useVarArray)
            : base(codeAssign, step, varCode)
        {
            this.ValueType = valType;
            this.Name = name;
            this.OpCodeSet = opCodeSet;
            this.OpCodeGet = opCodeGet;
            this.IsAngle = useVarArray;
        }

        public Type ValueType { get; private set; }
        public string Name { get; private set; }
        public int OpCodeSet { get; private set; }
        public int OpCodeGet { get; private set; }
        public bool IsAngle { get; private set; }
    }
}

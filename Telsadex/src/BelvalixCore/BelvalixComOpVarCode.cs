namespace Telsadex.BelvalixCore
{
    /// <summary>
    /// Operation and variable codes the core reads and writes by itself.
    /// </summary>
    internal struct BelvalixComOpVarCode
    {
        public const int OCodeProtocolAutoSend = BelvalixOpCode.SetAutoSend;
        public const int OCodeGetUserRole = BelvalixOpCode.GetUserRole;

        public struct VarCode
        {
            public const int VarCodeDllVersion = BelvalixVarCodes.FirmwareVersion;
            /// <summary>
            /// The angle combination of the variant; the geometries are taken from it.
            /// </summary>
            public const int VarCodeCountryVariant = BelvalixVarCodes.Angles;
            public const int VarCodeAnglesBin = BelvalixVarCodes.AnglesBinary;
            public const int VarCodeSerialNumber = BelvalixVarCodes.SerialNo;
            public const int VarCodeBelvalix111XAnglesActiveSet = BelvalixVarCodes.ActivAngles;
            public const int VarCodeBelvalix111XBlockControlled = BelvalixVarCodes.IsHMILocked;
            public const int VarCodeBelvalix113XProtocolAutoSendGet = BelvalixVarCodes.AutoSendCluster;
            public const int VarCodeBelvalix113XAnglesStates = BelvalixVarCodes.ActivAngles;
        }
    }
}

/*
 * Builds pipe-separated command frames for BELVALIX devices, sends them over a BelvalixCom link
 * and checks the replies. Create picks the link class from the IComInfo type. It derives a device
 * type from the link type or the HID product id, and an assign code from that type. It then builds
 * BelvalixComTransceiver111020 or BelvalixComTransceiver1130. The Get/Set helpers choose an opcode
 * and arguments. The short ExecuteCommand overloads add the link's read timeout, and the derived
 * class formats the frame with CreateCmdString and calls WriteRead. It passes the reply and the
 * sent text to GetComResult.
 */
using System;
using System.Linq;
using System.Text;

namespace Telsadex.BelvalixCore
{
    internal abstract class BelvalixComTransceiver
    {
        /// <summary>
        /// Used in place of SerialNumber whenever that property is null, empty or whitespace; the
        /// leading space is part of the sent field.
        /// </summary>
        private const string cDefaultSn = " 44414853";
        /// <see cref="BelvalixCom"/>
        protected BelvalixCom mBelvalixCom;
        protected BelvalixDeviceType mDeviceType;
        protected int mCodeAssign;
        /// <summary>
        /// Each frame built by CreateSendString calls GetNextTid once and places the result as the
        /// third field.
        /// </summary>
        private TidHelper mTidHelper;
        protected System.Text.Encoding mEncoding;
        protected BelvalixComMonitorItem mMonitorItem;

        public BelvalixComTransceiver(BelvalixCom belvalixCom, BelvalixDeviceType deviceType, int codeAssign, System.Text.Encoding encoding)
        {
            mBelvalixCom = belvalixCom;
            mDeviceType = deviceType;
            mCodeAssign = codeAssign;
            mEncoding = encoding;
            mTidHelper = new TidHelper();
            mMonitorItem = new BelvalixComMonitorItem();
        }

        #region Properties

        /// <summary>
        /// Gets the device communication object <see cref="BelvalixCom"/>.
        /// </summary>
        public BelvalixCom Com
        {
            get { return mBelvalixCom; }
        }

        /// <summary>
        /// Gets the type of the device <see cref="BelvalixDeviceType"/>.
        /// </summary>
        public BelvalixDeviceType DeviceType
        {
            get { return mDeviceType; }
        }

        /// <summary>
        /// Gets the code that is used for assigning the device.
        /// </summary>
        public int CodeAssign
        {
            get { return mCodeAssign; }
        }

        /// <summary>
        /// Gets or sets the serial number of the device.
        /// </summary>
        public string SerialNumber { get; set; }

        public BelvalixComMonitorItem MonitorItem
        {
            get { return mMonitorItem; }
        }

        private BelvalixCom.StartEndChar StartEndChar
        {
            get
            {
                // With no link, both markers are empty, so CreateSendString still produces a bare
                // frame instead of throwing.
                if (mBelvalixCom == null)
                {
                    return new BelvalixCom.StartEndChar(string.Empty, string.Empty);
                }
                return mBelvalixCom.GetStartEndChar();
            }
        }

        #endregion

        #region Methods Get/Set

        public BelvalixComResult GetSerialNumber()
        {
            // Opcode 12 with argument "500" gives, over the RS link, a frame such as
            // "12|sn|tid|500:".
            string[] args = new string[] { "500" };
            return ExecuteCommand(12, args);
        }

        /// <summary>
        /// Req Device Assin Flash Para.
        /// </summary>
        /// <param name="hbiz"></param>
        /// <returns>True if successful, otherwise false.</returns>
        public BelvalixComResult GetFlash(BelvalixHeadBaseItem hbiz)
        {
            string varCode = hbiz.GetVarCode().ToString();
            string[] args; int opCode = hbiz.GetOpCodeGet();

            // Opcode 12 sends only the variable code; any other get opcode sends the angle bin
            // code first, e.g. angle code 2 and var code 31 give args {"2","31"}.
            if (opCode == 12)
            {
                args = new[] { varCode };
            }
            else
            {
                args = new[] { hbiz.GetAngleAsBinCode().ToString(), varCode };
            }

            return ExecuteCommand(opCode, args);
        }

        /// <summary>
        /// Set Device Assin Flash Para.
        /// </summary>
        /// <param name="hbiz"></param>
        /// <returns>True if successful, otherwise false.</returns>
        public BelvalixComResult SetFlash(BelvalixHeadBaseItem hbiz)
        {
            string varCode = hbiz.GetVarCode().ToString();
            int opCode = hbiz.GetOpCodeSet(); string[] args = null;

            // Only BELVALIX1130 sends the angle for set commands, except opcode 8, which is sent
            // without an angle.
            if (mDeviceType == BelvalixDeviceType.BELVALIX1130 && opCode != 8)
            {
                // For example, angle code 4, var code 31 and value "5" send args {"4","31","5"};
                // the else branch would send {"31","5"}.
                args = new string[3];
                args[0] = hbiz.GetAngleAsBinCode().ToString();
                args[1] = varCode;
                args[2] = hbiz.Value;
            }
            else
            {
                args = new string[2];
                args[0] = varCode;
                args[1] = hbiz.Value;
            }

            return ExecuteCommand(opCode, args);
        }

        public BelvalixComResult Calibrate(int selAngle, double val2ndGu)
        {
            // BELVALIX1130 takes one decimal (12.34 is sent as "12.3"). Other devices take whole
            // numbers ("12"). A negative val2ndGu sends flag "0" and value "0".
            string format = mDeviceType == BelvalixDeviceType.BELVALIX1130 ? "F1" : "F0";
            string isCal2ndSgu = val2ndGu >= 0 ? "1" : "0";
            string val = isCal2ndSgu == "1" ? val2ndGu.ToString(format) : "0";
            // For example, a BELVALIX1130 with val2ndGu 12.34 sends opcode 70 with
            // {selAngle,"1","12.3"}, and any other device with -1 sends opcode 72 with
            // {selAngle,"0","0"}.
            int opCode = mDeviceType == BelvalixDeviceType.BELVALIX1130 ? 70 : 72;

            return ExecuteCommand(opCode, new string[] { selAngle.ToString(), isCal2ndSgu, val });
        }

        #endregion

        #region Methods Send/Receive

        public BelvalixComResult ExecuteCommand(int opCode)
        {
            // Both overloads dereference mBelvalixCom, so a transceiver built for an unsupported
            // IComInfo throws here.
            return ExecuteCommand(opCode, null, mBelvalixCom.ComInfo.TimeoutRead);
        }

        public BelvalixComResult ExecuteCommand(int opCode, string[] parameters)
        {
            return ExecuteCommand(opCode, parameters, mBelvalixCom.ComInfo.TimeoutRead);
        }

        public abstract BelvalixComResult ExecuteCommand(int opCode, string[] parameters, int timeout);

        protected string CreateCmdString(int opCode, string[] parameters)
        {
            // A blank serial number falls back to cDefaultSn, so a frame always has a non-empty
            // serial field.
            string sn = !string.IsNullOrWhiteSpace(SerialNumber) ? SerialNumber : cDefaultSn;

            return CreateSendString(sn, opCode, parameters);
        }

        /// <summary>
        /// Frame layout is Start, opcode, "|", sn, "|", tid, then "|" before each parameter, then
        /// End. For example, opcode 1, sn "A7" and params {"17","1","1"} on the RS link give
        /// "1|A7|tid|17|1|1:". With null parameters the frame ends after the tid.
        /// </summary>
        private string CreateSendString(string sn, int opCode, string[] parameters)
        {
            var szb = new StringBuilder();
            szb.Append(StartEndChar.Start);
            szb.Append(opCode);
            szb.Append("|");
            szb.Append(sn);
            szb.Append("|");
            szb.Append(mTidHelper.GetNextTid());

            if (parameters != null)
            {
                foreach (var item in parameters)
                {
                    szb.Append("|");
                    szb.Append(item);
                }
            }

            szb.Append(StartEndChar.End);

            return szb.ToString();
        }

        #endregion

        #region Methods CreateCommand & GetResult

        /// <summary>
        /// The checksum error code as decimal text. A reply whose first field equals it is never
        /// valid, even if the opcodes match.
        /// </summary>
        private readonly string cErrorCode = ((int)BelvalixErrorCode2.CheckSum).ToString();

        public abstract void AddDelBelvalixComResult(DelBelvalixComResult del);

        public abstract BelvalixComResult MeasureValue(ushort anglesBin);

        public abstract BelvalixComResult CalibrateAccept(int anglesBin, bool accept);

        public abstract BelvalixComResult GetEvent();


        protected BelvalixComResult GetComResult(string read, string write)
        {
            string[] arry = null;

            if (!string.IsNullOrWhiteSpace(read))
            {
                // NUL padding is stripped from both ends before splitting on "|". A null or
                // whitespace reply leaves arry null, which yields an invalid result whose Data is
                // null.
                arry = read.TrimStart('\0').TrimEnd('\0').Split('|');
            }

            return GetComResult(arry, write);
        }

        protected BelvalixComResult GetComResult(string[] read, string write)
        {
            bool bIsValid = false;

            if (read != null)
            {
                // Split always returns at least one element, so read[0] exists for arrays from the
                // string overload; direct callers must pass a non-empty array.
                string temp1 = read[0];

                if (temp1 != cErrorCode)
                {
                    // The sent opcode is the text before the first "|", skipping a leading NUL
                    // start marker. Frames from CreateSendString always contain "|", so nIndex is
                    // never -1 for them. For example, write "60|A7|tid:" gives "60", and a reply
                    // starting with "60|" is valid.
                    int nIndex = write.IndexOf("|");
                    string temp2 = write.StartsWith("\0", StringComparison.Ordinal) ? write.Substring(1, nIndex - 1) : write.Substring(0, nIndex);

                    if (temp1 == temp2)
                    {
                        bIsValid = true;
                    }
                }
            }

            // Data keeps the split reply even when IsValid is false, so callers can still inspect
            // a rejected answer.
            return new BelvalixComResult()
            {
                Data = read,
                IsValid = bIsValid
            };
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Returns null when the assign code is unknown. A null link from GetDeviceCom is still
        /// passed to the constructor; then ExecuteCommand throws on use, while StartEndChar returns
        /// empty markers.
        /// </summary>
        public static BelvalixComTransceiver Create(IComInfo comInfo)
        {
            BelvalixCom devCom = GetDeviceCom(comInfo);
            BelvalixDeviceType deviceType = GetDeviceType(comInfo);
            // Each device type maps to a code: BELVALIX1110 is 2, BELVALIX1120 is 1 and BELVALIX1130 is 4. An
            // unknown type gets 7, which matches no case, so Create returns null.
            int codeAssign = GetCodeAssign(deviceType);
            BelvalixComTransceiver devTrans = null;

            switch (codeAssign)
            {
                // Codes 2 and 1 share BelvalixComTransceiver111020; only code 4 uses the
                // BELVALIX1130 class.
                case 2:
                    devTrans = new BelvalixComTransceiver111020(devCom, deviceType, codeAssign);
                    break;
                case 1:
                    devTrans = new BelvalixComTransceiver111020(devCom, deviceType, codeAssign);
                    break;
                case 4:
                    devTrans = new BelvalixComTransceiver1130(devCom, deviceType, codeAssign);
                    break;
            }

            return devTrans;
        }

        /// <summary>
        /// Any other IComInfo type, or null, gives a null link.
        /// </summary>
        private static BelvalixCom GetDeviceCom(IComInfo comInfo)
        {
            BelvalixCom belvalixCom = null;

            if (comInfo is BelvalixComInfoHid)
            {
                belvalixCom = new BelvalixComHid(comInfo as BelvalixComInfoHid);
            }
            else if(comInfo is BelvalixComInfoRs)
            {
                belvalixCom = new BelvalixComRs(comInfo as BelvalixComInfoRs);
            }
            else if (comInfo is BelvalixComInfoCp210x)
            {
                belvalixCom = new BelvalixComCp210x(comInfo as BelvalixComInfoCp210x);
            }

            return belvalixCom;
        }

        private static int GetCodeAssign(BelvalixDeviceType deviceType)
        {
            int codeAssign = 7;

            switch (deviceType)
            {
                case BelvalixDeviceType.BELVALIX1110:
                    codeAssign = 2;
                    break;
                case BelvalixDeviceType.BELVALIX1120:
                    codeAssign = 1;
                    break;
                case BelvalixDeviceType.BELVALIX1130:
                    codeAssign = 4; //Pid = 2045 (protocol incl check sum) 
                    break;
            }

            return codeAssign;
        }

        private static BelvalixDeviceType GetDeviceType(IComInfo comInfo)
        {
            var deviceType = BelvalixDeviceType.None;

            // A null comInfo, an unlisted info type or an HID pid outside the three known ones
            // leaves None, which maps to code 7 and makes Create return null.
            if (comInfo != null)
            {
                // A CP210x link is taken as a BELVALIX1110 and serial RS as a BELVALIX1120. For HID the
                // product id decides.
                if (comInfo is BelvalixComInfoCp210x)
                {
                    deviceType = BelvalixDeviceType.BELVALIX1110;
                }
                else
                {
                    if (comInfo is BelvalixComInfoHid)
                    {
                        deviceType = GetDeviceType((comInfo as BelvalixComInfoHid).Pid);
                    }
                    else if (comInfo is BelvalixComInfoRs)
                    {
                        deviceType = BelvalixDeviceType.BELVALIX1120;
                    }
                }
            }

            return deviceType;
        }

        /// <summary>
        /// Gets the Device type by the pid.
        /// </summary>
        /// <param name="pid">Product ID of the device.</param>
        /// <returns>Device type.</returns>
        private static BelvalixDeviceType GetDeviceType(ushort pid)
        {
            var deviceType = BelvalixDeviceType.None;

            switch (pid)
            {
                case ProtocolHelperBelvalix.cPid2041:
                    deviceType = BelvalixDeviceType.BELVALIX1110;
                    break;
                case ProtocolHelperBelvalix.cPid2040:
                    deviceType = BelvalixDeviceType.BELVALIX1120;
                    break;
                case ProtocolHelperBelvalix.cPid2045:
                    deviceType = BelvalixDeviceType.BELVALIX1130;
                    break;
            }

            return deviceType;
        }
        #endregion
    }

    #region Derived versions

    #region BELVALIX1110 & BELVALIX1120

    /// <summary>
    /// Serves both the BELVALIX1110 and the BELVALIX1120 with ASCII encoding and formats frames
    /// through the base CreateCmdString.
    /// </summary>
    internal class BelvalixComTransceiver111020 : BelvalixComTransceiver
    {
        //Default 
        private const string cMeasureCount = "1";
        private const string cIsTemp = "1";

        public BelvalixComTransceiver111020(BelvalixCom belvalixCom, BelvalixDeviceType deviceType, int codeAssign)
            : base(belvalixCom, deviceType, codeAssign, Encoding.ASCII)
        {

        }

        #region Override Methods

        public override void AddDelBelvalixComResult(DelBelvalixComResult del)
        {
            // No result delegates are registered for these device types.
            return;
        }

        public override BelvalixComResult MeasureValue(ushort anglesBin)
        {
            // Sends opcode 1 with the angle bin code, a measure count of "1" and the temperature
            // flag "1". For example, anglesBin 17 gives args {"17","1","1"}.
            return ExecuteCommand(1, new[] { anglesBin.ToString(), cMeasureCount, cIsTemp });
        }

        public override BelvalixComResult CalibrateAccept(int anglesBin, bool accept)
        {
            return new BelvalixComResult();
        }

        public override BelvalixComResult GetEvent()
        {
            // Opcode 60 goes out with no parameters, so the frame ends right after the tid.
            return ExecuteCommand(60);
        }

        public override BelvalixComResult ExecuteCommand(int opCode, string[] parameters, int timeout)
        {
            // CreateCmdString always returns a built string, so this guard returns an empty result
            // only if that changes.
            string text = CreateCmdString(opCode, parameters);
            if (text == null)
            {
                return new BelvalixComResult();
            }

            return ExecuteCommand(text, timeout);
        }

        private BelvalixComResult ExecuteCommand(string text, int timeout)
        {
            // A null reply adds one timeout to the monitor item and still goes to GetComResult,
            // which returns an invalid result with null Data.
            string writeRead = mBelvalixCom.WriteRead(text);
            if(writeRead == null)
            {
                mMonitorItem.IncrementTimeout();
            }

            return GetComResult(writeRead, text);
        }

        #endregion
    }
    #endregion

    #endregion
}

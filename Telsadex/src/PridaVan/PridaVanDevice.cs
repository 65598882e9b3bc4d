using System;
using System.Collections.Generic;
using System.Linq;
using Telsadex.BelvalixCore;
using System.Threading;

namespace Telsadex.PridaVan
{
    /// <summary>
    /// Provides interfaces to control a BELVALIX device.
    /// </summary>
    public class PridaVanDevice
    {
        /// <summary>
        /// Has to be call with a valid <see cref="BelvalixComDevice" /> parameter.
        /// </summary>
        /// <param name="comDevice">a valid BELVALIX device</param>
        internal PridaVanDevice(BelvalixComDevice comDevice)
        {
            // Supported angles, flash items, the opcode role table and, for BELVALIX1130, the push
            // callback are all fixed here once and never refreshed.
            this.SetBelvalixComDevice(comDevice);
        }

        /// <summary>
        /// Gets the serial number of the device.
        /// </summary>
        public string SerialNumber { get { return mBelvalixComDevice.SerialNumber; } }

        /// <summary>
        /// Gets the own device path.
        /// </summary>
        /// <remarks>
        /// The device path is used in <see cref="PridaVanDevices.GetDevices" /> to
        /// make two equal devices identifyable.
        /// </remarks>
        public string DevicePath { get { return mBelvalixComDevice.DevicePath; } }

        /// <summary>
        /// Gets the value that indicates whether this devices is open.
        /// </summary>
        /// <returns>returns true when the device is open, otherwise false</returns>
        public bool IsOpen { get { return mBelvalixComDevice.IsOpen; } }

        /// <summary>
        /// Gets the number of supported measure angles.
        /// </summary>
        public int SupportedAngles { get { return mSupportedAngles; } }

        /// <summary>
        /// Gets or sets the number of active measure angles.
        /// </summary>
        public int ActiveAngles { get { return mBelvalixComDevice.ActiveAngles; } set { SetActiveAngles(value); } }

        /// <summary>
        /// Gets or sets the (user) friendly name of the device, which is flashed on the machine.
        /// </summary>
        public string FriendlyName
        {
            get { return mFriendlyName.Value; }
            // The allowed length depends on the device type: 40 characters on BELVALIX1130, 29 on the
            // others; a longer or null value is ignored without any error.
            set { SetFlash(mFriendlyName, value, (mBelvalixComDevice != null && mBelvalixComDevice.DeviceType == BelvalixDeviceType.BELVALIX1130) ? 40 : 29); }
        }

        /// <summary>
        /// Gets or sets the name of the customer, which is flashed on the machine.
        /// </summary>
        public string CustomerName
        {
            get { return mCustomerName.Value; }
            set { SetFlash(mCustomerName, value, 40); }
        }

        /// <summary>
        /// Gets or sets value indicate that the machine is on a standard (laser, lamp, etc.).
        /// </summary>
        public bool IsOnStandard
        {
            get
            {
                // Every read sends a command to the device and also updates the cached value that
                // polling uses to detect changes.
                mIsOnStandard = GetIsOnStandard();
                if (mGetEventHelper != null) { mGetEventHelper.SetIsOnStandard(mIsOnStandard); }
                return mIsOnStandard;
            }
        }

        /// <summary>
        /// Gets or sets a value, if the device should be pollen from time to time for new measurements.
        /// </summary>
        public bool EnablePolling { get { return mGetEventHelper != null ? mGetEventHelper.EnableTimer : false; } set { SetEnablePolling(value); } }

        #region public member

        /// <summary>
        /// Opens the device.
        /// </summary>
        /// <remarks>
        /// Opens the communication channel to the device.
        /// Opening is required before a communication is possible.
        /// </remarks>
        /// <returns>true, when open succeeded</returns>
        public bool Open()
        {
            // Open succeeds only if the port opens, the customer name can be read and the device
            // role can be matched to the machine role.
            return OpenGetVarCodeSetRight(this.mBelvalixComDevice);
        }

        /// <summary>
        /// Closes the device.
        /// </summary>
        /// <remarks>
        /// Closes the communication channel to the device.
        /// </remarks>
        /// <returns>returns true, when closing was successful</returns>
        public bool Close()
        {
            return mBelvalixComDevice.Close();
        }

        /// <summary>
        /// Measure the subject.
        /// </summary>
        /// <remarks>
        /// Measures the interested subject with all settings currently on the machine.
        /// </remarks>
        /// <returns>returns the measure data</returns>
        public PridaVanMeasure Measure()
        {
            KeyValuePair<double[], string> data = new KeyValuePair<double[], string>(null, null);
            // The timestamp is taken after the device answers, so it marks when the result
            // arrived.
            var res = mBelvalixComDevice.MeasureValue();
            var date = DateTime.Now;
            var isValid = false;
            if (res.IsValid)
            {
                if (mBelvalixComDevice.DeviceType == BelvalixDeviceType.BELVALIX1130)
                {
                    var m = new PresMeasureAdv();
                    data = m.GetData(res.Data);
                }
                else
                {
                    var m = new PresMeasurePrim();
                    data = m.GetData(res.Data);
                }
                isValid = true;
            }
            // An invalid reply still returns a measure, with null Data and Unit and IsValid false.
            return new PridaVanMeasure() { Data = data.Key, Date = date, Unit = data.Value, IsValid = isValid };
        }

        /// <summary>
        /// Calibrates the specified measured angle.
        /// </summary>
        /// <param name="selectedAngle">the selected angle</param>
        /// <param name="calValue">the referenced value in GU to calibrated</param>
        /// <returns>returns the calibration result, containing the deviation in GU and the detail error code</returns>
        /// <remarks>
        /// Before the calibration, the calibration value is prepared flashed, when it passed to the machine for calibration.
        /// After calibration was acknuleged successfully, the device should be closed and then opened again.
        /// </remarks>
        public PridaVanCalibrate Calibrate(int selectedAngle, double calValue)
        {
            double deviation = 0; double tolerance = 0; int detail = 0; bool isValid =false;
            // Exactly one bit must be set, and it must lie within the supported mask. For example
            // 4 selects the third angle, while 6 is rejected.
            if(IsOnlyOneAngleSelected(selectedAngle))
            {
                string str = Convert.ToString(selectedAngle, 2);
                // The binary string is reversed so that IndexOf("1") returns the bit position,
                // counted from the least significant bit. For example 4 gives "100", reversed
                // "001", so the index is 2.
                var reversed = new string(str.ToArray().Reverse().ToArray());
                var index = reversed.IndexOf("1");
              
                //only check when the calibration value is not set currently
                var curCalValSetzero = calValue <= 0;
                bool prepareSuccess = false;
                if (curCalValSetzero)
                {
                    // The head data group that holds per-angle geometry is numbered differently on
                    // BELVALIX1130 than on the other models.
                    var headDataIndex = mBelvalixComDevice.DeviceType == BelvalixDeviceType.BELVALIX1130 ? 12 : 4;
                    var geo = mBelvalixComDevice.HeadData.Create(headDataIndex, index) as BelvalixHeadBaseItem;
                    var res = mBelvalixComDevice.GetFlash(geo);
                    // A readable tolerance means the calibration may go ahead, and its absolute
                    // value is reported.
                    if (res.IsValid && res.Data[3] != null && double.TryParse(res.Data[3], out tolerance))
                    {
                        tolerance = Math.Abs(tolerance);
                        prepareSuccess = true;
                    }
                    else if (res.Data != null && res.Data.Length >= 4 && res.Data[0] == "56" && res.Data[3] == "402")
                    {
                        //check if the user has the right to perform calibration
                        detail = 3; prepareSuccess = true;
                    }
                }

                // A non-bitwise OR is used, so both sides are evaluated; a positive value goes
                // ahead without the flash check.
                if (!curCalValSetzero | prepareSuccess)
                {
                    // A negative calValue leaves val at double.MinValue, and that is what gets
                    // sent to the device.
                    var val = double.MinValue;
                    if (calValue >= 0)
                    {
                        //update the calibration value
                        val = mBelvalixComDevice.DeviceType != BelvalixDeviceType.BELVALIX1130 ? calValue * 10 : calValue;
                    }
                    var res = mBelvalixComDevice.Calibrate(selectedAngle, val);
                    if (res.IsValid && res.Data.Length >= 4)
                    {
                        var isAccepted = false;
                        var devStr = res.Data[3];
                        //in case of BELVALIX1130 has still to be acknuleged.
                        if (mBelvalixComDevice.DeviceType == BelvalixDeviceType.BELVALIX1130)
                        {
                            // The BELVALIX1130 only keeps a calibration after an explicit accept;
                            // without the accept, no deviation is reported.
                            res = mBelvalixComDevice.CalibrateAccept(selectedAngle, true);
                            isAccepted = res.IsValid && res.Data.Length >= 3;
                        }
                        else
                        {
                            //note: document spoke in error, when Datalength is less than four
                            isAccepted = true;
                        }

                        if (isAccepted && devStr != null && double.TryParse(devStr, out deviation))
                        {
                            //normalize deviation
                            deviation /= 10000;
                            isValid = true;
                        }
                    }
                    else if (res.Data != null && res.Data.Length >= 5 && res.Data[0] == "56" && res.Data[3] == "1900" && res.Data[4] == "10")
                    {
                        detail = 2;
                    }
                }
            }
            return new PridaVanCalibrate() { Deviation = deviation, Tolerance = tolerance, Detail = detail, IsValid = isValid };
        }

        /// <summary>
        /// Reads the flash value of the specified varcode.
        /// </summary>
        /// <param name="varCode">the varcode to read</param>
        /// <returns>returns the read result</returns>
        public PridaVanResult GetFlash(int varCode)
        {
            string[] data = null;
            bool isValid = false;
            // Opcode 12 reads flash without any IsAuthorized check, unlike SetFlash and
            // SendReceive.
            var res = mBelvalixComDevice.ExecuteCmd(12, new string[] { varCode.ToString() });
            if (res.IsValid)
            {
                var cal = new PreExecuteCmd();
                data = cal.GetData(res.Data);
                isValid = true;
            }
            return new PridaVanResult() { Data = data, IsValid = isValid };
        }

        /// <summary>
        /// Sets the flashes the specified varcode.
        /// </summary>
        /// <param name="varCode">the varibale code number.</param>
        /// <param name="value">the value.</param>
        /// <returns></returns>
        public PridaVanResult SetFlash(int varCode, string value)
        {
            string[] data = null;
            bool isValid = false;
            // Writes use opcode 8 and require the role that the opcode table assigns to opcode 8.
            if (IsAuthorized(8))
            {
                var res = mBelvalixComDevice.ExecuteCmd(8, new string[] { varCode.ToString(), value });
                if (res.IsValid)
                {
                    var cal = new PreExecuteCmd();
                    data = cal.GetData(res.Data);
                    isValid = true;
                }
            }
            return new PridaVanResult() { Data = data, IsValid = isValid };
        }

        /// <summary>
        /// Send a command to a device and expect a respond from the machine.
        /// </summary>
        /// <param name="opCode">the op code number</param>
        /// <param name="parameters">the parameters for the command</param>
        /// <remarks>
        /// This function can be used, when no corresponding function already provided.
        /// </remarks>
        /// <returns>returns the measure data</returns>
        public PridaVanResult SendReceive(int opCode, String[] parameters)
        {
            string[] data = null;
            bool isValid = false;
            // If the role is not sufficient, the command is never sent and the result is returned
            // with IsValid false.
            if (IsAuthorized(opCode))
            {
                var res = mBelvalixComDevice.ExecuteCmd(opCode, parameters);
                if (res.IsValid)
                {
                    var cal = new PreExecuteCmd();
                    data = cal.GetData(res.Data);
                    isValid = true;
                }
            }
            return new PridaVanResult() { Data = data, IsValid = isValid };
        }
        #endregion public member

        #region public event
        /// <summary>
        /// Notifies if new measurements are received.
        /// Note: Handler is called in thread context!
        /// </summary>
        public event EventHandler<PridaVanMeasureEventArgs> MeasurementReceived;

        /// <summary>
        /// Notifies, of the device is on standard or not.
        /// </summary>
        public event EventHandler<PridaVanStandardEventArgs> StandardReceived;
        #endregion public event

        #region private member
        private void SetBelvalixComDevice(BelvalixComDevice comDevice)
        {
            mBelvalixComDevice = comDevice;

            //calculates the number of supported angles
            int supportedAngles = 0;
            var max = mBelvalixComDevice.GeosReal.Length;
            // Builds a bit mask with one bit per real geometry, not a count. For example 3
            // geometries give 0b111, which is 7. ActiveAngles and the calibration checks compare
            // against this mask.
            for (int i = 0; i < max; i++) { supportedAngles |= (1 << i); }
            mSupportedAngles = supportedAngles;

            mFriendlyName = mBelvalixComDevice.HeadData.GetHeadBaseItemBelvalix(405);
            mCustomerName = mBelvalixComDevice.HeadData.GetHeadBaseItemBelvalix(401);

            // Other device types get no opcode table, so mOpCodeUserRoles stays null.
            switch (mBelvalixComDevice.DeviceType)
            {
                case BelvalixDeviceType.BELVALIX1110:
                    mOpCodeUserRoles = PridaVanUserRoleOpCodeTable.UserRoleBelvalix1110;
                    break;
                case BelvalixDeviceType.BELVALIX1120:
                    mOpCodeUserRoles = PridaVanUserRoleOpCodeTable.UserRoleBelvalix1120;
                    break;
                case BelvalixDeviceType.BELVALIX1130:
                    mOpCodeUserRoles = PridaVanUserRoleOpCodeTable.UserRoleBelvalix1130;
                    //BELVALIX1130 can notify about measurements itself
                    mBelvalixComDevice.DelComResult = MeasureReceived;
                    break;
            }
        }

        private bool OpenGetVarCodeSetRight(BelvalixComDevice device)
        {
            var isSucc = device.Open();
            var isRole = false;
            if (isSucc)
            {
                // The customer name read also serves as the first real exchange on the channel; if
                // it fails, the role is never set and Open returns false.
                var geo = mBelvalixComDevice.GetFlash(mCustomerName);
                if (geo.IsValid){
                    mCustomerName.Value = geo.Data[3];
                    var name = mBelvalixComDevice.GetFlash(mFriendlyName);
                    if (name.IsValid) { mFriendlyName.Value = name.Data[3]; }
                    PridaVanUserRole userRoleDev = PridaVanDevices.UserRole;
                    // The plain User role needs no login on the device; higher roles must be
                    // confirmed by the device.
                    isRole = userRoleDev == PridaVanUserRole.User || SetUserRoleDevice(userRoleDev);
                    // The device role is kept, and IsAuthorized later requires it to still match
                    // the machine role.
                    mPridaVanUserRole = isRole ? userRoleDev : PridaVanUserRole.User;
                }
            }
            // A non-short-circuit AND is used, so a port that opened but failed the role step
            // reports false while still being open.
            return isSucc & isRole;
        }

        private void SetActiveAngles(int val)
        {
            // Values above the mask or at most zero are silently ignored. A value within range may
            // still name angles that the device lacks.
            if (val > 0 && val <= mSupportedAngles)
            {
                mBelvalixComDevice.ActiveAngles = (ushort)val;
            }
        }

        private void SetFlash(BelvalixHeadBaseItem zhbi, string val, int len)
        {
            if (val != null && val.Length <= len) { SetFlash(zhbi, val); }
        }

        private void SetFlash(BelvalixHeadBaseItem zhbi, object val)
        {
            if (zhbi != null)
            {
                bool succ = false;
                bool isType = mBelvalixComDevice.DeviceType == BelvalixDeviceType.BELVALIX1130;
                if (isType)
                {
                    //temporarily raise the user role to power user
                    succ = !SetUserRoleDevice(PridaVanUserRole.PowerUser);
                }
                if (!succ)
                {
                    // The old value is restored if the device rejects the write, so the cached
                    // item keeps showing what is actually in flash.
                    var org = zhbi.GetValue();
                    zhbi.SetValue(val);
                    if (!mBelvalixComDevice.SetFlash(zhbi).IsValid)
                    {
                        zhbi.SetValue(org);
                    }
                    if (isType)
                    {
                        // The role is dropped back to the one set at Open, even if the write
                        // failed.
                        SetUserRoleDevice(mPridaVanUserRole);
                    }
                }
            }
        }

        private void SetEnablePolling(bool enable)
        {
            //note: The polling mode is not supported by BELVALIX1130
            if (mBelvalixComDevice.DeviceType != BelvalixDeviceType.BELVALIX1130)
            {
                // The helper is created lazily and only once; later calls only toggle its timer.
                if (mGetEventHelper == null)
                {
                    mGetEventHelper = new GetEventHelper(mBelvalixComDevice);
                    mGetEventHelper.EventGetEvent += getEventHelper_EventGetEvent;
                    // The helper is seeded with the last known state, so it only reports real
                    // changes.
                    mGetEventHelper.SetIsOnStandard(mIsOnStandard);
                }
                mGetEventHelper.EnableTimer = enable;
            }
        }

        private bool IsOnlyOneAngleSelected(int selectedAngle)
        {
            return selectedAngle > 0 && selectedAngle <= mSupportedAngles ? Convert.ToString(selectedAngle, 2).Count(x => x == '1') == 1 : false;
        }

        private bool IsAuthorized(int opCode)
        {
            int urdev = (int)this.mPridaVanUserRole;
            // Authorization requires three things: the machine role is unchanged since Open, the
            // opcode is in the table and not filtered, and the required role is no higher than the
            // current role. Opcode 0 is always rejected.
            return urdev == (int)PridaVanDevices.UserRole && (opCode > 0 && opCode < mOpCodeUserRoles.Length && mOpCodeUserRoles[opCode] > int.MinValue && !(mOpCodeUserRoles[opCode] > urdev));
        }

        private bool SetUserRoleDevice(PridaVanUserRole userRole)
        {
            var succ = false;
            switch (mBelvalixComDevice.DeviceType)
            {
                case BelvalixDeviceType.BELVALIX1110:
                    succ = true;
                    break;
                case BelvalixDeviceType.BELVALIX1120:
                    succ = true;
                    break;
                case BelvalixDeviceType.BELVALIX1130:
                    // PowerUser is mapped to FactAdmin on BELVALIX1130. All other roles are sent by
                    // their enum name.
                    var s = userRole != PridaVanUserRole.PowerUser ? userRole.ToString() : BelvalixUserRoleBelvalix1130.FactAdmin.ToString();
                    var p = new BelvalixUserRoleBelvalix1130Helper().GetPassword(s);
                    succ = mBelvalixComDevice.ExecuteCmd(105, new string[] { s, p }).IsValid;
                    break;
            }
            return succ;
        }

        private bool GetIsOnStandard()
        {
            var res = mBelvalixComDevice.ExecuteCmd(28);
            // Only a "1" in the fourth field means on standard; any failure reads as not on
            // standard.
            return res.IsValid && res.Data != null && res.Data.Length >= 4 && res.Data[3] == "1";
        }

        private void getEventHelper_EventGetEvent(object sender, EventArgsGetEventHelper e)
        {
            if (e.HasData) { OnMeasureReceived(e.Data.Data); }
            if (e.HasIsOnStandard) { this.mIsOnStandard = e.IsOnStandard; OnIsOnStandardReceived(this.mIsOnStandard); }
        }

        private void OnMeasureReceived(string[] data)
        {
            var date = DateTime.Now;
            KeyValuePair<double[], string> m;
            if (mBelvalixComDevice.DeviceType == BelvalixDeviceType.BELVALIX1130)
            {
                var mes = new PresMeasureAdv();
                m = mes.GetData(data);
            }
            else
            {
                var mes = new PresMeasurePrim();
                m = mes.GetData(data);
            }
            var zim = new PridaVanMeasure() { Data = m.Key, Unit = m.Value, Date = date, IsValid = true };
            var handler = MeasurementReceived;
            if (handler != null)
            {
                // Handlers run on a thread-pool thread, so UI callers must marshal back
                // themselves, and the order of events is not guaranteed.
                ThreadPool.QueueUserWorkItem(x => handler(this, new PridaVanMeasureEventArgs(zim)));
            }
        }
        private void OnIsOnStandardReceived(bool isOnStandardReceived)
        {
            if (StandardReceived != null)
            {
                ThreadPool.QueueUserWorkItem(x => StandardReceived(this, new PridaVanStandardEventArgs(isOnStandardReceived)));
            }
        }
        private void MeasureReceived(BelvalixComResult res)
        {
            // Pushed frames are told apart by the code in the first field. Only measurement frames
            // (2) and standard frames (28) are acted on.
            if (mBelvalixComDevice.DeviceType == BelvalixDeviceType.BELVALIX1130 && res.IsValid)
            {
                var raw = res.Data;
                if (raw != null && raw.Length >= 4)
                    switch (raw[0])
                    {
                        case "1": break;
                        case "2": OnMeasureReceived(raw); break;
                        case "4": break;
                        case "28":
                            this.mIsOnStandard = raw[3] == "1";
                            OnIsOnStandardReceived(this.mIsOnStandard);
                            break;
                        default: break;
                    }
            }
        }
        #endregion private member

        #region private struct
        private struct PresMeasurePrim
        {
            public KeyValuePair<double[], string> GetData(string[] data)
            {
                string unit = null;
                double[] res = null;
                if (data.Length > 10)
                {
                    int tmp = int.MinValue;
                    // The fourth result slot holds the integer from field 10. It becomes 0 if that
                    // field does not parse.
                    int.TryParse(data[10], out tmp);
                    res = new double[] { -1, -1, -1, tmp };
                    for (int i = 0, j = 3; i < 3; i++, j += 2)
                    {
                        // Angle values are read from fields 3, 5 and 7. Non-negative values are
                        // tenths, so 925 becomes 92.5. Negative values pass through unscaled.
                        tmp = int.MinValue; int.TryParse(data[j], out tmp);
                        res[i] = tmp >= 0 ? (double)tmp / 10 : tmp <= int.MinValue ? double.MinValue : tmp;
                    }
                    unit = "GU";
                }
                return new KeyValuePair<double[], string>(res, unit);
            }
        }

        private struct PresMeasureAdv
        {
            public KeyValuePair<double[], string> GetData(string[] data)
            {
                string unit = null;
                double[] res = null;
                int maxSize = data.Length;
                if (maxSize >= 4)
                {
                    // Field 3 is a bit mask of active angles. Each set bit consumes a value and
                    // skips one field, such as a unit, after it.
                    var flag = 0; int.TryParse(data[3], out flag);
                    if (flag > 0)
                    {
                        //data with at least three values
                        res = new double[] { -1, -1, -1 };

                        int dataIndex = 4;
                        //iterate through active angles
                        for (var i = 0; i < 3; i++)
                        {
                            //guard
                            if (dataIndex < maxSize)
                            {
                                var val = 1 << i;
                                if ((flag & val) == val)
                                {
                                    double tmp = double.MinValue; double.TryParse(data[dataIndex], out tmp);
                                    // Angles not set in the mask keep -1; a value that fails to
                                    // parse becomes 0, because TryParse overwrites tmp.
                                    res[i] = tmp;
                                    //jump to the next angle
                                    dataIndex += 2;
                                }
                            }
                        }
                        // The unit is taken from field 5, which follows the first value.
                        unit = data[5];
                    }
                }
                return new KeyValuePair<double[], string>(res, unit);
            }
        }

        private struct PreExecuteCmd
        {
            public string[] GetData(string[] data)
            {
                string[] res = null;
                if (data != null)
                {
                    int maxItem = data.Length;
                    if (maxItem > 3)
                    {
                        // The first three fields are a reply header and are dropped. Three fields
                        // or fewer give null rather than an empty array.
                        res = new string[maxItem - 3];
                        for (int i = 3; i < maxItem; i++)
                        {
                            res[i - 3] = data[i];
                        }
                    }
                }
                return res;
            }
        }
        #endregion private struct

        #region private field
        private BelvalixComDevice mBelvalixComDevice;
        private int mSupportedAngles;
        private BelvalixHeadBaseItem mFriendlyName;
        private BelvalixHeadBaseItem mCustomerName;
        private bool mIsOnStandard;
        private GetEventHelper mGetEventHelper;
        private int[] mOpCodeUserRoles;
        private PridaVanUserRole mPridaVanUserRole;
        #endregion private field
    }
}

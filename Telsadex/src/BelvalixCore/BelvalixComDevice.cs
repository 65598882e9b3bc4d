/*
 * Wraps one connected Belvalix device behind a named system mutex and a lock file, both keyed by
 * an MD5 string of the device path, so device calls from any thread or process using the same name
 * run one at a time. Open and Close take and release the lock file, open or close the
 * transceiver's port and register or unregister the instance with InterInstanceComDevices; for the
 * BELVALIX1110 they also write its block-controlled flag. RefreshHeadData reads the model's
 * variables into a BelvalixHeadData, then copies the serial number and the angle masks into cached
 * fields. Each public I/O method takes the mutex and forwards to BelvalixComTransceiver.
 */
using System;
using System.Threading;

using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
    internal class BelvalixComDevice
    {
        /// <summary>
        /// Named system mutex, so other processes that open the same name share it. A Mutex is
        /// re-entrant for its owning thread, which is why code already holding it can still call
        /// SetFlash or ExecuteCmd, which wait on it again.
        /// </summary>
        private Mutex mMutex;

        /// <summary>
        /// Set as the only Data entry by GetEvent when the mutex wait does not succeed.
        /// </summary>
        public const string cBlock = "Block";

        /// <summary>
        /// Replaced only by a non-null result in the refresh methods; SetHeadDataBasicInternal
        /// fills the cached fields below from it.
        /// </summary>
        private BelvalixHeadData mBelvalixHeadData;
        private bool mIsOpen;
        private string mUserRole;
        /// <summary>
        /// Bit mask of the angles the device offers; the ActiveAngles setter masks its value with
        /// it.
        /// </summary>
        private ushort mAnglesBin;
        private ushort mActiveAngles;

        /// <summary>
        /// Keyed by the same hash as the mutex; OpenInternal takes it and CloseInternal releases
        /// it.
        /// </summary>
        private BelvalixCoreFileLock mBelvalixCoreFileLock;
        private BelvalixComTransceiver mTransceiver;
        public BelvalixComDevice(IComInfo comInfo)
        {
            // Both the mutex name and the lock file come from this hash, so two objects built for
            // the same path share both.
            var hash = comInfo.DevicePath.GetHashMd5AsString("{0}");

            var name = String.Format("hid-{0}", hash);
            // initiallyOwned is false: the constructor does not hold the mutex; each call acquires
            // it for its own duration.
            mMutex = new Mutex(false, name);

            mBelvalixCoreFileLock = new BelvalixCoreFileLock(hash);
            mTransceiver = BelvalixComTransceiver.Create(comInfo);
            // The head data is built from the transceiver's CodeAssign, so the transceiver must be
            // created first.
            mBelvalixHeadData = new BelvalixHeadData(mTransceiver.CodeAssign);
        }

        public string SerialNumber { get { return mTransceiver.SerialNumber; } }
        public string DevicePath { get { return mTransceiver.Com.ComInfo.DevicePath; } }
        public bool IsOpen { get { return mIsOpen; } }
        public IComInfo ComInfo { get { return mTransceiver.Com.ComInfo; } }
        /// <summary>
        /// Returns an empty array rather than null when there is no head data.
        /// </summary>
        public string[] Geos
        {
            get
            {
                if (mBelvalixHeadData == null)
                    return new string[0];
                else
                    return mBelvalixHeadData.Geos;
            }
        }
        public string[] GeosReal
        {
            get
            {
                if (mBelvalixHeadData == null)
                    return new string[0];
                else
                    return mBelvalixHeadData.GeosReal;
            }
        }

        public bool IsDeviceNotDefined { get; set; }
        public BelvalixHeadData HeadData { get { return mBelvalixHeadData; } }
        public BelvalixDeviceType DeviceType { get { return mTransceiver.DeviceType; } }
        /// <summary>
        /// Write-only: the delegate is passed to the transceiver's AddDelBelvalixComResult.
        /// </summary>
        public DelBelvalixComResult DelComResult { set { mTransceiver.AddDelBelvalixComResult(value); } }
        public BelvalixComMonitorItem MonitorItem { get { return mTransceiver.MonitorItem; } }
        public ushort AnglesBin
        {
            get
            {
                return mAnglesBin;
            }
            // The head item gets the value first and SetFlash then writes it to the device;
            // mAnglesBin changes only when that write is valid, and nothing happens without an
            // AnglesBin item. The head item keeps the new value even when the write fails.
            set
            {
                var v = (ushort)value;

                var hbiz = mBelvalixHeadData.GetHeadBaseItemBelvalix(BelvalixComOpVarCode.VarCode.VarCodeAnglesBin);
                if (hbiz != null)
                {
                    hbiz.SetValue(v);
                    if (SetFlash(hbiz).IsValid)
                        mAnglesBin = v;
                }
            }
        }
        public ushort ActiveAngles
        {
            get
            {
                return mActiveAngles;
            }
            set
            {
                // Only bits also set in AnglesBin survive: with mAnglesBin 0x0005 and value
                // 0x0007, v is 0x0005.
                var v = (ushort)(value & mAnglesBin);

                // Each model stores the active mask differently; for any other device type the
                // setter does nothing.
                switch (mTransceiver.DeviceType)
                {
                    case BelvalixDeviceType.BELVALIX1110:
                        // BELVALIX1110 keeps the mask in its own flash variable, written the same
                        // way as AnglesBin.
                        var hbiz = mBelvalixHeadData.GetHeadBaseItemBelvalix(BelvalixComOpVarCode.VarCode.VarCodeBelvalix111XAnglesActiveSet);
                        if (hbiz != null)
                        {
                            hbiz.SetValue(v);
                            if (SetFlash(hbiz).IsValid)
                                mActiveAngles = v;
                        }
                        break;

                    case BelvalixDeviceType.BELVALIX1120:
                        // BELVALIX1120 gets no device write; the mask lives only in this object
                        // and is what MeasureValue sends.
                        mActiveAngles = v;
                        break;

                    case BelvalixDeviceType.BELVALIX1130:
                        // BELVALIX1130 carries the mask inside the protocol auto-send cluster. The
                        // cluster is changed in the head data, its Value string is sent with the
                        // auto-send op code, and the cache changes only if that command is valid.
                        var pasc = mBelvalixHeadData.GetValueAsObject(BelvalixComOpVarCode.VarCode.VarCodeBelvalix113XProtocolAutoSendGet) as ProtocolAutoSendCluster;
                        if (pasc != null)
                        {
                            pasc.AnglesBin = v;
                            var data = pasc.Value;
                            if (data != null && ExecuteCmd(BelvalixComOpVarCode.OCodeProtocolAutoSend, new string[] { data }).IsValid)
                                mActiveAngles = v;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Blocks until the mutex is free, then opens; returns mIsOpen, which stays false when the
        /// lock file is not accessible.
        /// </summary>
        public bool Open()
        {
            if (mMutex.WaitOne())
            {
                try
                {
                    OpenInternal(false);
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }

            return mIsOpen;
        }

        /// <summary>
        /// With justCheck true only the lock file and port are opened, for a short head-data read:
        /// the BELVALIX1110 block flag and the InterInstanceComDevices registration are skipped.
        /// The lock file is taken before the port opens; if it is not accessible nothing is opened
        /// and mIsOpen keeps its value.
        /// </summary>
        private void OpenInternal(bool justCheck)
        {
            if (mBelvalixCoreFileLock.IsAccessible())
            {
                mBelvalixCoreFileLock.Lock(true);

                mTransceiver.Com.Open();

                if (justCheck == false)
                {
                    if (mTransceiver.DeviceType == BelvalixDeviceType.BELVALIX1110)
                    {
                        var hbiz = mBelvalixHeadData.GetHeadBaseItemBelvalix(BelvalixComOpVarCode.VarCode.VarCodeBelvalix111XBlockControlled);
                        // SetFlash waits on the mutex again, which works because this thread
                        // already owns it. Its result is not checked, so opening still succeeds if
                        // the flag write fails.
                        hbiz.SetValue("1");
                        SetFlash(hbiz);
                    }

                    InterInstanceComDevices.Instance.Add();
                }

                mIsOpen = true;
            }
        }

        /// <summary>
        /// Returns true when the device ends up closed, including when it was not open to begin
        /// with.
        /// </summary>
        public bool Close()
        {
            if (mMutex.WaitOne())
            {
                try
                {
                    if (mIsOpen)
                        CloseInternal(false);
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }

            return !mIsOpen;
        }
        /// <summary>
        /// Reverses OpenInternal: the BELVALIX1110 block flag is cleared while the port is still
        /// open, then the port closes and the lock file is released so another instance can take
        /// it.
        /// </summary>
        private void CloseInternal(bool justCheck)
        {
            if (justCheck == false && mTransceiver.DeviceType == BelvalixDeviceType.BELVALIX1110)
            {
                var hbiz = mBelvalixHeadData.GetHeadBaseItemBelvalix(BelvalixComOpVarCode.VarCode.VarCodeBelvalix111XBlockControlled);
                hbiz.SetValue("0");
                SetFlash(hbiz);
            }

            mTransceiver.Com.Close();
            mBelvalixCoreFileLock.Lock(false);

            if (justCheck == false)
                InterInstanceComDevices.Instance.Remove();

            mIsOpen = false;
        }
        /// <summary>
        /// For a device that is gone: CloseInternal(true) writes nothing to the device and skips
        /// Remove; the instance leaves InterInstanceComDevices through RemoveWithoutWrite instead.
        /// </summary>
        public void SetPluggedOut()
        {
            CloseInternal(true);
            InterInstanceComDevices.Instance.RemoveWithoutWrite();
        }

        /// <summary>
        /// level is unboxed to BelvalixHeadDataLevel, so it must hold that enum or its underlying
        /// integral value; any other level returns false without touching the device.
        /// </summary>
        public bool RefreshHeadData(Object level, bool withOpenClose)
        {
            var res = false;

            switch ((BelvalixHeadDataLevel)level)
            {
                case BelvalixHeadDataLevel.Basic:
                    res = SetHeadDataBasic(withOpenClose);
                    break;

                case BelvalixHeadDataLevel.Full:
                    res = SetHeadDataFull(withOpenClose);
                    break;
            }

            return res;
        }
        /// <summary>
        /// Reads the model's basic variables and reports success only if no transceiver timeout was
        /// counted during the read. With withOpenClose the port is opened in check mode around the
        /// read and closed afterwards, leaving mIsOpen false.
        /// </summary>
        private bool SetHeadDataBasic(bool withOpenClose)
        {
            var res = false;

            if (mMutex.WaitOne())
            {
                try
                {
                    if (withOpenClose)
                    {
                        OpenInternal(withOpenClose);
                        if (mIsOpen == false)
                            return false;
                    }

                    // Timeout count before the read; comparing it afterwards shows whether any
                    // request timed out, e.g. 3 before and 4 after gives false.
                    var cnt = mTransceiver.MonitorItem.CountTimeout;

                    var hdz = GetHeadDataBelvalixBasic(mBelvalixHeadData);

                    if (withOpenClose)
                    {
                        CloseInternal(withOpenClose);
                    }

                    if (hdz != null)
                    {
                        // The new head data replaces the old before its values are copied into the
                        // cached fields, which read mBelvalixHeadData.
                        mBelvalixHeadData = hdz;
                        SetHeadDataBasicInternal(hdz);
                        res = (cnt == mTransceiver.MonitorItem.CountTimeout);
                    }
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }

            return res;
        }
        /// <summary>
        /// AnglesBin and the active-angles values are unboxed as ushort, so the head data must hold
        /// boxed ushorts; a missing value leaves the cached field unchanged.
        /// </summary>
        private void SetHeadDataBasicInternal(BelvalixHeadData hdz)
        {
            var val = mBelvalixHeadData.GetValueAsObject(BelvalixComOpVarCode.VarCode.VarCodeSerialNumber);
            if (val != null)
                mTransceiver.SerialNumber = (val as string);

            val = mBelvalixHeadData.GetValueAsObject(BelvalixComOpVarCode.VarCode.VarCodeAnglesBin);
            if (val != null)
                mAnglesBin = (ushort)val;

            switch (mTransceiver.DeviceType)
            {
                case BelvalixDeviceType.BELVALIX1110:
                    val = mBelvalixHeadData.GetValueAsObject(BelvalixComOpVarCode.VarCode.VarCodeBelvalix111XAnglesActiveSet);
                    if (val != null)
                        mActiveAngles = (ushort)val;
                    break;

                // BELVALIX1120 has no separate active-angles variable, so all offered angles
                // become active.
                case BelvalixDeviceType.BELVALIX1120:
                    val = mBelvalixHeadData.GetValueAsObject(BelvalixComOpVarCode.VarCode.VarCodeAnglesBin);
                    if (val != null)
                        mActiveAngles = (ushort)val;
                    break;

                case BelvalixDeviceType.BELVALIX1130:
                    val = mBelvalixHeadData.GetValueAsObject(BelvalixComOpVarCode.VarCode.VarCodeBelvalix113XProtocolAutoSendGet);
                    // The type test keeps a missing or differently typed value from changing
                    // mActiveAngles.
                    if (val is ProtocolAutoSendCluster)
                        mActiveAngles = (((ProtocolAutoSendCluster)val).AnglesBin);
                    break;
            }
        }

        /// <summary>
        /// Same result rule as SetHeadDataBasic, but after the basic read it reads again with the
        /// items GetExistingHeadBaseItemZgms returns without a var-code filter. It checks that the
        /// lock file is accessible but neither takes it nor changes mIsOpen, and opens and closes
        /// the port directly; when the file is not accessible it returns false.
        /// </summary>
        private bool SetHeadDataFull(bool withOpenClose)
        {
            bool res = false;

            if (mMutex.WaitOne())
            {
                try
                {
                    if (mBelvalixCoreFileLock.IsAccessible())
                    {
                        if (withOpenClose)
                        {
                            mTransceiver.Com.Open();
                        }

                        var cnt = mTransceiver.MonitorItem.CountTimeout;

                        var hdz = GetHeadDataBelvalixBasic(mBelvalixHeadData);
                        if (hdz != null)
                        {
                            var hbizExisting = hdz.GetExistingHeadBaseItemZgms();
                            hdz = GetHeadData(hbizExisting, hdz);
                        }

                        if (withOpenClose)
                        {
                            mTransceiver.Com.Close();
                        }

                        if (hdz != null)
                        {
                            mBelvalixHeadData = hdz;
                            SetHeadDataBasicInternal(hdz);
                            res = (cnt == mTransceiver.MonitorItem.CountTimeout);
                        }
                    }
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }

            return res;
        }

        /// <summary>
        /// All three models read the DLL version, country variant and AnglesBin; BELVALIX1110 adds
        /// its active-angles set, BELVALIX1130 its auto-send cluster and angle states. An unknown
        /// type keeps the empty list. The items are read through GetHeadData, and UpdateAngles runs
        /// on a non-null result.
        /// </summary>
        private BelvalixHeadData GetHeadDataBelvalixBasic(BelvalixHeadData hdz)
        {
            int[] varCodes = new int[0];

            switch (mTransceiver.DeviceType)
            {
                case BelvalixDeviceType.BELVALIX1110:
                    varCodes = (new int[]{ BelvalixComOpVarCode.VarCode.VarCodeDllVersion,
                                           BelvalixComOpVarCode.VarCode.VarCodeCountryVariant,
                                           BelvalixComOpVarCode.VarCode.VarCodeAnglesBin,
                                           BelvalixComOpVarCode.VarCode.VarCodeBelvalix111XAnglesActiveSet });
                    break;
                case BelvalixDeviceType.BELVALIX1120:
                    varCodes = (new int[]{ BelvalixComOpVarCode.VarCode.VarCodeDllVersion,
                                           BelvalixComOpVarCode.VarCode.VarCodeCountryVariant,
                                           BelvalixComOpVarCode.VarCode.VarCodeAnglesBin });
                    break;
                case BelvalixDeviceType.BELVALIX1130:
                    varCodes = (new int[]{ BelvalixComOpVarCode.VarCode.VarCodeDllVersion,
                                           BelvalixComOpVarCode.VarCode.VarCodeCountryVariant,
                                           BelvalixComOpVarCode.VarCode.VarCodeAnglesBin,
                                           BelvalixComOpVarCode.VarCode.VarCodeBelvalix113XProtocolAutoSendGet,
                                           BelvalixComOpVarCode.VarCode.VarCodeBelvalix113XAnglesStates });
                    break;
            }

            var hbizExisting = hdz.GetExistingHeadBaseItemZgms(varCodes);
            var hdzRes = GetHeadData(hbizExisting, hdz);

            if (hdzRes != null)
                hdzRes.UpdateAngles();

            return hdzRes;
        }
        /// <summary>
        /// Fills the given head data in place and returns that same instance. The serial number is
        /// fetched first, only when its item exists without a valid value; then each item in hbizs,
        /// then the user role for BELVALIX1130. Every request increments the head-data monitor
        /// count, and once the monitor reports IsBreak the item or op code reached goes into its
        /// Tag and the remaining requests are skipped.
        /// </summary>
        private BelvalixHeadData GetHeadData(BelvalixHeadBaseItem[] hbizs, BelvalixHeadData headData)
        {
            var hdz = headData;

            var hbizSn = hdz.GetHeadBaseItemBelvalix(BelvalixComOpVarCode.VarCode.VarCodeSerialNumber);
            if (hbizSn != null && hbizSn.ExistsValidValue() == false)
            {
                var resSner = GetSerialNumberInternal();
                if (resSner.IsValid)
                    hbizSn.SetValue(resSner.Data[3]);

                mTransceiver.MonitorItem.HeadDataMonitor.IncrementCnt();
                if (mTransceiver.MonitorItem.HeadDataMonitor.IsBreak)
                    mTransceiver.MonitorItem.HeadDataMonitor.Tag = hbizSn;
            }

            if (!mTransceiver.MonitorItem.HeadDataMonitor.IsBreak && hdz != null)
            {
                // get flash values
                foreach (var hbiz in hbizs)
                {
                    var resFlasher = GetFlashInternal(hbiz);
                    // The value is the fourth entry of the result's Data; on an invalid result the
                    // item keeps its old value.
                    if (resFlasher.IsValid)
                        hbiz.Value = resFlasher.Data[3];

                    mTransceiver.MonitorItem.HeadDataMonitor.IncrementCnt();
                    if (mTransceiver.MonitorItem.HeadDataMonitor.IsBreak)
                    {
                        mTransceiver.MonitorItem.HeadDataMonitor.Tag = hbiz;
                        break;
                    }
                }

                if (!mTransceiver.MonitorItem.HeadDataMonitor.IsBreak && mTransceiver.DeviceType == BelvalixDeviceType.BELVALIX1130)
                {
                    // The user role is stored only in mUserRole, not in the head data.
                    var resUsrRole = ExecuteCmd(BelvalixComOpVarCode.OCodeGetUserRole);
                    if (resUsrRole.IsValid)
                        mUserRole = resUsrRole.Data[3];

                    mTransceiver.MonitorItem.HeadDataMonitor.IncrementCnt();
                    if (mTransceiver.MonitorItem.HeadDataMonitor.IsBreak)
                        mTransceiver.MonitorItem.HeadDataMonitor.Tag = BelvalixComOpVarCode.OCodeGetUserRole;
                }
            }

            return hdz;
        }

        /// <summary>
        /// The public I/O methods below share one pattern: wait on the mutex, forward to the
        /// transceiver, release in finally, and return an empty BelvalixComResult if the wait does
        /// not succeed.
        /// </summary>
        public BelvalixComResult GetSerialNumber()
        {
            BelvalixComResult res;
            if (mMutex.WaitOne())
            {
                try
                {
                    res = GetSerialNumberInternal();
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            else
                return new BelvalixComResult();

            return res;
        }
        /// <summary>
        /// Variant without the mutex, for use while it is already held, as in GetHeadData.
        /// </summary>
        private BelvalixComResult GetSerialNumberInternal()
        {
            return mTransceiver.GetSerialNumber();
        }

        public BelvalixComResult GetFlash(BelvalixHeadBaseItem hbiz)
        {
            BelvalixComResult res;
            if (mMutex.WaitOne())
            {
                try
                {
                    res = GetFlashInternal(hbiz);
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            else
                return new BelvalixComResult();

            return res;
        }
        private BelvalixComResult GetFlashInternal(BelvalixHeadBaseItem hbiz)
        {
            return mTransceiver.GetFlash(hbiz);
        }

        public BelvalixComResult SetFlash(BelvalixHeadBaseItem hbiz)
        {
            BelvalixComResult res;
            if (mMutex.WaitOne())
            {
                try
                {
                    res = mTransceiver.SetFlash(hbiz);
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            else
                return new BelvalixComResult();

            return res;
        }

        public BelvalixComResult MeasureValue()
        {
            BelvalixComResult res;
            if (mMutex.WaitOne())
            {
                try
                {
                    // Measures with the cached active-angles mask, which is 0 until the setter or
                    // a refresh assigns it.
                    res = mTransceiver.MeasureValue(mActiveAngles);
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            else
                return new BelvalixComResult();

            return res;
        }

        public BelvalixComResult Calibrate(int selAngle, double val2ndGu)
        {
            BelvalixComResult res;
            if (mMutex.WaitOne())
            {
                try
                {
                    res = mTransceiver.Calibrate(selAngle, val2ndGu);
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            else
                return new BelvalixComResult();

            return res;
        }
        public BelvalixComResult CalibrateAccept(int anglesBin, bool accept)
        {
            BelvalixComResult res;
            if (mMutex.WaitOne())
            {
                try
                {
                    res = mTransceiver.CalibrateAccept(anglesBin, accept);
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            else
                return new BelvalixComResult();

            return res;
        }

        /// <summary>
        /// Unlike the other wrappers, a failed wait yields a result whose Data holds the single
        /// cBlock entry, marking the blocked case.
        /// </summary>
        public BelvalixComResult GetEvent()
        {
            BelvalixComResult res;
            if (mMutex.WaitOne())
            {
                try
                {
                    res = mTransceiver.GetEvent();
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            else
            {
                res = new BelvalixComResult();
                res.Data = new string[] { cBlock };
            }

            return res;
        }

        public BelvalixComResult ExecuteCmd(int opCode)
        {
            BelvalixComResult res;
            if (mMutex.WaitOne())
            {
                try
                {
                    res = mTransceiver.ExecuteCommand(opCode);
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            else
                return new BelvalixComResult();

            return res;
        }
        public BelvalixComResult ExecuteCmd(int opCode, string[] parameters)
        {
            BelvalixComResult res;
            if (mMutex.WaitOne())
            {
                try
                {
                    res = mTransceiver.ExecuteCommand(opCode, parameters);
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            else
                return new BelvalixComResult();

            return res;
        }
        public BelvalixComResult ExecuteCmd(int opCode, string[] parameters, int timeout)
        {
            BelvalixComResult res;
            if (mMutex.WaitOne())
            {
                try
                {
                    res = mTransceiver.ExecuteCommand(opCode, parameters, timeout);
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            else
                return new BelvalixComResult();

            return res;
        }

        /// <summary>
        /// Returns the model number as text for the three known types and null for any other.
        /// </summary>
        public String GetSnDeviceTypeNumbers()
        {
            String snType = null;
            switch (mTransceiver.DeviceType)
            {
                case BelvalixDeviceType.BELVALIX1110:
                    snType = "1110";
                    break;
                case BelvalixDeviceType.BELVALIX1120:
                    snType = "1120";
                    break;
                case BelvalixDeviceType.BELVALIX1130:
                    snType = "1130";
                    break;
            }

            return snType;
        }
    }
}

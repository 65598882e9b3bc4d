using System;
using System.Threading;

namespace DordaVik
{
    /// <summary>
    /// SuppressHelper offers a place to store the most recent retrieved and current values,
    /// to compare them and to make correction calculation if the units are different
    /// </summary>
    public class SuppressHelper
    {
        // CONSTANTS ///////////////////////////////////////////////////////////

        private const string cRecentlySwitchToPercentToGu = "0";

        private const string cRecentlySwitchToReset = "-1";

        // NON-STATIC FIELDS and PROPERTIES ////////////////////////////////////

        /// <summary>
        /// Indicates whether or not the measurement mode is "scan" for a
        /// combustion unit.
        /// </summary>
        public bool IsScanActive { get; private set; }

        private string mGroupUnit;

        /// <summary>
        /// Gets the unit configured in the database for the active group.
        /// </summary>
        public string GroupUnit
        {
            get { return mGroupUnit; }
            private set
            {
                mGroupUnit = value;
                SetIsUnitUnequal();
            }
        }

        private string mActiveUnit;

        /// <summary>
        /// Gets the active presentation unit in the device
        /// </summary>
        public string ActiveUnit
        {
            get { return mActiveUnit; }
            private set
            {
                mActiveUnit = value;
                SetIsUnitUnequal();
            }
        }

        /// <summary>
        /// Indicates whether or not the group unit differs from the one
        /// active in the device
        /// </summary>
        private bool mIsUnitUnequal;

        /// <summary>
        /// Gets whether or not the group unit differs from the one active
        /// in the device
        /// </summary>
        public bool IsUnitUnequal { get { return mIsUnitUnequal; } }

        /// <summary>
        /// Gets whether or not the active unit is "%"
        /// </summary>
        public bool IsConvertion { get { return mIsConv; } }
        private bool mIsConv;

        private string mRecentlySwitchTo;
        public bool IsPercentToGu
        {
            get
            {
                // True only while the device flag holds "0"; any other value, including the reset
                // value, means no pending switch.
                return mRecentlySwitchTo == cRecentlySwitchToPercentToGu;
            }
        }

        // STATIC FIELDS and PROPERTIES ////////////////////////////////////////

        private static object mLock = new object();
        private static SuppressHelper mInstance;
        public static SuppressHelper Instance
        {
            get
            {
                if (mInstance == null)
                {
                    // Double-checked lock: the outer null test skips locking once the instance
                    // exists, the inner test stops two threads that both saw null from each
                    // creating one.
                    Monitor.Enter(mLock);
                    try
                    {
                        if (mInstance == null)
                            mInstance = new SuppressHelper();
                    }
                    finally
                    {
                        Monitor.Exit(mLock);
                    }
                }

                return mInstance;
            }
        }

        // CONSTRUCTOR(S) //////////////////////////////////////////////////////

        private SuppressHelper() { }

        // METHOD(S) ///////////////////////////////////////////////////////////

        public bool CheckScanMode(lorsaTecCommunication com, string fw)
        {
            bool isSupported = false;
            bool isScan = false;

            // Firmware 1.0.0 and 1.0.1, and a missing version, are treated as lacking the measure
            // mode query; scan is then reported inactive and the method returns false.
            if (com != null && fw != null && fw != "" &&
                fw != "1.0.0" && fw != "1.0.1")
            {
                string[] reply = com.GetMeasureMode();
                if (reply[2] == "1") // "no error"
                {
                    isScan = reply[3] == "2"; // "2" is "scan"
                    isSupported = true;
                }
            }

            IsScanActive = isScan;
            return isSupported;
        }

        public void CheckActiveUnit(lorsaTecCommunication com)
        {
            string unit = null;

            if (com != null)
            {
                string[] reply = com.GetFlash(1560);
                if (reply[2] == "1") // "no error"
                {
                    // 1 = "%", otherwise "GU"
                    unit = reply[3] == "1" ? "%" : "GU";
                }
            }

            // A null unit, after a failed read or with no communication object, is stored as is
            // and also clears the conversion flag.
            ActiveUnit = unit;
            mIsConv = unit == "%";
        }

        public void CheckUnitPercentToGu(lorsaTecCommunication com)
        {
            if (com != null)
            {
                string[] reply = com.GetFlash(1561);
                if (reply[2] == "1") // "no error"
                {
                    mRecentlySwitchTo = reply[3];
                }
                else
                {
                    // A failed read clears any pending switch, so IsPercentToGu is false after a
                    // read error. With no communication object the previous state is kept.
                    mRecentlySwitchTo = cRecentlySwitchToReset;
                }
            }
        }

        public void SetGroupUnit(ZenviNex.lorsaTecDataBase db, string group)
        {
            if (db != null)
            {
                // If the database gives no unit for the group, the active unit is used, so the two
                // units match and no correction is flagged.
                string unit = db.GetUnitFromGroup(group) ?? mActiveUnit;
                GroupUnit = unit;
            }
        }

        public double GetValueFromGU(double dGu, double factor)
        {
            // Only a "%" active unit scales by the factor; otherwise the GU value passes through.
            // Both round to one decimal, e.g. factor 0.5 and 87.34 GU give 43.7.
            double result = mIsConv ? Math.Round(factor * dGu, 1) : Math.Round(dGu, 1);
            return result;
        }

        public void ResetUnitPercentToGu(lorsaTecCommunication com)
        {
            if (com != null)
            {
                string[] reply = com.SetFlash(1561, cRecentlySwitchToReset);
                if (reply[2] == "1") // "no error"
                {
                    // The local state is cleared only after the device confirms the write, so it
                    // stays in step with the stored flag.
                    mRecentlySwitchTo = cRecentlySwitchToReset;
                }
            }
        }

        // SET methods /////////////////////////////////////////////////////////

        private void SetIsUnitUnequal()
        {
            // Plain string comparison, so two null units count as equal; a null active unit
            // against a set group unit counts as unequal.
            mIsUnitUnequal = mGroupUnit != mActiveUnit;
        }
    }
}

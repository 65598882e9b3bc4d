using System;
using System.Linq;
using ZenviNex;

namespace DordaVik
{
    /// <summary>
    /// Singleton that holds the active display unit and the per-index factors for converting
    /// readings between GU, dGU and percent.
    /// </summary>
    public class UnitHelper
    {
        // singel tone
        private static object mLock = new object();
        private static UnitHelper mInstance;

        /// <summary>
        /// Double-checked locking. The outer test skips the lock once the instance exists. The
        /// inner test stops two threads that both saw null from each building an instance.
        /// </summary>
        public static UnitHelper Instance
        {
            get
            {
                if (mInstance == null)
                {
                    lock (mLock)
                    {
                        if (mInstance == null)
                        {
                            mInstance = new UnitHelper();
                        }
                    }
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Angle sets that allow percent conversion. After splitting on '¬', each entry is compared
        /// as a whole string against head.Angles.
        /// </summary>
        const string cSupportedAngles = "1¬6¬10¬15¬18¬25¬30";

        private readonly double[] cGuToPer;
        private readonly double[] cdGuToPer;
        private readonly double[] cPerToGu;

        private bool mIsConv;
        private string mActiveUnit;
        private string mGroupUnit;
        private bool mIsUnitUnequal;

        private UnitHelper()
        {
            cGuToPer = new double[3] {
                0.04907810096,
                0.100056032172,
                0.61984792495
            };

            // Each dGU factor is the GU factor divided by ten, since one GU is ten dGU. For index
            // 0, 1000 dGU * 0.004907810096 = 4.9, the same as 100 GU * 0.04907810096.
            cdGuToPer = new double[3] {
                0.004907810096,
                0.0100056032172,
                0.061984792495
            };

            // Inverses of the GU factors, used to take a percent value back to GU. For index 0, 1
            // / 0.04907810096 ≈ 20.376, so 5 % becomes 101.9 GU.
            cPerToGu = new double[3] {
                1 / cGuToPer[0],
                1 / cGuToPer[1],
                1 / cGuToPer[2]
            };
        }

        /// <summary>
        /// Parameters unit: use 1 if percent, 0 if grain and unit
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="head"></param>
        public void SetConvertion(int unit, lorsaTecHead head)
        {
            // Conversion stays off for GU, for a null head, and for an angle string not in the
            // supported list.
            bool conv = false;

            if ((unit == 1) && head != null)
            {
                conv = cSupportedAngles.Split('¬').FirstOrDefault(x => x == head.Angles) != null;
            }

            // ActiveUnit follows the requested unit alone, whether or not conversion was enabled.
            ActiveUnit = (unit == 1) ? "%" : "GU";
            mIsConv = conv;
        }

        /// <summary>
        /// Get a conversion to the active unit based of a value in dGU
        /// </summary>
        /// <param name="dGu"></param>
        /// <param name="index">index of the value, not the angle</param>
        /// <returns></returns>
        public double GetValueFromdGU(double dGu, int index)
        {
            if (!mIsConv)
            {
                // Without conversion, dGU is only scaled to GU and rounded to one decimal, so 1234
                // dGU gives 123.4.
                return Math.Round(dGu / 10, 1);
            }
            else
            {
                // index selects factor slot 0..2. Any other index throws IndexOutOfRangeException.
                return Math.Round(cdGuToPer[index] * dGu, 1);
            }
        }

        /// <summary>
        /// Get a conversion to the active unit based of a value in GU
        /// </summary>
        /// <param name="dGu"></param>
        /// <param name="index">index of the value, not the angle</param>
        /// <returns></returns>
        public double GetValueFromGU(double dGu, int index)
        {
            if (!mIsConv)
            {
                return Math.Round(dGu, 1);
            }
            else
            {
                return Math.Round(cGuToPer[index] * dGu, 1);
            }
        }

        /// <summary>
        /// Converts a calibrateion standard value to GU
        /// </summary>
        /// <param name="val"></param>
        /// <param name="index">index of the value, not the angle</param>
        /// <returns></returns>
        public double GetValueInGu(double val, int index)
        {

            if (!mIsConv)
            {
                return Math.Round(val, 1);
            }
            else
            {
                // Percent to GU, rounded to one decimal. Without conversion the value passes
                // through rounded.
                return Math.Round(cPerToGu[index] * val, 1);
            }
        }

        /// <summary>
        /// Set GroupUnit is calibrationstandard has different Unit that is not activeUnit
        /// </summary>
        /// <param name="db">StoreStructures</param>
        /// <param name="group">GroupNumber</param>
        public void SetGroupUnit(lorsaTecDataBase db, string group)
        {
            if (db != null)
            {
                // A null unit from the database falls back to the active unit, which leaves
                // IsUnitUnequal false.
                var calGroupUnit = db.GetUnitFromGroup(group);
                if (calGroupUnit == null)
                {
                    //Could not read Unit from DB
                    calGroupUnit = mActiveUnit;
                }
                GroupUnit = calGroupUnit;
            }

        }

        /// <summary>
        /// Gets or sets the GroupUnit
        /// </summary>
        public string GroupUnit
        {
            get { return mGroupUnit; }
            // Both setters recompute the flag, so IsUnitUnequal always matches the current pair of
            // units.
            private set
            {
                mGroupUnit = value;
                SetIsUnitUnequal();
            }
        }

        /// <summary>
        /// Gets or sets the ActiveUnit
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
        /// Gets if GropUnit differes from ActiveUnit
        /// </summary>
        public bool IsUnitUnequal { get { return mIsUnitUnequal; } }

        private void SetIsUnitUnequal()
        {
            // Ordinal string comparison. A GroupUnit still null before SetGroupUnit compares
            // unequal to any set ActiveUnit.
            mIsUnitUnequal = (GroupUnit != ActiveUnit);
        }
    }

}

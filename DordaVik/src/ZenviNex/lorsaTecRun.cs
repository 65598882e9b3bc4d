/*
 * Holds the settings and progress counters of one measurement run as plain fields behind get/set
 * properties. All defaults come from the field initializers, because the constructor is empty. No
 * property reads or updates another, so related values such as MeasureMode and stMode, or
 * SequenceCount and SequenceCountIsDirty, change only when a caller sets each one. MeasureMode and
 * MeasureType take their codes from the nested constant classes rather than from enums, so any int
 * is accepted.
 */
namespace ZenviNex
{
	/// <summary>
	/// Settings for one measurement run. Every property is a plain get/set with no validation, so
	/// range checks are left to callers.
	/// </summary>
	public class lorsaTecRun
	{
        //Fields
        private const string ClassCode = "105";
        /// <summary>
        /// Stays 0 until it is set.
        /// </summary>
        private long lID = 0;
        /// <summary>
        /// The string fields start as empty strings rather than null, so a fresh instance never
        /// returns null from these properties unless a caller assigns null.
        /// </summary>
        private string mstrSerialID = "";
        private string mstrSampleName = "";
        private string mstrRemark = "";
        private bool mboolSequenceIsActive = false;
        /// <summary>
        /// Both sequence counters start at 1, not 0.
        /// </summary>
        private int mintSequenceMeasCountActual = 1;
        /// <summary>
        /// Nothing here keeps SequenceMeasCountActual at or below SequenceMeasCountFinal. Each
        /// setter stores its value as given, so a counter can pass the final count without any
        /// error.
        /// </summary>
        private int mintSequenceMeasCountFinal = 1;
        /// <summary>
        /// SequenceString is stored verbatim and never parsed here, so its contents are not checked
        /// against SequenceCount.
        /// </summary>
        private string mstrSequenceString = "";
        private int mintSequenceCount = 0;
        /// <summary>
        /// Setting SequenceCount does not change this flag. Callers have to set it themselves.
        /// </summary>
        private bool blnSequenceCountIsDirty = false;
        private string mstrGroup = "<none>";
        private int m_iAngles = 0;
        private int m_iType = 0;
        /// <summary>
        /// The default mode text is spelled "Continous". Comparisons against stMode must use this
        /// exact spelling.
        /// </summary>
        private string m_stMode = "Continous";
        /// <summary>
        /// The defaults are a time of 10, an interval of 2 and 30 measures.
        /// </summary>
        private int m_iTime = 10;
        /// <summary>
        /// dIntervall is a double while iTime and NoMeasures are ints, so the interval can be
        /// fractional, for example 0.5, but the time and the number of measures cannot.
        /// </summary>
        private double m_dIntervall = 2;
        /// <summary>
        /// NoMeasures is not derived from iTime and dIntervall. With the defaults, 10 divided by 2
        /// would give 5, yet the default is 30, so the three values are independent.
        /// </summary>
        private int iNoMeasures = 30;
        /// <summary>
        /// MeasureMode is kept in this int and is separate from the stMode string, so the two are
        /// not kept in step.
        /// </summary>
        private int mintMode = 0;
        /// <summary>
        /// Both codes default to 0, which is Single for MeasureMode and TimeCycles for MeasureType.
        /// </summary>
        private int mintMeasType = 0;

        /// <summary>
        /// Values of MeasureMode.
        /// </summary>
        public class enMeasureMode
        {
            /// <summary>
            /// These are int constants, not an enum member type, so MeasureMode also stores a value
            /// with no constant, such as 5, without error.
            /// </summary>
            public const int Single = 0;
            public const int Sequence = 1;
        }

        /// <summary>
        /// Values of MeasureType.
        /// </summary>
        public class enMeasureType
        {
            /// <summary>
            /// These codes are meant for MeasureType, not for the iType property, which has no
            /// constants of its own in this class.
            /// </summary>
            public const int TimeCycles = 0;
            public const int ManualCycles = 1;
            public const int ExternalTrgCycles = 2;
            public const int Continuous = 3;
        }

        //Constructors
        public lorsaTecRun()
        {
        }

		//Properties
        public long ID
        {
            get
            {
                return lID;
            }
            set
            {
                lID = value;
            }
        }

        public string SerialID
        {
            get
            {
                return mstrSerialID;
            }
            set
            {
                mstrSerialID = value;
            }
        }

        public string SampleName
        {
            get
            {
                return mstrSampleName;
            }
            set
            {
                mstrSampleName = value;
            }
        }

        public string Remark
        {
            get
            {
                return mstrRemark;
            }
            set
            {
                mstrRemark = value;
            }
        }

        public int SequenceMeasCountActual
        {
            get
            {
                return mintSequenceMeasCountActual;
            }
            set
            {
                mintSequenceMeasCountActual = value;
            }
        }

        public int SequenceMeasCountFinal
        {
            get
            {
                return mintSequenceMeasCountFinal;
            }
            set
            {
                mintSequenceMeasCountFinal = value;
            }
        }

        public bool SequenceIsActive
        {
            get
            {
                return mboolSequenceIsActive;
            }
            set
            {
                mboolSequenceIsActive = value;
            }
        }

        public string SequenceString
        {
            get
            {
                return mstrSequenceString;
            }
            set
            {
                mstrSequenceString = value;
            }
        }

        public int SequenceCount
        {
            get
            {
                return mintSequenceCount;
            }
            set
            {
                mintSequenceCount = value;
            }
        }

        /// <summary>
        /// The dirty flag is only a stored bool. It is true only after a caller sets it, and it
        /// stays true until a caller clears it.
        /// </summary>
        public bool SequenceCountIsDirty
        {
            get
            {
                return blnSequenceCountIsDirty;
            }
            set
            {
                blnSequenceCountIsDirty = value;
            }
        }

        public string Group
        {
            get
            {
                return mstrGroup;
            }
            set
            {
                mstrGroup = value;
            }
        }

        /// <summary>
        /// iAngles and iType are plain ints that default to 0 and accept negative values, since the
        /// setters do no checks.
        /// </summary>
        public int iAngles
        {
            get
            {
                return m_iAngles;
            }
            set
            {
                m_iAngles = value;
            }
        }

        public int iType
        {
            get
            {
                return m_iType;
            }
            set
            {
                m_iType = value;
            }
        }

        /// <summary>
        /// stMode accepts any string, including null. Setting it leaves MeasureMode and MeasureType
        /// unchanged, so code that reads both must not assume they agree.
        /// </summary>
        public string stMode
        {
            get
            {
                return m_stMode;
            }
            set
            {
                m_stMode = value;
            }
        }

        public double dIntervall
        {
            get
            {
                return m_dIntervall;
            }
            set
            {
                m_dIntervall = value;
            }
        }

        public int iTime
        {
            get
            {
                return m_iTime;
            }
            set
            {
                m_iTime = value;
            }
        }

        public int NoMeasures
        {
            get
            {
                return iNoMeasures;
            }
            set
            {
                iNoMeasures = value;
            }
        }

        /// <summary>
        /// MeasureMode is meant to hold an enMeasureMode value (0 or 1). The setter does not
        /// enforce this.
        /// </summary>
        public int MeasureMode
        {
            get
            {
                return mintMode;
            }
            set
            {
                mintMode = value;
            }
        }

        /// <summary>
        /// MeasureType is meant to hold an enMeasureType value from 0 to 3. The value is stored
        /// unchecked, like every other property here.
        /// </summary>
        public int MeasureType
        {
            get
            {
                return mintMeasType;
            }
            set
            {
                mintMeasType = value;
            }
        }
	}
}

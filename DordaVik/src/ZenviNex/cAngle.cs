/*
 * Holds the calibration, counter and display settings of one angle channel of a measuring head.
 * Each setting is a cached field with a plain property that touches only the cache, and many
 * settings also have a companion ...Flash property that reads or writes the same value in device
 * flash through ZEUtility.GlobalCommunication. A flash address is a per-channel base
 * (mintVarCodeOffset, derived from AngleBin) plus a fixed slot number, and the device is used only
 * while the parent Head is attached and active. The date helpers parse stored dd.MM.yyyy
 * calibration dates and add day intervals. The Status... methods turn those dates, the counter
 * difference and the head's last temperature into a severity 1 or 2 lorsaTecStatus, or null.
 * Errors in the helpers and status methods go to the shared exception handler and become an empty
 * string or a null status instead of being thrown.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZenviNex;
using DordaVik;

namespace ZenviNex
{
	public class cAngle
	{
		#region Manuell Code
		/// <summary>
		/// Passed as the class identifier in every ReportTheException call below, next to a
		/// per-site code, so log entries from this class can be told apart.
		/// </summary>
		private string ClassCode = "106";
		/// <summary>
		/// Set from ZEUtility.GlobalExceptionHandler by both constructors; every catch block
		/// dereferences it, so the constructors are the only place it is initialised.
		/// </summary>
		private lorsaTecExceptionHandler mobjExceptionHandler;

		/// <summary>
		/// Only the bin is given here, so MidRange, LowerRange and UpperRange stay at 0.0 until set
		/// through their properties. GetVarCodeOffset must run after mbteAngleBin is stored,
		/// because it reads that field to choose the flash base.
		/// </summary>
		public cAngle(byte AngleBin)
		{
			mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;
			mbteAngleBin = AngleBin;
			GetVarCodeOffset();
		}

		/// <summary>
		/// Same as the single-argument constructor, but it also stores the three range values.
		/// Nothing checks their order, so LowerRange may exceed UpperRange or MidRange may lie
		/// outside them.
		/// </summary>
		public cAngle(byte AngleBin, double LowerRange, double UpperRange, double MidRange)
		{
			mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;
			mdblLowerRange = LowerRange;
			mdblUpperRange = UpperRange;
			mdblMidRange = MidRange;
			mbteAngleBin = AngleBin;
			GetVarCodeOffset();
		}

		/// <summary>
		/// Maps the bin to the base added to every flash slot number: bin 1 gives 100, bin 2 gives
		/// 200, bin 4 gives 300. For example, bin 2 makes CounterFlash use address 200 + 21 = 221.
		/// Any other bin value leaves mintVarCodeOffset as it was, which is 0 on a fresh instance,
		/// so flash access would use the bare slot numbers. Slots used here are 1 to 12 and 21 to
		/// 40, so bases 100 apart keep the channels' addresses separate.
		/// </summary>
		private void GetVarCodeOffset()
		{
			if (mbteAngleBin == 1) 
			{ 
				mintVarCodeOffset = 100; 
			}
			else if (mbteAngleBin == 2) 
			{ 
				mintVarCodeOffset = 200; }
			else if (mbteAngleBin == 4) 
			{ 
				mintVarCodeOffset = 300; 
			}
		}

		/// <summary>
		/// Copies the calibration and device settings from sourceAngle by reading its plain
		/// properties, so neither object talks to the device. AngleCode, AdditionalId,
		/// DynamicLimits, MidRange, LowerRange, UpperRange, LowerLimit, UpperLimit, DispSize,
		/// DispView, DispValueMode and Head are not copied and keep this instance's values. A null
		/// sourceAngle throws on the first read, and the exception lands in the catch below.
		/// </summary>
		public void CopyValues(cAngle sourceAngle){
			try
			{
				mstrAngleName = sourceAngle.AngleName;
				mintCounter = sourceAngle.Counter;
				mblnFaulty = sourceAngle.Faulty;
				mdblRangeFactor = sourceAngle.RangeFactor;
				mintCalOffset = sourceAngle.CalOffset;
				mdblCalValue = sourceAngle.CalValue;
				mdblCalStandValue = sourceAngle.CalStandValue;
				mstrCalStandName = sourceAngle.CalStandName;
				mdblCal2StandValue = sourceAngle.Cal2StandValue;
				mstrCal2StandName = sourceAngle.Cal2StandName;
				mblnCal2Standard = sourceAngle.Cal2Standard;
				mdblCalTolerance = sourceAngle.CalTolerance;
				mstrCalDate = sourceAngle.CalDate;
				mintCalInterval = sourceAngle.CalInterval;
				mintCalCounter = sourceAngle.CalCounter;
				mdblCalTemp = sourceAngle.CalTemp;
				mintCalTempTolerance = sourceAngle.CalTempTolerance;
				mdblCalFactValue = sourceAngle.CalFactValue;
				mstrCalFactDate = sourceAngle.CalFactDate;
				mintCalFactInterval = sourceAngle.CalFactInterval;
				mlngCalFactCounter = sourceAngle.CalFactCounter;
				mdblCalFactTemp = sourceAngle.CalFactTemp;
				mdblCalFactVarA = sourceAngle.CalFactVarA;
				mdblCalFactVarB = sourceAngle.CalFactVarB;
				mintCountAtLastCal = sourceAngle.CountAtLastCal;
				mintLedSetCurrent = sourceAngle.LedSetCurrent;
				mintMeasureMode = sourceAngle.MeasureMode;
				// The bin is written to the field directly, not through the AngleBin setter, so
				// GetVarCodeOffset does not run and mintVarCodeOffset keeps the base this instance
				// had before the copy.
				mbteAngleBin = sourceAngle.AngleBin;
				mdblTempCompensation = sourceAngle.TempCompensation;
				mintMAXdGU = sourceAngle.MAXdGU;
				mdblXTEND_THRESHOLD = sourceAngle.XTEND_THRESHOLD;
				mstrName = sourceAngle.Name;
				mdblCalDeviation = sourceAngle.CalDeviation;
				mbteSetGainTaps = sourceAngle.SetGainTaps;
			}
			catch (Exception ex)
			{
				// The handler decides whether the exception is critical. Non-critical ones are
				// reported with this method's code pair and zeros; critical ones are reported with
				// the 101010 code set and a true final argument. Both paths use
				// WriteLogAndShowMessage here, so a failed copy is shown to the user as well as
				// logged. Fields already assigned before the failure keep their new values.
				if (!mobjExceptionHandler.IsCriticalException(ex))
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, false);
				}
				else
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
			}
		}

		/// <summary>
		/// Returns CalDate reformatted for display, or "" when it cannot be parsed. Because
		/// mstrCalDate starts as "", a channel whose date was never set or read from flash takes
		/// the error path and returns "".
		/// </summary>
		public string GetLastCalibration()
		{
			DateTime DateTemp;
			// A new CultureInfo instance has a writable DateTimeFormat, so the short date pattern
			// can be forced to dd.MM.yyyy. That keeps stored dates read day first whatever culture
			// the application runs under.
			DateTimeFormatInfo DateTimeFormatInfo = new CultureInfo("de-DE", true).DateTimeFormat;
			DateTimeFormatInfo.ShortDatePattern = "dd.MM.yyyy";
			try 
			{
				DateTemp = DateTime.Parse(this.mstrCalDate, DateTimeFormatInfo);
				// ToShortDateString formats with the current thread culture, and
				// string.ToString(IFormatProvider) returns that same string. The result therefore
				// follows the current culture's short date pattern, which is the form
				// StatusCalibration later parses back.
				return DateTemp.ToShortDateString().ToString(System.Windows.Forms.Application.CurrentCulture.DateTimeFormat);
			}
			catch (Exception ex) 
			{
				if (!mobjExceptionHandler.IsCriticalException(ex))
				{
					// Only WriteLog is used for non-critical errors, so an unparsable date is
					// logged silently and the caller sees "" instead of a message box.
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
				}
				else
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				// Callers get "" on any failure. StatusCalibration's DateTime.Parse then throws on
				// it and yields a null status.
				return "";
			}

		}
		/// <summary>
		/// Parses CalDate like GetLastCalibration and adds CalInterval days. For example, an
		/// interval of 30 gives the date 30 days after the last calibration. The result is
		/// formatted in the current culture, and "" is returned on any parse or range error.
		/// </summary>
		public string GetNextCalibration()
		{
			DateTime DateTemp;
			DateTime paramDateTemp;
			DateTimeFormatInfo DateTimeFormatInfo = new CultureInfo("de-DE", true).DateTimeFormat;
			DateTimeFormatInfo.ShortDatePattern = "dd.MM.yyyy";
			try 
			{
				DateTemp = DateTime.Parse(this.mstrCalDate, DateTimeFormatInfo);
				paramDateTemp  = DateTemp.AddDays(Convert.ToDouble(this.CalInterval));
				return paramDateTemp.ToShortDateString().ToString(System.Windows.Forms.Application.CurrentCulture.DateTimeFormat);
			}
			catch (Exception ex) 
			{
				if (!mobjExceptionHandler.IsCriticalException(ex))
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
				}
				else
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return "";
			}
		}

		/// <summary>
		/// Returns CalFactDate formatted in the current culture, "-" for the one identifier checked
		/// below, or "" when the date cannot be parsed.
		/// </summary>
		public string GetLastFactoryCalibration()
		{
			DateTime DateTemp;
			DateTimeFormatInfo DateTimeFormatInfo = new CultureInfo("de-DE", true).DateTimeFormat;
			DateTimeFormatInfo.ShortDatePattern = "dd.MM.yyyy";
			try 
			{
				// The comparison is an ordinal string equality, so a null or differently cased
				// AdditionalId does not match and falls through to parsing. A match returns "-"
				// before CalFactDate is touched, so no parse error is logged for such a channel.
				if (this.mAdditionalId == "27d43b99-2349-4306-8b6c-4d1df73aedc7")
				{
					return "-";
				}
				else
				{
					DateTemp = DateTime.Parse(this.mstrCalFactDate, DateTimeFormatInfo);
					return DateTemp.ToShortDateString().ToString(System.Windows.Forms.Application.CurrentCulture.DateTimeFormat);
				}
			}
			catch (Exception ex) 
			{
				if (!mobjExceptionHandler.IsCriticalException(ex))
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
				}
				else
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return "";
			}

		}
		/// <summary>
		/// Adds CalFactInterval days to the parsed CalFactDate. Unlike GetLastFactoryCalibration it
		/// has no AdditionalId check, so it parses CalFactDate for every channel and returns ""
		/// whenever that field is empty or unparsable.
		/// </summary>
		public string GetNextFactoryCalibration()
		{
			DateTime DateTemp;
			DateTime paramDateTemp;
			DateTimeFormatInfo DateTimeFormatInfo = new CultureInfo("de-DE", true).DateTimeFormat;
			DateTimeFormatInfo.ShortDatePattern = "dd.MM.yyyy";
			try 
			{
				DateTemp = DateTime.Parse(this.mstrCalFactDate, DateTimeFormatInfo);
				paramDateTemp  = DateTemp.AddDays(Convert.ToDouble(this.mintCalFactInterval));
				return paramDateTemp.ToShortDateString().ToString(System.Windows.Forms.Application.CurrentCulture.DateTimeFormat);
			}
			catch (Exception ex) 
			{
				if (!mobjExceptionHandler.IsCriticalException(ex))
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
				}
				else
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return "";
			}

		}

		/// <summary>
		/// Builds a factory calibration status from how many days the next factory date lies in the
		/// past. The alert threshold is tested first, so when both thresholds are exceeded severity
		/// 2 wins. A date not past the warning threshold, or any failure, returns null.
		/// </summary>
		internal lorsaTecStatus StatusFactoryCalibration()
		{
			lorsaTecStatus objStatus = null;
			// DateTime.Today carries no time of day, so the subtraction below gives whole days and
			// Days counts calendar days.
			DateTime CurrentDate = DateTime.Today;
			try 
			{
				// GetNextFactoryCalibration formats in the current culture, and this
				// DateTime.Parse uses the current culture too, so the round trip works as long as
				// the culture does not change in between. An empty string from a failed lookup
				// throws FormatException here and ends in the catch.
				DateTime NextCalibrationDate = DateTime.Parse(this.GetNextFactoryCalibration());
				TimeSpan Timespan = NextCalibrationDate.Subtract(CurrentDate);
				// Days is negative once the due date has passed. Example: due date 12 days ago
				// gives Days = -12; with DaysNoFactCalibAlert = 10 the test -12 < -10 holds and
				// severity 2 is returned. With a due date 5 days ago and DaysNoFactCalibWarning =
				// 3, only the second test holds and severity 1 is returned.
				if (Timespan.Days < -ZEUtility.GlobalAppSettings.StatusManager.DaysNoFactCalibAlert)
				{
					
					// The localized text is fetched by key with "" as the fallback, and AngleName
					// fills placeholder {0}. A template without {0} just ignores the name; a
					// malformed template throws FormatException and the method returns null.
					string Description = ZEUtility.GlobalCulture.GetText("status_000020", "");
					Description = string.Format(Description, AngleName);
					objStatus = new lorsaTecStatus();
					objStatus.Description = Description;
					objStatus.Severity = 2;
				}
				else if (Timespan.Days < -ZEUtility.GlobalAppSettings.StatusManager.DaysNoFactCalibWarning)
				{
					
					string Description = ZEUtility.GlobalCulture.GetText("status_000020", "");
					Description = string.Format(Description, AngleName);
					objStatus = new lorsaTecStatus();
					objStatus.Description = Description;
					objStatus.Severity = 1;
				}
				 
			}
			catch (Exception ex) 
			{
				if (!this.mobjExceptionHandler.IsCriticalException(ex))
				{
					this.mobjExceptionHandler.ReportTheException(ex, this.ClassCode, "100020", "100020", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
				}
				else
				{
					this.mobjExceptionHandler.ReportTheException(ex, this.ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				// Any failure, including an unparsable next date, yields no status rather than a
				// partial one.
				objStatus = null;
			}
			return objStatus;

		}

		/// <summary>
		/// Builds the user calibration status from GetNextCalibration. It uses one alert threshold
		/// plus a fixed boundary: overdue beyond DaysNoCalibAlert gives severity 2, due today or
		/// overdue by fewer days gives severity 1, and a future date or any error gives null.
		/// </summary>
		internal lorsaTecStatus StatusCalibration()
		{
			lorsaTecStatus objStatus = null;
			DateTime CurrentDate = DateTime.Now;
			try 
			{
				// Truncating Now to its date part makes CurrentDate midnight, matching the
				// midnight value DateTime.Parse gives for a date-only string, so Days counts whole
				// days.
				CurrentDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
				DateTime NextCalibrationDate = DateTime.Parse(this.GetNextCalibration());
				TimeSpan Timespan = NextCalibrationDate.Subtract(CurrentDate);
				// Example with DaysNoCalibAlert = 7: a due date 10 days ago gives Days = -10 < -7,
				// so severity 2. A due date 3 days ago gives -3, which is not below -7 but is <=
				// 0, so severity 1. A due date of today gives 0 and also severity 1; tomorrow
				// gives 1 and no status.
				if (Timespan.Days < -ZEUtility.GlobalAppSettings.StatusManager.DaysNoCalibAlert)
				{
					
					string Description = ZEUtility.GlobalCulture.GetText("status_000010", "");
					Description = string.Format(Description, AngleName);
					objStatus = new lorsaTecStatus();
					objStatus.Description = Description;
					objStatus.Severity = 2;
				}
				else if (Timespan.Days <= 0)
				{
					
					string Description = ZEUtility.GlobalCulture.GetText("status_000010", "");
					Description = string.Format(Description, AngleName);
					objStatus = new lorsaTecStatus();
					objStatus.Description = Description;
					objStatus.Severity = 1;
				}
			}
			catch (Exception ex) 
			{
				if (!this.mobjExceptionHandler.IsCriticalException(ex))
				{
					this.mobjExceptionHandler.ReportTheException(ex, this.ClassCode, "100020", "100020", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
				}
				else
				{
					this.mobjExceptionHandler.ReportTheException(ex, this.ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				objStatus = null;
			}
			return objStatus;
		}

		/// <summary>
		/// Warns once the number of measurements since the last calibration exceeds
		/// CountNoCalibWarning. Only severity 1 is produced here, and reaching the threshold
		/// exactly is not enough.
		/// </summary>
		internal lorsaTecStatus StatusCalCounter()
		{
			lorsaTecStatus objStatus = null;
			// Uses the cached fields, not the Flash properties, so it reflects whatever was last
			// read or set. Example: Counter 1500 and CountAtLastCal 1000 give 500; with
			// CountNoCalibWarning = 400 a warning is returned, and with 500 it is not, because the
			// test is strictly greater.
			int MeasuresSinceLastCalibration = this.mintCounter - this.mintCountAtLastCal;
			try 
			{
				if (MeasuresSinceLastCalibration > ZEUtility.GlobalAppSettings.StatusManager.CountNoCalibWarning)
				{

					string Description = ZEUtility.GlobalCulture.GetText("status_000040", "");
					// The template receives AngleName as {0} and the measurement count as {1}.
					Description = string.Format(Description, AngleName, MeasuresSinceLastCalibration.ToString());
					objStatus = new lorsaTecStatus();
					objStatus.Description = Description;
					objStatus.Severity = 1;
				}
			}
			catch (Exception ex) 
			{
				if (!this.mobjExceptionHandler.IsCriticalException(ex))
				{
					this.mobjExceptionHandler.ReportTheException(ex, this.ClassCode, "100020", "100020", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
				}
				else
				{
					this.mobjExceptionHandler.ReportTheException(ex, this.ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				objStatus = null;
			}
			return objStatus;

		}

		/// <summary>
		/// Compares the head's last temperature with the temperature stored at calibration and
		/// reports severity 2 above DeltaTempAlert, severity 1 above DeltaTempWarning, otherwise
		/// null. The alert test comes first, so a difference above both thresholds yields severity
		/// 2.
		/// </summary>
		internal lorsaTecStatus StatusCalTemp()
		{
			lorsaTecStatus objStatus = null;
			// These reads run before the try, so a null Head makes this method throw
			// NullReferenceException to its caller instead of returning null.
			double LastTemp = this.mobjHead.LastTemperatureValue;
			double DeltaTemp = 0;
			try 
			{
				// A last temperature of exactly 1000 skips the comparison and returns null.
				if (LastTemp != 1000)
				{
                    int HeadVersion = mobjHead.VersionID;
                    // The difference is divided by 10 before comparison. Example: LastTemp 265 and
                    // CalTemp 235 give |30| / 10 = 3.0. With DeltaTempWarning = 2 and
                    // DeltaTempAlert = 5, severity 1 is returned.
                    DeltaTemp = Math.Abs(LastTemp - mdblCalTemp) / 10;

					if (DeltaTemp > ZEUtility.GlobalAppSettings.StatusManager.DeltaTempAlert)
					{
						
						string Description = ZEUtility.GlobalCulture.GetText("status_000050", "");
						// The text uses double.ToString in the current culture with " °C"
						// appended, so the decimal separator shown follows that culture.
						Description = string.Format(Description, AngleName, DeltaTemp.ToString() + " °C");
						objStatus = new lorsaTecStatus();
						objStatus.Description = Description;
						objStatus.Severity = 2;
					}
					else if (DeltaTemp > ZEUtility.GlobalAppSettings.StatusManager.DeltaTempWarning)
					{
						
						string Description = ZEUtility.GlobalCulture.GetText("status_000050", "");
						Description = string.Format(Description, AngleName, DeltaTemp.ToString() + " °C");
						objStatus = new lorsaTecStatus();
						objStatus.Description = Description;
						objStatus.Severity = 1;
					}
				}
			}
			catch (Exception ex) 
			{
				if (!this.mobjExceptionHandler.IsCriticalException(ex))
				{
					this.mobjExceptionHandler.ReportTheException(ex, this.ClassCode, "100020", "100020", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
				}
				else
				{
					this.mobjExceptionHandler.ReportTheException(ex, this.ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				objStatus = null;
			}
			return objStatus;

		}
		#endregion

		#region Properties
		/// <summary>
		/// Used as {0} in every status description and copied by CopyValues.
		/// </summary>
		private string mstrAngleName = "";

		public string AngleName
		{
			get
			{
				return mstrAngleName;
			}
			set
			{
				mstrAngleName = value;				
			}
		}

		/// <summary>
		/// Plain value only; there is no flash counterpart, and CopyValues does not copy it.
		/// </summary>
		private int mintAngleCode;

		public int AngleCode
		{
			get
			{
				return mintAngleCode;
			}
			set
			{
				mintAngleCode = value;
			}
		}

		/// <summary>
		/// Base for all flash addresses of this channel, recomputed only by GetVarCodeOffset from
		/// the constructors and the AngleBin setter.
		/// </summary>
		private int mintVarCodeOffset;

		private byte mbteAngleBin;
		/// <summary>
		/// Setting the bin through this property also recomputes the flash base. Assigning
		/// mbteAngleBin directly, as CopyValues does, does not.
		/// </summary>
		public byte AngleBin
		{
			get
			{
				return mbteAngleBin;
			}
			set
			{
				mbteAngleBin = value;
				GetVarCodeOffset();
			}
		}

		private int mintCounter;

		public int Counter
		{
			get
			{
				return mintCounter;
			}
			set
			{
				mintCounter = value;
			}
		}

        /// <summary>
        /// Only read by GetLastFactoryCalibration, where one specific value replaces the factory
        /// date with "-". It is not copied by CopyValues.
        /// </summary>
        private string mAdditionalId;
        public string AdditionalId
        {
            get
            {
                return mAdditionalId;
            }
            set
            {
                mAdditionalId = value;
            }
        }

		/// <summary>
		/// Reading queries flash slot 21 and refreshes the cached counter only when the head is
		/// attached and active and the read is marked valid. Otherwise the cached mintCounter is
		/// returned unchanged, so the plain Counter property and this one share the same field. A
		/// null Head throws here, since nothing guards mobjHead.
		/// </summary>
		public int CounterFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					// The array returned by GetFlash replaces the pre-filled one, so the value
					// comes only from the device. Element 2 is treated as a status flag and
					// element 3 as the value text.
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 21);		//Flash: VarCode angles 100 number 21
					// When element 2 is anything other than "1", the old cached value is kept and
					// returned, so a failed read does not zero the counter.
					if (strValues[2] == "1")
					{
						// Convert.ToInt32 uses the current culture and throws FormatException or
						// OverflowException on bad text. Nothing catches it in this getter, so the
						// exception reaches the caller.
						mintCounter = Convert.ToInt32(strValues[3]);
					}
				}
				return mintCounter;
			}
			// The cache is updated first and always. The device write happens only for an attached
			// and active head, so on a detached head the new value lives only in memory until
			// written again.
			set
			{
				mintCounter = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 21, mintCounter.ToString());		//Flash: VarCode angles 100 number 21
				}
			}
		}

		private bool mblnFaulty;
		public bool Faulty
		{
			get
			{
				return mblnFaulty;
			}
			set
			{
				mblnFaulty = value;
			}
		}

		/// <summary>
		/// Slot 1 is read as a flag: text "0" means false and any other text, including "1", means
		/// true.
		/// </summary>
		public bool FaultyFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 1);		//Flash: VarCode angles 100 number 1
					if (strValues[2] == "1")
					{
						if (strValues[3] == "0")
						{
							mblnFaulty = false;
						}
						else
						{
							mblnFaulty = true;
						}
					}
				}
				return mblnFaulty;
			}
			set
			{
				mblnFaulty = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					// False is written as "0" and true as "1", matching what the getter treats as
					// false and true.
					string newFaulty = "0";
					if (mblnFaulty == false)
					{
						newFaulty = "0";
					}
					else
					{
						newFaulty = "1";
					}
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 1, newFaulty);		//Flash: VarCode angles 100 number 1
				}
			}
		}

		/// <summary>
		/// Defaults to true and has no flash counterpart. CopyValues does not touch it, so a copied
		/// angle keeps its own setting.
		/// </summary>
		private bool mblnDynamicLimits = true;		//by default DynamicLimits zustandsunabhängig auf True
		public bool DynamicLimits
		{
			get
			{				
				return mblnDynamicLimits;
			}
			set
			{
				mblnDynamicLimits = value;
			}
		}


		private double mdblRangeFactor;

		public double RangeFactor
		{
			get
			{
				return mdblRangeFactor;
			}
			set
			{
				mdblRangeFactor = value;
			}
		}

		public double RangeFactorFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 22);		//Flash: VarCode angles 100 number 22
					if (strValues[2] == "1")
					{
						mdblRangeFactor = Convert.ToDouble(strValues[3]);
					}
				}
				return mdblRangeFactor;
			}
			set
			{
				mdblRangeFactor = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 22, mdblRangeFactor.ToString());		//Flash: VarCode angles 100 number 22
				}
			}
		}

		private int mintCalOffset;

		public int CalOffset
		{
			get
			{
				return mintCalOffset;
			}
			set
			{
				mintCalOffset = value;
			}
		}

		/// <summary>
		/// Slot 23 holds the offset as plain integer text; a read that does not parse as int throws
		/// to the caller.
		/// </summary>
		public int CalOffsetFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 23);		//Flash: VarCode angles 100 number 23
					if (strValues[2] == "1")
					{
						mintCalOffset = Convert.ToInt32(strValues[3]);
					}
				}
				return mintCalOffset;
			}
			set
			{
				mintCalOffset = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 23, mintCalOffset.ToString());		//Flash: VarCode angles 100 number 23
				}
			}
		}

		private double mdblCalValue;

		public double CalValue
		{
			get
			{
				return mdblCalValue;
			}
			set
			{
				mdblCalValue = value;
			}
		}

		/// <summary>
		/// Slot 24 holds the value times ten as an integer. Reading divides by 10, so stored text
		/// "123" becomes 12.3.
		/// </summary>
		public double CalValueFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 24);		//Flash: VarCode angles 100 number 24
					if (strValues[2] == "1")
					{
						mdblCalValue = Convert.ToDouble(strValues[3]) / 10;
					}
				}
				return mdblCalValue;
			}
			set
			{
				mdblCalValue = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					// Convert.ToInt32 rounds to the nearest integer, with halves going to the even
					// neighbour. Example: 12.34 * 10 = 123.4 gives 123, which reads back as 12.3,
					// so precision beyond one decimal is lost.
					int intFlash = Convert.ToInt32(mdblCalValue * 10);
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 24, intFlash.ToString());		//Flash: VarCode angles 100 number 24
				}
			}
		}

		private double mdblCalTemp;

		public double CalTemp
		{
			get
			{
				return mdblCalTemp;
			}
			set
			{
				mdblCalTemp = value;
			}
		}
		/// <summary>
		/// Slot 7 stores the calibration temperature unscaled. StatusCalTemp subtracts it from the
		/// head's last temperature and divides the difference by 10, so both values must use the
		/// same units.
		/// </summary>
		public double CalTempFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 7);		//Flash: VarCode angles 100 number 7
					if (strValues[2] == "1")
					{
						mdblCalTemp = Convert.ToDouble(strValues[3]);
					}
				}
				return mdblCalTemp;
			}
			set
			{
				mdblCalTemp = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 7, mdblCalTemp.ToString());		//Flash: VarCode angles 100 number 7
				}
			}

		}

		private int mintCalInterval;

		public int CalInterval
		{
			get
			{
				return mintCalInterval;
			}
			set
			{
				mintCalInterval = value;
			}
		}

		/// <summary>
		/// Slot 6 holds the interval in days that GetNextCalibration adds to CalDate; reading it
		/// refreshes the cached value that the date helper uses.
		/// </summary>
		public int CalIntervalFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 6);		//Flash: VarCode angles 100 number 6
					if (strValues[2] == "1")
					{
						mintCalInterval = Convert.ToInt32(strValues[3]);
					}
				}
				return mintCalInterval;
			}
			set
			{
				mintCalInterval = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 6, mintCalInterval.ToString());		//Flash: VarCode angles 100 number 6
				}
			}
		}

		private int mintCalCounter;

		public int CalCounter
		{
			get
			{
				return mintCalCounter;
			}
			set
			{
				mintCalCounter = value;
			}
		}

		/// <summary>
		/// Slot 27 holds this counter as integer text, read and written like CounterFlash.
		/// </summary>
		public int CalCounterFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 27);		//Flash: VarCode angles 100 number 27
					if (strValues[2] == "1")
					{
						mintCalCounter = Convert.ToInt32(strValues[3]);
					}
				}
				return mintCalCounter;
			}
			set
			{
				mintCalCounter = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 27, mintCalCounter.ToString());		//Flash: VarCode angles 100 number 27
				}
			}
		}

		private int mintCalTempTolerance;
		public int CalTempTolerance
		{
			get
			{
				return mintCalTempTolerance;
			}
			set
			{
				mintCalTempTolerance = value;
			}
		}

		/// <summary>
		/// Besides attached and active, this property requires the head's USBDevice.VersionID to
		/// equal 0x1110. On any other version both get and set touch only the cache. A null
		/// USBDevice on an attached active head would throw here.
		/// </summary>
		public int CalTempToleranceFlash
		{
			get
			{
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 8);		//Flash: VarCode angles 100 number 8
					if (strValues[2] == "1")
					{
						mintCalTempTolerance = Convert.ToInt32(strValues[3]);
					}
				}
				return mintCalTempTolerance;
			}
			set
			{
				mintCalTempTolerance = value;
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 8, mintCalTempTolerance.ToString());		//Flash: VarCode angles 100 number 8
				}
			}
		}


		private int mintCalFactInterval;

		public int CalFactInterval
		{
			get
			{
				return mintCalFactInterval;
			}
			set
			{
				mintCalFactInterval = value;
			}
		}

		/// <summary>
		/// Slot 11 holds the number of days GetNextFactoryCalibration adds to CalFactDate.
		/// </summary>
		public int CalFactIntervalFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 11);		//Flash: VarCode angles 100 number 11
					if (strValues[2] == "1")
					{
						mintCalFactInterval = Convert.ToInt32(strValues[3]);
					}
				}
				return mintCalFactInterval;
			}
			set
			{
				mintCalFactInterval = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 11, mintCalFactInterval.ToString());		//Flash: VarCode angles 100 number 11
				}
			}
		}

		private double mdblCalFactValue;

		public double CalFactValue
		{
			get
			{
				return mdblCalFactValue;
			}
			set
			{
				mdblCalFactValue = value;
			}
		}
		/// <summary>
		/// Reading divides the stored number by 10, like CalValueFlash, but the setter writes the
		/// product as a double instead of rounding it to an int.
		/// </summary>
		public double CalFactValueFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 9);		//Flash: VarCode angles 100 number 9
					if (strValues[2] == "1")
					{
						mdblCalFactValue = Convert.ToDouble(strValues[3]) / 10;
					}
				}
				return mdblCalFactValue;
			}
			set
			{
				mdblCalFactValue = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					// Example: 12.34 is written as 123.4 formatted in the current culture, and
					// reading it back under the same culture gives 12.34.
					double fltFlash = mdblCalFactValue * 10;
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 9, fltFlash.ToString());		//Flash: VarCode angles 100 number 9
				}
			}
		}

		private double mdblCalFactTemp;

		public double CalFactTemp
		{
			get
			{
				return mdblCalFactTemp;
			}
			set
			{
				mdblCalFactTemp = value;
			}
		}

		/// <summary>
		/// Slot 12 stores the temperature of the factory calibration unscaled, as current-culture
		/// double text.
		/// </summary>
		public double CalFactTempFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 12);		//Flash: VarCode angles 100 number 12
					if (strValues[2] == "1")
					{
						mdblCalFactTemp = Convert.ToDouble(strValues[3]);
					}
				}
				return mdblCalFactTemp;
			}
			set
			{
				mdblCalFactTemp = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 12, mdblCalFactTemp.ToString());		//Flash: VarCode angles 100 number 12
				}
			}
		}

		private double mdblCalFactVarA;

		public double CalFactVarA
		{
			get
			{
				return mdblCalFactVarA;
			}
			set
			{
				mdblCalFactVarA = value;
			}
		}

		/// <summary>
		/// Slot 29, unscaled double text in the current culture, read and written only for an
		/// attached and active head.
		/// </summary>
		public double CalFactVarAFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 29);		//Flash: VarCode angles 100 number 29
					if (strValues[2] == "1")
					{
						mdblCalFactVarA = Convert.ToDouble(strValues[3]);
					}
				}
				return mdblCalFactVarA;
			}
			set
			{
				mdblCalFactVarA = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 29, mdblCalFactVarA.ToString());		//Flash: VarCode angles 100 number 29
				}
			}
		}

		private double mdblCalFactVarB;

		public double CalFactVarB
		{
			get
			{
				return mdblCalFactVarB;
			}
			set
			{
				mdblCalFactVarB = value;
			}
		}

		/// <summary>
		/// Slot 30, handled exactly like CalFactVarAFlash apart from the slot number.
		/// </summary>
		public double CalFactVarBFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 30);		//Flash: VarCode angles 100 number 30
					if (strValues[2] == "1")
					{
						mdblCalFactVarB = Convert.ToDouble(strValues[3]);
					}
				}
				return mdblCalFactVarB;
			}
			set
			{
				mdblCalFactVarB = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 30, mdblCalFactVarB.ToString());		//Flash: VarCode angles 100 number 30
				}
			}
		}

		private int mintLedSetCurrent;

		public int LedSetCurrent
		{
			get
			{
				return mintLedSetCurrent;
			}
			set
			{
				mintLedSetCurrent = value;
			}
		}
		/// <summary>
		/// Slot 33 holds this value as integer text; a non-numeric read throws FormatException to
		/// the caller.
		/// </summary>
		public int LedSetCurrentFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 33);		//Flash: VarCode angles 100 number 33
					if (strValues[2] == "1")
					{
						mintLedSetCurrent = Convert.ToInt32(strValues[3]);
					}
				}
				return mintLedSetCurrent;
			}
			set
			{
				mintLedSetCurrent = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 33, mintLedSetCurrent.ToString());		//Flash: VarCode angles 100 number 33
				}
			}
		}


		private int mintMeasureMode;

		public int MeasureMode
		{
			get
			{
				return mintMeasureMode;
			}
			set
			{
				mintMeasureMode = value;
			}
		}

		/// <summary>
		/// Slot 34 holds the mode as integer text; any integer is accepted without range checks in
		/// either direction.
		/// </summary>
		public int MeasureModeFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 34);		//Flash: VarCode angles 100 number 34
					if (strValues[2] == "1")
					{
						mintMeasureMode = Convert.ToInt32(strValues[3]);
					}
				}
				return mintMeasureMode;
			}
			set
			{
				mintMeasureMode = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 34, mintMeasureMode.ToString());		//Flash: VarCode angles 100 number 34
				}
			}
		}

		private string mstrCalDate = "";

		public string CalDate
		{
			get
			{
				return mstrCalDate;
			}
			set
			{
				mstrCalDate = value;
			}
		}

		/// <summary>
		/// Slot 5 stores the date as raw text with no parsing here. GetLastCalibration and
		/// GetNextCalibration later parse it with the dd.MM.yyyy pattern, so text written here
		/// should follow that form or those helpers return "".
		/// </summary>
		public string CalDateFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 5);		//Flash: VarCode angles 100 number 5
					if (strValues[2] == "1")
					{
						mstrCalDate = strValues[3];
					}
				}
				return mstrCalDate;
			}
			set
			{
				mstrCalDate = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 5, mstrCalDate);		//Flash: VarCode angles 100 number 5
				}
			}

		}

		private string mstrCalFactDate = "";

		public string CalFactDate
		{
			get
			{
				return mstrCalFactDate;
			}
			set
			{
				mstrCalFactDate = value;
			}
		}

		/// <summary>
		/// Slot 10 stores the factory date as raw text that the factory date helpers parse with the
		/// dd.MM.yyyy pattern.
		/// </summary>
		public string CalFactDateFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 10);		//Flash: VarCode angles 100 number 10
					if (strValues[2] == "1")
					{
						mstrCalFactDate = strValues[3];
					}
				}
				return mstrCalFactDate;
			}
			set
			{
				mstrCalFactDate = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 10, mstrCalFactDate);		//Flash: VarCode angles 100 number 10
				}
			}

		}

		private long mlngCalFactCounter;

		public long CalFactCounter
		{
			get
			{
				return mlngCalFactCounter;
			}
			set
			{
				mlngCalFactCounter = value;
			}
		}

		/// <summary>
		/// Slot 28 is parsed with Convert.ToInt64, so this counter accepts the full long range,
		/// unlike the int-based counters.
		/// </summary>
		public long CalFactCounterFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 28);		//Flash: VarCode angles 100 number 28
					if (strValues[2] == "1")
					{
						mlngCalFactCounter = Convert.ToInt64(strValues[3]);
					}
				}
				return mlngCalFactCounter;
			}
			set
			{
				mlngCalFactCounter = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 28, mlngCalFactCounter.ToString());		//Flash: VarCode angles 100 number 28
				}
			}
		}

		private bool mblnCal2Standard;

		public bool Cal2Standard
		{
			get
			{
				return mblnCal2Standard;
			}
			set
			{
				mblnCal2Standard = value;
			}
		}

		/// <summary>
		/// Slot 31 follows the same flag encoding as FaultyFlash: "0" reads as false and any other
		/// text as true.
		/// </summary>
		public bool Cal2StandardFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 31);		//Flash: VarCode angles 100 number 31
					if (strValues[2] == "1")
					{
						if (strValues[3] == "0")
						{
							mblnCal2Standard = false;
						}
						else
						{
							mblnCal2Standard = true;
						}
					}
				}
				return mblnCal2Standard;
			}
			set
			{
				mblnCal2Standard = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string newCal2Standard = "0";
					if (mblnCal2Standard == false)
					{
						newCal2Standard = "0";
					}
					else
					{
						newCal2Standard = "1";
					}
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 31, newCal2Standard);		//Flash: VarCode angles 100 number 31
				}

			}
		}

		private string mstrCal2StandName = "";

		public string Cal2StandName
		{
			get
			{
				return mstrCal2StandName;
			}
			set
			{
				mstrCal2StandName = value;
			}
		}

		/// <summary>
		/// Slot 3 stores the name as raw text, written and read back without conversion.
		/// </summary>
		public string Cal2StandNameFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 3);		//Flash: VarCode angles 100 number 3
					if (strValues[2] == "1")
					{
						mstrCal2StandName = strValues[3];
					}
				}
				return mstrCal2StandName;
			}
			set
			{
				mstrCal2StandName = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 3, mstrCal2StandName);		//Flash: VarCode angles 100 number 3
				}
			}
		}

		private string mstrCalStandName = "";

		public string CalStandName
		{
			get
			{
				return mstrCalStandName;
			}
			set
			{
				mstrCalStandName = value;
			}
		}

		/// <summary>
		/// Slot 2 stores the name as raw text, written and read back without conversion.
		/// </summary>
		public string CalStandNameFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 2);		//Flash: VarCode angles 100 number 2
					if (strValues[2] == "1")
					{
						mstrCalStandName = strValues[3];
					}
				}
				return mstrCalStandName;
			}
			set
			{
				mstrCalStandName = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 2, mstrCalStandName);		//Flash: VarCode angles 100 number 2
				}
			}
		}

		private double mdblCalStandValue;

		public double CalStandValue
		{
			get
			{
				return mdblCalStandValue;
			}
			set
			{
				mdblCalStandValue = value;
			}
		}

		/// <summary>
		/// Slot 25 uses the same times-ten integer form as CalValueFlash. For example, 5.27 is
		/// rounded to 53 and reads back as 5.3.
		/// </summary>
		public double CalStandValueFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 25);		//Flash: VarCode angles 100 number 25
					if (strValues[2] == "1")
					{
						mdblCalStandValue = Convert.ToDouble(strValues[3]) / 10;
					}
				}
				return mdblCalStandValue;
			}
			set
			{
				mdblCalStandValue = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					int intFlash = Convert.ToInt32(mdblCalStandValue * 10);
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 25, intFlash.ToString());		//Flash: VarCode angles 100 number 25
				}
			}
		}

		private double mdblCal2StandValue;

		public double Cal2StandValue
		{
			get
			{
				return mdblCal2StandValue;
			}
			set
			{
				mdblCal2StandValue = value;
			}
		}

		/// <summary>
		/// Slot 26 uses the same times-ten integer form as CalStandValueFlash.
		/// </summary>
		public double Cal2StandValueFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 26);		//Flash: VarCode angles 100 number 26
					if (strValues[2] == "1")
					{
						mdblCal2StandValue = Convert.ToDouble(strValues[3]) / 10;
					}
				}
				return mdblCal2StandValue;
			}
			set
			{
				mdblCal2StandValue = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					int intFlash = Convert.ToInt32(mdblCal2StandValue * 10);
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 26, intFlash.ToString());		//Flash: VarCode angles 100 number 26
				}
			}
		}

		private double mdblCalTolerance;

		public double CalTolerance
		{
			get
			{
				return mdblCalTolerance;
			}
			set
			{
				mdblCalTolerance = value;
			}
		}

		/// <summary>
		/// Unlike the standard values, slot 4 stores the tolerance unscaled as current-culture
		/// double text.
		/// </summary>
		public double CalToleranceFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 4);		//Flash: VarCode angles 100 number 4
					if (strValues[2] == "1")
					{
						mdblCalTolerance = Convert.ToDouble(strValues[3]);
					}
				}
				return mdblCalTolerance;
			}
			set
			{
				mdblCalTolerance = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 4, mdblCalTolerance.ToString());		//Flash: VarCode angles 100 number 4
				}
			}
		}

		private int mintCountAtLastCal;

		public int CountAtLastCal
		{
			get
			{
				return mintCountAtLastCal;
			}
			set
			{
				mintCountAtLastCal = value;
			}
		}

		/// <summary>
		/// Slot 32 holds the counter value recorded at the last calibration. StatusCalCounter
		/// subtracts the cached field from Counter, so a read here changes the next status result.
		/// </summary>
		public int CountAtLastCalFlash
		{
			get
			{
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 32);		//Flash: VarCode angles 100 number 32
					if (strValues[2] == "1")
					{
						mintCountAtLastCal = Convert.ToInt32(strValues[3]);
					}
				}
				return mintCountAtLastCal;
			}
			set
			{
				mintCountAtLastCal = value;
				if ((this.mobjHead.Attached == true) && (this.mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 32, mintCountAtLastCal.ToString());		//Flash: VarCode angles 100 number 32
				}
			}
		}


		private double mdblCalDeviation;

		public double CalDeviation
		{
			get
			{
				return mdblCalDeviation;
			}
			set
			{
				mdblCalDeviation = value;
			}
		}

		/// <summary>
		/// Version-gated like CalTempToleranceFlash. Outside VersionID 0x1110 only the cached value
		/// is read or changed.
		/// </summary>
		public double CalDeviationFlash
		{
			get
			{
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 39);	//Flash: VarCode angles 100 number 39
					if (strValues[2] == "1")
					{
						mdblCalDeviation = Convert.ToDouble(strValues[3]);
					}
				}
				return mdblCalDeviation;
			}
			set
			{
				mdblCalDeviation = value;
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 39, mdblCalDeviation.ToString());		//Flash: VarCode angles 100 number 39
				}
			}
		}

		private int mintMAXdGU;

		public int MAXdGU
		{
			get
			{
				return mintMAXdGU;
			}
			set
			{
				mintMAXdGU = value;
			}
		}

		/// <summary>
		/// Version-gated slot 36, stored as integer text.
		/// </summary>
		public int MAXdGUFlash
		{
			get
			{
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 36);	//Flash: VarCode angles 100 number 36
					if (strValues[2] == "1")
					{
						mintMAXdGU = Convert.ToInt32(strValues[3]);
					}
				}
				return mintMAXdGU;
			}
			set
			{
				mintMAXdGU = value;
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 36, mintMAXdGU.ToString());		//Flash: VarCode angles 100 number 36
				}
			}
		}

		private double mdblTempCompensation;

		public double TempCompensation
		{
			get
			{
				return mdblTempCompensation;
			}
			set
			{
				mdblTempCompensation = value;
			}
		}

		/// <summary>
		/// Version-gated slot 35, stored unscaled as current-culture double text.
		/// </summary>
		public double TempCompensationFlash
		{
			get
			{
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 35);	//Flash: VarCode angles 100 number 35
					if (strValues[2] == "1")
					{
						mdblTempCompensation = Convert.ToDouble(strValues[3]);
					}
				}
				return mdblTempCompensation;
			}
			set
			{
				mdblTempCompensation = value;
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 35, mdblTempCompensation.ToString());		//Flash: VarCode angles 100 number 35
				}
			}
		}

		private double mdblXTEND_THRESHOLD;

		public double XTEND_THRESHOLD
		{
			get
			{
				return mdblXTEND_THRESHOLD;
			}
			set
			{
				mdblXTEND_THRESHOLD = value;
			}
		}

		/// <summary>
		/// Version-gated slot 37, stored unscaled as current-culture double text.
		/// </summary>
		public double XTEND_THRESHOLDFlash
		{
			get
			{
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 37);	//Flash: VarCode angles 100 number 37
					if (strValues[2] == "1")
					{
						mdblXTEND_THRESHOLD = Convert.ToDouble(strValues[3]);
					}
				}
				return mdblXTEND_THRESHOLD;
			}
			set
			{
				mdblXTEND_THRESHOLD = value;
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 37, mdblXTEND_THRESHOLD.ToString());		//Flash: VarCode angles 100 number 37
				}
			}
		}

		private string mstrName = "";

        /// <summary>
        /// Separate from AngleName: this value is copied by CopyValues and stored in flash slot 38,
        /// while AngleName has no flash counterpart.
        /// </summary>
        public string Name
		{
			get
			{
				return mstrName;
			}
			set
			{
				mstrName = value;
			}
		}

		/// <summary>
		/// Version-gated slot 38, stored as raw text.
		/// </summary>
		public string NameFlash
		{
			get
			{
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 38);	//Flash: VarCode angles 100 number 38
					if (strValues[2] == "1")
					{
						mstrName = strValues[3];
					}
				}
				return mstrName;
			}
			set
			{
				mstrName = value;
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true) && (mobjHead.USBDevice.VersionID == 0x1110))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 38, mstrName);		//Flash: VarCode angles 100 number 38
				}
			}
		}

		private byte mbteSetGainTaps;

		public byte SetGainTaps
		{
			get
			{
				return mbteSetGainTaps;
			}
			set
			{
				mbteSetGainTaps = value;
			}
		}

		/// <summary>
		/// Not version-gated, unlike the slots 35 to 39 properties. Convert.ToByte throws
		/// OverflowException for stored values above 255 or below 0, and nothing catches it here.
		/// </summary>
		public byte SetGainTapsFlash
		{
			get
			{
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true))
				{
					string[] strValues = new string[4];
					strValues[0] = "0";
					strValues[1] = "0";
					strValues[2] = "0";
					strValues[3] = "0";
					strValues = ZEUtility.GlobalCommunication.GetFlash(this.mintVarCodeOffset + 40);	//Flash: VarCode angles 100 number 40
					if (strValues[2] == "1")
					{
						mbteSetGainTaps = Convert.ToByte(strValues[3]);
					}
				}
				return mbteSetGainTaps;
			}
			set
			{
				mbteSetGainTaps = value;
				if ((mobjHead.Attached == true) && (mobjHead.IsActiveHead == true))
				{
					ZEUtility.GlobalCommunication.SetFlash(this.mintVarCodeOffset + 40, mbteSetGainTaps.ToString());		//Flash: VarCode angles 100 number 40
				}
			}
		}




		/// <summary>
		/// Set only by the four-argument constructor or these setters, with no flash counterpart;
		/// CopyValues leaves the three range values alone.
		/// </summary>
		private double mdblMidRange;
		public double MidRange
		{
			get
			{
				return mdblMidRange;
			}
			set
			{
				mdblMidRange = value;
			}
		}

		private double mdblLowerRange;
		public double LowerRange
		{
			get
			{
				return mdblLowerRange;
			}
			set
			{
				mdblLowerRange = value;
			}
		}

		private double mdblUpperRange;
		public double UpperRange
		{
			get
			{
				return mdblUpperRange;
			}
			set
			{
				mdblUpperRange = value;
			}
		}

		/// <summary>
		/// Defaults to 0 while UpperLimit defaults to 100, giving a 0 to 100 window until either is
		/// set.
		/// </summary>
		private int mintLowerLimit;
		/// <summary>
		/// Lower Specification Limit (Analysis Limit)
		/// </summary>
		public int LowerLimit
		{
			get
			{
				return this.mintLowerLimit;
			}
			set
			{
				this.mintLowerLimit = value;
			}
		}

		private int mintUpperLimit = 100;
		/// <summary>
		/// Upper Specification Limit (Analysis Limit)
		/// </summary>
		public int UpperLimit
		{
			get
			{
				return this.mintUpperLimit;
			}
			set
			{
				this.mintUpperLimit = value;
			}
		}

		/// <summary>
		/// Starts at 200 and is not copied by CopyValues.
		/// </summary>
		private int mintDispSize = 200;

		/// <summary>
		/// The size of the indicators of Application Form
		/// </summary>
		public int DispSize
		{
			get
			{
				return this.mintDispSize;
			}
			set
			{
				this.mintDispSize = value;
			}
		}

		private byte mbteDispView = 2;

		/// <summary>
		/// Defines if the value should be displayed on the top(view = 0), in the middle (view = 1) or at the bottom (view = 2) of the indicator.
		/// </summary>
		public byte DispView
		{
			get
			{
				return this.mbteDispView;
			}
			set
			{
				this.mbteDispView = value;
			}
		}

		private byte mbteDispValueMode;
		/// <summary>
		/// Defines, if the value of the indicator is displayed a business value or as a mathematical value in brackets. (Angle.Counter is a key value in bracket value mode)
		/// </summary>
		public byte DispValueMode
		{
			get
			{
				return this.mbteDispValueMode;
			}
			set
			{
				this.mbteDispValueMode = value;
			}
		}

		/// <summary>
		/// Must be set before any ...Flash property or StatusCalTemp is used, since they
		/// dereference it without a null check. The constructors do not set it.
		/// </summary>
		private lorsaTecHead mobjHead;
		/// <summary>
		/// Parent Instance of class 'ZEHead'
		/// </summary>
		public lorsaTecHead Head
		{
			get
			{
				return this.mobjHead;
			}
			set
			{
				this.mobjHead = value;
			}
		}
        #endregion
	}
}

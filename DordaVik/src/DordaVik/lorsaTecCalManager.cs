using System;
using System.Threading;

namespace DordaVik {
	#region Documentation
	/// --------------------------------------------------------------------------
	/// <summary>
	/// lorsaTecCalManager takes care of the reading/updating of the Sensor Calibration
	/// Data.This File is to be used for the CalManager
	/// </summary>
	/// --------------------------------------------------------------------------
	#endregion
	public class lorsaTecCalManager {

		#region #1 Delcarations

			#region #1.1 Class Scope Declarations
			private const string ClassCode = "015";
		private const int LED_SET_TOLERANCE = 3;
		private const int LED_SET_1 = 100;
		private const int LED_SET_2 = 300;
		private const int LED_SET_MIN = 0;
		private const int LED_SET_MAX = 511;

			private const int MEASURE_MODE_TOLERANCE = 1;
			private const int SENS_GAIN_TOLERANCE = 3;
			private const int GAIN_TAPS_1 = 50;
			private const int GAIN_TAPS_2 = 100;
			private const int GAIN_TAPS_MIN = 0;
			private const int GAIN_TAPS_MAX = 255;
			private lorsaTecCommunication m_cUSBComm;//object of lorsaTecCommunication class
			private lorsaTecCulture m_cCulture;//object of lorsaTecCulture class
			private ZenviNex.lorsaTecHead m_cHead;//object of lorsaTecHead class
			private lorsaTecExceptionHandler mobjExceptionHandler;
			#endregion

		#endregion

		#region #2 - Procedures for initialization and streaming etc.
		/// --------------------------------------------------------------------------
		/// <summary>
		/// Initial routine to get a reference to commonly used items from the common logic object
		/// </summary>
		/// <remarks></remarks>
		/// --------------------------------------------------------------------------
		public lorsaTecCalManager() {
			m_cUSBComm = ZEUtility.GlobalCommunication;
			m_cHead = ZEUtility.GlobalHeads.ActiveHead;
			m_cCulture = ZEUtility.GlobalCulture;
			mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;
		}
		#endregion

		#region #3 - Calibration Procedures for 1110
		/// --------------------------------------------------------------------------
		/// <summary>
		///  Calibrate angle head.
		/// </summary>
		///
		/// <param name="angle">angle 1,2,3</param>
		/// <param name="cal_data">current calibration data</param>
		/// <remarks></remarks>
		/// --------------------------------------------------------------------------
		public string[] MakeCalibration1110(byte angle, string[] cal_data,int calibType,bool initDAC) {
			// Returns a 7-element array. Element 0 is "0" on success; otherwise it holds the flash
			// address of the step that failed, or a fixed code (68 for a DAC reset, 72 for the
			// calibrate command). Elements 1–6 are filled only on success. When the head is not
			// attached, the result is null.
			string[] resultComm = null;
			int meas, counterAfterCal;
			string[] cal_result = null;
			byte measMode = 1;
			int outOfTol = 0;
			double measAtCal;
			long oldFfactor;
			double calPCT, calPCTAbs;
			string[] returnvalue;
			try {
				if (m_cHead.Attached) {
					// The angle maps to the device's measure-mode bit: 1→1, 2→2, 3→4. Any other
					// angle leaves mode 1 in place but still uses angle*100 as the address base.
					switch (angle) {
						case 1:
							measMode = 1;
							break;
						case 2:
							measMode = 2;
							break;
						case 3:
							measMode = 4;
							break;
					}
					cal_result = new string[7];
					cal_result[0] = Convert.ToString(0);

					int addrOffSet;
					// Per-angle flash items sit at angle*100 plus a fixed item number. For
					// example, item 24 of angle 2 is at address 224.
					addrOffSet = angle * 100;

					if(initDAC){
						resultComm = m_cUSBComm.ResetDACValue(measMode);
						if (resultComm[2] == "0") {
							meas = 68;
							cal_result[0] = meas.ToString();
							return cal_result;
						}
					}

					// The literal "Factory" in cal_data[angle] selects the factory standard
					// (Calibrate mode 0) over the second standard (mode 1). The reference count
					// for angle n is read from cal_data[3 + n], so cal_data needs at least 7
					// entries.
					if (cal_data[angle] == "Factory") {
						resultComm = m_cUSBComm.Calibrate(measMode, 0, Convert.ToInt32(cal_data[3 + angle]));
					} else {
						resultComm = m_cUSBComm.Calibrate(measMode, 1, Convert.ToInt32(cal_data[3 + angle]));
					}
					if (resultComm[2] == "0") {
						meas = 72;
						cal_result[0] = meas.ToString();
						return cal_result;
					}
					// The device reports the correction scaled by 10000. For example, a raw 2500
					// becomes 0.25, which is then compared with the angle's CalTolerance.
					calPCT=Convert.ToDouble(resultComm[3])/10000;
					//absolute value of the calibration correction
					calPCTAbs=Math.Abs(calPCT);
					//read contents after calibration
					//read almost all factory data after factory calibration!
					resultComm = m_cUSBComm.GetFlash(addrOffSet+24);
					if (resultComm[2] == "0") {
						meas = addrOffSet + 24;
						cal_result[0] = meas.ToString();
						return cal_result;
					}

					counterAfterCal = Convert.ToInt32(resultComm[3]);
					resultComm = m_cUSBComm.GetFlash(addrOffSet + 23);
					if (resultComm[2] == "0") {
						meas = addrOffSet + 23;
						cal_result[0] = meas.ToString();
						return cal_result;
					}

					oldFfactor = Convert.ToInt32(resultComm[3]);
					resultComm = m_cUSBComm.GetFlash(addrOffSet + 7);
					if (resultComm[2] == "0") {
						meas = addrOffSet + 7;
						cal_result[0] = meas.ToString();
						return cal_result;
					}

					measAtCal = Convert.ToDouble(resultComm[3]);
					// Tolerance is only judged when calibType is 0. Any other type always reports
					// in tolerance, whatever the correction.
					switch (angle) {
						case 1:
							if (calPCTAbs > m_cHead.A1.CalTolerance && calibType==0) {
								outOfTol = 1;
							}
							break;
						case 2:
							if (calPCTAbs > m_cHead.A2.CalTolerance && calibType == 0) {
								outOfTol = 1;
							}
							break;
						case 3:
							if (calPCTAbs > m_cHead.A3.CalTolerance && calibType == 0) {
								outOfTol = 1;
							}
							break;
					}
					cal_result[1] = outOfTol.ToString();
					cal_result[2] = counterAfterCal.ToString();
					cal_result[3] = oldFfactor.ToString();
					cal_result[4] = cal_data[3 + angle];
					cal_result[5] = calPCT.ToString("#0.0");
					cal_result[6] = measAtCal.ToString();

				}
				returnvalue = cal_result;
			} catch (Exception objError) {
				if (!mobjExceptionHandler.IsCriticalException(objError)) {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "100050",
							 "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				} else {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "101010",
							 "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				returnvalue = null;
			}
			return returnvalue;
		}

		#endregion

		#region #5-Calibration Procedures for Display Attennator
		/// --------------------------------------------------------------------------
		/// <summary>
		///  		Calibrate angle head.
		/// </summary>
		/// <param name="angle">angle 1,2,3</param>
		///<returns></returns>
		/// <remarks></remarks>
		/// --------------------------------------------------------------------------
		public string[] MakeCalibration(byte angle, string[] cal_data, int calibType,bool initDAC,bool setCalBaseValue) {
			string[] resultComm = null;
			int meas;
			int counterAfterCal;
			string[] cal_result = null;
			byte measMode = 1;
			int measValIndex = 3;
			int outOfTol = 0;
			bool CalStd2Flag = false;
			string[] resultMeasure;
			string[] returnvalue;

			try {
				if (m_cHead.Attached) {
					switch (angle) {
						case 1:
							measMode = 1;
							measValIndex = 3;
							break;
						case 2:
							measMode = 2;
							measValIndex = 5;
							break;
						case 3:
							measMode = 4;
							measValIndex = 7;
							break;
					}

					cal_result = new string[7];
					cal_result[0] = Convert.ToString(0);

					int addrOffSet;
					addrOffSet = angle * 100;
					// Address 504 is set to "1" before anything else, which marks a calibration as
					// in progress. It is cleared again by UpdateCalData, RestoreFlashData or
					// ClearCalInProgress. An early return leaves it set.
					resultComm = m_cUSBComm.SetFlash(504, "1");
					if (resultComm[2] == "0") {
						meas = 504;
						cal_result[0] = meas.ToString();
						return cal_result;
					}

					if(initDAC){
						// In MakeCalibration, ResetDACValue is only called when initDAC is set. A
						// failure reports 68, a fixed code, not a flash address.
						resultComm = m_cUSBComm.ResetDACValue(measMode);
						if (resultComm[2] == "0") {
							meas = 68;
							cal_result[0] = meas.ToString();
							return cal_result;
						}
					}

					// The reference goes to item 25 with flag 31 = 0 for the factory standard, or
					// to item 26 with flag 31 = 1 otherwise. UpdateCalData and RestoreFlashData
					// write the same pairing.
					if (cal_data[angle] == "Factory") {
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 25, cal_data[3 + angle]);
						if (resultComm[2] == "0") {
							meas = addrOffSet + 25;
							cal_result[0] = meas.ToString();
							return cal_result;
						}

						resultComm = m_cUSBComm.SetFlash(addrOffSet + 31, "0");
						if (resultComm[2] == "0") {
							meas = addrOffSet + 31;
							cal_result[0] = meas.ToString();
							return cal_result;
						}
					} else {
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 26, cal_data[3 + angle]);
						if (resultComm[2] == "0") {
							meas = addrOffSet + 26;
							cal_result[0] = meas.ToString();
							return cal_result;
						}

						resultComm = m_cUSBComm.SetFlash(addrOffSet + 31, "1");
						if (resultComm[2] == "0") {
							meas = addrOffSet + 31;
							cal_result[0] = meas.ToString();
							return cal_result;
						}
					}
					resultComm = m_cUSBComm.SetFlash(addrOffSet + 24, cal_data[3 + angle]);
					if (resultComm[2] == "0") {
						meas = addrOffSet + 24;
						cal_result[0] = meas.ToString();
						return cal_result;
					}


					// GetFlash status "1" means item 72 exists and can be read. Only then is it
					// seeded with the reference, and later overwritten with the zero-adjusted
					// count.
					if (setCalBaseValue) {
						resultComm = m_cUSBComm.GetFlash(addrOffSet + 72);
						if ((resultComm[2] == "1")) {
							resultComm = m_cUSBComm.SetFlash(addrOffSet + 72, cal_data[3 + angle]);
							if (resultComm[2] == "0") {
								meas = addrOffSet + 72;
								cal_result[0] = meas.ToString();
								return cal_result;
							}
							CalStd2Flag = true;
						}
					}

					//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
					//ZERO ADJUST, so that the instrument can be in no matter what condition, and we still reset the zero to make accurate
					//the person will not make an error on the analog adjustment relative to this setting.
					resultMeasure = null;
					//do a fake measure command that will result in an error.  Do this twice to insure the 
					//zero converges within a given range.
					resultMeasure = m_cUSBComm.MeasureValue(measMode, 1, 1);
					Thread.Sleep(100);//time to read the zero
					// The first measurement's result is discarded. The second call is the one
					// checked, and its reading is used for the rest of the method.
					resultMeasure = m_cUSBComm.MeasureValue(measMode, 1, 1);

					if (resultMeasure[2] == "0") {
						meas = 1;
						cal_result[0] = meas.ToString();
						return cal_result;
					}

					//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
					meas = Convert.ToInt32(resultMeasure[measValIndex]);
					//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
					if (CalStd2Flag) {
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 72, meas.ToString());
						if (resultComm[2] == "0") {
							meas = addrOffSet + 72;
							cal_result[0] = meas.ToString();
							return cal_result;
						}
					}
					//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
					//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
					//END ZERO ADJUST
					resultComm = m_cUSBComm.GetFlash(addrOffSet + 9);
					if (resultComm[2] == "0") {
						meas = addrOffSet + 9;
						cal_result[0] = meas.ToString();
						return cal_result;
					}

					counterAfterCal = Convert.ToInt32(cal_data[3 + angle]);
					double RangeFactor = Convert.ToDouble(resultComm[3]);
					// Range factors of 10 or more are taken to be stored multiplied by 1000. For
					// example, 980 becomes 0.98 and is then used as a fraction.
					if(RangeFactor >= 10){
						RangeFactor = RangeFactor / 1000;
					}
					// Correction in percent is (reference / measured * 100 / rangeFactor) - 100.
					// For example, with reference 1000, measured 1020 and factor 0.98, this gives
					// 1000/1020*100/0.98 - 100 ≈ 0.0. A measured count of 0 makes the ratio
					// infinite.
					double dCalResult = Convert.ToDouble(counterAfterCal) / Convert.ToDouble(meas);
					double calPct = ((dCalResult * 100 / RangeFactor) - 100);
					double calPCTAbs = Math.Abs(calPct);
					switch (angle) {
						case 1:
							if (calPCTAbs > m_cHead.A1.CalTolerance && calibType == 0) {
								outOfTol = 1;
							}
							break;
						case 2:
							if (calPCTAbs > m_cHead.A2.CalTolerance && calibType == 0) {
								outOfTol = 1;
							}
							break;
						case 3:
							if (calPCTAbs > m_cHead.A3.CalTolerance && calibType == 0) {
								outOfTol = 1;
							}
							break;
					}
					cal_result[1] = outOfTol.ToString();
					// When the second standard was used, the count reported is the reference
					// itself rather than the measured count.
					cal_result[2] = CalStd2Flag ? cal_data[3 + angle] : resultMeasure[measValIndex];
					cal_result[3] = resultMeasure[measValIndex + 1];
					cal_result[4] = cal_data[3 + angle];
					cal_result[5] = calPct.ToString("#0.0");
					cal_result[6] = resultMeasure[10];
				}
				returnvalue = cal_result;
			} catch (Exception objError) {
				if (!mobjExceptionHandler.IsCriticalException(objError)) {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "100050",
							 "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				} else {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "101010",
							 "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				returnvalue = null;
			}
			return returnvalue;
		}

		#endregion

		#region #6-Clear Flash

		// Clears the "Calibration in Progress" bit in CONFIG_AND_STATUS, so that the
		// instrument is ready for measurement.
		public string[] ClearCalInProgress() {
			string[] resultComm = null;
			string[] cal_result = null;

			// Element 0 is "0" on success, or "504" if the write failed. It stays null when no
			// head is attached.
			cal_result = new string[1];
			try {
				if (m_cHead.Attached) {
					resultComm = m_cUSBComm.SetFlash(504, "0");
					if (resultComm[2] == "0") {
						int meas = 504;
						cal_result[0] = meas.ToString();
					} else {
						cal_result[0] = "0";
					}
				}
				return cal_result;
			} catch (Exception objError) {
				if (!mobjExceptionHandler.IsCriticalException(objError)) {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "100050",
							 "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				} else {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "101010",
							 "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return cal_result;
			}
		}
		#endregion

		#region #7 - Procedures to Update Flash Data
		#region #7.1 CalFactDataToObject:
		/// --------------------------------------------------------------------------
		/// <summary>
		///  	Copy Cal. Factory Data to lorsaTecHead object for backup only.
		/// </summary>
		/// <param name="angle">angle 1, 2, 3</param>
		/// <remarks></remarks>
		/// --------------------------------------------------------------------------
		public void CalFactDataToObject(byte angle) {
			ZenviNex.cAngle objAngle = null;

			try {
				if (m_cHead.Attached) {

					//Select the angle head
					switch (angle) {
						case 1:
							objAngle = m_cHead.A1;
							break;
						case 2:
							objAngle = m_cHead.A2;
							break;
						case 3:
							objAngle = m_cHead.A3;
							break;
						default:
							return;
					}

					//Make sure that all the flash items are updated!
					object tmp;

					tmp = objAngle.Head.CalInProgressFlash;
					tmp = objAngle.CalStandValueFlash;
					tmp = objAngle.Cal2StandValueFlash;
					tmp = objAngle.Cal2StandardFlash;
					tmp = objAngle.CalValueFlash;
					tmp = objAngle.LedSetCurrentFlash;
					tmp = objAngle.RangeFactorFlash;
					tmp = objAngle.CalFactValueFlash;
					tmp = objAngle.CalFactTempFlash;
					tmp = objAngle.CalFactCounter;
					tmp = objAngle.CalFactDateFlash;
					tmp = objAngle.CalTempFlash;
					tmp = objAngle.CalOffsetFlash;
					tmp = objAngle.CountAtLastCalFlash;
					tmp = objAngle.CalCounterFlash;
					tmp = objAngle.CalDateFlash;
				}
			} catch (Exception objError) {
				if (!mobjExceptionHandler.IsCriticalException(objError)) {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "100050",
							 "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				} else {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "101010",
							 "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
			}
		}
		#endregion

		#region #7.2 RestoreCalFactData
		/// --------------------------------------------------------------------------
		/// <summary>
		///  Restore Cal. Factory Data from the backup head object.
		/// </summary>
		/// <param name="angle">angle 1, 2, 3</param>
		/// <param name="backupHead">object that holds everything - backup only</param>
		/// <remarks></remarks>
		/// --------------------------------------------------------------------------
		public void RestoreCalFactData(byte angle, ZenviNex.lorsaTecHead backupHead) {
			try {
				if (m_cHead.Attached) {
					ZenviNex.cAngle cAngle, cAngleBackup;

					//Select the angle head
					switch (angle) {
						case 1:
							cAngle = m_cHead.A1;
							cAngleBackup = backupHead.A1;
							break;
						case 2:
							cAngle = m_cHead.A2;
							cAngleBackup = backupHead.A2;
							break;
						case 3:
							cAngle = m_cHead.A3;
							cAngleBackup = backupHead.A3;
							break;
						default:
							return;
					}

					//write Flash Items From Object
					cAngle.Head.CalInProgressFlash = backupHead.CalInProgress;
					cAngle.CalStandValueFlash = cAngleBackup.CalStandValue;
					cAngle.Cal2StandValueFlash = cAngleBackup.Cal2StandValue;
					cAngle.Cal2StandardFlash = cAngleBackup.Cal2Standard;
					cAngle.CalValueFlash = cAngleBackup.CalValue;
					cAngle.LedSetCurrentFlash = cAngleBackup.LedSetCurrent;
					cAngle.CalFactValueFlash = cAngleBackup.CalFactValue;
					cAngle.CalFactTempFlash = cAngleBackup.CalFactTemp;
					cAngle.CalFactCounterFlash = cAngleBackup.CalFactCounter;
					cAngle.CalFactDateFlash = cAngleBackup.CalFactDate;
					cAngle.CalTempFlash = cAngleBackup.CalTemp;
					cAngle.CalOffsetFlash = cAngleBackup.CalOffset;
					cAngle.CountAtLastCalFlash = cAngleBackup.CountAtLastCal;
					cAngle.CalCounterFlash = cAngleBackup.CalCounter;
					cAngle.CalDateFlash = cAngleBackup.CalDate;
					cAngle.RangeFactorFlash = cAngleBackup.RangeFactor;

				}
			} catch (Exception objError) {
				if (!mobjExceptionHandler.IsCriticalException(objError)) {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "100050",
							 "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				} else {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "101010",
							 "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
			}
		}
		#endregion
		#region #7.3 CalDataToObject:
		/// --------------------------------------------------------------------------
		/// <summary>
		///  	Copy Cal. Ref Data to lorsaTecHead object for backup only.
		/// </summary>
		/// <param name="angle">angle 1, 2, 3</param>
		/// <remarks></remarks>
		/// --------------------------------------------------------------------------
		public void CalDataToObject(byte angle) {

			ZenviNex.cAngle objAngle = null;
			try {
				if (m_cHead.Attached) {
					//Select the angle head
					switch (angle) {
						case 1:
							objAngle = m_cHead.A1;
							break;
						case 2:
							objAngle = m_cHead.A2;
							break;
						case 3:
							objAngle = m_cHead.A3;
							break;
						default:
							return;
					}

					//Make sure that all the flash items are updated!
					object tmp;

					tmp = objAngle.CalStandValueFlash;
					tmp = objAngle.Cal2StandValueFlash;
					tmp = objAngle.Cal2StandardFlash;
					tmp = objAngle.CalValueFlash;
					tmp = objAngle.CalTempFlash;
					tmp = objAngle.CalOffsetFlash;
					tmp = objAngle.CountAtLastCalFlash;
					tmp = objAngle.CalCounterFlash;
					tmp = objAngle.CalDateFlash;
					tmp = objAngle.Head.CalInProgressFlash;
				}
			} catch (Exception objError) {
				if (!mobjExceptionHandler.IsCriticalException(objError)) {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "100050",
							 "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				} else {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "101010",
							 "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
			}

		}
		#endregion

		#region #7.4 UpdateCalData:
		/// --------------------------------------------------------------------------
		/// <summary>
		///  	Saves the new calibration to the EEPROM on the angle head.
		///		we update the RAM in the controller and write it to the externl EEPROM at the same time
		/// </summary>
		/// <param name="angle">angle 1, 2, 3</param>
		/// <param name="cal_data">current calibration data</param>
		/// <param name="cal_res"> result from calibration</param>
		/// <remarks></remarks>
		/// --------------------------------------------------------------------------
		public string[] UpdateCalData(byte angle, string[] cal_data, string[] cal_res) {
			string[] resultComm = null;
			string[] cal_result = null;
			int meas = 0;
			// cal_res is the array returned by MakeCalibration. Element 1 is its tolerance flag,
			// and a non-zero element 0 means it failed.
			int result= Convert.ToInt32(cal_res[1]);
			try {
				if (m_cHead.Attached) {
					cal_result = new string[3];
					cal_result[0] = Convert.ToString(0);
					if(Convert.ToDouble(cal_res[0]) != 0){
						meas = 1;
					}
					int addrOffSet;
					addrOffSet = angle * 100;
					// Nothing is written unless the calibration succeeded and was within
					// tolerance. In that case the returned element 0 stays "0", so the caller
					// cannot tell a skipped update from a completed one.
					if(meas == 0 && result == 0){//no error and passes tolerance
						resultComm = m_cUSBComm.SetFlash(addrOffSet+24,cal_res[2]);
						if(resultComm[2] == "0"){
							meas = addrOffSet + 24;
							cal_result[0] = meas.ToString();
							return cal_result;
						}
						if (cal_data[angle] == "Factory") {
							resultComm = m_cUSBComm.SetFlash(addrOffSet + 25, cal_res[4]);
							if (resultComm[2] == "0") {
								meas = addrOffSet + 25;
								cal_result[0] = meas.ToString();
								return cal_result;
							}

							resultComm = m_cUSBComm.SetFlash(addrOffSet + 31, "0");
							if (resultComm[2] == "0") {
								meas = addrOffSet + 31;
								cal_result[0] = meas.ToString();
								return cal_result;
							}
						} else {
							resultComm = m_cUSBComm.SetFlash(addrOffSet + 26, cal_res[4]);
							if (resultComm[2] == "0") {
								meas = addrOffSet + 26;
								cal_result[0] = meas.ToString();
								return cal_result;
							}

							resultComm = m_cUSBComm.SetFlash(addrOffSet + 31, "1");
							if (resultComm[2] == "0") {
								meas = addrOffSet + 31;
								cal_result[0] = meas.ToString();
								return cal_result;
							}
						}

						resultComm = m_cUSBComm.SetFlash(addrOffSet + 7, cal_res[6]);
						if (resultComm[2] == "0") {
							meas = addrOffSet + 7;
							cal_result[0] = meas.ToString();
							return cal_result;
						}

						resultComm = m_cUSBComm.SetFlash(addrOffSet + 23, cal_res[3]);
						if (resultComm[2] == "0") {
							meas = addrOffSet + 23;
							cal_result[0] = meas.ToString();
							return cal_result;
						}
						// The current value of item 21 is copied into item 32.
						resultComm = m_cUSBComm.GetFlash(addrOffSet + 21);
						if (resultComm[2] == "0") {
							meas = addrOffSet + 21;
							cal_result[0] = meas.ToString();
							return cal_result;
						}

						resultComm = m_cUSBComm.SetFlash(addrOffSet + 32, resultComm[3]);
						if (resultComm[2] == "0") {
							meas = addrOffSet + 32;
							cal_result[0] = meas.ToString();
							return cal_result;
						}

						resultComm = m_cUSBComm.GetFlash(addrOffSet+27);
						if (resultComm[2] == "0") {
							meas = addrOffSet + 27;
							cal_result[0] = meas.ToString();
							return cal_result;
						}
						int CalCounter = Convert.ToInt32(resultComm[3]);
						// The counter wraps from 999999999 back to 1, so it never goes beyond nine
						// digits.
						if (CalCounter == 999999999) {
							CalCounter = 0;
						}
						CalCounter++;
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 27, Convert.ToString(CalCounter));
						if (resultComm[2] == "0") {
							meas = addrOffSet + 27;
							cal_result[0] = meas.ToString();
							return cal_result;
						}

						// The date is stored as two-digit day.month.year, for example "07.03.24",
						// whatever the culture of the PC.
						IFormatProvider cultureGER = new System.Globalization.CultureInfo("de-DE", true);
						System.Globalization.DateTimeFormatInfo objDateTimeFormat = new System.Globalization.CultureInfo("de-DE", true).DateTimeFormat;
						objDateTimeFormat.ShortDatePattern = "dd.MM.yy";
						String CalData = DateTime.Today.ToString(objDateTimeFormat.ShortDatePattern, cultureGER);

						resultComm = m_cUSBComm.SetFlash(addrOffSet + 5, CalData);
						if (resultComm[2] == "0") {
							meas = addrOffSet + 5;
							cal_result[0] = meas.ToString();
							return cal_result;
						}

						// Clearing 504 comes last, so the in-progress mark stays set if any
						// earlier write fails.
						resultComm = m_cUSBComm.SetFlash(504, "0");
						if (resultComm[2] == "0") {
							meas = 504;
							cal_result[0] = meas.ToString();
							return cal_result;
						}
					}
				}
				return cal_result;
			} catch (Exception objError) {
				if (!mobjExceptionHandler.IsCriticalException(objError)) {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "100050",
							 "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				} else {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "101010",
							 "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return cal_result;
			}
		}
		#endregion

		#region #7.5 RestoreFlashData
		/// --------------------------------------------------------------------------
		/// <summary>
		///  	Writes the backed up calibration data back to the flash of the angle head.
		/// </summary>
		/// <param name="angle">angle 1, 2, 3</param>
		/// <param name="backupHead">object that holds the backed up calibration data</param>
		/// <remarks></remarks>
		/// --------------------------------------------------------------------------
		public string[] RestoreFlashData(byte angle, ZenviNex.lorsaTecHead backupHead) {
			string[] resultComm = null;
			string[] cal_result = null;
			string CalValue="";
			string Cal1StdVal = "";
			string Cal2StdVal = "";
			string Cal1StdFactor="";
			cal_result = new string[1];

			try {
				if (m_cHead.Attached) {
					switch (angle) {
						case 1:
							// Backed-up values are scaled by 10 before being written, because
							// flash stores them in tenths. For example, a value of 98.5 is written
							// as 985.
							CalValue = Convert.ToString(10d * backupHead.A1.CalValue);
							Cal1StdVal = Convert.ToString(10d * backupHead.A1.CalStandValue);
							Cal2StdVal = Convert.ToString(10d * backupHead.A1.Cal2StandValue);
							if (backupHead.A1.Cal2Standard) {
								Cal1StdFactor = Convert.ToString(1);
							} else {
								Cal1StdFactor = Convert.ToString(0);
							}
							break;

						case 2:
							CalValue = Convert.ToString(10d * backupHead.A2.CalValue);
							Cal1StdVal = Convert.ToString(10d * backupHead.A2.CalStandValue);
							Cal2StdVal = Convert.ToString(10d * backupHead.A2.Cal2StandValue);
							if (backupHead.A2.Cal2Standard) {
								Cal1StdFactor = Convert.ToString(1);
							} else {
								Cal1StdFactor = Convert.ToString(0);
							}
							break;

						case 3:
							CalValue = Convert.ToString(10d * backupHead.A3.CalValue);
							Cal1StdVal = Convert.ToString(10d * backupHead.A3.CalStandValue);
							Cal2StdVal = Convert.ToString(10d * backupHead.A3.Cal2StandValue);
							if (backupHead.A3.Cal2Standard) {
								Cal1StdFactor = Convert.ToString(1);
							} else {
								Cal1StdFactor = Convert.ToString(0);
							}
							break;
					}
					//setup offset for angle head items
					int addrOffSet = 100 * angle;
					cal_result[0] = Convert.ToString(0);

					resultComm = m_cUSBComm.SetFlash(addrOffSet + 24, CalValue);
					if (resultComm[2] == "0") {
						int meas = addrOffSet + 24;
						cal_result[0] = meas.ToString();
						return cal_result;
					}

					resultComm = m_cUSBComm.SetFlash(addrOffSet + 25, Cal1StdVal);
					if (resultComm[2] == "0") {
						int meas = addrOffSet + 25;
						cal_result[0] = meas.ToString();
						return cal_result;
					}

					resultComm = m_cUSBComm.SetFlash(addrOffSet + 31, Cal1StdFactor);
					if (resultComm[2] == "0") {
						int meas = addrOffSet + 31;
						cal_result[0] = meas.ToString();
						return cal_result;
					}

					resultComm = m_cUSBComm.SetFlash(addrOffSet + 26, Cal2StdVal);
					if (resultComm[2] == "0") {
						int meas = addrOffSet + 26;
						cal_result[0] = meas.ToString();
						return cal_result;
					}

					resultComm = m_cUSBComm.SetFlash(504, "0");
					if (resultComm[2] == "0") {
						int meas = 504;
						cal_result[0] = meas.ToString();
						return cal_result;
					}
				}
				return cal_result;

			} catch (Exception objError) {
				if (!mobjExceptionHandler.IsCriticalException(objError)) {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "100050",
							 "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				} else {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "101010",
							 "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return cal_result;
			}
		}
		#endregion
		#endregion

		#region #8-Production Test Calibration
		/// --------------------------------------------------------------------------
		/// <summary>
		/// Calibrate an angle head to 1.0 using a value of a connected mass supply
		/// </summary>
		/// <param name="angle">Angle Head</param>
		/// <param name="BAMCalValue">Calibration Value</param>
		/// <returns></returns>
		/// <remarks></remarks>
		/// --------------------------------------------------------------------------
		public string[] MakeFactCalibration(byte angle, int BAMCalValue) {
			
			
			// The head's firmware is chosen by VersionID. 4368 sets amplifier gain (item 40); 4384
			// sets the LED setting (item 33). Each adjusts until the reading is within
			// SENS_GAIN_TOLERANCE (3 counts) of BAMCalValue. Any other VersionID skips adjustment,
			// leaving counterAfterCal at 0.
			string[] resultComm = null;
			string[] resultComm1 = null;
			bool endFlag = true;
			int counterAfterCal = 0;
			int RADCalValue;
			int addrOffSet;
			int index;
			string[] cal_result=null;
			byte angleValue = 1;
			int measValIndex = 3;
			//set LED setting to a default value in case of a problem with DAC settings
			int newLedSetTaps = LED_SET_2;
			// This gain is only reported if the adjustment below runs. The actual starting value
			// is overwritten by the two-point estimate.
			int newGAIN_TAPS = 77;
			int i;
			double Diff;
			int Gain;
			double BFactor;//factor of BAM value to actual measure value
			int tAddConst;
			System.IFormatProvider cultureGER;
			System.Globalization.DateTimeFormatInfo objDateTimeFormat;
			string CalData;
			string[] returnvalue;

			try {
				if (m_cHead.Attached) {
					switch (angle) {
						case 1:
							angleValue = 1;
							measValIndex = 3;
							break;
						case 2:
							angleValue = 2;
							measValIndex = 5;
							break;
						case 3:
							angleValue = 4;
							measValIndex = 7;
							break;
					}

					cal_result = new string[7];
					cal_result[0] = Convert.ToString(0);

					addrOffSet = angle * 100;

					resultComm = m_cUSBComm.SetFlash(504, "1");
					if (resultComm[2] == "0") {
						index = 504;
						cal_result[0] = index.ToString();
						return cal_result;
					}

					resultComm = m_cUSBComm.SetFlash(addrOffSet + 25, BAMCalValue.ToString());
					if (resultComm[2] == "0") {
						index = addrOffSet + 25;
						cal_result[0] = index.ToString();
						return cal_result;
					}

					resultComm = m_cUSBComm.SetFlash(addrOffSet + 31, "0");
					if (resultComm[2] == "0") {
						index = addrOffSet + 31;
						cal_result[0] = index.ToString();
						return cal_result;
					}

					resultComm = m_cUSBComm.SetFlash(addrOffSet + 24, BAMCalValue.ToString());
					if (resultComm[2] == "0") {
						index = addrOffSet + 24;
						cal_result[0] = index.ToString();
						return cal_result;
					}

					//Using the firmware version determine which calibration method to use
					if (m_cHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
						//Method for the 1180 with the Difinable PIN diode amplifer.  By varying the GAIN of the amplifier
						//we force a measure value to be 100PCNT of our target calibration value.  The calibration subroutine
						//will then take into account this reading and create a CAL factor

						i = 0;

						//<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<
						//ZERO Adjust.  the device is in some unknown state.  lets put it to 
						//down so that we know what it's state is.
						//set GAIN to the first value
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 40, GAIN_TAPS_1.ToString());
						if (resultComm[2] == "0") {
							index = addrOffSet + 40;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						//take a measurement at the first GAIN value and save the count
						resultComm1 = m_cUSBComm.MeasureValue(angleValue, 1, 1);
						if (resultComm1[2] == "0") {
							index = 1;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						int iLSTmp = Convert.ToInt32(resultComm1[measValIndex]);
						//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
						//now do a measurement with GAIN set to 100
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 40, 100.ToString());

						if (resultComm[2] == "0") {
							index = addrOffSet + 40;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						resultComm1 = m_cUSBComm.MeasureValue(angleValue, 1, 1);
						if (resultComm1[2] == "0") {
							index = 1;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						int iLSTmp2 = Convert.ToInt32(resultComm1[measValIndex]);
						//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
						//now determine the GAIN factor ratio to move the pressure sensor reading -> BAM Value
						//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
						//got some values, find out what the ratio is =(GAIN2-GAIN1)/(Value2-Value1) 
						//this will give us the factor as to which we should increment the gain applied to 
						//give us the right Diff = BAM Value.
						Diff = Convert.ToDouble(GAIN_TAPS_2 - GAIN_TAPS_1) / (Convert.ToDouble(iLSTmp2) - Convert.ToDouble(iLSTmp));
						if (Diff == 0 || double.IsInfinity(Diff)) {
							index = addrOffSet + 40;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						Gain = Convert.ToInt32((BAMCalValue - iLSTmp) * Diff);
						newGAIN_TAPS = GAIN_TAPS_1 + Gain;
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 40, newGAIN_TAPS.ToString());
						if (resultComm[2] == "0") {
							index = addrOffSet + 40;
							cal_result[0] = index.ToString();
							return cal_result;
						}
						//we will be going into a loop to make sure that the Port GAIN is correct, to do
						//this we step the gain taps (0-255 total) until the measure value is within
						//the tolerance of the target value.

						//while condition flag set to do the loop again
						while (endFlag == true && i < 100 && newGAIN_TAPS <= GAIN_TAPS_MAX && newGAIN_TAPS >= GAIN_TAPS_MIN) {
							System.Threading.Thread.Sleep(100);
							resultComm1 = m_cUSBComm.MeasureValue(angleValue, 1, 1);
							if (resultComm1[2] == "0") {
								index = 1;
								cal_result[0] = index.ToString();
								return cal_result;
							}

							counterAfterCal = Convert.ToInt32(resultComm1[measValIndex]);
							if (BAMCalValue - counterAfterCal > SENS_GAIN_TOLERANCE) {
								//value reading is too low, increase the gain
								newGAIN_TAPS++;
								resultComm = m_cUSBComm.SetFlash(addrOffSet + 40, newGAIN_TAPS.ToString());
								if (resultComm[2] == "0") {
									index = addrOffSet + 40;
									cal_result[0] = index.ToString();
									return cal_result;
								}
							} else if (BAMCalValue - counterAfterCal < -SENS_GAIN_TOLERANCE) {
								//value reading is too high, reduce the gain
								newGAIN_TAPS--;
								resultComm = m_cUSBComm.SetFlash(addrOffSet + 40, newGAIN_TAPS.ToString());
								if (resultComm[2] == "0") {
									index = addrOffSet + 40;
									cal_result[0] = index.ToString();
									return cal_result;
								}
							} else {
								//value is within the tolerance of our target value
								endFlag = false;
							}
							i++;
						}
						//program has timed out this looping, and we have a value that requires GAIN out of range of 0-255
						//flag as an error
						if (i >= 100 || newGAIN_TAPS >= GAIN_TAPS_MAX || newGAIN_TAPS <= GAIN_TAPS_MIN) {
							index = addrOffSet + 40;
							cal_result[0] = index.ToString();
							i = 0;
							return cal_result;
						}

					}
					//END if version is 1180-I(the none screw type)

					//then we are in domain of the 1180
					//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
					if (m_cHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1120) {
						//Method for the original 1180 using Grayhills VREF Supply. By varying the LED Setting of the light sensor
						//we force a measure value to be 100PCNT of our target calibration value.  The calibration subroutine
						//will then take into account this reading and create a CAL factor

						i = 0;

						//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
						//ZERO ADJUST.  the device is in some unknown state.  lets put it to 
						//down so that we know what it's state is.
						//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
						resultComm = m_cUSBComm.GetFlash(addrOffSet + 72);
						if (resultComm[2] == "1") {
							resultComm = m_cUSBComm.SetFlash(addrOffSet + 72, BAMCalValue.ToString());
							if (resultComm[2] == "0") {
								index = addrOffSet + 72;
								cal_result[0] = index.ToString();
								return cal_result;
							}
						}

						//set LED setting to a default value
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 33, 100.ToString());
						if (resultComm[2] == "0") {
							index = addrOffSet + 33;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						//take a measurement at the default LED setting and save the count
						resultComm1 = m_cUSBComm.MeasureValue(angleValue, 1, 1);
						if (resultComm1[2] == "0") {
							index = 1;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						int iLSTmp = Convert.ToInt32(resultComm1[measValIndex]);
						//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
						//now do a measurement with the second LED setting
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 33, LED_SET_2.ToString());
						if (resultComm[2] == "0") {
							index = addrOffSet + 33;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						resultComm1 = m_cUSBComm.MeasureValue(angleValue, 1, 1);
						if (resultComm1[2] == "0") {
							index = 1;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						int iLSTmp2 = Convert.ToInt32(resultComm1[measValIndex]);
						//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
						//now determine the LED setting ratio to move the pressure sensor reading -> BAM Value
						//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
						//got some values, find out what the ratio is (200) / (Value2-Value1) this will give us the factor
						//as to which we should increment the lightvalue setting to give us the right Diff = BAM Value.
						//if we are below the BAM Value, we need a larger LED setting, thus we add the difference in value
						//to the orignial lightvalue setting
						BFactor = Convert.ToDouble(200)/(Convert.ToDouble(iLSTmp2) - Convert.ToDouble(iLSTmp));
						if (double.IsInfinity(BFactor) || double.IsNaN(BFactor)) {
							index = addrOffSet + 33;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						Gain = Convert.ToInt32((BAMCalValue - iLSTmp) * BFactor );

						newLedSetTaps = 100 + Gain;

						resultComm = m_cUSBComm.SetFlash(addrOffSet + 33, newLedSetTaps.ToString());
						if (resultComm[2] == "0") {
							index = addrOffSet + 33;
							cal_result[0] = index.ToString();
							return cal_result;
						}

						//while condition flag set to do the loop again
						while (endFlag == true && i < 100 && newLedSetTaps <= LED_SET_MAX && newLedSetTaps >= LED_SET_MIN) {
							System.Threading.Thread.Sleep(100);
							resultComm1 = m_cUSBComm.MeasureValue(angleValue, 1, 1);
							if (resultComm1[2] == "0") {
								index = 1;
								cal_result[0] = index.ToString();
								return cal_result;
							}

							counterAfterCal = Convert.ToInt32(resultComm1[measValIndex]);
							if (BAMCalValue - counterAfterCal > SENS_GAIN_TOLERANCE) {
								//value reading is too low, increase the LED setting

								newLedSetTaps = newLedSetTaps + 1;
								resultComm = m_cUSBComm.SetFlash(addrOffSet + 33, newLedSetTaps.ToString());
								if (resultComm[2] == "0") {
									index = addrOffSet + 33;
									cal_result[0] = index.ToString();
									return cal_result;
								}
							} else if (BAMCalValue - counterAfterCal < -SENS_GAIN_TOLERANCE) {
								//value reading is too high, reduce the LED setting
								newLedSetTaps = newLedSetTaps - 1;
								resultComm = m_cUSBComm.SetFlash(addrOffSet + 33, newLedSetTaps.ToString());
								if (resultComm[2] == "0") {
									index = addrOffSet + 33;
									cal_result[0] = index.ToString();
									return cal_result;
								}
							} else {
								//too put in a fake measurement to settle the instrument down and see if we get a different
								//reading and if we can hold the value
								resultComm1 = m_cUSBComm.MeasureValue(angleValue, 1, 1);
								//value is within the tolerance of our target value
								endFlag = false;
							}
							i++;
						}
						//program has timed out this lopping, and we have a value that requires LEDSetting out of range of 0>500.
						//flag as an error
						if (i >= 100 || newLedSetTaps >= LED_SET_MAX || newLedSetTaps <= LED_SET_MIN) {
							index = addrOffSet + 33;
							cal_result[0] = index.ToString();
							i = 0;
							return cal_result;
						}
					}
					//END if 1180-II
					//▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔▔
					//END calibration for 1180
					//write the count at calibration
					if (counterAfterCal == 0) {
						index = addrOffSet + 24;
						cal_result[0] = index.ToString();
						return cal_result;
					}
					resultComm = m_cUSBComm.SetFlash(addrOffSet + 24, counterAfterCal.ToString());
					if (resultComm[2] == "0") {
						index = addrOffSet + 24;
						cal_result[0] = index.ToString();
						return cal_result;
					}

					// The stored factor is reference / final count * 1000, rounded. For example,
					// 1000 / 1003 gives 997.
					RADCalValue = Convert.ToInt32(Math.Round((Convert.ToDouble(BAMCalValue)/Convert.ToDouble(counterAfterCal))*1000, 0));
					resultComm = m_cUSBComm.SetFlash(addrOffSet + 9, RADCalValue.ToString());
					if (resultComm[2] == "0") {
						index = addrOffSet + 9;
						cal_result[0] = index.ToString();
						return cal_result;
					}

					// resultComm1 is the last measurement taken, which for 4384 is the extra
					// settling measurement rather than the one that converged.
					resultComm = m_cUSBComm.SetFlash(addrOffSet + 12, resultComm1[10]);
					if (resultComm[2] == "0") {
						index = addrOffSet + 12;
						cal_result[0] = index.ToString();
						return cal_result;
					}

					//get factory counter and update.
					resultComm = m_cUSBComm.GetFlash(addrOffSet + 28);
					tAddConst = Convert.ToInt32(resultComm[3]);
					if (tAddConst == 999999999) {
						tAddConst = 0;
					}
					tAddConst++;

					resultComm = m_cUSBComm.SetFlash(addrOffSet + 28, Convert.ToString(tAddConst));
					if (resultComm[2] == "0") {
						index = addrOffSet + 28;
						cal_result[0] = index.ToString();
						return cal_result;
					}

					cultureGER = new System.Globalization.CultureInfo("de-DE", true);
					objDateTimeFormat = new System.Globalization.CultureInfo("de-DE", true).DateTimeFormat;
					objDateTimeFormat.ShortDatePattern = "dd.MM.yy";
					CalData = DateTime.Today.ToString(objDateTimeFormat.ShortDatePattern, cultureGER);
					resultComm = m_cUSBComm.SetFlash(addrOffSet + 10, CalData);

					if (resultComm[2] == "0") {
						index = addrOffSet + 10;
						cal_result[0] = index.ToString();
						return cal_result;
					}
					resultComm = m_cUSBComm.SetFlash(504, "0");
					if (resultComm[2] == "0") {
						// This failure code is offset by addrOffSet, unlike the other 504 writes,
						// so for angle 1 it reads 604.
						index = addrOffSet + 504;
						cal_result[0] = index.ToString();
						return cal_result;
					}
					cal_result[1] = Convert.ToString(0);
					cal_result[2] = resultComm1[measValIndex];
					cal_result[3] = resultComm1[measValIndex + 1];
					cal_result[4] = BAMCalValue.ToString();	
					if (m_cHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1120) {
						cal_result[5] = newLedSetTaps.ToString();
					}
					if (m_cHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
						cal_result[5] = newGAIN_TAPS.ToString();
					}
					cal_result[6] = resultComm1[10];
				}
				returnvalue = cal_result;
			} catch (Exception objError) {
				if (!mobjExceptionHandler.IsCriticalException(objError)) {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "100050",
							 "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				} else {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "101010",
							 "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				returnvalue = cal_result;
			}
			return returnvalue;
		}

		#endregion

		#region #9 Production Test 'SetRangeFactor'
		/// --------------------------------------------------------------------------
		/// <summary>
		///  Take resultPressure of set and measurement and update the factors
		/// </summary>
		/// <param name="angle">Angle Head</param>
		/// <param name="CalStandVal">settings for '10' or '20' pct attenuators</param>
		/// <returns></returns>
		/// <remarks></remarks>
		/// --------------------------------------------------------------------------
		public double SetRangeFactor(byte angle, int CalStandVal) {
			string[] resultComm = null;
			string[] resultComm1 = null;
			int meas = 0;
			double aFactor = 9.8;//10% attenuator            
			long factor = 98000;
			int meas_dev = 3;
			int RADFACTOR_TOLERANCE = 1;
			int meas1 = 0;
			int meas2 = 0;
			int attenuator = 0;
			byte measMode = 1;
			bool endFlag = true;
			int i = 0;
			int addrOffSet = 0;
			double returnvalue;
			try {
				if (m_cHead.Attached) {
					switch (angle) {
						case 1:
							measMode = 1;
							addrOffSet = 100;
							meas_dev = 3;
							factor = Convert.ToInt32(m_cHead.A1.RangeFactor);
							break;
						case 2:
							measMode = 2;
							addrOffSet = 200;
							meas_dev = 5;
							factor = Convert.ToInt32(m_cHead.A2.RangeFactor);
							break;
						case 3:
							measMode = 4;
							addrOffSet = 300;
							meas_dev = 7;
							factor = Convert.ToInt32(m_cHead.A3.RangeFactor);
							break;
						default:
							break;
					}
					// Item 34 switches the attenuator to site 1, then site 2. The factor moves by
					// 50 per pass until the two readings agree within 1 count, for at most 100
					// passes.
					while (endFlag == true && i < 100) {
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 34, "1");

						if (resultComm[2] == "0") {
							meas = addrOffSet + 34;
							return (Convert.ToDouble(meas));
						}

						resultComm1 = m_cUSBComm.MeasureValue(measMode, 1, 1);
						if (resultComm1[2] == "0") {
							meas = 1;
							return (Convert.ToDouble(meas));
						}

						

						//attenuator's site 1
						meas1 = Convert.ToInt32(resultComm1[meas_dev]);
						//attenuiator's site 2
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 34, "2");
						if (resultComm[2] == "0") {
							meas = addrOffSet + 34;
							return (Convert.ToDouble(meas));
						}

						resultComm1 = m_cUSBComm.MeasureValue(measMode, 1, 1);
						if (resultComm1[2] == "0") {
							meas = 1;
							return (Convert.ToDouble(meas));
						}

						meas2 = Convert.ToInt32(resultComm1[meas_dev]);
						attenuator = meas2 - meas1;
						if (attenuator > RADFACTOR_TOLERANCE) {
							factor = factor - 50;
						} else if (attenuator < -RADFACTOR_TOLERANCE) {
							factor = factor + 50;
						} else {
							endFlag = false;
							aFactor = Convert.ToDouble(factor)/10000;
						}
						// The factor is written on every pass, including the one that converges,
						// so flash always holds the last factor tried.
						resultComm = m_cUSBComm.SetFlash(addrOffSet + 22, factor.ToString());
						if (resultComm[2] == "0") {
							meas = addrOffSet + 22;
							return (Convert.ToDouble(meas));
						}
						i++;
					}
					if (endFlag && i >= 100) {
						meas = addrOffSet + 22;
						return (Convert.ToDouble(meas));
					}
					// Item 34 is set back to 0 only on success. Any failure return leaves the
					// attenuator selected.
					resultComm = m_cUSBComm.SetFlash(addrOffSet + 34, "0");
					if (resultComm[2] == "0") {
						meas = addrOffSet + 34;
						return (Convert.ToDouble(meas));
					}
				}
			} catch (Exception objError) {
				if (!mobjExceptionHandler.IsCriticalException(objError)) {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "100050",
							 "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				} else {
					mobjExceptionHandler.ReportTheException(objError, ClassCode, "101010",
							 "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				returnvalue = 0;
				return returnvalue;
			}
			return aFactor;
		}
		#endregion
	}
}

/*
 * Runs measurements for the active head, either as one reading or as a timed series, and turns
 * each device reply into a detached row of the project data table. Each row is handed out through
 * MeasurementIsCompleted, with a flag that marks the last reading of the run. StartMeasureSequence
 * and StartMeasureSequenceBelvalix1130 turn USB polling off, set the reading counter and its
 * target, and then either measure once or start the timer. The timer's Elapsed handler takes
 * further readings until the counter reaches the target. MakeAMeasurement picks the standard or
 * Belvalix1130 path by the device's version ID; both paths build the row through NewMeasureRow and
 * SetCalStandValue and copy m_iTimerCounter into the per-angle counter columns.
 */
using System;
using System.Linq;

using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Timers;
using ZenviNex;
using RenlaTia;

namespace DordaVik
{
	public class lorsaTecMsrManager
	{
		/// <summary>
		/// Module code given to every exception report raised in this class.
		/// </summary>
		private const string ClassCode = "005";
		/// <summary>
		/// Device version ID that routes MakeAMeasurement and the end of a timed run to the
		/// Belvalix1130 handling.
		/// </summary>
		private const int Belvalix1130VersionId = 4400;
		/// <summary>
		/// Reading number of the current run; the Elapsed handler raises it before each timed
		/// reading, and it is written into the A1Counter to A3Counter columns.
		/// </summary>
		private int m_iTimerCounter = 1;
		/// <summary>
		/// Reading number at which a timed run ends: 1 for a single reading, NoMeasures for the
		/// cycle types, and the MaxMeasures upper bound for continuous runs.
		/// </summary>
		private int m_iTimerTicks = 1;
		/// <summary>
		/// Gate for the Elapsed handler; while it is true, a tick only raises the counter and takes
		/// no reading.
		/// </summary>
		private bool mblnTimerStopped = true;
		private lorsaTecTimer mobjTimer = new lorsaTecTimer();

		private lorsaTecCommunication m_cUSBComm;


		private bool mblnForcePollingStartAfterSequenceIsCompleted;
		private bool mblnIsLockedForMeasuring;

		private lorsaTecAppSettings m_cAppSet;
		private lorsaTecCulture m_cCulture;
		private lorsaTecDataBase m_cDB;
		private lorsaTecHead m_cHead;
		private lorsaTecHeads m_cHeads;

		private cZEDevices m_lstDevices;


		private lorsaTecExceptionHandler mobjExceptionHandler;

		/// <summary>
		/// Raised with the result, which can be null, and a flag that is true only for the last
		/// reading of a run.
		/// </summary>
		public event MeasurementIsCompletedHandler MeasurementIsCompleted;

		private struct GrpSeedInfo
		{
			public string Sn;
			public string Group;
			public int GrpSeed;
		}

		/// <summary>
		/// Last serial, group and seed used by NewMeasureRow, so the table maximum is only computed
		/// again when the serial or group changes.
		/// </summary>
		private GrpSeedInfo mGrpSeed = new GrpSeedInfo();

		public lorsaTecMsrManager()
		{
			// Shared objects are taken from ZEUtility once here; the database and the active head
			// are fetched again at each start instead.
			m_cUSBComm = ZEUtility.GlobalCommunication;
			m_cHeads = ZEUtility.GlobalHeads;
			m_cAppSet = ZEUtility.GlobalAppSettings;
			m_cCulture = ZEUtility.GlobalCulture;
			m_lstDevices = ZEUtility.GlobalUSBDevices;
			mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;

			mobjTimer.Elapsed += mobjTimer_Elapsed;
		}

		/// <summary>
		/// Called by the timer, and once directly from StartMeasureSequence. The counter goes up on
		/// every call, even while stopped, but a reading is only taken while the gate is open.
		/// Example with NoMeasures 3: the direct call makes the counter 1 and sends a non-final
		/// reading. The first tick makes it 2. The second makes it 3, which meets the target, so
		/// the timer stops and that reading is sent as final, three readings in all.
		/// </summary>
		private void mobjTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			m_iTimerCounter++;

			if (mblnTimerStopped == false)
			{
				if (m_iTimerCounter >= m_iTimerTicks)
				{
					// The gate and the timer are closed before the last reading, so ticks that
					// fire while it is being taken only raise the counter.
					TimerStop();
                    // Got the last result
				    lorsaTecMeasurement lorsaTecMeasureResult = MakeAMeasurement();
					MeasurementIsCompleted(lorsaTecMeasureResult, true);

					// Polling was turned off at the start of the run and is turned back on here,
					// only after the final reading has been handed out.
					m_cUSBComm.AllowPolling = true;
					m_cUSBComm.USBPollingStart();

                    // After the last measurement for the belvalix1130 device we need to reset disable measurement flag anyway
				    if (m_cUSBComm.CurrentDevice.VersionID == Belvalix1130VersionId)
				    {
                        ResetDisableDevMeasure();
				    }
				}
				else
				{
				    lorsaTecMeasurement lorsaTecMeasureResult = MakeAMeasurement();
					MeasurementIsCompleted(lorsaTecMeasureResult, false);
				}
			}
		}

		private void TimerStop()
		{
			mblnTimerStopped = true;
			mobjTimer.Stop();
		}

		private void TimerStart()
		{
			mblnTimerStopped = false;
			mobjTimer.Start();
		}

        /// <summary>
        /// starts a measurement sequence
        /// </summary>
        /// <param name="group"></param>
        /// <param name="ForcePollingStartAfterSequenceIsCompleted"></param>
		public void StartMeasureSequence(string group, bool ForcePollingStartAfterSequenceIsCompleted)
		{
			// Head and database are read at every start, so a change of the active head takes
			// effect with the next run.
			m_cHead = m_cHeads.ActiveHead;
			m_cDB = ZEUtility.GlobalDataBase;

			mblnForcePollingStartAfterSequenceIsCompleted = ForcePollingStartAfterSequenceIsCompleted;

			// Polling is turned off for the run; the single branch, the last timed reading and
			// StopMeasureSequenz turn it back on. A MeasureMode that is neither Single nor
			// Sequence takes no reading and leaves polling off.
			m_cUSBComm.AllowPolling = false;
			m_cHead.Run.Group = group;
			// Starting at 0 means a single reading is stored with counter 0, and the direct
			// handler call of a sequence raises the counter to 1 for the first reading.
			m_iTimerCounter = 0;
			if (m_cHead.Run.MeasureMode == lorsaTecRun.enMeasureMode.Single)
			{
				// by single measure
				m_iTimerTicks = 1;
                lorsaTecMeasurement lorsaTecMeasureResult = MakeAMeasurement();

				MeasurementIsCompleted(lorsaTecMeasureResult, true);

				m_cUSBComm.AllowPolling = true;
				m_cUSBComm.USBPollingStart();
			}

			if (m_cHead.Run.MeasureMode == lorsaTecRun.enMeasureMode.Sequence)
			{
				// by sequence measure
				mobjTimer.Interval = m_cHead.Run.dIntervall * 1000;
				switch (m_cHead.Run.MeasureType)
				{
					case lorsaTecRun.enMeasureType.TimeCycles:
					case lorsaTecRun.enMeasureType.ManualCycles:
					case lorsaTecRun.enMeasureType.ExternalTrgCycles:
					    m_iTimerTicks = m_cHead.Run.NoMeasures;
						break;
					case lorsaTecRun.enMeasureType.Continuous:
						// Continuous runs have no count of their own; they stop at the MaxMeasures
						// upper bound from the application settings, or by StopMeasureSequenz.
						m_iTimerTicks = m_cAppSet.UBound.MaxMeasures;
						break;
				}

				TimerStart();
				// Calling the handler directly takes the first reading at once instead of after
				// one interval.
				mobjTimer_Elapsed(null, null);
			}
		}

        /// <summary>
        /// starts a measurement sequence for the belvalix1130
        /// </summary>
        /// <param name="group"></param>
        /// <param name="ForcePollingStartAfterSequenceIsCompleted"></param>
        /// <param name="res"></param>
	    public void StartMeasureSequenceBelvalix1130(string group, bool ForcePollingStartAfterSequenceIsCompleted, string[] res)
	    {
	        m_cHead = m_cHeads.ActiveHead;
	        m_cDB = ZEUtility.GlobalDataBase;

	        mblnForcePollingStartAfterSequenceIsCompleted = ForcePollingStartAfterSequenceIsCompleted;

	        m_cUSBComm.AllowPolling = false;
	        m_cHead.Run.Group = group;
	        // A sequence counts the supplied reading as its first.
	        m_iTimerCounter = m_cHead.Run.MeasureMode == lorsaTecRun.enMeasureMode.Sequence ? 1 : 0;

            // creates the measurement result
            lorsaTecMeasurement lorsaTecMeasureResult = MakeAMeasurementBelvalix1130(res);

            // The supplied reply was turned into a row before the mode check, so both modes send
            // the same result.
            if (m_cHead.Run.MeasureMode == lorsaTecRun.enMeasureMode.Single)
            {
                // by single measure
                m_iTimerTicks = 1;

                MeasurementIsCompleted(lorsaTecMeasureResult, true);

                m_cUSBComm.AllowPolling = true;
                m_cUSBComm.USBPollingStart();

                // Reset the measure disable flag
                ResetDisableDevMeasure();
            }
	        
            // Sequence measurement
            if (m_cHead.Run.MeasureMode == lorsaTecRun.enMeasureMode.Sequence)
            {
                // The supplied reading was counted as the first, so the first timer tick raises the
                // counter to 2 and the series ends after NoMeasures readings.
                mobjTimer.Interval = m_cHead.Run.dIntervall*1000;
                switch (m_cHead.Run.MeasureType)
                {
                    case lorsaTecRun.enMeasureType.TimeCycles:
                    case lorsaTecRun.enMeasureType.ManualCycles:
                    case lorsaTecRun.enMeasureType.ExternalTrgCycles:
                        m_iTimerTicks = m_cHead.Run.NoMeasures;
                        break;
                    case lorsaTecRun.enMeasureType.Continuous:
                        m_iTimerTicks = m_cAppSet.UBound.MaxMeasures;
                        break;
                }

                TimerStart();
                // The supplied reading goes out as non-final. Later readings come from the timer
                // through MakeAMeasurement, which queries the device again with
                // AdvancedMeasureValue.
                MeasurementIsCompleted(lorsaTecMeasureResult, false);
            }
	    }

        /// <summary>
        /// Resets the DisableDevMeasure flag
        /// </summary>
	   public void ResetDisableDevMeasure()
	    {
	        // Does nothing unless both GenericIO and its UsbHidIoV2 object exist. It is called
	        // after a single Belvalix1130 reading and after the last timed reading on that device.
	        if (m_cUSBComm.GenericIO != null)
            {
                if (m_cUSBComm.GenericIO.UsbHidIoV2 != null)
                {
                    m_cUSBComm.GenericIO.UsbHidIoV2.DisableDevMeasure = false;
                }
            }
	    }

        /// <summary>
        /// Stops a measurement sequence
        /// </summary>
		public void StopMeasureSequenz()
		{
			// Closing the gate first means a tick already in flight takes no reading. The counter
			// is then set to the target so the run counts as finished, and polling is turned back
			// on. No final MeasurementIsCompleted is raised here.
			TimerStop();
			m_iTimerCounter = m_iTimerTicks;
			m_cUSBComm.AllowPolling = true;
			m_cUSBComm.USBPollingStart();
		}

        /// <summary>
        /// Create a measurement
        /// </summary>
		private lorsaTecMeasurement MakeAMeasurement()
		{
            // Dispatch by the current device's version ID: the Belvalix1130 path queries with
            // AdvancedMeasureValue, and all other devices with MeasureValue.
            if (m_cUSBComm.CurrentDevice.VersionID != Belvalix1130VersionId)
		    {
		        return MakeAMeasurementStd();
		    }
		    return MakeAMeasurementBelvalix1130();
		}

        /// <summary>
        /// Create a measurement for an "standard" BELVALIX
        /// </summary>
        private lorsaTecMeasurement MakeAMeasurementStd()
        {
            lorsaTecMeasurement cRetVal = new lorsaTecMeasurement();
            DataRow objData;
            lorsaTecHelperTools cHelperTools = new lorsaTecHelperTools();
            string[] arrRetVal = null;
            // -1 marks an angle whose value was never read; both -1 and 0 skip the unit conversion
            // below.
            double dblA1Value = -1;
            double dblA2Value = -1;
            double dblA3Value = -1;
            double dblTempValue = 0;
            int iErrorField = 0;
            // The reply is read by position. Element 2 is "0" when no reading came back. Elements
            // 3, 5 and 7 hold the three angle values, passed on as dGU, and 4, 6 and 8 hold their
            // status. Element 10 holds the temperature.
            arrRetVal = m_cUSBComm.MeasureValue(m_cHead.MeasAnglesBin, 1, 1);

            if (arrRetVal[2] != "0")
            {
                objData = NewMeasureRow(m_cDB, false);
                try
                {
                    dblA1Value = Convert.ToDouble(arrRetVal[3]);
                    dblA2Value = Convert.ToDouble(arrRetVal[5]);
                    dblA3Value = Convert.ToDouble(arrRetVal[7]);
                    dblTempValue = Convert.ToDouble(arrRetVal[10]);
                }
                catch (Exception exception)
                {
                    if (!ZEUtility.GlobalExceptionHandler.IsCriticalException(exception))
                    {
                        ZEUtility.GlobalExceptionHandler.ReportTheException(exception, ClassCode, "100050", "100050", "000000", "000000",
                                                                            lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, false);
                    }
                    else
                    {
                        ZEUtility.GlobalExceptionHandler.ReportTheException(exception, ClassCode, "101010", "101010", "101010", "101010",
                                                                            lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, false);
                        return null;
                    }
                }
                // When the Error column is Int16, the accumulated field is converted after each
                // bit is added, and the next bit is ORed into that converted value.
                bool colIntMode = m_cDB.ErrorFieldIsInt16;

                // A status of "-2" flags the angle: it sets bit 1, 256 or 65536 for the first,
                // second or third angle and forces the value to 0. Example: flagging the first and
                // third angles gives 1 | 65536 = 65537 before any Int16 conversion.
                if (arrRetVal[4] == "-2")
                {
                    iErrorField = iErrorField | 1;
                    if (colIntMode) iErrorField = cHelperTools.ConvertToInt16ErrorField(iErrorField);
                    objData["Error"] = iErrorField.ToString();
                    dblA1Value = 0;
                }
                if (arrRetVal[6] == "-2")
                {
                    iErrorField = iErrorField | 256;
                    if (colIntMode) iErrorField = cHelperTools.ConvertToInt16ErrorField(iErrorField);
                    objData["Error"] = iErrorField.ToString();
                    dblA2Value = 0;
                }
                if (arrRetVal[8] == "-2")
                {
                    iErrorField = iErrorField | 65536;
                    if (colIntMode) iErrorField = cHelperTools.ConvertToInt16ErrorField(iErrorField);
                    objData["Error"] = iErrorField.ToString();
                    dblA3Value = 0;
                }

                // Values are turned into the active unit by GetValueFromdGU with index 0 to 2.
                // Example: 523 dGU gives 52.3 without conversion. With percent conversion on index
                // 0, it gives 0.004907810096 * 523 = 2.57, rounded to 2.6.
                if (dblA1Value != -1 && dblA1Value != 0)
                {
                    dblA1Value = UnitHelper.Instance.GetValueFromdGU(dblA1Value, 0);
                }
                if (dblA2Value != -1 && dblA2Value != 0)
                {
                    dblA2Value = UnitHelper.Instance.GetValueFromdGU(dblA2Value, 1);
                }
                if (dblA3Value != -1 && dblA3Value != 0)
                {
                    dblA3Value = UnitHelper.Instance.GetValueFromdGU(dblA3Value, 2);
                }

                // Values are written as text with one decimal, so an unread angle is stored as
                // -1.0.
                objData["A1Value"] = dblA1Value.ToString("#0.0");
                objData["A2Value"] = dblA2Value.ToString("#0.0");
                objData["A3Value"] = dblA3Value.ToString("#0.0");
                objData["FavoriteAngle"] = m_cHead.GetFavoriteAngle(dblA1Value, dblA2Value, dblA3Value);
                // TempStmp gets the temperature divided by ten, while LastTemperatureValue keeps
                // the raw reply value.
                objData["TempStmp"] = dblTempValue / 10.0;
                m_cHead.LastTemperatureValue = dblTempValue;


                // Only angles selected in MeasAnglesBin get their counter and range columns; bits
                // 1, 2 and 4 stand for A1, A2 and A3.
                if ((m_cHead.MeasAnglesBin & 1) == 1)
                {
                    objData["A1Counter"] = m_iTimerCounter.ToString();
                    objData["A1UpperRange"] = m_cHead.A1.UpperRange.ToString();
                    objData["A1MidRange"] = m_cHead.A1.MidRange.ToString();
                    objData["A1LowerRange"] = m_cHead.A1.LowerRange.ToString();
                }
                if ((m_cHead.MeasAnglesBin & 2) == 2)
                {
                    objData["A2Counter"] = m_iTimerCounter.ToString();
                    objData["A2UpperRange"] = m_cHead.A2.UpperRange.ToString();
                    objData["A2MidRange"] = m_cHead.A2.MidRange.ToString();
                    objData["A2LowerRange"] = m_cHead.A2.LowerRange.ToString();
                }
                if ((m_cHead.MeasAnglesBin & 4) == 4)
                {
                    objData["A3Counter"] = m_iTimerCounter.ToString();
                    objData["A3UpperRange"] = m_cHead.A3.UpperRange.ToString();
                    objData["A3MidRange"] = m_cHead.A3.MidRange.ToString();
                    objData["A3LowerRange"] = m_cHead.A3.LowerRange.ToString();
                }

                // Records the unit the values were converted into.
                objData["Unit"] = UnitHelper.Instance.ActiveUnit;

                //Sequence
                m_cHead.Run.SequenceCountIsDirty = false;
                // While a sequence is active, the per-sequence count runs from 1 to
                // SequenceMeasCountFinal, and the reading after that starts the next sequence.
                // Example with a final of 5: the sixth reading makes the count 6, so SequenceCount
                // goes up, the count resets to 1, and SequenceCountIsDirty is set for this result
                // only. The row was built before this step, so its Sequence column holds the count
                // from before the increment.
                if (m_cHead.Run.SequenceIsActive)
                {
                    m_cHead.Run.SequenceMeasCountActual++;
                    if (m_cHead.Run.SequenceMeasCountActual > m_cHead.Run.SequenceMeasCountFinal)
                    {
                        m_cHead.Run.SequenceCountIsDirty = true;
                        m_cHead.Run.SequenceCount++;
                        m_cHead.Run.SequenceMeasCountActual = 1;
                    }
                }

                cRetVal.ConsistentMeasurementData = objData;
                cRetVal.CurrentHead = m_cHead;
            }
            else
            {
                // A reply without a reading gives a null result, which is passed on to
                // MeasurementIsCompleted as it is.
                cRetVal = null;
            }

            return cRetVal;
        }

        /// <summary>
        /// Create the measurementresult again
        /// </summary>
        /// <returns></returns>
        private lorsaTecMeasurement MakeAMeasurementBelvalix1130()
        {
            string[] arrRetVal = null;

            // Queries the device for the angles in MeasAnglesBin, then builds the row the same way
            // as for a reply supplied by the caller.
            arrRetVal = m_cUSBComm.AdvancedMeasureValue(m_cHead.MeasAnglesBin);

            return MakeAMeasurementBelvalix1130(arrRetVal);
        }

        /// <summary>
        /// Creates the measurement from the callback result data
        /// </summary>
        /// <param name="res"></param>
        /// <returns></returns>
        private lorsaTecMeasurement MakeAMeasurementBelvalix1130(string[] res)
         {
                lorsaTecMeasurement cRetVal = new lorsaTecMeasurement();
                DataRow objData;

                double dblA1Value = -1;
                double dblA2Value = -1;
                double dblA3Value = -1;

                // Element 0 equal to "2" marks a reply with data; any other value gives a null
                // result.
                if (res[0] == "2")
                {
                    objData = NewMeasureRow(m_cDB, true);

                    try
                    {
                        //Itererate over all angles,
                        //if angle is present in mask, get converted double value
                        int measCount = 4;
                        // Element 3 is a bit mask of the angles in the reply, and the values of
                        // the present angles follow from element 4 in steps of two. Example: mask
                        // 5 selects A1 and A3, read from elements 4 and 6, while A2 stays -1.
                        int mask = Convert.ToInt32(res[3]);
                        for (int i = 0; i < 3; i++)
                        {
                            int index = (1 << i);
                            if ((mask & index) == index)
                            {
                                double curVal = 0.0;
                                // A failed parse leaves curVal at 0, so that angle is stored as 0.
                                // Values on this path are stored as received, with no unit
                                // conversion.
                                bool parsed = double.TryParse(res[measCount], NumberStyles.Any, lorsaTecCulture.cNumberFormatInfo, out curVal);
                                switch (i)
                                {
                                    case 0:
                                        {
                                            dblA1Value = curVal;
                                            break;
                                        }
                                    case 1:

                                        {
                                            dblA2Value = curVal;
                                            break;
                                        }

                                    case 2:
                                        {
                                            dblA3Value = curVal;
                                            break;
                                        }
                                }

                                measCount = measCount + 2;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        if (!ZEUtility.GlobalExceptionHandler.IsCriticalException(exception))
                        {
                            ZEUtility.GlobalExceptionHandler.ReportTheException(exception, ClassCode, "100050", "100050", "000000", "000000",
                                                                                lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, false);
                        }
                        else
                        {
                            ZEUtility.GlobalExceptionHandler.ReportTheException(exception, ClassCode, "101010", "101010", "101010", "101010",
                                                                                lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, false);
                            return null; 
                        }
                    }

                    // Angles absent from the mask keep -1 and are written as -1.0.
                    objData["A1Value"] = dblA1Value.ToString("#0.0");
                    objData["A2Value"] = dblA2Value.ToString("#0.0");
                    objData["A3Value"] = dblA3Value.ToString("#0.0");
                    objData["FavoriteAngle"] = m_cHead.GetFavoriteAngle(dblA1Value, dblA2Value, dblA3Value);

                if ((m_cHead.MeasAnglesBin & 1) == 1)
                {
                    objData["A1Counter"] = m_iTimerCounter.ToString();
                    objData["A1UpperRange"] = m_cHead.A1.UpperRange.ToString();
                    objData["A1MidRange"] = m_cHead.A1.MidRange.ToString();
                    objData["A1LowerRange"] = m_cHead.A1.LowerRange.ToString();
                }
                if ((m_cHead.MeasAnglesBin & 2) == 2)
                {
                    objData["A2Counter"] = m_iTimerCounter.ToString();
                    objData["A2UpperRange"] = m_cHead.A2.UpperRange.ToString();
                    objData["A2MidRange"] = m_cHead.A2.MidRange.ToString();
                    objData["A2LowerRange"] = m_cHead.A2.LowerRange.ToString();
                }
                if ((m_cHead.MeasAnglesBin & 4) == 4)
                {
                    objData["A3Counter"] = m_iTimerCounter.ToString();
                    objData["A3UpperRange"] = m_cHead.A3.UpperRange.ToString();
                    objData["A3MidRange"] = m_cHead.A3.MidRange.ToString();
                    objData["A3LowerRange"] = m_cHead.A3.LowerRange.ToString();
                }

                objData["Unit"] = SuppressHelper.Instance.ActiveUnit;

                //Sequence
                m_cHead.Run.SequenceCountIsDirty = false;
                if (m_cHead.Run.SequenceIsActive)
                {
                    m_cHead.Run.SequenceMeasCountActual++;
                    if (m_cHead.Run.SequenceMeasCountActual > m_cHead.Run.SequenceMeasCountFinal)
                    {
                        m_cHead.Run.SequenceCountIsDirty = true;
                        m_cHead.Run.SequenceCount++;
                        m_cHead.Run.SequenceMeasCountActual = 1;
                    }
                }

                cRetVal.ConsistentMeasurementData = objData;
                cRetVal.CurrentHead = m_cHead;
            }
            else
            {
                // A reply without data gives a null result.
                cRetVal = null;
            }

            return cRetVal;
        }

        /// <summary>
        /// Adds a new Measurement
        /// </summary>
        private DataRow NewMeasureRow(lorsaTecDataBase db, bool belvalix1130)
		{
			// NewRow gives a row with the table's columns that is not yet added to the table; the
			// caller receives it through the returned measurement.
			DataRow objRetVal;

			DateTime Now = default(DateTime);

			Now = DateTime.Today;

			objRetVal = db.ProjectData.Tables[0].NewRow();
			objRetVal["Manufacturer"] = m_cHead.Manufacturer;
			objRetVal["SerialID"] = m_cHead.SerialID;
			objRetVal["Customer"] = m_cHead.Customer;
			objRetVal["DeviceName"] = m_cHead.DeviceName;
			objRetVal["FriendlyName"] = m_cHead.FriendlyName;
			objRetVal["ExpiryDate"] = m_cHead.ExpiryDate;
			objRetVal["Angles"] = m_cHead.AnglesBin.ToString();

			Now = DateTime.Now;
			// The culture's short date, and the first 8 characters of the TimeSpan text, which is
			// hh:mm:ss.
			objRetVal["DateStmp"] = Now.ToShortDateString();
			objRetVal["TimeStmp"] = Now.TimeOfDay.ToString().Substring(0, 8);

			int iGrpSeed = 0;
			// Seeds are only looked up when the filtered data has rows. Otherwise the seed starts
			// from 0, the row gets 1, and the cache is reset to 0.
			if (m_cDB.FilteredData.Count > 0)
			{
				try
				{
					// search actual GrpSeed
					string str = m_cHead.Run.Group.ToString();
					// The table maximum is only computed when the serial or group differs from the
					// cached pair; otherwise the cached seed is raised by one. Single quotes are
					// doubled so the values stay inside the filter's quoted strings.
					if (mGrpSeed.Group != str || mGrpSeed.Sn != m_cHead.SerialID)
					{
						// With no matching rows, Compute returns DBNull, which Convert.ToInt32
						// rejects, and the catch leaves the seed at 0. Example: a maximum of 7
						// gives the row seed 8 and caches 7; the next reading in that group then
						// caches 8 and gets 9.
						iGrpSeed = Convert.ToInt32(m_cDB.ProjectData.Tables[0].Compute("Max(GrpSeed)", " SerialID = '" + m_cHead.SerialID.ToString().Replace("'", "''") +
																							 "' AND Grp = '" + str.Replace("'", "''") + "'"));
					}
					else
					{
						iGrpSeed = mGrpSeed.GrpSeed + 1;
					}
				}
				catch (Exception exception)
				{
					// Non-critical lookup failures are only logged, and the row goes on with seed
					// 0.
					if (!ZEUtility.GlobalExceptionHandler.IsCriticalException(exception))
					{
						ZEUtility.GlobalExceptionHandler.ReportTheException(exception, ClassCode, "100050", "100050", "000000", "000000",
																			lorsaTecExceptionHandler.ReportMode.WriteLog, false);
					}
					else
					{
						ZEUtility.GlobalExceptionHandler.ReportTheException(exception, ClassCode, "101010", "101010", "101010", "101010",
																			lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
					}
				}
			}
			// store actual GrpSeed for next time
			mGrpSeed = new GrpSeedInfo
						   {
							   Sn = m_cHead.SerialID,
							   Group = m_cHead.Run.Group,
							   GrpSeed = iGrpSeed
						   };
			// current GrpSeed = next free GrpSeed
			objRetVal["GrpSeed"] = iGrpSeed + 1;
			objRetVal["Grp"] = m_cHead.Run.Group;
			objRetVal["SampleName"] = m_cHead.Run.SampleName;
			objRetVal["Remark"] = m_cHead.Run.Remark;
		    // The flag selects how the calibration standard values are read and converted.
		    SetCalStandValue(objRetVal, belvalix1130);
			if (m_cHead.Run.SequenceIsActive)
			{
				// Sequence numbers are written three digits wide, so 7 becomes 007; without an
				// active sequence the column is empty.
				objRetVal["Sequence"] = m_cHead.Run.SequenceCount.ToString("#000");
			}
			else
			{
				objRetVal["Sequence"] = "";
			}
			objRetVal["Save"] = m_cHead.SaveToDB;

			return objRetVal;
		}

        /// <summary>
        /// sets the calibration stadardvalues
        /// </summary>
        /// <param name="row"></param>
        /// <param name="belvalix1130"></param>
        private void SetCalStandValue(DataRow row, bool belvalix1130)
        {

            // In both branches, a standard value of zero or less is stored unconverted, a positive
            // value is converted, and each value is written with one decimal.
            double val;

            // A1
            if (belvalix1130)
            {
                val = m_cHead.A1.CalStandValue;
                if (val > 0)
                {
                    val = SuppressHelper.Instance.GetValueFromGU(val, m_cHead.A1.Cal2StandValue);
                }
                row["A1CalStandValue"] = val.ToString("#0.0");
                val = m_cHead.A2.CalStandValue;
                if (val > 0)
                {
                    val = SuppressHelper.Instance.GetValueFromGU(val, m_cHead.A2.Cal2StandValue);
                }
                row["A2CalStandValue"] = val.ToString("#0.0");
                val = m_cHead.A3.CalStandValue;
                if (val > 0)
                {
                    val = SuppressHelper.Instance.GetValueFromGU(val, m_cHead.A3.Cal2StandValue);
                }
                row["A3CalStandValue"] = val.ToString("#0.0");
            }
            else
            {
                // Cal2Standard chooses the second standard value over the first. Example: 92.3 GU
                // is stored as 92.3 without conversion. With percent conversion on index 0, it
                // becomes 0.04907810096 * 92.3 = 4.53, rounded to 4.5.
                val = m_cHead.A1.Cal2Standard ? m_cHead.A1.Cal2StandValue : m_cHead.A1.CalStandValue;
                if (val > 0)
                {
                    val = UnitHelper.Instance.GetValueFromGU(val, 0);
                }
                row["A1CalStandValue"] = val.ToString("#0.0");

                // A2
                val = m_cHead.A2.Cal2Standard ? m_cHead.A2.Cal2StandValue : m_cHead.A2.CalStandValue;
                if (val > 0)
                {
                    val = UnitHelper.Instance.GetValueFromGU(val, 1);
                }
                row["A2CalStandValue"] = val.ToString("#0.0");

                // A3
                val = m_cHead.A3.Cal2Standard ? m_cHead.A3.Cal2StandValue : m_cHead.A3.CalStandValue;
                if (val > 0)
                {
                    val = UnitHelper.Instance.GetValueFromGU(val, 2);
                }
                row["A3CalStandValue"] = val.ToString("#0.0");
            }
        }

        /// <summary>
        /// sets the locked for measure flag
        /// </summary>
        public bool IsLockedForMeasuring
        {
            get { return mblnIsLockedForMeasuring; }
            set	{mblnIsLockedForMeasuring = value; }
        }
	}
}

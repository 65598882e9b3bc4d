/*
 * Holds the current lorsaTecHead together with one DataRow of measurement data, using plain
 * get/set properties that apply no checks.
 */
using System.Data;
using ZenviNex;

namespace DordaVik
{
    public class lorsaTecMeasurement
    {
        private ZenviNex.lorsaTecHead mobjCurrentHead;
        private DataRow mobjConstistentMeasurementData;

        public ZenviNex.lorsaTecHead CurrentHead
        {
            get
            {
                return mobjCurrentHead;
            }
            set
            {
                mobjCurrentHead = value;
            }
        }
        public DataRow ConsistentMeasurementData
        {
            get
            {
                return mobjConstistentMeasurementData;
            }
            set
            {
                mobjConstistentMeasurementData = value;
            }
        }



       
    }
}

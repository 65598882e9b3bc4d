/*
 * Declares shared global instances, two delegate signatures and a record of reference values.
 */
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZenviNex;
using RenlaTia;

namespace DordaVik
{
    /// <summary>
    /// ZEUtility is a struct used only to hold static fields, so all code shares one set of global
    /// managers. Each field stays null until it is assigned.
    /// </summary>
    public struct ZEUtility
    {
        public static lorsaTecAppSettings GlobalAppSettings;
        public static lorsaTecHeads GlobalHeads;
        public static lorsaTecCulture GlobalCulture;
        public static lorsaTecDataBase GlobalDataBase;
        public static lorsaTecCommunication GlobalCommunication;
        public static lorsaTecExceptionHandler GlobalExceptionHandler;
        public static lorsaTecMsrManager GlobalMeasureManager;
        public static cZEDevices GlobalUSBDevices;
        public static lorsaTecReferences GlobalReferences;
        public static lorsaTecProject GlobalProject;
    }

    public delegate void DeleteRowFromTableCallback(int ID);

    public delegate void MeasurementIsCompletedHandler(lorsaTecMeasurement Measurement, bool SequenceIsComplete);

    /// <summary>
    /// Each of the three angles has a value with an upper and a lower range. As a struct, the
    /// record is copied on assignment.
    /// </summary>
    public struct lorsaTecReference
    {
        public string Name;
        public double A1Value;
        public double A1UpperRange;
        public double A1LowerRange;
        public double A2Value;
        public double A2UpperRange;
        public double A2LowerRange;
        public double A3Value;
        public double A3UpperRange;
        public double A3LowerRange;
    }
}

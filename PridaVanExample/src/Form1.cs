/*
 * A Windows Forms window that finds devices through PridaVanDevices, opens the one picked in the
 * list, and drives measurement, calibration and polling on it. Find Devices fills mFoundDevices
 * and the list box, a list selection sets mSelectedDevice, and Open Device opens it, subscribes to
 * its measurement and standard events, and rebuilds the angle controls from its SupportedAngles.
 * Nearly every handler reads mSelectedDevice, while the calibration controls write mbteCalAngleNo,
 * mdblCalValue and mIs2nd for btnCalibrate_Click to read. Device and connection events may arrive
 * off the UI thread and are passed to it with Invoke before any label changes. Load subscribes to
 * connection changes, and Closing turns them off and closes an open device.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telsadex.PridaVan;
using System.Reflection;

namespace Telsadex.PridaVanExample
{
    /// <summary>
    /// This class is the main form of the example application.
    /// It shows how to communicate with the BELVALIX 1064 interface control.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {

        #region Instances Variables

        /// <summary>
        /// Filled by btnFindDevices_Click, which adds one list entry per array slot in the same
        /// order, so list index i always refers to mFoundDevices[i]; null or empty when the scan
        /// finds nothing.
        /// </summary>
        PridaVanDevice[] mFoundDevices;								// Holds all found devices
        /// <summary>
        /// Set only from the list selection; UpdateControls, UpdateOnStandardState and
        /// CheckCalValue read it without a null check, so they expect a device to be selected.
        /// </summary>
        PridaVanDevice mSelectedDevice;								// Selected device or null
        /// <summary>
        /// Angle bit passed to Calibrate: 1, 2 or 4, the same bit values used in SupportedAngles
        /// and ActiveAngles; written by the radio button handlers.
        /// </summary>
        byte mbteCalAngleNo;											// Angle to calibrate
        /// <summary>
        /// Parsed from txtCalValue on every text change; btnCalibrate_Click uses it only when
        /// mIs2nd is true.
        /// </summary>
        double mdblCalValue;											// Value of 2. Standard in GU
        /// <summary>
        /// Copy of chkCalOn2ndStd.Checked kept by its CheckedChanged handler for
        /// btnCalibrate_Click.
        /// </summary>
        bool mIs2nd;													// CheckBox 2. Standard checked?

        #endregion

        #region Delegates

        /// <summary>
        /// These delegate types let the device event handlers pass a bool, a double array or
        /// nothing through Control.Invoke to the UI thread.
        /// </summary>
        public delegate void GeneralBoolCallback(bool val);
        public delegate void GeneralDoubleArrCallback(double[] val);
        public delegate void GeneralVoidCallback();
        #endregion

        #region Windows Controls Variables

        private Button btnFindDevices;									// Find Devices
        private System.ComponentModel.Container components;				// Required designer variable.
        private Button btnMeasure;										// Measure
        private Button btnCalibrate;									// Calibrate
        private Label lblIsOnStdValue;									// Shows if calibrated
        private ListBox lstDeviceSelection;								// To select a device
        private GroupBox grpDeviceSelection;							// Group device selection
        private GroupBox grpDeviceInfo;									// Group device Info
        private GroupBox grpControl;										// Group control
        private GroupBox grpMeasurement;								// Group measurement
        private GroupBox grpCalibrate;									// Group calibration
        private TextBox txtCalValue;									// Calibration value
        private Label lblCalibrationValue;								// Shows if calibrated
        private Label lblSerialNo;										// Shows serial number
        private Label lblCustomerName;									// Shows customer name
        private Label lblFriendlyName;									// Shows friendly name
        private Label lblIsOnStd;										// Shows if calibrated
        private Label lblSerialNoValue;									// Text serial number
        private Label lblCustomerNameValue;								// Text customer name
        private Label lblFriendlyNameValue;								// Text friendly name
        private GroupBox grpMeasureValues;								// Group measure values
        private Label lblA1;											// Shows Angle1 Value
        private Label lblA2;											// Shows Angle2 Value
        private Label lblA3;											// Shows Angle3 Value
        private Label lblA2Value;										// Text Angle2 Value
        private Label lblA3Value;										// Text Angle3 Value
        private Label lblA1Value;										// Text Angle1 Value
        private Button btnOpenDevice;									// Open Device
        private Button btnCloseDevice;									// Close Device
        private RadioButton rdoAngle3;									// Radio Button Angle3
        private RadioButton rdoAngle2;									// Radio Button Angle2
        private RadioButton rdoAngle1;									// Radio Button Angle1
        private CheckBox chkAngle3;										// CheckBox 3
        private CheckBox chkAngle2;										// CheckBox 2
        private CheckBox chkAngle1;										// CheckBox 1
        private CheckBox chkCalOn2ndStd;								// CheckBox 2.Std 
        private CheckBox chkEnablePolling;								// CheckBox enable Polling
        private System.Windows.Forms.Label lblSelectDevice; 			// Label Select Device
        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// InitializeComponent must run first because InitialidallaLio and the title code write to
        /// the controls and form it creates.
        /// </summary>
        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Setting rdoAngle1.Checked here fires rdoAngle1_CheckedChanged, so mbteCalAngleNo
            // starts as 1 rather than 0.
            InitialidallaLio();

            // Set up main window title
            AssemblyTitleAttribute attribute = (AssemblyTitleAttribute)
                Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(),
                                typeof(AssemblyTitleAttribute), false);
            Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
            this.Text = string.Format("{0} - {1}", attribute.Title, a.GetName().Version);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Forms Designer

        /// <summary>
        /// Windows forms designer creation of the program
        /// </summary>
        private void InitializeComponent()
        {
            this.btnFindDevices = new System.Windows.Forms.Button();
            this.btnOpenDevice = new System.Windows.Forms.Button();
            this.btnMeasure = new System.Windows.Forms.Button();
            this.lblIsOnStdValue = new System.Windows.Forms.Label();
            this.btnCalibrate = new System.Windows.Forms.Button();
            this.btnCloseDevice = new System.Windows.Forms.Button();
            this.lstDeviceSelection = new System.Windows.Forms.ListBox();
            this.grpDeviceSelection = new System.Windows.Forms.GroupBox();
            this.chkEnablePolling = new System.Windows.Forms.CheckBox();
            this.lblSelectDevice = new System.Windows.Forms.Label();
            this.grpDeviceInfo = new System.Windows.Forms.GroupBox();
            this.lblFriendlyNameValue = new System.Windows.Forms.Label();
            this.lblCustomerNameValue = new System.Windows.Forms.Label();
            this.lblSerialNoValue = new System.Windows.Forms.Label();
            this.lblIsOnStd = new System.Windows.Forms.Label();
            this.lblFriendlyName = new System.Windows.Forms.Label();
            this.lblCustomerName = new System.Windows.Forms.Label();
            this.lblSerialNo = new System.Windows.Forms.Label();
            this.grpControl = new System.Windows.Forms.GroupBox();
            this.grpCalibrate = new System.Windows.Forms.GroupBox();
            this.chkCalOn2ndStd = new System.Windows.Forms.CheckBox();
            this.lblCalibrationValue = new System.Windows.Forms.Label();
            this.txtCalValue = new System.Windows.Forms.TextBox();
            this.rdoAngle3 = new System.Windows.Forms.RadioButton();
            this.rdoAngle2 = new System.Windows.Forms.RadioButton();
            this.rdoAngle1 = new System.Windows.Forms.RadioButton();
            this.grpMeasurement = new System.Windows.Forms.GroupBox();
            this.chkAngle3 = new System.Windows.Forms.CheckBox();
            this.chkAngle2 = new System.Windows.Forms.CheckBox();
            this.chkAngle1 = new System.Windows.Forms.CheckBox();
            this.grpMeasureValues = new System.Windows.Forms.GroupBox();
            this.lblA3Value = new System.Windows.Forms.Label();
            this.lblA2Value = new System.Windows.Forms.Label();
            this.lblA1Value = new System.Windows.Forms.Label();
            this.lblA3 = new System.Windows.Forms.Label();
            this.lblA2 = new System.Windows.Forms.Label();
            this.lblA1 = new System.Windows.Forms.Label();
            this.grpDeviceSelection.SuspendLayout();
            this.grpDeviceInfo.SuspendLayout();
            this.grpControl.SuspendLayout();
            this.grpCalibrate.SuspendLayout();
            this.grpMeasurement.SuspendLayout();
            this.grpMeasureValues.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnFindDevices
            // 
            this.btnFindDevices.Location = new System.Drawing.Point(32, 64);
            this.btnFindDevices.Name = "btnFindDevices";
            this.btnFindDevices.Size = new System.Drawing.Size(104, 32);
            this.btnFindDevices.TabIndex = 0;
            this.btnFindDevices.Text = "Find Devices";
            this.btnFindDevices.Click += new System.EventHandler(this.btnFindDevices_Click);
            // 
            // btnOpenDevice
            // 
            this.btnOpenDevice.Location = new System.Drawing.Point(32, 120);
            this.btnOpenDevice.Name = "btnOpenDevice";
            this.btnOpenDevice.Size = new System.Drawing.Size(104, 32);
            this.btnOpenDevice.TabIndex = 2;
            this.btnOpenDevice.Text = "Open Device";
            this.btnOpenDevice.Click += new System.EventHandler(this.btnOpenDevice_Click);
            // 
            // btnMeasure
            // 
            this.btnMeasure.Location = new System.Drawing.Point(24, 32);
            this.btnMeasure.Name = "btnMeasure";
            this.btnMeasure.Size = new System.Drawing.Size(104, 32);
            this.btnMeasure.TabIndex = 8;
            this.btnMeasure.Text = "Measure";
            this.btnMeasure.Click += new System.EventHandler(this.btnMeasure_Click);
            // 
            // lblIsOnStdValue
            // 
            this.lblIsOnStdValue.Location = new System.Drawing.Point(120, 160);
            this.lblIsOnStdValue.Name = "lblIsOnStdValue";
            this.lblIsOnStdValue.Size = new System.Drawing.Size(168, 24);
            this.lblIsOnStdValue.TabIndex = 14;
            // 
            // btnCalibrate
            // 
            this.btnCalibrate.Location = new System.Drawing.Point(24, 24);
            this.btnCalibrate.Name = "btnCalibrate";
            this.btnCalibrate.Size = new System.Drawing.Size(104, 32);
            this.btnCalibrate.TabIndex = 15;
            this.btnCalibrate.Text = "Calibrate";
            this.btnCalibrate.Click += new System.EventHandler(this.btnCalibrate_Click);
            // 
            // btnCloseDevice
            // 
            this.btnCloseDevice.Location = new System.Drawing.Point(32, 176);
            this.btnCloseDevice.Name = "btnCloseDevice";
            this.btnCloseDevice.Size = new System.Drawing.Size(104, 32);
            this.btnCloseDevice.TabIndex = 16;
            this.btnCloseDevice.Text = "Close Device";
            this.btnCloseDevice.Click += new System.EventHandler(this.btnCloseDevice_Click);
            // 
            // lstDeviceSelection
            // 
            this.lstDeviceSelection.Location = new System.Drawing.Point(160, 64);
            this.lstDeviceSelection.Name = "lstDeviceSelection";
            this.lstDeviceSelection.Size = new System.Drawing.Size(176, 95);
            this.lstDeviceSelection.TabIndex = 18;
            this.lstDeviceSelection.SelectedIndexChanged += new System.EventHandler(this.lstDeviceSelection_SelectedIndexChanged);
            // 
            // grpDeviceSelection
            // 
            this.grpDeviceSelection.Controls.Add(this.chkEnablePolling);
            this.grpDeviceSelection.Controls.Add(this.lblSelectDevice);
            this.grpDeviceSelection.Location = new System.Drawing.Point(16, 16);
            this.grpDeviceSelection.Name = "grpDeviceSelection";
            this.grpDeviceSelection.Size = new System.Drawing.Size(344, 216);
            this.grpDeviceSelection.TabIndex = 19;
            this.grpDeviceSelection.TabStop = false;
            this.grpDeviceSelection.Text = "Device Selection";
            // 
            // chkEnablePolling
            // 
            this.chkEnablePolling.Location = new System.Drawing.Point(152, 168);
            this.chkEnablePolling.Name = "chkEnablePolling";
            this.chkEnablePolling.Size = new System.Drawing.Size(160, 24);
            this.chkEnablePolling.TabIndex = 1;
            this.chkEnablePolling.Text = "Enable Polling";
            this.chkEnablePolling.CheckedChanged += new System.EventHandler(this.chkEnablePolling_CheckedChanged);
            // 
            // lblSelectDevice
            // 
            this.lblSelectDevice.Location = new System.Drawing.Point(144, 24);
            this.lblSelectDevice.Name = "lblSelectDevice";
            this.lblSelectDevice.Size = new System.Drawing.Size(176, 23);
            this.lblSelectDevice.TabIndex = 0;
            this.lblSelectDevice.Text = "Select device to open:";
            // 
            // grpDeviceInfo
            // 
            this.grpDeviceInfo.Controls.Add(this.lblFriendlyNameValue);
            this.grpDeviceInfo.Controls.Add(this.lblCustomerNameValue);
            this.grpDeviceInfo.Controls.Add(this.lblSerialNoValue);
            this.grpDeviceInfo.Controls.Add(this.lblIsOnStd);
            this.grpDeviceInfo.Controls.Add(this.lblFriendlyName);
            this.grpDeviceInfo.Controls.Add(this.lblCustomerName);
            this.grpDeviceInfo.Controls.Add(this.lblSerialNo);
            this.grpDeviceInfo.Controls.Add(this.lblIsOnStdValue);
            this.grpDeviceInfo.Location = new System.Drawing.Point(16, 240);
            this.grpDeviceInfo.Name = "grpDeviceInfo";
            this.grpDeviceInfo.Size = new System.Drawing.Size(344, 208);
            this.grpDeviceInfo.TabIndex = 20;
            this.grpDeviceInfo.TabStop = false;
            this.grpDeviceInfo.Text = "Device Info";
            // 
            // lblFriendlyNameValue
            // 
            this.lblFriendlyNameValue.Location = new System.Drawing.Point(120, 120);
            this.lblFriendlyNameValue.Name = "lblFriendlyNameValue";
            this.lblFriendlyNameValue.Size = new System.Drawing.Size(168, 23);
            this.lblFriendlyNameValue.TabIndex = 21;
            // 
            // lblCustomerNameValue
            // 
            this.lblCustomerNameValue.Location = new System.Drawing.Point(120, 80);
            this.lblCustomerNameValue.Name = "lblCustomerNameValue";
            this.lblCustomerNameValue.Size = new System.Drawing.Size(168, 23);
            this.lblCustomerNameValue.TabIndex = 20;
            // 
            // lblSerialNoValue
            // 
            this.lblSerialNoValue.Location = new System.Drawing.Point(120, 40);
            this.lblSerialNoValue.Name = "lblSerialNoValue";
            this.lblSerialNoValue.Size = new System.Drawing.Size(168, 23);
            this.lblSerialNoValue.TabIndex = 19;
            // 
            // lblIsOnStd
            // 
            this.lblIsOnStd.Location = new System.Drawing.Point(16, 160);
            this.lblIsOnStd.Name = "lblIsOnStd";
            this.lblIsOnStd.Size = new System.Drawing.Size(100, 23);
            this.lblIsOnStd.TabIndex = 18;
            this.lblIsOnStd.Text = "Is on Standard:";
            // 
            // lblFriendlyName
            // 
            this.lblFriendlyName.Location = new System.Drawing.Point(16, 120);
            this.lblFriendlyName.Name = "lblFriendlyName";
            this.lblFriendlyName.Size = new System.Drawing.Size(100, 23);
            this.lblFriendlyName.TabIndex = 17;
            this.lblFriendlyName.Text = "Friendly Name:";
            // 
            // lblCustomerName
            // 
            this.lblCustomerName.Location = new System.Drawing.Point(16, 80);
            this.lblCustomerName.Name = "lblCustomerName";
            this.lblCustomerName.Size = new System.Drawing.Size(100, 23);
            this.lblCustomerName.TabIndex = 16;
            this.lblCustomerName.Text = "Customer Name:";
            // 
            // lblSerialNo
            // 
            this.lblSerialNo.Location = new System.Drawing.Point(16, 40);
            this.lblSerialNo.Name = "lblSerialNo";
            this.lblSerialNo.Size = new System.Drawing.Size(100, 23);
            this.lblSerialNo.TabIndex = 15;
            this.lblSerialNo.Text = "Serial No:";
            // 
            // grpControl
            // 
            this.grpControl.Controls.Add(this.grpCalibrate);
            this.grpControl.Controls.Add(this.grpMeasurement);
            this.grpControl.Location = new System.Drawing.Point(376, 16);
            this.grpControl.Name = "grpControl";
            this.grpControl.Size = new System.Drawing.Size(272, 320);
            this.grpControl.TabIndex = 21;
            this.grpControl.TabStop = false;
            this.grpControl.Text = "Device Control";
            // 
            // grpCalibrate
            // 
            this.grpCalibrate.Controls.Add(this.chkCalOn2ndStd);
            this.grpCalibrate.Controls.Add(this.lblCalibrationValue);
            this.grpCalibrate.Controls.Add(this.txtCalValue);
            this.grpCalibrate.Controls.Add(this.rdoAngle3);
            this.grpCalibrate.Controls.Add(this.rdoAngle2);
            this.grpCalibrate.Controls.Add(this.rdoAngle1);
            this.grpCalibrate.Controls.Add(this.btnCalibrate);
            this.grpCalibrate.Location = new System.Drawing.Point(16, 128);
            this.grpCalibrate.Name = "grpCalibrate";
            this.grpCalibrate.Size = new System.Drawing.Size(240, 176);
            this.grpCalibrate.TabIndex = 1;
            this.grpCalibrate.TabStop = false;
            this.grpCalibrate.Text = "Calibration";
            // 
            // chkCalOn2ndStd
            // 
            this.chkCalOn2ndStd.Location = new System.Drawing.Point(24, 80);
            this.chkCalOn2ndStd.Name = "chkCalOn2ndStd";
            this.chkCalOn2ndStd.Size = new System.Drawing.Size(104, 24);
            this.chkCalOn2ndStd.TabIndex = 21;
            this.chkCalOn2ndStd.Text = "2. Standard";
            this.chkCalOn2ndStd.CheckedChanged += new System.EventHandler(this.chkCalOn2ndStd_CheckedChanged);
            // 
            // lblCalibrationValue
            // 
            this.lblCalibrationValue.Location = new System.Drawing.Point(24, 120);
            this.lblCalibrationValue.Name = "lblCalibrationValue";
            this.lblCalibrationValue.Size = new System.Drawing.Size(128, 23);
            this.lblCalibrationValue.TabIndex = 20;
            this.lblCalibrationValue.Text = "Calibration Value [GU]";
            // 
            // txtCalValue
            // 
            this.txtCalValue.Location = new System.Drawing.Point(24, 144);
            this.txtCalValue.MaxLength = 6;
            this.txtCalValue.Name = "txtCalValue";
            this.txtCalValue.Size = new System.Drawing.Size(104, 20);
            this.txtCalValue.TabIndex = 19;
            this.txtCalValue.TextChanged += new System.EventHandler(this.txtCalValue_TextChanged);
            this.txtCalValue.Leave += new System.EventHandler(this.txtCalValue_Leave);
            // 
            // rdoAngle3
            // 
            this.rdoAngle3.Location = new System.Drawing.Point(168, 88);
            this.rdoAngle3.Name = "rdoAngle3";
            this.rdoAngle3.Size = new System.Drawing.Size(64, 24);
            this.rdoAngle3.TabIndex = 18;
            this.rdoAngle3.Text = "Angle 3";
            this.rdoAngle3.CheckedChanged += new System.EventHandler(this.rdoAngle3_CheckedChanged);
            // 
            // rdoAngle2
            // 
            this.rdoAngle2.Location = new System.Drawing.Point(168, 56);
            this.rdoAngle2.Name = "rdoAngle2";
            this.rdoAngle2.Size = new System.Drawing.Size(64, 24);
            this.rdoAngle2.TabIndex = 17;
            this.rdoAngle2.Text = "Angle 2";
            this.rdoAngle2.CheckedChanged += new System.EventHandler(this.rdoAngle2_CheckedChanged);
            // 
            // rdoAngle1
            // 
            this.rdoAngle1.Location = new System.Drawing.Point(168, 24);
            this.rdoAngle1.Name = "rdoAngle1";
            this.rdoAngle1.Size = new System.Drawing.Size(64, 24);
            this.rdoAngle1.TabIndex = 16;
            this.rdoAngle1.Text = "Angle 1";
            this.rdoAngle1.CheckedChanged += new System.EventHandler(this.rdoAngle1_CheckedChanged);
            // 
            // grpMeasurement
            // 
            this.grpMeasurement.Controls.Add(this.chkAngle3);
            this.grpMeasurement.Controls.Add(this.chkAngle2);
            this.grpMeasurement.Controls.Add(this.chkAngle1);
            this.grpMeasurement.Controls.Add(this.btnMeasure);
            this.grpMeasurement.Location = new System.Drawing.Point(16, 24);
            this.grpMeasurement.Name = "grpMeasurement";
            this.grpMeasurement.Size = new System.Drawing.Size(240, 96);
            this.grpMeasurement.TabIndex = 0;
            this.grpMeasurement.TabStop = false;
            this.grpMeasurement.Text = "Measurement";
            // 
            // chkAngle3
            // 
            this.chkAngle3.Location = new System.Drawing.Point(168, 64);
            this.chkAngle3.Name = "chkAngle3";
            this.chkAngle3.Size = new System.Drawing.Size(64, 24);
            this.chkAngle3.TabIndex = 11;
            this.chkAngle3.Text = "Angle 3";
            this.chkAngle3.CheckedChanged += new System.EventHandler(this.chkAngle3_CheckedChanged);
            // 
            // chkAngle2
            // 
            this.chkAngle2.Location = new System.Drawing.Point(168, 40);
            this.chkAngle2.Name = "chkAngle2";
            this.chkAngle2.Size = new System.Drawing.Size(64, 24);
            this.chkAngle2.TabIndex = 10;
            this.chkAngle2.Text = "Angle 2";
            this.chkAngle2.CheckedChanged += new System.EventHandler(this.chkAngle2_CheckedChanged);
            // 
            // chkAngle1
            // 
            this.chkAngle1.Location = new System.Drawing.Point(168, 16);
            this.chkAngle1.Name = "chkAngle1";
            this.chkAngle1.Size = new System.Drawing.Size(64, 24);
            this.chkAngle1.TabIndex = 9;
            this.chkAngle1.Text = "Angle 1";
            this.chkAngle1.CheckedChanged += new System.EventHandler(this.chkAngle1_CheckedChanged);
            // 
            // grpMeasureValues
            // 
            this.grpMeasureValues.Controls.Add(this.lblA3Value);
            this.grpMeasureValues.Controls.Add(this.lblA2Value);
            this.grpMeasureValues.Controls.Add(this.lblA1Value);
            this.grpMeasureValues.Controls.Add(this.lblA3);
            this.grpMeasureValues.Controls.Add(this.lblA2);
            this.grpMeasureValues.Controls.Add(this.lblA1);
            this.grpMeasureValues.Location = new System.Drawing.Point(376, 344);
            this.grpMeasureValues.Name = "grpMeasureValues";
            this.grpMeasureValues.Size = new System.Drawing.Size(272, 104);
            this.grpMeasureValues.TabIndex = 22;
            this.grpMeasureValues.TabStop = false;
            this.grpMeasureValues.Text = "Measurements [GU]:";
            // 
            // lblA3Value
            // 
            this.lblA3Value.Location = new System.Drawing.Point(80, 72);
            this.lblA3Value.Name = "lblA3Value";
            this.lblA3Value.Size = new System.Drawing.Size(100, 23);
            this.lblA3Value.TabIndex = 5;
            // 
            // lblA2Value
            // 
            this.lblA2Value.Location = new System.Drawing.Point(80, 48);
            this.lblA2Value.Name = "lblA2Value";
            this.lblA2Value.Size = new System.Drawing.Size(100, 23);
            this.lblA2Value.TabIndex = 4;
            // 
            // lblA1Value
            // 
            this.lblA1Value.Location = new System.Drawing.Point(80, 24);
            this.lblA1Value.Name = "lblA1Value";
            this.lblA1Value.Size = new System.Drawing.Size(100, 23);
            this.lblA1Value.TabIndex = 3;
            // 
            // lblA3
            // 
            this.lblA3.Location = new System.Drawing.Point(24, 72);
            this.lblA3.Name = "lblA3";
            this.lblA3.Size = new System.Drawing.Size(48, 23);
            this.lblA3.TabIndex = 2;
            this.lblA3.Text = "Angle 3:";
            // 
            // lblA2
            // 
            this.lblA2.Location = new System.Drawing.Point(24, 48);
            this.lblA2.Name = "lblA2";
            this.lblA2.Size = new System.Drawing.Size(48, 23);
            this.lblA2.TabIndex = 1;
            this.lblA2.Text = "Angle 2:";
            // 
            // lblA1
            // 
            this.lblA1.Location = new System.Drawing.Point(24, 24);
            this.lblA1.Name = "lblA1";
            this.lblA1.Size = new System.Drawing.Size(48, 23);
            this.lblA1.TabIndex = 0;
            this.lblA1.Text = "Angle 1:";
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(664, 469);
            this.Controls.Add(this.grpMeasureValues);
            this.Controls.Add(this.grpControl);
            this.Controls.Add(this.grpDeviceInfo);
            this.Controls.Add(this.lstDeviceSelection);
            this.Controls.Add(this.btnCloseDevice);
            this.Controls.Add(this.btnOpenDevice);
            this.Controls.Add(this.btnFindDevices);
            this.Controls.Add(this.grpDeviceSelection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PridaVanExample";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.grpDeviceSelection.ResumeLayout(false);
            this.grpDeviceInfo.ResumeLayout(false);
            this.grpControl.ResumeLayout(false);
            this.grpCalibrate.ResumeLayout(false);
            this.grpCalibrate.PerformLayout();
            this.grpMeasurement.ResumeLayout(false);
            this.grpMeasureValues.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Events

        /// <summary>
        /// This method is called when the btnFindDevices is clicked.
        /// </summary>
        /// <param name="sender">Source: button</param>
        /// <param name="e">Arguments</param>
        private void btnFindDevices_Click(object sender, System.EventArgs e)
        {
            // Clean working area
            string strDevice = "";
            // Cursor.Current shows the hourglass only until it is reset or the message loop runs
            // again, which covers the blocking GetDevices call.
            Cursor.Current = Cursors.WaitCursor;
            // UpdateDeviceInfo keeps showing the selected device's info while it is open and
            // blanks the labels otherwise.
            UpdateDeviceInfo();
            // Setting the angle check boxes inside InitialidallaLio fires their CheckedChanged
            // handlers, so with an open device this step also rewrites ActiveAngles;
            // DeviceChangedEvent reapplies the geometry afterwards for that reason.
            InitialidallaLio();

            // Get all devices from server
            mFoundDevices = PridaVanDevices.GetDevices();

            // Clean the list and then update the entry which stand for the found divices
            lstDeviceSelection.Items.Clear();

            // Devices found
            if (mFoundDevices != null && mFoundDevices.Length != 0)
            {
                // Display numbers start at 1 while the array index is i - 1; two devices give
                // "Glossmeter 1" for slot 0 and "Glossmeter 2" for slot 1, keeping list index and
                // array index equal.
                for (int i = 1; i < mFoundDevices.Length + 1; i++)
                {
                    strDevice = "Glossmeter " + i.ToString() + "       S/N:" + mFoundDevices[i - 1].SerialNumber;
                    lstDeviceSelection.Items.Add(strDevice);
                }
            }
            // The text color is reset to black; nothing shown here sets another color on this
            // button.
            Cursor.Current = Cursors.Default;
            btnFindDevices.ForeColor = Color.Black;
        }


        /// <summary>
        /// This method is called when the btnOpenDevice is clicked.
        /// </summary>
        /// <param name="sender">Source: button</param>
        /// <param name="e">Arguments</param>
        private void btnOpenDevice_Click(object sender, System.EventArgs e)
        {
            // Opening a device can block, so the hourglass covers the whole sequence.
            Cursor.Current = Cursors.WaitCursor;

            // With no selection the click does nothing but toggle the cursor.
            if (mSelectedDevice != null)
            {
                // The device is opened before the event handlers are attached, and the UI refresh
                // below reads IsOpen, which must already be true.
                mSelectedDevice.Open();
                mSelectedDevice.MeasurementReceived += new EventHandler<PridaVanMeasureEventArgs>(this.selectedDevice_MeasurementReceived);
                mSelectedDevice.StandardReceived += new EventHandler<PridaVanStandardEventArgs>(this.selectedDevice_StandardReceived);
                // BeginInvoke posts the polling handler to run after this click finishes; for an
                // EventHandler with no arguments, WinForms supplies this form as sender and empty
                // event arguments, and the handler copies the current polling check box to the
                // newly opened device.
                this.BeginInvoke(new EventHandler(this.chkEnablePolling_CheckedChanged));
                // Checks the angle boxes from SupportedAngles and writes ActiveAngles;
                // UpdateControls then enables only the supported angles now that the device is
                // open.
                InitializeGeometrySelection();
                UpdateControls();
                UpdateDeviceInfo();
                // Reads the current standard state once; later changes arrive through
                // StandardReceived.
                UpdateOnStandardState();
            }
            // Set cursor as default arrow
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// This method is called when the btnMeasure is clicked.
        /// </summary>
        /// <param name="sender">Source: button</param>
        /// <param name="e">Arguments</param>
        private void btnMeasure_Click(object sender, System.EventArgs e)
        {
            // Set cursor as hourglass
            Cursor.Current = Cursors.WaitCursor;

            // Get the Measurement Data
            double[] measureResult = mSelectedDevice.Measure().Data;

            // Measure runs synchronously on the UI thread; when it returns no data the labels keep
            // their previous values.
            if (measureResult != null)
            {
                // Display values
                DisplayValues(measureResult);
            }

            // Set cursor as default arrow
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// This method is called when the btnCalibrate is clicked.
        /// </summary>
        /// <param name="sender">Source: button</param>
        /// <param name="e">Arguments</param>
        private void btnCalibrate_Click(object sender, System.EventArgs e)
        {
            // Set cursor as hourglass
            Cursor.Current = Cursors.WaitCursor;

            // -1 is passed when the second standard box is unchecked; otherwise the typed value
            // from txtCalValue is sent.
            double calVal = -1;
            if (mIs2nd)
            {
                calVal = mdblCalValue;
            }
            // Calibration
            PridaVanCalibrate cal = mSelectedDevice.Calibrate(mbteCalAngleNo, calVal);
            // A Detail of 2 on a failed calibration is taken to mean the meter was not on its
            // working standard; other failures are reported with their detail code.
            if (!cal.IsValid && (cal.Detail == 2))
            {
                // A valid calibration shows no message; only the two failure branches report.
                MessageBox.Show("Please place glossmeter on its corresponding working standard!");
            }
            else if (!cal.IsValid)
            {
                MessageBox.Show("Calibration failed! Detail: " + cal.Detail.ToString());
            }

            // Set cursor as default arrow
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// This method is called when the Close Device button is clicked.
        /// </summary>
        /// <param name="sender">Source: button</param>
        /// <param name="e">Arguments</param>
        private void btnCloseDevice_Click(object sender, System.EventArgs e)
        {
            // Closing makes IsOpen false, so the two refreshes disable the device controls, enable
            // Open and the list again, and blank the info labels.
            mSelectedDevice.Close();
            UpdateControls();
            UpdateDeviceInfo();
        }

        /// <summary>
        /// This method displays the measured values.
        /// </summary>
        /// <param name="dlbMeasureResult">measure result to display.</param>
        private void DisplayValues(double[] dlbMeasureResult)
        {
            // Sort the measure result to each output label
            double dblAngle1 = dlbMeasureResult[0];
            // Each slot is classified the same way: 0 or more shows the value rounded to one
            // decimal, Double.MinValue shows "Error", any other value of -2 or less shows
            // "Overflow", and values between -2 and 0 such as -1 show "-". For example, 85.46 is
            // shown as "85.5" and -5 as "Overflow". The array must hold at least three entries.
            if (dblAngle1 >= 0)
            {
                // The "#0.0" format keeps a leading zero, so 0.04 is shown as "0.0".
                lblA1Value.Text = Math.Round(dblAngle1, 1).ToString("#0.0");
            }
            else if (dblAngle1 <= Double.MinValue)
            {
                lblA1Value.Text = "Error";
            }
            else if (dblAngle1 <= -2)
            {
                lblA1Value.Text = "Overflow";
            }
            else
            {
                lblA1Value.Text = "-";

            }

            // Second slot uses the same rules as the first and writes to lblA2Value.
            double dblAngle2 = dlbMeasureResult[1];
            if (dblAngle2 >= 0)
            {
                lblA2Value.Text = Math.Round(dblAngle2, 1).ToString("#0.0");
            }
            else if (dblAngle2 <= Double.MinValue)
            {
                lblA2Value.Text = "Error";
            }
            else if (dblAngle2 <= -2)
            {
                lblA2Value.Text = "Overflow";
            }
            else
            {
                lblA2Value.Text = "-";
            }

            // Third slot uses the same rules and writes to lblA3Value.
            double dblAngle3 = dlbMeasureResult[2];
            if (dblAngle3 >= 0)
            {
                lblA3Value.Text = Math.Round(dblAngle3, 1).ToString("#0.0");
            }
            else if (dblAngle3 <= Double.MinValue)
            {
                lblA3Value.Text = "Error";
            }
            else if (dblAngle3 <= -2)
            {
                lblA3Value.Text = "Overflow";
            }
            else
            {
                lblA3Value.Text = "-";
            }
        }

        /// <summary>
        /// This method is called in order to update the calibration state
        /// </summary>
        private void UpdateOnStandardState()
        {
            // Asks the device directly; used right after opening, before any StandardReceived
            // event has arrived.
            if (mSelectedDevice.IsOnStandard == true)
            {
                lblIsOnStdValue.Text = "On Standard";
            }
            else
            {
                lblIsOnStdValue.Text = "Not on Standard";
            }
        }

        /// <summary>
        /// Same text mapping as UpdateOnStandardState, but takes the state from the
        /// StandardReceived event arguments so it can run through Invoke.
        /// </summary>
        private void UpdateOnStandardStateText(bool isOnStandard)
        {
            if (isOnStandard == true)
            {
                lblIsOnStdValue.Text = "On Standard";
            }
            else
            {
                lblIsOnStdValue.Text = "Not on Standard";
            }
        }

        /// <summary>
        /// This method is called in order to initialize the controls
        /// </summary>
        private void InitialidallaLio()
        {
            // Buttons
            btnOpenDevice.Enabled = false;
            // Everything device-related starts disabled; UpdateControls enables the controls once
            // a device is open.
            btnCloseDevice.Enabled = false;
            btnMeasure.Enabled = false;

            // Calibrate
            btnCalibrate.Enabled = false;
            // Checking rdoAngle1 fires its handler, which sets mbteCalAngleNo to 1.
            rdoAngle1.Checked = true;
            rdoAngle2.Checked = false;
            rdoAngle3.Checked = false;
            rdoAngle1.Enabled = false;
            rdoAngle2.Enabled = false;
            rdoAngle3.Enabled = false;

            // Angles
            chkAngle1.Checked = true;
            // These setters fire the chkAngle handlers, which change ActiveAngles only when an
            // open device is selected.
            chkAngle2.Checked = false;
            chkAngle3.Checked = false;
            chkAngle1.Enabled = false;
            chkAngle2.Enabled = false;
            chkAngle3.Enabled = false;

            // Calibration Value (2nd Std.)
            txtCalValue.Enabled = false;
            // The second standard box is disabled, but its Checked state is left as it was.
            chkCalOn2ndStd.Enabled = false;

            // Update Device Info
            UpdateDeviceInfo();
        }

        /// <summary>
        /// This method is called to get a selected angle
        /// </summary>
        private int GetSelectedAngles()
        {
            // Builds the active angle bitmask from the check boxes: angle 1 is 1, angle 2 is 2 and
            // angle 3 is 4. With angles 1 and 3 checked, the result is 1 + 4 = 5.
            int bteAngles = 0;

            // Update array entries
            if (chkAngle1.Checked)
            {
                bteAngles += 1;
            }
            if (chkAngle2.Checked)
            {
                bteAngles += 2;
            }
            if (chkAngle3.Checked)
            {
                bteAngles += 4;
            }
            return bteAngles;
        }

        /// <summary>
        /// This method is called in order to initialize the flexible geometry
        /// </summary>
        private void InitializeGeometrySelection()
        {
            // The check boxes are rewritten from SupportedAngles with their CheckedChanged
            // handlers detached; the active angles are then taken from the check boxes.
            chkAngle1.CheckedChanged -= new System.EventHandler(this.chkAngle1_CheckedChanged);
            chkAngle2.CheckedChanged -= new System.EventHandler(this.chkAngle2_CheckedChanged);
            chkAngle3.CheckedChanged -= new System.EventHandler(this.chkAngle3_CheckedChanged);

            // Pass this value to control
            if ((mSelectedDevice.SupportedAngles & 0x01) == 0x01)
            {
                // Each box is checked exactly when its bit is set in SupportedAngles, so every
                // supported angle becomes active on open.
                chkAngle1.Checked = true;
            }
            else
            {
                chkAngle1.Checked = false;
            }
            if ((mSelectedDevice.SupportedAngles & 0x02) == 0x02)
            {
                chkAngle2.Checked = true;
            }
            else
            {
                chkAngle2.Checked = false;
            }
            if ((mSelectedDevice.SupportedAngles & 0x04) == 0x04)
            {
                chkAngle3.Checked = true;
            }
            else
            {
                chkAngle3.Checked = false;
            }
            // The handlers are attached again after the writes so that later user clicks update
            // ActiveAngles.
            chkAngle1.CheckedChanged += new System.EventHandler(this.chkAngle1_CheckedChanged);
            chkAngle2.CheckedChanged += new System.EventHandler(this.chkAngle2_CheckedChanged);
            chkAngle3.CheckedChanged += new System.EventHandler(this.chkAngle3_CheckedChanged);
            // With SupportedAngles 0x05, boxes 1 and 3 end up checked and ActiveAngles is set to
            // 5.
            mSelectedDevice.ActiveAngles = GetSelectedAngles();
        }

        /// <summary>
        /// This method is called in order to update the user interface
        /// </summary>
        private void UpdateControls()
        {
            // Update buttons
            bool isOpen = mSelectedDevice.IsOpen;

            // Buttons
            btnOpenDevice.Enabled = !isOpen;
            // Open and Close are mutually exclusive, and Measure is available only while the
            // device is open.
            btnCloseDevice.Enabled = isOpen;
            btnMeasure.Enabled = isOpen;

            // Device Selection / Manual Mode
            lstDeviceSelection.Enabled = !isOpen;

            // Calibrate
            rdoAngle1.Enabled = isOpen;
            rdoAngle2.Enabled = isOpen;
            rdoAngle3.Enabled = isOpen;

            // Angles
            if ((mSelectedDevice.SupportedAngles & 0x01) == 0x01)
            {
                // For each angle, the supported bit decides the final enabled state and overrides
                // the radio enables set just above; an unsupported angle stays disabled even when
                // the device is open.
                chkAngle1.Enabled = isOpen;
                rdoAngle1.Enabled = isOpen;
            }
            else
            {
                chkAngle1.Enabled = false;
                rdoAngle1.Enabled = false;
            }
            if ((mSelectedDevice.SupportedAngles & 0x02) == 0x02)
            {
                chkAngle2.Enabled = isOpen;
                rdoAngle2.Enabled = isOpen;
            }
            else
            {
                chkAngle2.Enabled = false;
                rdoAngle2.Enabled = false;
            }
            if ((mSelectedDevice.SupportedAngles & 0x04) == 0x04)
            {
                chkAngle3.Enabled = isOpen;
                rdoAngle3.Enabled = isOpen;
            }
            else
            {
                chkAngle3.Enabled = false;
                rdoAngle3.Enabled = false;
            }

            // Calibration Value (2nd Std.)
            chkCalOn2ndStd.Enabled = isOpen;

            // CheckCalValue
            CheckCalValue();

            // Calibration Value (2nd Std.)
            if (isOpen)
            {
                // The value box is editable only when the device is open and the second standard
                // box is checked.
                txtCalValue.Enabled = chkCalOn2ndStd.Checked;
            }
            else
            {
                txtCalValue.Enabled = false;
            }
        }

        /// <summary>
        /// This method is called in order to update the connected device info
        /// </summary>
        private void UpdateDeviceInfo()
        {
            // Info labels show device data only for an open device.
            if ((mSelectedDevice != null) && (mSelectedDevice.IsOpen == true))
            {
                lblSerialNoValue.Text = mSelectedDevice.SerialNumber;
                lblCustomerNameValue.Text = mSelectedDevice.CustomerName;
                lblFriendlyNameValue.Text = mSelectedDevice.FriendlyName;
            }
            else
            {
                lblSerialNoValue.Text = "";
                lblCustomerNameValue.Text = "";
                lblFriendlyNameValue.Text = "";
                // The standard state label is cleared only here; the open branch leaves it to
                // UpdateOnStandardState or the StandardReceived event.
                lblIsOnStdValue.Text = "";
            }
        }

        /// <summary>
        /// This method is called, on form update, in order to check
        /// if a valid calibration value is entered, enable calibration
        /// button if yes, disable in the other case
        /// </summary>
        private void CheckCalValue()
        {
            string strCalValue = txtCalValue.Text;

            // Check Calibration Value
            if (chkCalOn2ndStd.Checked)
            {
                // With the second standard box checked, Calibrate needs non-empty text; the range
                // is checked by the text box handlers, not here.
                if (strCalValue != "")
                {
                    btnCalibrate.Enabled = mSelectedDevice.IsOpen;
                }
                else
                {
                    btnCalibrate.Enabled = false;
                }
            }
            else
            {
                // Without a second standard, Calibrate depends only on the device being open.
                btnCalibrate.Enabled = mSelectedDevice.IsOpen;
            }
        }

        #endregion

        #region S_Updating methods

        /// <summary>
        /// This method is called when actual device changes.
        /// It updates program to new device.
        /// </summary>
        private void DeviceChangedEvent()
        {
            // Has three states: null means no device is selected, false means the selected device
            // is missing from a fresh scan, and true means it is still connected.
            bool? blOldDevice = null;
            if (mSelectedDevice != null)
            {
                blOldDevice = false;
                // Serial numbers are compared against a new scan, because the device objects in
                // mFoundDevices belong to the previous scan.
                foreach (PridaVanDevice mFD in PridaVanDevices.GetDevices())
                {
                    if (mFD.SerialNumber == mSelectedDevice.SerialNumber)
                    {
                        blOldDevice = true;
                    }
                }
                if (blOldDevice == false)
                {
                    // A selected device that has disappeared is closed, and the UI is switched to
                    // the closed state before the rescan.
                    mSelectedDevice.Close();
                    UpdateControls();
                    UpdateDeviceInfo();
                }
            }
            // Find Devices is disabled while the scan and refresh run.
            btnFindDevices.Enabled = false;
            // The rescan calls InitialidallaLio, which resets the angle boxes, so the
            // still-connected device has its geometry, controls and info reapplied right after.
            btnFindDevices_Click(null, null);
            if (blOldDevice == true)
            {
                InitializeGeometrySelection();
                UpdateControls();
                UpdateDeviceInfo();
                UpdateOnStandardState();
            }
            // Runs in every case, including when no device was selected.
            btnFindDevices.Enabled = true;
        }

        /// <summary>
        /// This method is called when the lstDeviceSelection is used.
        /// </summary>
        /// <param name="sender">Source: listbox</param>
        /// <param name="e">Arguments</param>
        private void lstDeviceSelection_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            // After Items.Clear, or when nothing is selected, SelectedIndex is -1 and fails the
            // range check, so mSelectedDevice keeps its last value.
            if ((lstDeviceSelection.SelectedIndices != null) && (mFoundDevices != null))
            {
                if ((lstDeviceSelection.SelectedIndex >= 0) && (lstDeviceSelection.SelectedIndex < mFoundDevices.Length))
                {
                    // UpdateControls disables the list while a device is open, so a new pick
                    // normally happens with the current device closed.
                    mSelectedDevice = mFoundDevices[lstDeviceSelection.SelectedIndex];
                    UpdateControls();
                }
            }
        }

        /// <summary>
        /// This method is called when the chkAngle1 is used.
        /// </summary>
        /// <param name="sender">Source: checkbox</param>
        /// <param name="e">Arguments</param>
        private void chkAngle1_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Changes made while no device is open do not reach the device;
            // InitializeGeometrySelection recomputes ActiveAngles on open.
            if ((mSelectedDevice != null) && (mSelectedDevice.IsOpen == true))
            {
                // The bit is set or cleared; an unsupported angle always takes the clear branch,
                // even when the box is being checked.
                if (chkAngle1.Checked && ((mSelectedDevice.SupportedAngles & 0x01) == 0x01))
                {
                    mSelectedDevice.ActiveAngles |= 1;
                }
                else
                {
                    mSelectedDevice.ActiveAngles &= ~1;
                }
                // At least one angle must stay active: if ActiveAngles drops to 0, the box is
                // checked again, which re-enters this handler and sets the bit back. For example,
                // ActiveAngles 1 with angle 1 unchecked gives 0, then the re-check restores 1.
                if (mSelectedDevice.ActiveAngles == 0)
                {
                    chkAngle1.Checked = true;
                }
            }
        }

        /// <summary>
        /// This method is called when the chkAngle2 is used.
        /// </summary>
        /// <param name="sender">Source: checkbox</param>
        /// <param name="e">Arguments</param>
        private void chkAngle2_CheckedChanged(Object sender, System.EventArgs e)
        {
            if ((mSelectedDevice != null) && (mSelectedDevice.IsOpen == true))
            {
                // Same as the angle 1 handler, but for bit 2.
                if (chkAngle2.Checked && ((mSelectedDevice.SupportedAngles & 0x02) == 0x02))
                {
                    mSelectedDevice.ActiveAngles |= 2;
                }
                else
                {
                    mSelectedDevice.ActiveAngles &= ~2;
                }
                if (mSelectedDevice.ActiveAngles == 0)
                {
                    chkAngle2.Checked = true;
                }
            }
        }
        #region chkAngle3check
        /// <summary>
        /// This method is called when the chkAngle3 is used.
        /// </summary>
        /// <param name="sender">Source: checkbox</param>
        /// <param name="e">Arguments</param>
        private void chkAngle3_CheckedChanged(Object sender, System.EventArgs e)

        {
            if ((mSelectedDevice != null) && (mSelectedDevice.IsOpen == true))
            {
                // Same as the angle 1 handler, but for bit 4.
                if (chkAngle3.Checked && ((mSelectedDevice.SupportedAngles & 0x04) == 0x04))
                {
                    mSelectedDevice.ActiveAngles |= 4;
                }
                else
                {
                    mSelectedDevice.ActiveAngles &= ~4;
                }
                if (mSelectedDevice.ActiveAngles == 0)
                {
                    chkAngle3.Checked = true;
                }
            }
        }
        #endregion
        /// <summary>
        /// This method is called when the rdoAngle1 is used.
        /// </summary>
        /// <param name="sender">Source: radiobutton</param>
        /// <param name="e">Arguments</param>
        private void rdoAngle1_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Stores the bit value for angle 1; the value passed to Calibrate is this bit, not an
            // index.
            mbteCalAngleNo = 1;
        }

        /// <summary>
        /// This method is called when the rdoAngle2 is used.
        /// </summary>
        /// <param name="sender">Source: RadioButton</param>
        /// <param name="e">Arguments</param>
        private void rdoAngle2_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Stores bit value 2 for angle 2.
            mbteCalAngleNo = 2;
        }
        /// <summary>
        /// This method is called when the rdoAngle3 is used.
        /// </summary>
        /// <param name="sender">Source: radiobutton</param>
        /// <param name="e">Arguments</param>
        private void rdoAngle3_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Angle 3 uses 4, its bit value in SupportedAngles, not 3.
            mbteCalAngleNo = 4;
        }

        /// <summary>
        /// This method is called when the chkCalOn2ndStd is used.
        /// </summary>
        /// <param name="sender">Source: checkbox</param>
        /// <param name="e">Arguments</param>	
        private void chkCalOn2ndStd_CheckedChanged(Object sender, System.EventArgs e)
        {
            // CheckCalValue reads the check box directly, so mIs2nd can be updated after it; this
            // box is enabled only while a device is open, which CheckCalValue needs.
            txtCalValue.Enabled = chkCalOn2ndStd.Checked;
            CheckCalValue();
            mIs2nd = chkCalOn2ndStd.Checked;
        }

        /// <summary>
        /// This method is called when the txtCalValue is used.
        /// </summary>
        /// <param name="sender">Source: textbox</param>
        /// <param name="e">Arguments</param>	
        private void txtCalValue_TextChanged(Object sender, System.EventArgs e)
        {
            string sCalValue = txtCalValue.Text;

            try
            {
                // The text is parsed with the current culture. Empty or unparsable text throws and
                // is handled below; empty text leaves mdblCalValue at its previous value.
                mdblCalValue = Convert.ToDouble(sCalValue);

                // A value above 2000 is still stored after the warning; only the message blocks
                // it.
                if (mdblCalValue > 2000)
                {
                    MessageBox.Show("Please enter a calibration value between 0.1 GU and 2000.0 GU");
                }
            }
            catch (System.Exception)
            {
                // cancel incorrect characters
                if ((sCalValue != "") && (sCalValue != null))
                {
                    // Drops the last character, for example "12a" becomes "12". Setting Text fires
                    // this handler again, which then parses "12" and stores 12. The caret is
                    // placed at the end of the shortened text.
                    txtCalValue.Text = sCalValue.Remove((sCalValue.Length - 1), 1);
                    txtCalValue.Select(sCalValue.Length - 1, 0);
                }
            }

            // Refreshes the Calibrate button and value box after every edit.
            UpdateControls();
        }
        private void txtCalValue_Leave(Object sender, System.EventArgs e)
        {
            // The lower bound is checked only when focus leaves the box; mdblCalValue starts at 0,
            // so leaving an untouched box shows the message and returns focus to it.
            if (mdblCalValue < 0.1)
            {
                MessageBox.Show("Please enter a calibration value between 0.1 GU and 2000.0 GU");
                txtCalValue.Focus();
            }
        }

        /// <summary>
        /// This method is used to force a disconnect before program closing.
        /// </summary>
        /// <param name="sender">Source: form1</param>
        /// <param name="e">Arguments</param>
        private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Connection notifications are turned off first so that no DeviceChanged callback runs
            // while the form closes.
            PridaVanDevices.EnableDeviceChanged = false;
            // close device before closing
            if ((mSelectedDevice != null) && (mSelectedDevice.IsOpen))
            {
                mSelectedDevice.Close();
            }
        }

        /// <summary>
        /// This method is called when the chkEnablePolling is used.
        /// </summary>
        /// <param name="sender">Source: checkbox</param>
        /// <param name="e">Arguments</param>
        private void chkEnablePolling_CheckedChanged(Object sender, EventArgs e)
        {
            // Set cursor as hourglass
            this.Cursor = Cursors.WaitCursor;

            // Polling
            if (mSelectedDevice != null)
            {
                // The device setting is written each time the box changes, and also from the
                // BeginInvoke posted when a device is opened.
                mSelectedDevice.EnablePolling = chkEnablePolling.Checked;
            }

            // Set cursor as default arrow
            this.Cursor = Cursors.Default;
        }
        #endregion


        private void selectedDevice_StandardReceived(object sender, PridaVan.PridaVanStandardEventArgs e)
        {
            // Invoke blocks until the UI thread has updated the label, and the return stops a
            // second update on the calling thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new GeneralBoolCallback(UpdateOnStandardStateText), new object[] { e.Data });
                return;
            }
            UpdateOnStandardStateText(e.Data);
        }

        private void selectedDevice_MeasurementReceived(object sender, PridaVanMeasureEventArgs e)
        {
            // The event carries a measurement object whose Data array goes to the same display
            // rules as a manual Measure.
            double[] measureResult = e.Data.Data;

            if (measureResult != null)
            {

                // Passed to the UI thread with Invoke, because DisplayValues writes to labels.
                if (this.InvokeRequired)
                {
                    this.Invoke(new GeneralDoubleArrCallback(this.DisplayValues), new object[] { measureResult });
                    return;
                }

                // Display values
                DisplayValues(measureResult);
            }

        }

        private void pridaVanDevices_DeviceChanged(object sender, EventArgs e)
        {
            // Only the path off the UI thread runs DeviceChangedEvent, which also closes a removed
            // device and restores a still-connected one; on the UI thread the handler only
            // rescans.
            if (this.InvokeRequired)
            {
                this.Invoke(new GeneralVoidCallback(DeviceChangedEvent));
                return;
            }
            btnFindDevices_Click(sender, e);
        }

        /// <summary>
        /// This method is called when the MainForm is launched.
        /// It subscribes to the notification about connected or removed devices.
        /// </summary>
        /// <param name="sender">Source: main form</param>
        /// <param name="e">Arguments</param>		
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // The handler is attached before EnableDeviceChanged is set, so the first notification
            // already has a subscriber.
            PridaVanDevices.DeviceChanged += new EventHandler(pridaVanDevices_DeviceChanged);
            PridaVanDevices.EnableDeviceChanged = true;
        }

    }
}

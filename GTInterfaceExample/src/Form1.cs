/*
 * Drives glossmeters through a ZEGTInterface.cZEGTInterface object. It finds devices, opens and
 * closes one, measures at up to three angles, calibrates, and shows device details. Button and
 * checkbox handlers call into mobjGTInterface.Device, then UpdateControls, UpdateDeviceInfo and
 * UpdateOnStandardState re-read the device's state to enable controls and fill labels. Device
 * events can arrive off the UI thread, so their handlers check InvokeRequired and marshal with
 * Invoke before touching controls. Measurement angles are a bit mask (1, 2, 4) shared by the
 * checkboxes, SupportedAngles and ActiveAngles, while calibration settings are kept in three
 * fields read by btnCalibrate_Click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GTInterface_Example
{
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Identifiers returned by GetDevices; list item i is built from element i in order, so a
        /// list index is also an index here. Null until the first search.
        /// </summary>
        private string[]    mstrFoundDevices;
        /// <summary>
        /// Copied from lstDeviceSelection.SelectedIndex; starts at 0 and becomes -1 when the list
        /// selection is cleared.
        /// </summary>
        private int         mintSelectedDeviceIndex;

        /// <summary>
        /// Calibration type passed to Calibrate: 1 while chkCalOn2ndStd is checked, 0 otherwise.
        /// </summary>
        private int         mintCalType;
        /// <summary>
        /// Angle number passed to Calibrate, written by the angle radio button handlers; numbered 1
        /// to 3, unlike the 1/2/4 bits used for measurement.
        /// </summary>
        private byte        mbteCalAngleNo;
        /// <summary>
        /// Last value successfully parsed from txtCalValue; a failed parse leaves the previous
        /// value in place.
        /// </summary>
        private double      mdblCalValue;

        /// <summary>
        /// Every handler reaches the meter through this object's Device property.
        /// </summary>
        private ZEGTInterface.cZEGTInterface mobjGTInterface;

        private System.Windows.Forms.Button btnFindDevices;
        private System.Windows.Forms.Button btnMeasure;
        private System.Windows.Forms.Button btnCalibrate;
        private System.Windows.Forms.Label lblIsOnStdValue;
        private System.Windows.Forms.ListBox lstDeviceSelection;
        private System.Windows.Forms.GroupBox grpDeviceSelection;
        private System.Windows.Forms.GroupBox grpDeviceInfo;
        private System.Windows.Forms.GroupBox grpControl;
        private System.Windows.Forms.GroupBox grpMeasurement;
        private System.Windows.Forms.GroupBox grpCalibrate;
        private System.Windows.Forms.TextBox txtCalValue;
        private System.Windows.Forms.Label lblCalibrationValue;
        private System.Windows.Forms.Label lblSerialNo;
        private System.Windows.Forms.Label lblCustomerName;
        private System.Windows.Forms.Label lblFriendlyName;
        private System.Windows.Forms.Label lblIsOnStd;
        private System.Windows.Forms.Label lblSerialNoValue;
        private System.Windows.Forms.Label lblCustomerNameValue;
        private System.Windows.Forms.Label lblFriendlyNameValue;
        private System.Windows.Forms.GroupBox grpMeasureValues;
        private System.Windows.Forms.Label lblA1;
        private System.Windows.Forms.Label lblA2;
        private System.Windows.Forms.Label lblA3;
        private System.Windows.Forms.Label lblA2Value;
        private System.Windows.Forms.Label lblA3Value;
        private System.Windows.Forms.Label lblA1Value;
        private System.Windows.Forms.Button btnOpenDevice;
        private System.Windows.Forms.Button btnCloseDevice;
        private System.Windows.Forms.RadioButton rdoAngle3;
        private System.Windows.Forms.RadioButton rdoAngle2;
        private System.Windows.Forms.RadioButton rdoAngle1;
        private System.Windows.Forms.CheckBox chkAngle3;
        private System.Windows.Forms.CheckBox chkAngle2;
        private System.Windows.Forms.CheckBox chkAngle1;
        private System.Windows.Forms.CheckBox chkCalOn2ndStd;
        private System.Windows.Forms.CheckBox chkEnablePolling;
        private System.Windows.Forms.Label lblSelectDevice;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Used to run UpdateOnStandardState on the UI thread via Invoke.
        /// </summary>
        public delegate void GeneralPurposeCallback();
        /// <summary>
        /// Matches DisplayValues so measurement results can be marshalled to the UI thread.
        /// </summary>
        public delegate void MeasureButtonClickedCallback(string[] param);

        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must be created and subscribed before InitialidallaLio, which calls UpdateDeviceInfo
            // and so reads mobjGTInterface.Device.IsOpen.
            mobjGTInterface = new ZEGTInterface.cZEGTInterface();
            // These handlers check InvokeRequired, so the events may be raised from a thread other
            // than the UI thread.
            mobjGTInterface.Device.IsOnStandardEvent += new ZEGTInterface.lorsaTecInterfaceDevice.IsOnStandardEventHandler(Device_IsOnStandardEvent);
		    mobjGTInterface.Device.MeasurementCompletedEvent += new  ZEGTInterface.lorsaTecInterfaceDevice.MeasurementCompletedEventHandler(Device_MeasurementCompletedEvent);
            mobjGTInterface.DeviceChangedEvent += new ZEGTInterface.cZEGTInterface.DeviceChangedEventHandler(mobjGTInterface_DeviceChangedEvent);
            // Starts with every device action disabled and angle 1 preselected until a device is
            // found and opened.
            InitialidallaLio();
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing)
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.lblIsOnStd.TabIndex = 18;
            this.lblIsOnStd.Text = "Is on Standard:";
            //
            // lblFriendlyName
            //
            this.lblFriendlyName.Location = new System.Drawing.Point(16, 120);
            this.lblFriendlyName.Name = "lblFriendlyName";
            this.lblFriendlyName.TabIndex = 17;
            this.lblFriendlyName.Text = "Friendly Name:";
            //
            // lblCustomerName
            //
            this.lblCustomerName.Location = new System.Drawing.Point(16, 80);
            this.lblCustomerName.Name = "lblCustomerName";
            this.lblCustomerName.TabIndex = 16;
            this.lblCustomerName.Text = "Customer Name:";
            //
            // lblSerialNo
            //
            this.lblSerialNo.Location = new System.Drawing.Point(16, 40);
            this.lblSerialNo.Name = "lblSerialNo";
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
            this.txtCalValue.Text = "";
            this.txtCalValue.Leave += new System.EventHandler(this.txtCalValue_Leave);
            this.txtCalValue.TextChanged += new System.EventHandler(this.txtCalValue_TextChanged);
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
            this.lblA3Value.TabIndex = 5;
            //
            // lblA2Value
            //
            this.lblA2Value.Location = new System.Drawing.Point(80, 48);
            this.lblA2Value.Name = "lblA2Value";
            this.lblA2Value.TabIndex = 4;
            //
            // lblA1Value
            //
            this.lblA1Value.Location = new System.Drawing.Point(80, 24);
            this.lblA1Value.Name = "lblA1Value";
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
            this.Text = "GTInterface Example";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            this.grpDeviceSelection.ResumeLayout(false);
            this.grpDeviceInfo.ResumeLayout(false);
            this.grpControl.ResumeLayout(false);
            this.grpCalibrate.ResumeLayout(false);
            this.grpMeasurement.ResumeLayout(false);
            this.grpMeasureValues.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            // Runs the message loop on an STA thread, as Windows Forms requires.
            Application.Run(new Form1());
        }

        /// <summary>
        /// Clears shown device details, resets controls to the no-device state, then refills the
        /// list from GetDevices. DeviceChangedEvent also calls this with null arguments, which are
        /// not used.
        /// </summary>
        private void btnFindDevices_Click(object sender, System.EventArgs e)
        {
            string       strDevice = "";
            
            Cursor.Current = Cursors.WaitCursor;
            
            UpdateDeviceInfo();
            InitialidallaLio();
            
            // Can return null, an empty array, or an array whose first element is "-1" when
            // devices cannot be reached.
            mstrFoundDevices = mobjGTInterface.GetDevices();
            
            lstDeviceSelection.Items.Clear();
            
            if (mstrFoundDevices != null)
            {
	            if (mstrFoundDevices.Length > 0)
	            {
		            // A first element of "-1" means no list is built; only the message is shown.
		            if (mstrFoundDevices[0] == "-1")
		            {
			            MessageBox.Show("Please close any other GlossTools or GlossTools Interface applications.");
		            }
		            else
		            {
			            int intIndex;
			            
			            // Counts from 1 so the shown number is 1-based while the array index
			            // intIndex - 1 stays 0-based; two serials give "Glossmeter 1" and
			            // "Glossmeter 2".
			            for (intIndex = 1; intIndex < mstrFoundDevices.Length + 1; ++intIndex)
			            {
				            strDevice = "Glossmeter " + intIndex + "       S/N: " + mstrFoundDevices[intIndex - 1];
				            lstDeviceSelection.Items.Add(strDevice);
			            }
		            }
	            }
            }
            Cursor.Current = Cursors.Default;
            // Clears the red highlight that DeviceChangedEvent sets to ask for a fresh search.
            btnFindDevices.ForeColor = Color.Black;
        }

        /// <summary>
        /// The order matters: InitializeGeometrySelection reads SupportedAngles of the newly opened
        /// device before UpdateControls uses the same bits to enable the per-angle controls.
        /// </summary>
        private void btnOpenDevice_Click(object sender, System.EventArgs e)
        {
            if (mstrFoundDevices != null)
            {
	            // A -1 index (no selection) is rejected; the upper bound is not checked, since the
	            // list was built from this same array.
	            if (mstrFoundDevices.Length > 0 && mintSelectedDeviceIndex >= 0)
	            {
		            // The result of OpenDevice is not inspected; the following updates read
		            // IsOpen, so the controls follow whatever state the device reports.
		            mobjGTInterface.Device.OpenDevice(mstrFoundDevices[mintSelectedDeviceIndex]);
		            InitializeGeometrySelection();
		            UpdateControls();
		            UpdateDeviceInfo();
		            UpdateOnStandardState();
	            }
            }
        }

        /// <summary>
        /// The Value argument is ignored; UpdateOnStandardState re-reads Device.IsOnStandard.
        /// Invoke blocks the raising thread until the label is updated.
        /// </summary>
        private void Device_IsOnStandardEvent(bool Value)
        {
            if (this.InvokeRequired)
            {
                object[]  objParam = new object[0];
                this.Invoke(new GeneralPurposeCallback(UpdateOnStandardState), objParam);
            }
            else
            {
                UpdateOnStandardState();
            }
        }

        /// <summary>
        /// Null results are dropped; the array is handed to DisplayValues unchanged.
        /// </summary>
        private void Device_MeasurementCompletedEvent(string[] Result)
        {
            string[] mstrMeasureResult = Result;
            
            if (Result != null)
            {
                if (this.InvokeRequired)
                {
                    object[] param = { mstrMeasureResult };
                    this.Invoke(new MeasureButtonClickedCallback(DisplayValues), param);
                }
                else
                {
                    DisplayValues(mstrMeasureResult);
                }
            }
        }

        /// <summary>
        /// Measure runs synchronously on the UI thread, so the window does not respond until it
        /// returns; the wait cursor covers that time.
        /// </summary>
        private void btnMeasure_Click(object sender, System.EventArgs e)
        {
            string[] strMeasureResult;
                
            Cursor.Current = Cursors.WaitCursor;
            
            strMeasureResult = mobjGTInterface.Device.Measure();
                
            if (strMeasureResult != null)
            {
                DisplayValues(strMeasureResult);
            }
            
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sends the current angle number, type and value; only a first result element of "2" is
        /// reported to the user, other results are not shown.
        /// </summary>
        private void btnCalibrate_Click(object sender, System.EventArgs e)
        {
            string[] mstrCalibrateResult;
            
            Cursor.Current = Cursors.WaitCursor;

            mstrCalibrateResult = mobjGTInterface.Device.Calibrate(mbteCalAngleNo, mintCalType, mdblCalValue);
            
            if (mstrCalibrateResult != null)
	            if (mstrCalibrateResult[0] == "2")
		            MessageBox.Show("Please place glossmeter on its corresponding working standard!");
            
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// After closing, UpdateDeviceInfo sees IsOpen false and also blanks the on-standard label.
        /// </summary>
        private void btnCloseDevice_Click(object sender, System.EventArgs e)
        {
            mobjGTInterface.Device.CloseDevice();
            
            UpdateControls();
            UpdateDeviceInfo();
        }
        
        /// <summary>
        /// Needs at least four elements; elements 1 to 3 belong to angles 1 to 3 and element 0 is
        /// not shown. "-1" becomes "-", "-2" becomes "Overflow", anything else is shown as is:
        /// {"x","-1","45.2","-2"} shows "-", "45.2", "Overflow".
        /// </summary>
        private void DisplayValues(string[] strMeasureResult)
        {	
            if (strMeasureResult[1] == "-1") 
            {
                lblA1Value.Text = "-";
            }
            else if (strMeasureResult[1] == "-2") 
            {
                lblA1Value.Text = "Overflow";
            }
            else 
            {
                lblA1Value.Text = strMeasureResult[1];
            }

            if (strMeasureResult[2] == "-1") 
            {
                lblA2Value.Text = "-";
            }
            else if (strMeasureResult[2] == "-2") 
            {
                lblA2Value.Text = "Overflow";
            }
            else 
            {
                lblA2Value.Text = strMeasureResult[2];
            }

            if (strMeasureResult[3] == "-1") 
            {
                lblA3Value.Text = "-";
            }
            else if (strMeasureResult[3] == "-2") 
            {
                lblA3Value.Text = "Overflow";
            }
            else 
            {
                lblA3Value.Text = strMeasureResult[3];
            }
        }
        
        /// <summary>
        /// Reads the device property rather than taking a value, so both the event path and
        /// btnOpenDevice_Click share it.
        /// </summary>
        private void UpdateOnStandardState()
        {
            if (mobjGTInterface.Device.IsOnStandard)
            {
                lblIsOnStdValue.Text = "On Standard";	
            }
            else
            {
                lblIsOnStdValue.Text = "Not on Standard";
            }
        }
        
        /// <summary>
        /// Returns the window to the no-device state. Changing Checked here raises the
        /// CheckedChanged handlers, which write mbteCalAngleNo and Device.ActiveAngles.
        /// </summary>
        private void InitialidallaLio()
        {
            btnOpenDevice.Enabled = false;
            btnCloseDevice.Enabled = false;
            btnMeasure.Enabled = false;
            btnCalibrate.Enabled = false;
            
            rdoAngle1.Checked = true;
            rdoAngle2.Checked = false;
            rdoAngle3.Checked = false;
            rdoAngle1.Enabled = false;
            rdoAngle2.Enabled = false;
            rdoAngle3.Enabled = false;

            chkAngle1.Checked = true;
            chkAngle2.Checked = false;
            chkAngle3.Checked = false;
            chkAngle1.Enabled = false;
            chkAngle2.Enabled = false;
            chkAngle3.Enabled = false;
            
            txtCalValue.Enabled = false;		
		
            chkCalOn2ndStd.Enabled = false;
            
            UpdateDeviceInfo();
        }

        /// <summary>
        /// Builds the measurement mask: angle 1 adds 1, angle 2 adds 2, angle 3 adds 4; angles 1
        /// and 3 checked give 5, nothing checked gives 0.
        /// </summary>
        private int GetSelectedAngles()
        {
            int intAngles = 0;

            if (chkAngle1.Checked)
            {
                intAngles = intAngles + 1;
            }
            if (chkAngle2.Checked)
            {
                intAngles = intAngles + 2;
            }
            if (chkAngle3.Checked)
            {
                intAngles = intAngles + 4;
            }
            return intAngles;
        }

        /// <summary>
        /// First copies the checkbox mask into ActiveAngles, then checks each box to match
        /// SupportedAngles. Each box that changes raises its handler, which sets or clears that bit
        /// in ActiveAngles, so the active set follows the supported set.
        /// </summary>
        private void InitializeGeometrySelection()
        {
            mobjGTInterface.Device.ActiveAngles = GetSelectedAngles();
            
            if ((mobjGTInterface.Device.SupportedAngles & 1) == 1)
            {
	            chkAngle1.Checked = true;
            }
            else
            {
	            chkAngle1.Checked = false;
            }
            if ((mobjGTInterface.Device.SupportedAngles & 2) == 2)
            {
	            chkAngle2.Checked = true;
            }
            else
            {
	            chkAngle2.Checked = false;
            }
            if ((mobjGTInterface.Device.SupportedAngles & 4) == 4)
            {
	            chkAngle3.Checked = true;
            }
            else
            {
	            chkAngle3.Checked = false;
            }
        }

        /// <summary>
        /// Enables controls from Device.IsOpen. The radio buttons are first enabled for an open
        /// device, then each angle's checkbox and radio button is disabled when its SupportedAngles
        /// bit is clear.
        /// </summary>
        private void UpdateControls()
        {
            bool blnDeviceOpen;
            
            blnDeviceOpen = mobjGTInterface.Device.IsOpen;
            
            btnOpenDevice.Enabled = !blnDeviceOpen;
            btnCloseDevice.Enabled = blnDeviceOpen;
            btnMeasure.Enabled = blnDeviceOpen;

            rdoAngle1.Enabled = blnDeviceOpen;
            rdoAngle2.Enabled = blnDeviceOpen;
            rdoAngle3.Enabled = blnDeviceOpen;
            if ((mobjGTInterface.Device.SupportedAngles & 1) == 1)
            {
                chkAngle1.Enabled = blnDeviceOpen;
                rdoAngle1.Enabled = blnDeviceOpen;
            }
            else
            {
                chkAngle1.Enabled = false;
                rdoAngle1.Enabled = false;
            }
            if ((mobjGTInterface.Device.SupportedAngles & 2) == 2)
            {
                chkAngle2.Enabled = blnDeviceOpen;
                rdoAngle2.Enabled = blnDeviceOpen;
            }
            else
            {
                chkAngle2.Enabled = false;
                rdoAngle2.Enabled = false;
            }
            if ((mobjGTInterface.Device.SupportedAngles & 4) == 4)
            {
                chkAngle3.Enabled = blnDeviceOpen;
                rdoAngle3.Enabled = blnDeviceOpen;
            }
            else
            {
                chkAngle3.Enabled = false;
                rdoAngle3.Enabled = false;
            }
            chkCalOn2ndStd.Enabled = blnDeviceOpen;
            
            // CheckCalValue decides the Calibrate button; the value box is editable only while the
            // device is open and the second standard is chosen.
            CheckCalValue();
            if (blnDeviceOpen)
            {
	            txtCalValue.Enabled = chkCalOn2ndStd.Checked;
            }
            else
            {
	            txtCalValue.Enabled = false;
            }
		}

        /// <summary>
        /// The open branch leaves the on-standard label to UpdateOnStandardState; the closed branch
        /// clears it with the rest.
        /// </summary>
        private void UpdateDeviceInfo()
        {
            if (mobjGTInterface.Device.IsOpen)
            {
                lblSerialNoValue.Text = mobjGTInterface.Device.SerialNo;
                lblCustomerNameValue.Text = mobjGTInterface.Device.CustomerName;
                lblFriendlyNameValue.Text = mobjGTInterface.Device.FriendlyName;
            }
            else
            {
                lblSerialNoValue.Text = "";
                lblCustomerNameValue.Text = "";
                lblFriendlyNameValue.Text = "";
                lblIsOnStdValue.Text = "";
            }
        }
        
        /// <summary>
        /// Calibrate is enabled when the device is open and, for the second standard, only if the
        /// value box is not empty. The value's range is not checked here; the txtCalValue handlers
        /// warn about it.
        /// </summary>
        private void CheckCalValue()
        {
            string strTempString;

            strTempString = txtCalValue.Text;

            if (chkCalOn2ndStd.Checked)
            {
	            if (strTempString != "")
	            {
		            btnCalibrate.Enabled = mobjGTInterface.Device.IsOpen;
	            }
	            else
	            {
		            btnCalibrate.Enabled = false;
	            }
            }
            else
            {
	            btnCalibrate.Enabled = mobjGTInterface.Device.IsOpen;
            }
        }

        private void lstDeviceSelection_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lstDeviceSelection.SelectedIndices != null)
            {
                // Can be -1 when the list is cleared or nothing is selected; btnOpenDevice_Click
                // rejects that value.
                mintSelectedDeviceIndex = lstDeviceSelection.SelectedIndex;
                UpdateControls();
            }
        }

        /// <summary>
        /// Sets bit 1 of ActiveAngles only when the box is checked and the device supports angle 1,
        /// otherwise clears it. If that leaves no active angle, the box is re-checked, which raises
        /// this handler again and sets bit 1 back when supported.
        /// </summary>
        private void chkAngle1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkAngle1.Checked && (mobjGTInterface.Device.SupportedAngles & 1) == 1)
            {
                mobjGTInterface.Device.ActiveAngles = mobjGTInterface.Device.ActiveAngles | 1;
            }
            else
            {
                mobjGTInterface.Device.ActiveAngles = mobjGTInterface.Device.ActiveAngles & ~1;
            }
            if (mobjGTInterface.Device.ActiveAngles == 0)
            {
	            chkAngle1.Checked = true;
            }
        }

        /// <summary>
        /// Same as chkAngle1_CheckedChanged for bit 2, including re-checking when the mask would
        /// become 0.
        /// </summary>
        private void chkAngle2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkAngle2.Checked && (mobjGTInterface.Device.SupportedAngles & 2) == 2)
            {
                mobjGTInterface.Device.ActiveAngles = mobjGTInterface.Device.ActiveAngles | 2;
            }
            else
            {
                mobjGTInterface.Device.ActiveAngles = mobjGTInterface.Device.ActiveAngles & ~2;
            }		
            if (mobjGTInterface.Device.ActiveAngles == 0)
            {
	            chkAngle2.Checked = true;
            }
        }

        /// <summary>
        /// Same as chkAngle1_CheckedChanged for bit 4, including re-checking when the mask would
        /// become 0.
        /// </summary>
        private void chkAngle3_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkAngle3.Checked && (mobjGTInterface.Device.SupportedAngles & 4) == 4)
            {
                mobjGTInterface.Device.ActiveAngles = mobjGTInterface.Device.ActiveAngles | 4;
            }
            else
            {
                mobjGTInterface.Device.ActiveAngles = mobjGTInterface.Device.ActiveAngles & ~4;
            }			
            if (mobjGTInterface.Device.ActiveAngles == 0)
            {
	            chkAngle3.Checked = true;
            }
        }

        /// <summary>
        /// Raised both when this button is checked and when it is unchecked.
        /// </summary>
        private void rdoAngle1_CheckedChanged(object sender, System.EventArgs e)
        {
            mbteCalAngleNo = 1;
        }

        private void rdoAngle2_CheckedChanged(object sender, System.EventArgs e)
        {
            mbteCalAngleNo = 2;		
        }

        private void rdoAngle3_CheckedChanged(object sender, System.EventArgs e)
        {
            mbteCalAngleNo = 3;		
        }

        /// <summary>
        /// Enabling the value box first lets CheckCalValue decide Calibrate from the box's current
        /// text.
        /// </summary>
        private void chkCalOn2ndStd_CheckedChanged(object sender, System.EventArgs e)
        {
            txtCalValue.Enabled = chkCalOn2ndStd.Checked;
            CheckCalValue();
            if (chkCalOn2ndStd.Checked)
            {
	            mintCalType = 1;
            }
            else
            {
	            mintCalType = 0;
            }		
        }
        private void txtCalValue_TextChanged(object sender, System.EventArgs e)
        {
            string strTempString;

            strTempString = txtCalValue.Text;
            try 
            {
                mdblCalValue = Convert.ToDouble(strTempString);
                if (mdblCalValue > 2000)
                {
                    MessageBox.Show("Please enter a calibration value between 0.1 GU and 2000.0 GU");
                }
            }
            catch (System.Exception)
            {
                if (strTempString != "" && strTempString != null) 
                {
                    txtCalValue.Text = strTempString.Remove(strTempString.Length - 1, 1);
                    // The old length minus one is the new text's length, so the caret lands after
                    // the remaining text.
                    txtCalValue.Select(strTempString.Length - 1, 0);
                }
            }
            UpdateControls();
        }

        /// <summary>
        /// Only the lower bound is checked here. mdblCalValue starts at 0, so leaving before any
        /// valid entry shows the message, and focus is sent back to the box.
        /// </summary>
        private void txtCalValue_Leave(object sender, System.EventArgs e)
        {
            if (mdblCalValue < 0.1)
            {
                MessageBox.Show("Please enter a calibration value between 0.1 GU and 2000.0 GU");
                txtCalValue.Focus();
            }
        }

        /// <summary>
        /// Closes an open device before the window goes away.
        /// </summary>
        private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (mobjGTInterface.Device.IsOpen)
            {
	            mobjGTInterface.Device.CloseDevice();
            }
        }

        private void chkEnablePolling_CheckedChanged(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Set synchronously, so the wait cursor shows while the library applies the change.
            mobjGTInterface.Device.EnablePolling = chkEnablePolling.Checked;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// When raised off the UI thread, it re-invokes itself on the UI thread and returns, so
        /// everything below runs only on the UI thread. Only when CurrentDeviceHasChanged is true
        /// and HeadAttached is false does it close the device and search again; every other case
        /// turns Find Devices red until the next search.
        /// </summary>
        private void mobjGTInterface_DeviceChangedEvent(bool CurrentDeviceHasChanged, bool HeadAttached)
        {	
            if (this.InvokeRequired)
            {
                object[] objParam = { CurrentDeviceHasChanged, HeadAttached };
                this.Invoke(new ZEGTInterface.cZEGTInterface.DeviceChangedEventHandler(mobjGTInterface_DeviceChangedEvent), objParam);
                return;
            }
            if (CurrentDeviceHasChanged)
            {
                if (!HeadAttached)
                {
	                mobjGTInterface.Device.CloseDevice();
		            UpdateControls();
		            UpdateDeviceInfo();
		            // Disabled during the search so it cannot be clicked while the list is being
		            // rebuilt.
		            btnFindDevices.Enabled = false;
		            btnFindDevices_Click(null, null);
		            btnFindDevices.Enabled = true;
                }
                else
                {
					//A device other than the one that has been selected in the device list has been added.
					//--> ask the user to reload the device list if this new device gets important.
                
	                btnFindDevices.ForeColor = Color.Red;
                }
            }
            else
            {
				//The device that has been selected in the device list has change, e.g. removed.
				//--> Ask the user to reload the device list.
            
	            if (!HeadAttached)
	            {                 
		            btnFindDevices.ForeColor = Color.Red;
	            }
	            else
	            {		
		            btnFindDevices.ForeColor = Color.Red;
	            }
            }
        }
    }
}

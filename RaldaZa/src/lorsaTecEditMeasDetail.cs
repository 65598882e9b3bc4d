/*
 * A modal dialog for editing the remark and sample name of one measurement row in the first table
 * of the global project data. The caller calls Bind with the row's key before showing the form.
 * Bind finds the row, shows its group values in labels, and loads the two text boxes and their
 * cached strings. The ValueChanged handlers keep the cached strings in step with what is typed,
 * and OK copies them into the row. Load sets the localized captions from the culture taken in the
 * constructor.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DordaVik;
using System.Data;
using Infragistics.Win.UltraWinGrid;

namespace RaldaZa
{
  /// <summary>
  /// Summary description for lorsaTecEditMeasDetail.
  /// </summary>
  public class lorsaTecEditMeasDetail : System.Windows.Forms.Form
	{

    #region Global Constants
    //------------------------------------------------------------------------------	

    private const string ClassCode = "207";

    #endregion

    //------------------------------------------------------------------------------	

    #region Member Variables

    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSampleName;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRemark;
    private System.Windows.Forms.Label lblMeasurementNrText;
    private System.Windows.Forms.Label lblRemarksText;
    private System.Windows.Forms.Label lblSampleNameText;
    private System.Windows.Forms.Label lblGroupText;
    private System.Windows.Forms.Label lblMeasurementNo;
    private System.Windows.Forms.Label lblGroup;
    private Infragistics.Win.Misc.UltraButton btnCancel;
    /// <summary>
    /// Stays -1 until Bind is called.
    /// </summary>
    private Int32 mintMeasurementID = -1;
		/// <summary>
		/// Holds the current remark text from Bind or ValueChanged until OK writes it to the row;
		/// mstrSample does the same for the sample name.
		/// </summary>
		private string mstrRemark;
		private string mstrSample;
		/// <summary>
		/// This row belongs to the shared ProjectData table, so writing to it on OK changes it for
		/// every other user of that table.
		/// </summary>
		private System.Data.DataRow mobjRow;
    private UltraButton btnOK;
    /// <summary>
    /// Taken from the global culture when the form is built and read only by SetLanguage on Load.
    /// </summary>
    private lorsaTecCulture mobjCulture;

    #endregion

    /// <summary>
    /// InitializeComponent never assigns this, so the null check in Dispose skips it.
    /// </summary>
    private System.ComponentModel.Container components = null;

	//----------------------------------------------------------------------------//		
	#region Constructor

    /// <summary>
    /// <para>Constructor</para>
    /// </summary>
    public lorsaTecEditMeasDetail()
    {
      // Must run first, because it creates the text boxes that the handler wiring below refers to.
      InitializeComponent();

      this.mobjCulture = ZEUtility.GlobalCulture;

      // These handlers are wired after InitializeComponent, so the designer setup does not raise
      // them. Bind's text assignments do raise them, but they only copy the same values.
      this.txtRemark.ValueChanged += new System.EventHandler(this.txtRemark_ValueChanged);
      this.txtSampleName.ValueChanged += new System.EventHandler(this.txtSampleName_ValueChanged);
    }

		#endregion Constructor

	  //----------------------------------------------------------------------------//		
	  #region Dispose

    /// <summary>
    /// <para>Dispose</para>
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

		#endregion Dispose

	  //----------------------------------------------------------------------------//		
	  #region Windows Form Designer generated code

    /// <summary>
    /// <para>Do not MODIFY</para>
    /// </summary>
    private void InitializeComponent()
    {
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecEditMeasDetail));
      this.lblMeasurementNrText = new System.Windows.Forms.Label();
      this.txtSampleName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.txtRemark = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.lblRemarksText = new System.Windows.Forms.Label();
      this.lblSampleNameText = new System.Windows.Forms.Label();
      this.lblGroupText = new System.Windows.Forms.Label();
      this.lblMeasurementNo = new System.Windows.Forms.Label();
      this.lblGroup = new System.Windows.Forms.Label();
      this.btnCancel = new Infragistics.Win.Misc.UltraButton();
      this.btnOK = new Infragistics.Win.Misc.UltraButton();
      ((System.ComponentModel.ISupportInitialize)(this.txtSampleName)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtRemark)).BeginInit();
      this.SuspendLayout();
      // 
      // lblMeasurementNrText
      // 
      this.lblMeasurementNrText.Location = new System.Drawing.Point(8, 16);
      this.lblMeasurementNrText.Name = "lblMeasurementNrText";
      this.lblMeasurementNrText.Size = new System.Drawing.Size(96, 16);
      this.lblMeasurementNrText.TabIndex = 0;
      this.lblMeasurementNrText.Text = "label1";
      // 
      // txtSampleName
      // 
      appearance1.FontData.BoldAsString = "False";
      appearance1.FontData.ItalicAsString = "False";
      appearance1.FontData.Name = "Microsoft Sans Serif";
      appearance1.FontData.SizeInPoints = 8.25F;
      appearance1.FontData.StrikeoutAsString = "False";
      appearance1.FontData.UnderlineAsString = "False";
      this.txtSampleName.Appearance = appearance1;
      this.txtSampleName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
      this.txtSampleName.Location = new System.Drawing.Point(112, 96);
      this.txtSampleName.MaxLength = 50;
      this.txtSampleName.Name = "txtSampleName";
      this.txtSampleName.Size = new System.Drawing.Size(180, 21);
      this.txtSampleName.TabIndex = 30;
      // 
      // txtRemark
      // 
      appearance2.FontData.BoldAsString = "False";
      appearance2.FontData.ItalicAsString = "False";
      appearance2.FontData.Name = "Microsoft Sans Serif";
      appearance2.FontData.SizeInPoints = 8.25F;
      appearance2.FontData.StrikeoutAsString = "False";
      appearance2.FontData.UnderlineAsString = "False";
      this.txtRemark.Appearance = appearance2;
      this.txtRemark.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
      this.txtRemark.Location = new System.Drawing.Point(112, 144);
      this.txtRemark.MaxLength = 200;
      this.txtRemark.Multiline = true;
      this.txtRemark.Name = "txtRemark";
      this.txtRemark.Size = new System.Drawing.Size(180, 72);
      this.txtRemark.TabIndex = 40;
      // 
      // lblRemarksText
      // 
      this.lblRemarksText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblRemarksText.Location = new System.Drawing.Point(8, 144);
      this.lblRemarksText.Name = "lblRemarksText";
      this.lblRemarksText.Size = new System.Drawing.Size(104, 20);
      this.lblRemarksText.TabIndex = 56;
      this.lblRemarksText.Text = "Remarks:";
      this.lblRemarksText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblSampleNameText
      // 
      this.lblSampleNameText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblSampleNameText.Location = new System.Drawing.Point(8, 96);
      this.lblSampleNameText.Name = "lblSampleNameText";
      this.lblSampleNameText.Size = new System.Drawing.Size(104, 20);
      this.lblSampleNameText.TabIndex = 55;
      this.lblSampleNameText.Text = "Sample name:";
      this.lblSampleNameText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblGroupText
      // 
      this.lblGroupText.Location = new System.Drawing.Point(8, 48);
      this.lblGroupText.Name = "lblGroupText";
      this.lblGroupText.Size = new System.Drawing.Size(96, 16);
      this.lblGroupText.TabIndex = 57;
      this.lblGroupText.Text = "label2";
      // 
      // lblMeasurementNo
      // 
      this.lblMeasurementNo.Location = new System.Drawing.Point(112, 16);
      this.lblMeasurementNo.Name = "lblMeasurementNo";
      this.lblMeasurementNo.Size = new System.Drawing.Size(176, 16);
      this.lblMeasurementNo.TabIndex = 58;
      this.lblMeasurementNo.Text = "label3";
      // 
      // lblGroup
      // 
      this.lblGroup.Location = new System.Drawing.Point(112, 48);
      this.lblGroup.Name = "lblGroup";
      this.lblGroup.Size = new System.Drawing.Size(176, 16);
      this.lblGroup.TabIndex = 59;
      this.lblGroup.Text = "label4";
      // 
      // btnCancel
      // 
      this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(216, 248);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 25);
      this.btnCancel.TabIndex = 20;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOK
      // 
      this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(128, 248);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 25);
      this.btnOK.TabIndex = 10;
      this.btnOK.Text = "OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // lorsaTecEditMeasDetail
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(304, 285);
      this.ControlBox = false;
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.lblGroup);
      this.Controls.Add(this.lblMeasurementNo);
      this.Controls.Add(this.lblGroupText);
      this.Controls.Add(this.lblRemarksText);
      this.Controls.Add(this.lblSampleNameText);
      this.Controls.Add(this.txtSampleName);
      this.Controls.Add(this.txtRemark);
      this.Controls.Add(this.lblMeasurementNrText);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(312, 312);
      this.MinimumSize = new System.Drawing.Size(312, 312);
      this.Name = "lorsaTecEditMeasDetail";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "lorsaTecEditMeasDetail";
      this.Load += new System.EventHandler(this.lorsaTecEditMeasDetail_Load);
      ((System.ComponentModel.ISupportInitialize)(this.txtSampleName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtRemark)).EndInit();
      this.ResumeLayout(false);
    }

		#endregion Windows Form Designer generated code

	  //----------------------------------------------------------------------------//		
	  #region Member Functions
    
    private void SetLanguage()
    {
      // The second argument is the fallback caption for its key.
      this.Text = mobjCulture.GetText("lbl_207000", "Edit");
      // The fallbacks here are empty, unlike the title's "Edit".
      lblGroupText.Text = mobjCulture.GetText("lbl_207001", "");
      lblMeasurementNrText.Text = mobjCulture.GetText("lbl_207002", "");
      lblRemarksText.Text = mobjCulture.GetText("lbl_207003", "");
      lblSampleNameText.Text = mobjCulture.GetText("lbl_207004", "");
    }

		#endregion Member Functions

    #region Event

    private void lorsaTecEditMeasDetail_Load(object sender, EventArgs e)
    {
      // SetLanguage sets only the caption labels and the title, so the values Bind put in
      // lblMeasurementNo and lblGroup stay when the form loads after Bind.
      this.SetLanguage();
    }

    /// <summary>
    /// Must be called before the dialog is shown. Rows.Find needs a primary key on the table. If
    /// the ID is not found, Find returns null, the next line throws, the error is reported and the
    /// labels keep their designer text.
    /// </summary>
    public void Bind(Int32 MeasurementID)
    {
      mintMeasurementID = MeasurementID;
      
      try
      {
        // The key is boxed and matched against the table's primary key column; a table with a
        // compound key would need an object array instead.
        mobjRow = ZEUtility.GlobalDataBase.ProjectData.Tables[0].Rows.Find(mintMeasurementID);
        // A DBNull column value becomes an empty string through ToString, so null cells show as
        // blank labels.
        lblMeasurementNo.Text = mobjRow["GrpSeed"].ToString();
        lblGroup.Text = mobjRow["Grp"].ToString();
        // The control and the cached string both start from the row, so pressing OK without edits
        // writes the same values back.
        mstrRemark = this.txtRemark.Text = mobjRow["Remark"].ToString();
        mstrSample = txtSampleName.Text = mobjRow["SampleName"].ToString();
      }
      catch (System.Exception ex)
      {
        // Non-critical errors are reported with one set of codes and a false final flag, and
        // critical ones with another set and true; the same split is used in btnOK_Click.
        if (!ZEUtility.GlobalExceptionHandler.IsCriticalException(ex))
        {
          ZEUtility.GlobalExceptionHandler.ReportTheException(ex, ClassCode, "100020", "100020", "000000", "000000", 
            lorsaTecExceptionHandler.ReportMode.ShowMessage, false);}
        else
        {
          ZEUtility.GlobalExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", 
            lorsaTecExceptionHandler.ReportMode.ShowMessage, true);
        }
      }
    }

    private void txtRemark_ValueChanged(object sender, EventArgs e)
    {
      // Runs on every change, including Bind's own assignment, so the cache always matches the
      // box.
      mstrRemark = txtRemark.Text;
    }

    private void txtSampleName_ValueChanged(object sender, EventArgs e)
    {
      mstrSample = txtSampleName.Text;
    }

    /// <summary>
    /// Edits are held only in mstrRemark and mstrSample until this point. DialogResult.OK closes
    /// the form after this handler even if the write fails and is reported. Nothing here saves the
    /// table.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
      try
      {
        // The two columns are written one after the other. If the second write throws, the remark
        // has already changed in the row. If Bind never found a row, mobjRow is null and the first
        // write throws into the catch below.
        mobjRow["Remark"] = mstrRemark; 
      	mobjRow["SampleName"] = mstrSample;
      }
      catch (Exception ex)
      {
        if (!ZEUtility.GlobalExceptionHandler.IsCriticalException(ex))
        {
          ZEUtility.GlobalExceptionHandler.ReportTheException(ex, ClassCode, "100020", "100020", "000000", "000000",
            lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
        }
        else
        {
          ZEUtility.GlobalExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010",
            lorsaTecExceptionHandler.ReportMode.ShowMessage, true);
        }
      }
    }

    /// <summary>
    /// The row is never changed before OK, so Cancel has nothing to undo.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
    }

    #endregion Event
  }
}

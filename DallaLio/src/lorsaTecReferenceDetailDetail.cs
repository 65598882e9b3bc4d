/*
 * Shows one row of a reference detail: a read-only angle caption followed by three numeric editors
 * for a value, an upper range and a lower range. Each editor's ValueChanged handler copies its
 * number into a matching double field. Each property setter writes the field and then pushes it
 * into the editor. The getters therefore return the last value typed or set, without reading the
 * editors.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.UltraWinEditors;

namespace DallaLio
{
	/// <summary>
	/// This class display an info line in the Reference Detail 
	/// </summary>
	public class lorsaTecReferenceDetailDetail : System.Windows.Forms.UserControl
	{
		private const string ClassCode = "540";
		public System.Windows.Forms.TextBox txtAngle;
		/// <summary>
		/// Cached copies of the three editors, kept current by the ValueChanged handlers and the
		/// property setters.
		/// </summary>
		private double mdblValue;
		private double mdblLowerRange;
		private double mdblUpperRange;
		private UltraNumericEditor txtLowerRange;
		private UltraNumericEditor txtUpperRange;
		private UltraNumericEditor txtValue;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public lorsaTecReferenceDetailDetail()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtAngle = new System.Windows.Forms.TextBox();
			this.txtLowerRange = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtUpperRange = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtValue = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			((System.ComponentModel.ISupportInitialize)(this.txtLowerRange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUpperRange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtValue)).BeginInit();
			this.SuspendLayout();
			// 
			// txtAngle
			// 
			this.txtAngle.BackColor = System.Drawing.SystemColors.Control;
			this.txtAngle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtAngle.Location = new System.Drawing.Point(5, 5);
			this.txtAngle.Multiline = true;
			this.txtAngle.Name = "txtAngle";
			this.txtAngle.ReadOnly = true;
			this.txtAngle.Size = new System.Drawing.Size(80, 21);
			this.txtAngle.TabIndex = 3;
			this.txtAngle.TabStop = false;
			this.txtAngle.Text = "";
			this.txtAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// txtLowerRange
			// 
			this.txtLowerRange.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
			this.txtLowerRange.Location = new System.Drawing.Point(215, 5);
			this.txtLowerRange.MaskInput = "nnnn.n";
			this.txtLowerRange.MaxValue = ((object)(2000));
			this.txtLowerRange.MinValue = ((object)(0));
			this.txtLowerRange.Name = "txtLowerRange";
			this.txtLowerRange.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
			this.txtLowerRange.PromptChar = ' ';
			this.txtLowerRange.Size = new System.Drawing.Size(50, 21);
			this.txtLowerRange.SupportThemes = false;
			this.txtLowerRange.TabIndex = 6;
			this.txtLowerRange.ValueChanged += new System.EventHandler(this.txtLowerRange_ValueChanged);
			// 
			// txtUpperRange
			// 
			this.txtUpperRange.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
			this.txtUpperRange.Location = new System.Drawing.Point(155, 5);
			this.txtUpperRange.MaskInput = "nnnn.n";
			this.txtUpperRange.MaxValue = ((object)(2000));
			this.txtUpperRange.MinValue = ((object)(0));
			this.txtUpperRange.Name = "txtUpperRange";
			this.txtUpperRange.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
			this.txtUpperRange.PromptChar = ' ';
			this.txtUpperRange.Size = new System.Drawing.Size(50, 21);
			this.txtUpperRange.SupportThemes = false;
			this.txtUpperRange.TabIndex = 5;
			this.txtUpperRange.ValueChanged += new System.EventHandler(this.txtUpperRange_ValueChanged);
			// 
			// txtValue
			// 
			this.txtValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
			this.txtValue.Location = new System.Drawing.Point(95, 5);
			this.txtValue.MaskInput = "nnnn.n";
			this.txtValue.MaxValue = ((object)(2000));
			this.txtValue.MinValue = ((object)(0));
			this.txtValue.Name = "txtValue";
			this.txtValue.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
			this.txtValue.PromptChar = ' ';
			this.txtValue.Size = new System.Drawing.Size(50, 21);
			this.txtValue.SupportThemes = false;
			this.txtValue.TabIndex = 4;
			this.txtValue.ValueChanged += new System.EventHandler(this.txtValue_ValueChanged);
			// 
			// lorsaTecReferenceDetailDetail
			// 
			this.Controls.Add(this.txtValue);
			this.Controls.Add(this.txtUpperRange);
			this.Controls.Add(this.txtLowerRange);
			this.Controls.Add(this.txtAngle);
			this.Name = "lorsaTecReferenceDetailDetail";
			this.Size = new System.Drawing.Size(270, 30);
			((System.ComponentModel.ISupportInitialize)(this.txtLowerRange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUpperRange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtValue)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Event Handlers
		private void txtLowerRange_ValueChanged(object sender, System.EventArgs e)
		{
			this.mdblLowerRange = Convert.ToDouble(this.txtLowerRange.Value);
		}

		private void txtUpperRange_ValueChanged(object sender, System.EventArgs e)
		{
			this.mdblUpperRange = Convert.ToDouble(this.txtUpperRange.Value);
		}

		private void txtValue_ValueChanged(object sender, System.EventArgs e)
		{
			this.mdblValue = Convert.ToDouble(this.txtValue.Value);
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// Setting Value to 12.5 stores 12.5 and then assigns it to the editor; if that raises
		/// ValueChanged, the handler writes the same 12.5 back.
		/// </summary>
		public double Value
		{
			get {return this.mdblValue;}
			set
			{
				this.mdblValue = value;
				this.txtValue.Value  = this.mdblValue;
			}
		}
		/// <summary>
		/// Its editor sits at x=155, to the left of the lower range editor at x=215.
		/// </summary>
		public double UpperRange
		{
			get {return this.mdblUpperRange;}
			set
			{
				this.mdblUpperRange = value;
				this.txtUpperRange.Value  = this.mdblUpperRange;
			}
		}
		public double LowerRange
		{
			get {return this.mdblLowerRange;}
			set
			{
				this.mdblLowerRange = value;
				this.txtLowerRange.Value  = this.mdblLowerRange;
			}
		}
		/// <summary>
		/// Write-only; the angle text box is read-only and skipped by tab, so only code changes it.
		/// </summary>
		public string Angle
		{
			set {this.txtAngle.Text = value;}
		}
		#endregion
	}
}

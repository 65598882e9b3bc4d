using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DordaVik;

namespace DallaLio
{
	/// <summary>
	/// Summary description for lorsaTecStatusCol.
	/// </summary>
	public class lorsaTecStatusCol : System.Windows.Forms.UserControl
	{
		private const string ClassCode = "501";
		private System.ComponentModel.Container components = null;
		private DordaVik.lorsaTecCulture mobjCulture;   

		public lorsaTecStatusCol()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// the list is filled while it may never have been shown (and loaded)
			mobjCulture = ZEUtility.GlobalCulture;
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
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(1, 1);
            this.Name = "lorsaTecStatusCol";
            this.Size = new System.Drawing.Size(200, 144);
            this.Load += new System.EventHandler(this.lorsaTecStatusCol_Load);
        }
		#endregion
   
		/// <summary>
		/// Existing items are removed first, and an empty table leaves the control empty. Hashtable
		/// enumeration has no fixed order, so items do not follow insertion order.
		/// </summary>
		public void SetStatusCollection(Hashtable StatusCollection)
		{
			// This will display the status collection items with a color of
			//  Severity:
			//		0 = Green
			//		1 = Blue
			// 		2 = Red
			while (this.Controls.Count > 0)
			{
				this.Controls[0].Dispose();
			}

			// Every value must be a lorsaTecStatus, otherwise the cast throws.
			foreach (lorsaTecStatus objStatus in StatusCollection.Values)
			{
				AddStatusItem(objStatus.Severity, objStatus.Description);
			}
		}
		
		/// <summary>
		/// A severity other than 0, 1 or 2 still adds an item, with its labels left as
		/// lorsaTecStatusItem creates them.
		/// </summary>
		private void AddStatusItem(int Severety, string Description)
		{
			lorsaTecStatusItem objItem = new lorsaTecStatusItem();
            int Position = 75;

			if (Severety == 0)
			{
				objItem.lblStatusTitle.ForeColor = Color.Green;
                objItem.lblStatusTitle.Text = mobjCulture.GetText("lbl_501001", "");
				objItem.lblStatusDescription.ForeColor = Color.Green;
				objItem.lblStatusDescription.Text = Description;
			}
			
			if (Severety == 1)
			{
				objItem.lblStatusTitle.ForeColor = Color.Blue;
                objItem.lblStatusTitle.Text = mobjCulture.GetText("lbl_501002", "");
				objItem.lblStatusDescription.ForeColor = Color.Blue;
				objItem.lblStatusDescription.Text = Description;
			}

			if (Severety == 2)
			{
				objItem.lblStatusTitle.ForeColor = Color.Red;
                objItem.lblStatusTitle.Text = mobjCulture.GetText("lbl_501003", ""); ;
				objItem.lblStatusDescription.ForeColor = Color.Red;
				objItem.lblStatusDescription.Text = Description;
			}

            // Items stack 75 px apart by how many are already shown. For example, the third item
            // (Count 2) lands at y = 150 + 25 = 175.
            Position = Position * Controls.Count;
            // The 25 allows for scroll bar to slect through all the text
            objItem.Location = new Point(5, Position + 25);
			// Named by its zero-based position before it is added.
			objItem.Name = "StatusItem" + Controls.Count.ToString();
            objItem.Size = new System.Drawing.Size(200, 75);
			objItem.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			
			Controls.Add(objItem);
		}

		private void lorsaTecStatusCol_Load(object sender, System.EventArgs e)
		{
			mobjCulture = ZEUtility.GlobalCulture;
		}
	}
}

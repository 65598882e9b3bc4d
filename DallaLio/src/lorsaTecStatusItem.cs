/*
 * Shows one status entry as an underlined title label above a wrapped description label, and
 * callers set both texts through the public label fields because the class exposes no properties.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Security.Permissions;

namespace DallaLio
{
    public class lorsaTecStatusItem : UserControl
    {
        private const string ClassCode = "502";
        public lorsaTecStatusItem()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStatusTitle = new System.Windows.Forms.Label();
            this.lblStatusDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblStatusTitle
            // 
            this.lblStatusTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusTitle.Location = new System.Drawing.Point(0, 0);
            this.lblStatusTitle.Name = "lblStatusTitle";
            this.lblStatusTitle.Size = new System.Drawing.Size(150, 20);
            this.lblStatusTitle.TabIndex = 0;
            this.lblStatusTitle.Text = "label1";
            // 
            // lblStatusDescription
            // 
            this.lblStatusDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatusDescription.Location = new System.Drawing.Point(10, 20);
            this.lblStatusDescription.Name = "lblStatusDescription";
            this.lblStatusDescription.Size = new System.Drawing.Size(136, 65);
            this.lblStatusDescription.TabIndex = 1;
            this.lblStatusDescription.Text = "t t t t t t t t t tt t t t ttt t t t  t tt t t t t t t t t t tt t t t ttt t t t  " +
                "t tt   t t  t tttttt t t t t t  tt t tt t t t  t  t t t  t  t t  t ttt t t t t tt" +
                " t ";
            // 
            // lorsaTecStatusItem
            // 
            this.Controls.Add(this.lblStatusDescription);
            this.Controls.Add(this.lblStatusTitle);
            this.Name = "lorsaTecStatusItem";
            this.Size = new System.Drawing.Size(150, 85);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Public so callers can write Text directly; the description label is anchored left and
        /// right, so it widens with the control.
        /// </summary>
        public System.Windows.Forms.Label lblStatusTitle;
        public System.Windows.Forms.Label lblStatusDescription;
        private System.ComponentModel.Container components;

    }
}

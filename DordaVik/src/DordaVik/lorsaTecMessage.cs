/*
 * Builds a fixed-size error dialog in code: three stacked labels, a read-only scrolling text box
 * for details, and an OK button that closes the dialog. Before showing it, the caller fills the
 * four Ex... properties, which write directly into the controls. The title comes from the culture
 * object when one is passed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DordaVik
{
    /// <summary>
    /// Error dialog of lorsaTecExceptionHandler: shows the error code, its description, the help
    /// text and the details, and closes with OK.
    /// </summary>
    public class lorsaTecMessage : Form
    {
        private lorsaTecCulture mobjCulture;
        private Label lblCode;
        private Label lblDescription;
        private Label lblHelpInfo;
        private TextBox txtDetail;
        private Button btnOK;

        public lorsaTecMessage(lorsaTecCulture Culture)
        {
            mobjCulture = Culture;

            this.lblCode = new Label();
            this.lblDescription = new Label();
            this.lblHelpInfo = new Label();
            this.txtDetail = new TextBox();
            this.btnOK = new Button();

            // Bounds are absolute pixels inside the 484 by 289 client area set below, with a
            // 12-pixel margin on each side: 12 + 460 + 12 = 484.
            this.lblCode.SetBounds(12, 12, 460, 20);
            this.lblDescription.SetBounds(12, 36, 460, 40);
            this.lblHelpInfo.SetBounds(12, 80, 460, 40);
            this.txtDetail.SetBounds(12, 124, 460, 120);
            this.txtDetail.Multiline = true;
            this.txtDetail.ReadOnly = true;
            this.txtDetail.ScrollBars = ScrollBars.Vertical;
            this.btnOK.SetBounds(397, 254, 75, 23);
            this.btnOK.Text = "OK";
            // With DialogResult set on the button, a click closes a modal dialog with OK.
            // AcceptButton below lets Enter do the same.
            this.btnOK.DialogResult = DialogResult.OK;

            // Without a culture object, the title falls back to the literal text.
            this.Text = mobjCulture != null ? mobjCulture.GetText("exmsg_title", "Error") : "Error";
            this.ClientSize = new Size(484, 289);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = this.btnOK;
            this.Controls.AddRange(new Control[] { this.lblCode, this.lblDescription, this.lblHelpInfo, this.txtDetail, this.btnOK });
        }

        public string ExCode
        {
            // The raw code is kept in Tag because the label text carries the "Error " prefix. The
            // getter returns null until the setter has run.
            get { return lblCode.Tag as string; }
            set { lblCode.Tag = value; lblCode.Text = "Error " + value; }
        }

        public string ExDescription
        {
            get { return lblDescription.Text; }
            set { lblDescription.Text = value; }
        }

        public string ExHelpInfo
        {
            get { return lblHelpInfo.Text; }
            set { lblHelpInfo.Text = value; }
        }

        public string ExDetail
        {
            get { return txtDetail.Text; }
            set { txtDetail.Text = value; }
        }
    }
}

namespace RaldaZa
{
    public partial class lorsaTecCalibrationWiz1130
    {
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabWizzard;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private System.Windows.Forms.Label lblStandA1Val;
        private System.Windows.Forms.Label lblStandA2Val;
        private System.Windows.Forms.Label lblStandA3Val;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel lblTabTitle;
        private Infragistics.Win.Misc.UltraLabel lblHint;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblExplication;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.Misc.UltraButton btnNext;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ctlStandA1Val;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ctlStandA2Val;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ctlStandA3Val;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.Timer tmrWindowVisible;
        private System.Windows.Forms.Label lblStandA3Unit;
        private System.Windows.Forms.Label lblStandA2Unit;
        private System.Windows.Forms.GroupBox groupBoxResult;
        private System.Windows.Forms.Label lblStandA3ValRes;
        private System.Windows.Forms.Label lblStandA2ValRes;
        private System.Windows.Forms.Label lblStandA1ValRes;
        private System.Windows.Forms.Label lblValA3Res;
        private System.Windows.Forms.Label lblValA2Res;
        private System.Windows.Forms.Label lblValA1Res;
        private System.Windows.Forms.Panel panelFailA3Res;
        private System.Windows.Forms.Panel panelFailA2Res;
        private System.Windows.Forms.Panel panelFailA1Res;
        private System.Windows.Forms.Label lblDevA3Res;
        private System.Windows.Forms.Label lblDevA2Res;
        private System.Windows.Forms.Label lblDevA1Res;
        private System.Windows.Forms.Label lblDevSignA3Res;
        private System.Windows.Forms.Label lblDevSignA2Res;
        private System.Windows.Forms.Label lblDevSignA1Res;
        private System.Windows.Forms.PictureBox pictureBoxA1Res;
        private System.Windows.Forms.PictureBox pictureBoxA3Res;
        private System.Windows.Forms.PictureBox pictureBoxA2Res;
        private System.Windows.Forms.Label lblStandA1Unit;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(lorsaTecCalibrationWiz1130));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblStandA3Unit = new System.Windows.Forms.Label();
            this.lblStandA2Unit = new System.Windows.Forms.Label();
            this.lblStandA1Unit = new System.Windows.Forms.Label();
            this.ctlStandA3Val = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ctlStandA2Val = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ctlStandA1Val = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.lblStandA3Val = new System.Windows.Forms.Label();
            this.lblStandA2Val = new System.Windows.Forms.Label();
            this.lblStandA1Val = new System.Windows.Forms.Label();
            this.lblHint = new Infragistics.Win.Misc.UltraLabel();
            this.lblTabTitle = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBoxResult = new System.Windows.Forms.GroupBox();
            this.pictureBoxA1Res = new System.Windows.Forms.PictureBox();
            this.pictureBoxA3Res = new System.Windows.Forms.PictureBox();
            this.pictureBoxA2Res = new System.Windows.Forms.PictureBox();
            this.lblDevSignA3Res = new System.Windows.Forms.Label();
            this.lblDevSignA2Res = new System.Windows.Forms.Label();
            this.lblDevSignA1Res = new System.Windows.Forms.Label();
            this.panelFailA3Res = new System.Windows.Forms.Panel();
            this.panelFailA2Res = new System.Windows.Forms.Panel();
            this.panelFailA1Res = new System.Windows.Forms.Panel();
            this.lblDevA3Res = new System.Windows.Forms.Label();
            this.lblDevA2Res = new System.Windows.Forms.Label();
            this.lblDevA1Res = new System.Windows.Forms.Label();
            this.lblValA3Res = new System.Windows.Forms.Label();
            this.lblValA2Res = new System.Windows.Forms.Label();
            this.lblValA1Res = new System.Windows.Forms.Label();
            this.lblStandA3ValRes = new System.Windows.Forms.Label();
            this.lblStandA2ValRes = new System.Windows.Forms.Label();
            this.lblStandA1ValRes = new System.Windows.Forms.Label();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblExplication = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tabWizzard = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnNext = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tmrWindowVisible = new System.Windows.Forms.Timer(this.components);
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            this.groupBoxResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA1Res)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA3Res)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA2Res)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabWizzard)).BeginInit();
            this.tabWizzard.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.lblStandA3Unit);
            this.ultraTabPageControl3.Controls.Add(this.lblStandA2Unit);
            this.ultraTabPageControl3.Controls.Add(this.lblStandA1Unit);
            this.ultraTabPageControl3.Controls.Add(this.ctlStandA3Val);
            this.ultraTabPageControl3.Controls.Add(this.ctlStandA2Val);
            this.ultraTabPageControl3.Controls.Add(this.ctlStandA1Val);
            this.ultraTabPageControl3.Controls.Add(this.lblStandA3Val);
            this.ultraTabPageControl3.Controls.Add(this.lblStandA2Val);
            this.ultraTabPageControl3.Controls.Add(this.lblStandA1Val);
            this.ultraTabPageControl3.Controls.Add(this.lblHint);
            this.ultraTabPageControl3.Controls.Add(this.lblTabTitle);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(470, 225);
            // 
            // lblStandA3Unit
            // 
            this.lblStandA3Unit.Location = new System.Drawing.Point(276, 128);
            this.lblStandA3Unit.Name = "lblStandA3Unit";
            this.lblStandA3Unit.Size = new System.Drawing.Size(55, 15);
            this.lblStandA3Unit.TabIndex = 63;
            this.lblStandA3Unit.Text = "label3";
            // 
            // lblStandA2Unit
            // 
            this.lblStandA2Unit.Location = new System.Drawing.Point(276, 90);
            this.lblStandA2Unit.Name = "lblStandA2Unit";
            this.lblStandA2Unit.Size = new System.Drawing.Size(55, 15);
            this.lblStandA2Unit.TabIndex = 62;
            this.lblStandA2Unit.Text = "label3";
            // 
            // lblStandA1Unit
            // 
            this.lblStandA1Unit.Location = new System.Drawing.Point(276, 53);
            this.lblStandA1Unit.Name = "lblStandA1Unit";
            this.lblStandA1Unit.Size = new System.Drawing.Size(55, 15);
            this.lblStandA1Unit.TabIndex = 61;
            this.lblStandA1Unit.Text = "label3";
            // 
            // ctlStandA3Val
            // 
            appearance1.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            appearance1.ForeColor = System.Drawing.Color.Green;
            appearance1.TextHAlign = Infragistics.Win.HAlign.Right;
            this.ctlStandA3Val.Appearance = appearance1;
            this.ctlStandA3Val.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ctlStandA3Val.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlStandA3Val.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Double;
            this.ctlStandA3Val.InputMask = "nnnn.n";
            this.ctlStandA3Val.Location = new System.Drawing.Point(215, 125);
            this.ctlStandA3Val.Name = "ctlStandA3Val";
            this.ctlStandA3Val.PromptChar = ' ';
            this.ctlStandA3Val.Size = new System.Drawing.Size(60, 20);
            this.ctlStandA3Val.TabIndex = 60;
            this.ctlStandA3Val.Text = "1234.5";
            this.ctlStandA3Val.ValueChanged += new System.EventHandler(this.ctlStandA3Val_ValueChanged);
            // 
            // ctlStandA2Val
            // 
            appearance2.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            appearance2.ForeColor = System.Drawing.Color.Green;
            appearance2.TextHAlign = Infragistics.Win.HAlign.Right;
            this.ctlStandA2Val.Appearance = appearance2;
            this.ctlStandA2Val.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ctlStandA2Val.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlStandA2Val.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Double;
            this.ctlStandA2Val.InputMask = "nnnn.n";
            this.ctlStandA2Val.Location = new System.Drawing.Point(215, 87);
            this.ctlStandA2Val.Name = "ctlStandA2Val";
            this.ctlStandA2Val.PromptChar = ' ';
            this.ctlStandA2Val.Size = new System.Drawing.Size(60, 20);
            this.ctlStandA2Val.TabIndex = 50;
            this.ctlStandA2Val.Text = "1234.5";
            this.ctlStandA2Val.ValueChanged += new System.EventHandler(this.ctlStandA2Val_ValueChanged);
            // 
            // ctlStandA1Val
            // 
            appearance3.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            appearance3.ForeColor = System.Drawing.Color.Green;
            appearance3.TextHAlign = Infragistics.Win.HAlign.Right;
            this.ctlStandA1Val.Appearance = appearance3;
            this.ctlStandA1Val.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ctlStandA1Val.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlStandA1Val.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Double;
            this.ctlStandA1Val.InputMask = "nnnn.n";
            this.ctlStandA1Val.Location = new System.Drawing.Point(215, 50);
            this.ctlStandA1Val.Name = "ctlStandA1Val";
            this.ctlStandA1Val.PromptChar = ' ';
            this.ctlStandA1Val.Size = new System.Drawing.Size(60, 20);
            this.ctlStandA1Val.TabIndex = 40;
            this.ctlStandA1Val.Text = "1234.5";
            this.ctlStandA1Val.ValueChanged += new System.EventHandler(this.ctlStandA1Val_ValueChanged);
            // 
            // lblStandA3Val
            // 
            this.lblStandA3Val.Location = new System.Drawing.Point(145, 128);
            this.lblStandA3Val.Name = "lblStandA3Val";
            this.lblStandA3Val.Size = new System.Drawing.Size(55, 15);
            this.lblStandA3Val.TabIndex = 6;
            this.lblStandA3Val.Text = "label3";
            // 
            // lblStandA2Val
            // 
            this.lblStandA2Val.Location = new System.Drawing.Point(145, 90);
            this.lblStandA2Val.Name = "lblStandA2Val";
            this.lblStandA2Val.Size = new System.Drawing.Size(55, 15);
            this.lblStandA2Val.TabIndex = 4;
            this.lblStandA2Val.Text = "label3";
            // 
            // lblStandA1Val
            // 
            this.lblStandA1Val.Location = new System.Drawing.Point(145, 53);
            this.lblStandA1Val.Name = "lblStandA1Val";
            this.lblStandA1Val.Size = new System.Drawing.Size(55, 15);
            this.lblStandA1Val.TabIndex = 2;
            this.lblStandA1Val.Text = "label3";
            // 
            // lblHint
            // 
            appearance4.ForeColor = System.Drawing.Color.Red;
            appearance4.Image = 0;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance4.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblHint.Appearance = appearance4;
            this.lblHint.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.lblHint.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.lblHint.Location = new System.Drawing.Point(130, 180);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(335, 35);
            this.lblHint.TabIndex = 2;
            // 
            // lblTabTitle
            // 
            this.lblTabTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTabTitle.Location = new System.Drawing.Point(130, 5);
            this.lblTabTitle.Name = "lblTabTitle";
            this.lblTabTitle.Size = new System.Drawing.Size(335, 30);
            this.lblTabTitle.TabIndex = 1;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.groupBoxResult);
            this.ultraTabPageControl4.Controls.Add(this.pictureBox7);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(470, 225);
            // 
            // groupBoxResult
            // 
            this.groupBoxResult.Controls.Add(this.pictureBoxA1Res);
            this.groupBoxResult.Controls.Add(this.pictureBoxA3Res);
            this.groupBoxResult.Controls.Add(this.pictureBoxA2Res);
            this.groupBoxResult.Controls.Add(this.lblDevSignA3Res);
            this.groupBoxResult.Controls.Add(this.lblDevSignA2Res);
            this.groupBoxResult.Controls.Add(this.lblDevSignA1Res);
            this.groupBoxResult.Controls.Add(this.panelFailA3Res);
            this.groupBoxResult.Controls.Add(this.panelFailA2Res);
            this.groupBoxResult.Controls.Add(this.panelFailA1Res);
            this.groupBoxResult.Controls.Add(this.lblDevA3Res);
            this.groupBoxResult.Controls.Add(this.lblDevA2Res);
            this.groupBoxResult.Controls.Add(this.lblDevA1Res);
            this.groupBoxResult.Controls.Add(this.lblValA3Res);
            this.groupBoxResult.Controls.Add(this.lblValA2Res);
            this.groupBoxResult.Controls.Add(this.lblValA1Res);
            this.groupBoxResult.Controls.Add(this.lblStandA3ValRes);
            this.groupBoxResult.Controls.Add(this.lblStandA2ValRes);
            this.groupBoxResult.Controls.Add(this.lblStandA1ValRes);
            this.groupBoxResult.Location = new System.Drawing.Point(135, 25);
            this.groupBoxResult.Name = "groupBoxResult";
            this.groupBoxResult.Size = new System.Drawing.Size(328, 160);
            this.groupBoxResult.TabIndex = 16;
            this.groupBoxResult.TabStop = false;
            // 
            // pictureBoxA1Res
            // 
            this.pictureBoxA1Res.Location = new System.Drawing.Point(210, 27);
            this.pictureBoxA1Res.Name = "pictureBoxA1Res";
            this.pictureBoxA1Res.Size = new System.Drawing.Size(23, 20);
            this.pictureBoxA1Res.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxA1Res.TabIndex = 18;
            this.pictureBoxA1Res.TabStop = false;
            // 
            // pictureBoxA3Res
            // 
            this.pictureBoxA3Res.Location = new System.Drawing.Point(210, 97);
            this.pictureBoxA3Res.Name = "pictureBoxA3Res";
            this.pictureBoxA3Res.Size = new System.Drawing.Size(23, 20);
            this.pictureBoxA3Res.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxA3Res.TabIndex = 20;
            this.pictureBoxA3Res.TabStop = false;
            // 
            // pictureBoxA2Res
            // 
            this.pictureBoxA2Res.Location = new System.Drawing.Point(210, 62);
            this.pictureBoxA2Res.Name = "pictureBoxA2Res";
            this.pictureBoxA2Res.Size = new System.Drawing.Size(23, 20);
            this.pictureBoxA2Res.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxA2Res.TabIndex = 19;
            this.pictureBoxA2Res.TabStop = false;
            // 
            // lblDevSignA3Res
            // 
            this.lblDevSignA3Res.Location = new System.Drawing.Point(212, 101);
            this.lblDevSignA3Res.Name = "lblDevSignA3Res";
            this.lblDevSignA3Res.Size = new System.Drawing.Size(55, 15);
            this.lblDevSignA3Res.TabIndex = 17;
            this.lblDevSignA3Res.Text = "label3";
            this.lblDevSignA3Res.Visible = false;
            // 
            // lblDevSignA2Res
            // 
            this.lblDevSignA2Res.Location = new System.Drawing.Point(212, 65);
            this.lblDevSignA2Res.Name = "lblDevSignA2Res";
            this.lblDevSignA2Res.Size = new System.Drawing.Size(55, 15);
            this.lblDevSignA2Res.TabIndex = 16;
            this.lblDevSignA2Res.Text = "label3";
            this.lblDevSignA2Res.Visible = false;
            // 
            // lblDevSignA1Res
            // 
            this.lblDevSignA1Res.Location = new System.Drawing.Point(212, 30);
            this.lblDevSignA1Res.Name = "lblDevSignA1Res";
            this.lblDevSignA1Res.Size = new System.Drawing.Size(55, 15);
            this.lblDevSignA1Res.TabIndex = 15;
            this.lblDevSignA1Res.Text = "label3";
            this.lblDevSignA1Res.Visible = false;
            // 
            // panelFailA3Res
            // 
            this.panelFailA3Res.BackColor = System.Drawing.Color.Red;
            this.panelFailA3Res.Location = new System.Drawing.Point(212, 101);
            this.panelFailA3Res.Name = "panelFailA3Res";
            this.panelFailA3Res.Size = new System.Drawing.Size(15, 15);
            this.panelFailA3Res.TabIndex = 14;
            this.panelFailA3Res.Visible = false;
            // 
            // panelFailA2Res
            // 
            this.panelFailA2Res.BackColor = System.Drawing.Color.Red;
            this.panelFailA2Res.Location = new System.Drawing.Point(212, 65);
            this.panelFailA2Res.Name = "panelFailA2Res";
            this.panelFailA2Res.Size = new System.Drawing.Size(15, 15);
            this.panelFailA2Res.TabIndex = 13;
            this.panelFailA2Res.Visible = false;
            // 
            // panelFailA1Res
            // 
            this.panelFailA1Res.BackColor = System.Drawing.Color.Red;
            this.panelFailA1Res.Location = new System.Drawing.Point(212, 30);
            this.panelFailA1Res.Name = "panelFailA1Res";
            this.panelFailA1Res.Size = new System.Drawing.Size(15, 15);
            this.panelFailA1Res.TabIndex = 12;
            this.panelFailA1Res.Visible = false;
            // 
            // lblDevA3Res
            // 
            this.lblDevA3Res.Location = new System.Drawing.Point(144, 101);
            this.lblDevA3Res.Name = "lblDevA3Res";
            this.lblDevA3Res.Size = new System.Drawing.Size(55, 15);
            this.lblDevA3Res.TabIndex = 11;
            this.lblDevA3Res.Text = "label3";
            this.lblDevA3Res.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDevA2Res
            // 
            this.lblDevA2Res.Location = new System.Drawing.Point(144, 65);
            this.lblDevA2Res.Name = "lblDevA2Res";
            this.lblDevA2Res.Size = new System.Drawing.Size(55, 15);
            this.lblDevA2Res.TabIndex = 10;
            this.lblDevA2Res.Text = "label3";
            this.lblDevA2Res.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDevA1Res
            // 
            this.lblDevA1Res.Location = new System.Drawing.Point(144, 30);
            this.lblDevA1Res.Name = "lblDevA1Res";
            this.lblDevA1Res.Size = new System.Drawing.Size(55, 15);
            this.lblDevA1Res.TabIndex = 9;
            this.lblDevA1Res.Text = "label3";
            this.lblDevA1Res.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblValA3Res
            // 
            this.lblValA3Res.Location = new System.Drawing.Point(73, 101);
            this.lblValA3Res.Name = "lblValA3Res";
            this.lblValA3Res.Size = new System.Drawing.Size(55, 15);
            this.lblValA3Res.TabIndex = 8;
            this.lblValA3Res.Text = "label3";
            this.lblValA3Res.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblValA2Res
            // 
            this.lblValA2Res.Location = new System.Drawing.Point(73, 65);
            this.lblValA2Res.Name = "lblValA2Res";
            this.lblValA2Res.Size = new System.Drawing.Size(55, 15);
            this.lblValA2Res.TabIndex = 7;
            this.lblValA2Res.Text = "label3";
            this.lblValA2Res.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblValA1Res
            // 
            this.lblValA1Res.Location = new System.Drawing.Point(73, 30);
            this.lblValA1Res.Name = "lblValA1Res";
            this.lblValA1Res.Size = new System.Drawing.Size(55, 15);
            this.lblValA1Res.TabIndex = 6;
            this.lblValA1Res.Text = "label3";
            this.lblValA1Res.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblStandA3ValRes
            // 
            this.lblStandA3ValRes.Location = new System.Drawing.Point(16, 101);
            this.lblStandA3ValRes.Name = "lblStandA3ValRes";
            this.lblStandA3ValRes.Size = new System.Drawing.Size(55, 15);
            this.lblStandA3ValRes.TabIndex = 5;
            this.lblStandA3ValRes.Text = "label3";
            // 
            // lblStandA2ValRes
            // 
            this.lblStandA2ValRes.Location = new System.Drawing.Point(16, 65);
            this.lblStandA2ValRes.Name = "lblStandA2ValRes";
            this.lblStandA2ValRes.Size = new System.Drawing.Size(55, 15);
            this.lblStandA2ValRes.TabIndex = 4;
            this.lblStandA2ValRes.Text = "label3";
            // 
            // lblStandA1ValRes
            // 
            this.lblStandA1ValRes.Location = new System.Drawing.Point(16, 30);
            this.lblStandA1ValRes.Name = "lblStandA1ValRes";
            this.lblStandA1ValRes.Size = new System.Drawing.Size(55, 15);
            this.lblStandA1ValRes.TabIndex = 3;
            this.lblStandA1ValRes.Text = "label3";
            // 
            // pictureBox7
            // 
            this.pictureBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox7.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox7.Image")));
            this.pictureBox7.Location = new System.Drawing.Point(3, 50);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(125, 95);
            this.pictureBox7.TabIndex = 15;
            this.pictureBox7.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lblExplication);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(482, 56);
            this.panel1.TabIndex = 0;
            // 
            // lblExplication
            // 
            this.lblExplication.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExplication.BackColor = System.Drawing.Color.Transparent;
            this.lblExplication.Location = new System.Drawing.Point(8, 16);
            this.lblExplication.Name = "lblExplication";
            this.lblExplication.Size = new System.Drawing.Size(466, 32);
            this.lblExplication.TabIndex = 1;
            this.lblExplication.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(482, 16);
            this.lblTitle.TabIndex = 0;
            // 
            // tabWizzard
            // 
            this.tabWizzard.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabWizzard.Controls.Add(this.ultraTabPageControl3);
            this.tabWizzard.Controls.Add(this.ultraTabPageControl4);
            this.tabWizzard.Location = new System.Drawing.Point(5, 60);
            this.tabWizzard.Name = "tabWizzard";
            this.tabWizzard.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.pictureBox7});
            this.tabWizzard.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabWizzard.Size = new System.Drawing.Size(470, 225);
            this.tabWizzard.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.tabWizzard.TabIndex = 5;
            ultraTab1.TabPage = this.ultraTabPageControl3;
            ultraTab1.Text = "Standard vlues";
            ultraTab2.TabPage = this.ultraTabPageControl4;
            ultraTab2.Text = "Calibration";
            this.tabWizzard.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this.pictureBox7);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(470, 225);
            // 
            // btnNext
            // 
            this.btnNext.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003ToolbarButton;
            this.btnNext.Location = new System.Drawing.Point(287, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(85, 25);
            this.btnNext.TabIndex = 10;
            this.btnNext.Text = "...";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003ToolbarButton;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(389, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnNext);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 290);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(482, 45);
            this.panel2.TabIndex = 0;
            // 
            // tmrWindowVisible
            // 
            this.tmrWindowVisible.Interval = 2000;
            // 
            // lorsaTecCalibrationWiz1130
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(482, 335);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tabWizzard);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "lorsaTecCalibrationWiz1130";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Calibration wizard";
            this.Load += new System.EventHandler(this.lorsaTecCalibrationWiz_Load);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl4.ResumeLayout(false);
            this.groupBoxResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA1Res)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA3Res)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA2Res)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabWizzard)).EndInit();
            this.tabWizzard.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

namespace RaldaZa
{
    partial class lorsaTecLineFit2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelButton = new System.Windows.Forms.Panel();
            this.buttonCheckOrder = new System.Windows.Forms.Button();
            this.labelInfo = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonMeasure = new System.Windows.Forms.Button();
            this.dataGridViewValues1 = new System.Windows.Forms.DataGridView();
            this.dataGridViewEnables = new System.Windows.Forms.DataGridView();
            this.panelTop = new System.Windows.Forms.Panel();
            this.groupBoxTop = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panelEnables = new System.Windows.Forms.Panel();
            this.buttonEnable = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.panelRight = new System.Windows.Forms.Panel();
            this.groupBoxRight = new System.Windows.Forms.GroupBox();
            this.checkBoxHopping = new System.Windows.Forms.CheckBox();
            this.checkBoxAll = new System.Windows.Forms.CheckBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGridViewValues2 = new System.Windows.Forms.DataGridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dataGridViewValues3 = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelLastInfo = new System.Windows.Forms.Label();
            this.panelButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewValues1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEnables)).BeginInit();
            this.panelTop.SuspendLayout();
            this.groupBoxTop.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panelEnables.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.groupBoxRight.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewValues2)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewValues3)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButton
            // 
            this.panelButton.Controls.Add(this.buttonCheckOrder);
            this.panelButton.Controls.Add(this.labelInfo);
            this.panelButton.Controls.Add(this.buttonClose);
            this.panelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButton.Location = new System.Drawing.Point(0, 427);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(655, 34);
            this.panelButton.TabIndex = 0;
            // 
            // buttonCheckOrder
            // 
            this.buttonCheckOrder.Location = new System.Drawing.Point(8, 6);
            this.buttonCheckOrder.Name = "buttonCheckOrder";
            this.buttonCheckOrder.Size = new System.Drawing.Size(91, 23);
            this.buttonCheckOrder.TabIndex = 8;
            this.buttonCheckOrder.Text = "Check Order";
            this.buttonCheckOrder.UseVisualStyleBackColor = true;
            this.buttonCheckOrder.Click += new System.EventHandler(this.buttonCheckOrder_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(127, 11);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(0, 13);
            this.labelInfo.TabIndex = 2;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonClose.Location = new System.Drawing.Point(568, 6);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonMeasure
            // 
            this.buttonMeasure.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonMeasure.Location = new System.Drawing.Point(33, 231);
            this.buttonMeasure.Name = "buttonMeasure";
            this.buttonMeasure.Size = new System.Drawing.Size(75, 23);
            this.buttonMeasure.TabIndex = 0;
            this.buttonMeasure.Text = "Measure";
            this.buttonMeasure.UseVisualStyleBackColor = true;
            this.buttonMeasure.Click += new System.EventHandler(this.buttonMeasure_Click);
            // 
            // dataGridViewValues1
            // 
            this.dataGridViewValues1.AllowUserToAddRows = false;
            this.dataGridViewValues1.AllowUserToDeleteRows = false;
            this.dataGridViewValues1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewValues1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewValues1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewValues1.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewValues1.MultiSelect = false;
            this.dataGridViewValues1.Name = "dataGridViewValues1";
            this.dataGridViewValues1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewValues1.Size = new System.Drawing.Size(490, 204);
            this.dataGridViewValues1.TabIndex = 1;
            this.dataGridViewValues1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewValues1_CellEndEdit);
            // 
            // dataGridViewEnables
            // 
            this.dataGridViewEnables.AllowUserToAddRows = false;
            this.dataGridViewEnables.AllowUserToDeleteRows = false;
            this.dataGridViewEnables.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewEnables.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEnables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewEnables.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewEnables.Name = "dataGridViewEnables";
            this.dataGridViewEnables.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEnables.Size = new System.Drawing.Size(493, 95);
            this.dataGridViewEnables.TabIndex = 0;
            this.dataGridViewEnables.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEnables_CellEndEdit);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.groupBoxTop);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Padding = new System.Windows.Forms.Padding(5);
            this.panelTop.Size = new System.Drawing.Size(655, 130);
            this.panelTop.TabIndex = 3;
            // 
            // groupBoxTop
            // 
            this.groupBoxTop.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTop.Location = new System.Drawing.Point(5, 5);
            this.groupBoxTop.Name = "groupBoxTop";
            this.groupBoxTop.Size = new System.Drawing.Size(645, 120);
            this.groupBoxTop.TabIndex = 0;
            this.groupBoxTop.TabStop = false;
            this.groupBoxTop.Text = "Enables";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel2.Controls.Add(this.dataGridViewEnables, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panelEnables, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(639, 101);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // panelEnables
            // 
            this.panelEnables.Controls.Add(this.buttonEnable);
            this.panelEnables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEnables.Location = new System.Drawing.Point(502, 3);
            this.panelEnables.Name = "panelEnables";
            this.panelEnables.Size = new System.Drawing.Size(134, 95);
            this.panelEnables.TabIndex = 1;
            // 
            // buttonEnable
            // 
            this.buttonEnable.Location = new System.Drawing.Point(22, 30);
            this.buttonEnable.Name = "buttonEnable";
            this.buttonEnable.Size = new System.Drawing.Size(91, 23);
            this.buttonEnable.TabIndex = 7;
            this.buttonEnable.Text = "Enable";
            this.buttonEnable.UseVisualStyleBackColor = true;
            this.buttonEnable.Click += new System.EventHandler(this.buttonEnable_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(33, 82);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 6;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.groupBoxRight);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(504, 130);
            this.panelRight.Name = "panelRight";
            this.panelRight.Padding = new System.Windows.Forms.Padding(5);
            this.panelRight.Size = new System.Drawing.Size(151, 297);
            this.panelRight.TabIndex = 4;
            // 
            // groupBoxRight
            // 
            this.groupBoxRight.Controls.Add(this.checkBoxHopping);
            this.groupBoxRight.Controls.Add(this.checkBoxAll);
            this.groupBoxRight.Controls.Add(this.buttonSave);
            this.groupBoxRight.Controls.Add(this.buttonLoad);
            this.groupBoxRight.Controls.Add(this.buttonReset);
            this.groupBoxRight.Controls.Add(this.buttonMeasure);
            this.groupBoxRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxRight.Location = new System.Drawing.Point(5, 5);
            this.groupBoxRight.Name = "groupBoxRight";
            this.groupBoxRight.Padding = new System.Windows.Forms.Padding(5);
            this.groupBoxRight.Size = new System.Drawing.Size(141, 287);
            this.groupBoxRight.TabIndex = 0;
            this.groupBoxRight.TabStop = false;
            this.groupBoxRight.Text = "User Interaction";
            // 
            // checkBoxHopping
            // 
            this.checkBoxHopping.AutoSize = true;
            this.checkBoxHopping.Location = new System.Drawing.Point(35, 48);
            this.checkBoxHopping.Name = "checkBoxHopping";
            this.checkBoxHopping.Size = new System.Drawing.Size(66, 17);
            this.checkBoxHopping.TabIndex = 10;
            this.checkBoxHopping.Text = "Hopping";
            this.checkBoxHopping.UseVisualStyleBackColor = true;
            this.checkBoxHopping.CheckedChanged += new System.EventHandler(this.checkBoxHopping_CheckedChanged);
            // 
            // checkBoxAll
            // 
            this.checkBoxAll.AutoSize = true;
            this.checkBoxAll.Location = new System.Drawing.Point(35, 25);
            this.checkBoxAll.Name = "checkBoxAll";
            this.checkBoxAll.Size = new System.Drawing.Size(71, 17);
            this.checkBoxAll.TabIndex = 9;
            this.checkBoxAll.Text = "All angels";
            this.checkBoxAll.UseVisualStyleBackColor = true;
            this.checkBoxAll.CheckedChanged += new System.EventHandler(this.checkBoxAll_CheckedChanged);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(33, 159);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(33, 130);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(75, 23);
            this.buttonLoad.TabIndex = 7;
            this.buttonLoad.Text = "Load";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            this.tabControl.Controls.Add(this.tabPage3);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(504, 236);
            this.tabControl.TabIndex = 5;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridViewValues1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(496, 210);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Tag = "1";
            this.tabPage1.Text = "A1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridViewValues2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(496, 210);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Tag = "2";
            this.tabPage2.Text = "A2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataGridViewValues2
            // 
            this.dataGridViewValues2.AllowUserToAddRows = false;
            this.dataGridViewValues2.AllowUserToDeleteRows = false;
            this.dataGridViewValues2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewValues2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewValues2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewValues2.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewValues2.MultiSelect = false;
            this.dataGridViewValues2.Name = "dataGridViewValues2";
            this.dataGridViewValues2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewValues2.Size = new System.Drawing.Size(490, 204);
            this.dataGridViewValues2.TabIndex = 2;
            this.dataGridViewValues2.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewValues2_CellEndEdit);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dataGridViewValues3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(496, 210);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Tag = "4";
            this.tabPage3.Text = "A3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dataGridViewValues3
            // 
            this.dataGridViewValues3.AllowUserToAddRows = false;
            this.dataGridViewValues3.AllowUserToDeleteRows = false;
            this.dataGridViewValues3.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewValues3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewValues3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewValues3.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewValues3.MultiSelect = false;
            this.dataGridViewValues3.Name = "dataGridViewValues3";
            this.dataGridViewValues3.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewValues3.Size = new System.Drawing.Size(490, 204);
            this.dataGridViewValues3.TabIndex = 2;
            this.dataGridViewValues3.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewValues3_CellEndEdit);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 130);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(504, 297);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.labelLastInfo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 236);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(504, 61);
            this.panel2.TabIndex = 6;
            // 
            // labelLastInfo
            // 
            this.labelLastInfo.AutoSize = true;
            this.labelLastInfo.Location = new System.Drawing.Point(12, 23);
            this.labelLastInfo.Name = "labelLastInfo";
            this.labelLastInfo.Size = new System.Drawing.Size(0, 13);
            this.labelLastInfo.TabIndex = 0;
            // 
            // lorsaTecLineFit2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 461);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelButton);
            this.Name = "lorsaTecLineFit2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "lorsaTecLineFit";
            this.Load += new System.EventHandler(this.lorsaTecLineFit2_Load);
            this.panelButton.ResumeLayout(false);
            this.panelButton.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewValues1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEnables)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.groupBoxTop.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panelEnables.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.groupBoxRight.ResumeLayout(false);
            this.groupBoxRight.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewValues2)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewValues3)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Button buttonMeasure;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.GroupBox groupBoxTop;
        private System.Windows.Forms.GroupBox groupBoxRight;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.DataGridView dataGridViewEnables;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.DataGridView dataGridViewValues1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.CheckBox checkBoxHopping;
        private System.Windows.Forms.CheckBox checkBoxAll;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView dataGridViewValues2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.DataGridView dataGridViewValues3;
        private System.Windows.Forms.Panel panelEnables;
        private System.Windows.Forms.Button buttonEnable;
        private System.Windows.Forms.Button buttonCheckOrder;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelLastInfo;
    }
}

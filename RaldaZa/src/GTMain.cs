/*
 * Lays out part of the main form: a reference picker, three angle displays sharing one pair of
 * event handlers, a grid with a context menu, and four toolbars.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinDock;
using DallaLio;
using Infragistics.Win;
using Microsoft.VisualBasic;
using System.IO;

namespace RaldaZa
{
        public partial class GTMain : System.Windows.Forms.Form
        {
            /// <summary>
            /// Toolbars and tools are locals that reach the form only through the final AddRange on
            /// ultraToolbarsManager1.
            /// </summary>
            private void InitializeComponentPart3()
			{
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTMain));
                Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
                Infragistics.Win.UltraWinToolbars.UltraToolbar Main_toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tlbMain");
                Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
                Infragistics.Win.UltraWinToolbars.ButtonTool BtnInfo = new Infragistics.Win.UltraWinToolbars.ButtonTool("Method");
                Infragistics.Win.UltraWinToolbars.ButtonTool BtnCalumns = new Infragistics.Win.UltraWinToolbars.ButtonTool("Columns");
                Infragistics.Win.UltraWinToolbars.UltraToolbar Main_menu = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main menu");
                Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
                Infragistics.Win.UltraWinToolbars.PopupMenuTool file = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool title_edit = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool title_viev = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool title_data = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Data");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool title_action = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Action");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool title_tools = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool Administration = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Administration");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool Help = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
                Infragistics.Win.UltraWinToolbars.UltraToolbar ContextMenu = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ContextMenu");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenuTool1");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool ContextA1Chart = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextA1Chart");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool ContextA2Chart = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextA2Chart");
                Infragistics.Win.UltraWinToolbars.PopupMenuTool ContextA3Chart = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextA3Chart");
                Infragistics.Win.UltraWinToolbars.UltraToolbar MeasureToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MeasureToolbar");
                Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
                Infragistics.Win.UltraWinToolbars.ButtonTool Measurement = new Infragistics.Win.UltraWinToolbars.ButtonTool("Measurement");
                Infragistics.Win.UltraWinToolbars.ButtonTool Calibrate = new Infragistics.Win.UltraWinToolbars.ButtonTool("Calibrate");
                this.pnlReferenceSelect.Dock = System.Windows.Forms.DockStyle.Top;
                this.pnlReferenceSelect.Location = new System.Drawing.Point(0, 0);
                this.pnlReferenceSelect.Name = "pnlReferenceSelect";
                this.pnlReferenceSelect.Size = new System.Drawing.Size(184, 95);
                this.pnlReferenceSelect.TabIndex = 79;
                // 
                // btnReferenceManage
                // 
                this.btnReferenceManage.Location = new System.Drawing.Point(5, 75);
                this.btnReferenceManage.Name = "btnReferenceManage";
                this.btnReferenceManage.Size = new System.Drawing.Size(210, 15);
                this.btnReferenceManage.TabIndex = 331;
                this.btnReferenceManage.TabStop = true;
                this.btnReferenceManage.Text = "New";
                this.btnReferenceManage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReferenceManage_LinkClicked);
                // 
                // lblReferenceSelect
                // 
                this.lblReferenceSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lblReferenceSelect.Location = new System.Drawing.Point(5, 10);
                this.lblReferenceSelect.Name = "lblReferenceSelect";
                this.lblReferenceSelect.Size = new System.Drawing.Size(173, 40);
                this.lblReferenceSelect.TabIndex = 1;
                this.lblReferenceSelect.Text = "label1";
                // 
                // cmbReferenceSelect
                // 
                this.cmbReferenceSelect.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
                this.cmbReferenceSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.cmbReferenceSelect.AutoSize = true;
                this.cmbReferenceSelect.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
                this.cmbReferenceSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
                this.cmbReferenceSelect.Location = new System.Drawing.Point(5, 50);
                this.cmbReferenceSelect.MaxLength = 40;
                this.cmbReferenceSelect.Name = "cmbReferenceSelect";
                this.cmbReferenceSelect.Nullable = false;
                this.cmbReferenceSelect.Size = new System.Drawing.Size(173, 21);
                this.cmbReferenceSelect.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
                this.cmbReferenceSelect.SupportThemes = false;
                this.cmbReferenceSelect.TabIndex = 330;
                this.cmbReferenceSelect.Text = null;
                // 
                // ctlAngleDisp1
                // 
                this.ctlAngleDisp1.BackColor = System.Drawing.SystemColors.Window;
                this.ctlAngleDisp1.bVisState = ((byte)(2));
                this.ctlAngleDisp1.dLowerRange = 0D;
                this.ctlAngleDisp1.dMidRange = 0D;
                this.ctlAngleDisp1.Dock = System.Windows.Forms.DockStyle.Top;
                this.ctlAngleDisp1.dUpperRange = 500D;
                this.ctlAngleDisp1.iMiddleSize = 227;
                this.ctlAngleDisp1.Location = new System.Drawing.Point(0, 0);
                this.ctlAngleDisp1.Name = "ctlAngleDisp1";
                this.ctlAngleDisp1.Size = new System.Drawing.Size(796, 150);
                this.ctlAngleDisp1.stTitle = null;
                this.ctlAngleDisp1.TabIndex = 80;
                this.ctlAngleDisp1.ValueDispModeText = new string[] {
        null,
        null,
        null};
                this.ctlAngleDisp1.ValueDispModeTextSet = new string[] {
        null,
        null,
        null};
                this.ctlAngleDisp1.VisBtnClicked += new DallaLio.VisBtnEventHandler(this.OnDisplayVisBtnClicked);
                this.ctlAngleDisp1.MidSplitterSized += new DallaLio.ResizeEventHandler(this.OnDisplayMidSplitterSized);
                // 
                // ctlAngleDisp2
                // 
                this.ctlAngleDisp2.BackColor = System.Drawing.SystemColors.Window;
                this.ctlAngleDisp2.bVisState = ((byte)(2));
                this.ctlAngleDisp2.dLowerRange = 0D;
                this.ctlAngleDisp2.dMidRange = 0D;
                this.ctlAngleDisp2.Dock = System.Windows.Forms.DockStyle.Top;
                this.ctlAngleDisp2.dUpperRange = 500D;
                this.ctlAngleDisp2.iMiddleSize = 227;
                this.ctlAngleDisp2.Location = new System.Drawing.Point(0, 0);
                this.ctlAngleDisp2.Name = "ctlAngleDisp2";
                this.ctlAngleDisp2.Size = new System.Drawing.Size(796, 149);
                this.ctlAngleDisp2.stTitle = null;
                this.ctlAngleDisp2.TabIndex = 90;
                this.ctlAngleDisp2.ValueDispModeText = new string[] {
        null,
        null,
        null};
                this.ctlAngleDisp2.ValueDispModeTextSet = new string[] {
        null,
        null,
        null};
                this.ctlAngleDisp2.VisBtnClicked += new DallaLio.VisBtnEventHandler(this.OnDisplayVisBtnClicked);
                this.ctlAngleDisp2.MidSplitterSized += new DallaLio.ResizeEventHandler(this.OnDisplayMidSplitterSized);
                // 
                // ctlAngleDisp3
                // 
                this.ctlAngleDisp3.BackColor = System.Drawing.SystemColors.Window;
                this.ctlAngleDisp3.bVisState = ((byte)(2));
                this.ctlAngleDisp3.dLowerRange = 0D;
                this.ctlAngleDisp3.dMidRange = 0D;
                this.ctlAngleDisp3.Dock = System.Windows.Forms.DockStyle.Top;
                this.ctlAngleDisp3.dUpperRange = 500D;
                this.ctlAngleDisp3.iMiddleSize = 227;
                this.ctlAngleDisp3.Location = new System.Drawing.Point(0, 0);
                this.ctlAngleDisp3.Name = "ctlAngleDisp3";
                this.ctlAngleDisp3.Size = new System.Drawing.Size(796, 143);
                this.ctlAngleDisp3.stTitle = null;
                this.ctlAngleDisp3.TabIndex = 100;
                this.ctlAngleDisp3.ValueDispModeText = new string[] {
        null,
        null,
        null};
                this.ctlAngleDisp3.ValueDispModeTextSet = new string[] {
        null,
        null,
        null};
                this.ctlAngleDisp3.VisBtnClicked += new DallaLio.VisBtnEventHandler(this.OnDisplayVisBtnClicked);
                this.ctlAngleDisp3.MidSplitterSized += new DallaLio.ResizeEventHandler(this.OnDisplayMidSplitterSized);
                // 
                // ultraTabPageControl1
                // 
                this.ultraTabPageControl1.Controls.Add(this.ultraGrid1);
                this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 1);
                this.ultraTabPageControl1.Name = "ultraTabPageControl1";
                this.ultraTabPageControl1.Size = new System.Drawing.Size(794, 264);
                // 
                // ultraGrid1
                // 
                this.ultraToolbarsManager1.SetContextMenuUltra(this.ultraGrid1, "PopupMenuTool1");
                appearance1.BackColor = System.Drawing.Color.AliceBlue;
                this.ultraGrid1.DisplayLayout.Override.RowAlternateAppearance = appearance1;
                appearance2.BackColor = System.Drawing.Color.WhiteSmoke;
                this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance2;
                appearance3.BackColor = System.Drawing.Color.DarkSlateBlue;
                this.ultraGrid1.DisplayLayout.Override.SelectedRowAppearance = appearance3;
                this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.ultraGrid1.FlatMode = true;
                this.ultraGrid1.Location = new System.Drawing.Point(0, 0);
                this.ultraGrid1.Name = "ultraGrid1";
                this.ultraGrid1.Size = new System.Drawing.Size(794, 264);
                this.ultraGrid1.TabIndex = 111;
                this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
                this.ultraGrid1.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGrid1_AfterSelectChange);
                this.ultraGrid1.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.ultraGrid1_BeforeRowsDeleted);
                this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid1_InitializeRow);
                // 
                // ultraTabPageControl2
                // 
                this.ultraTabPageControl2.Enabled = false;
                this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
                this.ultraTabPageControl2.Name = "ultraTabPageControl2";
                this.ultraTabPageControl2.Size = new System.Drawing.Size(794, 264);
                // 
                // imlFlags
                // 
                this.imlFlags.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlFlags.ImageStream")));
                this.imlFlags.TransparentColor = System.Drawing.Color.Transparent;
                this.imlFlags.Images.SetKeyName(0, "");
                this.imlFlags.Images.SetKeyName(1, "");
                this.imlFlags.Images.SetKeyName(2, "");
                this.imlFlags.Images.SetKeyName(3, "");
                this.imlFlags.Images.SetKeyName(4, "");
                this.imlFlags.Images.SetKeyName(5, "");
                // 
                // ultraToolbarsManager1
                // 
                appearance4.BackColor = System.Drawing.SystemColors.Control;
                appearance4.BackColor2 = System.Drawing.SystemColors.ControlLight;
                appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
                this.ultraToolbarsManager1.Appearance = appearance4;
                this.ultraToolbarsManager1.DockWithinContainer = this;
                this.ultraToolbarsManager1.ImageListSmall = this.imlMain;
                this.ultraToolbarsManager1.MenuAnimationStyle = Infragistics.Win.UltraWinToolbars.MenuAnimationStyle.Slide;
                this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
                this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
                Main_toolbar.DockedColumn = 0;
                Main_toolbar.DockedRow = 1;
                Main_toolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
                Main_toolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
                Main_toolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
                appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
                appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
                appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                Main_toolbar.Settings.Appearance = appearance5;
                Main_toolbar.ShowInToolbarList = false;
                Main_toolbar.Text = "Main toolbar";
                Main_toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            BtnInfo,
            BtnCalumns});
                Main_toolbar.Visible = false;
                Main_menu.DockedColumn = 0;
                Main_menu.DockedRow = 0;
                Main_menu.IsMainMenuBar = true;
                Main_menu.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
                Main_menu.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
                Main_menu.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
                Main_menu.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
                Main_menu.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
                Main_menu.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
                appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
                appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
                appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                Main_menu.Settings.Appearance = appearance6;
                Main_menu.ShowInToolbarList = false;
                Main_menu.Text = "Main menu";
                Main_menu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            file,
            title_edit,
            title_viev,
            title_data,
            title_action,
            title_tools,
            Administration,
            Help});
                ContextMenu.DockedColumn = 0;
                ContextMenu.DockedRow = 2;
                ContextMenu.ShowInToolbarList = false;
                ContextMenu.Text = "ContextMenu";
                ContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PopupMenuTool1,
            ContextA1Chart,
            ContextA2Chart,
            ContextA3Chart});
                ContextMenu.Visible = false;
                MeasureToolbar.DockedColumn = 0;
                MeasureToolbar.DockedRow = 1;
                MeasureToolbar.FloatingSize = new System.Drawing.Size(80, 30);
                MeasureToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
                appearance7.BackColor = System.Drawing.Color.WhiteSmoke;
                appearance7.BackColor2 = System.Drawing.Color.Silver;
                appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                MeasureToolbar.Settings.Appearance = appearance7;
                MeasureToolbar.ShowInToolbarList = false;
                MeasureToolbar.Text = "MeasureToolbar";
                Measurement.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
                Measurement.InstanceProps.IsFirstInGroup = true;
                MeasureToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            Measurement,
            Calibrate});
                this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            Main_toolbar,
            Main_menu,
            ContextMenu,
            MeasureToolbar});
                this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;

				
			}
        }
}

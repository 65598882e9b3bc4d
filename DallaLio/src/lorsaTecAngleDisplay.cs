/*
 * Hosts a titled angle display that puts a graph control and a value control side by side in a
 * panel, with a draggable splitter between them and two toggle buttons that choose which of the
 * two is shown. Most property setters pass values straight to the graph or value child, and some
 * also keep a copy in a field. The splitter position is stored as a fraction of the client width
 * in m_dXPix, so UpdCtlsSize can restore the same proportion after a resize or when a hidden child
 * comes back. The button toggles and the splitter handler share the m_blBtnClicked flag. Handlers
 * that find they are on another thread re-post themselves to the UI thread with BeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Security.Permissions;

using System.Windows.Forms.VisualStyles;

namespace DallaLio
{
    public class lorsaTecAngleDisplay : UserControl
    {
        private const string ClassCode = "505";
//Events
        //Event raised to update the middle splitter in the application window
        public event ResizeEventHandler MidSplitterSized;
        //Event raised when the visible buttons are toggled.
        public event VisBtnEventHandler VisBtnClicked;

        private System.ComponentModel.Container components;

        //Variables
        public string m_stTitle;
        /// <summary>
        /// The range and value fields are handed to the graph only when their property setters run;
        /// the upper range starts at 500 here but reaches the graph only once dUpperRange is set.
        /// </summary>
        private double m_dLowerRange;
        private double m_dUpperRange = 500;
        private double m_dMidRange;
        private double m_dValue;
        private byte m_bVisState;                                       //Determines which control(s) is visible
        private int m_iMiddleSize;                                      //Middle handle position per the current form size
        public bool m_blBtnClicked;                                             //Visible button(s) clicked flag to not allow splitter move event
        private string m_stMaxPre;
        private string m_stAveragePre;
        private string m_stCountPre;
        private string m_stSigmaPre;
        /// <summary>
        /// Splitter position as a fraction of the client width, for example 185 / 350 ≈ 0.529; it
        /// stays 0 until the splitter moves or iMiddleSize is set while the width is non-zero.
        /// </summary>
        private double m_dXPix;
        private DataTable m_dtPoints = new DataTable();
        private Panel panel1;
        private lorsaTecGraph ctlGraph;
        private lorsaTecValue ctlValue;
        /// <summary>
        /// InitializeComponent gives the splitter MinSize 100 and MinExtra 200, which limit how far
        /// the split can be dragged.
        /// </summary>
        public System.Windows.Forms.Splitter ctlDispSplitter;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor btnValue;
        private System.Windows.Forms.Label ctlTitlex;
        private Infragistics.Win.Misc.UltraLabel ctlTitle;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor btnGraph;

        /// <summary>
        /// All child controls, event hookups and the default 350 by 320 layout come from
        /// InitializeComponent.
        /// </summary>
        public lorsaTecAngleDisplay()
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(lorsaTecAngleDisplay));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.ctlTitlex = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ctlValue = new DallaLio.lorsaTecValue();
            this.ctlDispSplitter = new System.Windows.Forms.Splitter();
            this.ctlGraph = new DallaLio.lorsaTecGraph();
            this.btnGraph = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnValue = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ctlTitle = new Infragistics.Win.Misc.UltraLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctlTitlex
            // 
            this.ctlTitlex.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlTitlex.BackColor = System.Drawing.SystemColors.GrayText;
            this.ctlTitlex.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctlTitlex.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctlTitlex.ForeColor = System.Drawing.Color.White;
            this.ctlTitlex.Location = new System.Drawing.Point(205, 0);
            this.ctlTitlex.Name = "ctlTitlex";
            this.ctlTitlex.Size = new System.Drawing.Size(145, 25);
            this.ctlTitlex.TabIndex = 0;
            this.ctlTitlex.Text = "Title";
            this.ctlTitlex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.ctlValue);
            this.panel1.Controls.Add(this.ctlDispSplitter);
            this.panel1.Controls.Add(this.ctlGraph);
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(350, 295);
            this.panel1.TabIndex = 3;
            // 
            // ctlValue
            // 
            this.ctlValue.BackColor = System.Drawing.SystemColors.Window;
            this.ctlValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlValue.Location = new System.Drawing.Point(189, 0);
            this.ctlValue.Name = "ctlValue";
            this.ctlValue.Size = new System.Drawing.Size(161, 295);
            this.ctlValue.TabIndex = 0;
            this.ctlValue.ValueDispModeText = new string[] {
        null,
        null,
        null};
            // 
            // ctlDispSplitter
            // 
            this.ctlDispSplitter.BackColor = System.Drawing.SystemColors.Control;
            this.ctlDispSplitter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctlDispSplitter.Location = new System.Drawing.Point(185, 0);
            this.ctlDispSplitter.MinExtra = 200;
            this.ctlDispSplitter.MinSize = 100;
            this.ctlDispSplitter.Name = "ctlDispSplitter";
            this.ctlDispSplitter.Size = new System.Drawing.Size(4, 295);
            this.ctlDispSplitter.TabIndex = 1;
            this.ctlDispSplitter.TabStop = false;
            this.ctlDispSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.ctlDispSplitter_SplitterMoved);
            // 
            // ctlGraph
            // 
            this.ctlGraph.BackColor = System.Drawing.SystemColors.Window;
            this.ctlGraph.Dock = System.Windows.Forms.DockStyle.Left;
            this.ctlGraph.Location = new System.Drawing.Point(0, 0);
            this.ctlGraph.Name = "ctlGraph";
            this.ctlGraph.ShowUpperAndLowerRange = false;
            this.ctlGraph.Size = new System.Drawing.Size(185, 295);
            this.ctlGraph.TabIndex = 0;
            // 
            // btnGraph
            // 
            appearance1.BackColor = System.Drawing.Color.Lavender;
            appearance1.BorderColor = System.Drawing.Color.Black;
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            appearance1.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance1.ImageBackground")));
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btnGraph.Appearance = appearance1;
            this.btnGraph.BackColor = System.Drawing.Color.Transparent;
            this.btnGraph.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this.btnGraph.Checked = true;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            this.btnGraph.CheckedAppearance = appearance2;
            this.btnGraph.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnGraph.Enabled = false;
            this.btnGraph.FlatMode = true;
            this.btnGraph.Location = new System.Drawing.Point(5, 5);
            this.btnGraph.Name = "btnGraph";
            this.btnGraph.Size = new System.Drawing.Size(45, 20);
            this.btnGraph.TabIndex = 4;
            this.btnGraph.CheckedChanged += new System.EventHandler(this.btnGraph_CheckedChanged);
            // 
            // btnValue
            // 
            appearance3.BackColor = System.Drawing.Color.Lavender;
            appearance3.BorderColor = System.Drawing.Color.Black;
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance3.ImageBackground")));
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btnValue.Appearance = appearance3;
            this.btnValue.BackColor = System.Drawing.Color.Transparent;
            this.btnValue.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this.btnValue.Checked = true;
            appearance4.BackColor = System.Drawing.Color.White;
            appearance4.BorderColor = System.Drawing.Color.Black;
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            this.btnValue.CheckedAppearance = appearance4;
            this.btnValue.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnValue.FlatMode = true;
            this.btnValue.Location = new System.Drawing.Point(55, 5);
            this.btnValue.Name = "btnValue";
            this.btnValue.Size = new System.Drawing.Size(45, 20);
            this.btnValue.TabIndex = 5;
            this.btnValue.CheckedChanged += new System.EventHandler(this.btnValue_CheckedChanged);
            // 
            // ctlTitle
            // 
            this.ctlTitle.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Optimized;
            appearance5.BackColor = System.Drawing.Color.AliceBlue;
            appearance5.BackColor2 = System.Drawing.Color.Lavender;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Rectangular;
            appearance5.BorderColor = System.Drawing.Color.DarkBlue;
            appearance5.TextHAlign = Infragistics.Win.HAlign.Center;
            appearance5.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlTitle.Appearance = appearance5;
            this.ctlTitle.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctlTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctlTitle.Location = new System.Drawing.Point(0, 0);
            this.ctlTitle.Name = "ctlTitle";
            this.ctlTitle.Size = new System.Drawing.Size(350, 25);
            this.ctlTitle.SupportThemes = false;
            this.ctlTitle.TabIndex = 6;
            this.ctlTitle.Text = "Title";
            // 
            // lorsaTecAngleDisplay
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.btnValue);
            this.Controls.Add(this.btnGraph);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ctlTitle);
            this.Controls.Add(this.ctlTitlex);
            this.Name = "lorsaTecAngleDisplay";
            this.Size = new System.Drawing.Size(350, 320);
            this.VisibleChanged += new System.EventHandler(this.lorsaTecAngleDisplay_VisibleChanged);
            this.Resize += new System.EventHandler(this.lorsaTecAngleDisplay_Resize);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Repaints both children after a size change; BeginInvoke queues the refresh on the UI
        /// thread when a child reports that marshalling is needed.
        /// </summary>
        private void lorsaTecAngleDisplay_Resize(object sender, EventArgs e)
        {
            //Redraw the gage display below title
            if (this.ctlGraph.InvokeRequired)
                this.BeginInvoke(new GeneralCallback(ctlGraph.Refresh));
            else this.ctlGraph.Refresh();

            if (this.ctlValue.InvokeRequired)
                this.BeginInvoke(new GeneralCallback(ctlValue.Refresh));
            else this.ctlValue.Refresh();
        }
        //Splitter moved for visible controls
        private void ctlDispSplitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Re-posts the handler with the same sender and arguments; BeginInvoke returns before
            // the queued work runs.
            if (this.InvokeRequired)
                this.BeginInvoke(new SplitterEventCallback(ctlDispSplitter_SplitterMoved_Method), new object[] { sender, e });
            else ctlDispSplitter_SplitterMoved_Method(sender, e);
        } // ctlDispSplitter_SplitterMoved

        //Splitter moved for visible controls
        private void ctlDispSplitter_SplitterMoved_Method(object sender, SplitterEventArgs e)
        {
            //Ignore splitter move if button is clicked for resize
            if (this.m_blBtnClicked == true)
            {
                // The flag is cleared so that only the one move following a button toggle is
                // skipped, and later drags are handled normally.
                this.m_blBtnClicked = false;
                return;
            }
            ///Get the client area size in pixels
            Rectangle rcSize = this.ClientRectangle;
            ///Avoid problems after program initiation
            if (rcSize.Width == 0) return;
            ///Calculate the move size to be used for all Controls
            ///depending on individual visibly state.
            m_dXPix = ((double)1) / Convert.ToDouble(rcSize.Width) * e.X;
            // e.X is the new split position in pixels, so a 350-wide client with e.X 185 gives
            // m_dXPix ≈ 0.529 and a middle size of 185 before listeners are notified.
            m_iMiddleSize = e.X;
            //Call to update form middle splitter
            if (MidSplitterSized != null) MidSplitterSized(this, e);
        } // ctlDispSplitter_SplitterMoved_Method

        //Visible buttons event handlers
        private void btnGraph_CheckedChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new GeneralEventCallback(btnGraph_CheckedChanged_Method), new object[] { sender, e });
            else btnGraph_CheckedChanged_Method(sender, e);
        }

        private void btnGraph_CheckedChanged_Method(object sender, EventArgs e)
        {
            // Set before the layout changes, so the next SplitterMoved, such as one caused by the
            // relayout below, is ignored and does not become a new stored ratio.
            m_blBtnClicked = true;
            //Manage the active/showing controls based on button clicked action
            this.ctlGraph.Visible = btnGraph.Checked;
            //Manage the clickable state of the buttons
            SetEnableVisBtns();
            //Update controls to the new size
            UpdCtlsSize();
            //Raise the event to notify
            if (VisBtnClicked != null) VisBtnClicked(this, e);
        } // btnGraph_CheckedChanged_Method

        //Visible buttons event handlers
        private void btnValue_CheckedChanged(object sender, EventArgs e)
        {
            if(this.InvokeRequired)
                this.BeginInvoke(new GeneralEventCallback(btnValue_CheckedChanged_Method), new object[]{sender,e});
            else btnValue_CheckedChanged_Method(sender, e);
        }

        private void btnValue_CheckedChanged_Method(object sender, EventArgs e)
        {
            // Same sequence as the graph toggle, applied to the value control.
            m_blBtnClicked = true;
            //Manage the active/showing controls based on button clicked action
            this.ctlValue.Visible = btnValue.Checked;
            //Manage the clickable state of the buttons
            SetEnableVisBtns();
            //Update controls to the new size
            UpdCtlsSize();
            //Raise the event to notify
            if (VisBtnClicked != null) VisBtnClicked(this, e);
        } // btnValue_CheckedChanged_Method

        /// <summary>
        ///Called when, during an update, the gage values have changed.
        /// </summary>
        public void UpdateDisplayValues()
        {
            // If either child needs marshalling, the whole update is queued on this control's
            // thread and the method returns at once; the queued call comes back here and passes
            // this check.
            if (this.ctlGraph.InvokeRequired || this.ctlValue.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => {
                    this.UpdateDisplayValues();
                }));

                return;
            } // IF
            // The wait cursor goes on the grandparent control, so Parent and its Parent must exist
            // here; the cursor returns to Default once both children have updated.
            this.Parent.Parent.Cursor = Cursors.WaitCursor;
            this.ctlGraph.UpdateGraphValues();
            this.ctlValue.UpdateValueValues();
            this.Parent.Parent.Cursor = Cursors.Default;
        } // UpdateDisplayValues

        /// <summary>
        ///Update the control sizes based on the current visibility state when updates occur
        ///Updates based on the current control size
        /// </summary>
        public void UpdCtlsSize()
        {
            ///Get the client area size in pixels
            Rectangle rcSize = this.ClientRectangle;
            ///Avoid problems after program initiation
            if (rcSize.Width == 0) return;

            //Manage the visible splitter control with the visible
            //graph or value controls
            if (this.ctlGraph.Visible == true && this.ctlValue.Visible == false)
            {
                //Save the old value if returning to two controls
                m_iMiddleSize = this.ctlDispSplitter.SplitPosition;
                // With only the graph visible, it fills the panel and the splitter is pushed past
                // the client width and hidden, after its last position was saved above.
                this.ctlGraph.Dock = DockStyle.Fill;
                this.ctlDispSplitter.SplitPosition = rcSize.Width + 15;
                this.ctlDispSplitter.Visible = false;
            } // IF
            else if (this.ctlGraph.Visible == true && this.ctlValue.Visible == true)
            {
                // Rebuilds the pixel position from the stored fraction so the split keeps its
                // proportion: with m_dXPix ≈ 0.529 and a width of 700, the split lands at 370;
                // only these two cases change layout, and the value-only case leaves docking and
                // the splitter as they are.
                m_iMiddleSize = Convert.ToInt32(Convert.ToDouble(rcSize.Width) * (this.m_dXPix));
                this.ctlGraph.Dock = DockStyle.Left;
                this.ctlDispSplitter.SplitPosition = this.m_iMiddleSize;
                this.ctlDispSplitter.Visible = true;
            } // ELSE IF
            // Invalidates this control and all its children so everything repaints at the new
            // sizes.
            Invalidate(true);
        } // UpdCtlsSize

        /// <summary>
        ///Update the visible button or buttons enable setting depending on the
        ///currently active(s).  This limits the same visible object
        /// </summary>
        public void SetEnableVisBtns()
        {
            //Checked == Unclickable Button
            if (this.btnGraph.Checked == false && this.btnValue.Checked == true)
            {
                // The one checked button is disabled so it can't be unchecked, which keeps at
                // least one child visible; with both checked, both stay clickable.
                this.btnGraph.Enabled = true;
                this.btnValue.Enabled = false;
            } // IF
            else if (this.btnGraph.Checked == true && this.btnValue.Checked == false)
            {
                this.btnGraph.Enabled = false;
                this.btnValue.Enabled = true;
            } // ELSE IF
            else if (this.btnGraph.Checked == true && this.btnValue.Checked == true)
            {
                // When neither button is checked, no branch matches and the Enabled states are
                // left unchanged.
                this.btnGraph.Enabled = true;
                this.btnValue.Enabled = true;
            } // ELSE IF
        } // SetEnableVisBtns

        //Sets the visible state of this control's children
        private void SetVisState(byte VisState)
        {
            // 0 means graph only, 1 value only and 2 both; any other value changes no check state,
            // and where Checked does change, the CheckedChanged handlers update visibility and
            // layout and raise VisBtnClicked.
            switch (VisState)
            {
                case 0: btnGraph.Checked = true; btnValue.Checked = false; break;
                case 1: btnGraph.Checked = false; btnValue.Checked = true; break;
                case 2: btnGraph.Checked = true; btnValue.Checked = true; break;
            } // switch
            // Called here as well because the handlers don't run when the check states already
            // match the request.
            SetEnableVisBtns();
        } // SetVisState

//Properties
        //Visibility State
        public byte bVisState
		{
			// Recomputes the state from the two buttons, so the result reflects the UI rather than
			// the last value set; if neither is checked, the stored value is returned unchanged.
			get
			{
                //Get the visible button(s) states and update accordingly
                if (this.btnGraph.Checked == true && this.btnValue.Checked == false) m_bVisState = 0;
                if (this.btnGraph.Checked == false && this.btnValue.Checked == true) m_bVisState = 1;
                if (this.btnGraph.Checked == true && this.btnValue.Checked == true) m_bVisState = 2;
				return m_bVisState;
			}
            set
            {
                // The value is stored first; off the UI thread SetVisState is only queued, so the
                // buttons change after the setter has returned.
                m_bVisState = value;
                if (this.InvokeRequired)
                    this.BeginInvoke(new VisButtonCallback(SetVisState), new object[] { this.m_bVisState });
                else SetVisState(this.m_bVisState);
            }
		} // m_bVisState
        //iMiddleSize
        public int iMiddleSize
        {
            get { return this.m_iMiddleSize; }
            set
            {
                // The pixel value is always stored, but the fraction is recomputed only for a
                // non-zero width; for example, 200 on a 400-wide client gives m_dXPix 0.5.
                this.m_iMiddleSize = value;
                ///Get the client area size in pixels
                Rectangle rcSize = this.ClientRectangle;
                ///Avoid problems after program initiation
                if (rcSize.Width == 0) return;
                ///Calculate the percentage this relates to
                m_dXPix = ((double)1) / Convert.ToDouble(rcSize.Width) * this.m_iMiddleSize;
            } // set 
        } // iMiddleSize
        //stTitle
        public string stTitle
        {
            get { return this.m_stTitle; }
            // The field and the displayed title label receive the same string in one chained
            // assignment.
            set { this.ctlTitle.Text = m_stTitle = value; }
        }
        //dLowerRange
        public double dLowerRange
        {
            get { return m_dLowerRange; }
            set
            {
                // Each range setter stores the value and hands it to the graph in one chained
                // assignment.
                this.ctlGraph.dLowerRange = m_dLowerRange = value;
            }
        }
        //dUpperRange
        public double dUpperRange
        {
            get { return m_dUpperRange; }
            set
            {
                this.ctlGraph.dUpperRange = m_dUpperRange = value;
            }
        }
        //dMidRange
        public double dMidRange
        {
            get { return this.m_dMidRange; }
            set
            {
                this.ctlGraph.dMidRange = m_dMidRange = value;
            }
        }
        //dValue
        public double dValue
        {
            // Write-only: the graph receives the value and m_dValue keeps a copy.
            set
            {
                this.ctlGraph.dValue = m_dValue = value;
            }
        }
        //ShowFavorite
        public bool ShowFavorite
        {
            set
            {
                this.ctlValue.ShowFavorite = value;
            }
        }
        //MinPre
        public string stMinPre
        {
            // Unlike the other prefix setters, this one passes the value on without keeping a copy
            // in a field here.
            set
            {
                this.ctlValue.MinPre = value;
            }
        } // stMinPre
        //MaxPre
        public string stMaxPre
        {
            set
            {
                this.ctlValue.MaxPre = m_stMaxPre = value;
            }
        } // stMaxPre
        //AveragePre
        public string stAveragePre
        {
            set
            {
                this.ctlValue.AveragePre = m_stAveragePre = value;
            }
        } // stAveragePre
        //CountPre
        public string stCountPre
        {
            set
            {
                this.ctlValue.CountPre = m_stCountPre = value;
            }
        } // stCountPre
        //SigmaPre
        public string stSigmaPre
        {
            set
            {
                this.ctlValue.SigmaPre = m_stSigmaPre = value;
            }
        } // stSigmaPre
        //Single Value Text
        public string SingleValueText
        {
            set
            { 
                this.ctlValue.SingleValueText = value;
            }
        }
        //Population Value Display Mode Text (For HelpControl Tooltip When Hovering)
        public string[] ValueDispModeText
        {
            // Reads and writes go directly to the value control's array, and nothing is stored in
            // this class.
            get
            {
                return this.ctlValue.ValueDispModeText;
            } // get
            set
            {
                this.ctlValue.ValueDispModeText = value;
            } // set
        } // ValueDispModeText
        //Set the Value Display Mode Text
        public string[] ValueDispModeTextSet
        {
            get
            {
                return this.ctlValue.ValueDispModeText;
            } // get
            // The getter matches ValueDispModeText, but the setter passes the array to
            // SetValueDispModeText instead of assigning the property.
            set
            {
                this.ctlValue.SetValueDispModeText(value);
            } // set
        }
        //Reference Difference
        public string ReferenceDifferenceText
        {
            set
            {
                this.ctlValue.ReferenceDifferenceText = value;
            }
        }
        //Angle Designator
        public string AngleDesignator
        {
            set
            {
                // The designator goes to both children so the graph and the value show the same
                // one.
                this.ctlValue.AngleDesignator = value;
                this.ctlGraph.AngleDesignator = value;
            } // set
        } // AngleDesignator
        //DisplayGraph
        public lorsaTecGraph DisplayGraph
        {
            get { return this.ctlGraph; }
            // Only replaces the reference held in this field; the child that InitializeComponent
            // added to panel1 stays in the panel.
            set { this.ctlGraph = value; }
        } // DisplayGraph
        //DisplayValue
        public lorsaTecValue DisplayValue
        {
            get { return this.ctlValue; }
            set { this.ctlValue = value; }
        } // DisplayValue
        /// <summary>
        /// Docking pane that holds this display; callers set it, and only the VisibleChanged
        /// handler reads it.
        /// </summary>
        public Infragistics.Win.UltraWinDock.DockableControlPane Pane { private get; set; }
        private void lorsaTecAngleDisplay_VisibleChanged(object sender, EventArgs e)
        {
            // Whenever the control becomes visible and a pane has been set, that pane is
            // activated; hiding the control does nothing.
            if (this.Visible && this.Pane != null)
            {
                this.Pane.Activate();
            }
        }
    }
}

/*
 * Lays out a start page with two fixed buttons, a scrolling panel of recent-project links and a
 * hidden red hint label. FillMRUList rebuilds the links from a toolbar list tool. Clicking a link
 * raises StartPageMRUListClicked with that link's text. SetLanguage replaces the captions with
 * texts from the shared culture, and ShowHeadRefreshHelp toggles the hint.
 */
using System.Drawing;
using System.Windows.Forms;
using DordaVik;
using Infragistics.Win.UltraWinToolbars;

namespace DallaLio
{
    /// <summary>
    /// Page shown while no project is open: buttons for a new or an existing project, the list of
    /// recent projects and, while no glossmeter is known, a hint to refresh the glossmeter list.
    /// The host wires the two buttons itself. The controls stay in the middle of the page however
    /// large the host makes it.
    /// </summary>
    public class lorsaTecStartPage : UserControl
    {
        private const string ClassCode = "510";

        /// <summary>
        /// Raised with the path of the recent project that was clicked.
        /// </summary>
        public delegate void StartPageMRUListClickedHandler(string Path);
        /// <summary>
        /// Raised only by links built in FillMRUList, not by the two buttons.
        /// </summary>
        public event StartPageMRUListClickedHandler StartPageMRUListClicked;

        private System.ComponentModel.Container components;
        /// <summary>
        /// Assigned only in SetLanguage.
        /// </summary>
        private DordaVik.lorsaTecCulture mobjCulture;

        private System.Windows.Forms.Label lblTitle;
        public System.Windows.Forms.Button btnNewProject;
        public System.Windows.Forms.Button btnOpenProject;
        private System.Windows.Forms.GroupBox grpMRUList;
        private System.Windows.Forms.Panel pnlMRUList;
        private System.Windows.Forms.Label lblHeadRefreshHelp;

        public lorsaTecStartPage()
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
        /// Every child except the inner panel is anchored to no side, so each keeps its offset from
        /// the page centre as the page resizes. The panel is anchored on all four sides of its
        /// group box and scrolls once links pass its 105-pixel height. Five links fit, since link 4
        /// ends at y=103 and link 5 at y=123.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnNewProject = new System.Windows.Forms.Button();
            this.btnOpenProject = new System.Windows.Forms.Button();
            this.grpMRUList = new System.Windows.Forms.GroupBox();
            this.pnlMRUList = new System.Windows.Forms.Panel();
            this.lblHeadRefreshHelp = new System.Windows.Forms.Label();
            this.grpMRUList.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblTitle.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTitle.Location = new System.Drawing.Point(20, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(390, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "GlossTools";
            // 
            // btnNewProject
            // 
            this.btnNewProject.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnNewProject.Location = new System.Drawing.Point(20, 65);
            this.btnNewProject.Name = "btnNewProject";
            this.btnNewProject.Size = new System.Drawing.Size(150, 25);
            this.btnNewProject.TabIndex = 1;
            this.btnNewProject.Text = "New project";
            // 
            // btnOpenProject
            // 
            this.btnOpenProject.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOpenProject.Location = new System.Drawing.Point(20, 95);
            this.btnOpenProject.Name = "btnOpenProject";
            this.btnOpenProject.Size = new System.Drawing.Size(150, 25);
            this.btnOpenProject.TabIndex = 2;
            this.btnOpenProject.Text = "Open project";
            // 
            // grpMRUList
            // 
            this.grpMRUList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.grpMRUList.Controls.Add(this.pnlMRUList);
            this.grpMRUList.Location = new System.Drawing.Point(20, 135);
            this.grpMRUList.Name = "grpMRUList";
            this.grpMRUList.Size = new System.Drawing.Size(390, 130);
            this.grpMRUList.TabIndex = 3;
            this.grpMRUList.TabStop = false;
            this.grpMRUList.Text = "Recent projects";
            // 
            // pnlMRUList
            // 
            this.pnlMRUList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMRUList.AutoScroll = true;
            this.pnlMRUList.Location = new System.Drawing.Point(6, 19);
            this.pnlMRUList.Size = new System.Drawing.Size(378, 105);
            this.pnlMRUList.Name = "pnlMRUList";
            this.pnlMRUList.TabIndex = 0;
            // 
            // lblHeadRefreshHelp
            // 
            this.lblHeadRefreshHelp.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblHeadRefreshHelp.ForeColor = System.Drawing.Color.Red;
            this.lblHeadRefreshHelp.Location = new System.Drawing.Point(20, 275);
            this.lblHeadRefreshHelp.Name = "lblHeadRefreshHelp";
            this.lblHeadRefreshHelp.Size = new System.Drawing.Size(390, 45);
            this.lblHeadRefreshHelp.TabIndex = 4;
            this.lblHeadRefreshHelp.Text = "No glossmeter found. Connect a glossmeter and click Refresh above the list of glossmeters.";
            this.lblHeadRefreshHelp.Visible = false;
            // 
            // lorsaTecStartPage
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblHeadRefreshHelp);
            this.Controls.Add(this.grpMRUList);
            this.Controls.Add(this.btnOpenProject);
            this.Controls.Add(this.btnNewProject);
            this.Controls.Add(this.lblTitle);
            this.Name = "lorsaTecStartPage";
            this.Size = new System.Drawing.Size(432, 343);
            this.grpMRUList.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// One link per entry of the list, in its order; the list's earlier links are removed first.
        /// </summary>
        public void FillMRUList(ListTool MRUList)
        {
            // Cleared first, so a refill replaces the links instead of appending; an empty list
            // leaves the panel blank.
            this.pnlMRUList.Controls.Clear();

            for (int i = 0; i < MRUList.ListToolItems.Count; i++)
            {
                LinkLabel lnkItem = new LinkLabel();
                lnkItem.AutoEllipsis = true;
                // Links are 18 pixels tall and spaced 20 pixels apart: item 0 at y=5, item 2 at
                // y=45.
                lnkItem.Location = new Point(5, 5 + 20 * i);
                // Width comes from the panel at fill time, less 5 pixels on each side. The right
                // anchor then keeps the link stretched as the panel resizes.
                lnkItem.Size = new Size(this.pnlMRUList.Width - 10, 18);
                lnkItem.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                lnkItem.Name = "lnkMRU" + i.ToString();
                // This text is what the click handler sends as the path, so each item's Text must
                // hold the full path. AutoEllipsis shortens only what is drawn.
                lnkItem.Text = MRUList.ListToolItems[i].Text;
                lnkItem.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkItem_LinkClicked);
                this.pnlMRUList.Controls.Add(lnkItem);
            }
        }

        private void lnkItem_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The path is read from the clicked link itself, so one handler serves every link.
            if (StartPageMRUListClicked != null)
                StartPageMRUListClicked(((LinkLabel)sender).Text);
        }

        /// <summary>
        /// Takes the texts of the current culture; call once the culture is loaded.
        /// </summary>
        public void SetLanguage()
        {
            // Reads the shared culture on every call, so calling again after a culture change
            // reloads all four texts. Each GetText call passes the English text used in the
            // designer as its fallback.
            mobjCulture = ZEUtility.GlobalCulture;

            btnNewProject.Text = mobjCulture.GetText("lbl_510001", "New project");
            btnOpenProject.Text = mobjCulture.GetText("lbl_510002", "Open project");
            grpMRUList.Text = mobjCulture.GetText("lbl_510003", "Recent projects");
            lblHeadRefreshHelp.Text = mobjCulture.GetText("lbl_510004", "No glossmeter found. Connect a glossmeter and click Refresh above the list of glossmeters.");
        }

        /// <summary>
        /// Shows the hint to connect a glossmeter and refresh the list.
        /// </summary>
        public bool ShowHeadRefreshHelp
        {
            set { this.lblHeadRefreshHelp.Visible = value; }
        }
    }
}

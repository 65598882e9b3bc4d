// Stands in for the Infragistics dock manager, tab control and tree (Infragistics.Win.UltraWinDock,
// .UltraWinTabControl, .UltraWinTabs, .UltraWinTree) on plain Windows Forms. The dock manager keeps
// its panes in the docking areas the designer code builds: panes of a tab group show one at a
// time with a tab strip below, other areas stack their panes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public enum AnimationSpeed { StandardSpeed, StandardSpeedPlus1, StandardSpeedPlus2, StandardSpeedMinus1, StandardSpeedMinus2 }
	public enum ChildPaneStyle { Default, HorizontalSplit, VerticalSplit, TabGroup, SlidingGroup }
	public enum DockedLocation { Floating, DockedLeft, DockedRight, DockedTop, DockedBottom }
	public enum PaneDoubleClickAction { Default, None, ToggleDockedState, Maximize }

	/// <summary>
	/// None of these settings is read anywhere in this stub, so close, dock, float, resize and
	/// caption options have no effect; in Infragistics they decide what the user may do with each
	/// pane.
	/// </summary>
	public class PaneSettings
	{
		public DefaultableBoolean AllowClose { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowDragging { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowMaximize { get; set; }
		public DefaultableBoolean AllowMinimize { get; set; }
		public DefaultableBoolean AllowResize { get; set; }
		public DefaultableBoolean CanDisplayAsMdiChild { get; set; }
		public DefaultableBoolean ShowCaption { get; set; }
		public PaneDoubleClickAction DoubleClickAction { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public Appearance PaneAppearance { get; set; } = new Appearance();
	}

	public abstract class DockablePaneBase
	{
		protected Size size;
		protected bool closed;
		internal DockableGroupPane Parent;
		public string Key { get; set; }
		public PaneSettings Settings { get; } = new PaneSettings();
		/// <summary>The window that shows this pane (set once the designer code placed it).</summary>
		internal abstract Control Window { get; }
		public virtual Size Size
		{
			get { return Window != null ? Window.Size : size; }
			set { size = value; if (Window != null && Window.Dock == DockStyle.Top) Window.Height = value.Height; }
		}
		public virtual bool Closed
		{
			get { return closed; }
			set { closed = value; if (Window != null) Window.Visible = !value; }
		}
		internal Size StoredSize { get { return size; } }
		public bool IsSelectedTab { get { return Parent != null && Parent.ChildPaneStyle == ChildPaneStyle.TabGroup && Parent.Panes.IndexOf(this) == Parent.SelectedTabIndex; } }
	}

	public class DockableControlPane : DockablePaneBase
	{
		public DockableControlPane() { }
		/// <summary>
		/// Every argument is ignored in this stub; in Infragistics these ids and indexes tie the
		/// pane to its docked and floating parent groups.
		/// </summary>
		public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex) { }
		public Control Control { get; set; }
		public Size MaximumSize { get; set; }
		public Size MinimumSize { get; set; }
		public Rectangle OriginalControlBounds { get; set; }
		public string Text { get; set; }
		internal override Control Window { get { return Control == null ? null : Control.Parent is DockableWindow ? Control.Parent : null; } }

		/// <summary>Shows the pane: opens it and selects its tab.</summary>
		public void Activate()
		{
			Closed = false;
			if (Parent != null && Parent.ChildPaneStyle == ChildPaneStyle.TabGroup) Parent.Select(Parent.Panes.IndexOf(this));
			if (Control != null) Control.Focus();
		}
	}

	public class DockableGroupPane : DockablePaneBase
	{
		int selected = -1;
		internal ToolStrip Tabs;
		public DockableGroupPane() { Panes = new DockablePanesCollection(this); }
		public DockablePanesCollection Panes { get; }
		public ChildPaneStyle ChildPaneStyle { get; set; }
		public int SelectedTabIndex { get { return selected; } set { selected = value; } }
		internal override Control Window { get { return Panes.Select(p => p.Window).FirstOrDefault(w => w != null)?.Parent as WindowDockingArea; } }

		internal void Select(int index)
		{
			selected = index;
			for (int i = 0; i < Panes.Count; i++)
			{
				var w = Panes[i].Window;
				if (w != null) w.Visible = i == index && !Panes[i].Closed;
				if (Tabs != null) ((ToolStripButton)Tabs.Items[i]).Checked = i == index;
			}
		}

		/// <summary>Puts the pane windows into the area: a tab group fills it one at a time with a
		/// tab strip below, other groups stack their panes from the top, the last one filling.</summary>
		internal void Arrange()
		{
			var area = Window;
			if (area == null) return;
			if (!size.IsEmpty && (area.Dock == DockStyle.Top || area.Dock == DockStyle.Bottom)) area.Height = size.Height;
			else if (!size.IsEmpty) area.Width = size.Width;
			var windows = Panes.Select(p => p.Window).ToList();
			if (ChildPaneStyle == ChildPaneStyle.TabGroup)
			{
				Tabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
				for (int i = 0; i < Panes.Count; i++)
				{
					int index = i;
					var pane = Panes[i] as DockableControlPane;
					Tabs.Items.Add(new ToolStripButton(pane != null ? pane.Text : Panes[i].Key, null, (s, e) => Select(index)));
					if (windows[i] != null) windows[i].Dock = DockStyle.Fill;
				}
				area.Controls.Add(Tabs);
				Select(selected >= 0 && selected < Panes.Count ? selected : 0);
				return;
			}
			for (int i = windows.Count - 1; i >= 0; i--)
			{
				if (windows[i] == null) continue;
				windows[i].Dock = windows.Count == 1 ? DockStyle.Fill : DockStyle.Top;
				windows[i].Location = Point.Empty;
				windows[i].SendToBack();
				if (windows.Count > 1 && !Panes[i].StoredSize.IsEmpty) windows[i].Height = Panes[i].StoredSize.Height;
				windows[i].Visible = !Panes[i].Closed;
			}
		}
	}

	public class DockAreaPane : DockableGroupPane
	{
		/// <summary>
		/// The id is ignored in this stub; in Infragistics it identifies the area pane.
		/// </summary>
		public DockAreaPane(DockedLocation location, Guid id) { DockedLocation = location; }
		public DockedLocation DockedLocation { get; }
		public Guid DockedBefore { get; set; }
		public Point FloatingLocation { get; set; }
		internal bool Unpinned;
		public override Size Size
		{
			get { return Window != null ? Window.Size : size; }
			set { size = value; if (Window != null) Window.Size = value; }
		}
		public override bool Closed
		{
			get { return closed; }
			set { closed = value; Show(); }
		}
		/// <summary>Folds the area away until the panes are pinned again.</summary>
		public void Unpin() { Unpinned = true; Show(); }
		internal void Show() { if (Window != null) Window.Visible = !closed && !Unpinned; }
	}

	public class DockablePanesCollection : IEnumerable<DockablePaneBase>
	{
		readonly DockableGroupPane owner;
		readonly List<DockablePaneBase> items = new List<DockablePaneBase>();
		internal DockablePanesCollection(DockableGroupPane owner) { this.owner = owner; }
		public int Count { get { return items.Count; } }
		public DockablePaneBase this[int index] { get { return items[index]; } }
		public DockablePaneBase this[string key] { get { return items.First(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)); } }
		public int IndexOf(DockablePaneBase pane) { return items.IndexOf(pane); }
		public void AddRange(DockablePaneBase[] panes) { foreach (var p in panes) { p.Parent = owner; items.Add(p); } }
		public IEnumerator<DockablePaneBase> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}

	public class DockAreasCollection : IEnumerable<DockAreaPane>
	{
		internal readonly List<DockAreaPane> Items = new List<DockAreaPane>();
		public int Count { get { return Items.Count; } }
		public DockAreaPane this[int index] { get { return Items[index]; } }
		public DockAreaPane this[string key] { get { return Items.First(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)); } }
		public void AddRange(DockAreaPane[] areas) { Items.AddRange(areas); }
		public IEnumerator<DockAreaPane> GetEnumerator() { return Items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
	}

	/// <summary>Every control pane of every area, in the order the areas list them.</summary>
	public class ControlPanesCollection : IEnumerable<DockableControlPane>
	{
		readonly UltraDockManager owner;
		internal ControlPanesCollection(UltraDockManager owner) { this.owner = owner; }
		List<DockableControlPane> All() { return owner.DockAreas.SelectMany(a => a.Panes.OfType<DockableControlPane>()).ToList(); }
		public int Count { get { return All().Count; } }
		public DockableControlPane this[int index] { get { return All()[index]; } }
		public DockableControlPane this[string key] { get { return All().First(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)); } }
		public IEnumerator<DockableControlPane> GetEnumerator() { return All().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class DockableWindow : Panel { public UltraDockManager Owner { get; set; } }
	public class WindowDockingArea : Panel { public UltraDockManager Owner { get; set; } }
	public class UnpinnedTabArea : Control { public UltraDockManager Owner { get; set; } }
	public class AutoHideControl : Control { public UltraDockManager Owner { get; set; } }

	public class UltraDockManager : Component, ISupportInitialize
	{
		public UltraDockManager() { ControlPanes = new ControlPanesCollection(this); }
		public UltraDockManager(IContainer container) : this() { container.Add(this); }
		public DockAreasCollection DockAreas { get; } = new DockAreasCollection();
		public ControlPanesCollection ControlPanes { get; }
		public PaneSettings DefaultPaneSettings { get; } = new PaneSettings();
		/// <summary>
		/// Never read by this stub; in Infragistics the manager adds its docking areas to this
		/// control.
		/// </summary>
		public Control HostControl { get; set; }
		public AlphaBlendMode AlphaBlendMode { get; set; }
		public AnimationSpeed AnimationSpeed { get; set; }
		public UIElementBorderStyle BorderStyleSplitterBars { get; set; }
		public UIElementButtonStyle CaptionButtonStyle { get; set; }
		public bool HotTracking { get; set; }
		public bool ShowDisabledButtons { get; set; }
		public Appearance SplitterBarAppearance { get; set; } = new Appearance();
		public int SplitterBarWidth { get; set; }

		/// <summary>Brings back every area folded away by Unpin.</summary>
		public void PinAll() { foreach (var a in DockAreas) { a.Unpinned = false; a.Show(); } }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { foreach (var a in DockAreas) { a.Arrange(); a.Show(); } }
	}
}

namespace Infragistics.Win.UltraWinTabs
{
	public enum TabOrientation { Default, TopLeft, TopRight, BottomLeft, BottomRight, LeftTop, LeftBottom, RightTop, RightBottom }
}

namespace Infragistics.Win.UltraWinTabControl
{
	using Infragistics.Win.UltraWinTabs;

	public enum UltraTabControlStyle { Default, Flat, Office2003, VisualStudio2005, Wizard, Excel, PropertyPage }

	public class UltraTabPageControl : Panel
	{
		public UltraTab Tab { get; internal set; }
	}

	public class UltraTabSharedControlsPage : Panel { }

	public class UltraTab
	{
		internal UltraTabControl Owner;
		internal ToolStripButton Button;
		UltraTabPageControl page;
		string text;
		bool visible = true, enabled = true;
		public UltraTabPageControl TabPage { get { return page; } set { page = value; if (value != null) value.Tab = this; } }
		public string Text { get { return text; } set { text = value; if (Button != null) Button.Text = value; } }
		public bool Visible { get { return visible; } set { visible = value; if (Button != null) Button.Available = value; } }
		public bool Enabled { get { return enabled; } set { enabled = value; if (Button != null) Button.Enabled = value; } }
		public bool Selected { get { return Owner != null && Owner.SelectedTab == this; } set { if (value && Owner != null) Owner.SelectedTab = this; } }
		public int Index { get { return Owner == null ? -1 : Owner.Tabs.IndexOf(this); } }
	}

	public class UltraTabsCollection : IEnumerable<UltraTab>
	{
		readonly UltraTabControl owner;
		readonly List<UltraTab> items = new List<UltraTab>();
		internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }
		public int Count { get { return items.Count; } }
		public UltraTab this[int index] { get { return items[index]; } }
		public int IndexOf(UltraTab tab) { return items.IndexOf(tab); }
		public void AddRange(UltraTab[] tabs) { foreach (var t in tabs) { items.Add(t); owner.Added(t); } }
		public IEnumerator<UltraTab> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>Pages shown one at a time under a strip of tab buttons (no strip in Wizard style);
	/// the shared controls move onto the page shown.</summary>
	public class UltraTabControl : Control, ISupportInitialize
	{
		readonly ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
		UltraTab selected;
		UltraTabControlStyle style;

		public UltraTabControl() { Tabs = new UltraTabsCollection(this); Controls.Add(strip); }
		public UltraTabsCollection Tabs { get; }
		public UltraTabSharedControlsPage SharedControlsPage { get; set; }
		public List<Control> SharedControls { get; } = new List<Control>();
		public UltraTabControlStyle Style { get { return style; } set { style = value; strip.Visible = value != UltraTabControlStyle.Wizard; } }
		/// <summary>
		/// Ignored in this stub: the tab strip always sits along the top, where Infragistics places
		/// the tabs by this value.
		/// </summary>
		public TabOrientation TabOrientation { get; set; }
		public UIElementButtonStyle TabButtonStyle { get; set; }
		public bool FlatMode { get; set; }
		public event EventHandler SelectedTabChanged;

		internal void Added(UltraTab tab)
		{
			tab.Owner = this;
			tab.Button = new ToolStripButton(tab.Text, null, (s, e) => SelectedTab = tab) { Enabled = tab.Enabled, Available = tab.Visible };
			strip.Items.Add(tab.Button);
			strip.SendToBack();
			if (tab.TabPage != null) { tab.TabPage.Dock = DockStyle.Fill; tab.TabPage.Visible = false; }
			if (selected == null) SelectedTab = tab;
		}

		public UltraTab SelectedTab
		{
			get { return selected; }
			set
			{
				if (value == null) return;
				selected = value;
				foreach (var t in Tabs)
				{
					if (t.TabPage != null) t.TabPage.Visible = t == value;
					t.Button.Checked = t == value;
				}
				if (value.TabPage != null)
				{
					value.TabPage.BringToFront();
					var shared = SharedControlsPage == null ? SharedControls : SharedControlsPage.Controls.Cast<Control>().Union(SharedControls).ToList();
					foreach (var c in shared.ToList()) { if (!SharedControls.Contains(c)) SharedControls.Add(c); value.TabPage.Controls.Add(c); c.BringToFront(); }
				}
				if (SharedControlsPage != null) SharedControlsPage.Visible = false;
				SelectedTabChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { if (selected != null) SelectedTab = selected; }
	}
}

namespace Infragistics.Win.UltraWinTree
{
	public enum NodeStyle { Default, Standard, CheckBox, CheckBoxTriState, OptionButton, Synchronized }
	public enum SelectType { Default, None, Single, Extended, ExtendedAutoDrag, SingleAutoDrag }

	public class Override
	{
		internal Action Changed;
		NodeStyle style;
		/// <summary>
		/// Stored only; the underlying TreeView selects one node at a time whatever this says,
		/// unlike Infragistics, which allows extended selection.
		/// </summary>
		public SelectType SelectionType { get; set; }
		public int NodeSpacingBefore { get; set; }
		public int NodeSpacingAfter { get; set; }
		public Appearance NodeAppearance { get; set; } = new Appearance();
		public Appearance SelectedNodeAppearance { get; set; } = new Appearance();
		/// <summary>
		/// Only CheckBox has an effect in this stub, and it switches check boxes on for the whole
		/// TreeView, never off again; Infragistics gives each node its own style, with tri-state
		/// boxes and option buttons as well.
		/// </summary>
		public NodeStyle NodeStyle { get { return style; } set { style = value; Changed?.Invoke(); } }
	}

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
		public UltraTreeNode TreeNode { get; }
	}
	public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

	/// <summary>Keyed nodes over WinForms tree nodes; hidden nodes are taken out of the shown tree.</summary>
	public class TreeNodesCollection : IEnumerable<UltraTreeNode>
	{
		readonly List<UltraTreeNode> items = new List<UltraTreeNode>();
		readonly Func<TreeNodeCollection> shown;
		internal readonly UltraTreeNode Parent;
		internal TreeNodesCollection(UltraTreeNode parent, Func<TreeNodeCollection> shown) { Parent = parent; this.shown = shown; }
		public int Count { get { return items.Count; } }
		public UltraTreeNode this[int index] { get { return items[index]; } }
		public UltraTreeNode this[string key] { get { return items.FirstOrDefault(n => string.Equals(n.Key, key, StringComparison.OrdinalIgnoreCase)); } }
		public UltraTreeNode Add(UltraTreeNode node) { node.Collection = this; items.Add(node); Sync(); return node; }
		public UltraTreeNode Add(string key, string text) { return Add(new UltraTreeNode(key, text)); }
		public void AddRange(UltraTreeNode[] nodes) { foreach (var n in nodes) { n.Collection = this; items.Add(n); } Sync(); }
		public void Clear() { items.Clear(); Sync(); }
		internal void Move(UltraTreeNode node, int index) { items.Remove(node); items.Insert(Math.Min(index, items.Count), node); node.Collection = this; Sync(); }
		internal void Remove(UltraTreeNode node) { items.Remove(node); Sync(); }
		internal void Sync()
		{
			var target = shown();
			if (target == null) return;
			var visible = items.Where(n => n.Visible).Select(n => n.Node).ToList();
			if (!target.Cast<TreeNode>().SequenceEqual(visible))
			{
				target.Clear();
				foreach (var n in visible) { if (n.Parent != null || n.TreeView != null) n.Remove(); target.Add(n); }
			}
			foreach (var n in items)
			{
				if (n.Override.NodeStyle == NodeStyle.CheckBox && n.Node.TreeView != null) n.Node.TreeView.CheckBoxes = true;
				n.Nodes.Sync();
			}
		}
		public IEnumerator<UltraTreeNode> GetEnumerator() { return items.ToList().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class UltraTreeNode
	{
		internal readonly TreeNode Node = new TreeNode();
		internal TreeNodesCollection Collection;
		bool visible = true;
		public UltraTreeNode() { Node.Tag = this; Nodes = new TreeNodesCollection(this, () => Node.Nodes); }
		public UltraTreeNode(string key, string text) : this() { Key = key; Text = text; }
		public string Key { get { return Node.Name; } set { Node.Name = value; } }
		public string Text { get { return Node.Text; } set { Node.Text = value; } }
		public TreeNodesCollection Nodes { get; }
		public Override Override { get; } = new Override();
		public bool Expanded { get { return Node.IsExpanded; } set { if (value) Node.Expand(); else Node.Collapse(); } }
		/// <summary>
		/// Indeterminate reads and writes as Unchecked in this stub, since the TreeView check is
		/// two-state; Infragistics keeps all three states.
		/// </summary>
		public CheckState CheckedState { get { return Node.Checked ? CheckState.Checked : CheckState.Unchecked; } set { Node.Checked = value == CheckState.Checked; } }
		bool enabled = true;
		public bool Enabled { get { return enabled; } set { enabled = value; Node.ForeColor = value ? Color.Empty : SystemColors.GrayText; } }
		public bool Visible { get { return visible; } set { visible = value; Collection?.Sync(); } }
		public bool Selected
		{
			get { return Node.TreeView != null && Node.TreeView.SelectedNode == Node; }
			set { if (value && Node.TreeView != null) Node.TreeView.SelectedNode = Node; }
		}
		/// <summary>Moves the node into the collection at that position.</summary>
		public void Reposition(TreeNodesCollection nodes, int index)
		{
			if (Collection != null && Collection != nodes) Collection.Remove(this);
			nodes.Move(this, index);
		}
	}

	/// <summary>A TreeView showing keyed nodes; AfterCheck is raised for checks by user or code,
	/// and disabled nodes keep their check state.</summary>
	public class UltraTree : Control, ISupportInitialize
	{
		readonly TreeView tree = new TreeView { Dock = DockStyle.Fill };
		Override over = new Override();
		public UltraTree()
		{
			Nodes = new TreeNodesCollection(null, () => tree.Nodes);
			Controls.Add(tree);
			tree.BeforeCheck += (s, e) => { var n = e.Node.Tag as UltraTreeNode; if (n != null && !n.Enabled && e.Action != TreeViewAction.Unknown) e.Cancel = true; };
			tree.AfterCheck += (s, e) => { var n = e.Node.Tag as UltraTreeNode; if (n != null) AfterCheck?.Invoke(this, new NodeEventArgs(n)); };
			over.Changed = () => tree.CheckBoxes |= over.NodeStyle == NodeStyle.CheckBox;
		}
		public TreeNodesCollection Nodes { get; }
		public bool FlatMode { get; set; }
		public bool HideSelection { get { return tree.HideSelection; } set { tree.HideSelection = value; } }
		public ImageList ImageList { get { return tree.ImageList; } set { tree.ImageList = value; } }
		public Override Override { get { return over; } set { over = value; over.Changed = () => tree.CheckBoxes |= over.NodeStyle == NodeStyle.CheckBox; over.Changed(); } }
		public event AfterNodeChangedEventHandler AfterCheck;
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}

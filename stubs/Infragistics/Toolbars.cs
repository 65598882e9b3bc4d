// Stands in for the Infragistics toolbars manager (Infragistics.Win.UltraWinToolbars) on plain
// Windows Forms: root tools are registered by Key (looked up without case), toolbars and menus hold
// instances that resolve to the root tool of their Key, and are shown as a MenuStrip / ToolStrips
// in the container's top dock area. Clicks raise ToolClick with the root tool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition { Left, Right, Top, Bottom }
	public enum MenuAnimationStyle { Default, None, Random, Unfold, Slide, Fade }
	public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, TextOnlyAlways, TextOnlyInMenus, ImageAndText }
	public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003, VisualStudio2005 }

	public class AppearancesSmall
	{
		public Appearance Appearance { get; set; } = new Appearance();
	}

	/// <summary>Properties shared by every instance of a tool; changes reach the shown items.</summary>
	public class SharedProps
	{
		internal readonly List<ToolStripItem> Items = new List<ToolStripItem>();
		string caption;
		bool enabled = true, visible = true;
		public AppearancesSmall AppearancesSmall { get; } = new AppearancesSmall();
		public string Caption { get { return caption; } set { caption = value; Sync(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; Sync(); } }
		public bool Visible { get { return visible; } set { visible = value; Sync(); } }
		public bool ShowInCustomizer { get; set; } = true;
		public Shortcut Shortcut { get; set; }
		public ToolDisplayStyle DisplayStyle { get; set; }
		internal void Sync()
		{
			foreach (var i in Items) { i.Text = caption; i.Enabled = enabled; i.Available = visible; }
		}
	}

	public class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
		public ToolDisplayStyle DisplayStyle { get; set; }
	}

	public abstract class ToolBase
	{
		protected ToolBase(string key) { Key = key; SharedProps.Caption = key; }
		public string Key { get; }
		public SharedProps SharedProps { get; } = new SharedProps();
		public InstanceProps InstanceProps { get; } = new InstanceProps();
	}

	public class ButtonTool : ToolBase { public ButtonTool(string key) : base(key) { } }

	public class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string key) : base(key) { }
		public ToolsCollection Tools { get; } = new ToolsCollection();
	}

	public class ListToolItem
	{
		public ListToolItem(string key, string text) { Key = key; Text = text; }
		public string Key { get; }
		public string Text { get; set; }
	}

	public class ListToolItemsCollection : IEnumerable<ListToolItem>
	{
		readonly List<ListToolItem> items = new List<ListToolItem>();
		public int Count { get { return items.Count; } }
		public ListToolItem this[int index] { get { return items[index]; } }
		public ListToolItem Add(string key, string text) { return Insert(items.Count, key, text); }
		public ListToolItem Insert(int index, string key, string text) { var i = new ListToolItem(key, text); items.Insert(index, i); return i; }
		public void Clear() { items.Clear(); }
		public IEnumerator<ListToolItem> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>A list of entries shown in place inside its menu (the recent projects list).</summary>
	public class ListTool : ToolBase
	{
		public ListTool(string key) : base(key) { }
		public bool DisplayCheckmark { get; set; } = true;
		public ListToolItem SelectedItem { get; set; }
		public ListToolItemsCollection ListToolItems { get; } = new ListToolItemsCollection();
	}

	public class ToolsCollection : IEnumerable<ToolBase>
	{
		internal readonly List<ToolBase> Items = new List<ToolBase>();
		public int Count { get { return Items.Count; } }
		public ToolBase this[int index] { get { return Items[index]; } }
		public ToolBase this[string key]
		{
			get
			{
				var t = Items.FirstOrDefault(i => string.Equals(i.Key, key, StringComparison.OrdinalIgnoreCase));
				if (t == null) throw new KeyNotFoundException("Tool not found: " + key);
				return t;
			}
		}
		public bool Exists(string key) { return Items.Any(i => string.Equals(i.Key, key, StringComparison.OrdinalIgnoreCase)); }
		public void AddRange(ToolBase[] tools) { Items.AddRange(tools); }
		public ToolBase AddTool(string key) { var t = new ButtonTool(key); Items.Add(t); return t; }
		public IEnumerator<ToolBase> GetEnumerator() { return Items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
	}

	public class RootToolsCollection : ToolsCollection { }

	/// <summary>
	/// Only Appearance from these settings is kept. The Allow flags change nothing: the strips
	/// built below can't be customized, floated or hidden by the user, and they dock only at the
	/// top. In the library these flags govern what the user may do with a toolbar.
	/// </summary>
	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
	}

	public class UltraToolbar
	{
		public UltraToolbar(string key) { Key = key; Text = key; }
		public string Key { get; }
		public string Text { get; set; }
		/// <summary>
		/// DockedColumn and FloatingSize are stored but not used. Each visible toolbar becomes its
		/// own full-width strip at the top, ordered only by DockedRow.
		/// </summary>
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		public ToolbarSettings Settings { get; } = new ToolbarSettings();
		public bool ShowInToolbarList { get; set; }
		public ToolsCollection Tools { get; } = new ToolsCollection();
		public bool Visible { get; set; } = true;
		public bool IsMainMenuBar { get; set; }
		public Size FloatingSize { get; set; }
	}

	public class UltraToolbarsCollection : IEnumerable<UltraToolbar>
	{
		internal readonly List<UltraToolbar> Items = new List<UltraToolbar>();
		public int Count { get { return Items.Count; } }
		public UltraToolbar this[int index] { get { return Items[index]; } }
		public void AddRange(UltraToolbar[] toolbars) { Items.AddRange(toolbars); }
		public IEnumerator<UltraToolbar> GetEnumerator() { return Items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
	}

	public class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) { Tool = tool; ListToolItem = listToolItem; }
		public ToolBase Tool { get; }
		public ListToolItem ListToolItem { get; }
	}
	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	/// <summary>Holds the strips of the toolbars docked at its side of the container.</summary>
	public class UltraToolbarsDockArea : Control
	{
		DockedPosition position;
		public DockedPosition DockedPosition
		{
			get { return position; }
			set { position = value; Dock = value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right : value == DockedPosition.Bottom ? DockStyle.Bottom : DockStyle.Top; }
		}
		public UltraToolbarsManager ToolbarsManager { get; set; }
	}

	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		readonly List<ToolStrip> strips = new List<ToolStrip>();
		bool enabled = true;

		public UltraToolbarsManager() { }
		public UltraToolbarsManager(IContainer container) { container.Add(this); }

		public RootToolsCollection Tools { get; } = new RootToolsCollection();
		public UltraToolbarsCollection Toolbars { get; } = new UltraToolbarsCollection();
		public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
		public ToolbarStyle Style { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public ImageList ImageListSmall { get; set; }
		public MenuAnimationStyle MenuAnimationStyle { get; set; }
		public int ShowFullMenusDelay { get; set; }
		public Control DockWithinContainer { get; set; }
		public bool Enabled { get { return enabled; } set { enabled = value; foreach (var s in strips) s.Enabled = value; } }
		public event ToolClickEventHandler ToolClick;

		ToolBase Root(ToolBase tool) { return Tools.Exists(tool.Key) ? Tools[tool.Key] : tool; }

		/// <summary>Shows the popup menu tool of that key as the control's context menu.</summary>
		public void SetContextMenuUltra(Control control, string key)
		{
			var menu = new ContextMenuStrip();
			menu.Items.Add(new ToolStripSeparator());
			menu.Opening += (s, e) => { if (Tools.Exists(key) && Tools[key] is PopupMenuTool) Fill(menu.Items, (PopupMenuTool)Tools[key]); e.Cancel = menu.Items.Count == 0; };
			control.ContextMenuStrip = menu;
		}

		/// <summary>Builds the strips of the visible toolbars, menu bar first, then by DockedRow.</summary>
		void Build()
		{
			// Strips are built once, at EndInit. Toolbars, or tools on toolbars, added later never
			// appear, whereas the library shows such changes. Drop-downs are the exception,
			// because Fill rebuilds them from the popup tool each time they open.
			if (strips.Count > 0 || DockWithinContainer == null) return;
			Control host = DockWithinContainer.Controls.OfType<UltraToolbarsDockArea>().FirstOrDefault(a => a.ToolbarsManager == this && a.DockedPosition == DockedPosition.Top) ?? DockWithinContainer;
			foreach (var bar in Toolbars.Where(b => b.Visible).OrderByDescending(b => b.DockedRow))
			{
				ToolStrip strip = bar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
				strip.Dock = DockStyle.Top; strip.Text = bar.Text; strip.Enabled = enabled;
				foreach (var inst in bar.Tools)
				{
					if (inst.InstanceProps.IsFirstInGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
					strip.Items.Add(Item(inst, !bar.IsMainMenuBar));
				}
				strips.Add(strip);
				host.Controls.Add(strip);
			}
			if (host != DockWithinContainer) host.Height = strips.Sum(s => Math.Max(s.Height, s.PreferredSize.Height));
			var form = DockWithinContainer as Form;
			var menu = strips.OfType<MenuStrip>().FirstOrDefault();
			if (form != null && menu != null) form.MainMenuStrip = menu;
		}

		ToolStripItem Item(ToolBase inst, bool onToolbar)
		{
			var root = Root(inst);
			ToolStripItem item;
			if (root is PopupMenuTool)
			{
				var popup = (PopupMenuTool)root;
				var dd = onToolbar ? (ToolStripDropDownItem)new ToolStripDropDownButton() : new ToolStripMenuItem();
				Fill(dd.DropDownItems, popup);
				dd.DropDownOpening += (s, e) => Fill(dd.DropDownItems, popup);
				item = dd;
			}
			else if (onToolbar)
			{
				item = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
				item.Click += (s, e) => OnToolClick(root, null);
			}
			else
			{
				var mi = new ToolStripMenuItem();
				// Shortcuts are set only on menu items (main menu bar entries and popup contents).
				// A tool that appears only as a toolbar button has no working shortcut here,
				// unlike the library, which handles a tool's shortcut wherever the tool sits.
				if (root.SharedProps.Shortcut != Shortcut.None) mi.ShortcutKeys = (Keys)root.SharedProps.Shortcut;
				mi.Click += (s, e) => OnToolClick(root, null);
				item = mi;
			}
			var image = root.SharedProps.AppearancesSmall.Appearance.Image;
			if (image is int && ImageListSmall != null && (int)image >= 0 && (int)image < ImageListSmall.Images.Count) item.Image = ImageListSmall.Images[(int)image];
			else if (image is Image) item.Image = (Image)image;
			item.Text = root.SharedProps.Caption; item.Enabled = root.SharedProps.Enabled; item.Available = root.SharedProps.Visible;
			root.SharedProps.Items.Add(item);
			return item;
		}

		/// <summary>Fills a drop-down from the root popup tool's current tools; list tools show
		/// their entries in place.</summary>
		void Fill(ToolStripItemCollection items, PopupMenuTool popup)
		{
			foreach (ToolStripItem old in items.Cast<ToolStripItem>().ToList()) foreach (var t in Tools) t.SharedProps.Items.Remove(old);
			items.Clear();
			foreach (var inst in popup.Tools)
			{
				if (inst.InstanceProps.IsFirstInGroup && items.Count > 0) items.Add(new ToolStripSeparator());
				var list = Root(inst) as ListTool;
				if (list == null) { items.Add(Item(inst, false)); continue; }
				if (!list.SharedProps.Visible) continue;
				foreach (var entry in list.ListToolItems.ToList())
				{
					var e = entry;
					var mi = new ToolStripMenuItem(entry.Text) { Checked = list.DisplayCheckmark && entry == list.SelectedItem, Enabled = list.SharedProps.Enabled };
					mi.Click += (s, a) => { list.SelectedItem = e; OnToolClick(list, e); };
					items.Add(mi);
				}
			}
		}

		void OnToolClick(ToolBase tool, ListToolItem item)
		{
			if (enabled && tool.SharedProps.Enabled) ToolClick?.Invoke(this, new ToolClickEventArgs(tool, item));
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { Build(); }
	}
}

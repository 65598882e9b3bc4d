// Stands in for the Infragistics controls: Infragistics.Win (appearances, value lists), the Excel
// workbook model, labels, buttons, editors, masked edit, progress bar and status bar, on plain
// Windows Forms. Appearance and look members are kept but not drawn, save a label's text alignment
// and a button's fore colour and bold font.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;


// Kept so that the using lines naming this namespace resolve.
namespace Infragistics.Shared { internal static class NamespaceMarker { } }

namespace Infragistics.Excel
{
	public class Worksheet
	{
		public string Name { get; set; }
	}

	public class WorksheetCollection : IEnumerable<Worksheet>
	{
		readonly List<Worksheet> items = new List<Worksheet>();
		public int Count { get { return items.Count; } }
		public Worksheet this[int index] { get { return items[index]; } }
		public Worksheet Add(string name) { var w = new Worksheet { Name = name }; items.Add(w); return w; }
		public IEnumerator<Worksheet> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>
	/// This holds only worksheet names and the active sheet. Unlike the library's Workbook, it has
	/// no cells and can't load or save a file.
	/// </summary>
	public class Workbook
	{
		public WorksheetCollection Worksheets { get; } = new WorksheetCollection();
		public Worksheet ActiveWorksheet { get; set; }
	}
}

namespace Infragistics.Win
{
	public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel }
	public enum AlphaBlendMode { Default, Disabled, Optimized, Standard }
	public enum DefaultableBoolean { Default, False, True }
	public enum DropDownStyle { Default, DropDown, DropDownList }
	public enum EmbeddableElementDisplayStyle { Default, Standard, StandardAlternate, Office2000, OfficeXP, Office2003, VisualStudio2005 }
	public enum GradientAlignment { Default, Element, Client, Container, Form }
	public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular, GlassBottomDark }
	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }
	public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath, Wrap }
	public enum UIElementBorderStyle { Default, None, Solid, Inset, Raised, InsetSoft, RaisedSoft, Etched, Dotted, Dashed, Rounded1, ThickSolidWithCorners }
	public enum UIElementButtonStyle { Default, Flat, FlatBorderless, Popup, Office2003, Office2003Button, Office2003RoundedButton, Office2003ToolbarButton, Office2007RibbonButton, VisualStudio2005Button, VisualStudio2005Toolbar, WindowsVista, WindowsXPCommandButton }
	public enum ValueListSortStyle { None, Ascending, Descending }

	public class FontData
	{
		public DefaultableBoolean Bold { get; set; }
		public DefaultableBoolean Italic { get; set; }
		public DefaultableBoolean Strikeout { get; set; }
		public DefaultableBoolean Underline { get; set; }
		public string Name { get; set; }
		public double SizeInPoints { get; set; }
		public string BoldAsString { get; set; }
		public string ItalicAsString { get; set; }
		public string StrikeoutAsString { get; set; }
		public string UnderlineAsString { get; set; }
	}

	public class Appearance
	{
		public Appearance() { }
		public Appearance(string key) { Key = key; }
		public string Key { get; }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }
		public HAlign ImageHAlign { get; set; }
		public VAlign ImageVAlign { get; set; }
		internal Control Owner;
		Color foreColor;
		public Color ForeColor { get { return foreColor; } set { foreColor = value; Owner?.Invalidate(); } }
		public Color ForeColorDisabled { get; set; }
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color BorderColor { get; set; }
		public Alpha BorderAlpha { get; set; }
		public GradientAlignment BackGradientAlignment { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public TextTrimming TextTrimming { get; set; }
		public FontData FontData { get; } = new FontData();
		public object Image { get; set; }
		public Image ImageBackground { get; set; }
	}

	public class AppearancesCollection
	{
		readonly Dictionary<string, Appearance> items = new Dictionary<string, Appearance>(StringComparer.OrdinalIgnoreCase);
		public Appearance Add(string key) { var a = new Appearance(key); items[key] = a; return a; }
		public void Clear() { items.Clear(); }
		public Appearance this[string key] { get { return items[key]; } }
	}

	public class ValueListItem
	{
		public ValueListItem() { }
		internal ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
		public object DataValue { get; set; }
		public string DisplayText { get; set; }
		public override string ToString() { return DisplayText ?? Convert.ToString(DataValue); }
	}

	/// <summary>The items of a combo editor, kept in the combo box they belong to.</summary>
	public class ValueListItemsCollection : IEnumerable<ValueListItem>
	{
		readonly ComboBox.ObjectCollection items;
		internal ValueListItemsCollection(ComboBox owner) { items = owner.Items; }
		public int Count { get { return items.Count; } }
		public ValueListItem this[int index] { get { return (ValueListItem)items[index]; } }
		public ValueListItem Add(ValueListItem item) { items.Add(item); return item; }
		public ValueListItem Add(object dataValue) { return Add(new ValueListItem(dataValue, Convert.ToString(dataValue))); }
		public ValueListItem Add(object dataValue, string displayText) { return Add(new ValueListItem(dataValue, displayText)); }
		public void AddRange(ValueListItem[] range) { items.AddRange(range); }
		public void Clear() { items.Clear(); }
		public IEnumerator<ValueListItem> GetEnumerator() { foreach (ValueListItem i in items) yield return i; }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}

namespace Infragistics.Win.Misc
{
	/// <summary>Draws the fore colour and bold font of its appearance.</summary>
	public class UltraButton : Button
	{
		Appearance appearance = new Appearance();
		Font bold;
		public UltraButton() { appearance.Owner = this; }
		public UIElementButtonStyle ButtonStyle { get; set; }
		public Appearance Appearance { get { return appearance; } set { appearance = value; value.Owner = this; Invalidate(); } }
		public override Color ForeColor { get { return appearance.ForeColor.IsEmpty ? base.ForeColor : appearance.ForeColor; } }
		public override Font Font { get { return appearance.FontData.Bold == DefaultableBoolean.True ? bold ?? (bold = new Font(base.Font, FontStyle.Bold)) : base.Font; } }
		public AlphaBlendMode AlphaBlendMode { get; set; }
		public bool ShowFocusRect { get; set; }
		public bool WrapText { get; set; }

		/// <summary>As on Windows, the Click handlers run before the form takes the button's DialogResult (Mono's Button closes the form first).</summary>
		protected override void OnClick(EventArgs e)
		{
			DialogResult result = DialogResult;
			DialogResult = DialogResult.None;
			base.OnClick(e);
			DialogResult = result;
			Form form = FindForm();
			if (form != null && result != DialogResult.None)
			{
				form.DialogResult = result;
			}
		}
	}

	/// <summary>Aligns its text as its appearance says.</summary>
	public class UltraLabel : Label
	{
		Appearance appearance = new Appearance();
		public Appearance Appearance
		{
			get { return appearance; }
			set { appearance = value; TextAlign = (ContentAlignment)(1 << 4 * Math.Max(0, (int)value.TextVAlign - 1) + Math.Max(0, (int)value.TextHAlign - 1)); }
		}
		public UIElementBorderStyle BorderStyleOuter { get; set; }
		public UIElementBorderStyle BorderStyleInner { get; set; }
		public bool WrapText { get; set; }
		public AlphaBlendMode AlphaBlendMode { get; set; }
		public bool SupportThemes { get; set; }
		public new Size Padding { get { return new Size(base.Padding.Left, base.Padding.Top); } set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); } }
	}
}

namespace Infragistics.Win.UltraWinEditors
{
	public enum NumericType { Integer, Double, Decimal }

	public class ValidationErrorEventArgs : EventArgs
	{
		public ValidationErrorEventArgs(object invalidValue) { InvalidValue = invalidValue; }
		public object InvalidValue { get; }
	}

	public class UltraCheckEditor : CheckBox
	{
		public new Appearance Appearance { get; set; } = new Appearance();
		public Appearance CheckedAppearance { get; set; } = new Appearance();
		public UIElementButtonStyle ButtonStyle { get; set; }
		public bool FlatMode { get; set; }
	}

	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		public UltraComboEditor() { Items = new ValueListItemsCollection(this); base.DropDownStyle = ComboBoxStyle.DropDown; }
		public new ValueListItemsCollection Items { get; }
		public new ValueListItem SelectedItem { get { return base.SelectedItem as ValueListItem; } set { base.SelectedItem = value; } }
		public Appearance Appearance { get; set; } = new Appearance();
		public UIElementBorderStyle BorderStyle { get; set; }
		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
		public new DropDownStyle DropDownStyle
		{
			get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
			set { base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}
		/// <summary>
		/// SortStyle, Nullable and AutoComplete are stored but ignored. Items stay in the order
		/// they were added, whereas the library sorts them as SortStyle says.
		/// </summary>
		public ValueListSortStyle SortStyle { get; set; }
		public bool Nullable { get; set; }
		public bool SupportThemes { get; set; }
		public AlphaBlendMode AlphaBlendMode { get; set; }
		public bool AutoComplete { get; set; }
		public event EventHandler ValueChanged;
		public event EventHandler SelectionChanged;
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			SelectionChanged?.Invoke(this, e);
			ValueChanged?.Invoke(this, e);
		}
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (SelectedIndex < 0) ValueChanged?.Invoke(this, e);
		}
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		public Appearance Appearance { get; set; } = new Appearance();
		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
		public bool AlwaysInEditMode { get; set; }
		public event EventHandler ValueChanged;
		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); ValueChanged?.Invoke(this, e); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>A text box holding a number between MinValue and MaxValue; a bad entry raises
	/// ValidationError when the box is left and the last good value comes back.</summary>
	public class UltraNumericEditorBase : TextBox, ISupportInitialize
	{
		public delegate void ValidationErrorEventHandler(object sender, ValidationErrorEventArgs e);
		public event ValidationErrorEventHandler ValidationError;
		public event EventHandler ValueChanged;
		string lastGood = "0";

		public UltraNumericEditorBase() { Text = "0"; }
		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
		/// <summary>
		/// MaskInput and PromptChar are ignored, so any text can be typed. A bad entry is caught
		/// only by IsGood when the box is left, whereas the library's mask stops it during typing.
		/// </summary>
		public string MaskInput { get; set; }
		public object MaxValue { get; set; } = int.MaxValue;
		public object MinValue { get; set; } = int.MinValue;
		public char PromptChar { get; set; }
		public NumericType NumericType { get; set; }
		public bool SupportThemes { get; set; }

		public object Value
		{
			get
			{
				double d;
				if (!double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
					double.TryParse(lastGood, NumberStyles.Float, CultureInfo.CurrentCulture, out d);
				return NumericType == NumericType.Integer ? (object)Convert.ToInt32(d) : (object)d;
			}
			set { Text = Convert.ToString(value, CultureInfo.CurrentCulture); }
		}

		bool IsGood(string text)
		{
			double d;
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out d)) return false;
			if (NumericType == NumericType.Integer && d != Math.Floor(d)) return false;
			return d >= Convert.ToDouble(MinValue) && d <= Convert.ToDouble(MaxValue);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (IsGood(Text)) { lastGood = Text; ValueChanged?.Invoke(this, e); }
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);
			// only what the user typed (Mono validates every child when a form closes)
			if (Modified && !IsGood(Text))
			{
				ValidationError?.Invoke(this, new ValidationErrorEventArgs(Text));
				Text = lastGood;
			}
		}
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class UltraNumericEditor : UltraNumericEditorBase { }
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum EditAsType { UseSpecifiedMask, String, Integer, Double, Currency, Date, Time }

	public class UltraMaskedEdit : TextBox
	{
		public Appearance Appearance { get; set; } = new Appearance();
		public new UIElementBorderStyle BorderStyle { get; set; }
		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
		public EditAsType EditAs { get; set; }
		/// <summary>
		/// InputMask, PromptChar and EditAs are ignored, so the text is free. Value always parses
		/// the text as a double and gives 0 for text that isn't a number, whereas the library
		/// follows the mask and the EditAs type.
		/// </summary>
		public string InputMask { get; set; }
		public char PromptChar { get; set; }
		public object Value
		{
			get { double d; return double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out d) ? d : 0d; }
			set { Text = Convert.ToString(value, CultureInfo.CurrentCulture); }
		}
		public event EventHandler ValueChanged;
		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); ValueChanged?.Invoke(this, e); }
	}
}

namespace Infragistics.Win.UltraWinProgressBar
{
	public class UltraProgressBar : ProgressBar
	{
		public AlphaBlendMode AlphaBlendMode { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public UIElementBorderStyle BorderStyle { get; set; }
		public bool FlatMode { get; set; }
		public new int Value { get { return base.Value; } set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }
	}
}

namespace Infragistics.Win.UltraWinStatusBar
{
	public enum PanelSizingMode { Fixed, Automatic, Spring, Adjustable }
	public enum PanelStyle { Text, ProgressBar, ProgressBarWithLabel }

	public class ProgressBarInfo
	{
		internal UltraStatusPanel Panel;
		public bool ShowLabel { get; set; } = true;
		int value;
		public int Value { get { return value; } set { this.value = Math.Max(0, Math.Min(100, value)); Panel?.Sync(); } }
	}

	/// <summary>A panel shows as a label, or as a progress bar when its Style asks for one.</summary>
	public class UltraStatusPanel
	{
		internal ToolStripItem Item;
		string text;
		public UltraStatusPanel() { ProgressBarInfo = new ProgressBarInfo { Panel = this }; }
		public string Key { get; set; }
		public string Text { get { return text; } set { text = value; Sync(); } }
		public Appearance Appearance { get; set; } = new Appearance();
		public PanelSizingMode SizingMode { get; set; }
		public DefaultableBoolean WrapText { get; set; }
		public ProgressBarInfo ProgressBarInfo { get; }
		public PanelStyle Style { get; set; }
		public int Width { get; set; } = 100;

		internal ToolStripItem Create()
		{
			// Style and SizingMode are read only here, when AddRange adds the panel. Setting them
			// afterwards changes nothing on screen, unlike in the library.
			if (Style == PanelStyle.Text) Item = new ToolStripStatusLabel { Spring = SizingMode == PanelSizingMode.Spring, TextAlign = ContentAlignment.MiddleLeft };
			else Item = new ToolStripProgressBar();
			if (SizingMode != PanelSizingMode.Spring) { Item.AutoSize = false; Item.Width = Width; }
			Sync();
			return Item;
		}

		internal void Sync()
		{
			var bar = Item as ToolStripProgressBar;
			// A progress panel shows its Text only as a tooltip, and ShowLabel is never read.
			// ProgressBarWithLabel therefore looks the same as ProgressBar, while the library
			// draws a label on the bar.
			if (bar != null) { bar.Value = ProgressBarInfo.Value; bar.ToolTipText = text; }
			else if (Item != null) Item.Text = text;
		}
	}

	public class StatusPanelsCollection
	{
		readonly UltraStatusBar owner;
		readonly List<UltraStatusPanel> items = new List<UltraStatusPanel>();
		internal StatusPanelsCollection(UltraStatusBar owner) { this.owner = owner; }
		public int Count { get { return items.Count; } }
		public UltraStatusPanel this[int index] { get { return items[index]; } }
		public UltraStatusPanel this[string key] { get { return items.Find(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)); } }
		public void AddRange(UltraStatusPanel[] panels)
		{
			foreach (var p in panels) { items.Add(p); owner.Items.Add(p.Create()); }
		}
	}

	public class UltraStatusBar : StatusStrip
	{
		public UltraStatusBar() { Panels = new StatusPanelsCollection(this); }
		public StatusPanelsCollection Panels { get; }
	}
}

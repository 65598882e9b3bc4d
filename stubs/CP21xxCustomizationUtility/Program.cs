// Stands in for the CP21xx customization utility, the outside Windows program with which
// GlossTools' Administration > Factory Set IDs sets the USB IDs of a head's CP21xx bridge. It
// can't be had here: this window only says what it stands in for. The build packs it into
// CP21xxCustomizationUtility\CP21xxCustomizationUtility.zip beside GlossTools.exe, which
// Factory Set IDs unpacks into the data folder and starts (under Mono, Process.Start runs it).
using System;
using System.Windows.Forms;

namespace CP21xxCustomizationUtility
{
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			var form = new Form { Text = "CP21xx Customization Utility (stand-in)", Width = 420, Height = 140 };
			form.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
				Text = "Stand-in for the CP21xx customization utility (USB IDs of the CP21xx bridge); the real Windows program is not available here." });
			Application.Run(form);
		}
	}
}

using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DordaVik;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// GlossTools' start: the main window is built and loaded as Main runs it, a heads refresh
	/// finds the stand-in head, and the clean-up Main runs after the window saves the settings. Its
	/// own application data folder (XDG_CONFIG_HOME) is seeded from the AppDataDefaults beside the
	/// runner as on a first start.
	/// </summary>
	public class GlossToolsStartTests : IDisposable
	{
		private readonly string mDir;

		public GlossToolsStartTests()
		{
			mDir = Path.Combine(Path.GetTempPath(), "glosstools-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(mDir);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mDir);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			Directory.Delete(mDir, true);
		}

		private static T Member<T>(RaldaZa.GTMain main, string name)
		{
			return (T)typeof(RaldaZa.GTMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
		}

		[Fact]
		public void StartUp_BuildsMainWindowAndFindsTheHead()
		{
			using (StandInHead.Start("1120", "hid"))
			{
				RaldaZa.GTMain main = new RaldaZa.GTMain(new string[0]);
				main.Show();
				Application.DoEvents();

				Member<Infragistics.Win.Misc.UltraButton>(main, "btnHeadsTreeRefresh").PerformClick();

				UltraTreeNode heads = Member<UltraTree>(main, "lstHeadTree").Nodes["BlankNode"];
				// The head's serial keeps its leading space, and the tree keys its node by it.
				Assert.NotNull(heads.Nodes[" 112000017"]);
				Assert.Equal(" 112000017", ZEUtility.GlobalHeads.ActiveHead.SerialID);
				Assert.True(ZEUtility.GlobalHeads.ActiveHead.Attached);

				string settingsFile = Path.Combine(mDir, "Telsadex", "GlossTools", "AppSettings.xml");
				File.Delete(settingsFile);
				main.CleanUp();
				// the window's status timer outlives it and would tick into a later test
				Member<lorsaTecStatusManager>(main, "mobjStatusManager").AllowStatusUpdating = false;
				main.Dispose();
				Assert.True(File.Exists(settingsFile));
			}
		}
	}
}

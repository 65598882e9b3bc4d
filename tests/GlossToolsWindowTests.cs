using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using DordaVik;
using Xunit;
using ZenviNex;

namespace Program.Tests
{
	/// <summary>
	/// What the tests of GlossTools' main window share: each test starts from its own application
	/// data folder (XDG_CONFIG_HOME), runs on a thread of its own, clicks the menu as the toolbar
	/// does and drives the modal dialogs a job opens from a timer while they are shown.
	/// </summary>
	public abstract class GlossToolsWindowTests : IDisposable
	{
		protected readonly string mDir;
		protected RaldaZa.GTMain mMain;
		protected int mPending;
		protected Exception mFailure;

		protected GlossToolsWindowTests(string prefix)
		{
			mDir = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(mDir);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mDir);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			Directory.Delete(mDir, true);
		}

		/// <summary>
		/// Runs a test on a thread of its own (the main window names its thread, which can be done
		/// once per thread), with a watchdog that closes a dialog nobody waits for after 20 s and
		/// fails the test; the main window is closed on that thread at the end.
		/// </summary>
		protected void Run(Action test)
		{
			Exception failure = null;
			var thread = new System.Threading.Thread(() =>
			{
				var watchdog = new Timer { Interval = 500 };
				DateTime lastShown = DateTime.Now;
				watchdog.Tick += delegate
				{
					Form stray = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != mMain && f.Visible && f.Modal);
					if (stray == null || mPending > 0)
					{
						lastShown = DateTime.Now;
					}
					else if ((DateTime.Now - lastShown).TotalSeconds > 20)
					{
						FieldInfo text = stray.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
						mFailure = mFailure ?? new Exception("unexpected dialog: " + stray.GetType().Name + " " + stray.Text + " " + (text == null ? "" : text.GetValue(stray)) + " " + string.Join(" ", All(stray).Select(c => c.Text)));
						stray.Close();
					}
				};
				watchdog.Start();
				try
				{
					test();
				}
				catch (Exception e)
				{
					failure = e;
				}
				finally
				{
					if (mMain != null)
					{
						// the window's status timer outlives it and would tick into a later test
						Field<lorsaTecStatusManager>(mMain, "mobjStatusManager").AllowStatusUpdating = false;
					}
					if (mMain != null && !mMain.IsDisposed)
					{
						// closed without its save prompt, as after File > Close Project
						try
						{
							Call(mMain, "ProjectClose");
						}
						catch (Exception e)
						{
							failure = failure ?? e;
						}
						mMain.Close();
						mMain.CleanUp();
						mMain.Dispose();
					}
					watchdog.Dispose();
				}
			});
			thread.SetApartmentState(System.Threading.ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(240000), "test did not end within 4 minutes");
			if (failure != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
			}
		}

		protected static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		protected static object Call(object owner, string name, params object[] args)
		{
			try
			{
				return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		protected UltraToolbarsManager Toolbars
		{
			get { return Field<UltraToolbarsManager>(mMain, "ultraToolbarsManager1"); }
		}

		protected bool Offered(string key)
		{
			ToolBase tool = Toolbars.Tools[key];
			return tool.SharedProps.Visible && tool.SharedProps.Enabled;
		}

		/// <summary>Clicks a menu command the way the toolbar does: its ToolClick with the tool, once it is offered.</summary>
		protected void Menu(string key)
		{
			Assert.True(Offered(key), key + " is not offered");
			Call(mMain, "ultraToolbarsManager1_ToolClick", Toolbars, new ToolClickEventArgs(Toolbars.Tools[key], null));
			Application.DoEvents();
		}

		/// <summary>
		/// Runs the action on the first shown form of type T (or the first shown form whose type
		/// is named typeName), then closes that form if the action left it open. A form that does
		/// not show within 30 seconds fails the test when Check runs.
		/// </summary>
		protected void WhenShown<T>(Action<T> action, string typeName = null) where T : Form
		{
			var timer = new Timer { Interval = 100 };
			int ticks = 0;
			mPending++;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is T && form != mMain && IsShown(form) && (typeName == null || form.GetType().Name == typeName))
					{
						timer.Stop();
						timer.Dispose();
						mPending--;
						try
						{
							action((T)form);
						}
						catch (Exception e)
						{
							mFailure = mFailure ?? e;
						}
						if (!form.IsDisposed && form.Visible)
						{
							form.Close();
						}
						return;
					}
				}
				if (++ticks > 300)
				{
					timer.Stop();
					mPending--;
					mFailure = mFailure ?? new TimeoutException((typeName ?? typeof(T).Name) + " was not shown");
				}
			};
			timer.Start();
		}

		// Mono's Form notes when its Shown event has been raised, i.e. its Load has run to the end.
		private static readonly FieldInfo sShownRaised = typeof(Form).GetField("shown_raised", BindingFlags.Instance | BindingFlags.NonPublic);

		private static bool IsShown(Form form)
		{
			return form.Visible && (sShownRaised == null || (bool)sShownRaised.GetValue(form));
		}

		/// <summary>Fails with what went wrong inside a driven dialog, and when a dialog waited for never showed.</summary>
		protected void Check()
		{
			if (mFailure != null)
			{
				throw new Exception("in a driven dialog: " + mFailure.Message, mFailure);
			}
			Assert.Equal(0, mPending);
		}

		protected static void Click(Form form, string button)
		{
			Field<Button>(form, button).PerformClick();
			Application.DoEvents();
		}

		/// <summary>File > New Project through its dialog, into the test's folder; returns the project file it names.</summary>
		protected string NewProject(string name)
		{
			string location = Path.Combine(mDir, "projects");
			Directory.CreateDirectory(location);
			WhenShown<RaldaZa.lorsaTecNewProjectDlg>(dlg =>
			{
				Field<TextBox>(dlg, "txtProjectName").Text = name;
				Field<TextBox>(dlg, "txtProjectPath").Text = location;
				Click(dlg, "btnOK");
			});
			Menu("NewProject");
			Check();
			return Path.Combine(location, name, name + ".gtp");
		}

		protected static DataTable ProjectData
		{
			get { return ZEUtility.GlobalDataBase.ProjectData.Tables[0]; }
		}

		protected static System.Collections.Generic.IEnumerable<Control> All(Control c)
		{
			yield return c;
			foreach (Control child in c.Controls)
			{
				foreach (Control d in All(child))
				{
					yield return d;
				}
			}
		}
	}
}

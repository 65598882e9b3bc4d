using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Xunit;
using ZenviNex;

namespace Program.Tests
{
	/// <summary>
	/// GlossTools' jobs 1 to 8 run from the main window's menu, as the toolbar's ToolClick hands
	/// them on, with a stand-in head. Each test starts from its own application data folder
	/// (XDG_CONFIG_HOME) seeded as on a first start; the modal dialogs a job opens are driven from
	/// a timer while they are shown, and a dialog nobody waits for is closed after 20 s and fails
	/// the test.
	/// </summary>
	public class GlossToolsJobTests : GlossToolsWindowTests
	{
		public GlossToolsJobTests()
			: base("glosstools1-")
		{
		}

		/// <summary>Seeds the settings with the given saved role, builds and shows the main window and refreshes the heads.</summary>
		private RaldaZa.GTMain Start(int role = 99)
		{
			var settings = new lorsaTecAppSettings();
			Assert.True(settings.LoadData("AppSettings.xml"));
			settings.User.Role = role;
			settings.SaveData("AppSettings.xml");

			mMain = new RaldaZa.GTMain(new string[0]);
			mMain.Show();
			Application.DoEvents();
			Menu("HeadsRefresh");
			return mMain;
		}

		/// <summary>Answers the next message box with the given button.</summary>
		private void Answer(DialogResult result)
		{
			WhenShown<Form>(box => box.DialogResult = result, "MessageBoxForm");
		}

		/// <summary>Types into the next input box (a plain form with a text box) and clicks OK.</summary>
		private void Input(string text)
		{
			WhenShown<Form>(box =>
			{
				box.Controls.OfType<TextBox>().First().Text = text;
				box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
			}, "Form");
		}

		/// <summary>Pumps the message loop until the condition holds (at most 20 s).</summary>
		private static void WaitFor(Func<bool> condition, string what)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(watch.ElapsedMilliseconds < 20000, "no " + what + " within 20 s");
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		/// <summary>Rows of the project's measurement file as the file holds them (sqlite3 query).</summary>
		private static string[] Stored(string projectFile, string columns)
		{
			string db = Path.Combine(Path.GetDirectoryName(projectFile), "data", "Measurements.mdb");
			var info = new ProcessStartInfo("sqlite3", "\"" + db + "\" \"SELECT " + columns + " FROM tblMeasurement ORDER BY ID\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			using (Process p = Process.Start(info))
			{
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			}
		}

		/// <summary>Measure (toolbar) and wait until the run has stored the given number of rows.</summary>
		private void Measure(int rowsAfter)
		{
			Menu("Measurement");
			Stopwatch watch = Stopwatch.StartNew();
			while (!(ProjectData.Rows.Count >= rowsAfter && Field<Button>(mMain, "btnMeasure").Enabled))
			{
				Assert.True(watch.ElapsedMilliseconds < 20000, "no measurement within 20 s (unit unequal: " + UnitHelper.Instance.IsUnitUnequal + ", rows: " + ProjectData.Rows.Count + ")");
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		private UltraGrid Grid
		{
			get { return Field<UltraGrid>(mMain, "ultraGrid1"); }
		}

		/// <summary>Selects and activates the grid row of the measurement with this ID.</summary>
		private void SelectRow(int id)
		{
			foreach (UltraGridRow row in Grid.Rows)
			{
				row.Selected = Convert.ToInt32(row.Cells["ID"].Value) == id;
				if (row.Selected)
				{
					row.Activate();
				}
			}
		}

		// A new project (folder, .gtp, data file from the template), closed, opened again
		// from the recent-files list, the list cleared.
		[Fact]
		public void Project_NewCloseOpenRecentAndClearTheList()
		{
			Run(() =>
			{
				using (StandInHead head = StandInHead.Start("1120", "cp2110"))
				{
					Start();
					string project = NewProject("Panels");
					Assert.True(File.Exists(project));
					Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(project), "data", "Measurements.mdb")));
					Assert.Equal("Panels", ZEUtility.GlobalProject.General.Name);
					Assert.True(Offered("Measurement"));

					Menu("CloseProject");
					Assert.Null(ZEUtility.GlobalProject);
					Assert.False(Offered("CloseProject"));
					// the heads of the project are kept in its data folder
					Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(project), "data", "HeadSettings.xml")));

					// the same name again is refused: the dialog stays open, no project without a path is taken
					bool stayedOpen = false;
					WhenShown<RaldaZa.lorsaTecNewProjectDlg>(dlg =>
					{
						Field<TextBox>(dlg, "txtProjectName").Text = "Panels";
						Field<TextBox>(dlg, "txtProjectPath").Text = Path.Combine(mDir, "projects");
						Answer(DialogResult.OK);
						Click(dlg, "btnOK");
						stayedOpen = dlg.Visible;
						Click(dlg, "btnCancel");
					});
					Menu("NewProject");
					Check();
					Assert.True(stayedOpen && ZEUtility.GlobalProject == null, "an existing name closed the dialog");

					var recent = (ListTool)Toolbars.Tools["MRUOpenList"];
					Assert.Equal(1, recent.ListToolItems.Count);
					recent.SelectedItem = recent.ListToolItems[0];
					Menu("MRUOpenList");
					Assert.Equal("Panels", ZEUtility.GlobalProject.General.Name);

					Menu("ClearMRUList");
					Assert.Equal(0, recent.ListToolItems.Count);
					Assert.Equal("", Field<lorsaTecAppSettings>(mMain, "mobjAppSettings").MRUList.LastProjectLocation1);
				}
			});
		}

		// The tree lists the found head and fills the head panel; the active head stays
		// checked; unplugged, a refresh shows it detached and measuring is withdrawn; plugged back,
		// a refresh attaches it again.
		[Fact]
		public void Heads_TreeRefreshCheckAndUnplugPlug()
		{
			Run(() =>
			{
				using (StandInHead head = StandInHead.Start("1120", "cp2110"))
				{
					Start();
					NewProject("Heads");
					UltraTreeNode node = Field<UltraTree>(mMain, "lstHeadTree").Nodes["BlankNode"].Nodes[ZEUtility.GlobalHeads.ActiveHead.SerialID];
					Assert.Equal("112000017", ZEUtility.GlobalHeads.ActiveHead.SerialID.Trim());
					Assert.NotNull(node);
					Assert.Equal(CheckState.Checked, node.CheckedState);
					Assert.Equal("No", Field<Control>(mMain, "ctlIsOnStandard").Text);

					node.CheckedState = CheckState.Unchecked;
					Call(mMain, "lstHeadTree_AfterCheck", null, new NodeEventArgs(node));
					Assert.Equal(CheckState.Checked, node.CheckedState);

					head.Send("unplug");
					Menu("HeadsRefresh");
					Assert.False(ZEUtility.GlobalHeads.ActiveHead.Attached);
					Assert.False(Offered("Measurement"));

					head.Send("plug");
					Menu("HeadsRefresh");
					Assert.True(ZEUtility.GlobalHeads.ActiveHead.Attached);
					Assert.True(Offered("Measurement"));
				}
			});
		}

		// With two heads attached (a 1120 on CP2110 and a 1130 on HID) the tree lists both;
		// checking the other head makes it the active one and unchecks the first.
		[Fact]
		public void Heads_CheckingAnotherHeadMakesItActive()
		{
			Run(() =>
			{
				using (StandInHead head1120 = StandInHead.Start("1120", "cp2110"))
				using (StandInHead head1130 = StandInHead.Start("1130", "hid"))
				{
					head1130.Send("set 1561 -1");
					Start();
					TreeNodesCollection heads = Field<UltraTree>(mMain, "lstHeadTree").Nodes["BlankNode"].Nodes;
					Assert.Equal(2, heads.Count);
					string active = ZEUtility.GlobalHeads.ActiveHead.SerialID;
					UltraTreeNode other = heads.Cast<UltraTreeNode>().First(n => n.Key != active);

					other.CheckedState = CheckState.Checked;
					Call(mMain, "lstHeadTree_AfterCheck", null, new NodeEventArgs(other));

					Assert.Equal(other.Key, ZEUtility.GlobalHeads.ActiveHead.SerialID);
					Assert.Equal(CheckState.Unchecked, heads[active].CheckedState);
				}
			});
		}

		// A single measurement, a sequence of three in continuous mode, and one asked for
		// from the head's button; rows land in the project's file with group and sample name,
		// the displays show the last values.
		[Fact]
		public void Measure_SingleSequenceAndFromTheHeadsButton()
		{
			Run(() =>
			{
				using (StandInHead head = StandInHead.Start("1120", "cp2110"))
				{
					Start();
					string project = NewProject("Measure");
					Field<Control>(mMain, "cmbGroups").Text = "Doors";
					Field<Control>(mMain, "txtSampleName").Text = "Panel 7";

					Measure(1);

					head.Send("value A1 50.0");
					Field<RadioButton>(mMain, "btnContinous").Checked = true;
					Field<Infragistics.Win.UltraWinEditors.UltraNumericEditor>(mMain, "ctlIntervall").Value = 1;
					Field<Infragistics.Win.UltraWinEditors.UltraNumericEditor>(mMain, "ctlNumbers").Value = 3;
					Measure(4);

					Field<RadioButton>(mMain, "btnSingle").Checked = true;
					head.Send("value A2 40.0");
					head.Send("press");
					WaitFor(() => ProjectData.Rows.Count >= 5, "measurement from the head's button");
					WaitFor(() => Field<Button>(mMain, "btnMeasure").Enabled, "end of the run");

					Assert.Equal(new[]
					{
						"Doors|Panel 7|93.2|88.5|71.4",
						"Doors|Panel 7|50.0|88.5|71.4",
						"Doors|Panel 7|50.0|88.5|71.4",
						"Doors|Panel 7|50.0|88.5|71.4",
						"Doors|Panel 7|50.0|40.0|71.4",
					}, Stored(project, "Grp, SampleName, A1Value, A2Value, A3Value"));
					Assert.Equal(5, Grid.Rows.Count);
					var display = Field<DallaLio.lorsaTecAngleDisplay>(mMain, "ctlAngleDisp2");
					Assert.Contains(display.DisplayValue.Controls.Find("lblBigNumber", true), c => c.Text == "40.0");

					// a continuous run of 30 stopped with Cancel after its first measurement
					Field<RadioButton>(mMain, "btnContinous").Checked = true;
					Field<Infragistics.Win.UltraWinEditors.UltraNumericEditor>(mMain, "ctlNumbers").Value = 30;
					Menu("Measurement");
					WaitFor(() => ProjectData.Rows.Count >= 6, "first measurement of the run");
					Call(mMain, "btnCancelMaes_Click", null, EventArgs.Empty);
					int stopped = ProjectData.Rows.Count;
					Stopwatch idle = Stopwatch.StartNew();
					WaitFor(() => idle.ElapsedMilliseconds > 3000, "pause");
					Assert.Equal(stopped, ProjectData.Rows.Count);
					Assert.True(Field<Button>(mMain, "btnMeasure").Enabled);
				}
			});
		}

		// The grid's commands on a selected row: not stored / stored again, its detail
		// edited, deleted from the menu and with the Delete key.
		[Fact]
		public void Grid_StoreDontStoreEditAndDelete()
		{
			Run(() =>
			{
				using (StandInHead head = StandInHead.Start("1120", "cp2110"))
				{
					Start();
					string project = NewProject("Grid");
					Measure(1);
					Measure(2);
					Measure(3);

					SelectRow(2);
					Menu("GridDontStoreMeasurementInDB");
					Assert.Equal(new[] { "1", "3" }, Stored(project, "ID"));
					SelectRow(2);
					Menu("GridStoreMeasurementInDB");
					Assert.Equal(new[] { "1", "2", "3" }, Stored(project, "ID"));

					SelectRow(3);
					WhenShown<RaldaZa.lorsaTecEditMeasDetail>(edit =>
					{
						Field<TextBox>(edit, "txtSampleName").Text = "Bonnet";
						Field<TextBox>(edit, "txtRemark").Text = "scratch";
						Click(edit, "btnOK");
					});
					Menu("GridEditMeasurement");
					Check();
					Assert.Equal(new[] { "1||", "2||", "3|Bonnet|scratch" }, Stored(project, "ID, SampleName, Remark"));

					SelectRow(1);
					Answer(DialogResult.Yes);
					Menu("GridDeleteMeasurements");
					Check();
					Assert.Equal(new[] { "2", "3" }, Stored(project, "ID"));

					SelectRow(2);
					Answer(DialogResult.Yes);
					Control view = Grid.Controls.OfType<DataGridView>().First();
					Call(view, "OnKeyDown", new KeyEventArgs(Keys.Delete));
					Application.DoEvents();
					Check();
					Assert.Equal(new[] { "3" }, Stored(project, "ID"));
					Assert.Equal(1, Grid.Rows.Count);
				}
			});
		}

		// Edit > Delete Group opens the group viewer; a group renamed there is stored on OK.
		[Fact]
		public void Groups_RenameAGroup()
		{
			Run(() =>
			{
				using (StandInHead head = StandInHead.Start("1120", "cp2110"))
				{
					Start();
					string project = NewProject("Groups");
					Measure(1);
					Field<Control>(mMain, "cmbGroups").Text = "Roof";
					Measure(2);

					WhenShown<RaldaZa.cZEDBGroupViewer>(viewer =>
					{
						ListView groups = Field<ListView>(viewer, "lstGroups");
						Assert.Equal(new[] { "<default>", "Roof" }, groups.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray());
						groups.Items.Cast<ListViewItem>().First(i => i.Text == "Roof").Selected = true;
						Application.DoEvents();
						Input("Bonnet");
						Click(viewer, "btnRenameGroup");
						Click(viewer, "btnOK");
					});
					Menu("Delete Group");
					Check();
					Assert.Equal(new[] { "<default>", "Bonnet" }, Stored(project, "Grp"));
				}
			});
		}

		// A reference made in Manage References, picked in the references pane: its
		// ranges are shown there and stored with the next measurement.
		[Fact]
		public void References_ManagePickAndRangesShown()
		{
			Run(() =>
			{
				using (StandInHead head = StandInHead.Start("1120", "cp2110"))
				{
					Start();
					string project = NewProject("Refs");
					WhenShown<RaldaZa.lorsaTecReferenceViewer>(viewer =>
					{
						Click(viewer, "btnNew");
						Field<TextBox>(viewer, "txtName").Text = "Black";
						var a1 = Field<DallaLio.lorsaTecReferenceDetailDetail>(viewer, "ctlA1");
						a1.Value = 90;
						a1.UpperRange = 2;
						a1.LowerRange = 3;
						Click(viewer, "btnSave");
					});
					Menu("ManageReferences");
					Check();

					var select = Field<Infragistics.Win.UltraWinEditors.UltraComboEditor>(mMain, "cmbReferenceSelect");
					select.SelectedItem = select.Items.Cast<Infragistics.Win.ValueListItem>().First(i => "Black".Equals(i.DataValue));
					Application.DoEvents();
					var ranges = Field<DallaLio.lorsaTecDisplayRanges>(mMain, "ctlA1DisplayRanges");
					Assert.Equal("90", ranges.txtMidRange.Text);
					Assert.Equal("2", ranges.txtUpperRange.Text);
					Assert.Equal("3", ranges.txtLowerRange.Text);

					Measure(1);
					Assert.Equal(new[] { "93.2|2.0|90.0|3.0" }, Stored(project, "A1Value, A1UpperRange, A1MidRange, A1LowerRange"));
				}
			});
		}

		// Action > Calibration on a 1120: the standard values entered, calibrated and
		// accepted; the head keeps the new standard values.
		[Fact]
		public void UserCalibration1120_CalibratesAndAcceptsOnTheStandard()
		{
			Run(() =>
			{
				using (StandInHead head = StandInHead.Start("1120", "cp2110"))
				{
					head.Send("standard 1");
					Start();
					NewProject("Cal");
					string[] deviations = null;
					WhenShown<RaldaZa.lorsaTecCalibrationWiz>(wiz =>
					{
						Field<TextBox>(wiz, "ctlStandA1Val").Text = "93.0";
						Field<TextBox>(wiz, "ctlStandA2Val").Text = "88.0";
						Field<TextBox>(wiz, "ctlStandA3Val").Text = "71.0";
						Click(wiz, "btnNext");
						deviations = new[] { "lblDevA1Res", "lblDevA2Res", "lblDevA3Res" }.Select(l => Field<Label>(wiz, l).Text).ToArray();
						Click(wiz, "btnNext");
					});
					Menu("Calibrate");
					Check();

					Assert.Equal(new[] { "-0.2%", "-0.6%", "-0.6%" }, deviations);
					// the factory standard values (tenths of GU) are kept in the head
					Assert.Equal("930", ZEUtility.GlobalCommunication.GetFlash(125)[3]);
					Assert.Equal("880", ZEUtility.GlobalCommunication.GetFlash(225)[3]);
					Assert.Equal(93.0, ZEUtility.GlobalHeads.ActiveHead.A1.CalStandValue, 3);
				}
			});
		}

		// Action > Calibration on a 1110 (CP210x): the same wizard has the head calibrate
		// itself on the entered standard values.
		[Fact]
		public void UserCalibration1110_HeadCalibratesItselfOnTheStandard()
		{
			WithCp210xDriver(() =>
			{
				Run(() =>
				{
					using (StandInHead head = StandInHead.Start("1110", "cp210x"))
					{
						head.Send("standard 1");
						Start();
						NewProject("Cal1110");
						string[] deviations = null;
						WhenShown<RaldaZa.lorsaTecCalibrationWiz>(wiz =>
						{
							Field<TextBox>(wiz, "ctlStandA1Val").Text = "92.0";
							Field<TextBox>(wiz, "ctlStandA2Val").Text = "88.5";
							Field<TextBox>(wiz, "ctlStandA3Val").Text = "71.4";
							Click(wiz, "btnNext");
							deviations = new[] { "lblDevA1Res", "lblDevA2Res", "lblDevA3Res" }.Select(l => Field<Label>(wiz, l).Text).ToArray();
							Click(wiz, "btnNext");
						});
						Menu("Calibrate");
						Check();

						// the head's answer: its reading against the target, x10000, shown in percent
						Assert.Equal(3, deviations.Length);
						Assert.All(deviations, d => Assert.EndsWith("%", d));
						Assert.Equal("920", ZEUtility.GlobalCommunication.GetFlash(125)[3]);
					}
				});
			});
		}

		// With automatic calibration on (the head does not ignore its standard), placing
		// the head on its standard opens the calibration wizard.
		[Fact]
		public void UserCalibration_OpensWhenTheHeadIsPlacedOnItsStandard()
		{
			Run(() =>
			{
				using (StandInHead head = StandInHead.Start("1120", "cp2110"))
				{
					Start();
					NewProject("OnStd");
					ZEUtility.GlobalHeads.ActiveHead.IgnoreStd = false;
					bool shown = false;
					WhenShown<RaldaZa.lorsaTecCalibrationWiz>(wiz => shown = true);
					head.Send("standard 1");
					WaitFor(() => shown, "calibration wizard");
					Check();
				}
			});
		}

		// The 1130 (HID) gets its own calibration wizard; it calibrates on the head's
		// standard and accepts.
		[Fact]
		public void UserCalibration1130_CalibratesAndAccepts()
		{
			Run(() =>
			{
				using (StandInHead head = StandInHead.Start("1130", "hid"))
				{
					// no unit switch from % to GU pending (1561), so no calibration reminder at the start
					head.Send("set 1561 -1");
					head.Send("standard 1");
					Start();
					NewProject("Cal1130");
					Assert.Equal(Codes.VersionIDs.VERSIONID_1130, ZEUtility.GlobalHeads.ActiveHead.USBDevice.VersionID);
					bool accepted = false;
					WhenShown<RaldaZa.lorsaTecCalibrationWiz1130>(wiz =>
					{
						Click(wiz, "btnNext");
						Click(wiz, "btnNext");
						accepted = wiz.DialogResult == DialogResult.OK || !wiz.Visible;
					});
					Menu("Calibrate");
					Check();
					Assert.True(accepted);
				}
			});
		}

		// Administration > Factory Calibration on a 1120 (4384): the BAM value asked,
		// the head adjusted and calibrated on its working standard, the summary shown; the device
		// report is exported as .xls and .xml.
		[Fact]
		public void FactoryCalibration1120_SummaryAndDeviceReport()
		{
			Run(() =>
			{
				using (StandInHead head = StandInHead.Start("1120", "cp2110"))
				{
					head.Send("standard 1");
					Start(23);
					string report = Path.Combine(mDir, "report.xls");
					string summary = null;
					WhenShown<RaldaZa.lorsaTecFactCalibrationWiz>(wiz =>
					{
						Field<CheckBox>(wiz, "chk_A1").Checked = true;
						Input("93.0");
						Answer(DialogResult.OK);
						WhenShown<RaldaZa.lorsaTecFactCalSummary>(sum => summary = string.Join("|", sum.Controls.Cast<Control>().SelectMany(All).Select(c => c.Text)));
						Click(wiz, "btnGo");

						Field<CheckBox>(wiz, "chkOpenExcel").Checked = false;
						WhenShown<Form>(dialog =>
						{
							dialog.Controls.Cast<Control>().SelectMany(All).OfType<ComboBox>().First(c => c.Text == "112000017").Text = report;
							dialog.Controls.Cast<Control>().SelectMany(All).OfType<Button>().First(b => b.Text.Contains("Save")).PerformClick();
						}, "DialogForm");
						Click(wiz, "btnExport");
					});
					Menu("FactoryCalibration");
					Check();

					Assert.NotNull(summary);
					Assert.True(File.Exists(report));
					Assert.True(File.Exists(Path.ChangeExtension(report, ".xml")));
				}
			});
		}

		// On a 1110 (4368, over CP210x) Factory Calibration opens the 1110's wizard: the
		// amplifier gain is set on the BAM standard, the head calibrated on its working standard
		// and the summary shown.
		[Fact]
		public void FactoryCalibration1110_GainSetAndSummary()
		{
			WithCp210xDriver(() =>
			{
				Run(() =>
				{
					using (StandInHead head = StandInHead.Start("1110", "cp210x"))
					{
						head.Send("standard 1");
						Start(23);
						Assert.Equal(Codes.VersionIDs.VERSIONID_1110, ZEUtility.GlobalHeads.ActiveHead.USBDevice.VersionID);
						string[] summary = null;
						WhenShown<RaldaZa.lorsaTecFactCalibrationWiz1110>(wiz =>
						{
							Field<CheckBox>(wiz, "chk_A1").Checked = true;
							Input("93.0");
							Answer(DialogResult.OK);
							WhenShown<RaldaZa.lorsaTecFactCalSummary>(sum => summary = All(sum).Select(c => c.Text).ToArray());
							Click(wiz, "btnGo");
						});
						Menu("FactoryCalibration");
						Check();

						Assert.NotNull(summary);
						// the gain that brings the reading onto the BAM value (93.2 GU read at the factory gain 77)
						Assert.Equal("77", ZEUtility.GlobalCommunication.GetFlash(140)[3]);
					}
				});
			});
		}

		/// <summary>GlossTools scans CP210x heads only when the driver's uninstall entry is there: made for the test, removed after unless it was there.</summary>
		private static void WithCp210xDriver(Action test)
		{
			using (new Cp210xDriver())
			{
				test();
			}
		}
	}
}

using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DallaLio;
using DordaVik;
using Infragistics.Win.UltraWinChart;
using Xunit;
using ZenviNex;

namespace Program.Tests
{
	/// <summary>
	/// The angle display's value and graph parts, fed from a fresh measurement file the way
	/// GTMain feeds them: per-angle views sorted by ID, filtered to a group, with the group's
	/// statistics computed by lorsaTecDataBase.
	/// </summary>
	public class DallaLioTests : IDisposable
	{
		private readonly string mDir;
		private readonly Form mForm = new Form();
		private readonly lorsaTecAngleDisplay mDisplay = new lorsaTecAngleDisplay();
		private lorsaTecDataBase mDB;

		public DallaLioTests()
		{
			mDir = Path.Combine(Path.GetTempPath(), "dallalio-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(mDir);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mDir);

			// GTMain hosts each angle display in a dock pane inside the main window.
			var pane = new Panel();
			mForm.Controls.Add(pane);
			pane.Controls.Add(mDisplay);
		}

		public void Dispose()
		{
			mForm.Dispose();
			if (mDB != null)
			{
				mDB.CloseConnection();
			}
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			Directory.Delete(mDir, true);
		}

		/// <summary>
		/// A copy of the shipped template holding the given A1 values (in that order) for group G1,
		/// with A1 ranges 88 / 95 / 100 and A2, A3 values, and one row of group G2.
		/// </summary>
		private void OpenMeasurements(double[] a1Values, int[] errors)
		{
			var settings = new lorsaTecAppSettings();
			Assert.True(settings.LoadData("AppSettings.xml"));
			ZEUtility.GlobalAppSettings = settings;
			ZEUtility.GlobalExceptionHandler = new lorsaTecExceptionHandler(new lorsaTecCulture());
			File.Copy(mDir + "/Telsadex/GlossTools/" + settings.Path.DBPth + settings.Path.DBTemplateFile, mDir + "/Project.mdb");
			mDB = new lorsaTecDataBase();
			Assert.True(mDB.OpenConnection(mDir + "/", "Project.mdb", "mdb"));
			ZEUtility.GlobalDataBase = mDB;

			mDB.FillDSFromDB("", "");
			for (int i = 0; i < a1Values.Length; i++)
			{
				AddRow("G1", i + 1, a1Values[i], errors[i]);
			}
			AddRow("G2", 1, 50, 0);
			mDB.UpdateDB();
			mDB.AcceptChanges();

			mDB.FillDSFromDB("", "");
			mDB.A1FilteredData.Sort = "ID";
			mDB.A2FilteredData.Sort = "ID";
			mDB.A3FilteredData.Sort = "ID";
			string cond = "Grp = 'G1'";
			mDB.FilteredData.RowFilter = cond;
			mDB.A1FilteredData.RowFilter = "A1Value >= 0 AND " + cond;
			mDB.A2FilteredData.RowFilter = "A2Value >= 0 AND " + cond;
			mDB.A3FilteredData.RowFilter = "A3Value >= 0 AND " + cond;
			mDB.ComputeStatistics("G1", cond);
		}

		private void AddRow(string group, int seed, double a1, int error)
		{
			DataRow row = mDB.ProjectData.Tables[0].NewRow();
			row["SerialID"] = "112000017";
			row["Grp"] = group;
			row["Sequence"] = "001";
			row["GrpSeed"] = seed;
			row["Error"] = error;
			row["FavoriteAngle"] = 1;
			row["A1Value"] = a1;
			row["A1UpperRange"] = 100;
			row["A1MidRange"] = 95;
			row["A1LowerRange"] = 88;
			row["A2Value"] = 60;
			row["A2UpperRange"] = 65;
			row["A2MidRange"] = 60;
			row["A2LowerRange"] = 55;
			row["A3Value"] = 30;
			row["A3UpperRange"] = 35;
			row["A3MidRange"] = 30;
			row["A3LowerRange"] = 25;
			row["Save"] = true;
			mDB.ProjectData.Tables[0].Rows.Add(row);
		}

		/// <summary>As GTMain sets up and refreshes the A1 display after a measurement.</summary>
		private lorsaTecValue ShowA1()
		{
			mDisplay.AngleDesignator = "A1";
			mDisplay.DisplayGraph.DataSource = mDB.A1FilteredData;
			mDisplay.DisplayValue.DataSource = mDB.A1FilteredData;
			mDisplay.DisplayValue.TableStatistics = mDB.ProjectData.Tables["Statistics"];
			mDisplay.DisplayValue.ValueDisplayStyle = 0;
			mDisplay.DisplayValue.ShowUpperAndLowerRange = true;
			mDisplay.ValueDispModeText = new[] { "Single value", "Average", "Difference" };
			mDisplay.UpdateDisplayValues();
			return mDisplay.DisplayValue;
		}

		private static string Text(Control control, string name)
		{
			return control.Controls.Find(name, true)[0].Text;
		}

		[Fact]
		public void Value_ShowsTheRowWithItsGroupsStatisticsTintedByTheRange()
		{
			OpenMeasurements(new[] { 90.0, 92.0, 101.0 }, new[] { 0, 0, 0 });
			lorsaTecValue value = ShowA1();

			// the latest row, above its upper range
			Assert.Equal("101.0", Text(value, "lblBigNumber"));
			Assert.Equal("3", Text(value, "lblCount"));
			Assert.Equal("94.3", Text(value, "lblAverage"));
			Assert.Equal("6.0", Text(value, "lblReferenceDifference"));
			Assert.Equal("90.0", Text(value, "lblMin"));
			Assert.Equal("101.0", Text(value, "lblMax"));
			Assert.Equal("4.8", Text(value, "lblSigma"));
			Assert.Equal(Color.FromArgb(255, 200, 200), value.BackColor);

			// a row picked in the chart, inside its range
			int firstID = Convert.ToInt32(mDB.A1FilteredData[0]["ID"]);
			value.UpdateValueValues(firstID);
			Assert.Equal("90.0", Text(value, "lblBigNumber"));
			Assert.Equal(Color.FromArgb(200, 255, 200), value.BackColor);
		}

		[Fact]
		public void Value_ShowsOverflowOnlyForItsOwnAnglesBit()
		{
			// bit 0 flags A1, bit 8 flags A2
			OpenMeasurements(new[] { 90.0, 92.0 }, new[] { 256, 1 });
			lorsaTecValue value = ShowA1();
			Assert.Equal("OVERFLOW", Text(value, "lblBigNumber"));

			value.UpdateValueValues(Convert.ToInt32(mDB.A1FilteredData[0]["ID"]));
			Assert.Equal("90.0", Text(value, "lblBigNumber"));
		}

		[Fact]
		public void Graph_PlotsTheValueAndRangeColumnsOfItsAngle()
		{
			OpenMeasurements(new[] { 90.0, 92.0, 101.0 }, new[] { 0, 0, 0 });
			DataView[] views = { mDB.A1FilteredData, mDB.A2FilteredData, mDB.A3FilteredData };
			for (int angle = 1; angle <= 3; angle++)
			{
				string a = "A" + angle;
				var display = new lorsaTecAngleDisplay();
				display.AngleDesignator = a;
				display.DisplayGraph.DataSource = views[angle - 1];
				var chart = (UltraChart)display.DisplayGraph.Controls.Find("ctlChart", true)[0];

				display.DisplayGraph.ShowUpperAndLowerRange = true;
				Assert.Equal(new[] { a + "Value", a + "UpperRange", a + "LowerRange" }, Plotted(chart));

				display.DisplayGraph.ShowUpperAndLowerRange = false;
				Assert.Equal(new[] { a + "Value" }, Plotted(chart));
				display.Dispose();
			}
		}

		[Fact]
		public void Graph_ClickedPointGivesTheMeasurementIDOfItsRow()
		{
			OpenMeasurements(new[] { 90.0, 92.0, 101.0 }, new[] { 0, 0, 0 });
			mDisplay.AngleDesignator = "A1";
			mDisplay.DisplayGraph.DataSource = mDB.A1FilteredData;
			int clicked = -1;
			mDisplay.DisplayGraph.ChartValueClicked += id => clicked = id;

			// the chart reports the clicked point by its row in the view (sorted by ID)
			var chart = (UltraChart)mDisplay.DisplayGraph.Controls.Find("ctlChart", true)[0];
			var handler = (Infragistics.UltraChart.Shared.Events.ChartDataClickedEventHandler)typeof(UltraChart)
				.GetField("ChartDataClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(chart);
			handler(chart, new Infragistics.UltraChart.Shared.Events.ChartDataEventArgs(1, 18, 92.0));

			Assert.Equal(Convert.ToInt32(mDB.A1FilteredData[1]["ID"]), clicked);
		}

		private static string[] Plotted(UltraChart chart)
		{
			return chart.Data.DataSource.Table.Columns.Cast<DataColumn>()
				.Where(c => !chart.Data.excludedColumns.Contains(c.Ordinal))
				.Select(c => c.ColumnName).ToArray();
		}
	}
}

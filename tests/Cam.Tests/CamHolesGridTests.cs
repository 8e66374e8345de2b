using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALLENEX.Applications.Cam;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Shared.Utility;
using Xunit;

namespace Cam.Tests
{
	/// <summary>The holes grid of jobs C10 and C3, typed into below the licence-checked form: on a CamContainerControl in a plain form.</summary>
	public sealed class CamHolesGridTests : IDisposable
	{
		private readonly Form _host = new Form { Size = new Size(1200, 800) };
		private readonly CamContainerControl _container = new CamContainerControl { Dock = DockStyle.Fill };

		public CamHolesGridTests()
		{
			_host.Controls.Add(_container);
			// Loaded before the first show: the shown 2D tab makes the holes grid editable, which CamForm does on each load.
			_container.CamControl.LoadCamFile(CamJobTests.Sample);
			_host.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			_host.Dispose();
		}

		private DataGridView Cells
		{
			get { return (DataGridView)typeof(Infragistics.Win.UltraWinGrid.UltraGridBase).GetField("_view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_container.HolesViewControl.Grid); }
		}

		[Fact]
		public void C10_AClickIn2DAfterAHolesGridEditDeselectsTheEditedHole()
		{
			HoleView hole = _container.CamControl.PieceView.Holes[0];
			Cells.CurrentCell = Cells.Rows[1].Cells[(int)HolesViewControl.HoleColumn.Diameter];
			Cells.BeginEdit(true);
			Cells.EditingControl.Text = "26";
			Cells.EndEdit();
			Assert.Equal(26.0, (double)hole.Diameter);
			Assert.True(hole.Selected);

			// A click on an empty place of the 2D view with the selection tool.
			_container.CamControl.ActiveUserTool.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			_container.CamControl.ActiveUserTool.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			Assert.False(hole.Selected);
		}

		[Fact]
		public void TheHolesGridShowsARearWebHoleOfAJoistFromTheTopAsOnABeam()
		{
			// The sample beam turned into a rolled steel joist with a hole 80 up its rear web.
			List<string> lines = File.ReadAllLines(CamJobTests.Sample).Select(l => l == "  I" ? "  RSJ" : l).ToList();
			lines.Insert(lines.IndexOf("EN"), "  h    300.00u    80.00  22.00   0.00");
			string joist = Path.Combine(Path.GetTempPath(), "Joist" + Guid.NewGuid().ToString("N") + ".nc1");
			File.WriteAllLines(joist, lines);
			try
			{
				_container.CamControl.LoadCamFile(joist);
				Application.DoEvents();
				var row = _container.HolesViewControl.Grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Single(r => (FaceType)r.Cells[(int)HolesViewControl.HoleColumn.FaceType].Value == FaceType.WebRear);
				Assert.Equal(303.4 - 80.0, (double)(Length)row.Cells[(int)HolesViewControl.HoleColumn.Y].Value, 6);
			}
			finally
			{
				File.Delete(joist);
			}
		}

		[Fact]
		public void C3_TheHolesGridShowsImperialUnitsAfterTheSwitch()
		{
			_container.Units = UnitsOfMeasurement.Imperial;
			Application.DoEvents();
			Assert.Equal(_container.HolesViewControl.Grid.Rows[0].Cells[(int)HolesViewControl.HoleColumn.Diameter].Text, Cells.Rows[1].Cells[(int)HolesViewControl.HoleColumn.Diameter].Value);
			Assert.Contains("\"", (string)Cells.Rows[1].Cells[(int)HolesViewControl.HoleColumn.Diameter].Value);
		}
	}
}

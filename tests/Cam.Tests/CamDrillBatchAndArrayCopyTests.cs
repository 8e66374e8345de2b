/*
 * Three independent checks on one copy of a sample piece file, placed in a fresh temp folder per
 * test: the depth of the web holes in the loaded 3D solid model, a command-line batch run through
 * the main form, and the row count of the array copy dialog after its text is cleared. Dispose
 * closes the form only the batch test opens, deletes the folder with its contents, and then runs
 * the shared dialog check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALLENEX.Applications.Cam;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Forms;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using Xunit;

namespace Cam.Tests
{
	/// <summary>
	/// The drilled hole solids of the 3D view (C1), the command-line batch with an extend
	/// operation (C17) and the array copy counts (C9).
	/// </summary>
	public sealed class CamDrillBatchAndArrayCopyTests : IDisposable
	{
		private readonly string _dir = Path.Combine(Path.GetTempPath(), "CamDrill" + Guid.NewGuid().ToString("N"));
		private CamForm _form;

		public CamDrillBatchAndArrayCopyTests()
		{
			Directory.CreateDirectory(_dir);
			// The copy is named beam.nc1 so the batch's "*.nc1" pattern picks it up and its output
			// is named "Z_beam.cam".
			File.Copy(CamJobTests.Sample, Path.Combine(_dir, "beam.nc1"));
		}

		public void Dispose()
		{
			if (_form != null && !_form.IsDisposed)
			{
				_form.Dispose();
			}
			Directory.Delete(_dir, true);
			StruWalker.Tests.Dialogs.Check();
		}

		[Fact]
		public void C1_AWebHoleIsDrilledThroughTheWholeWebThickness()
		{
			PieceView piece = PieceView.LoadCamFile(Path.Combine(_dir, "beam.nc1"), false, false);
			List<BrepHole> webHoles = piece.SolidModel.BrepHoles.Where(h => h.HoleView.Face == FaceType.WebFront).ToList();
			// The sample has exactly two holes on the front web.
			Assert.Equal(2, webHoles.Count);
			foreach (BrepHole hole in webHoles)
			{
				Box box = hole.BrepSolid.GetBoundingBox();
				Vector3 size = box.MaxPoint - box.MinPoint;
				// The sample's web is 6.0 thick; the hole is 22 across.
				Assert.Equal(6.0, Math.Min(size.X, Math.Min(size.Y, size.Z)), 3);
			}
		}

		[Fact]
		public void C17_CommandLineSelectActionAndLengthExtendTheWrittenPiece()
		{
			string outPath = Path.Combine(_dir, "out");
			Directory.CreateDirectory(outPath);
			string key, piece;
			// Every option is a "key=value" argument; the parsed groups, key and piece are what
			// the form is built from.
			List<List<string>> groups = Program.ParseArguments(new[] { "in=" + _dir + "/*.nc1", "outtype=.cam", "outprefix=Z_", "outpath=" + outPath,
				"select=dimensions", "action=extendright", "length=500" }, out key, out piece);
			_form = new CamForm(key, groups);
			_form.Show();
			// Pending messages are processed once so that the shown form's batch has written its
			// output before the file is read.
			Application.DoEvents();
			// 6500 is the sample's 6000 length extended right by length=500.
			Assert.Equal(6500.0, PieceView.LoadCamFile(Path.Combine(outPath, "Z_beam.cam"), false, false).PieceLength);
		}

		[Fact]
		public void C9_AClearedArrayCopyCountReadsAsOne()
		{
			using (ArrayCopyForm form = new ArrayCopyForm(new CamControl { Units = UnitsOfMeasurement.Metric }))
			{
				// The editor is a private field, read by reflection to reach its inner text box.
				Control rows = (Control)typeof(ArrayCopyForm).GetField("mNumRowsNumericEditor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				form.Show();
				// Emptied as the user does, in the editor's text box.
				rows.Controls[0].Controls.OfType<TextBox>().Single().Text = "";
				// A cleared count is read as one row, not zero.
				Assert.Equal(1, form.NumRows);
			}
		}
	}
}

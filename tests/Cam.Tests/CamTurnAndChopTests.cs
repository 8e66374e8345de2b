/*
 * Hosts the container control on a bare 1200 x 800 form instead of the main form and loads a DSTV
 * file written fresh for each test, removing both on dispose. State turns the piece into text:
 * holes, each face's outline vertices, and the real notch patterns at each end. This lets two ways
 * of turning the piece be compared as strings. Type sets a private numeric box of the chop/extend
 * pane by reflection, the way a typed value would.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALLENEX.Applications.Cam;
using TALLENEX.Applications.Cam.Controls;
using Xunit;

namespace Cam.Tests
{
	/// <summary>
	/// Turning (C14) and chopping (C13) an IPE300 4400 long with a square notch at the right end of
	/// the bottom flange, a web hole and a top-flange slot, driven below the licence-checked form.
	/// </summary>
	public sealed class CamTurnAndChopTests : IDisposable
	{
		private readonly string _file = Path.Combine(Path.GetTempPath(), "CamTurn" + Guid.NewGuid().ToString("N") + ".nc1");
		private readonly Form _host = new Form { Size = new Size(1200, 800) };
		private readonly CamContainerControl _container = new CamContainerControl { Dock = DockStyle.Fill };

		public CamTurnAndChopTests()
		{
			// The outline runs round the web with a 100 x 50 corner cut out at the far end (x 4300
			// to 4400, y 0 to 50); the BO block adds a 22 hole and a slot.
			File.WriteAllText(_file, string.Join("\r\n", "ST", "** IPE300", "  P1", "  D1", "  1", "  B2", "  S275", "  1", "  IPE300", "  I",
				"  4400.00", "  300.00", "  150.00", "  10.70", "  7.10", "  15.00", "  42.20", "  1.16", "  0.00", "  0.00", "  0.00", "  0.00",
				"AK", "  v      0.00u     0.00   0.00", "      4300.00      0.00   0.00", "      4300.00     50.00   0.00", "      4400.00     50.00   0.00",
				"      4400.00    300.00   0.00", "         0.00    300.00   0.00", "         0.00      0.00   0.00",
				"BO", "  v    700.00u    80.00  22.00   0.00", "  o    500.00     40.00  18.00   0.00l  60.00   0.00   0.00", "EN", ""));
			// The host is shown before the file loads, and DoEvents runs queued messages, so each
			// test starts from a laid-out view.
			_host.Controls.Add(_container);
			_host.Show();
			_container.CamControl.LoadCamFile(_file);
			Application.DoEvents();
		}

		public void Dispose()
		{
			_host.Dispose();
			File.Delete(_file);
		}

		private PieceView Piece
		{
			get { return _container.CamControl.PieceView; }
		}

		/// <summary>The holes, every face's outline and the notches, as text.</summary>
		private string State()
		{
			// Enumerable.Range(1, 4) casts 1 to 4 to FaceType. Each face's vertex strings are
			// sorted, so outlines holding the same points in another order or from another start
			// vertex compare equal; holes keep list order.
			return string.Join("\n", Piece.Holes.Select(h => h.Face + " " + h.Position + " " + h.SlotEndPosition)
				.Concat(Enumerable.Range(1, 4).Select(f => (FaceType)f + " " + string.Join(" ", Piece.GetProfileView((FaceType)f).SolidGeometry.Vertices.Select(v => v.Position.ToString()).OrderBy(v => v))))
				.Concat(new[] { CopeSide.Left, CopeSide.Right }.Select(side => side + " " + string.Join(",", Piece.Cope.GetSideParameters(side).CopeParameters.Where(c => !c.Pattern.IsNoneCutPattern()).Select(c => c.Pattern.ID)))));
		}

		/// <summary>Types a value into the chop/extend pane's box.</summary>
		private void Type(string box, decimal value)
		{
			((NumericUpDown)typeof(ChopExtendControl).GetField(box, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_container.ChopExtendControl)).Value = value;
		}

		[Fact]
		public void C14_RotateAboutMemberAxisEqualsWebPlaneThenFlangePlane()
		{
			// The about-axis result is recorded, then undone so the second route starts from the
			// loaded piece.
			_container.CamControl.RotateAboutMemberAxis();
			string aboutAxis = State();
			// Undo must succeed, or the web-plane and flange-plane turns would be applied to an
			// already turned piece.
			Assert.True(_container.CamControl.Undo());
			_container.CamControl.RotateInWebPlane();
			_container.CamControl.RotateInFlangePlane();
			// Equal text means the same holes, face outlines and notch ends after both routes.
			Assert.Equal(State(), aboutAxis);
		}

		[Fact]
		public void C13_TypedCrossedOriginsAreKeptApartSoTheChopStopsAtZeroLength()
		{
			// Values are typed while the chop/extend tool is active, and the selection tool is
			// selected again before the length is read.
			_container.CamControl.SelectUserTool(new ChopExtendTool());
			// The right origin (500) lies left of the left origin (3900), so the origins cross;
			// extending both ends by -7000 asks to cut away far more than the 4400 length, and the
			// piece must stop at exactly 0.
			Type("mRightOrigin", 500);
			Type("mLeftOrigin", 3900);
			Type("mExtendLeft", -7000);
			Type("mExtendRight", -7000);
			_container.CamControl.SelectUserTool(new SelectionTool());
			Assert.Equal(0.0, Piece.PieceLength);
		}
	}
}

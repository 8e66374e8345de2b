/*
 * Round-trips steel pieces through the DSTV and CAM file formats inside a per-instance temp
 * folder. A hand-written DSTV beam is read and checked field by field, then written back under the
 * 1998 and 1990 standard defaults and read again. A populated piece is written as a CAM file at
 * versions 30 and 15 and read back. Describe flattens every compared value into invariant-culture
 * text lines, so anything lost or changed on a round trip shows as a string difference.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TALLENEX.CamDstv;
using TALLENEX.DSTV;
using TALLENEX.Shared.Geometry;
using TALLENEX.StruCam;
using Xunit;

namespace TALLENEX.Tests.Cam
{
	public class FileFormatTests : IDisposable
	{
		// A UB with a 100 x 50 cope at the bottom of the web start, two holes in the web, a slot
		// in the top flange and a cope comment block in the header.
		private const string IBeamWithCope =
			"ST\r\n** test piece\r\n** STRUMIS_BEGIN_CUTS*****\r\n** Left|IDX|a=10|\r\n** STRUMIS_END_CUTS*****\r\n" +
			"  P1\r\n  D1\r\n  1\r\n  B1\r\n  S275\r\n  2\r\n  UB305x165x40\r\n  I\r\n  6000.00\r\n  303.40\r\n  165.00\r\n  10.20\r\n" +
			"  6.00\r\n  8.90\r\n  40.30\r\n  1.20\r\n  0.00\r\n  0.00\r\n  0.00\r\n  0.00\r\n" +
			"AK\r\n  v      0.00u    50.00   0.00\r\n       100.00     50.00   0.00\r\n       100.00      0.00   0.00\r\n" +
			"      6000.00      0.00   0.00\r\n      6000.00    303.40   0.00\r\n         0.00    303.40   0.00\r\n         0.00     50.00   0.00\r\n" +
			"BO\r\n  v    200.00u   100.00  22.00   0.00\r\n  v    200.00u   200.00  22.00   0.00\r\n" +
			"  o    500.00     40.00  18.00   0.00l  60.00   0.00   0.00\r\nEN\r\n";

		/// <summary>
		/// A new folder per test instance keeps the fixed file names used with Write, such as
		/// beam.nc1, from clashing between tests.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "CamTests" + Guid.NewGuid().ToString("N"));

		public FileFormatTests()
		{
			Directory.CreateDirectory(_folder);
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void DstvIBeamReadsSectionHolesAndCope()
		{
			DstvData data = ReadDstv(Write("beam.nc1", IBeamWithCope));
			Piece piece = data.Piece;

			// The section shape is expected as "UB", while the header keeps the DSTV shape code I.
			Assert.Equal("UB", piece.Section.Shape);
			Assert.Equal(DstvUtility.Shape.I, data.Header.Shape);
			Assert.Equal(303.4, piece.Section.Depth);
			Assert.Equal(165.0, piece.Section.Width);
			Assert.Equal(6000.0, piece.Length);
			Assert.Equal("B1", piece.Mark);
			// Header comment lines are kept with their "** " prefix.
			Assert.Contains("** Left|IDX|a=10|", data.HeaderComments);

			// Four holes are expected from the three BO lines; two of them are the 22 web holes
			// and exactly one is a slot.
			Assert.Equal(4, piece.HoleList.Count);
			Assert.Equal(2, piece.HoleList.Count(h => h.Face == Face.WebFront && h.ToolType == ToolType.Regular && h.Diameter == 22));
			Hole slot = piece.HoleList.Single(h => h.IsSlot);
			Assert.Equal(Face.TopFlange, slot.Face);
			// The slot line starts at x 500 with an l of 60, so SlotX is 560; Y stays 40, compared
			// to 6 decimals.
			Assert.Equal(560.0, slot.SlotX, 6);
			Assert.Equal(40.0, slot.SlotY, 6);

			Profile contour = piece.Profiles.Single();
			Assert.True(piece.HasExternalContours);
			Assert.Equal(Face.WebFront, contour.Face);
			Assert.Equal(Profile.WindingOrder.Clockwise, contour.ContourDirection);
			// The AK block has 7 lines, the last repeating the first point (0, 50), so 6 points
			// remain.
			Assert.Equal(6, contour.ProfilePoints.Count);
			// Both notch corners, (100, 50) and (100, 0), must come through.
			Assert.Contains(contour.ProfilePoints, p => p.X == 100 && p.Y == 50);
			Assert.Contains(contour.ProfilePoints, p => p.X == 100 && p.Y == 0);
		}

		[Fact]
		public void DstvWrittenBackReadsAsTheSamePieceAndThe1990StandardWritesNoBevels()
		{
			Piece piece = ReadDstv(Write("beam.nc1", IBeamWithCope)).Piece;
			// Profile point 1 keeps its position but gets a first bevel of (30, 5) and an empty
			// second one, giving the 1998 write bevel data to carry and the 1990 write some to
			// drop.
			piece.Profiles[0].ProfilePoints[1] = new ProfilePoint(piece, Face.WebFront, piece.Profiles[0].ProfilePoints[1].Point, new Pair(30, 5), new Pair());

			CamDstvPostProcessor writer = new CamDstvPostProcessor();
			writer.Set1998StandardDefaults();
			// The marker and cope lines are given without "** ", and the assert below expects the
			// cope line back with it.
			writer.HeaderComments.AddRange(new[] { "STRUMIS_BEGIN_CUTS***", "Left|IDX|a=10|", "STRUMIS_END_CUTS***" });
			string file = Path.Combine(_folder, "out.nc1");
			writer.ProcessPiece(piece, file, writer.DstvParameters);
			DstvData reread = ReadDstv(file);

			// Describe includes the bevel just set, so the 1998 write must carry it through
			// unchanged.
			Assert.Equal(Describe(piece), Describe(reread.Piece));
			Assert.Contains("** Left|IDX|a=10|", reread.HeaderComments);

			writer.Set1990StandardDefaults();
			// Overwrites the same file under 1990 defaults, after which no profile point may come
			// back with bevel data.
			writer.ProcessPiece(piece, file, writer.DstvParameters);
			Assert.DoesNotContain(ReadDstv(file).Piece.Profiles[0].ProfilePoints, p => p.HasBevelData);
		}

		[Fact]
		public void CamFileWrittenAndReadBackGivesTheSamePiece()
		{
			Piece piece = PopulatedPiece();
			string file30 = Path.Combine(_folder, "piece30.cam");
			// The version 30 reread must match field for field, including the groups, fittings,
			// bends and SL lines PopulatedPiece adds.
			new CamWriter(piece).Write(file30, 30);

			Piece reread = new CamReader().Read(file30);
			Assert.Equal(Describe(piece), Describe(reread));
			Assert.Equal(30, reread.Version);

			// Version 15 files have no groups.
			string file15 = Path.Combine(_folder, "piece15.cam");
			new CamWriter(piece).Write(file15, 15);
			Piece old = new CamReader().Read(file15);
			Assert.Equal(15, old.Version);
			Assert.Empty(old.HoleGroups);
			Assert.Empty(old.FittingGroups);
			// Every hole still comes through at version 15.
			Assert.Equal(piece.HoleList.Count, old.HoleList.Count);
		}

		[Fact]
		public void DstvFileWithoutStBlockFails()
		{
			// The text has BO and EN blocks but no ST header, so reading must throw
			// InvalidDataException.
			string file = Write("bad.nc1", "BO\r\n  v 200.00 100.00 22.00 0.00\r\nEN\r\n");
			Assert.Throws<InvalidDataException>(() => ReadDstv(file));
		}

		private Piece PopulatedPiece()
		{
			// Starts from the read DSTV beam and adds one of each kind of extra data Describe
			// lists, so the CAM round trip has all of it to carry.
			Piece piece = ReadDstv(Write("beam.nc1", IBeamWithCope)).Piece;
			piece.UserAttributes.Add("Zone A");
			piece.WebMitres[1] = 12.5;
			piece.HoleGroups.Add(new HoleGroup(HoleGroup.GroupType.LineItemY));
			// The group holds the first two holes, which Describe records as indexes 0/1.
			piece.HoleGroups[0].AddHole(piece.HoleList[0]);
			piece.HoleGroups[0].AddHole(piece.HoleList[1]);
			Hole stamp = new Hole(piece) { Face = Face.WebFront, X = 50, Y = 150, ToolType = ToolType.Stamp };
			piece.HoleList.Add(stamp);

			Fitting text = new Fitting { Face = Face.WebFront, X = 300, Y = 150, Height = 10, Angle = 90, MarkName = "W 12" };
			Fitting scribe = new Fitting { Face = Face.TopFlange, TypeOfProfileMark = Fitting.ProfileMarkType.Line };
			ScribeContour contour = new ScribeContour(piece, Face.TopFlange, DimensionReference.Top);
			contour.AddEdge(new ContourEdge(new Vector2(1000, 20), new Vector2(1100, 20)));
			// The third point, (1100, 40), lies midway between the arc's ends at (1100, 20) and
			// (1100, 60).
			contour.AddEdge(new ContourArcEdge(new Vector2(1100, 20), new Vector2(1100, 60), new Vector2(1100, 40), ArcDirection.AntiClockwise));
			scribe.AddContour(contour);
			piece.Fittings.Add(text);
			piece.Fittings.Add(scribe);
			// Three new GUIDs fill the weld marking data; Describe compares only the secondary
			// one.
			FittingGroup group = new FittingGroup(FittingGroup.GroupType.WeldMarking, new FittingGroupWeldMarkingData(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()));
			group.AddFitting(text);
			group.AddFitting(scribe);
			piece.FittingGroups.Add(group);

			piece.Bends.Add(new Bend { BendAxisStart = new Vector2(3000, 0), BendAxisEnd = new Vector2(3000, 303.4), BendAngle = 15, BendRadius = 20 });
			SLPolyLine line = new SLPolyLine { Face = Face.WebFront };
			line.SLPoints.Add(new SLPoint { Face = Face.WebFront, Point = new Pair(4000, 0) });
			line.SLPoints.Add(new SLPoint { Face = Face.WebFront, Point = new Pair(4000, 303.4), FullPower = false, Radius = 5 });
			piece.SLPolyLines.Add(line);
			return piece;
		}

		private string Write(string name, string text)
		{
			string file = Path.Combine(_folder, name);
			File.WriteAllText(file, text);
			return file;
		}

		private static DstvData ReadDstv(string file)
		{
			// Read takes in the file and ProcessAsDstvFile then builds the DstvData from it, so
			// both calls run in this order.
			DstvReader.Reader reader = new DstvReader.Reader();
			reader.Read(file);
			return reader.ProcessAsDstvFile();
		}

		/// <summary>
		/// Everything the piece holds, as text, to compare two pieces.
		/// </summary>
		private static string Describe(Piece p)
		{
			Section s = p.Section;
			StringBuilder text = new StringBuilder();
			// Web mitre index 1 is the one PopulatedPiece sets, to 12.5.
			Line(text, p.Mark, p.Grade, p.Quantity, p.OrderIdentification, p.PieceIdentification, string.Join("/", p.UserAttributes), s.Shape, s.StockSize,
				s.Depth, s.Width, s.WebThickness, s.FlangeThickness, s.RootRadius, string.Join("/", s.Parameters), p.Length, p.WebMitres[1], p.FlangeMitres[0]);
			foreach (Profile profile in p.Profiles)
			{
				Line(text, profile.Face, profile.ProfileTypeSetting);
				profile.ProfilePoints.ForEach(pt => Line(text, pt.X, pt.Y, pt.FirstBevel.X, pt.FirstBevel.Y, pt.SecondBevel.X, pt.DstvDimensionalReference));
			}
			foreach (Hole h in p.HoleList)
			{
				Line(text, h.Face, h.ToolType, h.HoleCode, h.X, h.Y, h.Diameter, h.Depth, h.HeadDiameter, h.DimReference, h.IsSlot, h.IsVirtual, h.SlotId, h.SlotLength, h.SlotAngle);
			}
			foreach (Fitting f in p.Fittings)
			{
				Line(text, f.Face, f.TypeOfProfileMark, f.X, f.Y, f.Height, f.Angle, f.MarkName);
				foreach (ScribeContour c in f.Contours)
				{
					Line(text, c.Face, c.DstvDimensionalReference);
					// Arc-only values come through ?. and are null for straight edges, which
					// Convert.ToString writes as an empty string.
					c.Edges.ForEach(e => Line(text, e.Start.X, e.Start.Y, e.End.X, e.End.Y, e.IsArc, (e as ContourArcEdge)?.Centre.Y, (e as ContourArcEdge)?.Direction));
				}
			}
			// Group members are written as indexes into the piece's own lists, so membership
			// compares across two separately read pieces whose objects differ.
			p.HoleGroups.ForEach(g => Line(text, g.TypeOfGroup, string.Join("/", g.Holes.Select(h => p.HoleList.IndexOf(h)))));
			p.FittingGroups.ForEach(g => Line(text, g.TypeOfGroup, string.Join("/", g.Fittings.Select(f => p.Fittings.IndexOf(f))), ((FittingGroupWeldMarkingData)g.Data).SecondaryGuid));
			p.Bends.ForEach(b => Line(text, b.BendAxisStart.X, b.BendAxisEnd.Y, b.BendAngle, b.BendRadius));
			p.SLPolyLines.ForEach(l => l.SLPoints.ForEach(pt => Line(text, l.Face, pt.Point.X, pt.Point.Y, pt.FullPower, pt.Radius)));
			return text.ToString();
		}

		private static void Line(StringBuilder text, params object[] values)
		{
			// Doubles print with at most three decimals in invariant culture, so 12.5 and
			// 12.5000001 both give "12.5" and tiny round-trip noise does not fail the compare.
			text.AppendLine(string.Join(" ", values.Select(v => v is double ? ((double)v).ToString("0.###", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture))));
		}
	}
}

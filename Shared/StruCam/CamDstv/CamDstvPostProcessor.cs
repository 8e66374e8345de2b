/*
 * Builds the text of a DSTV NC file for one piece in memory and writes it to disk in one call.
 * ProcessPiece fixes the block order: WriteHeader emits ST, then come outer and inner contours,
 * holes, stamp and texts, marking contours, bends and split lines, and finally EN. Every data line
 * is built by the Line and Values helpers, which add two leading spaces and a face letter and
 * format each number with two decimals in the invariant culture. HeaderComments must be filled
 * before ProcessPiece runs. Whether bevel values are written depends on the parameters argument,
 * not on the DstvParameters property.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TALLENEX.CamDstv.ParDstv;
using TALLENEX.DSTV;
using TALLENEX.Shared.Geometry;
using TALLENEX.StruCam;

namespace TALLENEX.CamDstv
{
	/// <summary>
	/// Writes a piece as a DSTV NC file, in the layout DstvReader.Reader reads: ST, AK, IK, BO,
	/// SI, KO/PU, KA, SL, EN. Header comments are written as "** " lines after ST.
	/// </summary>
	public class CamDstvPostProcessor
	{
		public CamDstvPostProcessor()
		{
			HeaderComments = new List<string>();
			DstvParameters = new DstvParameters();
		}

		/// <summary>
		/// Set by a host that runs this as a batch post processor rather than from the editor.
		/// </summary>
		public bool IsRunningAsPostProcessor { get; set; }

		public List<string> HeaderComments { get; private set; }
		public DstvParameters DstvParameters { get; private set; }

		public void Set1990StandardDefaults()
		{
			DstvParameters.NotchVersion = NotchVersion.Old;
			DstvParameters.WriteWeldPreparation = false;
		}

		public void Set1998StandardDefaults()
		{
			DstvParameters.NotchVersion = NotchVersion.New;
			DstvParameters.WriteWeldPreparation = true;
		}

		/// <summary>
		/// A tee is drawn turned 90 degrees in DSTV: its web faces map to flange faces and back.
		/// </summary>
		public static Face CamFaceToDstvTeeFace(Face face)
		{
			switch (face)
			{
				case Face.WebFront: return Face.TopFlange;
				case Face.TopFlange: return Face.WebFront;
				case Face.WebRear: return Face.BotFlange;
				case Face.BotFlange: return Face.WebRear;
				default: return face;
			}
		}

		public void ProcessPiece(Piece piece, string fileName, DstvParameters parameters)
		{
			List<string> lines = new List<string>();
			WriteHeader(piece, lines);

			// Any profile type other than INSIDE is written as an AK block, and each profile gets
			// its own block.
			foreach (Profile profile in piece.Profiles.Where(p => p.ProfileTypeSetting != Profile.ProfileType.INSIDE))
			{
				WriteProfile("AK", profile, parameters, lines);
			}
			foreach (Profile profile in piece.Profiles.Where(p => p.ProfileTypeSetting == Profile.ProfileType.INSIDE))
			{
				WriteProfile("IK", profile, parameters, lines);
			}

			// Virtual holes and the stamp are left out. A slot is written as a single line with
			// its length, and the reader rebuilds the virtual end hole from that line.
			List<Hole> holes = piece.HoleList.Where(h => !h.IsVirtual && !h.IsStamp).ToList();
			// The BO code is written only when at least one hole remains, so no empty block
			// appears.
			if (holes.Count > 0)
			{
				lines.Add("BO");
				holes.ForEach(h => lines.Add(HoleLine(h)));
			}

			List<Fitting> texts = piece.Fittings.Where(f => !string.IsNullOrEmpty(f.MarkName)).ToList();
			// Only the first stamp is written. It goes first in SI with angle 0 and height 10, so
			// the reader, which turns the first text equal to the piece identification into a
			// stamp, can find it again.
			Hole stamp = piece.HoleList.FirstOrDefault(h => h.IsStamp);
			if (texts.Count > 0 || stamp != null)
			{
				lines.Add("SI");
				if (stamp != null)
				{
					lines.Add(Line(stamp.Face, stamp.X, stamp.Y, 0, 10) + " " + StampText(piece));
				}
				texts.ForEach(f => lines.Add(Line(f.Face, f.X, f.Y, f.Angle, f.Height) + " " + f.MarkName));
			}

			foreach (Fitting fitting in piece.Fittings)
			{
				foreach (ScribeContour contour in fitting.Contours.OfType<ScribeContour>().Where(c => c.Edges.Count > 0))
				{
					// Each scribe contour with at least one edge gets its own block. Line marks
					// become PU and every other mark type becomes KO.
					WriteContour(fitting.TypeOfProfileMark == Fitting.ProfileMarkType.Line ? "PU" : "KO", contour, lines);
				}
			}

			if (piece.Bends.Count > 0)
			{
				lines.Add("KA");
				foreach (Bend bend in piece.Bends)
				{
					// Bends are always written on the front web face. A null radius is written as
					// 0, and the reader turns 0 back into null.
					lines.Add(Line(Face.WebFront, bend.BendAxisStart.X, bend.BendAxisStart.Y, bend.BendAxisEnd.X, bend.BendAxisEnd.Y, bend.BendAngle, bend.BendRadius ?? 0));
				}
			}

			foreach (SLPolyLine polyLine in piece.SLPolyLines)
			{
				// Each polyline gets its own SL block. FullPower is written as a fourth value of 1
				// or 0.
				lines.Add("SL");
				foreach (SLPoint point in polyLine.SLPoints)
				{
					lines.Add(Line(point.Face, point.Point.X, point.Point.Y, point.Radius, point.FullPower ? 1 : 0));
				}
			}

			lines.Add("EN");
			// Lines are joined with CRLF and the text ends with a CRLF. Any existing file at that
			// path is replaced.
			File.WriteAllText(fileName, string.Join("\r\n", lines) + "\r\n");
		}

		private void WriteHeader(Piece piece, List<string> lines)
		{
			string dstvCode;
			// A null or unknown shape gives the DSTV code "SO".
			DstvUtility.ConvertToDSTVShapeCode(piece.Section.Shape, out dstvCode);
			Section section = piece.Section;

			lines.Add("ST");
			// Comment lines sit directly after ST. The reader keeps "**" lines only until a second
			// block starts.
			HeaderComments.ForEach(c => lines.Add("** " + c));
			// Eight text values in the fixed order the reader reads, at indices 0 to 7. An empty
			// value becomes "-", which the reader maps back to an empty string.
			foreach (string value in new string[] { piece.OrderIdentification, piece.DrawingIdentification, piece.PhaseIdentification,
				StampText(piece), piece.Grade, piece.Quantity.ToString(), section.StockSize, dstvCode })
			{
				lines.Add("  " + (string.IsNullOrEmpty(value) ? "-" : value));
			}
			// Twelve numbers fill ST positions 8 to 19, which makes 20 lines in total. The two
			// zeros fill positions 14 and 15, which the reader skips. The mitres are read back
			// only because the block reaches 20 lines.
			foreach (double value in new double[] { piece.Length, section.Depth, section.Width, section.FlangeThickness, section.WebThickness,
				section.RootRadius, 0, 0, piece.WebMitres[0], piece.WebMitres[1], piece.FlangeMitres[0], piece.FlangeMitres[1] })
			{
				lines.Add("  " + DstvUtility.Format(value));
			}
		}

		private static string StampText(Piece piece)
		{
			// For example, an empty PieceIdentification with Mark "B12" gives "B12".
			return string.IsNullOrEmpty(piece.PieceIdentification) ? piece.Mark : piece.PieceIdentification;
		}

		/// <summary>
		/// One contour block; the first point is repeated at the end to close it.
		/// </summary>
		private static void WriteProfile(string code, Profile profile, DstvParameters parameters, List<string> lines)
		{
			lines.Add(code);
			// The points are copied first, so appending the closing point leaves the profile
			// itself unchanged.
			List<ProfilePoint> points = profile.ProfilePoints.ToList();
			if (points.Count > 0)
			{
				// The first point is repeated to close the contour. CloseProfiles in the reader
				// removes this repeat again.
				points.Add(points[0]);
			}
			foreach (ProfilePoint point in points)
			{
				// The radius is always 0 because the reader has already expanded arcs into points.
				// The dimension-reference letter is attached to x.
				string line = Line(profile.Face, DstvUtility.ReferenceToSuffix(point.DstvDimensionalReference), point.X, point.Y, 0);
				if (parameters.WriteWeldPreparation && point.HasBevelData)
				{
					// When weld preparation is on, the two bevel pairs are appended as four extra
					// values.
					line += Values(point.FirstBevel.X, point.FirstBevel.Y, point.SecondBevel.X, point.SecondBevel.Y);
				}
				lines.Add(line);
			}
		}

		/// <summary>
		/// Marking contour: the start point, then each edge's end with the arc radius (positive
		/// anticlockwise, negative clockwise, 0 for a line). Arcs over a half turn are split.
		/// </summary>
		private static void WriteContour(string code, ScribeContour contour, List<string> lines)
		{
			lines.Add(code);
			string suffix = DstvUtility.ReferenceToSuffix(contour.DstvDimensionalReference);
			// Uses Edges[0]; the caller passes only contours that have edges. The start point is
			// written with radius 0.
			lines.Add(Line(contour.Face, suffix, contour.Edges[0].Start.X, contour.Edges[0].Start.Y, 0));
			foreach (ContourEdge edge in contour.Edges)
			{
				ContourArcEdge arc = edge as ContourArcEdge;
				if (arc == null)
				{
					lines.Add(Line(contour.Face, suffix, edge.End.X, edge.End.Y, 0));
					continue;
				}

				// The signed radius is the distance from the start to the centre. For example,
				// centre (0,0), start (5,0) and a clockwise arc give -5.
				double radius = (arc.Start - arc.Centre).Length() * (arc.Direction == ArcDirection.AntiClockwise ? 1 : -1);
				// The reader's MakeEdge rebuilds each arc from two points and a radius as an arc
				// of at most a half turn. A longer sweep is therefore written as two halves
				// through its midpoint, both with the same radius.
				if (System.Math.Abs(arc.SweepRadians) > System.Math.PI)
				{
					Vector2 middle = arc.GetPositionAlongEdge(0.5);
					lines.Add(Line(contour.Face, suffix, middle.X, middle.Y, radius));
				}
				lines.Add(Line(contour.Face, suffix, edge.End.X, edge.End.Y, radius));
			}
		}

		/// <summary>
		/// Hole line; see DstvReader.Reader for the type letters.
		/// </summary>
		private static string HoleLine(Hole hole)
		{
			string line = Line(hole.Face, DstvUtility.ReferenceToSuffix(hole.DimReference), hole.X, hole.Y, hole.Diameter);
			// The depth is always written, with a null depth written as "0.00", and the type
			// letter follows it without a space.
			string depth = DstvUtility.Format(hole.Depth ?? 0);
			if (hole.IsSlot)
			{
				// Slot lines look like "0.00l 40.00 0.00 15.00": depth and letter, then length,
				// width 0 and angle. The reader takes the length from token 4 and the angle from
				// token 6.
				return line + " " + depth + (hole.ToolType == ToolType.SquareSlot ? "n" : "l") + Values(hole.SlotLength, 0, hole.SlotAngle);
			}
			switch (hole.ToolType)
			{
				case ToolType.CounterSunk:
				case ToolType.SpecialCountersink:
					// When there is no head diameter, the hole diameter is written in its place.
					return line + " " + depth + (hole.ToolType == ToolType.CounterSunk ? "s" : "c") + Values(hole.HeadDiameter ?? hole.Diameter, hole.CounterSunkAngle);
				case ToolType.Square: return line + " " + depth + "q";
				case ToolType.PopMark: return line + " " + depth + "k";
				case ToolType.RightThreaded: return line + " " + depth + "g";
				case ToolType.LeftThreaded: return line + " " + depth + "h";
				case ToolType.Free: return line + " " + depth + "f";
				// Regular and blind holes get no letter; the reader tells them apart by whether
				// the depth is 0.
				default: return line + " " + depth;
			}
		}

		private static string Line(Face face, double x, params double[] values)
		{
			return Line(face, string.Empty, x, values);
		}

		private static string Line(Face face, string xSuffix, double x, params double[] values)
		{
			// For example, TopFlange, suffix "s", x 150 and values {20, 0} give "  o 150.00s 20.00
			// 0.00".
			return "  " + DstvUtility.FaceToLetter(face) + " " + DstvUtility.Format(x) + xSuffix + Values(values);
		}

		private static string Values(params double[] values)
		{
			return string.Concat(values.Select(v => " " + DstvUtility.Format(v)));
		}
	}
}

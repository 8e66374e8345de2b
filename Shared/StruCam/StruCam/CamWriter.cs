/*
 * Turns one Piece into .cam records in a fixed order. Header text, section and length come first,
 * then shape vertices, profiles with their points, holes, and fittings with their contours and
 * edges. The groups, bends and split-line polylines follow, closed by END. Child records follow
 * their parent, and groups name holes and fittings by list index, which is the order CamReader
 * relies on to attach them. Record formats every value so the reader's parsers take it back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TALLENEX.StruCam
{
	/// <summary>
	/// Writes a piece as a .cam file: a text file of one record per line, "Keyword values...",
	/// with text values last on their line. Version 15 files carry no hole or fitting groups.
	/// CamReader reads both versions.
	/// </summary>
	public class CamWriter
	{
		/// <summary>
		/// Piece uses this as its default Version.
		/// </summary>
		public const int CurrentVersion = 30;
		internal const int FirstVersionWithGroups = 30;

		private readonly Piece mPiece;

		public CamWriter(Piece piece)
		{
			mPiece = piece;
		}

		public void Write(string fileName, int version)
		{
			Piece p = mPiece;
			Section s = p.Section;
			List<string> lines = new List<string>();
			// The version passed in heads the file, not the piece's own Version, and decides below
			// whether groups are written.
			lines.Add(Record("CAM", version));
			// Text fields go after the keyword untouched, so they may hold spaces; a null field
			// leaves "Mark " with a trailing space, which reads back as empty text.
			lines.Add("Mark " + p.Mark);
			lines.Add("Contract " + p.Contract);
			lines.Add("Revision " + p.Revision);
			lines.Add("Grade " + p.Grade);
			lines.Add("Order " + p.OrderIdentification);
			lines.Add("Drawing " + p.DrawingIdentification);
			lines.Add("Phase " + p.PhaseIdentification);
			lines.Add("PieceId " + p.PieceIdentification);
			lines.Add(Record("Quantity", p.Quantity));
			p.UserAttributes.ForEach(a => lines.Add("Attribute " + a));
			lines.Add("Shape " + s.Shape);
			lines.Add("StockSize " + s.StockSize);
			lines.Add(Record("Section", s.Depth, s.Width, s.WebThickness, s.FlangeThickness, s.RootRadius));
			// Parameters has a variable count; an empty list gives a bare "Parameters" line.
			lines.Add(Record("Parameters", s.Parameters.Cast<object>().ToArray()));
			lines.Add(Record("Length", p.Length));
			lines.Add(Record("Mitres", p.WebMitres[0], p.WebMitres[1], p.FlangeMitres[0], p.FlangeMitres[1]));
			if (p.ShapeProfileData != null)
			{
				p.ShapeProfileData.Vertices.ForEach(v => lines.Add(Record("ShapeVertex", v.X, v.Y)));
			}

			foreach (Profile profile in p.Profiles)
			{
				lines.Add(Record("Profile", profile.Face, profile.ProfileTypeSetting, profile.ScribeProfileType));
				foreach (ProfilePoint point in profile.ProfilePoints)
				{
					// An unset DstvDimensionalReference comes out as "-".
					lines.Add(Record("Point", point.X, point.Y, point.FirstBevel.X, point.FirstBevel.Y, point.SecondBevel.X, point.SecondBevel.Y,
						point.DstvDimensionalReference, point.SourceEdgeType));
				}
			}

			foreach (Hole h in p.HoleList)
			{
				lines.Add(Record("Hole", h.Face, h.HoleCode, h.ToolType, h.X, h.Y, h.Diameter, h.Depth, h.HeadDiameter, h.CounterSunkAngle,
					h.HoleDirection, h.DimReference, h.IsSlot, h.IsVirtual, h.SlotId, h.SlotLength, h.SlotAngle));
			}

			foreach (Fitting fitting in p.Fittings)
			{
				// MarkName is appended after Record so it stays last on its line, where the reader
				// takes everything after the sixth value; an empty name leaves a trailing space.
				lines.Add(Record("Fitting", fitting.Face, fitting.TypeOfProfileMark, fitting.X, fitting.Y, fitting.Height, fitting.Angle) + " " + fitting.MarkName);
				// Only ScribeContour contours are written, matching the reader, which rebuilds
				// every Contour record as one.
				foreach (ScribeContour contour in fitting.Contours.OfType<ScribeContour>())
				{
					lines.Add(Record("Contour", contour.Face, contour.DstvDimensionalReference));
					foreach (ContourEdge edge in contour.Edges)
					{
						// Arcs are told apart by type test because ContourArcEdge is itself a
						// ContourEdge.
						ContourArcEdge arc = edge as ContourArcEdge;
						lines.Add(arc == null
							? Record("Edge", edge.Start.X, edge.Start.Y, edge.End.X, edge.End.Y)
							: Record("Arc", arc.Start.X, arc.Start.Y, arc.End.X, arc.End.Y, arc.Centre.X, arc.Centre.Y, arc.Direction));
					}
				}
			}

			// Below this version, hole and fitting groups are left out entirely.
			if (version >= FirstVersionWithGroups)
			{
				foreach (HoleGroup group in p.HoleGroups)
				{
					// Each hole is written as its index in HoleList: a LineItemX group holding the
					// first and third holes gives "HoleGroup LineItemX 0 2".
					lines.Add(Record("HoleGroup", new object[] { group.TypeOfGroup }.Concat(group.Holes.Select(h => (object)p.HoleList.IndexOf(h))).ToArray()));
				}
				foreach (FittingGroup group in p.FittingGroups)
				{
					// The fitting count goes before the indices so the reader can tell where the
					// indices end and the GUIDs begin.
					List<object> values = new List<object> { group.TypeOfGroup, group.Fittings.Count };
					values.AddRange(group.Fittings.Select(f => (object)p.Fittings.IndexOf(f)));
					FittingGroupWeldMarkingData weld = group.Data as FittingGroupWeldMarkingData;
					FittingGroupLayoutMarkingData layout = group.Data as FittingGroupLayoutMarkingData;
					// Data of any other type writes no GUIDs, which reads back as null Data.
					if (weld != null)
					{
						values.AddRange(new object[] { weld.WeldGuid, weld.PrimaryGuid, weld.SecondaryGuid });
					}
					else if (layout != null)
					{
						values.AddRange(new object[] { layout.PrimaryGuid, layout.SecondaryGuid });
					}
					lines.Add(Record("FittingGroup", values.ToArray()));
				}
			}

			foreach (Bend bend in p.Bends)
			{
				lines.Add(Record("Bend", bend.BendAxisStart.X, bend.BendAxisStart.Y, bend.BendAxisEnd.X, bend.BendAxisEnd.Y, bend.BendAngle, bend.BendRadius));
			}

			foreach (SLPolyLine polyLine in p.SLPolyLines)
			{
				lines.Add(Record("SLPolyLine", polyLine.Face));
				polyLine.SLPoints.ForEach(pt => lines.Add(Record("SLPoint", pt.Face, pt.Point.X, pt.Point.Y, pt.FullPower, pt.Radius)));
			}

			lines.Add("END");
			File.WriteAllLines(fileName, lines);
		}

		/// <summary>
		/// Keyword and values separated by spaces; null is written as "-".
		/// </summary>
		private static string Record(string keyword, params object[] values)
		{
			// Doubles use the round-trip "R" format so the reader parses back the same value.
			// Everything else (enums, bools, chars, GUIDs) goes through Convert.ToString with the
			// invariant culture. With no values the result is just the keyword.
			return keyword + string.Concat(values.Select(v => " " + (v == null ? "-" : v is double ? ((double)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture))));
		}
	}
}

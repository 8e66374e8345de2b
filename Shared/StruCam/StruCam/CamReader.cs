/*
 * Parses a .cam text file back into a Piece, one record per line. The first word picks the record,
 * and the rest of the line is split on spaces into mValues, which the Num, Int, Enum and nullable
 * helpers index by position for the current line. Some records attach to the most recent parent
 * held in a local: Point after Profile, Contour and Edge/Arc after Fitting, SLPoint after
 * SLPolyLine. HoleGroup and FittingGroup name holes and fittings by their index in the lists
 * already read, so the order of lines matters. Every failure surfaces as an InvalidDataException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.StruCam
{
	/// <summary>
	/// Reads a .cam file written by CamWriter. Throws InvalidDataException on a file it cannot read.
	/// </summary>
	public class CamReader
	{
		/// <summary>
		/// Values of the line being read. Read sets it afresh for each line before any helper runs,
		/// so the helpers only see the current record.
		/// </summary>
		private string[] mValues;

		public Piece Read(string fileName)
		{
			string[] lines = File.ReadAllLines(fileName);
			// The first line must start with "CAM " including the space; an empty file or any
			// other first line is rejected before parsing starts.
			if (lines.Length == 0 || !lines[0].StartsWith("CAM "))
			{
				throw new InvalidDataException(fileName + " is not a CAM file");
			}

			Piece piece = new Piece();
			Section section = piece.Section;
			Profile profile = null;
			Fitting fitting = null;
			ScribeContour contour = null;
			SLPolyLine polyLine = null;
			// Becomes 1-based after the increment in the loop, so the wrapped exception names the
			// line that failed.
			int lineNumber = 0;
			try
			{
				foreach (string line in lines)
				{
					lineNumber++;
					// The keyword is everything before the first space and the text everything
					// after it, kept verbatim so text records such as Mark keep inner spaces. A
					// line without a space is a bare keyword with empty text, and an empty line
					// gives keyword "", which is skipped.
					int space = line.IndexOf(' ');
					string keyword = space < 0 ? line : line.Substring(0, space);
					string text = space < 0 ? string.Empty : line.Substring(space + 1);
					// RemoveEmptyEntries drops empty pieces, so doubled spaces don't shift value
					// positions; TextAfter instead counts raw spaces.
					mValues = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					switch (keyword)
					{
						case "CAM": piece.Version = Int(0); break;
						case "Mark": piece.Mark = text; break;
						case "Contract": piece.Contract = text; break;
						case "Revision": piece.Revision = text; break;
						case "Grade": piece.Grade = text; break;
						case "Order": piece.OrderIdentification = text; break;
						case "Drawing": piece.DrawingIdentification = text; break;
						case "Phase": piece.PhaseIdentification = text; break;
						case "PieceId": piece.PieceIdentification = text; break;
						case "Quantity": piece.Quantity = Int(0); break;
						case "Attribute": piece.UserAttributes.Add(text); break;
						case "Shape": section.Shape = text; break;
						case "StockSize": section.StockSize = text; break;
						case "Section":
							section.Depth = Num(0);
							section.Width = Num(1);
							section.WebThickness = Num(2);
							section.FlangeThickness = Num(3);
							section.RootRadius = Num(4);
							break;
						// Takes as many values as the line holds; a bare "Parameters" line adds
						// nothing.
						case "Parameters":
							for (int i = 0; i < mValues.Length; i++)
							{
								section.Parameters.Add(Num(i));
							}
							break;
						case "Length": piece.Length = Num(0); break;
						case "Mitres":
							piece.WebMitres[0] = Num(0);
							piece.WebMitres[1] = Num(1);
							piece.FlangeMitres[0] = Num(2);
							piece.FlangeMitres[1] = Num(3);
							break;
						case "ShapeVertex":
							// ShapeProfileData is created only on the first vertex, so a file with
							// no ShapeVertex lines leaves it null, matching a writer that skips it
							// when null.
							if (piece.ShapeProfileData == null)
							{
								piece.ShapeProfileData = new ShapeProfile();
							}
							piece.ShapeProfileData.Vertices.Add(new ShapeProfileVertex(Num(0), Num(1)));
							break;
						case "Profile":
							profile = new Profile(piece);
							profile.Face = Enum<Face>(0);
							profile.ProfileTypeSetting = Enum<Profile.ProfileType>(1);
							profile.ScribeProfileType = Enum<ScribeType>(2);
							piece.Profiles.Add(profile);
							break;
						case "Point":
							// Uses the most recent Profile; a Point before any Profile fails here
							// and is reported with its line number.
							ProfilePoint point = new ProfilePoint(piece, profile.Face, new Pair(Num(0), Num(1)), new Pair(Num(2), Num(3)), new Pair(Num(4), Num(5)));
							point.DstvDimensionalReference = NullableEnum<DimensionReference>(6);
							point.SourceEdgeType = Enum<ProfilePoint.EdgeType>(7);
							profile.ProfilePoints.Add(point);
							break;
						case "Hole":
							Hole hole = new Hole(piece);
							hole.Face = Enum<Face>(0);
							// The hole code is the first character of the value.
							hole.HoleCode = mValues[1][0];
							hole.ToolType = Enum<ToolType>(2);
							hole.X = Num(3);
							hole.Y = Num(4);
							hole.Diameter = Num(5);
							// NullableNum turns the writer's "-" back into null.
							hole.Depth = NullableNum(6);
							hole.HeadDiameter = NullableNum(7);
							hole.CounterSunkAngle = Num(8);
							hole.HoleDirection = Enum<ProfileDirection>(9);
							hole.DimReference = NullableEnum<DimensionReference>(10);
							hole.IsSlot = bool.Parse(mValues[11]);
							hole.IsVirtual = bool.Parse(mValues[12]);
							hole.SlotId = Int(13);
							hole.SlotLength = Num(14);
							hole.SlotAngle = Num(15);
							piece.HoleList.Add(hole);
							break;
						case "Fitting":
							fitting = new Fitting();
							fitting.Face = Enum<Face>(0);
							fitting.TypeOfProfileMark = Enum<Fitting.ProfileMarkType>(1);
							fitting.X = Num(2);
							fitting.Y = Num(3);
							fitting.Height = Num(4);
							fitting.Angle = Num(5);
							// MarkName is the rest of the line after the six values, so it may
							// contain spaces or be empty.
							fitting.MarkName = TextAfter(text, 6);
							piece.Fittings.Add(fitting);
							break;
						case "Contour":
							contour = new ScribeContour(piece, Enum<Face>(0), Enum<DimensionReference>(1));
							// The contour belongs to the most recent Fitting.
							fitting.AddContour(contour);
							break;
						case "Edge":
							contour.AddEdge(new ContourEdge(new Vector2(Num(0), Num(1)), new Vector2(Num(2), Num(3))));
							break;
						case "Arc":
							contour.AddEdge(new ContourArcEdge(new Vector2(Num(0), Num(1)), new Vector2(Num(2), Num(3)), new Vector2(Num(4), Num(5)), Enum<ArcDirection>(6)));
							break;
						case "HoleGroup":
							HoleGroup holeGroup = new HoleGroup(Enum<HoleGroup.GroupType>(0));
							// Value 0 is the group type; each later value is an index into
							// HoleList, which is already filled because Hole lines come before
							// groups.
							for (int i = 1; i < mValues.Length; i++)
							{
								holeGroup.AddHole(piece.HoleList[Int(i)]);
							}
							piece.HoleGroups.Add(holeGroup);
							break;
						case "FittingGroup":
							piece.FittingGroups.Add(ReadFittingGroup(piece));
							break;
						case "Bend":
							Bend bend = new Bend();
							bend.BendAxisStart = new Vector2(Num(0), Num(1));
							bend.BendAxisEnd = new Vector2(Num(2), Num(3));
							bend.BendAngle = Num(4);
							bend.BendRadius = NullableNum(5);
							piece.Bends.Add(bend);
							break;
						case "SLPolyLine":
							polyLine = new SLPolyLine();
							polyLine.Face = Enum<Face>(0);
							piece.SLPolyLines.Add(polyLine);
							break;
						case "SLPoint":
							SLPoint slPoint = new SLPoint();
							slPoint.Face = Enum<Face>(0);
							slPoint.Point = new Pair(Num(1), Num(2));
							slPoint.FullPower = bool.Parse(mValues[3]);
							slPoint.Radius = Num(4);
							polyLine.SLPoints.Add(slPoint);
							break;
						case "END":
						case "":
							break;
						default:
							throw new InvalidDataException("Unknown record " + keyword);
					}
				}
			}
			catch (Exception ex)
			{
				// Every exception, the Unknown record one included, is wrapped with the file name
				// and line.
				throw new InvalidDataException(string.Format("Failed to read CAM file {0} on line {1}", fileName, lineNumber), ex);
			}
			return piece;
		}

		/// <summary>
		/// Line layout: type, fitting count n, n indices into piece.Fittings, then GUIDs. For
		/// "WeldMarking 2 0 3 g1 g2 g3", n is 2, fittings 0 and 3 join the group, and the GUID loop
		/// starts at value 4 and finds three, giving weld data. Two GUIDs give layout data; any
		/// other count leaves Data null.
		/// </summary>
		private FittingGroup ReadFittingGroup(Piece piece)
		{
			int count = Int(1);
			List<Guid> guids = new List<Guid>();
			for (int i = 2 + count; i < mValues.Length; i++)
			{
				guids.Add(Guid.Parse(mValues[i]));
			}

			object data = null;
			if (guids.Count == 3)
			{
				data = new FittingGroupWeldMarkingData(guids[0], guids[1], guids[2]);
			}
			else if (guids.Count == 2)
			{
				data = new FittingGroupLayoutMarkingData(guids[0], guids[1]);
			}

			FittingGroup group = new FittingGroup(Enum<FittingGroup.GroupType>(0), data);
			for (int i = 0; i < count; i++)
			{
				group.AddFitting(piece.Fittings[Int(2 + i)]);
			}
			return group;
		}

		/// <summary>
		/// Returns the text after the valueCount-th space, or empty when there are fewer. For text
		/// "WebFront Scribe 10 20 5 0 A 1" with valueCount 6, the loop stops at the sixth space and
		/// returns "A 1". A trailing sixth space, as written for an empty mark name, yields empty.
		/// </summary>
		private static string TextAfter(string text, int valueCount)
		{
			int index = 0;
			for (int i = 0; i < valueCount && index >= 0; i++)
			{
				index = text.IndexOf(' ', index + (i == 0 ? 0 : 1));
			}
			return index < 0 ? string.Empty : text.Substring(index + 1);
		}

		private double Num(int index)
		{
			// Invariant culture and Float style accept the writer's round-trip "R" output,
			// exponents included.
			return double.Parse(mValues[index], NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		private double? NullableNum(int index)
		{
			// The writer writes null as "-".
			return mValues[index] == "-" ? (double?)null : Num(index);
		}

		private int Int(int index)
		{
			return int.Parse(mValues[index], CultureInfo.InvariantCulture);
		}

		private T Enum<T>(int index) where T : struct
		{
			// Enum values are stored by name, as Convert.ToString writes them; this Enum.Parse
			// overload matches names case-sensitively.
			return (T)System.Enum.Parse(typeof(T), mValues[index]);
		}

		private T? NullableEnum<T>(int index) where T : struct
		{
			return mValues[index] == "-" ? (T?)null : Enum<T>(index);
		}
	}
}

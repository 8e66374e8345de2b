/*
 * Read loads a DSTV file's lines and keeps them; ProcessAsDstvFile then turns them into a Piece,
 * so Read must be called first. Lines are grouped into blocks keyed by their code, and the first
 * block must be ST. ReadHeader fills the piece identification and section from fixed positions in
 * that block. ReadBlock passes each later block's lines to the reader for its kind, and all of
 * them add to the same piece. A slot counter passed by reference keeps slot ids increasing across
 * the whole file. CloseProfiles runs once every contour point has been added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using TALLENEX.DSTV;
using TALLENEX.Shared.Geometry;
using TALLENEX.StruCam;

namespace DstvReader
{
	/// <summary>
	/// Reads a DSTV NC file (.nc/.nc1) into a piece. Blocks read: ST (header), AK/IK (outer and
	/// inner contours), BO (holes and slots), SI (numbering: the piece mark becomes the stamp,
	/// other texts become text fittings), KO/PU (scribed/line marking contours), KA (bends) and
	/// SL (split lines). Other blocks are skipped. Lines starting with "**" are comments; those
	/// before the end of the ST block are kept as the header comments.
	/// </summary>
	public class Reader
	{
		/// <summary>
		/// Arcs in AK and IK contours are expanded into one point for every 18 degrees of sweep, or
		/// part of that.
		/// </summary>
		private const double DegreesPerArcPoint = 18.0;
		/// <summary>
		/// The whole trimmed line must equal a block code. SC, TO, UE and E0 to E9 start blocks, so
		/// their lines do not join the previous block, but ReadBlock does nothing with them.
		/// </summary>
		private static readonly Regex mBlockCode = new Regex("^(ST|EN|AK|IK|BO|SI|KO|PU|KA|SL|SC|TO|UE|E[0-9])$");
		private static readonly char[] mSeparators = { ' ', '\t' };

		private string mFileName;
		private string[] mLines;

		public void Read(string path)
		{
			mFileName = path;
			mLines = File.ReadAllLines(path);
		}

		/// <summary>
		/// Parses the lines read. Throws InvalidDataException when there is no ST block or a line
		/// cannot be read.
		/// </summary>
		public DstvData ProcessAsDstvFile()
		{
			List<string> headerComments = new List<string>();
			List<KeyValuePair<string, List<string>>> blocks = new List<KeyValuePair<string, List<string>>>();
			int lineNumber = 0;
			try
			{
				foreach (string rawLine in mLines)
				{
					lineNumber++;
					string line = rawLine.Trim();
					if (line.Length == 0)
					{
						continue;
					}
					// The test `blocks.Count <= 1` keeps comments that come before ST or inside
					// it. Once a second block has started, comments are dropped.
					if (line.StartsWith("**"))
					{
						if (blocks.Count <= 1)
						{
							headerComments.Add(line);
						}
						continue;
					}
					if (mBlockCode.IsMatch(line))
					{
						// Anything after EN is ignored.
						if (line == "EN")
						{
							break;
						}
						blocks.Add(new KeyValuePair<string, List<string>>(line, new List<string>()));
					}
					else if (blocks.Count > 0)
					{
						blocks[blocks.Count - 1].Value.Add(line);
					}
				}

				if (blocks.Count == 0 || blocks[0].Key != "ST")
				{
					throw new InvalidDataException("No ST block at the start of the DSTV data");
				}

				Piece piece = new Piece();
				DstvHeader header = ReadHeader(blocks[0].Value, piece);
				int slotId = 1;
				// Skips the ST block. Any later ST block reaches ReadBlock and is ignored.
				foreach (KeyValuePair<string, List<string>> block in blocks.GetRange(1, blocks.Count - 1))
				{
					ReadBlock(block.Key, block.Value, piece, ref slotId);
				}
				CloseProfiles(piece);
				return new DstvData(header, headerComments, piece);
			}
			catch (Exception ex) when (!(ex is InvalidDataException))
			{
				throw new InvalidDataException(string.Format("Failed to read DSTV file {0} near line {1}", mFileName, lineNumber), ex);
			}
		}

		private static DstvHeader ReadHeader(List<string> lines, Piece piece)
		{
			// The header needs 14 lines because the root radius is at index 13.
			if (lines.Count < 14)
			{
				throw new InvalidDataException("The ST block is too short");
			}

			DstvHeader header = new DstvHeader();
			piece.OrderIdentification = Text(lines[0]);
			piece.DrawingIdentification = Text(lines[1]);
			piece.PhaseIdentification = Text(lines[2]);
			piece.PieceIdentification = Text(lines[3]);
			piece.Mark = Text(lines[3]);
			piece.Grade = Text(lines[4]);
			// The quantity is truncated, so "2.00" becomes 2.
			piece.Quantity = (int)DstvUtility.ParseValue(lines[5]);
			header.ProfileCode = lines[7].ToUpperInvariant();
			header.Shape = DstvUtility.ShapeFromDstvCode(header.ProfileCode);
			header.Length = DstvUtility.ParseValue(lines[8]);
			header.ProfileHeight = DstvUtility.ParseValue(lines[9]);
			header.FlangeWidth = DstvUtility.ParseValue(lines[10]);
			header.FlangeThickness = DstvUtility.ParseValue(lines[11]);
			header.WebThickness = DstvUtility.ParseValue(lines[12]);
			header.RootRadius = DstvUtility.ParseValue(lines[13]);

			Section section = piece.Section;
			section.StockSize = Text(lines[6]);
			// For example, code "M" with depth 100 and width 100 gives "SHS", while 100 by 50
			// gives "RHS".
			section.Shape = DstvUtility.ProductShapeFromDstvCode(header.ProfileCode, header.ProfileHeight, header.FlangeWidth);
			section.Depth = header.ProfileHeight;
			section.Width = header.FlangeWidth;
			section.FlangeThickness = header.FlangeThickness;
			section.WebThickness = header.WebThickness;
			section.RootRadius = header.RootRadius;
			section.SetParametersFromDimensions();
			piece.Length = header.Length;

			// Indices 14 and 15 are skipped. The mitres are read only when the block has at least
			// 20 lines.
			if (lines.Count >= 20)
			{
				piece.WebMitres[0] = DstvUtility.ParseValue(lines[16]);
				piece.WebMitres[1] = DstvUtility.ParseValue(lines[17]);
				piece.FlangeMitres[0] = DstvUtility.ParseValue(lines[18]);
				piece.FlangeMitres[1] = DstvUtility.ParseValue(lines[19]);
			}
			return header;
		}

		/// <summary>
		/// "-" stands for an empty header value.
		/// </summary>
		private static string Text(string value)
		{
			// Only an exact "-" counts as empty.
			return value == "-" ? string.Empty : value;
		}

		private static void ReadBlock(string code, List<string> lines, Piece piece, ref int slotId)
		{
			// The face starts as the front web in every block. A line without a face letter stays
			// on the face of the line before it.
			Face face = Face.WebFront;
			Profile profile = null;
			ScribeContour contour = null;
			SLPolyLine polyLine = null;
			Vector2? previous = null;
			foreach (string line in lines)
			{
				List<string> tokens = new List<string>(line.Split(mSeparators, StringSplitOptions.RemoveEmptyEntries));
				Face? lineFace = DstvUtility.LetterToFace(tokens[0]);
				// A change of face starts a new profile, contour or polyline, so a block that
				// spans several faces is split per face.
				bool faceChanged = lineFace.HasValue && lineFace.Value != face;
				if (lineFace.HasValue)
				{
					face = lineFace.Value;
					// After the face letter is removed, tokens[0] is always x.
					tokens.RemoveAt(0);
				}

				string suffix;
				switch (code)
				{
					case "AK":
					case "IK":
						if (profile == null || faceChanged)
						{
							profile = new Profile(piece);
							profile.Face = face;
							profile.ProfileTypeSetting = code == "AK" ? Profile.ProfileType.OUTSIDE : Profile.ProfileType.INSIDE;
							piece.Profiles.Add(profile);
						}
						AddProfilePoint(piece, profile, tokens);
						break;

					case "BO":
						ReadHole(piece, face, tokens, ref slotId);
						break;

					case "SI":
						ReadText(piece, face, tokens);
						break;

					case "KO":
					case "PU":
						// The suffix on x sets the dimension reference only on the first point of
						// a contour.
						Vector2 point = new Vector2(DstvUtility.ParseValue(tokens[0], out suffix), DstvUtility.ParseValue(tokens[1]));
						if (contour == null || faceChanged)
						{
							DimensionReference? reference = DstvUtility.SuffixToReference(suffix);
							contour = new ScribeContour(piece, face, reference ?? DimensionReference.FromSetZero);
							Fitting fitting = new Fitting();
							fitting.Face = face;
							fitting.TypeOfProfileMark = code == "KO" ? Fitting.ProfileMarkType.Scribe : Fitting.ProfileMarkType.Line;
							fitting.AddContour(contour);
							piece.Fittings.Add(fitting);
							// Clearing previous makes sure no edge joins points on two different
							// faces.
							previous = null;
						}
						// The first point only sets the start. Each later point adds an edge from
						// the previous point, using token 2 as the radius, where 0 or a missing
						// value means a straight line.
						if (previous.HasValue)
						{
							double radius = tokens.Count > 2 ? DstvUtility.ParseValue(tokens[2]) : 0;
							contour.AddEdge(MakeEdge(previous.Value, point, radius));
						}
						previous = point;
						break;

					case "KA":
						Bend bend = new Bend();
						bend.BendAxisStart = new Vector2(DstvUtility.ParseValue(tokens[0]), DstvUtility.ParseValue(tokens[1]));
						bend.BendAxisEnd = new Vector2(DstvUtility.ParseValue(tokens[2]), DstvUtility.ParseValue(tokens[3]));
						bend.BendAngle = DstvUtility.ParseValue(tokens[4]);
						double bendRadius = tokens.Count > 5 ? DstvUtility.ParseValue(tokens[5]) : 0;
						// A radius of 0 is stored as null, which the writer turns back into 0.
						bend.BendRadius = bendRadius != 0 ? bendRadius : (double?)null;
						piece.Bends.Add(bend);
						break;

					case "SL":
						if (polyLine == null || faceChanged)
						{
							polyLine = new SLPolyLine();
							polyLine.Face = face;
							piece.SLPolyLines.Add(polyLine);
						}
						SLPoint slPoint = new SLPoint();
						slPoint.Face = face;
						slPoint.Point = new Pair(DstvUtility.ParseValue(tokens[0]), DstvUtility.ParseValue(tokens[1]));
						slPoint.Radius = tokens.Count > 2 ? DstvUtility.ParseValue(tokens[2]) : 0;
						// A missing fourth value means full power. For example, "v 10 20 0 0"
						// gives FullPower false.
						slPoint.FullPower = tokens.Count <= 3 || DstvUtility.ParseValue(tokens[3]) != 0;
						polyLine.SLPoints.Add(slPoint);
						break;
				}
			}

		}

		/// <summary>
		/// DSTV closes a contour by repeating its first point; the piece keeps each point once.
		/// Outer contours are turned clockwise and inner ones anticlockwise.
		/// </summary>
		private static void CloseProfiles(Piece piece)
		{
			foreach (Profile profile in piece.Profiles)
			{
				List<ProfilePoint> points = profile.ProfilePoints;
				// Exact coordinate equality is needed, and contours of two or fewer points are
				// left as they are.
				if (points.Count > 2 && points[0].X == points[points.Count - 1].X && points[0].Y == points[points.Count - 1].Y)
				{
					points.RemoveAt(points.Count - 1);
				}
				// The winding order is set for every profile, whether or not it was closed.
				profile.SetRotation(profile.ProfileTypeSetting == Profile.ProfileType.OUTSIDE ? Profile.WindingOrder.Clockwise : Profile.WindingOrder.AntiClockwise);
			}
		}

		/// <summary>
		/// Contour point: x y radius [angle1 depth1 angle2 depth2]. A radius makes an arc from the
		/// previous point, added as points every 18 degrees.
		/// </summary>
		private static void AddProfilePoint(Piece piece, Profile profile, List<string> tokens)
		{
			string suffix;
			double x = DstvUtility.ParseValue(tokens[0], out suffix);
			double y = DstvUtility.ParseValue(tokens[1]);
			double radius = tokens.Count > 2 ? DstvUtility.ParseValue(tokens[2]) : 0;
			// Each bevel pair is read only when both of its values are present; otherwise a
			// default Pair is used.
			Pair bevelA = tokens.Count > 4 ? new Pair(DstvUtility.ParseValue(tokens[3]), DstvUtility.ParseValue(tokens[4])) : new Pair();
			Pair bevelB = tokens.Count > 6 ? new Pair(DstvUtility.ParseValue(tokens[5]), DstvUtility.ParseValue(tokens[6])) : new Pair();

			int count = profile.ProfilePoints.Count;
			// An arc is built only when the profile already has a point, so a radius on a
			// contour's first point is ignored.
			if (radius != 0 && count > 0)
			{
				ProfilePoint last = profile.ProfilePoints[count - 1];
				ContourEdge edge = MakeEdge(new Vector2(last.X, last.Y), new Vector2(x, y), radius);
				ContourArcEdge arc = edge as ContourArcEdge;
				if (arc != null)
				{
					// For example, a 90 degree sweep gives 90 / 18 = 5 steps, so 4 inner points
					// are added before the end point. Any sweep gives at least one inner point,
					// the midpoint. Inner points copy the bevels of the previous point.
					int steps = Math.Max(2, (int)Math.Ceiling(Math.Abs(arc.SweepRadians) * 180.0 / Math.PI / DegreesPerArcPoint));
					for (int i = 1; i < steps; i++)
					{
						Vector2 p = arc.GetPositionAlongEdge((double)i / steps);
						profile.ProfilePoints.Add(new ProfilePoint(piece, profile.Face, new Pair(p.X, p.Y), last.FirstBevel, last.SecondBevel));
					}
				}
			}

			ProfilePoint point = new ProfilePoint(piece, profile.Face, new Pair(x, y), bevelA, bevelB);
			point.DstvDimensionalReference = DstvUtility.SuffixToReference(suffix);
			profile.ProfilePoints.Add(point);
		}

		/// <summary>
		/// Hole: x y diameter [depth[type] extra...]. Type letters after the depth: none = regular
		/// (blind when the depth is not 0), l = slot and n = square slot (+ length, width, angle),
		/// q = square, s = countersunk (+ head diameter, angle), c = special countersink,
		/// k = pop mark, g = right-hand thread, h = left-hand thread, f = free.
		/// </summary>
		private static void ReadHole(Piece piece, Face face, List<string> tokens, ref int slotId)
		{
			string xSuffix;
			string type = string.Empty;
			Hole hole = new Hole(piece);
			hole.Face = face;
			hole.X = DstvUtility.ParseValue(tokens[0], out xSuffix);
			hole.Y = DstvUtility.ParseValue(tokens[1]);
			hole.Diameter = DstvUtility.ParseValue(tokens[2]);
			// The type letter is taken from the depth token. With no depth token, the depth is 0
			// and the type is empty, which means a regular hole.
			hole.Depth = tokens.Count > 3 ? DstvUtility.ParseValue(tokens[3], out type) : 0.0;
			hole.DimReference = DstvUtility.SuffixToReference(xSuffix);
			piece.HoleList.Add(hole);

			switch (type)
			{
				case "l":
				case "n":
					hole.ToolType = type == "l" ? ToolType.Slotted : ToolType.SquareSlot;
					hole.HoleCode = type == "l" ? 'R' : 'S';
					hole.IsSlot = true;
					// Each slot takes the next id, and the counter runs across blocks.
					hole.SlotId = slotId++;
					hole.SlotLength = DstvUtility.ParseValue(tokens[4]);
					// Token 5, the width, is not read. The angle comes from token 6.
					hole.SlotAngle = tokens.Count > 6 ? DstvUtility.ParseValue(tokens[6]) : 0;
					// A virtual end hole sharing the slot id is added at the hole's SlotX and
					// SlotY. The writer skips it because it is virtual.
					Hole end = new Hole(piece);
					end.Face = face;
					end.X = hole.SlotX;
					end.Y = hole.SlotY;
					end.Diameter = hole.Diameter;
					end.Depth = hole.Depth;
					end.HoleCode = hole.HoleCode;
					end.ToolType = hole.ToolType;
					end.DimReference = hole.DimReference;
					end.SlotId = hole.SlotId;
					end.IsVirtual = true;
					piece.HoleList.Add(end);
					break;
				case "s":
				case "c":
					hole.ToolType = type == "s" ? ToolType.CounterSunk : ToolType.SpecialCountersink;
					hole.HoleCode = 'C';
					// A missing head diameter stays null, and the writer then falls back to the
					// hole diameter.
					hole.HeadDiameter = tokens.Count > 4 ? DstvUtility.ParseValue(tokens[4]) : (double?)null;
					hole.CounterSunkAngle = tokens.Count > 5 ? DstvUtility.ParseValue(tokens[5]) : 0;
					break;
				case "q":
					hole.ToolType = ToolType.Square;
					hole.HoleCode = 'S';
					break;
				case "k":
					hole.ToolType = ToolType.PopMark;
					hole.HoleCode = 'M';
					break;
				case "g":
					hole.ToolType = ToolType.RightThreaded;
					break;
				case "h":
					hole.ToolType = ToolType.LeftThreaded;
					break;
				case "f":
					hole.ToolType = ToolType.Free;
					break;
				default:
					// Depth was set just above, so Value is never null here.
					hole.ToolType = hole.Depth.Value != 0 ? ToolType.BlindHole : ToolType.Regular;
					break;
			}
		}

		/// <summary>
		/// Text: x y angle height text. The first text equal to the piece identification is the
		/// stamp position; other texts become text fittings.
		/// </summary>
		private static void ReadText(Piece piece, Face face, List<string> tokens)
		{
			double x = DstvUtility.ParseValue(tokens[0]);
			double y = DstvUtility.ParseValue(tokens[1]);
			// The text is rebuilt from token 4 onward with single spaces, so runs of spaces or
			// tabs inside it become one space.
			string text = string.Join(" ", tokens.GetRange(4, tokens.Count - 4));
			// Only the first text that exactly equals the piece identification becomes the stamp.
			// Its angle and height are not kept.
			if (text == piece.PieceIdentification && !piece.HoleList.Exists(h => h.IsStamp))
			{
				Hole stamp = new Hole(piece);
				stamp.Face = face;
				stamp.X = x;
				stamp.Y = y;
				stamp.ToolType = ToolType.Stamp;
				piece.HoleList.Add(stamp);
				return;
			}

			Fitting fitting = new Fitting();
			fitting.Face = face;
			fitting.X = x;
			fitting.Y = y;
			fitting.Angle = DstvUtility.ParseValue(tokens[2]);
			fitting.Height = DstvUtility.ParseValue(tokens[3]);
			fitting.MarkName = text;
			piece.Fittings.Add(fitting);
		}

		/// <summary>
		/// Line, or for a non-zero radius the arc not longer than a half turn (positive radius
		/// anticlockwise, negative clockwise).
		/// </summary>
		private static ContourEdge MakeEdge(Vector2 start, Vector2 end, double radius)
		{
			double cx, cy;
			// When FindCentreFromRadiusAndTwoPoints returns false, the edge becomes a straight
			// line even though a radius was given.
			if (radius != 0 && TALLENEX.StruCam.Geometry.FindCentreFromRadiusAndTwoPoints(start.X, start.Y, end.X, end.Y, radius, out cx, out cy))
			{
				return new ContourArcEdge(start, end, new Vector2(cx, cy), radius > 0 ? ArcDirection.AntiClockwise : ArcDirection.Clockwise);
			}
			return new ContourEdge(start, end);
		}
	}
}

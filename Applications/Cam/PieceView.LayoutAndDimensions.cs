/*
 * Decides which stretches along a piece's length are drawn and which empty stretches between
 * features are cut out. It also stacks the profile views, converts x positions between full and
 * shortened drawing space, and draws linear and angled dimensions. CalculateShortenedSections
 * fills mDrawSections, where each section is a kept x-range plus an Offset. CalculateLayout,
 * GetShrunkPosition, GetUnshrunkPosition and both dimension drawers read those sections, so they
 * reflect whichever sections were computed last. Dimension labels are measured from the unshrunk
 * coordinates, so they show true lengths even where the drawing is shortened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using TALLENEX.StruCam;
using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam
{
    public partial class PieceView : IUnitsProvider
    {
        /// <summary>
        /// Collects the x-extent of every bend, profile edge, scribe, split, hole and measurement
        /// as (First, Second) ranges. It pads them, merges ranges that overlap or nearly touch,
        /// then closes the smallest gaps until the kept length reaches desiredLength. The remaining
        /// ranges become draw sections whose Offset removes the cut gaps.
        /// </summary>
        public void CalculateShortenedSections(float desiredLength)
        {
            // Stored before the branch, so it is recorded even when shortening is disabled.
            this.mDesiredDisplayLength = desiredLength;
            if (this.mDisableShortenedSections)
            {
                // With shortening disabled, one section spanning the web-front profile's full
                // width is kept, so nothing is cut out.
                this.mDrawSections.Clear();
                DrawSection section = new DrawSection();
                section.Start = 0f;
                section.End = (float) this.GetProfileView(FaceType.WebFront).ProfileSize.X;
                this.mDrawSections.Add(section);
            }
            else
            {
                // Each entry is an x-range (First <= Second) that must stay visible in the
                // shortened drawing.
                List<Pair<float, float>> list = new List<Pair<float, float>>();
                foreach (BendView bend in this.mBends)
                {
                    // Bend axis ends may come in either order; Min/Max normalises the range.
                    float first = Math.Min((float) bend.BendAxisStart.X, (float) bend.BendAxisEnd.X);
                    float second = Math.Max((float) bend.BendAxisStart.X, (float) bend.BendAxisEnd.X);
                    list.Add(new Pair<float, float>(first, second));
                }
                foreach (ProfileView profileView in this.mProfileViews)
                {
                    // Only non-horizontal edges of each profile solid contribute, so stretches
                    // covered only by horizontal edges can be cut out.
                    list.AddRange(this.GetFeatures(profileView.SolidGeometry));
                }
                foreach (Scribe scribe in this.mScribes)
                {
                    // Flattens the tessellated points of every part of the scribe into one array;
                    // because the helper wraps around, the last point also pairs with the first.
                    PointF[] scribePoints = (from x in scribe.Parts.SelectMany<ScribePart, Vector2>(delegate (ScribePart x) {
                        return ((Contour) x.Contour).GetTessellatedPoints();
                    }) select new PointF((float) x.X, (float) x.Y)).ToArray<PointF>();
                    // Horizontal segments are included here, so the scribe's whole x-extent is
                    // kept.
                    list.AddRange(this.GetFeaturesIncHorizontal(scribePoints));
                    // Named text whose name does not start with "$" adds a zero-width range at its
                    // x position; the later padding widens it to 100.
                    if ((scribe.Text != null) && (!string.IsNullOrEmpty(scribe.Text.Name) && !scribe.Text.Name.StartsWith("$")))
                    {
                        list.Add(new Pair<float, float>((float) scribe.Text.Position.X, (float) scribe.Text.Position.X));
                    }
                }
                foreach (Split split in this.mSplits)
                {
                    List<Vector2> splitPositions = new List<Vector2>();
                    foreach (SplitPoint point in split.Points)
                    {
                        splitPositions.Add(point.Position);
                    }
                    // Split points are treated as one closed polyline, like scribe points.
                    PointF[] splitPoints = (from x in splitPositions select new PointF((float) x.X, (float) x.Y)).ToArray<PointF>();
                    list.AddRange(this.GetFeaturesIncHorizontal(splitPoints));
                }
                foreach (HoleView hole in this.mHoles)
                {
                    RectangleF boundingRectangle = hole.GetBoundingRectangle();
                    // A hole keeps its whole bounding width.
                    list.Add(new Pair<float, float>(boundingRectangle.Left, boundingRectangle.Right));
                }
                foreach (Measurement measurement in this.mMeasurements)
                {
                    // Both ends of a measurement are kept as zero-width ranges, so the span
                    // between them may still be cut.
                    list.Add(new Pair<float, float>((float) measurement.StartPosition.X, (float) measurement.StartPosition.X));
                    list.Add(new Pair<float, float>((float) measurement.EndPosition.X, (float) measurement.EndPosition.X));
                }
                // Clamps each range into [0, mPieceLength], then pads 50 on each side. Example
                // with length 1000: a hole at 10..30 becomes -40..80, and a range at 990..1020
                // clamps to 990..1000 and becomes 940..1050.
                for (int i = 0; i < list.Count; i++)
                {
                    Pair<float, float> range = list[i];
                    range.First = (float) MathHelper.Clamp<double>((double) range.First, 0.0, this.mPieceLength);
                    range.Second = (float) MathHelper.Clamp<double>((double) range.Second, 0.0, this.mPieceLength);
                    range.First -= 50f;
                    range.Second += 50f;
                    list[i] = range;
                }
                // Sorting by start lets the merge pass compare only neighbours.
                list.Sort((x, y) => x.First.CompareTo(y.First));
                if (list.Count > 0)
                {
                    // A cap from -50 to the first start and one from the last range's end to
                    // mPieceLength + 50 keep both ends of the piece visible.
                    list.Insert(0, new Pair<float, float>(-50f, list[0].First));
                    list.Add(new Pair<float, float>(list[list.Count - 1].Second, ((float) this.mPieceLength) + 50.0f));
                }
                // Merges neighbours that overlap or are less than 50 apart; Max keeps the end when
                // the next range lies inside the current one. Example: 100..200 and 240..300 merge
                // to 100..300, since 200 >= 190. j-- re-tests the grown range against its new
                // neighbour.
                for (int j = 0; j < (list.Count - 1); j++)
                {
                    Pair<float, float> current = list[j];
                    Pair<float, float> next = list[j + 1];
                    if (current.Second >= (next.First - 50.0f))
                    {
                        current.Second = Math.Max(current.Second, next.Second);
                        list[j] = current;
                        list.RemoveAt(j + 1);
                        j--;
                    }
                }
                // Subtracts the 50 of padding that lies outside the piece at each end, leaving the
                // visible length within the piece.
                float totalLength = list.Sum<Pair<float, float>>(x => x.Second - x.First) - 100f;
                // Runs only when the kept length is short of desiredLength; each pass either
                // closes one whole gap or spreads the remaining shortfall across all gaps and
                // stops.
                while (totalLength < desiredLength)
                {
                    float smallestGap = 0f;
                    int index = -1;
                    // Finds the smallest gap; index == -1 makes the first gap the initial
                    // candidate. With a single range there are no gaps, index stays -1, and the
                    // loop exits.
                    for (int k = 0; k < (list.Count - 1); k++)
                    {
                        Pair<float, float> left = list[k];
                        Pair<float, float> right = list[k + 1];
                        Pair<float, float> gapRange = new Pair<float, float>(left.Second, right.First);
                        float gap = gapRange.Second - gapRange.First;
                        if ((gap < smallestGap) || (index == -1))
                        {
                            smallestGap = gap;
                            index = k;
                        }
                    }
                    if (index == -1)
                    {
                        break;
                    }
                    // The whole gap fits within the target, so the two ranges merge. Example:
                    // total 800, desired 1000, smallest gap 150 gives a total of 950, and the loop
                    // continues.
                    if ((totalLength + smallestGap) <= desiredLength)
                    {
                        Pair<float, float> merged = list[index];
                        merged.Second = list[index + 1].Second;
                        list[index] = merged;
                        list.RemoveAt(index + 1);
                        totalLength += smallestGap;
                    }
                    else
                    {
                        // Otherwise the shortfall is split over both sides of every gap. Example:
                        // 50 remaining with 2 gaps gives an expansion of 12.5, so each gap narrows
                        // by 25, for a total of 50. The outer ends of the first and last ranges
                        // are left unchanged.
                        int gapCount = list.Count - 1;
                        float remaining = desiredLength - totalLength;
                        float expansion = remaining / ((float) (2 * gapCount));
                        for (int m = 0; m < list.Count; m++)
                        {
                            Pair<float, float> range = list[m];
                            if (m > 0)
                            {
                                range.First -= expansion;
                            }
                            if (m < (list.Count - 1))
                            {
                                range.Second += expansion;
                            }
                            list[m] = range;
                        }
                        break;
                    }
                }
                // Offset accumulates the widths of all gaps before a section, so subtracting it
                // moves that section left against the previous one.
                this.mDrawSections.Clear();
                float offset = 0f;
                float previousEnd = 0f;
                foreach (Pair<float, float> range in list)
                {
                    DrawSection item = new DrawSection();
                    item.Start = range.First;
                    item.End = range.Second;
                    // For the first section previousEnd is still 0, so its Offset stays 0.
                    if (previousEnd != 0f)
                    {
                        // Example: sections -50..300 and 700..1050 give the second section an
                        // Offset of 400. Position 700 is then drawn at 300, or at 350 when section
                        // lines are shown, because 50 less is removed to leave a visible strip
                        // between sections.
                        offset += item.Start - previousEnd;
                        if (this.mDisplaySectionLines)
                        {
                            offset -= 50f;
                        }
                    }
                    item.Offset = offset;
                    this.mDrawSections.Add(item);
                    previousEnd = item.End;
                }
            }
        }

        /// <summary>
        /// Treats the points as a closed polygon, where the last point pairs with the first, and
        /// yields the x-range of each edge whose y changes by more than 0.001. An empty array
        /// yields nothing.
        /// </summary>
        private IEnumerable<Pair<float, float>> GetFeatures(PointF[] points)
        {
            int i = 0;
            while (i < points.Length)
            {
                int index = i;
                int nextIndex = (i + 1) % points.Length;
                PointF p1 = points[index];
                PointF p2 = points[nextIndex];
                if (Math.Abs((float) (p1.Y - p2.Y)) > 0.001)
                {
                    yield return new Pair<float, float>(Math.Min(p1.X, p2.X), Math.Max(p1.X, p2.X));
                }
                i++;
            }
        }

        /// <summary>
        /// Same wrap-around walk as GetFeatures, but yields every edge, including horizontal ones.
        /// </summary>
        private IEnumerable<Pair<float, float>> GetFeaturesIncHorizontal(PointF[] points)
        {
            int i = 0;
            while (i < points.Length)
            {
                int index = i;
                int nextIndex = (i + 1) % points.Length;
                PointF p1 = points[index];
                PointF p2 = points[nextIndex];
                yield return new Pair<float, float>(Math.Min(p1.X, p2.X), Math.Max(p1.X, p2.X));
                i++;
            }
        }

        /// <summary>
        /// Walks every edge of every loop of every face; edges with a y change of 0.001 or less
        /// yield nothing.
        /// </summary>
        private IEnumerable<Pair<float, float>> GetFeatures(Solid2D solid)
        {
            foreach (Face2D face in solid.Faces)
            {
                foreach (Loop2D loop in face.Loops)
                {
                    foreach (Edge2D edge in loop.Edges)
                    {
                        Vector2 v1 = edge.StartVertex.Position;
                        Vector2 v2 = edge.EndVertex.Position;
                        if (Math.Abs((double) (v1.Y - v2.Y)) > 0.001)
                        {
                            yield return new Pair<float, float>((float) Math.Min(v1.X, v2.X), (float) Math.Max(v1.X, v2.X));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the bounding size of the shape profile's vertices. The min and max corners start
        /// at zero, so the origin is always inside the box: vertices with x from 10 to 50 give a
        /// width of 50, not 40. Null profile data gives a zero size.
        /// </summary>
        private Vector2 GetShapeProfileSize()
        {
            ShapeProfile shapeProfileData = this.mOriginalPiece.ShapeProfileData;
            Vector2 a = Vector2.Zero;
            Vector2 b = Vector2.Zero;
            if ((object) shapeProfileData != null)
            {
                foreach (ShapeProfileVertex vertex in shapeProfileData.Vertices)
                {
                    a.X = Math.Min(vertex.X, a.X);
                    a.Y = Math.Min(vertex.Y, a.Y);
                    b.X = Math.Max(vertex.X, b.X);
                    b.Y = Math.Max(vertex.Y, b.Y);
                }
            }
            return b - a;
        }

        /// <summary>
        /// Stacks the displayed profile views vertically, sets each one's ProfileOffset, and grows
        /// mDrawingBounds to cover them plus margins. mDrawingScale sizes the gaps, the margins
        /// and, later, the dimension extension gaps.
        /// </summary>
        private void CalculateLayout()
        {
            this.mDrawingBounds = new RectangleF();
            // Defaults to 1000 when no sections exist.
            float sectionOffset = 1000f;
            float maxWidth = 1000f;
            float totalHeight = 1000f;
            if (this.mDrawSections.Count != 0)
            {
                // The last section's Offset is the total length cut out, so drawn widths shrink by
                // that amount.
                sectionOffset = this.mDrawSections[this.mDrawSections.Count - 1].Offset;
                maxWidth = ((float) this.mProfileViews.Max<ProfileView>(x => x.ProfileSize.X)) - sectionOffset;
                totalHeight = (float) this.mProfileViews.Sum<ProfileView>(x => x.ProfileSize.Y);
            }
            // Example: width 3000 and height 800 give a scale of 6000, a vertical gap of 500 and
            // margins of 300.
            this.mDrawingScale = ((float) Math.Max(maxWidth, totalHeight)) * 2.0f;
            float verticalGap = this.mDrawingScale / 12f;
            float marginLeft = this.mDrawingScale / 20f;
            float marginRight = this.mDrawingScale / 20f;
            float marginTop = this.mDrawingScale / 20f;
            float marginBottom = this.mDrawingScale / 20f;
            // Views are ordered by FaceType before the shape-specific swaps, which need at least
            // four views, or the indexer throws.
            this.mProfileViews = this.mProfileViews.OrderBy<ProfileView, FaceType>(x => x.FaceType).ToList<ProfileView>();
            if ((this.ShapeType == TALLENEX.Applications.Cam.ShapeType.ParallelFlangeChannels) || (this.ShapeType == TALLENEX.Applications.Cam.ShapeType.RolledSteelChannels))
            {
                ProfileView swap = this.mProfileViews[1];
                this.mProfileViews[1] = this.mProfileViews[3];
                this.mProfileViews[3] = swap;
            }
            else if (this.ShapeType == TALLENEX.Applications.Cam.ShapeType.RightSquareAngle)
            {
                ProfileView swap = this.mProfileViews[1];
                this.mProfileViews[1] = this.mProfileViews[3];
                this.mProfileViews[3] = swap;
            }
            else
            {
                this.mProfileViews = this.mProfileViews.OrderBy<ProfileView, FaceType>(x => x.FaceType).ToList<ProfileView>();
            }
            // First-angle projection swaps the views at positions 0 and 2.
            if (this.mFirstAngleProjection)
            {
                ProfileView swap = this.mProfileViews[0];
                this.mProfileViews[0] = this.mProfileViews[2];
                this.mProfileViews[2] = swap;
            }
            bool isFirst = true;
            // The first shown view sits at the origin; each later one is placed below the current
            // bounds' bottom plus verticalGap.
            foreach (ProfileView profileView in from x in this.mProfileViews
                where x.DisplayProfile && (x.FaceType != FaceType.Unknown)
                select x)
            {
                Vector2 offset = Vector2.Zero;
                if (!isFirst)
                {
                    offset = new Vector2(0.0, (double) (this.mDrawingBounds.Bottom + verticalGap));
                }
                else
                {
                    isFirst = false;
                }
                profileView.ProfileOffset = offset;
                RectangleF bounds = new RectangleF(0f, 0f, (float) profileView.ProfileSize.X, (float) profileView.ProfileSize.Y);
                bounds.Offset((PointF) offset);
                // The view is drawn shortened, so the removed length is taken off its width.
                bounds.Width -= sectionOffset;
                this.mDrawingBounds = RectangleF.Union(this.mDrawingBounds, bounds);
            }
            // Margins are added after all views are united; UpdateFont runs last, once bounds and
            // scale are final.
            this.mDrawingBounds.X -= marginLeft;
            this.mDrawingBounds.Y -= marginTop;
            this.mDrawingBounds.Width += marginLeft + marginRight;
            this.mDrawingBounds.Height += marginTop + marginBottom;
            this.UpdateFont();
        }

        /// <summary>
        /// Only x is shortened; y passes through unchanged.
        /// </summary>
        internal Vector2 GetShrunkPosition(Vector2 position)
        {
            return new Vector2(this.GetShrunkPosition(position.X), position.Y);
        }

        /// <summary>
        /// Searches from the last section back for the first one starting at or before position. A
        /// position past that section's End lies in a cut gap and snaps to End + 25. Example with
        /// sections -50..300 (Offset 0) and 700..1050 (Offset 400): 500 maps to 325, and 800 maps
        /// to 400. Positions before every section are returned unchanged.
        /// </summary>
        internal double GetShrunkPosition(double position)
        {
            for (int i = this.mDrawSections.Count - 1; i >= 0; i--)
            {
                if (position >= this.mDrawSections[i].Start)
                {
                    if (position > this.mDrawSections[i].End)
                    {
                        position = this.mDrawSections[i].End + 25f;
                    }
                    return (position - this.mDrawSections[i].Offset);
                }
            }
            return position;
        }

        /// <summary>
        /// Reverses GetShrunkPosition by finding the first section whose shortened end (End -
        /// Offset) is at or beyond position, then adding back its Offset. Example with the sections
        /// above: 400 maps to 800. Beyond all sections the last Offset is used; with no sections
        /// the position is unchanged.
        /// </summary>
        internal float GetUnshrunkPosition(float position)
        {
            foreach (DrawSection section in this.mDrawSections)
            {
                if (position <= (section.End - section.Offset))
                {
                    return (position + section.Offset);
                }
            }
            if (this.mDrawSections.Count > 0)
            {
                return (position + this.mDrawSections[this.mDrawSections.Count - 1].Offset);
            }
            return position;
        }

        internal void DrawDimension(Graphics graphics, PointF point1, PointF point2, float linePos, DimensionDirection direction, DimensionTextPosition textPosition, string text)
        {
            // delta is taken before shrinking, so the default label reports the true distance.
            PointF delta = new PointF(point2.X - point1.X, point2.Y - point1.Y);
            point1.X = (float) this.GetShrunkPosition((double) point1.X);
            point2.X = (float) this.GetShrunkPosition((double) point2.X);
            // For Horizontal, linePos is an x coordinate of a vertical dimension line, so it is
            // shrunk too; for Vertical it is a y coordinate and stays as given.
            if (direction == DimensionDirection.Horizontal)
            {
                linePos = (float) this.GetShrunkPosition((double) linePos);
            }
            // Extension lines overshoot the dimension line by this gap, moved away from the
            // measured points, and the text alignment is chosen to sit on that outer side.
            float extensionGap = this.mDrawingScale / 200.0f;
            RectangleF rect = new RectangleF();
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            PointF lineStart = point1;
            PointF lineEnd = point2;
            if (direction == DimensionDirection.Horizontal)
            {
                lineStart.X = linePos;
                lineEnd.X = linePos;
            }
            else
            {
                lineStart.Y = linePos;
                lineEnd.Y = linePos;
            }
            float lineLength = (float) new Vector2((double) (lineStart.X - lineEnd.X), (double) (lineStart.Y - lineEnd.Y)).Length();
            // The arrowhead is a quarter of the font size, capped at a sixth of the line length so
            // short lines still fit both heads, then scaled by ViewScale. At 2 or below, no
            // arrowheads are drawn.
            float arrowSize = this.mDrawFont.Size / 4f;
            if (arrowSize > (lineLength / 6f))
            {
                arrowSize = lineLength / 6f;
            }
            arrowSize *= this.ViewScale;
            using (CustomLineCap cap = new AdjustableArrowCap(arrowSize, arrowSize))
            {
                using (Pen pen = new Pen(Color.Black, 0f))
                {
                    if (arrowSize > 2.0)
                    {
                        pen.CustomStartCap = cap;
                        pen.CustomEndCap = cap;
                    }
                    graphics.DrawLine(pen, lineStart, lineEnd);
                    // Flat caps stop the extension lines, drawn with the same pen, from getting
                    // arrowheads.
                    pen.StartCap = LineCap.Flat;
                    pen.EndCap = LineCap.Flat;
                    // Built from the dimension line's ends before the extension gap moves them;
                    // centred text is anchored at its centre.
                    rect = new RectangleF(lineStart, new SizeF());
                    rect = rect.Expand(lineEnd);
                    pen.DashPattern = this.DashDotPattern;
                    if (direction == DimensionDirection.Horizontal)
                    {
                        if (linePos > point1.X)
                        {
                            lineStart.X += extensionGap;
                            lineEnd.X += extensionGap;
                            format.LineAlignment = StringAlignment.Near;
                            format.Alignment = StringAlignment.Near;
                        }
                        else
                        {
                            lineStart.X -= extensionGap;
                            lineEnd.X -= extensionGap;
                            format.LineAlignment = StringAlignment.Far;
                            format.Alignment = StringAlignment.Far;
                        }
                    }
                    else if (linePos > point1.Y)
                    {
                        lineStart.Y += extensionGap;
                        lineEnd.Y += extensionGap;
                        format.LineAlignment = StringAlignment.Near;
                        format.Alignment = StringAlignment.Far;
                    }
                    else
                    {
                        lineStart.Y -= extensionGap;
                        lineEnd.Y -= extensionGap;
                        format.LineAlignment = StringAlignment.Far;
                        format.Alignment = StringAlignment.Near;
                    }
                    graphics.DrawLine(pen, lineStart, point1);
                    graphics.DrawLine(pen, lineEnd, point2);
                }
            }
            // The saved transform is restored after the text, so the translate and rotate do not
            // leak into later drawing.
            Matrix transform = graphics.Transform;
            if (textPosition == DimensionTextPosition.Centre)
            {
                PointF centre = rect.GetCentre();
                graphics.TranslateTransform(centre.X, centre.Y);
                format.Alignment = StringAlignment.Center;
            }
            else
            {
                // Non-centred text is anchored at the shifted end of the dimension line and
                // centred on it across its height.
                graphics.TranslateTransform(lineEnd.X, lineEnd.Y);
                format.LineAlignment = StringAlignment.Center;
            }
            if (direction == DimensionDirection.Horizontal)
            {
                if (text == null)
                {
                    // Horizontal mode measures along y, so the default label uses the y distance.
                    text = this.GetLengthString(Math.Abs(delta.Y));
                }
                if (textPosition == DimensionTextPosition.Centre)
                {
                    // Rotating -90 degrees runs centred text along the vertical dimension line.
                    graphics.RotateTransform(-90f);
                }
            }
            else
            {
                if (text == null)
                {
                    text = this.GetLengthString(Math.Abs(delta.X));
                }
                if (textPosition == DimensionTextPosition.Perpendicular)
                {
                    // In Vertical mode only Perpendicular text is rotated to stand across the
                    // horizontal line.
                    graphics.RotateTransform(-90f);
                }
            }
            graphics.DrawString(text, this.mDrawFont, Brushes.Black, new PointF(), format);
            graphics.Transform = transform;
        }

        /// <summary>
        /// Draws a segment with an arc showing its angle from the x axis, offset extension lines,
        /// an angle label and a rotated length label. Angle and length come from the unshrunk
        /// vector. Example: from (0,0) to (100,100) gives a length of about 141.4, an angle of 45
        /// degrees, an arc radius of about 70.7 and the label "45°".
        /// </summary>
        internal void DrawAngledDimension(Graphics graphics, PointF point1, PointF point2, float textOffset)
        {
            Vector2 v = ((Vector2) point2) - ((Vector2) point1);
            point1.X = (float) this.GetShrunkPosition((double) point1.X);
            point2.X = (float) this.GetShrunkPosition((double) point2.X);
            float length = (float) v.Length();
            double a = Math.Atan2(v.Y, v.X);
            float startAngle = (float) ((a * 180.0) / 3.1415926535897931);
            // (sin a, -cos a) is the unit normal to the segment, scaled by textOffset; for a = 0
            // it points toward negative y.
            Vector2 shift = new Vector2 {
                X = Math.Sin(a),
                Y = -Math.Cos(a)
            } * textOffset;
            using (Pen pen = new Pen(Color.Black, 0f))
            {
                float radius = length / 2f;
                RectangleF rect = new RectangleF(0f, 0f, 2f * radius, 2f * radius) {
                    X = point1.X - radius,
                    Y = point1.Y - radius
                };
                // The arc is centred on point1 and sweeps from the x axis through startAngle
                // degrees.
                graphics.DrawArc(pen, rect, 0f, startAngle);
                pen.DashPattern = this.DashDotPattern;
                graphics.DrawLine(pen, point1, point2);
                Vector2 startExtension = ((Vector2) point1) + shift;
                Vector2 endExtension = ((Vector2) point2) + shift;
                graphics.DrawLine(pen, (PointF) startExtension, point1);
                graphics.DrawLine(pen, (PointF) endExtension, point2);
                PointF location = point1;
                // The angle label sits along the half-angle direction, one segment length from
                // point1.
                location.X += length * ((float) Math.Cos((double) (a / 2.0)));
                location.Y += length * ((float) Math.Sin((double) (a / 2.0)));
                StringFormat format = new StringFormat {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Center
                };
                graphics.DrawString(string.Format("{0:0}°", Math.Abs(startAngle)), this.mDrawFont, Brushes.Black, location, format);
                PointF lengthPosition = point1;
                // The length label sits at the segment's midpoint, pushed out along the normal and
                // rotated to follow the segment.
                lengthPosition.X += ((length / 2f) * ((float) Math.Cos(a))) + ((float) shift.X);
                lengthPosition.Y += ((length / 2f) * ((float) Math.Sin(a))) + ((float) shift.Y);
                StringFormat lengthFormat = new StringFormat {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Far
                };
                string text = string.Format("{0}", this.GetLengthString(length));
                this.DrawRotatedText(graphics, text, Brushes.Black, lengthPosition, lengthFormat, startAngle);
            }
        }

        /// <summary>
        /// Translates to position and rotates by rotation degrees before drawing, then restores the
        /// saved transform so later drawing is not rotated.
        /// </summary>
        private void DrawRotatedText(Graphics graphics, string text, Brush brush, PointF position, StringFormat format, float rotation)
        {
            Matrix transform = graphics.Transform;
            graphics.TranslateTransform(position.X, position.Y);
            graphics.RotateTransform(rotation);
            graphics.DrawString(text, this.mDrawFont, Brushes.Black, PointF.Empty, format);
            graphics.Transform = transform;
        }

        /// <summary>
        /// Metric prints the raw value with two decimals, for example 1234.5 as "1234.50";
        /// otherwise the value is cast to Length and printed in feet and inches at
        /// mImperialPrecision.
        /// </summary>
        internal string GetLengthString(float value)
        {
            Length length = (Length) (double) value;
            if (this.mUnits == UnitsOfMeasurement.Metric)
            {
                return value.ToString("0.00");
            }
            return length.GetFeetAndInches(this.mImperialPrecision);
        }

        /// <summary>
        /// Metric prints the Length's Millimeters with two decimals; imperial uses the same
        /// feet-and-inches formatting as the float overload.
        /// </summary>
        internal string GetLengthString(Length length)
        {
            double millimeters = length.Millimeters;
            if (this.mUnits == UnitsOfMeasurement.Metric)
            {
                return millimeters.ToString("0.00");
            }
            return length.GetFeetAndInches(this.mImperialPrecision);
        }
    }
}

/*
 * Loads a piece from a CAM or DSTV file into a PieceView, then serves the view's work on it:
 * finding faces, converting points, painting, picking, measuring, resizing and turning the piece.
 * Face views are stacked down the drawing. Most methods map a drawing point to a face by taking
 * the displayed view whose band is nearest in Y and subtracting that view's ProfileOffset, and
 * they add the offset back to draw. Painting walks every displayed view once per draw section, so
 * a shortened piece shows each kept length slid left and clipped. Edits work on the holes,
 * scribes, face outlines and stamp held by the view. Length, width and chop/extend changes end
 * with RefreshLayout, and rotations end by clearing measurements and detecting copes again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using TALLENEX.StruCam;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Loading, face lookup, coordinate conversion, drawing, picking, selection, measuring,
    /// chop/extend and rotation of the piece.
    /// Drawing coordinates: X along the true (unshortened) length, Y down the stacked face views;
    /// a face's profile point is its drawing point less the face's ProfileOffset.
    /// </summary>
    public partial class PieceView
    {
        /// <summary>
        /// The four faces of a section. The default dummy rule uses this list to mark every face
        /// except WebFront as a dummy on shapes without flanges.
        /// </summary>
        private static readonly FaceType[] FourFaces = { FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear };

        #region Loading

        /// <summary>
        /// Reads a CAM (.cam) or DSTV (.nc/.nc1) piece file into a piece view. Returns null when the
        /// file cannot be read (with a message box when <paramref name="showErrors"/> is set).
        /// </summary>
        public static PieceView LoadCamFile(string fileName, bool viewOnlyMode, bool showErrors)
        {
            try
            {
                // The extension is lower-cased so ".NC1" and ".nc1" pick the same reader. Any
                // extension other than .nc or .nc1 falls through to the CAM reader. A null file
                // name makes ToLowerInvariant throw, and the catch below handles it like any other
                // read failure.
                string extension = Path.GetExtension(fileName).ToLowerInvariant();
                if (extension == ".nc" || extension == ".nc1")
                {
                    DstvReader.Reader reader = new DstvReader.Reader();
                    reader.Read(fileName);
                    // The DSTV path keeps the file's header comments as a cope comment block. The
                    // CAM path below passes null comments and the StruCad display mode instead.
                    TALLENEX.DSTV.DstvData data = reader.ProcessAsDstvFile();
                    CopeCommentBlock comments = new CopeCommentBlock(data.HeaderComments);
                    return new PieceView(data.Piece, comments, DisplayMode.Dstv, viewOnlyMode);
                }
                Piece piece = new CamReader().Read(fileName);
                return new PieceView(piece, null, DisplayMode.StruCad, viewOnlyMode);
            }
            catch (Exception ex)
            {
                // The failure is traced in every case; the message box appears only when
                // showErrors is set. Either way the method returns null, so every caller must
                // check for null before using the result.
                System.Diagnostics.Trace.WriteLine("PieceView.LoadCamFile " + fileName + ": " + ex);
                if (showErrors)
                {
                    MessageBox.Show(string.Format(CamViewerStrings.ErrorLoadingCamFile, fileName) + Environment.NewLine + ex.Message, CamViewerStrings.WarningCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return null;
            }
        }

        #endregion

        #region IUnitsProvider

        public UnitsOfMass UnitsOfMass
        {
            // Imperial units report pounds; any other setting reports kilograms.
            get { return mUnits == UnitsOfMeasurement.Imperial ? UnitsOfMass.Pounds : UnitsOfMass.Kilograms; }
        }

        public UnitsOfArea UnitsOfArea
        {
            get { return mUnits == UnitsOfMeasurement.Imperial ? UnitsOfArea.Metres : UnitsOfArea.Metres; }
        }

        public UnitsOfVolume UnitsOfVolume
        {
            get { return mUnits == UnitsOfMeasurement.Imperial ? UnitsOfVolume.Metres : UnitsOfVolume.Metres; }
        }

        public UnitsOfNthPower UnitsOfNthPower
        {
            // This is a fixed value, returned whatever mUnits holds; InchesDisplayStyle below
            // works the same way.
            get { return UnitsOfNthPower.Millimetres; }
        }

        public InchDisplayStyle InchesDisplayStyle
        {
            get { return InchDisplayStyle.FeetInches; }
        }

        #endregion

        #region Faces

        public ProfileView GetProfileView(FaceType faceType)
        {
            // Returns the first view with that face type, or null when the piece has no view for
            // it. FaceHasInternalPlates and ConvertProfilePointToGlobalPoint both accept that
            // null.
            return mProfileViews.FirstOrDefault(x => x.FaceType == faceType);
        }

        /// <summary>True for shapes with flange faces of their own (I, channel, angle and tee sections).</summary>
        public bool HasFlanges()
        {
            // Only the listed rolled sections count as flanged. Hollow sections, flats and any
            // other shape return false, and SetDummyProfiles then uses its non-flanged rule for
            // them.
            switch (mShapeType)
            {
                case ShapeType.UniversalBeam:
                case ShapeType.UniversalColumn:
                case ShapeType.RolledSteelJoists:
                case ShapeType.AsymmetricBeamSection:
                case ShapeType.RolledSteelChannels:
                case ShapeType.ParallelFlangeChannels:
                case ShapeType.RightSquareAngle:
                case ShapeType.TeeSection:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True when the face is one side of a plate whose other side is also a face: the two web
        /// faces of every shape except the hollow sections (whose four faces are four walls).
        /// </summary>
        public bool IsSharedFace(FaceType faceType)
        {
            // Flange faces are never shared, so only the two web faces can pass this test.
            if (faceType != FaceType.WebFront && faceType != FaceType.WebRear)
            {
                return false;
            }
            return mShapeType != ShapeType.SquareHollowSection && mShapeType != ShapeType.RectangularHollowSection;
        }

        /// <summary>Faces whose file Y runs up the drawing (their profiles are mirrored on load).</summary>
        public bool FlipHoleVertically(FaceType faceType)
        {
            // Angles mirror the web front and the top flange. Every other shape mirrors the web
            // front and the bottom flange. Example: on a beam, BotFlange returns true and
            // TopFlange returns false.
            if (mShapeType == ShapeType.RightSquareAngle)
            {
                return faceType == FaceType.WebFront || faceType == FaceType.TopFlange;
            }
            return faceType == FaceType.WebFront || faceType == FaceType.BotFlange;
        }

        /// <summary>The file origin of a Y-mirrored face sits at the bottom of its view.</summary>
        public bool FlipOrigin(FaceType faceType)
        {
            // Uses the same rule as FlipHoleVertically, so a face that is mirrored always has its
            // origin at the bottom.
            return FlipHoleVertically(faceType);
        }

        /// <summary>
        /// Faces that repeat another view (the rear of the web, the missing flange of a tee or
        /// angle, all but the front of a flat) are dummies, shown only with "display all faces".
        /// A face with contours of its own in the file is never a dummy.
        /// </summary>
        private void SetDummyProfiles()
        {
            // Example: a UniversalBeam has flanges, so only WebRear can be a dummy. An unlisted
            // shape without flanges falls to the default branch and gets TopFlange, BotFlange and
            // WebRear.
            FaceType[] dummies;
            switch (mShapeType)
            {
                case ShapeType.SquareHollowSection:
                case ShapeType.RectangularHollowSection:
                    // On hollow sections all four walls are real faces, so no face is a dummy.
                    dummies = new FaceType[0];
                    break;
                case ShapeType.TeeSection:
                case ShapeType.RightSquareAngle:
                    dummies = new[] { FaceType.BotFlange, FaceType.WebRear };
                    break;
                case ShapeType.FlatSection:
                    dummies = new[] { FaceType.TopFlange, FaceType.BotFlange, FaceType.WebRear };
                    break;
                default:
                    dummies = HasFlanges() ? new[] { FaceType.WebRear } : FourFaces.Where(f => f != FaceType.WebFront).ToArray();
                    break;
            }
            foreach (ProfileView profileView in mProfileViews)
            {
                // The flag is recomputed for every view on each call, so a face that has gained
                // contours since the last call loses an earlier dummy mark.
                profileView.DummyProfile = dummies.Contains(profileView.FaceType) && profileView.Profiles.Count == 0;
            }
        }

        public bool FaceHasInternalPlates(FaceType faceType)
        {
            ProfileView profileView = GetProfileView(faceType);
            // A face with no view is reported as having no internal plates.
            return profileView != null && profileView.NumInternalPlates > 0;
        }

        private IEnumerable<ProfileView> DisplayedViews
        {
            // Hidden views and views with an Unknown face are left out. Drawing, picking, face
            // lookup and containment use this list, so those views can never be drawn or hit.
            get { return mProfileViews.Where(x => x.DisplayProfile && x.FaceType != FaceType.Unknown); }
        }

        /// <summary>The displayed face whose view band is nearest to the drawing Y.</summary>
        public ProfileView GetClosestFace(double y)
        {
            ProfileView closest = null;
            double best = double.MaxValue;
            foreach (ProfileView profileView in DisplayedViews)
            {
                // The band runs from ProfileOffset.Y down by the view height. Example: a band from
                // 100 to 150 gives a distance of 10 for y = 160 and a distance of 0 for y = 120.
                // Because the test below is strictly "less than", the first view wins a tie.
                double top = profileView.ProfileOffset.Y;
                double bottom = top + profileView.ProfileSize.Y;
                double distance = y < top ? top - y : (y > bottom ? y - bottom : 0.0);
                if (distance < best)
                {
                    best = distance;
                    closest = profileView;
                }
            }
            // When no view is displayed, the first view of any kind is returned. The result is
            // null only when the piece has no views at all.
            return closest ?? mProfileViews.FirstOrDefault();
        }

        public void ConvertGlobalPointToProfilePoint(Vector2 globalPoint, out Vector2 profilePoint, out ProfileView profileView)
        {
            profileView = GetClosestFace(globalPoint.Y);
            // When there is no view at all, the drawing point is returned unchanged as the profile
            // point.
            profilePoint = profileView == null ? globalPoint : globalPoint - profileView.ProfileOffset;
        }

        public Vector2 ConvertProfilePointToGlobalPoint(ProfileView profileView, Vector2 profilePoint)
        {
            return profileView == null ? profilePoint : profilePoint + profileView.ProfileOffset;
        }

        public Vector2 ConvertProfilePointToGlobalPoint(FaceType faceType, Vector2 profilePoint)
        {
            return ConvertProfilePointToGlobalPoint(GetProfileView(faceType), profilePoint);
        }

        /// <summary>The displayed face with material (a Face2D of its outline) under the drawing point.</summary>
        public bool GetContainingFace(Vector2 globalPoint, out ProfileView profileView, out Face2D face)
        {
            // Views are tried in DisplayedViews order and their faces in SolidGeometry order, and
            // the first face that holds the point wins. Views with no solid geometry cannot be
            // hit.
            foreach (ProfileView view in DisplayedViews)
            {
                if (view.SolidGeometry == null)
                {
                    continue;
                }
                Vector2 local = globalPoint - view.ProfileOffset;
                foreach (Face2D candidate in view.SolidGeometry.Faces)
                {
                    // A point lying exactly on an outline edge counts as inside that face.
                    if (candidate.PointInsideFace(local) || candidate.PointOnFaceEdge(local))
                    {
                        profileView = view;
                        face = candidate;
                        return true;
                    }
                }
            }
            profileView = null;
            face = null;
            return false;
        }

        #endregion

        #region Drawing

        private void UpdateFont()
        {
            // The font grows with the drawing scale and never drops below one pixel. Example: a
            // scale of 250 gives a 2.5 px font, and a scale of 50 gives 1 px.
            float size = Math.Max(1f, mDrawingScale / 100f);
            // The old Font holds a GDI resource, so it is disposed before the reference is
            // replaced.
            if (mDrawFont != null)
            {
                mDrawFont.Dispose();
            }
            mDrawFont = new Font(mFontFamily, size, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Paints the face views (each shortened section clipped and slid left by the length cut
        /// out before it), then the labels, dimensions and measurements.
        /// </summary>
        internal void DrawPiece(Graphics graphics, DrawComponentParts parts, int width, int height)
        {
            // The font is created on first paint when nothing has set it yet.
            if (mDrawFont == null)
            {
                UpdateFont();
            }
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Matrix.Translate prepends by default, so a point is first shifted by the view offset
            // and then scaled. Example: with offset X 100 and scale 2, drawing X 150 lands at
            // device X 100.
            Matrix view = new Matrix();
            view.Scale(mViewScale, mViewScale);
            view.Translate(-mViewOffset.X, -mViewOffset.Y);
            graphics.Transform = view;

            if (mBorderRect.HasValue)
            {
                // A pen of width 0 draws a one-pixel line whatever the view scale is.
                using (Pen border = new Pen(Color.Black, 0))
                {
                    graphics.DrawRectangle(border, mBorderRect.Value.X, mBorderRect.Value.Y, mBorderRect.Value.Width, mBorderRect.Value.Height);
                }
            }

            // An unshortened piece uses one section spanning ±1e9 with zero offset. Because that
            // makes the count 1, no clip is set below and each view is drawn once in full.
            List<DrawSection> sections = mDrawSections.Count > 0 ? mDrawSections
                : new List<DrawSection> { new DrawSection { Start = -1e9f, End = 1e9f, Offset = 0 } };
            List<ProfileView> views = DisplayedViews.ToList();
            foreach (ProfileView profileView in views)
            {
                // BeginPieceDraw runs on every displayed view before any of them draws anything.
                profileView.BeginPieceDraw();
            }

            foreach (ProfileView profileView in views)
            {
                foreach (DrawSection section in sections)
                {
                    // The field holds the section being drawn during this pass. After the loop it
                    // is left on the last section.
                    mActiveDrawSection = section;
                    GraphicsState state = graphics.Save();
                    // The view is slid left by the length removed before this section and moved
                    // down to its own band.
                    graphics.TranslateTransform(-section.Offset, (float)profileView.ProfileOffset.Y);
                    // Whole-view clips are dropped: libgdiplus cannot intersect the outline
                    // regions DrawProfile makes with a clip as large as the view.
                    graphics.ResetClip();
                    // With several sections, each pass is clipped to its own X range so the
                    // shifted copies do not overlap.
                    if (sections.Count > 1)
                    {
                        // The clip is set in device pixels (identity transform), where libgdiplus
                        // keeps it when the drawing code later changes the transform.
                        float margin = (float)profileView.ProfileSize.Y * 0.25f;
                        PointF[] corners = { new PointF(section.Start, -margin), new PointF(section.End, (float)profileView.ProfileSize.Y + margin) };
                        // TransformPoints turns the two world-space corners into device pixels
                        // using the current transform, translation included.
                        graphics.Transform.TransformPoints(corners);
                        Matrix world = graphics.Transform;
                        graphics.ResetTransform();
                        graphics.SetClip(RectangleF.FromLTRB(corners[0].X, corners[0].Y, corners[1].X, corners[1].Y));
                        graphics.Transform = world;
                    }
                    DrawFaceContents(graphics, profileView, parts);
                    // Restoring the state undoes this section's translation and clip before the
                    // next section is drawn.
                    graphics.Restore(state);
                }

                // Dimensions and labels are drawn once per view, not once per section, shifted
                // only in Y to the view's band.
                GraphicsState labelState = graphics.Save();
                graphics.TranslateTransform(0, (float)profileView.ProfileOffset.Y);
                if ((parts & DrawComponentParts.ProfileDimensions) != 0)
                {
                    profileView.DrawProfileDimensions(graphics);
                }
                if ((parts & DrawComponentParts.FaceNameLabel) != 0)
                {
                    profileView.DrawFaceNameLabel(graphics);
                }
                if ((parts & DrawComponentParts.CopeLabels) != 0 && mCope != null)
                {
                    profileView.DrawCopeLabels(graphics, Cope.LeftRightSides);
                }
                graphics.Restore(labelState);
            }

            // Section lines are drawn only when the option is on and the piece is actually
            // shortened.
            if (mDisplaySectionLines && sections.Count > 1)
            {
                DrawSectionLines(graphics, sections, views);
            }

            // Measurements are drawn last, in drawing coordinates, after every view has been
            // painted.
            if ((parts & DrawComponentParts.Measurements) != 0)
            {
                foreach (Measurement measurement in mMeasurements)
                {
                    DrawMeasurement(graphics, measurement);
                }
            }
        }

        private void DrawFaceContents(Graphics graphics, ProfileView profileView, DrawComponentParts parts)
        {
            // Nothing from the outline is drawn unless Profiles is set. CutProfile then chooses
            // between the full profile and the bare outline, and the bare outline is drawn only
            // when solid geometry exists.
            if ((parts & DrawComponentParts.Profiles) != 0)
            {
                if ((parts & DrawComponentParts.CutProfile) != 0)
                {
                    GraphicsState state = graphics.Save();
                    try
                    {
                        profileView.DrawProfile(graphics, (parts & (DrawComponentParts.ProfileOrigins | DrawComponentParts.UCS)) != 0);
                    }
                    catch (OutOfMemoryException)
                    {
                        // Mono's libgdiplus cannot clip to large outline regions (the internal
                        // plate bands); the outline itself is still drawn.
                        graphics.Restore(state);
                        // A fresh state is saved so that the Restore after the try block still has
                        // a state to match.
                        state = graphics.Save();
                        profileView.DrawOutlineGeometry(graphics);
                    }
                    graphics.Restore(state);
                }
                else if (profileView.SolidGeometry != null)
                {
                    profileView.DrawOutlineGeometry(graphics);
                }
            }
            // Limits are drawn only when the view option and the HoleArea part flag are both set.
            if (mDisplayLimits && (parts & DrawComponentParts.HoleArea) != 0)
            {
                profileView.DrawLimits(graphics, 22.0);
            }
            if ((parts & DrawComponentParts.Scribes) != 0)
            {
                profileView.DrawScribes(graphics);
            }
            if ((parts & DrawComponentParts.Splits) != 0)
            {
                profileView.DrawSplits(graphics);
            }
            if ((parts & DrawComponentParts.Stamps) != 0)
            {
                profileView.DrawStamp(graphics);
            }
            // Later calls paint over earlier ones, so holes and their dimensions end up over
            // scribes, splits and the stamp.
            if ((parts & DrawComponentParts.Holes) != 0)
            {
                profileView.DrawHoles(graphics);
            }
            if ((parts & DrawComponentParts.HoleDimensions) != 0)
            {
                profileView.DrawHoleDimensions(graphics);
            }
            // Cope edges are drawn only when copes have been detected.
            if ((parts & DrawComponentParts.CutOutsides) != 0 && mCope != null)
            {
                profileView.DrawCopeEdges(graphics);
            }
        }

        private void DrawSectionLines(Graphics graphics, List<DrawSection> sections, List<ProfileView> views)
        {
            if (views.Count == 0)
            {
                return;
            }
            // The dashed lines span from the top of the highest displayed view to the bottom of
            // the lowest.
            float top = (float)views.Min(v => v.ProfileOffset.Y);
            float bottom = (float)views.Max(v => v.ProfileOffset.Y + v.ProfileSize.Y);
            using (Pen pen = new Pen(Palette.RemovedMaterialEdges, 0) { DashStyle = DashStyle.Dash })
            {
                for (int i = 0; i < sections.Count - 1; i++)
                {
                    // Each gap between kept lengths gets two lines: the shifted end of one section
                    // and the shifted start of the next. Example: End 1000 with Offset 0 and Start
                    // 3000 with Offset 1800 give lines at X 1000 and X 1200.
                    float x1 = sections[i].End - sections[i].Offset;
                    float x2 = sections[i + 1].Start - sections[i + 1].Offset;
                    graphics.DrawLine(pen, x1, top, x1, bottom);
                    graphics.DrawLine(pen, x2, top, x2, bottom);
                }
            }
        }

        #endregion

        #region Measurements

        /// <summary>
        /// A measurement between two drawing points, its dimension line through the line
        /// position (or beside the points). Null for coincident points or points on different faces.
        /// </summary>
        public Measurement CreateMeasurement(Vector2 start, Vector2 end, Vector2? linePosition, MeasurementType type)
        {
            // Points less than 1e-6 apart give no measurement.
            if ((end - start).Length() < 1e-6)
            {
                return null;
            }
            // Both points must resolve to the same nearest face. The start point's face is the one
            // the measurement is stored on.
            ProfileView face = GetClosestFace(start.Y);
            if (face == null || GetClosestFace(end.Y) != face)
            {
                return null;
            }
            Measurement measurement = new Measurement();
            measurement.Face = face.FaceType;
            measurement.Type = type;
            // Points are stored relative to the face, so the measurement stays on its face when
            // the layout moves the views.
            measurement.StartPosition = start - face.ProfileOffset;
            measurement.EndPosition = end - face.ProfileOffset;
            // Without a line position, the dimension line passes through the end point.
            Vector2 line = linePosition.HasValue ? linePosition.Value - face.ProfileOffset : measurement.EndPosition;
            switch (type)
            {
                case MeasurementType.Horizontal:
                    // A horizontal measurement keeps the Y of its dimension line, and a vertical
                    // one keeps the X. Example: a line point of (300, 40) on the face gives a
                    // horizontal offset of 40.
                    measurement.Offset = line.Y;
                    break;
                case MeasurementType.Vertical:
                    measurement.Offset = line.X;
                    break;
                default:
                    // For an aligned measurement, the normal is the unit direction turned a
                    // quarter turn: a start of (0,0) and an end of (10,0) give a normal of (0,1).
                    // The offset combines the line point's displacement from the start with this
                    // normal through the Vector2 % operator.
                    Vector2 direction = (measurement.EndPosition - measurement.StartPosition).GetNormalizedCopy();
                    Vector2 normal = new Vector2(-direction.Y, direction.X);
                    measurement.Offset = (line - measurement.StartPosition) % normal;
                    break;
            }
            return measurement;
        }

        internal void DrawMeasurement(Graphics graphics, Measurement measurement)
        {
            // If the face has no view, the stored points are used with a zero offset.
            ProfileView face = GetProfileView(measurement.Face);
            Vector2 offset = face == null ? Vector2.Zero : face.ProfileOffset;
            Vector2 start = measurement.StartPosition + offset;
            Vector2 end = measurement.EndPosition + offset;
            switch (measurement.Type)
            {
                case MeasurementType.Horizontal:
                    // The stored Y offset is moved back into drawing space by the face's Y offset.
                    // The label is the absolute X distance between the points.
                    DrawDimension(graphics, (PointF)start, (PointF)end, (float)(measurement.Offset + offset.Y), DimensionDirection.Vertical, DimensionTextPosition.Parallel, GetLengthString((float)Math.Abs(end.X - start.X)));
                    break;
                case MeasurementType.Vertical:
                    DrawDimension(graphics, (PointF)start, (PointF)end, (float)measurement.Offset, DimensionDirection.Horizontal, DimensionTextPosition.Parallel, GetLengthString((float)Math.Abs(end.Y - start.Y)));
                    break;
                default:
                    Vector2 direction = (end - start).GetNormalizedCopy();
                    Vector2 shift = new Vector2(-direction.Y, direction.X) * measurement.Offset;
                    PointF p1 = (PointF)(start + shift);
                    PointF p2 = (PointF)(end + shift);
                    // GetShrunkPosition maps a true X to the shortened drawing X; Y is left as it
                    // is. The label below still measures the true distance between the unshrunk
                    // points.
                    p1.X = (float)GetShrunkPosition(p1.X);
                    p2.X = (float)GetShrunkPosition(p2.X);
                    using (Pen pen = new Pen(Palette.Selected, 0))
                    {
                        // The two witness lines run from each shrunk end point to the shifted
                        // dimension line, and the third line joins the shifted ends.
                        graphics.DrawLine(pen, new PointF((float)GetShrunkPosition(start.X), (float)start.Y), p1);
                        graphics.DrawLine(pen, new PointF((float)GetShrunkPosition(end.X), (float)end.Y), p2);
                        graphics.DrawLine(pen, p1, p2);
                    }
                    using (Brush brush = new SolidBrush(Palette.Selected))
                    {
                        PointF middle = new PointF((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
                        graphics.DrawString(GetLengthString((float)(end - start).Length()), mDrawFont, brush, middle);
                    }
                    break;
            }
        }

        /// <summary>The measurement whose end points or dimension line pass within the tolerance of the point.</summary>
        public bool GetMeasurement(Vector2 globalPoint, double tolerance, out Measurement measurement)
        {
            foreach (Measurement candidate in mMeasurements)
            {
                ProfileView face = GetProfileView(candidate.Face);
                Vector2 offset = face == null ? Vector2.Zero : face.ProfileOffset;
                Vector2 start = candidate.StartPosition + offset;
                Vector2 end = candidate.EndPosition + offset;
                // The test segment is the dimension line in drawing coordinates: at the offset Y
                // for horizontal, at the offset X for vertical, and shifted along the normal for
                // aligned measurements.
                Vector2 a = start, b = end;
                switch (candidate.Type)
                {
                    case MeasurementType.Horizontal:
                        a = new Vector2(start.X, candidate.Offset + offset.Y);
                        b = new Vector2(end.X, candidate.Offset + offset.Y);
                        break;
                    case MeasurementType.Vertical:
                        a = new Vector2(candidate.Offset, start.Y);
                        b = new Vector2(candidate.Offset, end.Y);
                        break;
                    default:
                        Vector2 direction = (end - start).GetNormalizedCopy();
                        Vector2 shift = new Vector2(-direction.Y, direction.X) * candidate.Offset;
                        a = start + shift;
                        b = end + shift;
                        break;
                }
                double fraction;
                // A fraction between 0 and 1 limits hits to the segment between a and b, not the
                // infinite line. The first measurement that matches is returned.
                if (Functions.PointLineIntersection2D(globalPoint, a, b, out fraction, tolerance) && fraction >= 0 && fraction <= 1)
                {
                    measurement = candidate;
                    return true;
                }
            }
            measurement = null;
            return false;
        }

        public bool GetMeasurement(PointF point, double tolerance, out Measurement measurement)
        {
            // Converts the PointF to a Vector2 and uses the same hit test.
            return GetMeasurement((Vector2)point, tolerance, out measurement);
        }

        #endregion

        #region Picking and selection

        /// <summary>Holes and scribe parts under the drawing rectangle, on every displayed face.</summary>
        internal IEnumerable<ISelectable> PickFeatures(CamControl camControl, RectangleF rectangle, View2DControl.PickType pickType)
        {
            List<ISelectable> picked = new List<ISelectable>();
            foreach (ProfileView profileView in DisplayedViews)
            {
                // For each displayed view, holes are added before scribe parts, so the list is
                // ordered by view and then by feature kind.
                picked.AddRange(profileView.PickHoles(rectangle, pickType).Cast<ISelectable>());
                picked.AddRange(profileView.PickScribes(rectangle, pickType).Cast<ISelectable>());
            }
            return picked;
        }

        /// <summary>
        /// Each displayed view picks its rear holes, and the results are combined in DisplayedViews
        /// order.
        /// </summary>
        internal IEnumerable<HoleView> PickRearHoles(RectangleF rectangle, View2DControl.PickType pickType)
        {
            List<HoleView> picked = new List<HoleView>();
            foreach (ProfileView profileView in DisplayedViews)
            {
                picked.AddRange(profileView.PickRearHoles(rectangle, pickType));
            }
            return picked;
        }

        internal void PickCopes(RectangleF rectangle, View2DControl.PickType pickType)
        {
            // Only displayed views take part. The picked copes are kept by the views themselves,
            // since nothing is returned.
            foreach (ProfileView profileView in DisplayedViews)
            {
                profileView.PickCopes(rectangle, pickType);
            }
        }

        public IEnumerable<ISelectable> GetAllFeatures()
        {
            // The sequence is lazy and lists holes, then scribe parts, then split points. A caller
            // that changes the lists while iterating must copy it first.
            return mHoles.Cast<ISelectable>()
                .Concat(mScribes.SelectMany(s => s.Parts).Cast<ISelectable>())
                .Concat(mSplits.SelectMany(s => s.Points).Cast<ISelectable>());
        }

        public IEnumerable<ISelectable> GetSelectedFeatures()
        {
            // ToList takes a snapshot, so callers can delete or deselect features while walking
            // the result.
            return GetAllFeatures().Where(x => x.Selected).ToList();
        }

        public IEnumerable<HoleView> GetAllHolesInGroup(HoleViewGroup group)
        {
            // The hole list is copied, so the result stays the same when holes are removed later.
            return mHoles.Where(x => x.Group == group).ToList();
        }

        /// <summary>
        /// The selected holes; groups only partly selected are counted and their unselected holes
        /// returned in <paramref name="groupedHolesWithRemainingHolesInGroup"/>.
        /// </summary>
        public List<HoleView> GetSelectedHolesIdentifyingPartialGroupSelection(out int numPartialDeletedGroupsDueToHoleSelection,
            out int numPartialDeletedGroups, out int numPartialDeletedGroupsDueToMissingHolesFromGroup,
            out List<HoleView> groupedHolesWithRemainingHolesInGroup)
        {
            // Only selected holes are returned; the counts describe the groups those holes belong
            // to.
            List<HoleView> selected = mHoles.Where(x => x.Selected).ToList();
            groupedHolesWithRemainingHolesInGroup = new List<HoleView>();
            numPartialDeletedGroupsDueToHoleSelection = 0;
            numPartialDeletedGroupsDueToMissingHolesFromGroup = 0;
            // Each group is visited once, however many of its holes are selected, and ungrouped
            // holes are skipped. Example: a group of four with three selected has one hole left,
            // so the counter rises by one and that hole is added to the out list.
            foreach (HoleViewGroup group in selected.Where(x => x.Group != null).Select(x => x.Group).Distinct())
            {
                List<HoleView> remaining = mHoles.Where(x => x.Group == group && !x.Selected).ToList();
                if (remaining.Count > 0)
                {
                    numPartialDeletedGroupsDueToHoleSelection++;
                    groupedHolesWithRemainingHolesInGroup.AddRange(remaining);
                }
            }
            // The total is the sum of the two per-cause counters.
            numPartialDeletedGroups = numPartialDeletedGroupsDueToHoleSelection + numPartialDeletedGroupsDueToMissingHolesFromGroup;
            return selected;
        }

        public void DeleteHole(HoleView hole)
        {
            // The hole is removed from the view's list only; List.Remove does nothing when the
            // hole is not there.
            mHoles.Remove(hole);
        }

        #endregion

        #region Editing

        public void ReDetectCopes()
        {
            // Copes are detected again from the current outlines.
            InitializeCopes(true);
        }

        /// <summary>
        /// Sets the length of every face view (and of the piece); with <paramref name="force"/>
        /// the face outlines are reset to the new length as well.
        /// </summary>
        public void SetPieceLength(double length, bool force)
        {
            // A zero or negative length is ignored. The same length is ignored too, unless force
            // is set.
            if (length <= 0 || (!force && length == mPieceLength))
            {
                return;
            }
            // The old length is the origin for the outline change. Example: going from 6000 to
            // 5000 with force set chops 1000 off at X 6000. Without force, only the view sizes
            // change.
            double oldLength = mPieceLength;
            mPieceLength = length;
            foreach (ProfileView profileView in mProfileViews)
            {
                Vector2 size = profileView.ProfileSize;
                size.X = length;
                profileView.ProfileSize = size;
                if (force && profileView.SolidGeometry != null)
                {
                    profileView.ChopExtend(0, 0, oldLength, length - oldLength, ChopExtendDirection.X);
                }
            }
            // The layout is refreshed once, after every view has been resized.
            RefreshLayout();
        }

        /// <summary>Sets the depth of the web views (the section depth).</summary>
        public void SetPieceWidth(double width, bool force)
        {
            // The depth lives on the original piece's section, and only the two web views are
            // resized.
            if (width <= 0 || (!force && width == mOriginalPiece.Section.Depth))
            {
                return;
            }
            // Example: going from 300 to 350 extends the web outlines by 50 from Y 300. Unlike
            // SetPieceLength, the outlines change whenever geometry exists, whether or not force
            // is set.
            double oldWidth = mOriginalPiece.Section.Depth;
            mOriginalPiece.Section.Depth = width;
            foreach (FaceType faceType in new[] { FaceType.WebFront, FaceType.WebRear })
            {
                ProfileView profileView = GetProfileView(faceType);
                if (profileView == null)
                {
                    continue;
                }
                Vector2 size = profileView.ProfileSize;
                size.Y = width;
                profileView.ProfileSize = size;
                if (profileView.SolidGeometry != null)
                {
                    profileView.ChopExtend(0, 0, oldWidth, width - oldWidth, ChopExtendDirection.Y);
                }
            }
            RefreshLayout();
        }

        /// <summary>
        /// Moves the ends of the piece: features beyond each origin move with that end (when
        /// shifted), the outline, scribes and holes follow and the length changes by both distances.
        /// </summary>
        public void ChopExtendPiece(double leftOrigin, double leftDistance, bool shiftLeftFeatures,
            double rightOrigin, double rightDistance, bool shiftRightFeatures, ChopExtendDirection direction)
        {
            foreach (ProfileView profileView in mProfileViews)
            {
                // A Y change affects only the web faces; flange views keep their size and outline.
                if (direction == ChopExtendDirection.Y && profileView.FaceType != FaceType.WebFront && profileView.FaceType != FaceType.WebRear)
                {
                    continue;
                }
                profileView.ChopExtend(leftOrigin, leftDistance, rightOrigin, rightDistance, direction);
                Vector2 size = profileView.ProfileSize;
                if (direction == ChopExtendDirection.X)
                {
                    // The view size changes by the sum of both distances, so a negative distance
                    // shortens it. Example: -100 at the left and 50 at the right make the view 50
                    // shorter.
                    size.X += leftDistance + rightDistance;
                }
                else
                {
                    size.Y += leftDistance + rightDistance;
                }
                profileView.ProfileSize = size;
            }
            // Scribe parts are given the shift flags, so features beyond an origin move or stay as
            // requested. The face outlines above are not given these flags.
            foreach (ScribePart part in mScribes.SelectMany(s => s.Parts))
            {
                part.ChopExtend(leftOrigin, leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures, direction);
            }
            // The loop walks a copy because holes are removed from mHoles inside it.
            foreach (HoleView hole in mHoles.ToList())
            {
                Vector2 slotEnd = hole.SlotEndPosition;
                Vector2 position = hole.Position;
                double moved, movedEnd;
                bool chopped, choppedEnd;
                if (direction == ChopExtendDirection.X)
                {
                    // The hole centre and the slot end go through the same rules, so a slot keeps
                    // its length unless one end lies in a moving region.
                    ChopExtendTool.ChopExtendPosition(position.X, out moved, out chopped, leftOrigin, leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures);
                    ChopExtendTool.ChopExtendPosition(slotEnd.X, out movedEnd, out choppedEnd, leftOrigin, leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures);
                    position.X = moved;
                    slotEnd.X = movedEnd;
                }
                else
                {
                    ChopExtendTool.ChopExtendPosition(position.Y, out moved, out chopped, leftOrigin, leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures);
                    ChopExtendTool.ChopExtendPosition(slotEnd.Y, out movedEnd, out choppedEnd, leftOrigin, leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures);
                    position.Y = moved;
                    slotEnd.Y = movedEnd;
                }
                // If either end falls in the removed part, the whole hole is removed.
                if (chopped || choppedEnd)
                {
                    // A hole in the part cut away goes with it.
                    mHoles.Remove(hole);
                    continue;
                }
                hole.Position = position;
                hole.SlotEndPosition = slotEnd;
            }
            // Only X changes alter the piece length. Y changes resize the web views but leave the
            // length and the section depth as they were.
            if (direction == ChopExtendDirection.X)
            {
                mPieceLength += leftDistance + rightDistance;
            }
            RefreshLayout();
        }

        /// <summary>The box round the cope edges of one end (or edge) on the given faces.</summary>
        public bool GetCopeBounds(CopeSide copeSide, FaceType[] faces, out Vector2 min, out Vector2 max)
        {
            // The bounds start at the opposite extremes so the first corner sets both. When
            // nothing is found they stay there, so callers must check the return value.
            min = new Vector2(double.MaxValue, double.MaxValue);
            max = new Vector2(double.MinValue, double.MinValue);
            bool found = false;
            if (mCope == null)
            {
                return false;
            }
            foreach (FaceType faceType in faces)
            {
                // Parameters come from the requested cope side only, face by face. A parameter set
                // whose GetBounds fails adds nothing.
                foreach (ProfileParameters profileParams in mCope.GetSideParameters(copeSide).GetOrderedParametersForFace(faceType))
                {
                    Vector2[] bounds;
                    if (profileParams.GetBounds(out bounds, false))
                    {
                        foreach (Vector2 corner in bounds)
                        {
                            min = new Vector2(Math.Min(min.X, corner.X), Math.Min(min.Y, corner.Y));
                            max = new Vector2(Math.Max(max.X, corner.X), Math.Max(max.Y, corner.Y));
                        }
                        found = true;
                    }
                }
            }
            return found;
        }

        #endregion

        #region Rotations

        /// <summary>Turns the piece over about its length: top and bottom flange, web front and rear change places.</summary>
        public void RotateAboutMemberAxis()
        {
            // The turn about the member axis swaps both flanges and both webs and mirrors nothing.
            RotatePiece(f => Opposite(f, true, true), false);
        }

        /// <summary>Turns the piece end for end in the flange plane: web front and rear change places.</summary>
        public void RotateInFlangePlane()
        {
            // An end-for-end turn in the flange plane swaps only the webs and mirrors every face.
            RotatePiece(f => Opposite(f, false, true), true);
        }

        /// <summary>Turns the piece end for end in the web plane: top and bottom flange change places.</summary>
        public void RotateInWebPlane()
        {
            // An end-for-end turn in the web plane swaps only the flanges and mirrors every face.
            RotatePiece(f => Opposite(f, true, false), true);
        }

        /// <summary>
        /// Example: TopFlange with swapFlanges becomes BotFlange, WebFront with only swapFlanges
        /// stays WebFront, and any other face is returned unchanged.
        /// </summary>
        private static FaceType Opposite(FaceType face, bool swapFlanges, bool swapWebs)
        {
            if (swapFlanges && (face == FaceType.TopFlange || face == FaceType.BotFlange))
            {
                return face == FaceType.TopFlange ? FaceType.BotFlange : FaceType.TopFlange;
            }
            if (swapWebs && (face == FaceType.WebFront || face == FaceType.WebRear))
            {
                return face == FaceType.WebFront ? FaceType.WebRear : FaceType.WebFront;
            }
            return face;
        }

        /// <summary>
        /// Moves every face's outline, holes and scribes to the face it becomes, mirrored along the
        /// length (X) and across the face (Y) for end-for-end turns; the member-axis turn mirrors
        /// nothing, as the opposite face runs Y the other way. The copes are then detected again
        /// from the turned outlines.
        /// </summary>
        private void RotatePiece(Func<FaceType, FaceType> faceMap, bool endForEnd)
        {
            // Sizes are taken before any face type changes, so each face is mirrored in its old
            // size. Every view must have a different FaceType, because ToDictionary throws on a
            // duplicate key.
            Dictionary<FaceType, Vector2> sizes = mProfileViews.ToDictionary(p => p.FaceType, p => p.ProfileSize);
            Func<FaceType, Vector2, Vector2> mirror = (face, p) =>
            {
                Vector2 size = sizes.ContainsKey(face) ? sizes[face] : Vector2.Zero;
                // Example: on a 6000 by 300 face, an end-for-end turn maps (1000, 50) to (5000,
                // 250). Without endForEnd, points are returned unchanged.
                return endForEnd ? new Vector2(size.X - p.X, size.Y - p.Y) : p;
            };

            foreach (ProfileView profileView in mProfileViews)
            {
                FaceType oldFace = profileView.FaceType;
                if (profileView.SolidGeometry != null)
                {
                    foreach (Loop2D loop in profileView.SolidGeometry.Faces.SelectMany(f => f.Loops))
                    {
                        foreach (Edge2D edge in loop.Edges)
                        {
                            edge.StartVertex.Position = mirror(oldFace, edge.StartVertex.Position);
                            edge.EndVertex.Position = mirror(oldFace, edge.EndVertex.Position);
                            ArcEdge2D arc = edge as ArcEdge2D;
                            if (arc != null)
                            {
                                // Arc centres are mirrored with their end points, so the arcs keep
                                // their radius.
                                arc.Centre = mirror(oldFace, arc.Centre);
                            }
                        }
                    }
                }
                // The face type changes only after the outline has been mirrored using the old
                // face's size.
                profileView.FaceType = faceMap(oldFace);
            }
            foreach (HoleView hole in mHoles)
            {
                FaceType oldFace = hole.Face;
                // Both hole positions are mirrored using the face the hole was on before the turn.
                Vector2 slotEnd = mirror(oldFace, hole.SlotEndPosition);
                hole.Position = mirror(oldFace, hole.Position);
                hole.SlotEndPosition = slotEnd;
                hole.Face = faceMap(oldFace);
            }
            foreach (Scribe scribe in mScribes)
            {
                FaceType oldFace = scribe.Face;
                foreach (ScribePart part in scribe.Parts)
                {
                    if (part.Contour != null)
                    {
                        foreach (ContourEdge edge in part.Contour.Edges)
                        {
                            edge.Start = mirror(oldFace, edge.Start);
                            edge.End = mirror(oldFace, edge.End);
                            ContourArcEdge arc = edge as ContourArcEdge;
                            if (arc != null)
                            {
                                arc.Centre = mirror(oldFace, arc.Centre);
                            }
                        }
                    }
                    if (part.Text != null)
                    {
                        // Scribe text positions move with their contours.
                        part.Text.Position = mirror(oldFace, part.Text.Position);
                    }
                }
                scribe.Face = faceMap(oldFace);
            }
            // The stamp is mirrored on its old face and then moved to the new one, like the holes.
            mStampPosition = mirror(mStampFace, mStampPosition);
            mStampFace = faceMap(mStampFace);
            // Measurements are cleared rather than moved, so none stays pointing at a face that
            // has changed places.
            mMeasurements.Clear();
            // Copes are found from the turned outlines.
            ReDetectCopes();
        }

        #endregion
    }
}

/*
 * Mouse-driven editing tools for a CAM piece view. A base tool keeps the shared state for relative
 * coordinate entry, and a derived tool places holes. Mouse moves snap the cursor to the drawing
 * and keep a floating coordinates editor next to a gray reference line. A left click either
 * advances the relative-entry sequence (one reference point, or the intersection of two picked
 * edges) or opens a properties dialog whose pitch lists expand into a grid of holes.
 * OnToolActivate must run before SetCoordInputMode or any key handling, because it creates the
 * editor those paths use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Drawing;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Shared.Utility;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Applications.Cam.Forms;
using TALLENEX.Shared.Imports;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using TALLENEX.StruCam;
using FeniceWriter;
using DstvReader;

namespace TALLENEX.Applications.Cam
{
    // The base UserTool class
    public class UserTool
    {
        /// <summary>
        /// Owning view; it supplies the drawing-to-client conversions, the status bar and the piece
        /// data.
        /// </summary>
        protected CamControl mParentControl;
        /// <summary>
        /// Floating text box for typed relative offsets; it exists only between OnToolActivate and
        /// OnToolDeactivate.
        /// </summary>
        protected ACUltraTextBox mCoordsEditor;
        /// <summary>
        /// Current relative-entry mode; SetCoordInputMode sets it and clears the reference state
        /// below.
        /// </summary>
        protected CoordInputMode mCoordInputMode;
        /// <summary>
        /// Face chosen by the first reference pick; its ProfileOffset converts between drawing and
        /// profile-local coordinates.
        /// </summary>
        protected ProfileView mProfileView;

        // For the relative entry tools
        protected Vector2? mCurrentCoords = null;
        /// <summary>
        /// Origin in drawing coordinates that typed offsets are added to.
        /// </summary>
        protected Vector2? mReferencePoint = null;
        /// <summary>
        /// First and second picked edges in RelativeLint mode, stored in profile-local coordinates.
        /// </summary>
        protected Pair<Vector2, Vector2>? mReferenceLine1 = null;
        protected Pair<Vector2, Vector2>? mReferenceLine2 = null;
        /// <summary>
        /// When true, the Y shown in the editor and the Y parsed back from it are both negated, so
        /// the display and the input stay consistent.
        /// </summary>
        protected bool mFlipVertically = true;

        /// <summary>
        /// GetKeyState sets the high bit while the key is down, which makes the short value
        /// negative.
        /// </summary>
        protected static bool ShiftDown { get { return (User32_DLL.GetKeyState(User32_DLL.VK_SHIFT) < 0); } }

        internal CamControl ParentControl { get { return mParentControl; } set { mParentControl = value; } }

        protected Cursor LoadCursor(string cursorName)
        {
            // Loads the cursor as a resource located relative to the runtime type, so a derived
            // tool finds cursors in its own namespace.
            return new Cursor(this.GetType(), cursorName);
        }

        protected void DrawXORRectangle(Point p1, Point p2)
        {
            using (Graphics graphics = mParentControl.CreateGraphics())
            {
                IntPtr hdc = graphics.GetHdc();
                // R2_NOT inverts the pixels under the line, so drawing the same rectangle a second
                // time erases it. The previous mode is restored afterwards.
                Gdi32_DLL.BinaryRasterOperation oldROP2 = Gdi32_DLL.SetROP2(hdc, Gdi32_DLL.BinaryRasterOperation.R2_NOT);
                Gdi32_DLL.POINT [] points = new Gdi32_DLL.POINT[5];
                points[0] = new Gdi32_DLL.POINT() { x = p1.X, y = p1.Y };
                points[1] = new Gdi32_DLL.POINT() { x = p2.X, y = p1.Y };
                points[2] = new Gdi32_DLL.POINT() { x = p2.X, y = p2.Y };
                points[3] = new Gdi32_DLL.POINT() { x = p1.X, y = p2.Y };
                // The fifth point repeats the first so the polyline closes the rectangle.
                points[4] = points[0];
                Gdi32_DLL.Polyline(hdc, points, points.Length);
                Gdi32_DLL.SetROP2(hdc, oldROP2);
                // The HDC is released before Flush, as required before the Graphics object is used
                // again.
                graphics.ReleaseHdc(hdc);
                graphics.Flush();
            }
        }

        protected void CreateControls()
        {
            // Created hidden and parented to the view; relative modes show it only once a
            // reference point exists.
            mCoordsEditor = new ACUltraTextBox() { Parent = mParentControl, Visible = false };
        }

        protected void UpdateEditorControl(Vector2 snapPos)
        {
            // Does nothing unless the editor is showing and a reference point has been set.
            if (mCoordsEditor != null && mCoordsEditor.Visible)
            {
                if (mReferencePoint != null)
                {
                    // Skips the remeasure and refocus when the snap position has not changed since
                    // the last update.
                    if (mCurrentCoords == (Vector2?)snapPos)
                    {
                        return;
                    }
                    mCurrentCoords = snapPos;

                    Vector2 newCoords = snapPos - mReferencePoint.Value;
                    Length x = (Length)newCoords.X;
                    // With the reference at (100,50) and the snap at (150,30), the offset is
                    // (50,-20), which is shown as "50,20".
                    Length y = (Length)(mFlipVertically ? -newCoords.Y : newCoords.Y);
                    string newText = x.ToString(mParentControl) + "," + y.ToString(mParentControl);
                    SizeF size;
                    using (Graphics graphics = mCoordsEditor.CreateGraphics())
                    {
                        size = graphics.MeasureString(newText, mCoordsEditor.Font);
                    }

                    // Sizes the box to the measured text plus 10 pixels of padding.
                    mCoordsEditor.Width = (int)(size.Width + 10.0f);
                    Point refPointClient = mParentControl.DrawingPointToClient((PointF)mReferencePoint.Value);
                    Point snapPosClient = mParentControl.DrawingPointToClient((PointF)snapPos);
                    Vector2 midPointClient = new Vector2((refPointClient.X + snapPosClient.X) / 2.0, (refPointClient.Y + snapPosClient.Y) / 2.0);
                    Vector2 lineDir = new Vector2((double)refPointClient.X - snapPosClient.X, (double)refPointClient.Y - snapPosClient.Y);
                    Vector2 offsetDir;
                    // The editor is moved perpendicular to the line from the snap point to the
                    // reference point. When Normalize returns false, it falls back to the negative
                    // Y axis.
                    if (lineDir.Normalize())
                    {
                        offsetDir = new Vector2(-lineDir.Y, lineDir.X);
                    }
                    else
                    {
                        offsetDir = -Vector2.YAxis;
                    }
                    // Extent of the editor box along the offset direction. For a horizontal line
                    // the offset is vertical, so this equals the box height; the box centre then
                    // sits half that plus 10 pixels from the midpoint, clear of the line.
                    double offsetDist = Math.Abs(mCoordsEditor.Width * offsetDir.X) + Math.Abs(mCoordsEditor.Height * offsetDir.Y);
                    offsetDir *= ((offsetDist / 2) + 10);
                    Vector2 offsetPoint = midPointClient + offsetDir;
                    mCoordsEditor.Left = (int)offsetPoint.X - mCoordsEditor.Width / 2;
                    mCoordsEditor.Top = (int)offsetPoint.Y - mCoordsEditor.Height / 2;
                    mCoordsEditor.Text = newText;
                    // Selects the text and takes focus so that typing replaces the suggested
                    // offset at once.
                    mCoordsEditor.SelectAll();
                    mCoordsEditor.Focus();
                }
            }
        }

        protected void DrawReferenceLine(Graphics graphics, Vector2 snapPos)
        {
            if (mCoordsEditor != null && mCoordsEditor.Visible)
            {
                if (mReferencePoint != null)
                {
                    // Drops the view transform so the line is drawn in client pixels, matching the
                    // DrawingPointToClient results.
                    graphics.ResetTransform();
                    Point refPointClient = mParentControl.DrawingPointToClient((PointF)mReferencePoint.Value);
                    Point snapPosClient = mParentControl.DrawingPointToClient((PointF)snapPos);
                    graphics.DrawLine(Pens.Gray, refPointClient, snapPosClient);
                }
            }
        }

        // Store the reference point for re-entry
        protected bool SetReferencePoint(Vector2 referencePoint)
        {
            // Returns true when the click was consumed by the relative-entry sequence. Returns
            // false when the caller should treat it as an ordinary click.
            if (mCoordInputMode == CoordInputMode.RelativeLast || mCoordInputMode == CoordInputMode.RelativeSnap)
            {
                // The first click fixes the reference and opens the editor. The face is chosen by
                // the closest Y.
                if (mReferencePoint == null)
                {
                    mReferencePoint = referencePoint;
                    mProfileView = mParentControl.PieceView.GetClosestFace(referencePoint.Y);
                    mFlipVertically = true;
                    mParentControl.SetStatusText(CamViewerStrings.EnterRelativeCoordinatesPrompt);
                    mCoordsEditor.Visible = true;
                    mCurrentCoords = null;
                    UpdateEditorControl(referencePoint);
                    return true;
                }
                else
                {
                    // A click while the reference is already set cancels relative entry, and the
                    // click passes through to the caller.
                    SetCoordInputMode(CoordInputMode.None);
                    return false;
                }
            }
            else if (mCoordInputMode == CoordInputMode.RelativeLint)
            {
                if (mReferenceLine1 == null)
                {
                    // The first edge pick fixes the face. The second pick searches that same face.
                    mProfileView = mParentControl.PieceView.GetClosestFace(referencePoint.Y);
                    mFlipVertically = true;
                    // Picks are made in profile-local coordinates, the same frame GetEdges yields.
                    mReferenceLine1 = GetNearestEdge(referencePoint - mProfileView.ProfileOffset);
                    mParentControl.SetStatusText(CamViewerStrings.SelectReferenceLine2);
                    return true;
                }
                else if (mReferenceLine2 == null)
                {
                    mReferenceLine2 = GetNearestEdge(referencePoint - mProfileView.ProfileOffset);
                    // The edges are intersected as infinite lines, so the result may lie outside
                    // both segments.
                    Vector2? intersectionPoint = GetLineLineIntersectionPoint(mReferenceLine1.Value.First, mReferenceLine1.Value.Second,
                        mReferenceLine2.Value.First, mReferenceLine2.Value.Second);
                    RectangleF profileRect = new RectangleF(new PointF(0.0f, 0.0f), new SizeF((float)mProfileView.ProfileSize.X, (float)mProfileView.ProfileSize.Y));
                    // The intersection is accepted within 10 units of the profile. For a 300 by
                    // 200 profile that is X from -10 to 310 and Y from -10 to 210.
                    profileRect.Inflate(10.0f, 10.0f);
                    if (intersectionPoint == null || !profileRect.Contains((PointF)intersectionPoint.Value))
                    {
                        MessageBox.Show(mParentControl, CamViewerStrings.NoLineIntersectionPoint, CamViewerStrings.InformationCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        SetCoordInputMode(CoordInputMode.None);
                        // Parallel or far-off edges cancel the mode but still consume the click.
                        return true;
                    }
                    // Converts the intersection back to drawing coordinates for the reference
                    // point.
                    mReferencePoint = intersectionPoint.Value + mProfileView.ProfileOffset;
                    mParentControl.SetStatusText(CamViewerStrings.EnterRelativeCoordinatesPrompt);
                    mCoordsEditor.Visible = true;
                    mCurrentCoords = null;
                    UpdateEditorControl(mReferencePoint.Value);
                    return true;
                }
                else
                {
                    SetCoordInputMode(CoordInputMode.None);
                    return false;
                }
            }
            return false;
        }

        // Parse the relative position from the text edit
        protected bool AcceptTextEdit(out Vector2 inputPos)
        {
            inputPos = default(Vector2);
            // Accepts exactly one comma, as "x,y". More or fewer parts fail without changing any
            // state.
            string [] dist = mCoordsEditor.Text.Split(new char[] { ',' });
            Length x, y;
            if (dist.Length == 2)
            {
                // Both parts are parsed with the view as the unit context. The result is an offset
                // that callers add to mReferencePoint.
                if (Length.TryParse(dist[0].Trim(), mParentControl, out x) && Length.TryParse(dist[1].Trim(), mParentControl, out y))
                {
                    inputPos = new Vector2((double)x, mFlipVertically ? -y.Millimeters : y.Millimeters);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lazily yields candidate edges of mProfileView in profile-local coordinates, so
        /// mProfileView must be set first.
        /// </summary>
        private IEnumerable<Pair<Vector2, Vector2>> GetEdges()
        {
            foreach (Face2D face in mProfileView.SolidGeometry.Faces)
            {
                foreach (Loop2D loop in face.Loops)
                {
                    foreach (Edge2D edge in loop.Edges)
                    {
                        yield return new Pair<Vector2, Vector2>(edge.StartVertex.Position, edge.EndVertex.Position);
                    }
                }
            }
            // Each internal plate adds two horizontal lines across the full profile width, one at
            // each of its two positions.
            foreach (InternalPlateDef internalFace in mProfileView.InternalPlates)
            {
                yield return new Pair<Vector2, Vector2>(new Vector2(0.0, internalFace.Positions.First), new Vector2(mProfileView.ProfileSize.X, internalFace.Positions.First));
                yield return new Pair<Vector2,Vector2>(new Vector2(0.0, internalFace.Positions.Second), new Vector2(mProfileView.ProfileSize.X, internalFace.Positions.Second));
            }
            // Adds scribe contour edges, but only those on the same face as the profile view.
            foreach(Scribe scribe in mParentControl.PieceView.Scribes.Where(x => x.Face == mProfileView.FaceType))
            {
                foreach(ScribePart part in scribe.Parts)
                {
                    for (int i = 0; i < ((TALLENEX.StruCam.Contour)part.Contour).Edges.Count; i++)
                    {
                        var p1 = ((TALLENEX.StruCam.Contour)part.Contour).Edges[i].Start;
                        var p2 = ((TALLENEX.StruCam.Contour)part.Contour).Edges[i].End;
                        yield return new Pair<Vector2, Vector2>(p1, p2);
                    }
                }
            }
        }

        private Pair<Vector2, Vector2>? GetNearestEdge(Vector2 position)
        {
            Pair<Vector2, Vector2>? nearestEdge = null;
            double nearestDistance = double.MaxValue;
            foreach (var edge in GetEdges())
            {
                Vector2 p1 = edge.First;
                Vector2 p2 = edge.Second;
                Vector2 dir = p2 - p1;
                // t is the projection parameter of the position onto the edge line. It is clamped
                // to the segment.
                double t = ((position - p1) % dir);
                t /= dir.LengthSquared();
                // For the edge (0,0)-(10,0) and the position (15,3), t is 1.5 and is clamped to 1,
                // so the projection is (10,0) and the squared distance is 34.
                t = MathHelper.Clamp<double>(t, 0.0, 1.0);
                Vector2 proj = p1 + dir * t;
                Vector2 dist = position - proj;
                // The comparison is strict, so on a tie the first edge found wins. The result is
                // null when there are no edges.
                if (dist.LengthSquared() < nearestDistance)
                {
                    nearestEdge = edge;
                    nearestDistance = dist.LengthSquared();
                }
            }
            return nearestEdge;
        }

        /// <summary>
        /// Denominators at or below this magnitude are treated as parallel lines.
        /// </summary>
        private const double IntersectionTolerance = 0.000000000001;

        private Vector2? GetLineLineIntersectionPoint(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
        {
            // Determinant form of the intersection of two infinite lines. The lines (0,0)-(10,0)
            // and (5,-5)-(5,5) give a denominator of 100 and the point (5,0).
            double denom = (p1.X - p2.X) * (p3.Y - p4.Y) - (p1.Y - p2.Y) * (p3.X - p4.X);
            if (Math.Abs(denom) > IntersectionTolerance)
            {
                double x = ((p1.X * p2.Y - p1.Y * p2.X) * (p3.X - p4.X) - (p1.X - p2.X) * (p3.X * p4.Y - p3.Y * p4.X)) / denom;
                double y = ((p1.X * p2.Y - p1.Y * p2.X) * (p3.Y - p4.Y) - (p1.Y - p2.Y) * (p3.X * p4.Y - p3.Y * p4.X)) / denom;
                return new Vector2(x, y);
            }
            return null;
        }

        #region Public Methods
        /// <summary>
        /// The base tool has no cursor; null leaves the view's default cursor in place.
        /// </summary>
        public virtual Cursor GetCursor()
        {
            return null;
        }

        public virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public virtual void OnParentPaint()
        {
        }

        /// <summary>
        /// Lets a tool refuse a view change; the base tool always allows it.
        /// </summary>
        public virtual bool AllowViewChange()
        {
            return true;
        }

        public virtual void OnToolActivate()
        {
            // Set the tool props
            mParentControl.Cursor = GetCursor();
            // The editor is created here, so overrides must call this first before they hook its
            // events.
            CreateControls();
        }

        public virtual void OnToolDeactivate()
        {
            if (mCoordsEditor != null)
            {
                // Disposing the editor also drops any handlers attached to it; the next activation
                // creates a fresh one.
                mCoordsEditor.Dispose();
                mCoordsEditor = null;
            }
            mParentControl.SetStatusText(string.Empty);
        }

        public virtual void Draw(Graphics graphics)
        {
        }

        /// <summary>
        /// Clears every reference field, so switching modes always restarts the pick sequence.
        /// mCoordsEditor must exist, which means the tool must be active.
        /// </summary>
        public virtual void SetCoordInputMode(CoordInputMode mode)
        {
            mCoordInputMode = mode;
            mReferencePoint = null;
            mReferenceLine1 = null;
            mReferenceLine2 = null;
            mProfileView = null;
            mFlipVertically = true;
            if (mode == CoordInputMode.None)
            {
                mParentControl.SetStatusText(string.Empty);
            }
            else if (mode == CoordInputMode.RelativeLast || mode == CoordInputMode.RelativeSnap)
            {
                mParentControl.SetStatusText(CamViewerStrings.SelectReferencePoint);
            }
            else if (mode == CoordInputMode.RelativeLint)
            {
                mParentControl.SetStatusText(CamViewerStrings.SelectReferenceLine1);
            }
            // Focus goes back to the view before the editor is hidden, so keyboard input does not
            // stay with the hidden box.
            mCoordsEditor.Parent.Focus();
            mCoordsEditor.Visible = false;            
        }

        public virtual bool HaveLastPoint()
        {
            return false;
        }
        #endregion
    }

    public class AddHoleTool:UserTool
    {
        #region Private Members
        /// <summary>
        /// Latest cursor position in drawing coordinates, snapped when a snap was found.
        /// </summary>
        private Vector2 mSnapPoint = new Vector2();
        /// <summary>
        /// Drawing-coordinate position of the last hole dialog's hole; used as the reference in
        /// RelativeLast mode.
        /// </summary>
        private Vector2? mLastHolePos = null;
        /// <summary>
        /// Template for the defaults of the next hole dialog.
        /// </summary>
        private HoleView mLastHole = null;
        private SnapQuery mSnapQuery;

        #endregion

        public AddHoleTool():base()
        {
        }

        public CamControl CamParent
        { get { return mParentControl; } }

        /// <summary>
        /// Returns false only when no face contains the point. Otherwise it returns true whether
        /// the dialog is confirmed or cancelled.
        /// </summary>
        public bool CreateNewHole(Vector2 point)
        {
            ProfileView profileView;
            Face2D containingFace;

            if (CamParent.PieceView.GetContainingFace(point, out profileView, out containingFace))
            {
                double plateDepth = CamParent.PieceView.GetProfileView(profileView.FaceType).PlateDepth;

                Vector2 tempPos = new Vector2(point);
                // Hole positions are stored relative to the face profile, not in drawing
                // coordinates.
                tempPos -= profileView.ProfileOffset;

                HoleType holeType = mLastHole == null ? HoleType.Regular : mLastHole.HoleType;
                // Defaults carry over from the last hole. The diameter falls back to 22 when there
                // is no last hole or its diameter is not positive.
                double diameter = mLastHole == null || (double)mLastHole.Diameter <= 0.0 ? 22.0 : (double)mLastHole.Diameter;
                // The depth must lie strictly between 0 and the plate depth, otherwise half the
                // plate depth is used. For a 20 mm plate, a previous depth of 25 gives 10.
                double depth = mLastHole == null || mLastHole.Depth.Millimeters <= 0.0 || mLastHole.Depth.Millimeters >= plateDepth ? plateDepth * 0.5 : mLastHole.Depth.Millimeters;
                double headDiameter = mLastHole == null ? HoleView.CalculateCountersunkHeadDiameterFromDepthAndAngle(depth, diameter, 90.0) : mLastHole.HeadDiameter.Millimeters;
                bool countersunkBored = mLastHole == null ? false : mLastHole.CountersunkBored;
                // Keeps the previous slot's direction and length relative to the new position.
                // Without a previous hole the slot end is one diameter along X.
                Vector2 slotEndPos = mLastHole == null ? (tempPos + new Vector2(diameter, 0.0)) : tempPos + (mLastHole.SlotEndPosition - mLastHole.Position);

                CreateHoleView createHole = new CreateHoleView(CamParent, new HoleView(CamParent.PieceView, profileView.FaceType, holeType, diameter, tempPos, slotEndPos, depth, headDiameter, countersunkBored));

                using (PropertiesForm propsForm = new PropertiesForm(CamParent, createHole))
                {
                    if ( propsForm.ShowDialog(CamParent) == DialogResult.OK )
                    {
                        Vector2 relSlotEndPos = new Vector2(propsForm.CreateHole.SlotEndPosition.X - (double)propsForm.CreateHole.PositionX, propsForm.CreateHole.SlotEndPosition.Y - (double)propsForm.CreateHole.PositionY);

                        PitchList xspaces = propsForm.CreateHole.HoleCentresInX;
                        PitchList yspaces = propsForm.CreateHole.HoleCentresInY;

                        Vector2 referencePosition = propsForm.CreateHole.Position;

                        // Empty pitch lists get a single hole with zero spacing, so at least one
                        // hole is produced along that axis.
                        if (xspaces.Count == 0)
                        {
                            Pitch xspacing = new Pitch(1, 0.0);
                            xspaces.Add(xspacing);
                        }
                        if (yspaces.Count == 0)
                        {
                            Pitch yspacing = new Pitch(1, 0.0);
                            yspaces.Add(yspacing);
                        }

                        List<double> yPositions = new List<double>();

                        // The first hole of the first pitch group sits at offset 0 and adds no
                        // spacing. Pitches (3,50) and (2,100) give the offsets 0, 50, 100, 200 and
                        // 300.
                        bool isFirstY = true;
                        double yPosition = 0.0;
                        for (int a = 0; a < yspaces.Count; a++)
                        {
                            for (int b = 0; b < yspaces[a].Number; b++)
                            {
                                if (isFirstY)
                                {
                                    isFirstY = false;
                                    yPositions.Add(0.0);
                                }
                                else
                                {
                                    yPosition += (double)yspaces[a].HoleCentresSpacing;
                                    yPositions.Add(yPosition);
                                }
                            }
                        }

                        if (propsForm.CreateHole.CentreY)
                        {
                            // Centring subtracts half the last offset, so 0 to 300 becomes -150 to
                            // 150 about the reference Y.
                            double yOffset = 0.5 * yPositions[yPositions.Count - 1];
                            for (int b = 0; b < yPositions.Count; b++)
                            {
                                yPositions[b] -= yOffset;
                            }
                        }

                        bool isFirstX = true;
                        // X is accumulated in the same way as Y, but absolutely from the reference
                        // X, and is never centred.
                        double xPosition = referencePosition.X;
                        for (int a = 0; a < xspaces.Count; a++)
                        {
                            for (int b = 0; b < xspaces[a].Number; b++)
                            {
                                if (isFirstX)
                                {
                                    isFirstX = false;
                                }
                                else
                                {
                                    xPosition += (double)xspaces[a].HoleCentresSpacing;
                                }

                                // Every X position is paired with every Y offset, giving a grid.
                                // Each hole shares the dialog's slot-end offset.
                                for (int c = 0; c < yPositions.Count; c++)
                                {
                                    Vector2 holePosition = new Vector2(xPosition, referencePosition.Y + yPositions[c]);
                                    Vector2 endPos = holePosition + relSlotEndPos;

                                    HoleView newHoleView = new HoleView(CamParent.PieceView, profileView.FaceType, propsForm.CreateHole.HoleType, (double)propsForm.CreateHole.Diameter, holePosition, endPos, (double)propsForm.CreateHole.Depth, (double)propsForm.CreateHole.HeadDiameter, propsForm.CreateHole.CountersunkBored);

                                    CamParent.PieceView.Holes.Add(newHoleView);
                                }
                            }
                        }
                    }

                    // Runs after the dialog closes, whether or not it was confirmed.
                    CamParent.OnHoleCreated(true);
                    // Stored in drawing coordinates so RelativeLast can use it directly as a
                    // reference point.
                    mLastHolePos = createHole.Position + profileView.ProfileOffset;
                    mLastHole = createHole;

                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        private void CoordsEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
            {
                Vector2 inputPos;
                // Invalid text leaves the editor open and the mode unchanged, so the user can
                // correct it.
                if (AcceptTextEdit(out inputPos))
                {
                    // The typed offset is applied to the reference point, giving a
                    // drawing-coordinate point. CreateNewHole then looks up the face that contains
                    // it.
                    mSnapPoint = mReferencePoint.Value + inputPos;
                    CreateNewHole(mSnapPoint);
                    SetCoordInputMode(CoordInputMode.None);
                    CamParent.SetStatusText(CamViewerStrings.HolesPrompt);
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                SetCoordInputMode(CoordInputMode.None);
                CamParent.SetStatusText(CamViewerStrings.HolesPrompt);
            }
        }

        #region Public Overrides
        public override void OnMouseDown(MouseEventArgs e)
        {
            if (this.CamParent.PieceView == null)
                return;
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // A click consumed by reference picking must not also create a hole.
                if (SetReferencePoint(mSnapPoint))
                {
                    return;
                }
                CreateNewHole(mSnapPoint);
                CamParent.SetStatusText(CamViewerStrings.HolesPrompt);
            }
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (this.CamParent.PieceView == null)
                return;
            // Converts the mouse location to drawing coordinates, then snaps to the nearest
            // feature when a snap is found.
            PointF ptloc = CamParent.PointToDrawing(e.Location);
            Vector2 v = (Vector2)ptloc;
            mSnapQuery = new SnapQuery();
            mSnapQuery.MousePosition = v;
            if (this.CamParent.PieceView.SnapsManager.DoSnapQuery(mSnapQuery, false))
            {
                mSnapPoint = mSnapQuery.SnapPosition.Value;
            }
            else
            {
                mSnapPoint = v;
            }
            // Repaints so the snap marker and reference line follow the cursor.
            CamParent.Invalidate();
            UpdateEditorControl(mSnapPoint);
        }

        public override void Draw(Graphics graphics)
        {
            if (mSnapQuery != null && mSnapQuery.SnapPosition != null)
            {
                CamParent.DrawSnapQueryResult(graphics, mSnapQuery);
            }
            DrawReferenceLine(graphics, mSnapPoint);
        }

        public override void OnToolActivate()
        {
            base.OnToolActivate();
            // Hooked after base.OnToolActivate, because that call creates the editor.
            mCoordsEditor.KeyDown += new KeyEventHandler(CoordsEditor_KeyDown);
            CamParent.SetStatusText(CamViewerStrings.HolesPrompt);
        }

        public override void SetCoordInputMode(CoordInputMode mode)
        {
            base.SetCoordInputMode(mode);
            // With a previous hole known, RelativeLast sets the reference immediately, so no
            // picking click is needed.
            if (mode == CoordInputMode.RelativeLast && mLastHolePos != null)
            {
                SetReferencePoint(mLastHolePos.Value);
            }
        }

        public override bool HaveLastPoint()
        {
            // Becomes true after the first hole dialog and stays true while this tool instance
            // lives.
            return mLastHolePos != null;
        }

        #endregion
    }
}

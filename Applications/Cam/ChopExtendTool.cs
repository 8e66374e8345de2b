/*
 * Lets the user chop or extend a piece along its X or Y axis. On activation it snapshots the
 * piece's unaltered profiles, holes and scribes. Every parameter change, whether from the public
 * properties or from dragging one of the four half-disc widgets, restores that snapshot and
 * reapplies the chop/extend through PieceView, so edits never compound. Draw places the widgets in
 * client pixels and records their positions, which OnMouseDown then hit-tests; OnMouseMove turns
 * mouse travel since the press into new extend or origin values clamped by the Get*Bounds methods.
 * The view is refitted after each completed change, and deactivation keeps the altered geometry
 * while re-detecting copes and refreshing surrounding controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Forms;
using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Extend and origin values are lengths along the chop axis in drawing units. Origins are
    /// measured from the start of the unaltered piece. An extend is positive to lengthen that end
    /// and negative to chop it.
    /// </summary>
    public class ChopExtendTool : UserTool
    {
        /// <summary>
        /// Widget diameter in client pixels. It starts at 16 and every Draw recomputes it from the
        /// control size; half of it is the pick radius in OnMouseDown.
        /// </summary>
        int mSliderWidgetSize = 16;
        /// <summary>
        /// Client-pixel centres of the four widgets, written by Draw through DrawSlidingDivider and
        /// read by OnMouseDown, so picking uses the last painted layout.
        /// </summary>
        Vector2 mWidgetPosLeftOrigin = Vector2.Zero;
        Vector2 mWidgetPosRightOrigin = Vector2.Zero;
        Vector2 mWidgetPosLeft = Vector2.Zero;
        Vector2 mWidgetPosRight = Vector2.Zero;

        /// <summary>
        /// Chop axis; changing it through the Direction property discards both extends.
        /// </summary>
        ChopExtendDirection mDirection;
        /// <summary>
        /// When set, the origin widgets are neither drawn nor pickable, and both origins sit at the
        /// piece centre.
        /// </summary>
        bool mLockOriginsToCentre;
        bool mShiftLeftFeatures;
        bool mShiftRightFeatures;

        double mExtendLeft;
        double mExtendRight;
        /// <summary>
        /// Cut or insertion positions along the unaltered piece; the drag bounds keep the left
        /// origin at or below the right origin.
        /// </summary>
        double mExtendLeftOrigin;
        double mExtendRightOrigin;

        /// <summary>
        /// Drag state: OnMouseDown sets at most one of these, and OnMouseUp clears all of them.
        /// </summary>
        bool mMovingLeft;
        bool mMovingRight;
        bool mMovingLeftOrigin;
        bool mMovingRightOrigin;

        /// <summary>
        /// Set during Draw when an origin divider falls left of the left cope's right edge or right
        /// of the right cope's left edge; read through the public properties.
        /// </summary>
        bool mLeftOriginIsInCopeArea;
        bool mRightOriginIsInCopeArea;

        /// <summary>
        /// Values captured at mouse down. OnMouseMove adds the whole travel since the press to
        /// these, so each move recomputes from the start of the drag instead of accumulating
        /// deltas.
        /// </summary>
        Point mMouseDownPos;
        double mMouseDownExtendLeft;
        double mMouseDownExtendRight;
        double mMouseDownExtendLeftOrigin;
        double mMouseDownExtendRightOrigin;

        /// <summary>
        /// Baseline captured by RecentreAndRefitView: the fitted length, view offset and web front
        /// offset that dragging and drawing work against until the next refit.
        /// </summary>
        Vector2 mLastFitToViewSize;
        PointF mLastFitToViewViewOffset;
        double mLastFitToViewExtendLeft;
        float mLastFitToViewScale;
        double mLastFitToViewWebFrontYOffset;
        /// <summary>
        /// Measurements of the piece as snapshotted on activation; the reference for the centre,
        /// the bounds and the fit size.
        /// </summary>
        Vector2 mUnalteredSize;
        double mUnalteredWebFrontYOffset;

        /// <summary>
        /// X extents of the left and right copes. They are double.MinValue and double.MaxValue when
        /// a cope is absent, so the cope-area test cannot fire for a missing cope.
        /// </summary>
        double mUnalteredLeftCopeMax;
        double mUnalteredRightCopeMin;

        /// <summary>
        /// Per-face snapshot restored before every reapplication; keyed by FaceType so each profile
        /// view finds its own data.
        /// </summary>
        Dictionary<FaceType, PointF> mUnalteredOriginMarkers = new Dictionary<FaceType, PointF>();
        Dictionary<FaceType, Vector2> mUnalteredProfileSizes = new Dictionary<FaceType, Vector2>();
        Dictionary<FaceType, Solid2D> mUnalteredSolids = new Dictionary<FaceType, Solid2D>();
        /// <summary>
        /// Holes and scribes are snapshotted as whole lists and restored by replacing the piece's
        /// lists.
        /// </summary>
        List<HoleView> mUnalteredHoles = new List<HoleView>();
        List<Scribe> mUnalteredScribes = new List<Scribe>();

        /// <summary>
        /// Maps one coordinate through a chop/extend. Without shiftLeftFeatures every position
        /// moves by leftDistance; with it, only positions at or past leftOrigin do. Positions
        /// strictly past rightOrigin also move by rightDistance when shiftRightFeatures is set.
        /// Example: leftOrigin 50, leftDistance -10, shifting left only: 60 becomes 50, and 30
        /// stays 30. 45 is flagged as chopped off because 45 + 10 passes the origin, and it becomes
        /// 40 if clampNewPos is set.
        /// </summary>
        internal static void ChopExtendPosition(double pos, out double newPos, out bool choppedOff, double leftOrigin, double leftDistance, bool shiftLeftFeatures, double rightOrigin, double rightDistance, bool shiftRightFeatures, bool clampNewPos = false)
        {
            choppedOff = false;
            newPos = pos;

            if (pos >= leftOrigin || !shiftLeftFeatures)
            {
                newPos += leftDistance;
            }

            if (shiftRightFeatures)
            {
                if (pos > rightOrigin)
                {
                    newPos += rightDistance;
                }
            }

            // A negative left distance flags positions lying within that distance below leftOrigin
            // as chopped off.
            if (shiftLeftFeatures && leftDistance < 0 && pos < leftOrigin && pos + Math.Abs(leftDistance) > leftOrigin)
            {
                choppedOff = true;

                // With clamping, every chopped-off position collapses onto one fixed coordinate
                // instead of keeping its shifted value.
                if (clampNewPos)
                {
                    newPos = leftOrigin + leftDistance;
                }
            }
            // Same test on the right. With rightOrigin 50 and rightDistance -10, position 55 moves
            // to 45, below the origin, so it is flagged; 65 becomes 55 and is kept.
            if (shiftRightFeatures && rightDistance < 0 && pos > rightOrigin && pos + rightDistance < rightOrigin)
            {
                choppedOff = true;

                if (clampNewPos)
                {
                    newPos = rightOrigin + leftDistance;
                }
            }
        }

        public CamControl CamParent
        {
            get { return mParentControl; }
        }

        /// <summary>
        /// Switching axis zeroes both extends, restores the unaltered piece, refits, then recentres
        /// both origins. Recentring must follow the assignment because CentrePosOfUnalteredPiece
        /// reads the new direction.
        /// </summary>
        public ChopExtendDirection Direction
        {
            get { return mDirection; }
            set
            {
                mDirection = value;

                mExtendLeft = mExtendRight = 0;

                RestoreUnExtendedPiece();
                RecentreAndRefitView();
                ReCentreOrigins();

                Redraw();
            }
        }

        /// <summary>
        /// Turning the lock on moves both origins to the centre before reapplying; turning it off
        /// keeps the current origins.
        /// </summary>
        public bool LockOriginsToCentre
        {
            get { return mLockOriginsToCentre; }
            set
            {
                mLockOriginsToCentre = value;
                if (mLockOriginsToCentre)
                {
                    ReCentreOrigins();
                }
                ApplyRecentreAndRefitView();
            }
        }

        /// <summary>
        /// Half the unaltered length on the chop axis; for example, a 200 by 80 piece gives 100 for
        /// X and 40 for Y.
        /// </summary>
        public double CentrePosOfUnalteredPiece
        {
            get { return (mDirection == ChopExtendDirection.X ? mUnalteredSize.X : mUnalteredSize.Y) / 2; }
        }

        /// <summary>
        /// Feature-shift flags passed to PieceView.ChopExtendPiece with the matching origin and
        /// extend; each change reapplies at once.
        /// </summary>
        public bool ShiftLeftFeatures
        {
            get { return mShiftLeftFeatures; }
            set { mShiftLeftFeatures = value; ApplyRecentreAndRefitView(); }
        }
        public bool ShiftRightFeatures
        {
            get { return mShiftRightFeatures; } 
            set { mShiftRightFeatures = value; ApplyRecentreAndRefitView(); }
        }
        /// <summary>
        /// Each setter reapplies from the snapshot and refits, so values set one after another
        /// replace rather than add. No bounds are enforced here, unlike when dragging.
        /// </summary>
        public double ExtendLeft
        {
            get { return mExtendLeft; }
            set { mExtendLeft = value; ApplyRecentreAndRefitView(); }
        }
        public double ExtendRight
        {
            get { return mExtendRight; }
            set { mExtendRight = value; ApplyRecentreAndRefitView(); }
        }
        public double ExtendLeftOrigin
        {
            get { return mExtendLeftOrigin; }
            set { mExtendLeftOrigin = value; ApplyRecentreAndRefitView(); }
        }
        public double ExtendRightOrigin
        {
            get { return mExtendRightOrigin; }
            set { mExtendRightOrigin = value; ApplyRecentreAndRefitView(); }
        }

        /// <summary>
        /// Reflects the state computed by the most recent Draw, not the current values.
        /// </summary>
        public bool LeftOriginIsInCopeArea
        {
            get { return mLeftOriginIsInCopeArea; }
        }

        public bool RightOriginIsInCopeArea
        {
            get { return mRightOriginIsInCopeArea; }
        }

        /// <summary>
        /// Tells the chop/extend control, when it is open, to fetch the tool's current values.
        /// </summary>
        void RefreshValuesInControl()
        {
            var chopExtendControl = CamParent.ChopExtendControl;
            if (chopExtendControl != null)
            {
                chopExtendControl.FetchValuesFromTool();
            }
        }

        /// <summary>
        /// Used by Direction and LockOriginsToCentre. It writes the fields directly, so it does not
        /// reapply the piece itself.
        /// </summary>
        void ReCentreOrigins()
        {
            mExtendLeftOrigin = mExtendRightOrigin = CentrePosOfUnalteredPiece;
            RefreshValuesInControl();
        }

        /// <summary>
        /// Requests a repaint; does nothing when there is no parent control.
        /// </summary>
        void Redraw()
        {
            CamControl camControl = CamParent;
            if (camControl != null)
            {
                camControl.Invalidate();
            }
        }

        /// <summary>
        /// Full update: restore the snapshot and reapply, refit the view to the new length, then
        /// repaint.
        /// </summary>
        public void ApplyRecentreAndRefitView()
        {
            ApplyChopExtendParametersToPiece();
            RecentreAndRefitView();
            Redraw();
        }

        /// <summary>
        /// Releasing any drag refits the view, which OnMouseMove holds fixed while dragging, and
        /// syncs the control with the final values.
        /// </summary>
        public override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            mMovingLeftOrigin = mMovingRightOrigin = mMovingLeft = mMovingRight = false;

            RefreshValuesInControl();
            
            RecentreAndRefitView();
            Redraw();
        }

        public override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            mMouseDownPos = e.Location;
            mMouseDownExtendLeft = mExtendLeft;
            mMouseDownExtendRight = mExtendRight;
            mMouseDownExtendLeftOrigin = mExtendLeftOrigin;
            mMouseDownExtendRightOrigin = mExtendRightOrigin;

            // Integer division: a widget size of 30 gives 15. Locked origin widgets get
            // pickIrrelevant, one more than the pick radius, so they can never be chosen.
            double pickDistance = mSliderWidgetSize / 2;
            double pickIrrelevant = pickDistance + 1;

            Vector2 mousePos = new Vector2(e.Location.X, e.Location.Y);
            // Each widget is a half disc, so only its drawn half counts: origin widgets face
            // inward and extend widgets face outward.
            double leftOriginMouseDist = !mLockOriginsToCentre ? PickHalfCircle(mWidgetPosLeftOrigin, mousePos, pickDistance, true) : pickIrrelevant;
            double rightOriginMouseDist = !mLockOriginsToCentre ? PickHalfCircle(mWidgetPosRightOrigin, mousePos, pickDistance, false) : pickIrrelevant;
            double leftMouseDist = PickHalfCircle(mWidgetPosLeft, mousePos, pickDistance, false);
            double rightMouseDist = PickHalfCircle(mWidgetPosRight, mousePos, pickDistance, true);

            // Nothing happens unless some widget lies within the radius; then the closest wins.
            // Because the comparisons are strict, ties go to the widget tested later, ending with
            // the right extend.
            if (leftOriginMouseDist < pickDistance || rightOriginMouseDist < pickDistance || leftMouseDist < pickDistance || rightMouseDist < pickDistance)
            {
                if (leftOriginMouseDist < rightOriginMouseDist && leftOriginMouseDist < leftMouseDist && leftOriginMouseDist < rightMouseDist)
                {
                    StartMovingSlider(ref mMovingLeftOrigin);
                }
                else if (rightOriginMouseDist < leftMouseDist && rightOriginMouseDist < rightMouseDist)
                {
                    StartMovingSlider(ref mMovingRightOrigin);
                }
                else if (leftMouseDist < rightMouseDist)
                {
                    StartMovingSlider(ref mMovingLeft);
                }
                else
                {
                    StartMovingSlider(ref mMovingRight);
                }

                // Handling the press as a zero-travel move applies the current values and shows
                // the chosen widget highlighted at once.
                OnMouseMove(e);
            }
        }

        /// <summary>
        /// Returns the distance from the mouse to the widget centre, or pickDistance + 1 when the
        /// mouse lies on the other side of the centre along the chop axis. In Y, rightHalf selects
        /// larger client Y, matching the half discs DrawSliderWidget draws. A mouse exactly on the
        /// centre line counts for both halves.
        /// </summary>
        double PickHalfCircle(Vector2 centre, Vector2 mousePos, double pickDistance, bool rightHalf)
        {
            double irrelevant = pickDistance + 1;
            double distance = (centre - mousePos).Length();

            bool insideWrongHalfCircle;
            if (mDirection == ChopExtendDirection.X)
            {
                insideWrongHalfCircle = rightHalf ? centre.X > mousePos.X : centre.X < mousePos.X;
            }
            else
            {
                insideWrongHalfCircle = rightHalf ? centre.Y > mousePos.Y : centre.Y < mousePos.Y;
            }

            if (insideWrongHalfCircle)
            {
                distance = irrelevant;
            }

            return distance;
        }

        /// <summary>
        /// Converts the press and current positions to drawing space, so travel is in piece units
        /// at any zoom. It then sets only the dragged value, as its press value plus travel,
        /// clamped.
        /// </summary>
        public override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            PieceView pieceView = CamParent == null ? null : CamParent.PieceView;
            
            if (pieceView != null)
            {
                // Fitted length from the last refit; it caps either extend during one drag. For
                // example, a fitted length of 500 limits the extend to 500 until mouse up refits.
                double distanceTravelled = mDirection == ChopExtendDirection.X ? mLastFitToViewSize.X : mLastFitToViewSize.Y;

                PointF mouseDownPosDrawing = CamParent.PointToDrawing(mMouseDownPos);
                PointF mousePosDrawing = CamParent.PointToDrawing(e.Location);

                PointF mouseTravelDelta = new PointF(mousePosDrawing.X - mouseDownPosDrawing.X, mousePosDrawing.Y - mouseDownPosDrawing.Y);
                double mouseTravel = mDirection == ChopExtendDirection.X ? mouseTravelDelta.X : mouseTravelDelta.Y;

                if (mMovingLeftOrigin)
                {
                    mExtendLeftOrigin = mMouseDownExtendLeftOrigin + mouseTravel;
                    double min, max;
                    GetExtendLeftOriginBounds(out min, out max);
                    if (mExtendLeftOrigin < min)
                    {
                        mExtendLeftOrigin = min;
                    }
                    if (mExtendLeftOrigin > max)
                    {
                        mExtendLeftOrigin = max;
                    }
                }
                else if (mMovingRightOrigin)
                {
                    mExtendRightOrigin = mMouseDownExtendRightOrigin + mouseTravel;
                    double min, max;
                    GetExtendRightOriginBounds(out min, out max);
                    if (mExtendRightOrigin < min)
                    {
                        mExtendRightOrigin = min;
                    }
                    if (mExtendRightOrigin > max)
                    {
                        mExtendRightOrigin = max;
                    }
                }
                else if (mMovingLeft)
                {
                    // Subtracted because the left end grows as the mouse moves toward smaller
                    // coordinates: press at 0, move to -20, and an extend of 10 becomes 30.
                    mExtendLeft = mMouseDownExtendLeft - mouseTravel;
                    double min, max;
                    GetExtendLeftBounds(out min, out max);
                    max = Math.Min(max, distanceTravelled);
                    if (mExtendLeft < min)
                    {
                        mExtendLeft = min;
                    }
                    if (mExtendLeft > max)
                    {
                        mExtendLeft = max;
                    }
                }
                else if (mMovingRight)
                {
                    // The right end grows as the mouse moves toward larger coordinates, so travel
                    // is added.
                    mExtendRight = mMouseDownExtendRight + mouseTravel;
                    double min, max;
                    GetExtendRightBounds(out min, out max);
                    max = Math.Min(max, distanceTravelled);
                    if (mExtendRight < min)
                    {
                        mExtendRight = min;
                    }
                    if (mExtendRight > max)
                    {
                        mExtendRight = max;
                    }
                }


                // Only an active drag reapplies and repaints; moves with no widget captured change
                // nothing.
                if (mMovingLeftOrigin || mMovingRightOrigin || mMovingLeft || mMovingRight)
                {
                    ApplyChopExtendParametersToPiece();
                    RefreshValuesInControl();

                    if (mDirection == ChopExtendDirection.X)
                    {
                        //update extend length to keep fit to view stable, and 'contain' redraw artifacts
                        pieceView.CalculateShortenedSections((float)(mUnalteredSize.X + mExtendRight + mExtendLeft));

                        //offset to keep fit to view stable
                        float xDelta = (float)(mExtendLeft - mLastFitToViewExtendLeft);
                        CamParent.ViewOffset = new PointF(mLastFitToViewViewOffset.X + xDelta, mLastFitToViewViewOffset.Y);
                    }
                    else
                    {
                        //updates section lengths used for drawing the line styles, in case the worst has happened
                        pieceView.RefreshLayout();
                    }


                    CamParent.Invalidate();
                }
            }
        }

        /// <summary>
        /// The left origin may not pass the right origin, nor sit in material chopped off the left
        /// end. With a left extend of -30 the minimum is 30; with a positive extend it is 0.
        /// </summary>
        public void GetExtendLeftOriginBounds(out double min, out double max)
        {
            min = Math.Max(-mExtendLeft, 0);
            max = mExtendRightOrigin;
        }

        /// <summary>
        /// The right origin may not go below the left origin, nor into material chopped off the
        /// right end. Length 200 with a right extend of -50 gives a maximum of 150; a positive
        /// extend leaves it at 200.
        /// </summary>
        public void GetExtendRightOriginBounds(out double min, out double max)
        {
            double pieceLength = mDirection == ChopExtendDirection.X ? mUnalteredSize.X : mUnalteredSize.Y;
            min = mExtendLeftOrigin;
            max = Math.Min(mExtendRight + pieceLength, pieceLength);
        }

        /// <summary>
        /// At most the material up to the left origin can be chopped, so an origin at 80 gives a
        /// minimum extend of -80. Only the drag in OnMouseMove caps the upper end.
        /// </summary>
        public void GetExtendLeftBounds(out double min, out double max)
        {
            min = -mExtendLeftOrigin;
            max = double.MaxValue;
        }

        /// <summary>
        /// Likewise on the right, measured from the right origin to the end: length 200 with an
        /// origin at 120 gives a minimum of -80.
        /// </summary>
        public void GetExtendRightBounds(out double min, out double max)
        {
            double pieceLength = mDirection == ChopExtendDirection.X ? mUnalteredSize.X : mUnalteredSize.Y;
            min = -(pieceLength - mExtendRightOrigin);
            max = double.MaxValue;
        }

        /// <summary>
        /// Sets the flag passed by reference, so one helper serves all four widgets, then repaints
        /// to show the highlighted state.
        /// </summary>
        void StartMovingSlider(ref bool movingSliderFlag)
        {
            movingSliderFlag = true;

            CamParent.Invalidate();    
        }

        /// <summary>
        /// Paints in client pixels, so the transform is reset first. Widgets sit on the edges of
        /// the web front profile band as fitted at the last refit: left-side widgets on its first
        /// edge, right-side ones on the opposite edge.
        /// </summary>
        public override void Draw(System.Drawing.Graphics graphics)
        {
            graphics.ResetTransform();

            Vector2[] profileExtentsDrawingSpace = new Vector2[2];
            profileExtentsDrawingSpace[0] = Vector2.Zero;
            profileExtentsDrawingSpace[1] = mLastFitToViewSize;
            // Both corners shift by the web front offset recorded at the last refit, so the band
            // starts where that profile was placed.
            profileExtentsDrawingSpace[0].Y += mLastFitToViewWebFrontYOffset;
            profileExtentsDrawingSpace[1].Y += mLastFitToViewWebFrontYOffset;

            PointF[] profileExtentsClientSpace = new PointF[2];
            profileExtentsClientSpace[0] = mParentControl.DrawingPointToClient(new PointF((float)profileExtentsDrawingSpace[0].X, (float)profileExtentsDrawingSpace[0].Y));
            profileExtentsClientSpace[1] = mParentControl.DrawingPointToClient(new PointF((float)profileExtentsDrawingSpace[1].X, (float)profileExtentsDrawingSpace[1].Y));

            // Widget size follows the smaller control dimension; for example, 800 by 480 gives 30,
            // and OnMouseDown then uses half of that.
            mSliderWidgetSize = Math.Min(mParentControl.Height, mParentControl.Width) / 16;

            // Fractions across the band: 0 puts a widget on the first edge, 1 on the opposite
            // edge.
            double edgeWidgetOrigin = 0;
            double edgeWidgetEnd = 1;

            bool drawWidget;
            double dividerPos;

            WidgetType widgetType;

            // Left Extend Slider
            widgetType = WidgetType.LeftExtend;
            drawWidget = true;
            // The extended piece starts at drawing coordinate 0, so the left end divider is always
            // there and the unaltered piece begins at mExtendLeft.
            dividerPos = 0;
            DrawSlidingDivider(graphics, out mWidgetPosLeft, widgetType, Brushes.Yellow, profileExtentsClientSpace, mMovingLeft, dividerPos, drawWidget, edgeWidgetOrigin);

            // Left Extend Origin Slider
            widgetType = WidgetType.LeftOrigin;
            drawWidget = !mLockOriginsToCentre;
            // Origins are stored relative to the unaltered piece, so the left extension is added
            // to reach drawing space.
            dividerPos = mExtendLeft + mExtendLeftOrigin;
            DrawSlidingDivider(graphics, out mWidgetPosLeftOrigin, widgetType, Brushes.Yellow, profileExtentsClientSpace, mMovingLeftOrigin, dividerPos, drawWidget, edgeWidgetOrigin);

            double unalteredPieceLength = mDirection == ChopExtendDirection.X ? mUnalteredSize.X : mUnalteredSize.Y;
            // Right Extend Slider
            widgetType = WidgetType.RightExtend;
            drawWidget = true;
            // Right end; for example, a left extend of 30, a right extend of -50 and a length of
            // 200 put it at 180.
            dividerPos = mExtendLeft + mExtendRight + unalteredPieceLength;
            DrawSlidingDivider(graphics, out mWidgetPosRight, widgetType, Brushes.Yellow, profileExtentsClientSpace, mMovingRight, dividerPos, drawWidget, edgeWidgetEnd);

            // Right Extend Origin Slider
            widgetType = WidgetType.RightOrigin;
            drawWidget = !mLockOriginsToCentre;
            dividerPos = mExtendLeft + mExtendRightOrigin;
            DrawSlidingDivider(graphics, out mWidgetPosRightOrigin, widgetType, Brushes.Yellow, profileExtentsClientSpace, mMovingRightOrigin, dividerPos, drawWidget, edgeWidgetEnd);

            // One bar per end showing its extension: the left bar starts at the left origin, the
            // right bar at the right origin shifted into drawing space.
            DrawDashedLineBetweenSliderWidgets(graphics, mExtendLeft, mExtendLeftOrigin, 0, profileExtentsClientSpace, edgeWidgetOrigin);
            DrawDashedLineBetweenSliderWidgets(graphics, mExtendRight, mExtendRightOrigin + ExtendLeft, mExtendLeft + mExtendRight + unalteredPieceLength, profileExtentsClientSpace, edgeWidgetEnd);

        }

        /// <summary>
        /// Draws a thick bar from extendOrigin over extendDistance, green when lengthening and
        /// crimson when chopping or zero. It adds two dashed guide lines half a widget to either
        /// side of the edge, each a black dash pattern with a yellow line two pixels nearer the
        /// edge.
        /// </summary>
        private void DrawDashedLineBetweenSliderWidgets(System.Drawing.Graphics graphics, double extendDistance, double extendOrigin, double extendEnd, System.Drawing.PointF[] widgetClientSpace, double widgetPlacingOnBounds)
        {
            int widgetRadius = mSliderWidgetSize / 2;

            Pen extendPen = new System.Drawing.Pen(extendDistance > 0 ? Color.Green : Color.Crimson, widgetRadius);
            Pen blackDash = new Pen(Color.Black, 1);
            Pen yellowDash = new Pen(Color.Yellow, 2);
            blackDash.DashPattern = new float[] { 5, 1, 1, 1 };

            double start1 = extendOrigin;
            double end1 = extendOrigin + extendDistance;
            double end2 = extendEnd;

            // On edge 0 the guide lines run from the bar's far end to extendEnd; on edge 1 they
            // run from extendOrigin to extendEnd.
            bool moveToLeftOrAboveEdge = widgetPlacingOnBounds <= 0;

            Point p1, p2, p3;
            if (mDirection == ChopExtendDirection.X)
            {
                p1 = mParentControl.DrawingPointToClient(new PointF((float)start1, 0));
                p2 = mParentControl.DrawingPointToClient(new PointF((float)end1, 0));
                p3 = mParentControl.DrawingPointToClient(new PointF((float)end2, 0));

                // All three points take the cross-axis coordinate of the chosen edge; for example,
                // band edges at 100 and 300 with placing 1 give 300.
                p1.Y = p2.Y = p3.Y = (int)(widgetClientSpace[0].Y + (widgetClientSpace[1].Y - widgetClientSpace[0].Y) * widgetPlacingOnBounds);

                // The bar is offset a quarter widget to one side and moved back afterwards, so the
                // guide lines start from the unshifted edge.
                if (moveToLeftOrAboveEdge)
                {
                    p1.Y -= mSliderWidgetSize / 4;
                    p2.Y -= mSliderWidgetSize / 4;
                    graphics.DrawLine(extendPen, p1, p2);
                    p1.Y += mSliderWidgetSize / 4;
                    p2.Y += mSliderWidgetSize / 4;
                }
                else
                {
                    p1.Y += mSliderWidgetSize / 4;
                    p2.Y += mSliderWidgetSize / 4;
                    graphics.DrawLine(extendPen, p1, p2);
                    p1.Y -= mSliderWidgetSize / 4;
                    p2.Y -= mSliderWidgetSize / 4;
                }

                // First guide line, half a widget to one side of the edge; the later
                // +mSliderWidgetSize moves the points to the mirror position on the other side.
                p1.Y -= mSliderWidgetSize / 2;
                p2.Y -= mSliderWidgetSize / 2;
                p3.Y -= mSliderWidgetSize / 2;
                if (moveToLeftOrAboveEdge)
                {
                    graphics.DrawLine(blackDash, p2, p3);
                    p2.Y += 2;
                    p3.Y += 2;
                    graphics.DrawLine(yellowDash, p2, p3);
                    p2.Y -= 2;
                    p3.Y -= 2;
                }
                else
                {
                    graphics.DrawLine(blackDash, p1, p3);
                    p1.Y += 2;
                    p3.Y += 2;
                    graphics.DrawLine(yellowDash, p1, p3);
                    p1.Y -= 2;
                    p3.Y -= 2;
                }

                p1.Y += mSliderWidgetSize;
                p2.Y += mSliderWidgetSize;
                p3.Y += mSliderWidgetSize;
                if (moveToLeftOrAboveEdge)
                {
                    graphics.DrawLine(blackDash, p2, p3);
                    p2.Y -= 2;
                    p3.Y -= 2;
                    graphics.DrawLine(yellowDash, p2, p3);
                }
                else
                {
                    graphics.DrawLine(blackDash, p1, p3);
                    p1.Y -= 2;
                    p3.Y -= 2;
                    graphics.DrawLine(yellowDash, p1, p3);
                }
            }
            else
            {
                // Y axis: the same drawing with the roles of X and Y swapped.
                p1 = mParentControl.DrawingPointToClient(new PointF(0, (float)start1));
                p2 = mParentControl.DrawingPointToClient(new PointF(0, (float)end1));
                p3 = mParentControl.DrawingPointToClient(new PointF(0, (float)end2));

                p1.X = p2.X = p3.X = (int)(widgetClientSpace[0].X + (widgetClientSpace[1].X - widgetClientSpace[0].X) * widgetPlacingOnBounds);

                if (moveToLeftOrAboveEdge)
                {
                    p1.X -= mSliderWidgetSize / 4;
                    p2.X -= mSliderWidgetSize / 4;
                    graphics.DrawLine(extendPen, p1, p2);
                    p1.X += mSliderWidgetSize / 4;
                    p2.X += mSliderWidgetSize / 4;
                }
                else
                {
                    p1.X += mSliderWidgetSize / 4;
                    p2.X += mSliderWidgetSize / 4;
                    graphics.DrawLine(extendPen, p1, p2);
                    p1.X -= mSliderWidgetSize / 4;
                    p2.X -= mSliderWidgetSize / 4;
                }

                p1.X -= mSliderWidgetSize / 2;
                p2.X -= mSliderWidgetSize / 2;
                p3.X -= mSliderWidgetSize / 2;
                if (moveToLeftOrAboveEdge)
                {
                    graphics.DrawLine(blackDash, p2, p3);
                    p2.X += 2;
                    p3.X += 2;
                    graphics.DrawLine(yellowDash, p2, p3);
                    p2.X -= 2;
                    p3.X -= 2;
                }
                else
                {
                    graphics.DrawLine(blackDash, p1, p3);
                    p1.X += 2;
                    p3.X += 2;
                    graphics.DrawLine(yellowDash, p1, p3);
                    p1.X -= 2;
                    p3.X -= 2;
                }

                p1.X += mSliderWidgetSize;
                p2.X += mSliderWidgetSize;
                p3.X += mSliderWidgetSize;
                if (moveToLeftOrAboveEdge)
                {
                    graphics.DrawLine(blackDash, p2, p3);
                    p2.X -= 2;
                    p3.X -= 2;
                    graphics.DrawLine(yellowDash, p2, p3);
                }
                else
                {
                    graphics.DrawLine(blackDash, p1, p3);
                    p1.X -= 2;
                    p3.X -= 2;
                    graphics.DrawLine(yellowDash, p1, p3);
                }
            }
        }

        /// <summary>
        /// Positions one widget and, for origins, draws its dashed divider across the whole
        /// control. The along-axis coordinate comes from sliderPos in drawing space; the cross-axis
        /// coordinate is interpolated across the profile band. The position is returned through
        /// setWidgetPos for hit-testing even when drawWidget is false.
        /// </summary>
        private void DrawSlidingDivider(System.Drawing.Graphics graphics, out Vector2 setWidgetPos, WidgetType widgetType, Brush fillColor, PointF[] widgetClientSpace, bool isMoving, double sliderPos, bool drawWidget, double widgetPlacingOnBounds)
        {
            Point origin;
            Point end;
            if (mDirection == ChopExtendDirection.X)
            {
                origin = mParentControl.DrawingPointToClient(new PointF((float)sliderPos, 0));
                setWidgetPos = new Vector2(origin.X, (int)(widgetClientSpace[0].Y + (widgetClientSpace[1].Y - widgetClientSpace[0].Y) * widgetPlacingOnBounds));
                Point yPos = new Point((int)setWidgetPos.X, (int)setWidgetPos.Y);

                origin = end = yPos;
                origin.Y = 0;
                end.Y = mParentControl.Height;
            }
            else
            {
                origin = mParentControl.DrawingPointToClient(new PointF(0, (float)sliderPos));
                setWidgetPos = new Vector2((int)(widgetClientSpace[0].X + (widgetClientSpace[1].X - widgetClientSpace[0].X) * widgetPlacingOnBounds), origin.Y);
                Point xPos = new Point((int)setWidgetPos.X, (int)setWidgetPos.Y);

                origin = end = xPos;
                origin.X = 0;
                end.X = mParentControl.Width;
            }

            bool isInCopeArea = false;
            if (widgetType == WidgetType.LeftOrigin)
            {
                // Subtracting mExtendLeft returns to unaltered coordinates for comparison with the
                // snapshotted cope X bounds; the result is also stored for the public properties.
                isInCopeArea = mLeftOriginIsInCopeArea = (sliderPos - mExtendLeft < mUnalteredLeftCopeMax || sliderPos - mExtendLeft > mUnalteredRightCopeMin);
            }
            else if (widgetType == WidgetType.RightOrigin)
            {
                isInCopeArea = mRightOriginIsInCopeArea = (sliderPos - mExtendLeft < mUnalteredLeftCopeMax || sliderPos - mExtendLeft > mUnalteredRightCopeMin);
            }

            // Origin dividers turn red in the cope area, blue while dragged and black otherwise.
            // Extend dividers are not drawn as lines.
            Color normalColor = isMoving ? Color.Blue : Color.Black;
            Color outsideCopeAreaWarningColor = Color.Red;
            Pen blackDash = new Pen(isInCopeArea ? outsideCopeAreaWarningColor : normalColor, 1);
            blackDash.DashPattern = new float[] { 5, 1, 1, 1 };

            if (widgetType == WidgetType.LeftOrigin || widgetType == WidgetType.RightOrigin)
            {
                graphics.DrawLine(blackDash, origin, end);
            }

            if (drawWidget)
            {
                DrawSliderWidget(graphics, widgetType, isMoving, setWidgetPos, fillColor);
            }
        }

        /// <summary>
        /// Builds a half disc from 16 points over pi radians, so both ends lie on the diameter. The
        /// offset turns right extend and left origin one way and the other two widgets the opposite
        /// way.
        /// </summary>
        private void DrawSliderWidget(System.Drawing.Graphics graphics, WidgetType widgetType, bool isMoving, Vector2 pos, Brush fillColor)
        {
            Point point = new Point((int)pos.X, (int)pos.Y);
            Pen outline = new System.Drawing.Pen(isMoving ? Color.Blue : Color.Black, 1);

            double offset;
            if (mDirection == ChopExtendDirection.X)
            {
                // In X, offset 0 keeps sine non-negative across the sweep, giving the right half;
                // pi gives the left half.
                offset = (widgetType == WidgetType.RightExtend || widgetType == WidgetType.LeftOrigin) ? 0 : Math.PI;
            }
            else
            {
                // In Y, 1.5 pi keeps cosine non-negative, giving the half at larger client Y; 0.5
                // pi gives the other half.
                offset = (widgetType == WidgetType.RightExtend || widgetType == WidgetType.LeftOrigin) ? Math.PI * 1.5 : Math.PI * 0.5;
            }

            int numVertices = 16;
            Point[] vertices = new Point[numVertices];
            for (int i = 0; i < numVertices; i++)
            {
                double sine = Math.Sin(i * (Math.PI / (numVertices - 1)) + offset);
                double cosine = Math.Cos(i * (Math.PI / (numVertices - 1)) + offset);
                double _rad = mSliderWidgetSize / 2;
                vertices[i] = new Point((int)(pos.X + sine * _rad), (int)(pos.Y + cosine * _rad));
            }
            graphics.FillPolygon(isMoving ? Brushes.AliceBlue : fillColor, vertices, System.Drawing.Drawing2D.FillMode.Alternate);
            graphics.DrawPolygon(outline, vertices);

            Brush arrowBrush = isMoving ? Brushes.Blue : Brushes.Black;
            // Extend widgets get a half-widget arrow: a positive size points toward smaller
            // coordinates for the left end, a negative size toward larger ones for the right end.
            if (widgetType == WidgetType.LeftExtend)
            {
                DrawWidgetArrow(graphics, outline, arrowBrush, mDirection, point, mSliderWidgetSize / 2);
            }
            else if (widgetType == WidgetType.RightExtend)
            {
                DrawWidgetArrow(graphics, outline, arrowBrush, mDirection, point, -mSliderWidgetSize / 2);
            }
            else if (widgetType == WidgetType.LeftOrigin || widgetType == WidgetType.RightOrigin)
            {
                Point[] originVertices = new Point[numVertices];
                // Origin widgets carry a small black half disc one eighth of the widget size, for
                // example 3 pixels for a 30-pixel widget after integer division.
                double originCentreCircleRadius = mSliderWidgetSize / 8;
                for (int i = 0; i < numVertices; i++)
                {
                    double sine = Math.Sin(i * (Math.PI / (numVertices - 1)) + offset);
                    double cosine = Math.Cos(i * (Math.PI / (numVertices - 1)) + offset);
                    originVertices[i] = new Point((int)(pos.X + sine * originCentreCircleRadius), (int)(pos.Y + cosine * originCentreCircleRadius));
                }
                graphics.FillPolygon(Brushes.Black, originVertices, System.Drawing.Drawing2D.FillMode.Alternate);
            }
        }

        /// <summary>
        /// Draws a shaft from startPoint to a point size pixels back along the axis, with a filled
        /// triangular head there. The head has its tip at the end point, its base size/2 back
        /// toward the start, and a half-width of size/3. With size 15 the base is 7 back with a
        /// half-width of 5; a negative size flips the direction.
        /// </summary>
        private void DrawWidgetArrow(Graphics graphics, Pen pen, Brush brush, ChopExtendDirection direction, Point startPoint, int size)
        {
            var path = new System.Drawing.Drawing2D.GraphicsPath();

            Point endPoint;
            if (direction == ChopExtendDirection.X)
            {
                endPoint = new Point(startPoint.X - size, startPoint.Y);

                int arrowOffset = size / 2;
                int widthOffset = size / 3;

                Point arrowHeadBottom = new Point(endPoint.X + arrowOffset, endPoint.Y - widthOffset);
                Point arrowHeadTop =    new Point(endPoint.X + arrowOffset, endPoint.Y + widthOffset);
                Point arrowHeadDip =    new Point(endPoint.X, endPoint.Y);

                path.StartFigure();
                path.AddLine(arrowHeadDip, arrowHeadBottom);
                path.AddLine(arrowHeadBottom, arrowHeadTop);
                path.AddLine(arrowHeadTop, arrowHeadDip);
                path.CloseFigure();
            }
            else
            {
                endPoint = new Point(startPoint.X, startPoint.Y - size);

                int arrowHeadWidthOffset = size / 3;
                int arrowOffset = size / 2;

                Point arrowHeadSideLeft = new Point(endPoint.X - arrowHeadWidthOffset, endPoint.Y + arrowOffset);
                Point arrowHeadSideRight = new Point(endPoint.X + arrowHeadWidthOffset, endPoint.Y + arrowOffset);
                Point arrowHeadTop = new Point(endPoint.X, endPoint.Y);

                path.StartFigure();
                path.AddLine(arrowHeadTop, arrowHeadSideLeft);
                path.AddLine(arrowHeadSideLeft, arrowHeadSideRight);
                path.AddLine(arrowHeadSideRight, arrowHeadTop);
                path.CloseFigure();
            }

            graphics.FillPath(brush, path);
            graphics.DrawLine(pen, startPoint, endPoint);
        }

        /// <summary>
        /// Always restores the snapshot first, so ChopExtendPiece works on unaltered geometry and
        /// each call replaces the previous result rather than compounding it.
        /// </summary>
        void ApplyChopExtendParametersToPiece()
        {
            PieceView pieceView = CamParent == null ? null : CamParent.PieceView;
            if (pieceView != null)
            {
                RestoreUnExtendedPiece();
                pieceView.ChopExtendPiece(mExtendLeftOrigin, mExtendLeft, mShiftLeftFeatures,
                                          mExtendRightOrigin, mExtendRight, mShiftRightFeatures,
                                          mDirection);
            }
        }

        /// <summary>
        /// Captures the state that every restore returns to. Solids, holes and scribes are cloned
        /// so that later edits to the piece do not reach the snapshot. Dictionary.Add throws if two
        /// profile views share a FaceType.
        /// </summary>
        void CloneUnalteredDataFromPiece()
        {
            PieceView pieceView = CamParent == null ? null : CamParent.PieceView;
            if (pieceView != null)
            {
                mUnalteredSize = pieceView.GetProfileView(FaceType.WebFront).ProfileSize;
                mUnalteredWebFrontYOffset = pieceView.GetProfileView(FaceType.WebFront).ProfileOffset.Y;
                mUnalteredLeftCopeMax = double.MinValue;
                mUnalteredRightCopeMin = double.MaxValue;

                Vector2 copeMin, copeMax;
                // Only X bounds are kept: the right edge of the left cope and the left edge of the
                // right cope.
                if (pieceView.GetCopeBounds(CopeSide.Left, Cope.AllFaces, out copeMin, out copeMax))
                {
                    mUnalteredLeftCopeMax = copeMax.X;
                }
                if (pieceView.GetCopeBounds(CopeSide.Right, Cope.AllFaces, out copeMin, out copeMax))
                {
                    mUnalteredRightCopeMin = copeMin.X;

                }
                
                mUnalteredOriginMarkers.Clear();
                mUnalteredProfileSizes.Clear();
                mUnalteredSolids.Clear();
                foreach (ProfileView profileView in pieceView.ProfileViews)
                {
                    FaceType face = profileView.FaceType;
                    mUnalteredOriginMarkers.Add(face, profileView.OriginMarker);
                    mUnalteredProfileSizes.Add(face, profileView.ProfileSize);
                    mUnalteredSolids.Add(face, profileView.SolidGeometry.Clone());
                }

                mUnalteredHoles.Clear();
                foreach (HoleView holeView in pieceView.Holes)
                {
                    mUnalteredHoles.Add(holeView.Clone());
                }

                mUnalteredScribes.Clear();
                foreach (Scribe scribe in pieceView.Scribes)
                {
                    mUnalteredScribes.Add(scribe.Clone());
                }
            }
        }

        /// <summary>
        /// Resets the length, each profile's solid, size and origin marker, and the hole and scribe
        /// lists from the snapshot. It clones again so the snapshot survives for the next restore.
        /// A face missing from the snapshot makes the dictionary lookup throw, so
        /// CloneUnalteredDataFromPiece must run first.
        /// </summary>
        public void RestoreUnExtendedPiece()
        {
            PieceView pieceView = CamParent == null ? null : CamParent.PieceView;
            if (pieceView != null)
            {
                pieceView.SetPieceLength(mUnalteredSize.X, false);

                foreach (ProfileView profileView in pieceView.ProfileViews)
                {
                    FaceType face = profileView.FaceType;
                    profileView.SolidGeometry = mUnalteredSolids[face].Clone();
                    profileView.ProfileSize = mUnalteredProfileSizes[face];
                    profileView.OriginMarker = mUnalteredOriginMarkers[face];
                }

                pieceView.Holes.Clear();
                foreach (HoleView holeView in mUnalteredHoles)
                {
                    pieceView.Holes.Add(holeView.Clone());
                }

                pieceView.Scribes.Clear();
                foreach (Scribe scribe in mUnalteredScribes)
                {
                    pieceView.Scribes.Add(scribe.Clone());
                }
            }
        }

        /// <summary>
        /// Snapshots before resetting parameters, since the default origins come from the
        /// snapshotted length. Starts on the X axis with zero extends, unlocked origins at the
        /// centre and no feature shifting.
        /// </summary>
        public override void OnToolActivate()
        {
            base.OnToolActivate();

            PieceView pieceView = CamParent == null ? null : CamParent.PieceView;
            if (pieceView != null)
            {
                CloneUnalteredDataFromPiece();

                mLockOriginsToCentre = false;
                mShiftLeftFeatures = false;
                mShiftRightFeatures = false;

                mDirection = ChopExtendDirection.X;
                mExtendRight = 0;
                mExtendLeft = 0;
                mExtendLeftOrigin = mExtendRightOrigin = mUnalteredSize.X / 2;

                CamParent.SetStatusText(CamViewerStrings.ShortenExtendPrompt);
                CamParent.ShowChopExtendControl();

                // Turned back on in OnToolDeactivate.
                pieceView.DisableShortenedSections = true;
                RecentreAndRefitView();
            }
        }

        /// <summary>
        /// Fits the view to the current length; for example, length 200 with a left extend of 30
        /// and a right extend of -50 gives 180. The resulting view offset, web front offset and
        /// left extend become the baseline that OnMouseMove shifts the view from during a drag and
        /// that Draw places widgets against.
        /// </summary>
        public void RecentreAndRefitView()
        {
            PieceView pieceView = CamParent == null ? null : CamParent.PieceView;
            if (pieceView != null)
            {
                //refit to view is the mimimum size, not the maximum
                mLastFitToViewSize = mUnalteredSize;
                if (mDirection == ChopExtendDirection.X)
                {
                    mLastFitToViewSize.X += mExtendLeft + mExtendRight;

                    // In X the section length is updated before FitView; in Y the layout is
                    // refreshed after it.
                    pieceView.UpdateDesiredSectionLength((float)(mUnalteredSize.X + mExtendLeft + mExtendRight));
                }
                else
                {
                    mLastFitToViewSize.Y += mExtendLeft + mExtendRight;
                }

                CamParent.FitView();
                if (mDirection == ChopExtendDirection.Y)
                {
                    pieceView.RefreshLayout();
                }

                mLastFitToViewViewOffset = CamParent.ViewOffset;
                mLastFitToViewScale = CamParent.ViewScale;
                mLastFitToViewWebFrontYOffset = pieceView.GetProfileView(FaceType.WebFront).ProfileOffset.Y;
                mLastFitToViewExtendLeft = mExtendLeft;
            }
        }

        /// <summary>
        /// Ends the tool without restoring the snapshot, so the chopped or extended geometry stays
        /// on the piece. Copes are re-detected, the properties panel and section length are
        /// refreshed, and solids are flagged for regeneration to match the new shape.
        /// </summary>
        public override void OnToolDeactivate()
        {
            base.OnToolDeactivate();

            CamParent.DeselectEverything();
            CamParent.CloseChopExtendControl();

            CamControl camControl = CamParent;
            if (camControl != null)
            {
                PieceView pieceView = CamParent.PieceView;
                if (pieceView != null)
                {
                    pieceView.DisableShortenedSections = false;
                    pieceView.ReDetectCopes();
                }

                // The as cast gives null when the ancestor three levels up is not a
                // CamContainerControl, and these refreshes are then skipped.
                CamContainerControl containerControl = camControl.Parent.Parent.Parent as CamContainerControl;
                if (containerControl != null)
                {
                    if (containerControl.CamPropertiesControl != null)
                    {
                        containerControl.CamPropertiesControl.UpdateSelectedObject();
                    }

                    CamForm camForm = containerControl.ParentForm as CamForm;
                    if (camForm != null)
                    {
                        camForm.RefreshDesiredSectionLengthAndRefreshView();
                    }
                }


                camControl.Invalidate2DAndFlagSolidsForRegeneration();
            }
        }


        /// <summary>
        /// Identifies the four widgets; the type sets the half-disc orientation, the arrow, the
        /// origin dot and the cope-area check.
        /// </summary>
        public enum WidgetType { LeftExtend, LeftOrigin, RightExtend, RightOrigin}
    }
}

/*
 * Mouse tools for the StruWalker view. A shared base ties each tool to the hub control and its 3D
 * view. The derived tools measure between snapped picks, move or scale the selected model, resize
 * the document's sectioning box, attach annotations at picked points and capture the view as a
 * bitmap. Each tool keeps the state of one gesture between mouse events, such as pending points or
 * the last mouse position. It writes its result into the document or the model transform and then
 * invalidates the view. Tools that need the hit entity subscribe to the view's pick event only
 * around a single pick call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls.Measurements;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using Impl = TALLENEX.Shared.Graphics3D.Render.Impl;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>Base of the StruWalker mouse tools: they act on the hub's document and view.</summary>
    public abstract class StruWalkerUserTool : UserTool
    {
        /// <summary>
        /// The base receives the control's View3DControl, so View in every tool is the hub's own
        /// view.
        /// </summary>
        protected StruWalkerUserTool(StruWalkerControl struWalkerControl)
            : base(struWalkerControl.View3DControl)
        {
            StruWalkerControl = struWalkerControl;
        }

        protected StruWalkerControl StruWalkerControl { get; private set; }

        public UnitsOfMeasurement Units { get; set; }

        public UnitsOfMass UnitsOfMass { get; set; }

        /// <summary>
        /// Defaults to 16 until a tool copies the control's value, as MeasureTool does.
        /// </summary>
        public int ImperialPrecision { get; set; } = 16;

        /// <summary>The model point under the mouse, or null off the model.</summary>
        protected Vector3? PickPoint(Point mouse)
        {
            return View.Pick(ViewPoint(mouse), View3DControl.PickType.Travelling);
        }
    }

    public delegate void MeasureGroupsChangedHandler(object sender);

    /// <summary>
    /// Measures between clicks on the model, each point snapped as the panel's snaps allow: a
    /// measurement closes at two points (three for an angle) and is drawn with its value, as is
    /// the saved group or measurement picked in the legend; nothing is drawn while measurements
    /// are hidden.
    /// </summary>
    public partial class MeasureTool : StruWalkerUserTool
    {
        /// <summary>
        /// Completed measurements, redrawn on every Draw until ClearMeasurements.
        /// </summary>
        private readonly List<Measurement_Base> mMeasurements = new List<Measurement_Base>();
        /// <summary>
        /// Points of the measurement in progress; cleared when it closes or when the action is
        /// cancelled.
        /// </summary>
        private readonly List<Vector3> mPoints = new List<Vector3>();
        /// <summary>
        /// Saved measurements picked in the legend; each request replaces the previous selection.
        /// </summary>
        private IEnumerable<Measurement_Base> mSelected = Enumerable.Empty<Measurement_Base>();

        public MeasureTool(StruWalkerControl struWalkerControl)
            : base(struWalkerControl)
        {
            // Copied once here, so later changes on the control are not picked up by this tool.
            Units = struWalkerControl.Units;
            ImperialPrecision = struWalkerControl.ImperialPrecision;
        }

        public event MeasureGroupsChangedHandler MeasureGroupsChanged;

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Entity entity = null;
            // Any pick result raised during PickPoint sets entity. Subscribing just before the
            // pick and unsubscribing right after keeps other picks from touching it.
            PickResultEventHandler capture = args => entity = StruWalkerControl.EntityOf(args.PickResult);
            View.PickResultEvent += capture;
            Vector3? point = PickPoint(e.Location);
            View.PickResultEvent -= capture;
            if (!point.HasValue)
            {
                return;
            }
            mPoints.Add(Snap(point.Value, entity));
            // An angle closes at its third click and every other type at its second. Example: a
            // distance with one pending point becomes a measurement on the next hit, and the
            // pending list is emptied.
            if (mPoints.Count == (MeasureToolActive == Measurement_Base.MeasurementType.Angle ? 3 : 2))
            {
                var measurement = new Measurement_Base(MeasureToolActive, mPoints);
                mMeasurements.Add(measurement);
                mPoints.Clear();
                // OnMeasurementAdded runs after the measurement is already in the list that Draw
                // uses.
                OnMeasurementAdded(measurement);
            }
            View.Invalidate();
        }

        /// <summary>
        /// The snap point of the hit entity's box nearest the picked point among those the snaps
        /// allow (corners for End and Vertex, edge midpoints for Midpoint, the centre for Centre);
        /// the picked point itself when none is allowed (Near).
        /// </summary>
        private Vector3 Snap(Vector3 point, Entity entity)
        {
            var candidates = new List<Vector3>();
            Box box = entity == null ? null : entity.WorldBoundingBox;
            if (box != null && box.IsDefined)
            {
                // Corners of the entity's world bounding box.
                Vector3[] corners = box.GetBoundaryVertices();
                if ((Snaps & (SnapsFlag.End | SnapsFlag.Vertex)) != 0)
                {
                    candidates.AddRange(corners);
                }
                if ((Snaps & SnapsFlag.Midpoint) != 0)
                {
                    // Two corners that differ in exactly one coordinate form a box edge. Example:
                    // (0,0,0) and (2,0,0) give (1,0,0), while (0,0,0) and (2,3,0) differ in two
                    // coordinates and are skipped. Each edge is found twice, as (a,b) and (b,a),
                    // which adds duplicates but does not change the nearest result.
                    candidates.AddRange(from a in corners from b in corners
                                        where new[] { a.X != b.X, a.Y != b.Y, a.Z != b.Z }.Count(differs => differs) == 1
                                        select (a + b) * 0.5);
                }
                if ((Snaps & SnapsFlag.Centre) != 0)
                {
                    candidates.Add(box.Centre);
                }
            }
            // The nearest candidate wins by Euclidean distance. OrderBy is stable, so on a tie
            // corners beat midpoints and midpoints beat the centre. Example: on a box from 0 to 2,
            // a pick at (1.9,0.1,0) goes to corner (2,0,0), about 0.14 away, rather than midpoint
            // (1,0,0), about 0.9 away.
            return candidates.Count == 0 ? point : candidates.OrderBy(candidate => (candidate - point).Length()).First();
        }

        public override bool CancelAction()
        {
            // Reports whether a pending measurement was dropped; completed measurements are kept.
            bool measuring = mPoints.Count > 0;
            mPoints.Clear();
            return measuring;
        }

        public override void Draw()
        {
            // While measurements are hidden, pending points are not drawn either.
            if (StruWalkerControl.StruWalkerDocument.HideMeasurements)
            {
                return;
            }
            Impl.SetColor(Color.OrangeRed);
            // Legend selections are drawn in the same colour, after the tool's own measurements.
            foreach (Measurement_Base measurement in mMeasurements.Concat(mSelected))
            {
                // Draws a polyline through the points, so an angle shows as two segments meeting
                // at its middle point.
                for (int i = 1; i < measurement.Points.Count; i++)
                {
                    Impl.DrawLine3d(measurement.Points[i - 1], measurement.Points[i]);
                }
                // An angle shows its value with two decimals and a degree sign (45 becomes
                // "45.00°"). Other types are cast to Length and formatted by the control.
                string text = measurement.MeasureType == Measurement_Base.MeasurementType.Angle ? measurement.Length.ToString("0.00") + "\u00b0" : ((Length)measurement.Length).ToString(StruWalkerControl);
                // The label sits above the midpoint of the first and last points; for an angle,
                // that is between the two arm ends.
                Impl.DrawText((measurement.Points[0] + measurement.Points[measurement.Points.Count - 1]) * 0.5, text, TALLENEX.Shared.Graphics3D.Render.TextType.Default, FontManager.HorizontalAlignment.Centre, FontManager.VerticalAlignment.Bottom);
            }
            foreach (Vector3 point in mPoints)
            {
                Impl.DrawPoint(point);
            }
        }

        /// <summary>Puts back the transparency the tool gave the model (it gives none).</summary>
        public void ResetDocumentTransparency()
        {
            // Invalidate(true) also repaints the control's child controls.
            StruWalkerControl.Invalidate(true);
        }

        public void ClearMeasurements()
        {
            mMeasurements.Clear();
            mPoints.Clear();
            View.Invalidate();
            // Raised even when there was nothing to clear.
            MeasureGroupsChanged?.Invoke(this);
        }

        /// <summary>Shows the saved group with this ID.</summary>
        public void MeasureSelectRequest(string group)
        {
            mSelected = SavedGroup(group);
            View.Invalidate();
        }

        /// <summary>Shows the measurement at this position of the saved group with this ID.</summary>
        public void MeasureSelectRequest(string group, int measurement)
        {
            // An index past the end leaves nothing shown. A negative index skips nothing, so the
            // group's first measurement is shown.
            mSelected = SavedGroup(group).Skip(measurement).Take(1);
            View.Invalidate();
        }

        private IEnumerable<Measurement_Base> SavedGroup(string group)
        {
            // Groups with this ID in every model are merged in model order. ToList takes a
            // snapshot, so later draws do not query the document again.
            return StruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.MeasurementGroups).Where(saved => saved.IDAsString == group).SelectMany(saved => saved.Measurements).ToList();
        }
    }

    /// <summary>
    /// Moves the model of the selection: dragging moves it across the view plane; in two-point
    /// mode a click on the model gives the point to move from, a second click the point to move to.
    /// </summary>
    public partial class MoveTool : StruWalkerUserTool
    {
        public enum MoveToolMode { DefaultMode, MoveByTwoPointsMode }

        /// <summary>
        /// Last mouse position of a drag; non-null only while a default-mode drag is under way.
        /// </summary>
        private Point? mLast;
        /// <summary>
        /// First point of a two-point move; null until the first hit click.
        /// </summary>
        private Vector3? mFirstPoint;
        private StruWalkerModel mSelectedModel;
        /// <summary>
        /// Scale relative to the model's size when it was chosen; Scale divides by it to get the
        /// step factor.
        /// </summary>
        private double mScale = 1.0;
        private MoveToolMode mMode;

        public MoveTool(StruWalkerControl struWalkerControl)
            : base(struWalkerControl)
        {
            SelectModelOfSelection();
        }

        public event EventHandler ModelMoved;

        public event EventHandler SelectedModelChanged;

        public StruWalkerModel SelectedModel
        {
            get { return mSelectedModel; }
            set
            {
                mSelectedModel = value;
                // Reset because Scale is measured against the newly chosen model. The event fires
                // even when the same model is assigned again.
                mScale = 1.0;
                SelectedModelChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Scale of the selected model against its size when it was chosen; values of zero and below are ignored.</summary>
        public double Scale
        {
            get { return mScale; }
            set
            {
                if (value <= 0.0 || SelectedModel == null)
                {
                    return;
                }
                // The factor is relative to the current scale. Example: going from 2 to 3
                // multiplies the transform by 1.5.
                double factor = value / mScale;
                Matrix4 transform = SelectedModel.ModelTransform;
                // Only the 3x3 part is scaled and the translation is kept. The model therefore
                // scales about the world point its origin maps to.
                SelectedModel.ModelTransform = new Matrix4(new Matrix3(factor, 0, 0, 0, factor, 0, 0, 0, factor) * transform.Matrix3, transform.Translation);
                mScale = value;
                // Marks the document as changed after every scale and move step.
                StruWalkerControl.ChangesMade = true;
                View.Invalidate();
            }
        }

        public void SetToolMoveMode(MoveToolMode mode)
        {
            mMode = mode;
            // Switching modes drops a half-finished two-point move.
            mFirstPoint = null;
        }

        public override bool AllowViewChange()
        {
            // Tells the host that the view may not change while this tool is active.
            return false;
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            // The selection is read again on each press, so a new selection retargets the tool.
            SelectModelOfSelection();
            if (e.Button == MouseButtons.Left && SelectedModel != null && mMode == MoveToolMode.DefaultMode)
            {
                // Dragging starts only in default mode; in two-point mode, presses are ignored and
                // clicks are handled on mouse up.
                mLast = e.Location;
            }
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!mLast.HasValue)
            {
                return;
            }
            // Both positions are mapped through the same camera, so their difference is a world
            // offset across the view plane.
            Vector3 from = View.Camera.MapPoint(ViewPointOf(mLast.Value));
            Vector3 to = View.Camera.MapPoint(ViewPointOf(e.Location));
            MoveBy(to - from);
            // The drag applies only the step since the previous event, so offsets do not build up
            // twice.
            mLast = e.Location;
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (mLast.HasValue)
            {
                mLast = null;
                // Raised once per drag, not per mouse move.
                ModelMoved?.Invoke(this, EventArgs.Empty);
            }
            else if (mMode == MoveToolMode.MoveByTwoPointsMode && e.Button == MouseButtons.Left && SelectedModel != null)
            {
                Vector3? point = PickPoint(e.Location);
                if (!point.HasValue)
                {
                    return;
                }
                if (!mFirstPoint.HasValue)
                {
                    // The first click is only stored. Example: clicks at (0,0,0) and then (5,0,0)
                    // move the model 5 along X.
                    mFirstPoint = point;
                    return;
                }
                MoveBy(point.Value - mFirstPoint.Value);
                mFirstPoint = null;
                ModelMoved?.Invoke(this, EventArgs.Empty);
            }
        }

        private void MoveBy(Vector3 offset)
        {
            Matrix4 transform = SelectedModel.ModelTransform;
            // Only the translation changes; rotation and scale are left as they were.
            SelectedModel.ModelTransform = new Matrix4(transform.Matrix3, transform.Translation + offset);
            StruWalkerControl.ChangesMade = true;
            View.Invalidate();
        }

        private void SelectModelOfSelection()
        {
            Entity selected = StruWalkerControl.GetSelectedEntities().FirstOrDefault();
            // An empty selection, or a selection in the current model, leaves the model and its
            // scale as they are.
            if (selected != null && selected.ParentModel != mSelectedModel)
            {
                SelectedModel = selected.ParentModel;
            }
        }

        private Point ViewPointOf(Point mouse)
        {
            // Window Y grows downwards; the view point is flipped to count from the bottom.
            return new Point(mouse.X, View.ClientSize.Height - mouse.Y);
        }
    }

    /// <summary>Shows the part of the model inside the document's sectioning box; dragging up and down grows or shrinks the box.</summary>
    public partial class SectioningTool : StruWalkerUserTool
    {
        private int? mLastY;

        public SectioningTool(StruWalkerControl struWalkerControl)
            : base(struWalkerControl)
        {
            // On first use, the box starts as the document's bounding box when it is missing or
            // undefined.
            if (struWalkerControl.StruWalkerDocument.SectioningBox == null || !struWalkerControl.StruWalkerDocument.SectioningBox.IsDefined)
            {
                struWalkerControl.StruWalkerDocument.SectioningBox = struWalkerControl.StruWalkerDocument.BoundingBox;
            }
        }

        public event EventHandler BoundingBoxResized;

        /// <summary>The document's sectioning box.</summary>
        public Box SectionBox
        {
            get { return StruWalkerControl.StruWalkerDocument.SectioningBox; }
            set
            {
                StruWalkerControl.StruWalkerDocument.SectioningBox = value;
                View.Invalidate();
            }
        }

        public override bool AllowViewChange()
        {
            return false;
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button starts resizing; any other button clears a resize in progress.
            mLastY = e.Button == MouseButtons.Left ? e.Y : (int?)null;
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            Box box = StruWalkerControl.StruWalkerDocument.SectioningBox;
            if (!mLastY.HasValue || box == null || !box.IsDefined)
            {
                return;
            }
            // Dragging up grows the box and dragging down shrinks it. The amount is the pixel
            // change times the camera scale over the view height. Example: 50 px up in a 500-px
            // view at scale 20 inflates by 2. Math.Max keeps a zero-height view from dividing by
            // zero.
            box.Inflate((mLastY.Value - e.Y) * View.Camera.Scale / Math.Max(1, View.ClientSize.Height));
            // Incremental, like MoveTool: each event applies only the step since the last one.
            mLastY = e.Y;
            BoundingBoxResized?.Invoke(this, EventArgs.Empty);
            View.Invalidate();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            mLastY = null;
        }

        public override void Draw()
        {
            Box box = StruWalkerControl.StruWalkerDocument.SectioningBox;
            if (box != null && box.IsDefined)
            {
                // The outline is drawn whenever the box is defined, even when the mouse is not
                // dragging.
                Impl.DrawBoxOutline(box, Color.Orange);
            }
        }
    }

    /// <summary>Picks the point an annotation is attached to; the annotation panel adds the text.</summary>
    public partial class AnnotateTool : StruWalkerUserTool
    {
        public AnnotateTool(StruWalkerControl struWalkerControl)
            : base(struWalkerControl)
        {
        }

        public event EventHandler PointPicked;

        public Vector3? PickedPoint { get; private set; }

        /// <summary>A click on an entity puts a new annotation there (edited in the annotation panel).</summary>
        public override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Entity entity = null;
                PickResultEventHandler capture = args => entity = StruWalkerControl.EntityOf(args.PickResult);
                View.PickResultEvent += capture;
                // Set on every left click, so a click off the model leaves PickedPoint null.
                PickedPoint = PickPoint(e.Location);
                View.PickResultEvent -= capture;
                if (PickedPoint.HasValue && entity != null)
                {
                    // The annotation's second point is a tenth of the camera scale up the screen
                    // from the hit.
                    Vector3 end = PickedPoint.Value + View.Camera.Up * (View.Camera.Scale / 10);
                    // Numbered from the current count. Example: with three annotations, the new
                    // one is "Annotation 4".
                    int number = StruWalkerControl.StruWalkerDocument.Annotations.Count() + 1;
                    StruWalkerControl.AddAnnotation(new Annotation(entity, PickedPoint.Value, end, "Annotation " + number, "General"));
                    // Raised only when an annotation was actually added.
                    PointPicked?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }

    /// <summary>Takes the view the mark-up is drawn on.</summary>
    public partial class MarkUpTool : StruWalkerUserTool
    {
        public MarkUpTool(StruWalkerControl struWalkerControl)
            : base(struWalkerControl)
        {
        }

        public bool AddViewPointEnabled { get; set; }

        public Bitmap SnapShot { get; private set; }

        public void TakeSnapShot()
        {
            // Replaces any earlier snapshot.
            SnapShot = View.GetScreenshot();
        }
    }
}

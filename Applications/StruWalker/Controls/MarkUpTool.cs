/*
 * Lets the user drag a chosen shape out on the view as a red line of the active mark-up, making a
 * new mark-up of the current view when needed. ChangeDrawShapeTool sets the shape. A left press
 * then starts a RedLine at the press point and adds it to the mark-up at once. Each move either
 * appends the cursor point (freehand) or rebuilds the whole outline from the press point through
 * Outline, then redraws. The release ends the drag and reports the change once. The three fields
 * are shared across these handlers, and mDrawing is non-null only between a drawing press and its
 * release.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls.MarkUps;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>The drawing side of the mark-up tool: the chosen shape is dragged out on the view into the active mark-up's red lines.</summary>
    public partial class MarkUpTool
    {
        /// <summary>
        /// None (like AnnotationText) leaves the left button to view navigation instead of drawing.
        /// </summary>
        private Shapes mShape = Shapes.None;
        /// <summary>
        /// Move and up do nothing while this is null.
        /// </summary>
        private RedLine mDrawing;
        /// <summary>
        /// Fixed corner of every non-freehand outline; the current cursor point is the other.
        /// </summary>
        private Point mStart;

        public MarkUp ActiveMarkUp { get; set; }

        public void ChangeDrawShapeTool(Shapes shape)
        {
            mShape = shape;
            // Ends any drag in progress; its red line stays in the mark-up but no longer grows.
            mDrawing = null;
        }

        public override bool AllowViewChange()
        {
            return mShape == Shapes.None || mShape == Shapes.AnnotationText;
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && !AllowViewChange())
            {
                // The active mark-up is replaced when there is none or it is no longer among the
                // document's mark-ups.
                if (ActiveMarkUp == null || !StruWalkerControl.StruWalkerDocument.MarkUps.Contains(ActiveMarkUp))
                {
                    ActiveMarkUp = NewMarkUp();
                }
                mStart = e.Location;
                mDrawing = new RedLine(mShape, View.ClientRectangle);
                // A non-freehand shape loses this single point on the first move, when its outline
                // replaces it.
                mDrawing.Shape.MousePoints.Add(e.Location);
                ActiveMarkUp.RedLines.Add(mDrawing);
            }
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (mDrawing == null)
            {
                return;
            }
            List<Point> points = mDrawing.Shape.MousePoints;
            if (mShape == Shapes.Freehand)
            {
                points.Add(e.Location);
            }
            else
            {
                // Cleared each move so the shape follows the cursor instead of piling up old
                // outlines.
                points.Clear();
                points.AddRange(Outline(mShape, mStart, e.Location));
            }
            View.Invalidate();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (mDrawing != null)
            {
                mDrawing = null;
                // Reported once per drag, not on every move.
                StruWalkerControl.OnMarkUpChanged(ActiveMarkUp);
                View.Invalidate();
            }
        }

        /// <summary>A mark-up of the current view (camera, snapshot, models) added to the document, and to its viewpoints when asked.</summary>
        private MarkUp NewMarkUp()
        {
            StruWalkerDocument document = StruWalkerControl.StruWalkerDocument;
            var markUp = new MarkUp(document.Models.Select(model => model.Identifier).ToList(), View.ClientRectangle)
            {
                Viewpoint = View.Camera.CameraSetup,
                ViewPointImage = View.GetScreenshotThumbnail(256, 256, false),
                Overview = "Mark-up " + (document.MarkUps.Count + 1),
                Editing = true
            };
            if (AddViewPointEnabled)
            {
                // The viewpoint gets its own list of identifiers through ToList.
                document.ViewPoints.Add(new ViewPoints.ViewPoint { Viewpoint = markUp.Viewpoint, ViewPointImage = markUp.ViewPointImage, ParentModelIdentifiers = markUp.ParentModelIdentifiers.ToList() });
            }
            StruWalkerControl.AddMarkUp(markUp);
            return markUp;
        }

        /// <summary>The polyline of a shape dragged from start to end (view pixels).</summary>
        public static IEnumerable<Point> Outline(Shapes shape, Point start, Point end)
        {
            switch (shape)
            {
                case Shapes.Rectangle:
                case Shapes.Cloud:
                    // Rectangle and Cloud share this closed rectangle; start is repeated last to
                    // close it.
                    return new[] { start, new Point(end.X, start.Y), end, new Point(start.X, end.Y), start };
                case Shapes.Triangle:
                    // Apex at the middle of the start row, base on the end row, e.g. start (0,0)
                    // and end (10,20) give (5,0), (10,20), (0,20), (5,0).
                    return new[] { new Point((start.X + end.X) / 2, start.Y), end, new Point(start.X, end.Y), new Point((start.X + end.X) / 2, start.Y) };
                case Shapes.Circle:
                    var circle = new List<Point>();
                    // Ellipse inscribed in the drag box; Abs makes the radii positive in whichever
                    // direction the user drags.
                    double cx = (start.X + end.X) / 2.0, cy = (start.Y + end.Y) / 2.0, rx = Math.Abs(end.X - start.X) / 2.0, ry = Math.Abs(end.Y - start.Y) / 2.0;
                    // 37 points at 10° steps (π/18); i = 36 repeats the first point to close the
                    // curve.
                    for (int i = 0; i <= 36; i++)
                    {
                        double angle = i * Math.PI / 18;
                        circle.Add(new Point((int)(cx + rx * Math.Cos(angle)), (int)(cy + ry * Math.Sin(angle))));
                    }
                    return circle;
                case Shapes.Arrow:
                    // The floor of 1 keeps the division below finite when start equals end.
                    double length = Math.Max(1.0, Math.Sqrt(Math.Pow(end.X - start.X, 2) + Math.Pow(end.Y - start.Y, 2)));
                    double ux = (end.X - start.X) / length, uy = (end.Y - start.Y) / length;
                    // Barbs sit 10 px back along the shaft and 5 px to each side, e.g. start (0,0)
                    // and end (100,0) give left (90,5) and right (90,-5).
                    var left = new Point((int)(end.X - 10 * ux - 5 * uy), (int)(end.Y - 10 * uy + 5 * ux));
                    var right = new Point((int)(end.X - 10 * ux + 5 * uy), (int)(end.Y - 10 * uy - 5 * ux));
                    // Returning to end between the barbs lets one polyline draw the shaft and both
                    // barbs.
                    return new[] { start, end, left, end, right };
                default:
                    // Any other shape, freehand included, starts as a single straight segment.
                    return new[] { start, end };
            }
        }
    }
}

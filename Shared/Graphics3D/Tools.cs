// Stand-in for the product's 3D renderer mouse tools (outside code not available here): the view passes its mouse events to the selected tool.
namespace TALLENEX.Shared.Graphics3D
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using TALLENEX.Shared.Geometry;
    using TALLENEX.Shared.Utility;
    using Impl = TALLENEX.Shared.Graphics3D.Render.Impl;

    /// <summary>
    /// Base of the mouse tools. The view holds one current tool and passes its mouse-down, move and
    /// up events to it, and calls Draw after its own drawing on each paint. Each tool keeps the
    /// view it was built for and works through that view's camera and pick methods.
    /// </summary>
    public abstract class UserTool
    {
        public enum Selection { Window, Crossing }

        protected UserTool(View3DControl view)
        {
            View = view;
        }

        /// <summary>
        /// Set once in the constructor; a tool is never moved to another view.
        /// </summary>
        protected View3DControl View { get; private set; }

        /// <summary>Whether the view may be turned, panned or zoomed while this tool is active.</summary>
        public virtual bool AllowViewChange() { return true; }

        /// <summary>Stops an action in progress; false when there was none.</summary>
        public virtual bool CancelAction() { return false; }

        /// <summary>
        /// The mouse handlers do nothing by default, so a tool overrides only the events it uses.
        /// </summary>
        public virtual void OnMouseDown(MouseEventArgs e) { }

        public virtual void OnMouseMove(MouseEventArgs e) { }

        public virtual void OnMouseUp(MouseEventArgs e) { }

        /// <summary>Draws the tool's overlay after the scene.</summary>
        public virtual void Draw() { }

        /// <summary>A mouse position as a view position (pixels, Y up).</summary>
        protected Vector2 ViewPoint(Point mouse) { return new Vector2(mouse.X, View.ClientSize.Height - mouse.Y); }
    }

    /// <summary>
    /// While the left button is held, each move passes the absolute mouse position and client
    /// rectangle to the camera, then repaints.
    /// </summary>
    public class RotateTool : UserTool
    {
        public RotateTool(View3DControl view) : base(view) { }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Invalidate is needed because the paint reads the camera; without it the turn
                // would only show on the next repaint.
                View.Camera.Rotate(e.Location, View.ClientRectangle);
                View.Invalidate();
            }
        }
    }

    /// <summary>
    /// Zoom is given the mouse Y and the client height rather than a delta.
    /// </summary>
    public class ZoomTool : UserTool
    {
        public ZoomTool(View3DControl view) : base(view) { }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                View.Camera.Zoom(e.Y, View.ClientSize.Height);
                View.Invalidate();
            }
        }
    }

    public class PanTool : UserTool
    {
        public PanTool(View3DControl view) : base(view) { }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                View.Camera.Pan(e.Location, View.ClientRectangle);
                View.Invalidate();
            }
        }
    }

    /// <summary>A left click picks through the view; the pick-result handlers do the selecting.</summary>
    public class SelectionTool : UserTool
    {
        public SelectionTool(View3DControl view) : base(view) { }

        /// <summary>
        /// The pick runs on button release with the default 3×3 pixel tolerance. The repaint lets
        /// any selection made by the PickResultEvent handlers show.
        /// </summary>
        public override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // ViewPoint flips Y because picking works in Y-up view coordinates.
                View.Pick(ViewPoint(e.Location), View3DControl.PickType.Single);
                View.Invalidate();
            }
        }
    }

    /// <summary>Selects by click; dragging turns the view.</summary>
    public class SelectionMultiPurpose : SelectionTool
    {
        /// <summary>
        /// Where the last button of any kind went down; compared on release to tell a click from a
        /// drag.
        /// </summary>
        private Point _down;

        public SelectionMultiPurpose(View3DControl view) : base(view) { }

        public override void OnMouseDown(MouseEventArgs e) { _down = e.Location; }

        /// <summary>
        /// Left drags turn the view as RotateTool does, so one tool both rotates and selects.
        /// </summary>
        public override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                View.Camera.Rotate(e.Location, View.ClientRectangle);
                View.Invalidate();
            }
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            // Manhattan distance under 4 pixels counts as a click. Press (100,100) and release
            // (102,101) give 3, so it picks; release at (103,101) gives 4 and is a drag. The base
            // method then keeps only left-button clicks.
            if (Math.Abs(e.X - _down.X) + Math.Abs(e.Y - _down.Y) < 4)
            {
                base.OnMouseUp(e);
            }
        }
    }

    /// <summary>Base of the tools that drag a rectangle with the left button.</summary>
    public abstract class RectangleTool : UserTool
    {
        /// <summary>
        /// Null when no drag is in progress; set by a left press and cleared on release or cancel.
        /// </summary>
        private Point? _start;
        /// <summary>
        /// Latest mouse position of the drag; only read while _start has a value.
        /// </summary>
        private Point _end;

        protected RectangleTool(View3DControl view) : base(view) { }

        /// <summary>
        /// Reports whether a drag was under way. Clearing _start makes the following moves and
        /// release do nothing, and the repaint removes the outline.
        /// </summary>
        public override bool CancelAction()
        {
            bool dragging = _start.HasValue;
            _start = null;
            View.Invalidate();
            return dragging;
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Both corners start at the press point, so Draw shows an empty outline until the
                // first move.
                _start = _end = e.Location;
            }
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            // Moves are tracked whenever a drag is under way, whichever buttons are held.
            if (_start.HasValue)
            {
                _end = e.Location;
                View.Invalidate();
            }
        }

        /// <summary>
        /// A release of any button ends the drag.
        /// </summary>
        public override void OnMouseUp(MouseEventArgs e)
        {
            if (_start.HasValue)
            {
                var s = _start.Value;
                // The drag is ended before OnRectangle runs, so an exception there does not leave
                // a drag half open.
                _start = null;
                // Normalises the corners so dragging up or left still gives a positive size. Start
                // (50,80) and release (20,30) give left 20, top 30, right 50, bottom 80: 30 wide
                // and 50 high.
                var rect = Rectangle.FromLTRB(Math.Min(s.X, e.X), Math.Min(s.Y, e.Y), Math.Max(s.X, e.X), Math.Max(s.Y, e.Y));
                // Both sides must be at least 3 pixels. A click or a thin drag, such as 2×10, does
                // nothing.
                if (rect.Width > 2 && rect.Height > 2)
                {
                    OnRectangle(rect);
                }
                View.Invalidate();
            }
        }

        public override void Draw()
        {
            if (_start.HasValue)
            {
                // Both corners are turned into Y-up view coordinates before the outline is drawn.
                Impl.DrawRectangleBorder(ViewPoint(_start.Value), ViewPoint(_end), Color.White, 0);
            }
        }

        /// <summary>
        /// Receives the normalised rectangle in mouse coordinates (Y down), with both sides at
        /// least 3 pixels.
        /// </summary>
        protected abstract void OnRectangle(Rectangle rect);
    }

    /// <summary>Picks everything whose box the dragged rectangle reaches.</summary>
    public class SelectionWindowTool : RectangleTool
    {
        public SelectionWindowTool(View3DControl view, Selection selectType) : base(view)
        {
            SelectType = selectType;
        }

        public Selection SelectType { get; private set; }

        protected override void OnRectangle(Rectangle rect)
        {
            // The centre uses integer halves, so a rectangle at (20,30) sized 30×50 gives (35,55).
            var centre = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            // The rectangle's size is passed as the pick tolerance. PickAt grows each box by half
            // of the larger side, in world units.
            View.Pick(ViewPoint(centre), new Vector2(rect.Width, rect.Height), View3DControl.PickType.Window);
        }
    }

    /// <summary>Zooms the view onto the dragged rectangle.</summary>
    public class WindowInTool : RectangleTool
    {
        public WindowInTool(View3DControl view) : base(view) { }

        protected override void OnRectangle(Rectangle rect)
        {
            var camera = View.Camera;
            // The centre is turned to Y-up before MapPoint, which receives it truncated to whole
            // pixels.
            var centre = ViewPoint(new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2));
            // Moves the target by the world offset that MapPoint gives for the centre, so the
            // dragged area comes to the middle.
            camera.SetTarget(camera.Target + camera.MapPoint(new Point((int)centre.X, (int)centre.Y)), false);
            // Scale is multiplied by the larger of the two size ratios, so the whole rectangle
            // fits. In an 800×600 view, a 200×300 rectangle gives max(0.25, 0.5) = 0.5 and halves
            // the scale.
            camera.SetScale(camera.Scale * Math.Max((double)rect.Width / View.ClientSize.Width, (double)rect.Height / View.ClientSize.Height));
        }
    }

    /// <summary>A click on the model makes the point clicked the camera target.</summary>
    public class TargetCameraTool : UserTool
    {
        public TargetCameraTool(View3DControl view) : base(view) { }

        /// <summary>
        /// Any button's release picks as Travelling, which also raises PickResultEvent. A miss
        /// leaves the camera as it was.
        /// </summary>
        public override void OnMouseUp(MouseEventArgs e)
        {
            var hit = View.Pick(ViewPoint(e.Location), View3DControl.PickType.Travelling);
            if (hit.HasValue)
            {
                View.Camera.SetTarget(hit.Value, false);
                View.Invalidate();
            }
        }
    }

    /// <summary>Dragging up or down moves the clip plane along its normal.</summary>
    public class ClipPlaneTool : UserTool
    {
        /// <summary>
        /// Y of the last press or move. Each move uses only the change since then.
        /// </summary>
        private int _lastY;

        public ClipPlaneTool(View3DControl view) : base(view) { }

        public event EventHandler ClipPlaneMoved;

        public ClipPlane ClipPlane { get; set; }

        public UnitsOfMeasurement Units { get; set; }

        public UnitsOfMass UnitsOfMass { get; set; }

        public int ImperialPrecision { get; set; }

        /// <summary>
        /// Mouse drags drive the plane, so the view must not turn, pan or zoom at the same time.
        /// </summary>
        public override bool AllowViewChange() { return false; }

        public override void OnMouseDown(MouseEventArgs e) { _lastY = e.Y; }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && ClipPlane != null)
            {
                // Pixels are turned into world units through the camera scale over the client
                // height, and an upward drag gives a positive step. Last Y 300, new Y 290, scale
                // 12 and height 600 give 10×12/600 = 0.2. Max(1, …) avoids dividing by zero when
                // the height is zero.
                double distance = (_lastY - e.Y) * View.Camera.Scale / Math.Max(1, View.ClientSize.Height);
                _lastY = e.Y;
                // Normalising keeps the step independent of the length of the stored normal.
                ClipPlane.Origin = ClipPlane.Origin + ClipPlane.Normal.GetNormalizedCopy() * distance;
                // Raised on every move, so listeners see each step.
                ClipPlaneMoved?.Invoke(this, EventArgs.Empty);
                View.Invalidate();
            }
        }
    }

    /// <summary>Dragging turns a directional light or moves a positional one in the view plane.</summary>
    public class LightTool : UserTool
    {
        private Point _last;
        /// <summary>
        /// Filled only by StoreLightOriginalSettings; CancelAction puts these values back.
        /// </summary>
        private Vector3 _originalPosition;
        private Vector3 _originalDirection;

        public LightTool(View3DControl view) : base(view) { }

        public event EventHandler LightMoved;

        public Light CurrentLight { get; set; }

        public Box ModelBoundingBox { get; set; }

        /// <summary>Keeps the current light's placement for <see cref="CancelAction"/>.</summary>
        public void StoreLightOriginalSettings()
        {
            // Must be called before an edit for cancel to restore it. A null light, or a kind that
            // has no position or direction, stores Vector3.Zero.
            _originalPosition = Position(CurrentLight);
            _originalDirection = Direction(CurrentLight);
        }

        /// <summary>
        /// Restores whatever was last stored, even if nothing moved since. Returns true whenever a
        /// light is set.
        /// </summary>
        public override bool CancelAction()
        {
            if (CurrentLight == null)
            {
                return false;
            }
            Place(CurrentLight, _originalPosition, _originalDirection);
            LightMoved?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public override bool AllowViewChange() { return false; }

        public override void OnMouseDown(MouseEventArgs e) { _last = e.Location; }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || CurrentLight == null)
            {
                return;
            }
            // Deltas since the previous event; _last then moves on so they do not add up.
            int dx = e.X - _last.X, dy = e.Y - _last.Y;
            _last = e.Location;
            var directional = CurrentLight as DirectionalLight;
            if (directional != null)
            {
                // Half a unit per pixel. Dragging 10 right and 4 down adds 5 to Yaw and takes 2
                // from Pitch. Pitch is clamped to [-90, 90]; Yaw is not.
                directional.Yaw += dx * 0.5;
                directional.Pitch = Math.Max(-90, Math.Min(90, directional.Pitch - dy * 0.5));
            }
            else
            {
                var camera = View.Camera;
                // World units per pixel, as in ClipPlaneTool. Screen Y grows downward, so dy is
                // subtracted along the camera's up.
                double unit = camera.Scale / Math.Max(1, View.ClientSize.Height);
                // The current direction is passed back unchanged, so a spot light only moves and
                // does not turn.
                Place(CurrentLight, Position(CurrentLight) + camera.Right * (dx * unit) - camera.Up * (dy * unit), Direction(CurrentLight));
            }
            LightMoved?.Invoke(this, EventArgs.Empty);
            View.Invalidate();
        }

        private static Vector3 Position(Light light)
        {
            // Point lights are tested first, then spot lights; anything else, or null, gives zero.
            return light is PointLight ? ((PointLight)light).Position : light is SpotLight ? ((SpotLight)light).Position : Vector3.Zero;
        }

        private static Vector3 Direction(Light light)
        {
            return light is DirectionalLight ? ((DirectionalLight)light).Direction : light is SpotLight ? ((SpotLight)light).Direction : Vector3.Zero;
        }

        /// <summary>
        /// Writes only what each kind of light has: a directional light ignores the position and a
        /// point light ignores the direction. Other kinds are left untouched.
        /// </summary>
        private static void Place(Light light, Vector3 position, Vector3 direction)
        {
            if (light is PointLight)
            {
                ((PointLight)light).Position = position;
            }
            else if (light is SpotLight)
            {
                ((SpotLight)light).Position = position;
                ((SpotLight)light).Direction = direction;
            }
            else if (light is DirectionalLight)
            {
                ((DirectionalLight)light).Direction = direction;
            }
        }
    }

    /// <summary>Edits the camera's key frames and plays or records the path.</summary>
    public class CameraPathTool : UserTool
    {
        /// <summary>
        /// Indices drawn in red. SetSelectedKeyFrames stores the caller's list itself, not a copy.
        /// </summary>
        private List<int> _selected = new List<int>();

        public CameraPathTool(View3DControl view) : base(view) { }

        public CameraPath CameraPath { get { return View.Camera.CameraPath; } }

        /// <summary>
        /// These are the camera path's own frames, so every edit here changes the path directly.
        /// </summary>
        private List<CameraKeyFrame> Frames { get { return CameraPath.CameraKeyFrames; } }

        public void AddKeyFrame() { CameraPath.AddKeyFrame(); }

        /// <summary>
        /// Snapshots the current camera setup. An index beyond the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void InsertKeyFrame(int index) { Frames.Insert(index, new CameraKeyFrame(View.Camera.CameraSetup)); }

        public void ReplaceKeyFrame(int index) { Frames[index] = new CameraKeyFrame(View.Camera.CameraSetup); }

        public void RemoveKeyFrame(int index) { Frames.RemoveAt(index); }

        /// <summary>
        /// Swap ignores a move past either end, so MoveKeyFrameUp(0) does nothing.
        /// </summary>
        public void MoveKeyFrameUp(int index) { Swap(index, index - 1); }

        public void MoveKeyFrameDown(int index) { Swap(index, index + 1); }

        public void SetSelectedKeyFrames(List<int> indices)
        {
            _selected = indices;
            View.Invalidate();
        }

        public void SetLooped(bool loop) { CameraPath.Loop = loop; }

        public void SetCameraToKeyframe(int index)
        {
            View.Camera.CameraSetup = Frames[index].Setup;
            View.Invalidate();
        }

        public void PlayCameraPathAnimation() { CameraPath.Enabled = true; }

        public void PauseCameraPathAnimation() { CameraPath.Enabled = false; }

        /// <summary>
        /// Unlike pause, this also rewinds the path to its start.
        /// </summary>
        public void StopCameraPathAnimation()
        {
            CameraPath.Enabled = false;
            CameraPath.Time = TimeSpan.Zero;
        }

        /// <summary>Renders the path frame by frame as numbered PNG images in a folder named after the output file.</summary>
        public void StartVideoCapture(VideoCaptureSettings settings)
        {
            // An empty path writes nothing, not even the folder.
            if (Frames.Count == 0)
            {
                return;
            }
            // The frames folder is named after the output path without its extension: "tour.mp4"
            // gives "tour_frames".
            var folder = Path.ChangeExtension(settings.OutputPath, null) + "_frames";
            Directory.CreateDirectory(folder);
            // An empty resolution falls back to the control's current size.
            var size = settings.VideoResolution.IsEmpty ? View.ClientSize : settings.VideoResolution;
            var saved = View.Camera.CameraSetup;
            // At least one interval. For 2 s at 25 frames per second, count is 50; the loop then
            // writes 51 files, frame00000.png to frame00050.png, covering both ends of the
            // duration.
            int count = Math.Max(1, (int)(settings.Duration.TotalSeconds * settings.FrameRate));
            for (int i = 0; i <= count; i++)
            {
                // Frame i samples the time Duration × i / count, worked out in whole ticks.
                View.Camera.CameraSetup = CameraPath.SetupAt(TimeSpan.FromTicks(settings.Duration.Ticks * i / count));
                View.SaveScreenshot(Path.Combine(folder, string.Format("frame{0:D5}.png", i)), size.Width, size.Height);
            }
            // Puts back the camera setup from before capture.
            View.Camera.CameraSetup = saved;
        }

        public override void Draw()
        {
            for (int i = 0; i < Frames.Count; i++)
            {
                // Each frame's target is drawn as a point, and consecutive targets are joined. No
                // segment is drawn from the last frame back to the first.
                Impl.SetColor(_selected.Contains(i) ? Color.Red : Color.Yellow);
                Impl.DrawPoint(Frames[i].Setup.Target);
                if (i > 0)
                {
                    Impl.DrawLine3d(Frames[i - 1].Setup.Target, Frames[i].Setup.Target);
                }
            }
        }

        /// <summary>
        /// Swaps only when b is in range; a is assumed valid.
        /// </summary>
        private void Swap(int a, int b)
        {
            if (b >= 0 && b < Frames.Count)
            {
                var frame = Frames[a];
                Frames[a] = Frames[b];
                Frames[b] = frame;
            }
        }
    }
}

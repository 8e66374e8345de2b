// Stand-in for the product's 3D view control (outside code not available here): draws through GDI+, picks by ray against drawn boxes, no OpenGL.
namespace TALLENEX.Shared.Graphics3D
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using TALLENEX.Shared.Geometry;
    using TALLENEX.Shared.Utility;
    using Impl = TALLENEX.Shared.Graphics3D.Render.Impl;

    /// <summary>
    /// Each handler is called in turn, with the view, during every paint, inside the renderer's
    /// Begin/End.
    /// </summary>
    public delegate View3DControl.DrawResult DrawEventHandler(View3DControl view);

    /// <summary>
    /// If any handler returns Successful, Idle repaints the view.
    /// </summary>
    public delegate View3DControl.IdleResult IdleEventHandler(View3DControl view);

    /// <summary>
    /// Called during a pick to draw the pickable objects while Impl records their boxes with name
    /// paths.
    /// </summary>
    public delegate void PickDrawEventHandler();

    /// <summary>
    /// Receives the hits of a pick, which come from PickAt.
    /// </summary>
    public delegate void PickResultEventHandler(PickResultEventArgs e);

    /// <summary>
    /// Each paint clears to <see cref="Control.BackColor"/>, then the <see cref="DrawEvent"/>
    /// handlers draw through Render.Impl and the current tool draws its overlay. A pick runs the
    /// pick-draw handlers with Impl recording boxes, and casts the camera ray through them.
    /// </summary>
    public class View3DControl : UserControl
    {
        public enum DrawResult { Successful, Notsuccessful, Failed, WillRedraw, RenderedToDoubleBuffer, DoDefaultDraw }

        public enum IdleResult { Default, Successful }

        public enum PickType { Travelling, Single, Window }

        /// <summary>
        /// Every tick advances the path by this same fixed step, so playback speed follows how
        /// often ticks arrive rather than the clock.
        /// </summary>
        private const int AnimationMilliseconds = 40;
        private readonly Timer _animationTimer = new Timer { Interval = AnimationMilliseconds };
        /// <summary>
        /// The previous tool keeps a single step of history for RestorePreviousTool.
        /// </summary>
        private UserTool _currentUserTool;
        private UserTool _previousUserTool;
        /// <summary>
        /// Non-zero only while DrawScene runs, so RenderHeight can give a screenshot's height
        /// instead of the control's.
        /// </summary>
        private int _renderHeight;

        public View3DControl(RenderAPI api) : this(api, false) { }

        public View3DControl(RenderAPI api, bool shareContext)
        {
            DoubleBuffered = true;
            Camera = new Camera();
            SetDefaultFonts();
            // The timer runs from construction until disposal; ticks do nothing unless the camera
            // path is enabled.
            _animationTimer.Tick += (s, e) =>
            {
                if (Camera.CameraPath.Enabled)
                {
                    Camera.CameraPath.Advance(TimeSpan.FromMilliseconds(AnimationMilliseconds));
                    Invalidate();
                }
            };
            _animationTimer.Start();
        }

        public event DrawEventHandler DrawEvent;

        public event IdleEventHandler IdleEvent;

        public event PickDrawEventHandler PickDrawEvent;

        public event PickResultEventHandler PickResultEvent;

        public static bool DeveloperMode { get; set; }

        public static bool SingleTabMode { get; set; }

        public static TALLENEX.Render.DrawMode DrawMode { get { return TALLENEX.Render.DrawMode.API; } }

        public Camera Camera { get; set; }

        public UserTool CurrentUserTool { get { return _currentUserTool; } }

        public string CurrentFontFamily { get { return Font.Name; } }

        public float CurrentFontSize { get { return Font.Size; } }

        public bool DrawFullDetailAfterDelay { get; set; }

        public bool DrawLogo { get; set; }

        public bool EnableViewCube { get; set; }

        public TALLENEX.Render.AxisPosition ViewCubePosition { get; set; }

        public bool MouseHoverEnabled { get; set; }

        public int MouseHoverTime { get; set; }

        /// <summary>Height of the image being drawn (the control, or an off-screen screenshot).</summary>
        internal int RenderHeight { get { return _renderHeight > 0 ? _renderHeight : ClientSize.Height; } }

        /// <summary>
        /// A Textures folder beside the application base directory.
        /// </summary>
        public static string GetTexturesPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Textures");
        }

        public static List<Pair<string, string>> GetGraphicsCardDetailsStatic(RenderAPI api)
        {
            return new List<Pair<string, string>>
            {
                new Pair<string, string>("Render API", api + " (drawn with GDI+ by the renderer stand-in)")
            };
        }

        /// <summary>Puts the view's font back to Tahoma 9 (the family the system gives for it where Tahoma is not installed).</summary>
        public void SetDefaultFonts()
        {
            Font = new Font("Tahoma", 9f);
        }

        /// <summary>
        /// Uses the current client size, so it should run once the control has been sized.
        /// </summary>
        public void InitializeCamera(Box box)
        {
            Camera.Initialize(ClientSize.Width, ClientSize.Height, box);
        }

        public void FitView(Box box)
        {
            Camera.FitBox(box, false);
            Invalidate();
        }

        public void SetStandardView(Camera.StandardView view, bool animate)
        {
            Camera.SetStandardView(view);
            Invalidate();
        }

        public void SetCameraMode(Camera.ControlMode mode)
        {
            Camera.CameraMode = mode;
        }

        /// <summary>
        /// A field of view of 0 means orthographic; the perspective setter below uses 45.
        /// </summary>
        public void SetOrthographicFieldOfView(bool animate)
        {
            Camera.SetFieldOfView(0, animate);
            Invalidate();
        }

        public void SetPerspectiveFieldOfView(bool animate)
        {
            Camera.SetFieldOfView(45, animate);
            Invalidate();
        }

        /// <summary>
        /// Reselecting the same instance does nothing, so the history is not overwritten. The
        /// Select…Tool methods build new instances, so choosing the same kind again still counts as
        /// a change and drops the old tool's state.
        /// </summary>
        public void SelectUserTool(UserTool tool)
        {
            if (tool != _currentUserTool)
            {
                _previousUserTool = _currentUserTool;
                _currentUserTool = tool;
                Invalidate();
            }
        }

        public void SelectSingleSelectTool() { SelectUserTool(new SelectionTool(this)); }

        public void SelectMultiPurposeSelectTool() { SelectUserTool(new SelectionMultiPurpose(this)); }

        public void SelectCrossSelectTool() { SelectUserTool(new SelectionWindowTool(this, UserTool.Selection.Crossing)); }

        public void SelectWindowSelectTool() { SelectUserTool(new SelectionWindowTool(this, UserTool.Selection.Window)); }

        public void SelectTargetTool() { SelectUserTool(new TargetCameraTool(this)); }

        public void SelectWindowInTool() { SelectUserTool(new WindowInTool(this)); }

        /// <summary>
        /// Only one step back: with A then B selected, this returns to A and clears the history, so
        /// a second call returns false.
        /// </summary>
        public bool RestorePreviousTool()
        {
            if (_previousUserTool == null)
            {
                return false;
            }
            SelectUserTool(_previousUserTool);
            _previousUserTool = null;
            return true;
        }

        public bool CancelToolAction()
        {
            // False when no tool is selected; otherwise whatever the tool's CancelAction reports.
            return _currentUserTool != null && _currentUserTool.CancelAction();
        }

        public void Idle(object sender, EventArgs e)
        {
            var handlers = IdleEvent;
            // Count runs every handler, with no short-circuit, and repaints if any returned
            // Successful.
            if (handlers != null && handlers.GetInvocationList().Cast<IdleEventHandler>().Count(h => h(this) == IdleResult.Successful) > 0)
            {
                Invalidate();
            }
        }

        /// <summary>Picks through the <see cref="PickDrawEvent"/> handlers; raises <see cref="PickResultEvent"/> and returns the world hit point, or null when nothing is hit.</summary>
        public Vector3? Pick(Vector2 point, PickType type)
        {
            // A 3×3 pixel tolerance around the point.
            return Pick(point, new Vector2(3, 3), type);
        }

        internal Vector3? Pick(Vector2 point, Vector2 tolerance, PickType type)
        {
            // A miss returns null without raising PickResultEvent.
            var result = PickAt(point, tolerance, PickDrawEvent);
            if (result.Children.Count == 0)
            {
                return null;
            }
            // The world point comes from the nearest hit's depth. Handlers may change
            // PickLocation, and the changed value is returned.
            var args = new PickResultEventArgs(type, result) { PickLocation = Camera.GetWorldPickPosition(result.MinDepth) };
            PickResultEvent?.Invoke(args);
            return args.PickLocation;
        }

        /// <summary>
        /// Picks with a caller-given draw routine in place of PickDrawEvent. The result handler is
        /// called even when there is no hit, with no PickLocation set and the type always
        /// Travelling.
        /// </summary>
        public void CustomPick(Vector2 point, Vector2 tolerance, PickDrawEventHandler draw, PickResultEventHandler result)
        {
            result(new PickResultEventArgs(PickType.Travelling, PickAt(point, tolerance, draw)));
        }

        /// <summary>The hits, by name path, of the boxes the draw handlers give, against the camera ray through a point (pixels, Y up) widened by the tolerance.</summary>
        private PickResult PickAt(Vector2 point, Vector2 tolerance, PickDrawEventHandler draw)
        {
            // Filled through Impl while the draw routine runs; the null Graphics means nothing is
            // painted.
            var boxes = new List<KeyValuePair<uint[], Box>>();
            // The viewport is set to the control's size so the ray matches what is on screen.
            Camera.ViewportWidth = Math.Max(1, ClientSize.Width);
            Camera.ViewportHeight = Math.Max(1, ClientSize.Height);
            Impl.Begin(this, null, boxes);
            try
            {
                draw?.Invoke();
            }
            finally
            {
                // End runs in finally, so a handler that throws still closes the recording.
                Impl.End();
            }
            var ray = Camera.GetPickRay(point);
            // Half the larger tolerance side in world units. A 3×3 tolerance, scale 12 and height
            // 600 give 1.5×12/600 = 0.03 on each side of every box.
            double margin = Math.Max(tolerance.X, tolerance.Y) / 2 * Camera.Scale / Camera.ViewportHeight;
            var root = new PickResult();
            foreach (var entry in boxes)
            {
                var grown = new Box(entry.Value.MinPoint - new Vector3(margin, margin, margin), entry.Value.MaxPoint + new Vector3(margin, margin, margin));
                double distance;
                if (ray.Intersects(grown, out distance))
                {
                    // Hits are added by name path with their ray distance; Pick later reads the
                    // smallest as MinDepth.
                    root.Add(entry.Key, 0, distance);
                }
            }
            return root;
        }

        public Bitmap GetScreenshot()
        {
            return GetScreenshot(ClientSize.Width, ClientSize.Height);
        }

        /// <summary>The view at the given size as the renderer reads it back: bottom row first, so callers turn it upright.</summary>
        public Bitmap GetScreenshot(int width, int height)
        {
            // Capture draws upright, so the flip gives the bottom-row-first order described above.
            Bitmap bitmap = Capture(width, height);
            bitmap.RotateFlip(RotateFlipType.RotateNoneFlipY);
            return bitmap;
        }

        /// <summary>Draws the view upright into a bitmap of the given size, the camera seeing what it sees on screen.</summary>
        private Bitmap Capture(int width, int height)
        {
            // Sizes below 1 become 1, and the bitmap has no alpha channel.
            var bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(bitmap))
            {
                DrawScene(g, bitmap.Width, bitmap.Height);
            }
            return bitmap;
        }

        public Image GetScreenshotThumbnail(int width, int height, bool keepAspect)
        {
            // Aspect example: an 800×600 view asked for 200×200 gives ratio 0.25 and a 200×150
            // image.
            if (!keepAspect || ClientSize.Width <= 0 || ClientSize.Height <= 0)
            {
                return Capture(width, height);
            }
            double ratio = Math.Min((double)width / ClientSize.Width, (double)height / ClientSize.Height);
            return Capture((int)(ClientSize.Width * ratio), (int)(ClientSize.Height * ratio));
        }

        public void SaveScreenshot(string fileName)
        {
            SaveScreenshot(fileName, ClientSize.Width, ClientSize.Height);
        }

        public void SaveScreenshot(string fileName, int width, int height)
        {
            using (var bitmap = Capture(width, height))
            {
                // The format follows the file extension; an unknown or missing extension gives
                // PNG.
                bitmap.Save(fileName, ImageFormatFor(fileName));
            }
        }

        internal static ImageFormat ImageFormatFor(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".bmp": return ImageFormat.Bmp;
                case ".gif": return ImageFormat.Gif;
                case ".tif":
                case ".tiff": return ImageFormat.Tiff;
                default: return ImageFormat.Png;
            }
        }

        /// <summary>A font set on a shown view becomes the one the renderer draws labels in; the constructor's default leaves the renderer's own.</summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // The font the constructor sets arrives before the handle exists, so it is not sent to
            // the renderer.
            if (IsHandleCreated)
            {
                Impl.SetFontAndSize(CurrentFontFamily, CurrentFontSize);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawScene(e.Graphics, ClientSize.Width, ClientSize.Height);
        }

        private void DrawScene(Graphics g, int width, int height)
        {
            // The viewport is set to the target size and restored afterwards, so drawing a
            // screenshot at another size leaves the on-screen camera unchanged.
            int oldWidth = ClientSize.Width;
            int oldHeight = ClientSize.Height;
            Camera.ViewportWidth = Math.Max(1, width);
            Camera.ViewportHeight = Math.Max(1, height);
            _renderHeight = height;
            g.Clear(BackColor);
            Impl.Begin(this, g, null);
            try
            {
                var handlers = DrawEvent;
                if (handlers != null)
                {
                    foreach (DrawEventHandler handler in handlers.GetInvocationList())
                    {
                        handler(this);
                    }
                }
                // The tool's overlay is drawn inside the same Begin/End, on top of the scene.
                _currentUserTool?.Draw();
            }
            finally
            {
                // Runs in finally, so a throwing handler still ends the drawing and restores the
                // viewport and RenderHeight.
                Impl.End();
                _renderHeight = 0;
                Camera.ViewportWidth = Math.Max(1, oldWidth);
                Camera.ViewportHeight = Math.Max(1, oldHeight);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus on a press sends keyboard input to the view.
            Focus();
            _currentUserTool?.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _currentUserTool?.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _currentUserTool?.OnMouseUp(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Application.Idle is a static event, so it is hooked only while the handle exists and
            // unhooked when the handle is destroyed.
            Application.Idle += Idle;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Application.Idle -= Idle;
            base.OnHandleDestroyed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is disposed only on an explicit dispose, not from a finaliser.
                _animationTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

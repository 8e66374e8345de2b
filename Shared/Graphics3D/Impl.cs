// Stand-in for the product's 3D renderer (outside code not available here): immediate-mode calls, drawn plainly with GDI+ through the camera or recorded as boxes for picking.
namespace TALLENEX.Shared.Graphics3D.Render
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using TALLENEX.Shared.Geometry;
    using HAlign = TALLENEX.Shared.Graphics3D.FontManager.HorizontalAlignment;
    using VAlign = TALLENEX.Shared.Graphics3D.FontManager.VerticalAlignment;

    public enum TextType { Default, AntiAliased }

    /// <summary>
    /// Render calls act on the view being drawn or picked (<see cref="Begin"/>). Screen (2D)
    /// positions count Y up from the bottom of the view. Depth, lighting and materials have no
    /// GDI+ counterpart, so those calls leave the drawing unchanged.
    /// </summary>
    public class Impl
    {
        /// <summary>
        /// The view being drawn or picked. It is null outside Begin/End, and then Project returns
        /// null, so no 3D point is drawn, measured or located.
        /// </summary>
        private static View3DControl _view;
        /// <summary>
        /// Non-null only while drawing. Every method that paints checks it and does nothing without
        /// it.
        /// </summary>
        private static Graphics _graphics;
        /// <summary>
        /// Non-null only while picking. Record then takes every 3D shape, and the shape is not
        /// painted.
        /// </summary>
        private static List<KeyValuePair<uint[], Box>> _pickBoxes;
        /// <summary>
        /// Model transform applied to every 3D point before it is projected or recorded. MultMatrix
        /// composes into it.
        /// </summary>
        private static Matrix4 _matrix = Matrix4.Identity;
        /// <summary>
        /// Saved transforms for PushMatrix/PopMatrix. Begin clears it, so an unbalanced push in one
        /// pass does not carry into the next.
        /// </summary>
        private static readonly Stack<Matrix4> _matrixStack = new Stack<Matrix4>();
        /// <summary>
        /// Name path of the shape being drawn. Record copies it, so later PushName/PopName calls
        /// leave stored boxes unchanged.
        /// </summary>
        private static readonly List<uint> _names = new List<uint>();
        /// <summary>
        /// Vertices gathered between BeginPrimitive and EndPrimitive.
        /// </summary>
        private static readonly List<Vector3> _primitive = new List<Vector3>();
        private static RenderConst.PrimitiveType _primitiveType;
        private static Color _color = Color.Black;
        private static float _lineWidth = 1f;
        /// <summary>
        /// Dash lengths in pen widths, built by SetLineStipplePattern. CurrentPen uses them only
        /// while _stipple is set. Neither Begin nor ResetRenderStates clears them, so a pattern
        /// carries over between passes.
        /// </summary>
        private static float[] _dashPattern;
        private static bool _stipple;
        /// <summary>
        /// When false, CurrentColor forces alpha to 255, so colours given with transparency still
        /// draw opaque.
        /// </summary>
        private static bool _translucent;
        /// <summary>
        /// Used both to measure and to draw text. SetFontAndSize replaces it, and Begin leaves it
        /// as it is.
        /// </summary>
        private static Font _font = new Font("Tahoma", 9f);

        protected Impl() { }

        /// <summary>Directs the calls at a view: drawing when <paramref name="graphics"/> is given, else recording pick boxes.</summary>
        internal static void Begin(View3DControl view, Graphics graphics, List<KeyValuePair<uint[], Box>> pickBoxes)
        {
            _view = view;
            _graphics = graphics;
            _pickBoxes = pickBoxes;
            // Each pass starts with no saved transforms and no names, then ResetRenderStates gives
            // identity, black, width 1, no stipple and opaque colours.
            _matrixStack.Clear();
            _names.Clear();
            ResetRenderStates();
        }

        /// <summary>
        /// After End, every draw call is a no-op: Record sees no pick list, and Project and the
        /// painting branches see no view or graphics.
        /// </summary>
        internal static void End()
        {
            _view = null;
            _graphics = null;
            _pickBoxes = null;
        }

        public static bool IsFrameBufferObjectSupported() { return true; }

        public static bool IsPixelBufferSupported() { return false; }

        /// <summary>Largest off-screen image <see cref="View3DControl.GetScreenshot(int, int)"/> draws.</summary>
        public static Size MaxFrameBufferObjectSize { get { return new Size(8192, 8192); } }

        public static Size MaxPixelBufferObjectSize { get { return Size.Empty; } }

        /// <summary>
        /// The matrix stack, names, font and dash pattern are not touched here.
        /// </summary>
        public static void ResetRenderStates()
        {
            _matrix = Matrix4.Identity;
            _color = Color.Black;
            _lineWidth = 1f;
            _stipple = false;
            _translucent = false;
        }

        public static void SetColor(Color color) { _color = color; }

        public static void SetLineWidth(float width) { _lineWidth = width; }

        public static void SetLineStipplePattern(int factor, int pattern)
        {
            // The 16-bit pattern becomes alternating dash/gap lengths in line widths.
            var lengths = new List<float>();
            // bit holds the value of the current run, starting from the lowest bit, and run counts
            // how many bits that run has lasted.
            int bit = pattern & 1, run = 0;
            for (int i = 0; i < 16; i++, run++)
            {
                // When the bit changes, the finished run is stored, scaled by factor. Example:
                // pattern 0x00FF with factor 2. Bits 0 to 7 are set, so at bit 8 a dash of 16 is
                // stored. The eight clear bits then end as a gap of 16, giving {16, 16}.
                if (((pattern >> i) & 1) != bit)
                {
                    lengths.Add(run * factor);
                    bit ^= 1;
                    run = 0;
                }
            }
            // The last run has no change of bit to end it, so it is stored after the loop.
            lengths.Add(run * factor);
            // A pen dash pattern starts with a dash, so only patterns with the lowest bit set are
            // kept. A single run (all bits equal) or a leading gap gives null, and CurrentPen then
            // draws solid lines.
            _dashPattern = lengths.Count > 1 && (pattern & 1) == 1 ? lengths.ToArray() : null;
        }

        /// <summary>
        /// Any state value turns on dashed lines for every later line until DisableLineDrawState is
        /// called.
        /// </summary>
        public static void EnableLineDrawState(RenderConst.LineDrawState state) { _stipple = true; }

        public static void DisableLineDrawState(RenderConst.LineDrawState state) { _stipple = false; }

        /// <summary>
        /// Any mode other than None keeps the alpha of colours; see CurrentColor.
        /// </summary>
        public static void SetBlendMode(RenderConst.BlendMode mode) { _translucent = mode != RenderConst.BlendMode.None; }

        public static void SetFontAndSize(string family, float size) { _font = new Font(family, size); }

        // No depth buffer, lighting or materials in the GDI+ drawing: these change nothing drawn.
        public static void SetCullFace(RenderConst.CullFace face) { }
        public static void SetDepthFunction(RenderConst.Function function) { }
        public static void SetClearDepth(double depth) { }
        public static void ClearBuffer(RenderConst.DrawBufferBit bits) { }
        public static void SetZOffset(RenderConst.ZOffset offset, Vector3 centre) { }
        public static void EnableDepthStencilState(RenderConst.DepthStencilState state) { }
        public static void DisableDepthStencilState(RenderConst.DepthStencilState state) { }
        public static void SetLightingEnabled(bool enabled) { }
        public static void SetAmbientLight(Color color) { }
        public static void ApplyMaterial(Texture texture, double opacity, Texture bumpMap, Color specular, int shininess) { }
        public static void ApplyLightingRig(List<Light> lights, Color ambient) { }
        public static void PushScreenSpace(bool originTopLeft) { }
        public static void PopScreenSpace() { }
        public static void DebugRemovedWorldMarker(int markerId) { }

        public static void PushMatrix() { _matrixStack.Push(_matrix); }

        /// <summary>
        /// Popping more than was pushed gives the identity transform instead of throwing.
        /// </summary>
        public static void PopMatrix() { _matrix = _matrixStack.Count > 0 ? _matrixStack.Pop() : Matrix4.Identity; }

        public static void MultMatrix(Matrix4 m)
        {
            // Composes so that m acts first, in the current frame. The rotation parts multiply,
            // and m's translation is rotated by the current rotation before the current
            // translation is added. Example: identity rotation with current translation (10,0,0),
            // and m translating by (0,5,0), gives (10,5,0).
            _matrix = new Matrix4(_matrix.Matrix3 * m.Matrix3, _matrix.Matrix3 * m.Translation + _matrix.Translation);
        }

        public static void PushName(uint name) { _names.Add(name); }

        /// <summary>
        /// An extra pop on an empty name path is ignored.
        /// </summary>
        public static void PopName()
        {
            if (_names.Count > 0)
            {
                _names.RemoveAt(_names.Count - 1);
            }
        }

        public static void BeginPrimitive(RenderConst.PrimitiveType type)
        {
            _primitiveType = type;
            // Only BeginPrimitive clears the vertex list; EndPrimitive leaves it, so the vertices
            // stay until the next BeginPrimitive.
            _primitive.Clear();
        }

        public static void Vertex3(Vector3 v) { _primitive.Add(v); }

        public static void Vertex3(double x, double y, double z) { _primitive.Add(new Vector3(x, y, z)); }

        public static void EndPrimitive()
        {
            var points = _primitive.ToArray();
            switch (_primitiveType)
            {
                case RenderConst.PrimitiveType.Lines:
                    // Lines takes vertices in pairs. Each pair is a separate segment and, while
                    // picking, a separate pick box. A trailing odd vertex is dropped.
                    for (int i = 0; i + 1 < points.Length; i += 2)
                    {
                        Emit(false, points[i], points[i + 1]);
                    }
                    break;
                case RenderConst.PrimitiveType.Tris:
                    // Tris takes triples as filled triangles; one or two leftover vertices are
                    // dropped.
                    for (int i = 0; i + 2 < points.Length; i += 3)
                    {
                        Emit(true, points[i], points[i + 1], points[i + 2]);
                    }
                    break;
                // Every other type, the line strip included, becomes one polyline through all the
                // vertices in order.
                default:
                    Emit(false, points);
                    break;
            }
        }

        public static void DrawLine3d(Vector3 a, Vector3 b) { Emit(false, a, b); }

        public static void DrawPoint(Vector3 p)
        {
            // While picking, the point is recorded as a box around that one point and nothing is
            // painted.
            if (Record(p))
            {
                return;
            }
            var s = Project(_matrix * p);
            if (s.HasValue && _graphics != null)
            {
                using (var brush = new SolidBrush(CurrentColor(_color)))
                {
                    // A 5 by 5 pixel square, 2 pixels each side of the projected point.
                    _graphics.FillRectangle(brush, s.Value.X - 2, s.Value.Y - 2, 5, 5);
                }
            }
        }

        public static void DrawBoxOutline(Box box, Color color)
        {
            // SetColor here changes the current colour, which stays in effect after the call.
            SetColor(color);
            // Corners are ordered by bit: 1 = max X, 2 = max Y, 4 = max Z.
            var corners = Enumerable.Range(0, 8).Select(i => new Vector3(i % 2 == 1 ? box.MaxPoint.X : box.MinPoint.X, (i & 2) != 0 ? box.MaxPoint.Y : box.MinPoint.Y, (i & 4) != 0 ? box.MaxPoint.Z : box.MinPoint.Z)).ToArray();
            for (int i = 0; i < 8; i++)
            {
                // Each corner is joined to every corner that adds one bit it lacks, so each of the
                // 12 edges is drawn exactly once. For example, corner 0 links to 1, 2 and 4, and
                // corner 7 links to none.
                for (int bit = 1; bit < 8; bit <<= 1)
                {
                    if ((i & bit) == 0)
                    {
                        Emit(false, corners[i], corners[i | bit]);
                    }
                }
            }
        }

        public static void DrawBoxSolid(Box box, Color color)
        {
            SetColor(color);
            var n = box.MinPoint;
            var x = box.MaxPoint;
            Func<double, double, double, Vector3> v = (a, b, c) => new Vector3(a, b, c);
            // Six filled quads in pairs: min and max Z, then min and max Y, then min and max X.
            // There is no depth test, so later faces paint over earlier ones, and while picking
            // each face records its own box.
            Emit(true, v(n.X, n.Y, n.Z), v(x.X, n.Y, n.Z), v(x.X, x.Y, n.Z), v(n.X, x.Y, n.Z));
            Emit(true, v(n.X, n.Y, x.Z), v(x.X, n.Y, x.Z), v(x.X, x.Y, x.Z), v(n.X, x.Y, x.Z));
            Emit(true, v(n.X, n.Y, n.Z), v(x.X, n.Y, n.Z), v(x.X, n.Y, x.Z), v(n.X, n.Y, x.Z));
            Emit(true, v(n.X, x.Y, n.Z), v(x.X, x.Y, n.Z), v(x.X, x.Y, x.Z), v(n.X, x.Y, x.Z));
            Emit(true, v(n.X, n.Y, n.Z), v(n.X, x.Y, n.Z), v(n.X, x.Y, x.Z), v(n.X, n.Y, x.Z));
            Emit(true, v(x.X, n.Y, n.Z), v(x.X, x.Y, n.Z), v(x.X, x.Y, x.Z), v(x.X, n.Y, x.Z));
        }

        /// <summary>A cone drawn as its outline: apex at <paramref name="tip"/>, opening along <paramref name="direction"/>.</summary>
        public static void DrawCone(Vector3 tip, Vector3 direction, double length, double width, Color color)
        {
            SetColor(color);
            var axis = direction.GetNormalizedCopy();
            // The axis is multiplied with Z, or with X when the axis lies close to Z (|Z| at least
            // 0.9), so the side vector does not shrink toward zero before Normalize.
            var side = axis * (Math.Abs(axis.Z) < 0.9 ? Vector3.ZAxis : Vector3.XAxis);
            side.Normalize();
            var baseCentre = tip + axis * length;
            // Drawn as a V: the two base points lie half the width on either side of the base
            // centre and are joined through the tip. The base edge itself is not drawn.
            Emit(false, baseCentre + side * (width / 2), tip, baseCentre - side * (width / 2));
        }

        public static void DrawArrowHead(Vector3 from, Vector3 to, double size)
        {
            // The axis points from to back toward from, so the cone's tip sits on to and opens
            // back along the line. A zero-length line returns without drawing.
            var axis = from - to;
            if (axis.Length() <= 0)
            {
                return;
            }
            // The cone's width is half its length, and it uses the current colour.
            DrawCone(to, axis, size, size / 2, _color);
        }

        public static void DrawLineWithArrowHead(Vector3 start, Vector3 end, TALLENEX.Render.ArrowHeadStyle startStyle, TALLENEX.Render.ArrowHeadStyle endStyle, Color color, int lineWidth = 1, double arrowSize = 0)
        {
            SetColor(color);
            // The colour and line width set here stay in effect after the call.
            SetLineWidth(lineWidth);
            Emit(false, start, end);
            // Without an explicit arrowSize, each head is a tenth of the line length, e.g. 5 for a
            // line of length 50.
            double size = arrowSize > 0 ? arrowSize : (end - start).Length() / 10;
            if (startStyle != TALLENEX.Render.ArrowHeadStyle.None)
            {
                // The start head has its tip on start, so the two heads point away from each
                // other.
                DrawArrowHead(end, start, size);
            }
            if (endStyle != TALLENEX.Render.ArrowHeadStyle.None)
            {
                DrawArrowHead(start, end, size);
            }
        }

        public static void DrawAxis(TALLENEX.Render.AxisPosition position, double size)
        {
            // Draws only. Nothing is recorded while picking, and nothing happens outside
            // Begin/End.
            if (_graphics == null || _view == null)
            {
                return;
            }
            var cam = _view.Camera;
            // The origin sits 40 px in from the top-right corner, or from the bottom-left for any
            // other position. These are GDI coordinates, with Y growing downward.
            var origin = position == TALLENEX.Render.AxisPosition.TopRight ? new PointF(_view.Camera.ViewportWidth - 40, 40) : new PointF(40, _view.RenderHeight - 40);
            var axes = new[] { Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis };
            var colors = new[] { Color.Red, Color.Green, Color.Blue };
            for (int i = 0; i < 3; i++)
            {
                double len = 30 * size;
                // The % products of each world axis with cam.Right and cam.Up give its screen
                // offsets, scaled to 30 × size pixels. The Up offset is subtracted because GDI Y
                // grows downward.
                var end = new PointF(origin.X + (float)(axes[i] % cam.Right * len), origin.Y - (float)(axes[i] % cam.Up * len));
                using (var pen = new Pen(colors[i], 2f))
                {
                    _graphics.DrawLine(pen, origin, end);
                }
            }
        }

        public static void DrawCoordinateSystem(CoordinateSystem cs)
        {
            // Axis length is a tenth of the camera scale, or 1 when there is no view.
            double len = _view != null ? _view.Camera.Scale / 10 : 1;
            var m = cs.Axes;
            // The three columns of the matrix are the axes, drawn red, green and blue from the
            // origin.
            var axes = new[] { new Vector3(m.M11, m.M21, m.M31), new Vector3(m.M12, m.M22, m.M32), new Vector3(m.M13, m.M23, m.M33) };
            var colors = new[] { Color.Red, Color.Green, Color.Blue };
            for (int i = 0; i < 3; i++)
            {
                SetColor(colors[i]);
                Emit(false, cs.Origin, cs.Origin + axes[i] * len);
            }
        }

        /// <summary>Fills the view with a top-to-bottom gradient, then stretches the image over it if there is one.</summary>
        internal static void DrawBackground(Color top, Color bottom, Image image)
        {
            if (_graphics == null)
            {
                return;
            }
            // The gradient runs from the top colour at the top edge to the bottom colour at the
            // bottom. An image is stretched to the same viewport rectangle and covers the gradient
            // wherever it is opaque.
            var rect = new Rectangle(0, 0, _view.Camera.ViewportWidth, _view.Camera.ViewportHeight);
            using (var brush = new LinearGradientBrush(rect, top, bottom, LinearGradientMode.Vertical))
            {
                _graphics.FillRectangle(brush, rect);
            }
            if (image != null)
            {
                _graphics.DrawImage(image, rect);
            }
        }

        public static void DrawLine2d(Vector2 a, Vector2 b)
        {
            if (_graphics != null)
            {
                // Uses the current colour, width and, when stipple is on, the dash pattern.
                using (var pen = CurrentPen())
                {
                    _graphics.DrawLine(pen, Screen(a), Screen(b));
                }
            }
        }

        public static void DrawTriangle2d(Vector2 a, Vector2 b, Vector2 c, Color color) { Fill2d(color, a, b, c); }

        public static void DrawShapeRectangle(Vector2 min, Vector2 max, Color color, int cornerRadius)
        {
            Fill2d(color, min, new Vector2(max.X, min.Y), max, new Vector2(min.X, max.Y));
        }

        public static void DrawRectangleBorder(Vector2 min, Vector2 max, Color color, int cornerRadius)
        {
            SetColor(color);
            // The four edges are drawn in the current pen after the colour is set, so the width
            // and dashes from earlier calls still apply.
            DrawLine2d(min, new Vector2(max.X, min.Y));
            DrawLine2d(new Vector2(max.X, min.Y), max);
            DrawLine2d(max, new Vector2(min.X, max.Y));
            DrawLine2d(new Vector2(min.X, max.Y), min);
        }

        public static void DrawText(Vector2 position, string text, TextType type, HAlign horizontal, VAlign vertical)
        {
            // The position is in view coordinates with Y up; Screen flips it for GDI.
            DrawString(text, Screen(position), horizontal, vertical, _color);
        }

        public static void DrawText(Vector3 position, string text, TextType type, HAlign horizontal, VAlign vertical)
        {
            // The point goes through the current matrix before projection. Text at a point that
            // cannot be mapped is skipped.
            var s = Project(_matrix * position);
            if (s.HasValue)
            {
                DrawString(text, s.Value, horizontal, vertical, _color);
            }
        }

        public static void DrawTextWithBox(Vector3 position, string text, HAlign horizontal, VAlign vertical, Color textColor, Color backColor, Color borderColor, bool shadow)
        {
            var rect = GetTextRectangle(position, text, horizontal, vertical);
            if (_graphics != null && rect != Rectangle.Empty)
            {
                // GetTextRectangle returns Y-up coordinates; this converts them back to a GDI top
                // edge. Example: RenderHeight 400, aligned top 100, height 20. Then rect.Y is 280
                // and rect.Bottom is 300, so r.Y is 100 again.
                var r = new Rectangle(rect.X, _view.RenderHeight - rect.Bottom, rect.Width, rect.Height);
                using (var brush = new SolidBrush(backColor))
                using (var pen = new Pen(borderColor))
                {
                    _graphics.FillRectangle(brush, r);
                    _graphics.DrawRectangle(pen, r);
                }
                // Alignment is already applied in the rectangle, so the text is drawn top-left
                // into it.
                DrawString(text, new PointF(r.Left, r.Top), HAlign.Left, VAlign.Top, textColor);
            }
        }

        public static void DrawVectorTextWithinBounds(string text, Color color, Vector3 position, Vector2 bounds, Vector3 baseline, Vector3 vertical)
        {
            var s = Project(_matrix * position);
            if (s.HasValue)
            {
                // Drawn as flat text in the given colour, with its bottom-left corner at the
                // projected point.
                DrawString(text, s.Value, HAlign.Left, VAlign.Bottom, color);
            }
        }

        public static void DrawVectorTextUsingScale(string text, Color color, Vector2 scale, Vector3 position, Vector3 baseline, Vector3 vertical)
        {
            // The scale is passed through as the bounds.
            DrawVectorTextWithinBounds(text, color, position, scale, baseline, vertical);
        }

        /// <summary>Screen rectangle (Y up) the text takes when drawn at a world position.</summary>
        public static Rectangle GetTextRectangle(Vector3 position, string text, HAlign horizontal, VAlign vertical)
        {
            var s = Project(_matrix * position);
            if (!s.HasValue)
            {
                return Rectangle.Empty;
            }
            // The text is measured with the current font. It is aligned in GDI coordinates, then
            // flipped so Y is the bottom edge measured up from the bottom of the view. Example:
            // RenderHeight 400, aligned top 100, height 20 gives Y 280.
            var size = System.Windows.Forms.TextRenderer.MeasureText(text, _font);
            var topLeft = Align(s.Value, size, horizontal, vertical);
            return new Rectangle((int)topLeft.X, _view.RenderHeight - (int)topLeft.Y - size.Height, size.Width, size.Height);
        }

        /// <summary>View position (Y up) of a world point.</summary>
        public static Point GetClientPosition(Vector3 position)
        {
            var s = Project(_matrix * position);
            // Flips the projected Y back to count up from the bottom. Gives Point.Empty when the
            // point cannot be mapped.
            return s.HasValue ? new Point((int)s.Value.X, _view.RenderHeight - (int)s.Value.Y) : Point.Empty;
        }

        /// <summary>
        /// Size.Empty outside Begin/End.
        /// </summary>
        public static Size GetViewPortSize() { return _view != null ? new Size(_view.Camera.ViewportWidth, _view.Camera.ViewportHeight) : Size.Empty; }

        private static void Emit(bool filled, params Vector3[] points)
        {
            // An empty point list does nothing. While picking, Record takes the shape and painting
            // is skipped.
            if (points.Length == 0 || Record(points))
            {
                return;
            }
            if (_graphics == null)
            {
                return;
            }
            var screen = new List<PointF>();
            foreach (var p in points)
            {
                var s = Project(_matrix * p);
                // If any point fails to project, the whole shape is dropped rather than drawn in
                // part.
                if (!s.HasValue)
                {
                    return;
                }
                screen.Add(s.Value);
            }
            // A fill needs three points. A filled call with two points is drawn as a line, and a
            // single point draws nothing.
            if (filled && screen.Count > 2)
            {
                using (var brush = new SolidBrush(CurrentColor(_color)))
                {
                    _graphics.FillPolygon(brush, screen.ToArray());
                }
            }
            else if (screen.Count > 1)
            {
                using (var pen = CurrentPen())
                {
                    _graphics.DrawLines(pen, screen.ToArray());
                }
            }
        }

        /// <summary>While picking, stores the world box of the points under the current names.</summary>
        private static bool Record(params Vector3[] points)
        {
            if (_pickBoxes == null)
            {
                return false;
            }
            // The box is in world space, because each point goes through the current matrix first.
            var box = new Box();
            foreach (var p in points)
            {
                box.Expand(_matrix * p);
            }
            // Returning true tells Emit and DrawPoint that the shape is taken and must not be
            // painted.
            _pickBoxes.Add(new KeyValuePair<uint[], Box>(_names.ToArray(), box));
            return true;
        }

        private static PointF? Project(Vector3 world)
        {
            if (_view == null)
            {
                return null;
            }
            var s = _view.Camera.MapPoint(world);
            // A NaN X from MapPoint marks a point that cannot be mapped; callers then skip it.
            if (double.IsNaN(s.X))
            {
                return null;
            }
            // MapPoint counts Y up, so Y is flipped for GDI. Example: RenderHeight 400 and mapped
            // Y 100 give 300.
            return new PointF((float)s.X, (float)(_view.RenderHeight - s.Y));
        }

        /// <summary>
        /// Same flip for 2D positions. Without a view the height is 0, so Y is only negated.
        /// </summary>
        private static PointF Screen(Vector2 v) { return new PointF((float)v.X, (float)((_view != null ? _view.RenderHeight : 0) - v.Y)); }

        private static void Fill2d(Color color, params Vector2[] points)
        {
            if (_graphics != null)
            {
                using (var brush = new SolidBrush(CurrentColor(color)))
                {
                    _graphics.FillPolygon(brush, points.Select(Screen).ToArray());
                }
            }
        }

        /// <summary>
        /// Example: a colour with alpha 128 draws at alpha 255 unless a blend mode other than None
        /// is set.
        /// </summary>
        private static Color CurrentColor(Color color) { return _translucent ? color : Color.FromArgb(255, color); }

        /// <summary>
        /// The caller disposes the returned pen.
        /// </summary>
        private static Pen CurrentPen()
        {
            var pen = new Pen(CurrentColor(_color), _lineWidth);
            if (_stipple && _dashPattern != null)
            {
                pen.DashPattern = _dashPattern;
            }
            return pen;
        }

        private static PointF Align(PointF at, Size size, HAlign horizontal, VAlign vertical)
        {
            // Left keeps X, Right moves left by the full width, and Centre (any other value) by
            // half: width 60 at X 100 gives 70. Top keeps Y, Bottom moves up a full height so the
            // text sits above the point, and Middle moves by half.
            float x = horizontal == HAlign.Left ? at.X : horizontal == HAlign.Right ? at.X - size.Width : at.X - size.Width / 2f;
            float y = vertical == VAlign.Top ? at.Y : vertical == VAlign.Bottom ? at.Y - size.Height : at.Y - size.Height / 2f;
            return new PointF(x, y);
        }

        private static void DrawString(string text, PointF at, HAlign horizontal, VAlign vertical, Color color)
        {
            // Null or empty text is skipped.
            if (_graphics == null || string.IsNullOrEmpty(text))
            {
                return;
            }
            var size = System.Windows.Forms.TextRenderer.MeasureText(text, _font);
            using (var brush = new SolidBrush(color))
            {
                _graphics.DrawString(text, _font, brush, Align(at, size, horizontal, vertical));
            }
        }
    }

    public class Factory
    {
        protected Factory() { }

        public static Camera CreateCamera() { return new Camera(); }

        public static DirectionalLight CreateDirectionalLight() { return new DirectionalLight(); }

        public static PointLight CreatePointLight() { return new PointLight(); }

        public static SpotLight CreateSpotLight() { return new SpotLight(); }

        /// <summary>
        /// The file is read only when the texture's Image is first asked for.
        /// </summary>
        public static Texture CreateTexture(string fileName, bool mipMaps) { return new Texture(fileName, null); }

        public static Texture CreateTexture(Bitmap image, bool mipMaps, bool compress) { return new Texture(null, image); }
    }
}

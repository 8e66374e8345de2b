// Stand-in for the product's 3D renderer scene types (outside code not available here): lights, textures, backgrounds, solids and pick results.
namespace TALLENEX.Shared.Graphics3D
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using TALLENEX.Shared.Geometry;
    using TALLENEX.Shared.Geometry.SolidModel;
    using TALLENEX.Shared.Utility;
    using Impl = TALLENEX.Shared.Graphics3D.Render.Impl;

    /// <summary>
    /// Settings of a light. Impl.ApplyLightingRig takes a list of these and changes nothing drawn.
    /// </summary>
    public abstract class Light
    {
        public enum LightType { Directional, Point, Spot }

        /// <summary>
        /// Each subclass returns its own fixed kind.
        /// </summary>
        public abstract LightType Type { get; }

        public Color DiffuseColor { get; set; } = Color.White;

        public Color SpecularColor { get; set; } = Color.White;

        public bool Enabled { get; set; } = true;

        public UnitsOfMeasurement Units { get; set; }

        public UnitsOfMass UnitsOfMass { get; set; }

        public int ImperialPrecision { get; set; } = 16;
    }

    /// <summary>Light from a direction given by pitch (degrees above the horizon) and yaw (degrees about Z from X).</summary>
    public class DirectionalLight : Light
    {
        public override LightType Type { get { return LightType.Directional; } }

        public double Pitch { get; set; } = 45;

        public double Yaw { get; set; }

        public bool CastShadows { get; set; }

        public bool LensFlare { get; set; }

        /// <summary>The direction the light travels.</summary>
        public Vector3 Direction
        {
            get
            {
                double p = Pitch * Math.PI / 180, y = Yaw * Math.PI / 180;
                // The unit vector toward the light rises at Pitch and turns about Z by Yaw;
                // negating it gives the travel direction. Example: Pitch 90 gives (0,0,-1).
                return -new Vector3(Math.Cos(p) * Math.Cos(y), Math.Cos(p) * Math.Sin(y), Math.Sin(p));
            }
            set
            {
                // Negating and normalising gives the vector toward the light. Z is clamped to
                // [-1,1] so rounding just past 1 cannot make Asin return NaN. Atan2 puts Yaw in
                // -180 to 180. Example: setting (0,0,-1) gives Pitch 90.
                var d = -value.GetNormalizedCopy();
                Pitch = Math.Asin(Math.Max(-1, Math.Min(1, d.Z))) * 180 / Math.PI;
                Yaw = Math.Atan2(d.Y, d.X) * 180 / Math.PI;
            }
        }
    }

    public class PointLight : Light
    {
        public override LightType Type { get { return LightType.Point; } }

        public Vector3 Position { get; set; }
    }

    public class SpotLight : Light
    {
        public override LightType Type { get { return LightType.Spot; } }

        public Vector3 Position { get; set; }

        /// <summary>
        /// By default the spot shines along negative Z.
        /// </summary>
        public Vector3 Direction { get; set; } = -Vector3.ZAxis;
    }

    /// <summary>An image from a file or a bitmap; the file is read when the image is first asked for.</summary>
    public class Texture
    {
        private Image _image;

        public Texture(string fileName, Image image)
        {
            Filename = fileName;
            _image = image;
        }

        public string Filename { get; private set; }

        public Image Image
        {
            get
            {
                // Loaded on first access and kept after that. A missing or null file name gives
                // null, and the check runs again on every later access.
                if (_image == null && File.Exists(Filename))
                {
                    _image = Image.FromFile(Filename);
                }
                return _image;
            }
        }
    }

    public abstract class Background
    {
        public abstract void Draw(View3DControl view);
    }

    public class SolidBackground : Background
    {
        public SolidBackground(Color color)
        {
            BackgroundColour = color;
        }

        public Color BackgroundColour { get; private set; }

        /// <summary>
        /// Passing the same colour for both ends gives a flat fill.
        /// </summary>
        public override void Draw(View3DControl view) { Impl.DrawBackground(BackgroundColour, BackgroundColour, null); }
    }

    public class GraduatedBackground : Background
    {
        public GraduatedBackground(Color top, Color bottom)
        {
            TopBackgroundColour = top;
            BottomBackgroundColour = bottom;
        }

        public Color TopBackgroundColour { get; private set; }

        public Color BottomBackgroundColour { get; private set; }

        public override void Draw(View3DControl view) { Impl.DrawBackground(TopBackgroundColour, BottomBackgroundColour, null); }
    }

    public class TexturedBackground : Background
    {
        public TexturedBackground(string fileName)
        {
            BackgroundTexture = new Texture(fileName, null);
        }

        public Texture BackgroundTexture { get; private set; }

        /// <summary>
        /// The view's own back colour fills behind the image.
        /// </summary>
        public override void Draw(View3DControl view) { Impl.DrawBackground(view.BackColor, view.BackColor, BackgroundTexture.Image); }
    }

    /// <summary>A sky box from a folder of images; the plain view shows its front image.</summary>
    public class SkyBoxBackground : Background
    {
        public SkyBoxBackground(string folder)
        {
            // Takes the first file named front with any extension. If none exists, the file name
            // is null, Image stays null, and only the back colour is drawn.
            var front = Directory.GetFiles(folder, "front.*").FirstOrDefault();
            FrontTexture = new Texture(front, null);
        }

        public Texture FrontTexture { get; private set; }

        public override void Draw(View3DControl view) { Impl.DrawBackground(view.BackColor, view.BackColor, FrontTexture.Image); }
    }

    public class SceneSettings
    {
        public SceneSettings(Background background)
        {
            Background = background;
        }

        public Background Background { get; private set; }

        /// <summary>
        /// One setting per image in the textures folder's Backgrounds folder and per folder with
        /// a front image in its SkyBoxes folder.
        /// </summary>
        public static List<SceneSettings> PredefinedSceneSettings
        {
            get
            {
                // A fresh list is built on each get, reading the folders every time; a missing
                // folder adds nothing.
                var list = new List<SceneSettings>();
                var backgrounds = Path.Combine(View3DControl.GetTexturesPath(), "Backgrounds");
                var skyBoxes = Path.Combine(View3DControl.GetTexturesPath(), "SkyBoxes");
                if (Directory.Exists(backgrounds))
                {
                    // Each file in Backgrounds, sorted by path, becomes one textured background;
                    // the file type is not checked.
                    list.AddRange(Directory.GetFiles(backgrounds).OrderBy(f => f).Select(f => new SceneSettings(new TexturedBackground(f))));
                }
                if (Directory.Exists(skyBoxes))
                {
                    // Sky box folders come after the background images, sorted by path. A folder
                    // without a front image is skipped.
                    list.AddRange(Directory.GetDirectories(skyBoxes).OrderBy(d => d).Where(d => Directory.GetFiles(d, "front.*").Length > 0)
                        .Select(d => new SceneSettings(new SkyBoxBackground(d))));
                }
                return list;
            }
        }
    }

    /// <summary>An origin and axes (the matrix columns), drawn by Render.Impl.DrawCoordinateSystem.</summary>
    public class CoordinateSystem
    {
        public Vector3 Origin { get; set; }

        public Matrix3 Axes { get; set; } = Matrix3.Identity;
    }

    /// <summary>A plane that cuts the model; the side the normal points to is cut away.</summary>
    public class ClipPlane
    {
        public bool Enabled { get; set; }

        /// <summary>Set by whoever holds the plane in use; nothing here sets it.</summary>
        public bool Active { get; set; }

        public Vector3 Origin { get; set; }

        public Vector3 Normal { get; set; } = Vector3.ZAxis;
    }

    public class VideoCaptureSettings
    {
        public string OutputPath { get; set; }

        public string TempPath { get; set; }

        public int FrameRate { get; set; } = 25;

        public TimeSpan Duration { get; set; }

        public Size VideoResolution { get; set; }

        public int BitRate { get; set; }
    }

    /// <summary>A solid as vertices, edge vertex pairs and triangles (faces fanned from their outer loop).</summary>
    public class RenderableSolid
    {
        private readonly List<Vector3> _vertices = new List<Vector3>();
        private readonly List<Vector3> _edgeVertices = new List<Vector3>();
        private readonly List<uint> _indices = new List<uint>();

        public int NumVertices { get { return _vertices.Count; } }

        public int NumEdgeVertices { get { return _edgeVertices.Count; } }

        public static RenderableSolid FromBrepSolid(BrepSolid solid)
        {
            var result = new RenderableSolid();
            // Maps each vertex to its position in _vertices, so face corners can index that list.
            var index = new Dictionary<Vertex, uint>();
            foreach (var vertex in solid.VertexList)
            {
                index[vertex] = (uint)result._vertices.Count;
                result._vertices.Add(vertex.Position);
            }
            foreach (var edge in solid.EdgeList)
            {
                // Each edge adds two entries, which Draw feeds as a Lines primitive one pair at a
                // time.
                result._edgeVertices.Add(edge.StartVertex.Position);
                result._edgeVertices.Add(edge.EndVertex.Position);
            }
            foreach (var face in solid.FaceList)
            {
                // Only the first loop gives corners, each taken from a coedge's start vertex. A
                // start vertex missing from VertexList makes the lookup throw
                // KeyNotFoundException. A face with no loops adds nothing.
                var corners = face.LoopList.Count > 0 ? face.LoopList[0].CoedgeList.Select(c => index[c.StartVertex]).ToList() : new List<uint>();
                // Fans from the first corner: corners a, b, c, d give (a,b,c) and (a,c,d). Fewer
                // than three corners give no triangle.
                for (int i = 1; i + 1 < corners.Count; i++)
                {
                    result._indices.AddRange(new[] { corners[0], corners[i], corners[i + 1] });
                }
            }
            return result;
        }

        public Vector3 GetVertexPos(uint index) { return _vertices[(int)index]; }

        public Vector3 GetEdgeVertex(int index) { return _edgeVertices[index]; }

        /// <summary>
        /// Returns a copy, so changes by the caller do not reach the solid.
        /// </summary>
        public List<uint> GetSafeIndicesList() { return new List<uint>(_indices); }

        public Box GetBoundingBox(Matrix4 transform)
        {
            // Only the vertex positions are used, each transformed first.
            var box = new Box();
            foreach (var v in _vertices)
            {
                box.Expand(transform * v);
            }
            return box;
        }

        /// <summary>Draws the faces in <paramref name="faceColor"/> and the edges in <paramref name="edgeColor"/>; an empty colour skips that part.</summary>
        public void Draw(Matrix4 transform, Color faceColor, Color edgeColor)
        {
            // Push, Mult and Pop keep the transform from leaking into later drawing.
            Impl.PushMatrix();
            Impl.MultMatrix(transform);
            if (!faceColor.IsEmpty)
            {
                Impl.SetColor(faceColor);
                Impl.BeginPrimitive(RenderConst.PrimitiveType.Tris);
                // Indices go in order, and EndPrimitive reads them back as triangles, three at a
                // time.
                _indices.ForEach(i => Impl.Vertex3(_vertices[(int)i]));
                Impl.EndPrimitive();
            }
            if (!edgeColor.IsEmpty)
            {
                Impl.SetColor(edgeColor);
                Impl.BeginPrimitive(RenderConst.PrimitiveType.Lines);
                _edgeVertices.ForEach(Impl.Vertex3);
                Impl.EndPrimitive();
            }
            Impl.PopMatrix();
        }
    }

    /// <summary>Pick hits by name: each child is keyed by the name pushed at its level and keeps the nearest hit depth below it.</summary>
    public class PickResult
    {
        /// <summary>
        /// Keys are the pushed names cast to int.
        /// </summary>
        public Dictionary<int, PickResult> Children { get; } = new Dictionary<int, PickResult>();

        /// <summary>
        /// double.MaxValue until the first Add.
        /// </summary>
        public double MinDepth { get; private set; } = double.MaxValue;

        /// <summary>The name of the nearest child, or -1 when there is none.</summary>
        public int GetMinDepthChild()
        {
            // Picks the child with the lowest MinDepth.
            return Children.Count == 0 ? -1 : Children.OrderBy(c => c.Value.MinDepth).First().Key;
        }

        internal void Add(uint[] names, int level, double depth)
        {
            // Each node on the path keeps the nearest depth. Example: names {3,7} at depth 2.5
            // lower the root, child 3 and its child 7 to at most 2.5. The chain stops when level
            // reaches the length of names.
            MinDepth = Math.Min(MinDepth, depth);
            if (level < names.Length)
            {
                PickResult child;
                if (!Children.TryGetValue((int)names[level], out child))
                {
                    child = new PickResult();
                    Children[(int)names[level]] = child;
                }
                child.Add(names, level + 1, depth);
            }
        }
    }

    public class PickResultEventArgs : EventArgs
    {
        public PickResultEventArgs(View3DControl.PickType pickType, PickResult pickResult)
        {
            PickType = pickType;
            PickResult = pickResult;
        }

        public View3DControl.PickType PickType { get; private set; }

        public PickResult PickResult { get; private set; }

        /// <summary>
        /// Null until set.
        /// </summary>
        public Vector3? PickLocation { get; set; }
    }
}

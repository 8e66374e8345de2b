// Stand-in for the product's 3D renderer (outside code not available here): render entry points and constants.
namespace TALLENEX
{
    using TALLENEX.Shared.Graphics3D;

    /// <summary>
    /// Callers that import only TALLENEX.Shared.Graphics3D spell <c>Render</c> as a class
    /// (<c>Render.Impl</c>, <c>Render.SafeRenderingMode</c>), others import
    /// TALLENEX.Shared.Graphics3D.Render as a namespace. One assembly cannot hold a class and a
    /// namespace of the same full name, so the class sits in the callers' common enclosing
    /// namespace and forwards to the namespace's types.
    /// </summary>
    public static class Render
    {
        public enum ArrowHeadStyle { None, Normal, Triangle, Solid }

        public enum AxisPosition { BottomLeft, TopRight, SouthWest }

        public enum DrawMode { API, RenderVirtual }

        public static class TextType
        {
            public const Shared.Graphics3D.Render.TextType Default = Shared.Graphics3D.Render.TextType.Default;
        }

        public sealed class Impl : Shared.Graphics3D.Render.Impl
        {
            private Impl() { }
        }

        public sealed class Factory : Shared.Graphics3D.Render.Factory
        {
            private Factory() { }
        }

        public static EffectsManager EffectsManager { get; } = new EffectsManager();

        public static DrawMode CurrentDrawMode { get; set; }

        /// <summary>Kept for the Safe Mode button; the GDI+ drawing is the same either way.</summary>
        public static bool SafeRenderingMode { get; set; }

        public static float MinimumFontSize { get { return 8f; } }

        public static float MaximumFontSize { get { return 24f; } }
    }
}

namespace TALLENEX.Shared.Graphics3D
{
    using System.Collections.Generic;

    public enum RenderAPI { OpenGL }

    public static class RenderConst
    {
        public enum BlendMode { None, Alpha, Translucent }
        public enum CullFace { None, Back }
        public enum DepthStencilState { Depth, ZDisable, REVERSE_DEPTH_TEST }
        public enum DrawBufferBit { Zbuffer }
        public enum Function { None, Less, Lequal }
        public enum LineDrawState { STIPPLE, Stipple = STIPPLE }
        public enum PrimitiveType { Lines, LineStrip, LINE_STRIP = LineStrip, Tris }
        public enum ZOffset { Zero, One, Two, Positive3 }
    }

    public static class FontManager
    {
        public enum HorizontalAlignment { Left, Centre, Right }
        public enum VerticalAlignment { Top, Middle, Bottom }
    }

    /// <summary>Shader programs do not exist in the GDI+ stand-in; the stack only records the pushes.</summary>
    public class EffectsManager
    {
        public enum ProgramId { Standard, Diagram, CamSolid }

        private readonly Stack<ProgramId> _active = new Stack<ProgramId>();

        public void Stop()
        {
            _active.Clear();
        }

        public object PushActiveProgram(ProgramId id)
        {
            _active.Push(id);
            return id;
        }

        public void PopActiveProgram()
        {
            if (_active.Count > 0)
            {
                _active.Pop();
            }
        }
    }
}

// One test at a time: Mono crashed now and then when these tests ran side by side.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Clash.Tests
{
    using System;

    using ClashExample;
    using TALLENEX.Shared.Clash;
    using TALLENEX.Shared.Geometry;
    using TALLENEX.Shared.Geometry.SolidModel;
    using Xunit;

    public class ClashEngineTests
    {
        private static BrepSolid Box(double x, double y, double z, double sx, double sy, double sz)
        {
            return SolidBuilder.Box(new Vector3(x, y, z), new Vector3(sx, sy, sz));
        }

        [Fact]
        public void K1_QuickClashComparesBoundingBoxes()
        {
            var a = Box(0, 0, 0, 1, 1, 1);

            Assert.True(ClashEngine.CheckQuickClash(a, Box(0.5, 0.5, 0.5, 1, 1, 1), null, null, 0, 0));
            Assert.False(ClashEngine.CheckQuickClash(a, Box(1.5, 0, 0, 1, 1, 1), null, null, 0, 0));
            // A 0.5 gap is closed by inflating each box by 0.3.
            Assert.True(ClashEngine.CheckQuickClash(a, Box(1.5, 0, 0, 1, 1, 1), null, null, 0.3, 0.3));
        }

        [Fact]
        public void K2_CheckClashFindsOverlapAndItsPoint()
        {
            var a = Box(0, 0, 0, 2, 2, 2);
            var b = Box(1, 1, 1, 2, 2, 2);

            Vector3 point;
            Assert.True(ClashEngine.CheckClash(a, b, false, out point));
            // The point is where an edge of one box crosses a face of the other: inside the
            // overlap [1,2]^3 and on the surface of both boxes.
            for (var i = 0; i < 3; i++)
            {
                Assert.InRange(point[i], 1 - 1e-9, 2 + 1e-9);
            }
            Assert.True(OnSurface(point, 0, 2) && OnSurface(point, 1, 3));

            Assert.False(ClashEngine.CheckClash(a, Box(5, 5, 5, 1, 1, 1), false, out point));
            Assert.Equal(Vector3.Zero, point);
        }

        [Fact]
        public void QuickClashUsesTheTransformedBox()
        {
            var a = Box(0, 0, 0, 1, 1, 1);
            var b = Box(1.1, 0, 0, 1, 1, 1);
            // Turned 45 degrees about its vertical centre line, A reaches x = 0.5 + 0.707.
            var turn = Matrix4.RotationAboutAxis(new Vector3(0.5, 0.5, 0), Vector3.ZAxis, Math.PI / 4);

            Assert.False(ClashEngine.CheckQuickClash(a, b, null, null, 0, 0));
            Assert.True(ClashEngine.CheckQuickClash(a, b, turn, null, 0, 0));
        }

        [Fact]
        public void QuickClashIgnoresTolerancesOfAThousandthOrLess()
        {
            var a = Box(0, 0, 0, 1, 1, 1);
            var b = Box(1.0015, 0, 0, 1, 1, 1);

            Assert.False(ClashEngine.CheckQuickClash(a, b, null, null, 0.0009, 0.0009));
            Assert.True(ClashEngine.CheckQuickClash(a, b, null, null, 0.002, 0));
        }

        [Fact]
        public void EdgeThroughAHoleDoesNotClashButThroughTheFaceDoes()
        {
            // One square face at z = 0 (normal +z) with a square hole in its middle.
            var corners = new[]
            {
                new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 10, 0), new Vector3(0, 10, 0),
                new Vector3(4, 4, 0), new Vector3(6, 4, 0), new Vector3(6, 6, 0), new Vector3(4, 6, 0)
            };
            var plate = SolidBuilder.Polyhedron(corners, new[] { new[] { new[] { 0, 1, 2, 3 }, new[] { 4, 7, 6, 5 } } });
            var plateBox = plate.GetBoundingBox();

            Vector3 point;
            var throughHole = new Edge(new Vertex(new Vector3(5, 5, -1)), new Vertex(new Vector3(5, 5, 1)));
            Assert.False(ClashEngine.ClashEdgesWithSolid(new[] { throughHole }, throughHole.GetBoundingBox(), plate, plateBox, false, out point));

            var throughFace = new Edge(new Vertex(new Vector3(2, 2, -1)), new Vertex(new Vector3(2, 2, 1)));
            Assert.True(ClashEngine.ClashEdgesWithSolid(new[] { throughFace }, throughFace.GetBoundingBox(), plate, plateBox, false, out point));
            Assert.Equal(new Vector3(2, 2, 0), point);
        }

        /// <summary>True when the point lies on the surface of the cube [min, max]^3.</summary>
        private static bool OnSurface(Vector3 p, double min, double max)
        {
            var onSide = false;
            for (var i = 0; i < 3; i++)
            {
                if (p[i] < min - 1e-9 || p[i] > max + 1e-9)
                {
                    return false;
                }
                onSide |= Math.Abs(p[i] - min) < 1e-9 || Math.Abs(p[i] - max) < 1e-9;
            }
            return onSide;
        }
    }
}

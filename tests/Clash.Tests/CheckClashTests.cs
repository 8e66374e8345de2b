/*
 * Checks that two solids with no vertices, giving the edge passes nothing to test, report no clash
 * and leave the out point at zero.
 */
namespace Clash.Tests
{
    using TALLENEX.Shared.Clash;
    using TALLENEX.Shared.Geometry;
    using TALLENEX.Shared.Geometry.SolidModel;
    using Xunit;

    /// <summary>ClashEngine.CheckClash (K2) on solids its edge passes find nothing in.</summary>
    public class CheckClashTests
    {
        [Fact]
        public void TwoSolidsWithoutVerticesDoNotClash()
        {
            Vector3 point;
            Assert.False(ClashEngine.CheckClash(new BrepSolid(), new BrepSolid(), false, out point));
            Assert.Equal(Vector3.Zero, point);
        }
    }
}

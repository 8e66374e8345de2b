// Stand-in for the Teigha geometry and colour types (outside code not available here): plain value holders.
namespace Teigha.Core
{
    public class OdGePoint2d
    {
        public double x;
        public double y;

        public override string ToString()
        {
            return string.Format("({0}, {1})", x, y);
        }
    }

    public class OdGePoint3d
    {
        public double x;
        public double y;
        public double z;

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", x, y, z);
        }
    }

    public class OdGeVector3d
    {
        public double x;
        public double y;
        public double z;

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", x, y, z);
        }
    }

    public class OdGeQuaternion
    {
        public double w = 1;
        public double x;
        public double y;
        public double z;
    }

    public class OdGeMatrix2d
    {
        private readonly double[,] _entries = { { 1, 0 }, { 0, 1 } };

        public double this[int row, int column]
        {
            get { return _entries[row, column]; }
        }
    }

    /// <summary>A colour packed as 0x00BBGGRR.</summary>
    public class OdCmEntityColor
    {
        /// <summary>
        /// Nothing sets this, so red(), green() and blue() always return 0 here, unlike Teigha,
        /// where the colour can be set.
        /// </summary>
        private uint _rgb;

        public byte red() { return (byte)_rgb; }
        public byte green() { return (byte)(_rgb >> 8); }
        public byte blue() { return (byte)(_rgb >> 16); }
    }
}

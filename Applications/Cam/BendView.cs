/*
 * Holds a bend as a 2D axis from start point to end point, an angle and an optional radius, all
 * hidden from property grids by Browsable(false).
 */
using System.ComponentModel;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
    public class BendView
    {
        public BendView(PieceView piece, Vector2 bendAxisStart, Vector2 bendAxisEnd, double bendAngle, double? bendRadius)
        {
            BendAxisStart = bendAxisStart;
            BendAxisEnd = bendAxisEnd;
            BendAngle = bendAngle;
            BendRadius = bendRadius;
        }

        [Browsable(false)]
        public Vector2 BendAxisStart { get; set; }
        [Browsable(false)]
        public Vector2 BendAxisEnd { get; set; }
        [Browsable(false)]
        public double BendAngle { get; set; }
        [Browsable(false)]
        public double? BendRadius { get; set; }

        /// <summary>
        /// Returns a shallow copy made by MemberwiseClone; nothing is deep-copied beyond that.
        /// </summary>
        public BendView Clone()
        {
            BendView nbv = (BendView)MemberwiseClone();
            return nbv;
        }
    }
}

namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// A circle about Centre in the plane normal to Axis. The parameter is the angle in radians,
    /// anticlockwise about Axis from the reference direction XDirection.
    /// </summary>
    [Serializable]
    public class Arc : Curve
    {
        public Arc(Vector3 centre, Vector3 axis, double radius)
        {
            Centre = centre;
            Axis = axis.GetNormalizedCopy();
            Radius = radius;
            XDirection = Frame.Perpendicular(Axis);
        }

        public Vector3 Centre { get; private set; }

        public Vector3 Axis { get; private set; }

        public double Radius { get; private set; }

        internal Vector3 XDirection { get; private set; }

        internal Vector3 YDirection { get { return Axis * XDirection; } }

        public Vector3 EvaluatePosition(double parameter)
        {
            return Centre + (XDirection * Math.Cos(parameter) + YDirection * Math.Sin(parameter)) * Radius;
        }

        /// <summary>The angle, in [0, 2pi), of the circle point nearest to the given point.</summary>
        public double NearParameter(Vector3 point)
        {
            var offset = point - Centre;
            var angle = Math.Atan2(offset % YDirection, offset % XDirection);
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }
}

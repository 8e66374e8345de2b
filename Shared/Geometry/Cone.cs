namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// A cone (or cylinder) surface about an axis through Origin; Radius is the radius at Origin.
    /// CosAngle is the cosine of the angle between a generator line and the plane normal to the
    /// axis, so it is 0 for a cylinder. Parameters: u = angle about Axis from XDirection,
    /// v = distance along the generator line.
    /// </summary>
    [Serializable]
    public class Cone : Surface
    {
        public Cone(Vector3 origin, Vector3 axis, double radius, double cosAngle)
        {
            Origin = origin;
            Axis = axis.GetNormalizedCopy();
            Radius = radius;
            CosAngle = cosAngle;
            XDirection = Frame.Perpendicular(Axis);
        }

        public Vector3 Origin { get; private set; }

        /// <summary>Unit axis direction.</summary>
        public Vector3 Axis { get; private set; }

        public Line AxisLine { get { return new Line(Origin, Axis); } }

        public double Radius { get; private set; }

        /// <summary>Radial growth per unit length along a generator: 0 for a cylinder.</summary>
        public double CosAngle { get; private set; }

        /// <summary>Axial advance per unit length along a generator: 1 for a cylinder.</summary>
        internal double SinAngle { get { return Math.Sqrt(Math.Max(0.0, 1.0 - CosAngle * CosAngle)); } }

        internal Vector3 XDirection { get; private set; }

        internal Vector3 YDirection { get { return Axis * XDirection; } }

        public Vector3 EvaluatePosition(Vector2 parameter)
        {
            return Origin + Axis * (parameter.Y * SinAngle) + RadialDirection(parameter.X) * (Radius + parameter.Y * CosAngle);
        }

        /// <summary>Unit tangent along the generator line (the v direction).</summary>
        public Vector3 EvaluateTangentV(Vector2 parameter)
        {
            return Axis * SinAngle + RadialDirection(parameter.X) * CosAngle;
        }

        /// <summary>Radius of the cross-section at the given signed distance along the axis from Origin.</summary>
        internal double RadiusAtHeight(double height)
        {
            return Radius + height * CosAngle / SinAngle;
        }

        private Vector3 RadialDirection(double angle)
        {
            return XDirection * Math.Cos(angle) + YDirection * Math.Sin(angle);
        }
    }
}

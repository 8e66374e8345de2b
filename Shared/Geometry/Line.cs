namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// An infinite straight line Origin + t * Direction; Direction is a unit vector, so t is a distance.
    /// </summary>
    [Serializable]
    public class Line : Curve
    {
        public Line(Vector3 origin, Vector3 direction)
        {
            Origin = origin;
            Direction = direction.GetNormalizedCopy();
        }

        public Vector3 Origin { get; private set; }

        public Vector3 Direction { get; private set; }

        public Vector3 EvaluatePosition(double parameter)
        {
            return Origin + Direction * parameter;
        }

        /// <summary>The parameter of the point on the line nearest to the given point.</summary>
        public double NearParameter(Vector3 point)
        {
            return (point - Origin) % Direction;
        }
    }
}

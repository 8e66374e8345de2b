namespace TALLENEX.Shared.Geometry
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Intersections of curves with surfaces.
    /// </summary>
    public static class Intersect
    {
        /// <summary>Tolerance on the dot product of unit vectors: 1 - |a % b| below it counts as parallel.</summary>
        public const double AngularTolerance = 1e-6;

        private const double Tolerance = 1e-9;

        /// <summary>
        /// The points where the infinite line meets the cone surface (only the nappe on the side of
        /// positive radius), or null when there are none or infinitely many.
        /// </summary>
        public static Vector3[] LineCone(Line line, Cone cone)
        {
            // |w_perp|^2 = (R + k h)^2 with w = P + tD - O, h = w % A, k = radial growth per axial length.
            var k = cone.CosAngle / cone.SinAngle;
            var w0 = line.Origin - cone.Origin;
            var h0 = w0 % cone.Axis;
            var hd = line.Direction % cone.Axis;
            var w0p = w0 - cone.Axis * h0;
            var dp = line.Direction - cone.Axis * hd;
            var r0 = cone.Radius + k * h0;

            var a = dp % dp - k * k * hd * hd;
            var b = 2 * (w0p % dp - k * hd * r0);
            var c = w0p % w0p - r0 * r0;

            var roots = new List<double>();
            if (Math.Abs(a) < Tolerance)
            {
                if (Math.Abs(b) < Tolerance)
                {
                    return null;
                }
                roots.Add(-c / b);
            }
            else
            {
                var discriminant = b * b - 4 * a * c;
                if (discriminant < 0)
                {
                    return null;
                }
                var root = Math.Sqrt(discriminant);
                roots.Add((-b - root) / (2 * a));
                if (root > 0)
                {
                    roots.Add((-b + root) / (2 * a));
                }
            }

            var points = new List<Vector3>();
            foreach (var t in roots)
            {
                if (r0 + k * hd * t >= -1e-9)
                {
                    points.Add(line.EvaluatePosition(t));
                }
            }
            return points.Count > 0 ? points.ToArray() : null;
        }

        /// <summary>
        /// The points where the full circle of the arc meets the cone surface, found by sampling the
        /// signed distance around the circle and refining each sign change; null when there are none.
        /// </summary>
        public static Vector3[] ArcCone(Arc arc, Cone cone)
        {
            const int Samples = 360;
            Func<double, double> f = angle => ConeFunction(cone, arc.EvaluatePosition(angle));

            var points = new List<Vector3>();
            var step = 2 * Math.PI / Samples;
            var previous = f(0.0);
            for (var i = 1; i <= Samples; i++)
            {
                double a0 = (i - 1) * step, a1 = i * step;
                var current = f(a1);
                if (previous == 0.0)
                {
                    points.Add(arc.EvaluatePosition(a0));
                }
                else if (previous * current < 0)
                {
                    double lo = a0, hi = a1, flo = previous;
                    for (var n = 0; n < 60; n++)
                    {
                        var mid = (lo + hi) / 2;
                        var fm = f(mid);
                        if (fm * flo <= 0)
                        {
                            hi = mid;
                        }
                        else
                        {
                            lo = mid;
                            flo = fm;
                        }
                    }
                    points.Add(arc.EvaluatePosition((lo + hi) / 2));
                }
                previous = current;
            }
            return points.Count > 0 ? points.ToArray() : null;
        }

        /// <summary>Distance of the point from the axis minus the cone radius at its height.</summary>
        private static double ConeFunction(Cone cone, Vector3 point)
        {
            var w = point - cone.Origin;
            var h = w % cone.Axis;
            return (w - cone.Axis * h).Length() - cone.RadiusAtHeight(h);
        }
    }
}

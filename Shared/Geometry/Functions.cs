namespace TALLENEX.Shared.Geometry
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// 2D intersection and containment tests (and a planar point-in-polygon in 3D).
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Intersects the infinite lines p1-p2 and p3-p4. fraction1 and fraction2 give the point as
        /// p1 + fraction1 (p2 - p1) = p3 + fraction2 (p4 - p3). False when the lines are parallel
        /// (|cross product of the directions| not above the tolerance).
        /// </summary>
        public static bool LineLineIntersectionFractions2D(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, out double fraction1, out double fraction2, double tolerance)
        {
            fraction1 = 0.0;
            fraction2 = 0.0;
            var d1 = p2 - p1;
            var d2 = p4 - p3;
            var denominator = d1.X * d2.Y - d1.Y * d2.X;
            if (Math.Abs(denominator) <= tolerance || denominator == 0.0)
            {
                return false;
            }
            var between = p3 - p1;
            fraction1 = (between.X * d2.Y - between.Y * d2.X) / denominator;
            fraction2 = (between.X * d1.Y - between.Y * d1.X) / denominator;
            return true;
        }

        public static bool LineLineIntersectionFractions2D(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, out double fraction1, out double fraction2)
        {
            return LineLineIntersectionFractions2D(p1, p2, p3, p4, out fraction1, out fraction2, 1e-12);
        }

        /// <summary>
        /// True when the point lies within maxDistance of the segment a-b. fraction is the parameter
        /// of the foot of the perpendicular: a + fraction (b - a).
        /// </summary>
        public static bool PointLineIntersection2D(Vector2 point, Vector2 a, Vector2 b, out double fraction, double maxDistance)
        {
            var direction = b - a;
            var lengthSquared = direction.LengthSquared();
            fraction = lengthSquared > 0 ? ((point - a) % direction) / lengthSquared : 0.0;
            var clamped = Math.Max(0.0, Math.Min(1.0, fraction));
            return (a + direction * clamped).DistanceToPoint(point) <= maxDistance;
        }

        public static bool PointLineIntersection2D(PointF point, Vector2 a, Vector2 b, out double fraction, double maxDistance)
        {
            return PointLineIntersection2D((Vector2)point, a, b, out fraction, maxDistance);
        }

        /// <summary>Even-odd test: true when the point is inside the closed polygon.</summary>
        public static bool PointInPoly2D(List<Vector2> polygon, Vector2 point)
        {
            var inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                var a = polygon[i];
                var b = polygon[j];
                if ((a.Y > point.Y) != (b.Y > point.Y)
                    && point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>True when the point is inside or on the circle.</summary>
        public static bool PointIntersectsWithCircle(Vector2 point, Vector2 centre, double radius)
        {
            return (point - centre).LengthSquared() <= radius * radius;
        }

        /// <summary>
        /// The points where the line through start along the unit direction meets the circle,
        /// point1 first along the direction (both the same for a tangent). False when it misses.
        /// </summary>
        public static bool LineIntersectsWithCircle(Vector2 start, Vector2 direction, Vector2 centre, double radius, out Vector2 point1, out Vector2 point2)
        {
            point1 = point2 = Vector2.Zero;
            var unit = direction.GetNormalizedCopy();
            var along = (centre - start) % unit;
            var foot = start + unit * along;
            var offsetSquared = radius * radius - (centre - foot).LengthSquared();
            if (offsetSquared < 0)
            {
                return false;
            }
            var offset = Math.Sqrt(offsetSquared);
            point1 = foot - unit * offset;
            point2 = foot + unit * offset;
            return true;
        }

        /// <summary>The points where two circles meet (both the same when they touch). False when they don't or are concentric.</summary>
        public static bool CircleIntersectsWithCircle(Vector2 centre1, double radius1, Vector2 centre2, double radius2, out Vector2 point1, out Vector2 point2)
        {
            point1 = point2 = Vector2.Zero;
            var between = centre2 - centre1;
            var d = between.Length();
            if (d == 0.0 || d > radius1 + radius2 || d < Math.Abs(radius1 - radius2))
            {
                return false;
            }
            var a = (radius1 * radius1 - radius2 * radius2 + d * d) / (2 * d);
            var h = Math.Sqrt(Math.Max(0.0, radius1 * radius1 - a * a));
            var unit = between / d;
            var mid = centre1 + unit * a;
            var normal = new Vector2(-unit.Y, unit.X);
            point1 = mid + normal * h;
            point2 = mid - normal * h;
            return true;
        }

        /// <summary>True when the circle and the rectangle overlap.</summary>
        public static bool RectangleIntersectsWithCircle(RectangleF rectangle, Vector2 centre, double radius)
        {
            var nearest = new Vector2(Math.Max(rectangle.Left, Math.Min(centre.X, rectangle.Right)),
                                      Math.Max(rectangle.Top, Math.Min(centre.Y, rectangle.Bottom)));
            return (nearest - centre).LengthSquared() <= radius * radius;
        }

        /// <summary>
        /// True when two rectangles overlap, each turned by its angle (radians) about its own
        /// Location corner (separating axis test).
        /// </summary>
        public static bool RotatedRectanglesIntersect(RectangleF rectangle1, RectangleF rectangle2, double angle1, double angle2)
        {
            var corners1 = Corners(rectangle1, angle1);
            var corners2 = Corners(rectangle2, angle2);
            foreach (var corners in new[] { corners1, corners2 })
            {
                for (var i = 0; i < 2; i++)
                {
                    var edge = corners[i + 1] - corners[i];
                    var axis = new Vector2(-edge.Y, edge.X);
                    double min1, max1, min2, max2;
                    Project(corners1, axis, out min1, out max1);
                    Project(corners2, axis, out min2, out max2);
                    if (max1 < min2 || max2 < min1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>True when some part of the segment (x1, y1)-(x2, y2) lies in the rectangle (Liang-Barsky clip).</summary>
        public static bool LineCrossRectangle(double x1, double y1, double x2, double y2, Rectangle rectangle)
        {
            double t0 = 0.0, t1 = 1.0, dx = x2 - x1, dy = y2 - y1;
            var p = new[] { -dx, dx, -dy, dy };
            var q = new[] { x1 - rectangle.Left, rectangle.Right - x1, y1 - rectangle.Top, rectangle.Bottom - y1 };
            for (var i = 0; i < 4; i++)
            {
                if (p[i] == 0.0)
                {
                    if (q[i] < 0)
                    {
                        return false;
                    }
                    continue;
                }
                var t = q[i] / p[i];
                if (p[i] < 0)
                {
                    t0 = Math.Max(t0, t);
                }
                else
                {
                    t1 = Math.Min(t1, t);
                }
                if (t0 > t1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when the point lies inside or within the tolerance of the planar polygon, tested in
        /// the plane normal to the given normal (or the polygon's own normal when null).
        /// </summary>
        public static bool PointOnPolygon(Vector3 point, List<Vector3> polygon, double tolerance, Vector3? normal)
        {
            var n = normal ?? NewellNormal(polygon);
            var u = Frame.Perpendicular(n);
            var v = n.GetNormalizedCopy() * u;
            var points = polygon.ConvertAll(p => new Vector2(p % u, p % v));
            var p2 = new Vector2(point % u, point % v);
            for (var i = 0; i < points.Count; i++)
            {
                double fraction;
                if (PointLineIntersection2D(p2, points[i], points[(i + 1) % points.Count], out fraction, tolerance))
                {
                    return true;
                }
            }
            return PointInPoly2D(points, p2);
        }

        private static Vector3 NewellNormal(List<Vector3> polygon)
        {
            var normal = Vector3.Zero;
            for (var i = 0; i < polygon.Count; i++)
            {
                normal += polygon[i] * polygon[(i + 1) % polygon.Count];
            }
            return normal;
        }

        private static Vector2[] Corners(RectangleF rectangle, double angle)
        {
            var rotation = Matrix2.Rotation(angle);
            var origin = new Vector2(rectangle.X, rectangle.Y);
            var x = rotation * new Vector2(rectangle.Width, 0);
            var y = rotation * new Vector2(0, rectangle.Height);
            return new[] { origin, origin + x, origin + x + y, origin + y };
        }

        private static void Project(Vector2[] corners, Vector2 axis, out double min, out double max)
        {
            min = double.MaxValue;
            max = double.MinValue;
            foreach (var corner in corners)
            {
                var value = corner % axis;
                min = Math.Min(min, value);
                max = Math.Max(max, value);
            }
        }
    }
}

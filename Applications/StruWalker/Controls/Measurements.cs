/*
 * Stores measurements as a type plus the picked 3D points, and derives their value on demand. A
 * measurement's Length is either the summed segment length along its points or, for Angle, the
 * angle at the second point. Groups bundle measurements under a name with a fresh Guid. The event
 * args carry the one measurement that changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls.Measurements
{
    /// <summary>One measurement: its picked points and what they measure.</summary>
    [Serializable]
    public class Measurement_Base
    {
        public enum MeasurementType
        {
            PointToPoint,
            Accumulative,
            MultipleLine,
            Angle,
            Select,
            MultiPoint
        }

        /// <summary>
        /// Filled once by the constructor; Points hands out this same list, so edits through it
        /// change what Length returns.
        /// </summary>
        private readonly List<Vector3> mPoints = new List<Vector3>();

        public Measurement_Base(MeasurementType measureType, IEnumerable<Vector3> points)
        {
            MeasureType = measureType;
            mPoints.AddRange(points);
        }

        public MeasurementType MeasureType { get; private set; }

        public IList<Vector3> Points
        {
            get { return mPoints; }
        }

        /// <summary>The length along the points (mm), or for an angle the angle at the second point (degrees).</summary>
        public double Length
        {
            get
            {
                if (MeasureType == MeasurementType.Angle)
                {
                    // Fewer than three points give 0 instead of an angle.
                    if (mPoints.Count < 3)
                    {
                        return 0;
                    }
                    // Both vectors start at the vertex, e.g. (1,0,0), (0,0,0), (0,1,0) give a cos
                    // of 0, so 90°.
                    Vector3 a = mPoints[0] - mPoints[1];
                    Vector3 b = mPoints[2] - mPoints[1];
                    double cos = (a.X * b.X + a.Y * b.Y + a.Z * b.Z) / (a.Length() * b.Length());
                    // The clamp keeps rounding just outside [-1, 1] from turning Acos into NaN.
                    return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos))) * 180.0 / Math.PI;
                }
                // Sums the segments, e.g. (0,0,0), (3,4,0), (3,4,12) give 5 + 12 = 17; zero or one
                // point gives 0.
                double length = 0;
                for (int i = 1; i < mPoints.Count; i++)
                {
                    length += (mPoints[i] - mPoints[i - 1]).Length();
                }
                return length;
            }
        }
    }

    /// <summary>Measurements saved together under a name.</summary>
    [Serializable]
    public class Measurement_Group
    {
        private readonly List<Measurement_Base> mMeasurements;

        public Measurement_Group(string groupName, IEnumerable<Measurement_Base> measurements)
        {
            // A new ID on every construction.
            ID = Guid.NewGuid();
            GroupName = groupName;
            // Copied by ToList, so later changes to the passed sequence do not reach the group;
            // Measurements returns this copy itself.
            mMeasurements = measurements.ToList();
        }

        public Guid ID { get; private set; }

        public string IDAsString
        {
            get { return ID.ToString(); }
        }

        public string GroupName { get; private set; }

        public List<Measurement_Base> Measurements
        {
            get { return mMeasurements; }
        }
    }

    public class MeasureChangedEventArgs : EventArgs
    {
        public MeasureChangedEventArgs(Measurement_Base measurement)
        {
            Measurement = measurement;
        }

        public Measurement_Base Measurement { get; private set; }
    }
}

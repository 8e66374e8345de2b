/*
 * Holds the measuring state the panel drives: the active measurement type, snap flags,
 * centre-of-gravity and auto-measure modes, and raises events so the panel can follow changes. It
 * works on the class's list of finished measurements and its pending points, repainting View after
 * clearing or removing. Auto-measure face and solid exclude each other, and Reset clears the modes
 * and points while keeping the measurements, the type and the snaps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Applications.StruWalker.Controls.Measurements;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>The measure panel's side of the measure tool: measuring modes, snaps, saved groups.</summary>
    public partial class MeasureTool
    {
        /// <summary>
        /// Each snap is its own bit so snaps combine; End | Midpoint is 6.
        /// </summary>
        [Flags]
        public enum SnapsFlag
        {
            None = 0,
            Near = 1,
            End = 2,
            Midpoint = 4,
            Perpendicular = 8,
            Centre = 16,
            Tangent = 32,
            Vertex = 64,
            GridIntersection = 128
        }

        public event EventHandler<MeasureChangedEventArgs> MeasureChanged;

        public event EventHandler COGSelectedEvent;

        public event EventHandler AutoMeasure_Complete;

        public SnapsFlag Snaps { get; set; }

        public Measurement_Base.MeasurementType MeasureToolActive { get; set; }

        /// <summary>Measure to the centre of gravity of the picked entity (or of its assembly).</summary>
        public bool CentreOfGravityActive { get; private set; }

        public bool CentreOfGravityOfAssembly { get; private set; }

        public bool AutoMeasureFace { get; private set; }

        public bool AutoMeasureSolid { get; private set; }

        /// <summary>The measurements made so far, as the panel lists them.</summary>
        public IEnumerable<Measurement_Base> Measurements
        {
            get { return mMeasurements; }
        }

        /// <summary>Tells the panel of a measurement just made.</summary>
        internal void OnMeasurementAdded(Measurement_Base measurement)
        {
            // With no subscriber nothing is raised.
            MeasureChanged?.Invoke(this, new MeasureChangedEventArgs(measurement));
        }

        public void CreateNew()
        {
            // Drops only the pending points; finished measurements stay.
            mPoints.Clear();
            View.Invalidate();
        }

        public void SetPointToPoint()
        {
            MeasureToolActive = Measurement_Base.MeasurementType.PointToPoint;
            // Turns off both auto-measure modes; the centre-of-gravity flags are untouched.
            AutoMeasureFace = AutoMeasureSolid = false;
        }

        public void MeasureToCenterOfGravity(bool assembly)
        {
            CentreOfGravityActive = true;
            CentreOfGravityOfAssembly = assembly;
            // Both flags are set before the event, so handlers can read whether the assembly was
            // asked for.
            COGSelectedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void DeleteSelected()
        {
            // Removes the most recently added measurement; with none, nothing is removed but the
            // view still repaints.
            if (mMeasurements.Count > 0)
            {
                mMeasurements.RemoveAt(mMeasurements.Count - 1);
            }
            View.Invalidate();
        }

        /// <summary>Saves the measurements as a named group of the first model and starts afresh.</summary>
        public void SaveGroup(string groupName)
        {
            // Only the first model receives the group; with no model or no measurements nothing is
            // saved and the list is kept.
            StruWalkerModel model = StruWalkerControl.StruWalkerDocument.Models.FirstOrDefault();
            if (model == null || mMeasurements.Count == 0)
            {
                return;
            }
            // ToList gives the group its own list, so clearing the measurements afterwards does
            // not empty it.
            model.MeasurementGroups.Add(new Measurement_Group(groupName, Measurements.ToList()));
            StruWalkerControl.ChangesMade = true;
            ClearMeasurements();
        }

        public void ResetAutoMeasureTool()
        {
            AutoMeasureFace = AutoMeasureSolid = false;
            // Clears both auto-measure modes, then tells listeners the auto-measure has ended.
            AutoMeasure_Complete?.Invoke(this, EventArgs.Empty);
        }

        public void SetAutoMeasureSolid()
        {
            // Solid and face auto-measure exclude each other; selecting one clears the other.
            AutoMeasureSolid = true;
            AutoMeasureFace = false;
        }

        public void SetAutoMeasureFace()
        {
            AutoMeasureFace = true;
            AutoMeasureSolid = false;
        }

        public void Reset()
        {
            // Leaves the measurements, the active type and the snaps as they are.
            CentreOfGravityActive = CentreOfGravityOfAssembly = false;
            AutoMeasureFace = AutoMeasureSolid = false;
            mPoints.Clear();
            View.Invalidate();
        }
    }
}

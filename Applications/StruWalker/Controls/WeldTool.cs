/*
 * Turns two left clicks in the 3D view into a weld. The first click on a template assembly part is
 * kept in mMainPart. A second click on a different such part creates a Weld between the two, gives
 * it InputData's values and a path built from their bounding boxes, and hands it to
 * AssemblyWelding. Clicking a weld selects it without touching a pending first pick, and
 * CancelAction drops that pick.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// Creates welds in the welding session: pick the main part, then the secondary part; the
    /// weld gets <see cref="InputData"/> and runs along the middle of the region where the two
    /// parts' boxes meet. Picking a weld selects it.
    /// </summary>
    public class WeldTool : UserTool
    {
        private readonly StruWalkerControl mStruWalkerControl;
        private readonly AssemblyWelding mAssemblyWelding;
        private Entity mMainPart;

        public WeldTool(StruWalkerControl struWalkerControl, AssemblyWelding assemblyWelding)
            : base(struWalkerControl.View3DControl)
        {
            mStruWalkerControl = struWalkerControl;
            mAssemblyWelding = assemblyWelding;
            InputData = AssemblyWelding._NewWeldInputData;
        }

        public WeldInputData InputData { get; set; }

        public override bool CancelAction()
        {
            // Returns whether a pending first pick was dropped.
            bool picking = mMainPart != null;
            mMainPart = null;
            return picking;
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // The selection is cleared before picking, so the first selected entity afterwards is
            // the one this click hit.
            mStruWalkerControl.ClearSelection();
            View.Pick(ViewPoint(e.Location), View3DControl.PickType.Single);
            Entity picked = mStruWalkerControl.GetSelectedEntities().FirstOrDefault();
            Weld pickedWeld = picked as Weld;
            if (pickedWeld != null)
            {
                mAssemblyWelding.SelectWelds(new[] { pickedWeld });
            }
            else if (picked != null && mAssemblyWelding.GetTemplateAssemblyParts().Contains(picked))
            {
                // Clicking the same part again keeps it as the main part instead of welding it to
                // itself.
                if (mMainPart == null || mMainPart == picked)
                {
                    mMainPart = picked;
                }
                else
                {
                    Weld weld = new Weld(mAssemblyWelding.CurrentAssembly.ParentModel, mMainPart, picked) { History = Weld.WeldHistoryEnum.Created };
                    InputData.ApplyTo(weld);
                    // InputData is applied before the path is set. The first pick is cleared
                    // before the weld is added, so the next click starts a new weld.
                    SetPath(weld, mMainPart.BoundingBox, picked.BoundingBox);
                    mMainPart = null;
                    mAssemblyWelding.AddWeld(weld);
                }
            }
            View.Invalidate();
        }

        /// <summary>The path runs along the longest side of the boxes' common region.</summary>
        private static void SetPath(Weld weld, Box main, Box secondary)
        {
            // If either box is undefined, the weld keeps whatever Start and End it already had.
            if (!main.IsDefined || !secondary.IsDefined)
            {
                return;
            }
            // The common region is the overlap of the two boxes: the larger minimum and the
            // smaller maximum on each axis. Example: main x 0..1000, y 0..200, z 0..10 and
            // secondary x 400..600, y 0..200, z 10..300 give x 400..600, y 0..200, z 10..10. The
            // sizes 200, 200, 0 pick X (ties favour X, then Y), so the path runs from (400,100,10)
            // to (600,100,10).
            Vector3 min = new Vector3(Math.Max(main.MinPoint.X, secondary.MinPoint.X), Math.Max(main.MinPoint.Y, secondary.MinPoint.Y), Math.Max(main.MinPoint.Z, secondary.MinPoint.Z));
            Vector3 max = new Vector3(Math.Min(main.MaxPoint.X, secondary.MaxPoint.X), Math.Min(main.MaxPoint.Y, secondary.MaxPoint.Y), Math.Min(main.MaxPoint.Z, secondary.MaxPoint.Z));
            Vector3 centre = (min + max) / 2.0;
            // When the boxes do not meet, the size on some axis is negative and the path is still
            // set from these values.
            Vector3 size = max - min;
            int axis = size.X >= size.Y && size.X >= size.Z ? 0 : size.Y >= size.Z ? 1 : 2;
            Vector3 start = centre;
            Vector3 end = centre;
            start[axis] = min[axis];
            end[axis] = max[axis];
            weld.Start = start;
            weld.End = end;
        }
    }
}

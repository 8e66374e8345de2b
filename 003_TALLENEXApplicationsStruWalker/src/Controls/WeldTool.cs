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
        private readonly StruWalkerControl _struWalkerControl;
        private readonly AssemblyWelding _assemblyWelding;
        private Entity _mainPart;

        public WeldTool(StruWalkerControl struWalkerControl, AssemblyWelding assemblyWelding)
            : base(struWalkerControl.View3DControl)
        {
            _struWalkerControl = struWalkerControl;
            _assemblyWelding = assemblyWelding;
            InputData = AssemblyWelding._NewWeldInputData;
        }

        public WeldInputData InputData { get; set; }

        public override bool CancelAction()
        {
            bool picking = _mainPart != null;
            _mainPart = null;
            return picking;
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            _struWalkerControl.ClearSelection();
            View.Pick(ViewPoint(e.Location), View3DControl.PickType.Single);
            Entity picked = _struWalkerControl.GetSelectedEntities().FirstOrDefault();
            Weld pickedWeld = picked as Weld;
            if (pickedWeld != null)
            {
                _assemblyWelding.SelectWelds(new[] { pickedWeld });
            }
            else if (picked != null && _assemblyWelding.GetTemplateAssemblyParts().Contains(picked))
            {
                if (_mainPart == null || _mainPart == picked)
                {
                    _mainPart = picked;
                }
                else
                {
                    Weld weld = new Weld(_assemblyWelding.CurrentAssembly.ParentModel, _mainPart, picked) { History = Weld.WeldHistoryEnum.Created };
                    InputData.ApplyTo(weld);
                    SetPath(weld, _mainPart.BoundingBox, picked.BoundingBox);
                    _mainPart = null;
                    _assemblyWelding.AddWeld(weld);
                }
            }
            View.Invalidate();
        }

        /// <summary>The path runs along the longest side of the boxes' common region.</summary>
        private static void SetPath(Weld weld, Box main, Box secondary)
        {
            if (!main.IsDefined || !secondary.IsDefined)
            {
                return;
            }
            Vector3 min = new Vector3(Math.Max(main.MinPoint.X, secondary.MinPoint.X), Math.Max(main.MinPoint.Y, secondary.MinPoint.Y), Math.Max(main.MinPoint.Z, secondary.MinPoint.Z));
            Vector3 max = new Vector3(Math.Min(main.MaxPoint.X, secondary.MaxPoint.X), Math.Min(main.MaxPoint.Y, secondary.MaxPoint.Y), Math.Min(main.MaxPoint.Z, secondary.MaxPoint.Z));
            Vector3 centre = (min + max) / 2.0;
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

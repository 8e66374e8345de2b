using System;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Shared.Graphics3D;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// Picks a weld of the assembly, then the part it is made with, and hands the dependency to
    /// the callback (null when cancelled with Escape).
    /// </summary>
    public class WeldDependencyTool : UserTool
    {
        private readonly StruWalkerControl _struWalkerControl;
        private readonly Assembly _assembly;
        private readonly Action<Dependency> _completed;
        private Weld _weld;

        public WeldDependencyTool(StruWalkerControl struWalkerControl, Assembly assembly, Action<Dependency> completed)
            : base(struWalkerControl.View3DControl)
        {
            _struWalkerControl = struWalkerControl;
            _assembly = assembly;
            _completed = completed;
        }

        public override bool CancelAction()
        {
            _weld = null;
            _completed(null);
            return true;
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
            if (_weld == null)
            {
                _weld = picked as Weld;
                if (_weld != null && _weld.ParentAssembly != _assembly)
                {
                    _weld = null;
                }
            }
            else if (picked != null && !(picked is Weld) && new AssemblyWelding(_assembly).GetTemplateAssemblyParts().Contains(picked))
            {
                Dependency dependency = new Dependency(_weld, picked);
                _weld = null;
                _completed(dependency);
            }
            View.Invalidate();
        }
    }
}

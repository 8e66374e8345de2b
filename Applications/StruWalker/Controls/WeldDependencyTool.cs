/*
 * Runs a two-click pick in the 3D view. The first left click must hit a weld of the given
 * assembly, and the second a non-weld part among that assembly's template parts. The pair is
 * passed to the callback as a Dependency and the tool starts over, so several dependencies can be
 * picked in a row. Cancelling calls the callback with null.
 */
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
        private readonly StruWalkerControl mStruWalkerControl;
        private readonly Assembly mAssembly;
        private readonly Action<Dependency> mCompleted;
        private Weld mWeld;

        public WeldDependencyTool(StruWalkerControl struWalkerControl, Assembly assembly, Action<Dependency> completed)
            : base(struWalkerControl.View3DControl)
        {
            mStruWalkerControl = struWalkerControl;
            mAssembly = assembly;
            mCompleted = completed;
        }

        public override bool CancelAction()
        {
            mWeld = null;
            mCompleted(null);
            return true;
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Clearing first makes the selection after Pick hold only what this click hit.
            mStruWalkerControl.ClearSelection();
            View.Pick(ViewPoint(e.Location), View3DControl.PickType.Single);
            Entity picked = mStruWalkerControl.GetSelectedEntities().FirstOrDefault();
            if (mWeld == null)
            {
                mWeld = picked as Weld;
                // A weld of another assembly is ignored, so the next click again looks for a weld.
                if (mWeld != null && mWeld.ParentAssembly != mAssembly)
                {
                    mWeld = null;
                }
            }
            else if (picked != null && !(picked is Weld) && new AssemblyWelding(mAssembly).GetTemplateAssemblyParts().Contains(picked))
            {
                Dependency dependency = new Dependency(mWeld, picked);
                mWeld = null;
                mCompleted(dependency);
            }
            View.Invalidate();
        }
    }
}

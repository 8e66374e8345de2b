using TALLENEX.Shared.Graphics3D;

namespace TALLENEX.Applications.StruWalker.Controls.UserTools
{
    /// <summary>The mouse tool while the materials panel is open: picks the entities a material is applied to.</summary>
    public class MaterialsTool : SelectionTool
    {
        public MaterialsTool(View3DControl view)
            : base(view)
        {
        }
    }

    /// <summary>The mouse tool while the BIMConnect panel is open: picks the members a connection joins.</summary>
    public class BIMConnectionTool : SelectionTool
    {
        public BIMConnectionTool(View3DControl view)
            : base(view)
        {
        }
    }
}

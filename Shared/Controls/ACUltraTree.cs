using Infragistics.Win.UltraWinTree;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's tree.
    /// </summary>
    public class ACUltraTree : UltraTree
    {
    }
}

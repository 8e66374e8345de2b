using Infragistics.Win.UltraWinListView;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's list view.
    /// </summary>
    public class ACUltraListView : UltraListView
    {
    }
}

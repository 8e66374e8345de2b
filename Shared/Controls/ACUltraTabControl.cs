using System.ComponentModel;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's tab control; keeps the close button location and tab orientation its
    /// designers set.
    /// </summary>
    public class ACUltraTabControl : UltraTabControl
    {
        [DefaultValue(TabCloseButtonLocation.None)]
        public TabCloseButtonLocation CloseButtonLocation { get; set; }

        [DefaultValue(TabOrientation.Default)]
        public TabOrientation TabOrientation { get; set; }
    }
}

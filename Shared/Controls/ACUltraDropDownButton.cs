using Infragistics.Win.Misc;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's drop-down button (its menu comes from a toolbars manager).
    /// </summary>
    public class ACUltraDropDownButton : UltraDropDownButton
    {
    }
}

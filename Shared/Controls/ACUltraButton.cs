using Infragistics.Win.Misc;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's button (the suite's button with the product's defaults).
    /// </summary>
    public class ACUltraButton : UltraButton
    {
    }
}

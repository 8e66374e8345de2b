using Infragistics.Win.UltraWinEditors;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's option set (radio buttons).
    /// </summary>
    public class ACUltraOptionSet : UltraOptionSet
    {
    }
}

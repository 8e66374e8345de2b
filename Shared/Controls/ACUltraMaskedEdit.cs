using Infragistics.Win.UltraWinMaskedEdit;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's masked text editor.
    /// </summary>
    public class ACUltraMaskedEdit : UltraMaskedEdit
    {
    }
}

using Infragistics.Win.UltraWinMaskedEdit;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's masked editor of numbers and lengths (the mask and EditAs chosen by the caller).
    /// </summary>
    public class ACUltraMaskedNumericEdit : ACUltraMaskedEdit
    {
    }
}

using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's group box; keeps the header appearance and text wrapping its designers set.
    /// </summary>
    public class ACUltraGroupBox : UltraGroupBox
    {
        [DefaultValue(null)]
        public Appearance HeaderAppearance { get; set; }

        [DefaultValue(true)]
        public bool WrapText { get; set; } = true;
    }
}

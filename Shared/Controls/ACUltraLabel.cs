using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's label; keeps the inner and outer border styles its callers set.
    /// </summary>
    public class ACUltraLabel : UltraLabel
    {
        [DefaultValue(UIElementBorderStyle.Default)]
        public UIElementBorderStyle BorderStyleInner { get; set; }

        [DefaultValue(UIElementBorderStyle.Default)]
        public UIElementBorderStyle BorderStyleOuter { get; set; }
    }
}

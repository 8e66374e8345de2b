using System.ComponentModel;
using Infragistics.Win.UltraWinEditors;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's combo editor.
    /// </summary>
    public class ACUltraComboEditor : UltraComboEditor
    {
        /// <summary>
        /// Name of the data column whose value the editor shows.
        /// </summary>
        [DefaultValue(null)]
        public string BindingColumnName { get; set; }
    }
}

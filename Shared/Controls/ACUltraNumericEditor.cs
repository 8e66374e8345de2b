using System.ComponentModel;
using Infragistics.Win.UltraWinEditors;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's numeric editor.
    /// </summary>
    public class ACUltraNumericEditor : UltraNumericEditor
    {
        /// <summary>
        /// Name of the data column whose value the editor shows.
        /// </summary>
        [DefaultValue(null)]
        public string BindingColumnName { get; set; }
    }
}

using System.ComponentModel;
using Infragistics.Win.UltraWinEditors;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's check box.
    /// </summary>
    public class ACUltraCheckBox : UltraCheckEditor
    {
        /// <summary>
        /// Name of the data column whose value the editor shows.
        /// </summary>
        [DefaultValue(null)]
        public string BindingColumnName { get; set; }
    }
}

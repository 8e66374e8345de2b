using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace TALLENEX.Shared.Controls.TextEdit
{
    /// <summary>
    /// Ribbon combo tool listing the installed font families; each item's data value is the
    /// family name.
    /// </summary>
    public class FontListTool : ComboBoxTool
    {
        public FontListTool(string key)
            : base(key)
        {
            foreach (FontFamily family in FontFamily.Families)
            {
                this.ValueList.ValueListItems.Add(family.Name, family.Name);
            }
        }
    }
}

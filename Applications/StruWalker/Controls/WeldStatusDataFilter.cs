using System;
using TALLENEX.Shared.Controls;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// Editor data filter of a weld status column: shows the set flags as text ("OK" when none)
    /// and reads such text back into the flags.
    /// </summary>
    public class WeldStatusDataFilter : TextEditorDataFilter<Weld.WeldStatusEnum>
    {
        protected override string ToText(Weld.WeldStatusEnum value)
        {
            return value.ToString();
        }

        protected override bool TryParse(string text, out Weld.WeldStatusEnum value)
        {
            return Enum.TryParse(text, true, out value);
        }
    }
}

using System;
using Infragistics.Win;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// Editor data filter of a weld status column: shows the set flags as text ("OK" when none)
    /// and reads such text back into the flags.
    /// </summary>
    public class WeldStatusDataFilter : IEditorDataFilter
    {
        public object Convert(EditorDataFilterConvertArgs args)
        {
            switch (args.Direction)
            {
                case ConversionDirection.EditorToDisplay:
                case ConversionDirection.OwnerToEditor:
                    if (args.Value is Weld.WeldStatusEnum)
                    {
                        args.Handled = true;
                        return args.Value.ToString();
                    }
                    break;
                case ConversionDirection.DisplayToEditor:
                case ConversionDirection.EditorToOwner:
                    string text = args.Value as string;
                    if (text != null)
                    {
                        args.Handled = true;
                        Weld.WeldStatusEnum status;
                        if (Enum.TryParse(text, true, out status))
                        {
                            return status;
                        }
                        args.IsValid = false;
                    }
                    break;
            }
            return args.Value;
        }
    }
}

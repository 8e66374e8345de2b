// Stand-in for the control suite's masked editor (outside code not available here): a TextBox inside holding the text
// as typed; keeps the mask, the edit type and the range the callers set.
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public class UltraMaskedEdit : TextEditorControlBase
    {
        public MaskMode DataMode { get; set; }
        public EditAsType EditAs { get; set; }
        public string InputMask { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
    }
}

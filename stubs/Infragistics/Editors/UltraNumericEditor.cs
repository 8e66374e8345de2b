// Stand-in for the control suite's numeric editor (outside code not available here): a NumericUpDown inside holding an
// integer value within MinValue..MaxValue; raises ValueChanged.
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinEditors
{
    public abstract class UltraNumericEditorBase : EditorButtonControlBase
    {
        protected UltraNumericEditorBase()
            : base(new NumericUpDown { Minimum = int.MinValue, Maximum = int.MaxValue })
        {
            UpDown.ValueChanged += (s, e) => OnValueChanged(e);
        }

        protected NumericUpDown UpDown => (NumericUpDown)EditArea;

        public MaskMode MaskDisplayMode { get; set; }
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
    }

    public class UltraNumericEditor : UltraNumericEditorBase
    {
        public bool Nullable { get; set; }
        public object MinValue { get => (int)UpDown.Minimum; set => UpDown.Minimum = Convert.ToDecimal(value); }
        public object MaxValue { get => (int)UpDown.Maximum; set => UpDown.Maximum = Convert.ToDecimal(value); }

        /// <summary>The integer value (null when nullable and empty).</summary>
        public object Value
        {
            get => Nullable && UpDown.Text.Length == 0 ? null : (object)(int)UpDown.Value;
            set
            {
                if (value == null || value is DBNull)
                {
                    UpDown.Text = string.Empty;
                }
                else
                {
                    UpDown.Value = Math.Max(UpDown.Minimum, Math.Min(UpDown.Maximum, Convert.ToDecimal(value)));
                }
            }
        }
    }
}

// Stand-in for the control suite's core Appearance type (outside code not available here): keeps the looks set on it.

namespace Infragistics.Win
{
    public class Appearance
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BackColorDisabled { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor2 { get; set; }
        public Cursor Cursor { get; set; }
        public FontData FontData { get; } = new FontData();
        public string ForceApplyResources { get; set; }
        public Color ForeColor { get; set; }
        public Color ForeColorDisabled { get; set; }
        public object Image { get; set; }
        public Image ImageBackground { get; set; }
        public ImageBackgroundStyle ImageBackgroundStyle { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public short AlphaLevel { get; set; }
        public Alpha BorderAlpha { get; set; }
        public Alpha ForegroundAlpha { get; set; }
        public Alpha ThemedElementAlpha { get; set; }

        public void ResetBackColor()
        {
            BackColor = Color.Empty;
        }

        public void ResetBackColor2()
        {
            BackColor2 = Color.Empty;
        }
    }
}

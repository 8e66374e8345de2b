// Stand-in for the control suite's scroll bar look (outside code not available here): keeps the scroll bar appearances set on it.
namespace Infragistics.Win.UltraWinScrollBar
{
    public class ScrollBarLook
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ButtonAppearance { get; set; } = new Appearance();
        public Appearance ThumbAppearance { get; set; } = new Appearance();
        public Appearance TrackAppearance { get; set; } = new Appearance();
        public ScrollBarViewStyle ViewStyle { get; set; }
    }
}

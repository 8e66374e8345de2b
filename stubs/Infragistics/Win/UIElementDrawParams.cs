// Stand-in for the control suite's draw parameters (outside code not available here): the element being drawn and the graphics to draw on.

namespace Infragistics.Win
{
    public struct UIElementDrawParams
    {
        public UIElementDrawParams(UIElement element, Graphics graphics)
        {
            Element = element;
            Graphics = graphics;
        }

        public UIElement Element { get; }
        public Graphics Graphics { get; }
    }
}

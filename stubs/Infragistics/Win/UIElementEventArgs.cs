// Stand-in for the control suite's element event data (outside code not available here): names the element the mouse entered or left.

namespace Infragistics.Win
{
    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element)
        {
            Element = element;
        }

        public UIElement Element { get; }
    }
}

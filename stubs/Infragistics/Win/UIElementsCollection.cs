// Stand-in for the control suite's element collection (outside code not available here): the children of an element.

namespace Infragistics.Win
{
    public class UIElementsCollection : Collection<UIElement>
    {
    }
}

// Stand-in for the control suite's element collection (outside code not available here): the children of an element.
using System.Collections.ObjectModel;

namespace Infragistics.Win
{
    public class UIElementsCollection : Collection<UIElement>
    {
    }
}

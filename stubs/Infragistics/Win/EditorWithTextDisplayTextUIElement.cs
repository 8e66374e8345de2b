// Stand-in for the control suite's text element of a text editor (outside code not available here): the text part of a cell, child of the cell's element.
namespace Infragistics.Win
{
    public class EditorWithTextDisplayTextUIElement : UIElement
    {
        public EditorWithTextDisplayTextUIElement(UIElement parent)
            : base(parent)
        {
        }
    }
}

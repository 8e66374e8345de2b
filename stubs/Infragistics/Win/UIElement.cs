// Stand-in for the control suite's UIElement (outside code not available here): a node of the element tree with a rectangle and a context.

namespace Infragistics.Win
{
    public class UIElement
    {
        public UIElement(UIElement parent)
            : this(parent, null)
        {
        }

        public UIElement(UIElement parent, object context)
        {
            Parent = parent;
            Context = context;
            ChildElements = new UIElementsCollection();
        }

        public UIElement Parent { get; set; }
        public object Context { get; set; }
        public UIElementsCollection ChildElements { get; }
        public Rectangle Rect { get; set; }
        public virtual Border3DSide BorderSides => Border3DSide.All;
        /// <summary>
        /// Rect shrinks by one pixel on each side whatever the border, unlike the suite, where the
        /// inset follows the element's border style.
        /// </summary>
        public Rectangle RectInsideBorders => Rectangle.Inflate(Rect, -1, -1);

        public UIElement GetAncestor(Type type)
        {
            for (UIElement e = Parent; e != null; e = e.Parent)
            {
                if (type.IsInstanceOfType(e))
                {
                    return e;
                }
            }
            return null;
        }

        public object GetContext(Type type)
        {
            for (UIElement e = this; e != null; e = e.Parent)
            {
                if (e.Context != null && type.IsInstanceOfType(e.Context))
                {
                    return e.Context;
                }
            }
            return null;
        }

        public UIElement GetDescendant(Type type, object context)
        {
            foreach (UIElement child in ChildElements)
            {
                if (type.IsInstanceOfType(child) && (context == null || Equals(child.Context, context)))
                {
                    return child;
                }
                UIElement found = child.GetDescendant(type, context);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}

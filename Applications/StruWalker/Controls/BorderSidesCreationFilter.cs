/*
 * Replaces the header element of each explorer-bar group with a subclass whose border is drawn
 * only on its bottom side. Before a group's children are rebuilt, any existing replacement header
 * is stored for that group. After the rebuild, the newly created default header is removed, and
 * the stored header or a new one takes its place in the same rectangle. This lets header instances
 * be reused across layout passes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public class BorderSidesCreationFilter : IUIElementCreationFilter
    {
        /// <summary>
        /// Maps each group to the header found in BeforeCreateChildElements. An entry is removed
        /// once it is reused, and a null value means the group had no replacement header yet.
        /// </summary>
        private Dictionary<UltraExplorerBarGroup, HeaderUIElement> recycledElements;

        void IUIElementCreationFilter.AfterCreateChildElements(UIElement parent)
        {
            GroupUIElement groupElement = parent as GroupUIElement;
            if (groupElement != null)
            {
                UltraExplorerBarGroup group = groupElement.Group;
                UltraExplorerBarGroupHeaderUIElement headerElement =
                    groupElement.GetDescendant(typeof(UltraExplorerBarGroupHeaderUIElement), group)
                        as UltraExplorerBarGroupHeaderUIElement;
                if (headerElement != null)
                {
                    // Keeps the rectangle the default header was laid out in, so the replacement
                    // fills the same area.
                    Rectangle rect = headerElement.Rect;
                    HeaderUIElement newHeaderElement = null;
                    if (recycledElements != null &&
                        recycledElements.TryGetValue(group, out newHeaderElement))
                    {
                        recycledElements.Remove(group);
                    }
                    groupElement.ChildElements.Remove(headerElement);
                    // A stored null, as on the first pass, falls through to creating a new header.
                    headerElement = newHeaderElement != null ? newHeaderElement : new HeaderUIElement(groupElement);
                    headerElement.Rect = rect;
                    groupElement.ChildElements.Add(headerElement);
                }
            }
        }

        bool IUIElementCreationFilter.BeforeCreateChildElements(UIElement parent)
        {
            GroupUIElement groupElement = parent as GroupUIElement;
            if (groupElement != null)
            {
                UltraExplorerBarGroup group = groupElement.Group;
                if (recycledElements == null)
                {
                    recycledElements = new Dictionary<UltraExplorerBarGroup, HeaderUIElement>();
                }
                HeaderUIElement headerElement =
                    groupElement.GetDescendant(typeof(HeaderUIElement), group) as HeaderUIElement;
                // Removing the old entry first keeps Add from throwing on a duplicate key when a
                // group is rebuilt before its entry was used.
                if (recycledElements.ContainsKey(group))
                {
                    recycledElements.Remove(group);
                }
                recycledElements.Add(group, headerElement);
            }

            // Returning false lets the default child creation run, and AfterCreateChildElements
            // then swaps the header.
            return false;
        }

        public class HeaderUIElement : UltraExplorerBarGroupHeaderUIElement
        {
            public HeaderUIElement(UIElement parent)
                : base(parent)
            {
            }

            /// <summary>
            /// Limits the header's 3D border to the bottom edge only.
            /// </summary>
            public override Border3DSide BorderSides
            {
                get
                {
                    return Border3DSide.Bottom;
                }
            }
        }
    }
}

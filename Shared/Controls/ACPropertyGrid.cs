/*
 * Gives the owner's hook the first look at each command key. When EnableTabStops is set, Tab and
 * Shift+Tab then move to the next or previous property row, and any other key goes to the base
 * grid. A move climbs from the selected item to the root and lists the visible items in display
 * order. It keeps only property items and selects the neighbour of the current one. With no
 * selection, or at either end of the list, the key falls through to normal handling.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Property grid that lets its owner see command keys first and, with
    /// <see cref="EnableTabStops"/>, moves between properties with Tab and Shift+Tab.
    /// </summary>
    public class ACPropertyGrid : PropertyGrid
    {
        /// <summary>
        /// Sees a command key before the grid; returning true marks the key handled.
        /// </summary>
        public delegate bool ProcessCmdKeyHook(ref Message msg, Keys keyData);

        public ACPropertyGrid()
        {
        }

        public ACPropertyGrid(IContainer container)
            : this()
        {
            // A null container is allowed; the grid is added only when a container is given.
            if (container != null)
            {
                container.Add(this);
            }
        }

        [DefaultValue(false)]
        public bool EnableTabStops { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ProcessCmdKeyHook ProcessCommandKeyEventHook { get; set; }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Copied to a local so that the null check and the call use the same delegate.
            ProcessCmdKeyHook hook = this.ProcessCommandKeyEventHook;
            if (hook != null && hook(ref msg, keyData))
            {
                return true;
            }
            // keyData is compared exactly, so Ctrl+Tab is not taken. When no move is possible, the
            // key reaches the base grid and Tab leaves the control.
            if (this.EnableTabStops && (keyData == Keys.Tab || keyData == (Keys.Tab | Keys.Shift)) && this.MoveToNextProperty(keyData == Keys.Tab))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Selects the next (or previous) property item; false when there is none.
        /// </summary>
        private bool MoveToNextProperty(bool forward)
        {
            GridItem current = this.SelectedGridItem;
            if (current == null)
            {
                return false;
            }
            GridItem root = current;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            List<GridItem> items = AllItems(root).Where(item => item.GridItemType == GridItemType.Property).ToList();
            // With 3 properties and the current one at index 2, forward gives 3, which is not less
            // than Count, so the method returns false. If the current item is not a property,
            // IndexOf gives -1: forward selects the first property, and backward gives -2 and
            // returns false.
            int index = items.IndexOf(current) + (forward ? 1 : -1);
            if (index < 0 || index >= items.Count)
            {
                return false;
            }
            items[index].Select();
            return true;
        }

        private static IEnumerable<GridItem> AllItems(GridItem item)
        {
            foreach (GridItem child in item.GridItems)
            {
                yield return child;
                // Categories are always searched, even when collapsed. Other items are searched
                // only when expanded, so hidden sub-properties are skipped.
                if (child.Expanded || child.GridItemType == GridItemType.Category)
                {
                    foreach (GridItem grandChild in AllItems(child))
                    {
                        yield return grandChild;
                    }
                }
            }
        }
    }
}

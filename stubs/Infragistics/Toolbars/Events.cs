// Stand-in for the control suite's toolbar events and enums (outside code not available here): the data the toolbar events carry.

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Declares the enums, event argument classes and delegates for the toolbar events. The
    /// argument classes only carry the tool, list item or gallery item handed to their
    /// constructors.
    /// </summary>
    public enum DockedPosition { Top, Bottom, Left, Right }
    public enum DropDownArrowStyle { None, Segmented, SeparateDropDown }
    public enum FileMenuStyle { ApplicationMenu2010 }
    public enum GrabHandleStyle { Hidden, NoGrabHandle, None, NotPresent, Standard }
    public enum MiniToolbarAutoShow { Never, AboveOnSelection }
    public enum RibbonGroupLayoutAlignment { Horizontal, Vertical }
    public enum RibbonToolSize { ImageOnly, Large }
    public enum RuntimeCustomizationOptions { None }
    public enum StateButtonMenuDisplayStyle { DisplayToolImage }
    public enum ToolbarStyle { Office2003, Office2007, WindowsXP }
    public enum ToolDisplayStyle { ImageAndText, ImageOnlyOnToolbars, TextOnlyAlways, TextOnlyInMenus }

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; }
    }

    public class CancelableToolEventArgs : CancelEventArgs
    {
        public CancelableToolEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; }
    }

    public class BeforeToolDropdownEventArgs : CancelableToolEventArgs
    {
        public BeforeToolDropdownEventArgs(ToolBase tool)
            : base(tool)
        {
        }
    }

    public class ToolClickEventArgs : ToolEventArgs
    {
        public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem)
            : base(tool)
        {
            ListToolItem = listToolItem;
        }

        public ListToolItem ListToolItem { get; }
    }

    public class ToolDropdownEventArgs : ToolEventArgs
    {
        public ToolDropdownEventArgs(ToolBase tool)
            : base(tool)
        {
        }
    }

    public class BeforeToolbarListDropdownEventArgs : CancelEventArgs
    {
    }

    public class BeforeRibbonTabSelectedEventArgs : CancelEventArgs
    {
    }

    public class GalleryToolItemEventArgs : EventArgs
    {
        public GalleryToolItemEventArgs(GalleryToolItem item)
        {
            Item = item;
        }

        public GalleryToolItem Item { get; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);
    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);
    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);
    public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);
    public delegate void BeforeRibbonTabSelectedEventHandler(object sender, BeforeRibbonTabSelectedEventArgs e);
    public delegate void GalleryToolItemEventHandler(object sender, GalleryToolItemEventArgs e);
}

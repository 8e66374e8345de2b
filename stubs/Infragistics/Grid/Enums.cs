// Stand-in for the control suite's grid enumerations (outside code not available here): the values the callers set and test.
namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum AllowAddNew { Default, No, Yes, TemplateOnBottom, TemplateOnTop, TemplateOnTopWithTabRepeat, FixedAddRowOnTop }
    public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }
    public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }
    public enum AllowRowSummaries { Default, False, True }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum ButtonDisplayStyle { Default, Always, OnMouseEnter }
    public enum CardStyle { StandardLabels, MergedLabels }
    public enum CellClickAction { Default, Edit, EditAndSelectText, RowSelect, CellSelect }
    public enum CellDisplayStyle { Default, PlainText, FormattedText, FullEditorDisplay }
    public enum ChildRow { First, Last }
    public enum ColumnAutoSizeMode { Default, None, VisibleRows, AllRowsInBand }
    public enum ColumnStyle { Default, CheckBox, Double, DropDown, DropDownList }
    public enum ExcludeFromColumnChooser { Default, True, False }
    public enum FilterComparisonStyle { Default, DisplayText, WildcardsProcessedFirst }
    public enum GridRowType { DataRow, GroupByRow }
    public enum GroupByBoxStyle { Full, Compact }
    public enum HeaderClickAction { Default, Select, SortSingle, SortMulti }
    public enum HeaderPlacement { Default, RepeatOnBreak, FixedOnTop }
    public enum LabelPosition { Default, None, Left, Top, Right, Bottom, LabelOnly }
    public enum RefreshRow { RefreshDisplay, FireInitializeRow, ReloadData }
    public enum RowFilterMode { Default, AllRowsInBand, SiblingRowsOnly }
    public enum RowLayoutSizing { None, Horizontal, Vertical, Both }
    public enum RowLayoutStyle { None, ColumnLayout, GroupLayout }
    public enum RowSelectorHeaderStyle { Default, None, SeparateElement }
    public enum RowSizing { Default, Fixed, AutoFixed, AutoFree }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ScrollStyle { Default, Immediate, Deferred }
    public enum SelectType { Default, None, Single, Extended }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand }
    public enum SiblingRow { First, Last, Next, Previous }
    public enum SortIndicator { None, Ascending, Descending, Disabled }
    [System.Flags]
    public enum SummaryDisplayAreas { None = 0, InGroupByRows = 1 }
    public enum TabNavigation { NextCell, NextControl, NextControlOnLastCell }
    public enum UltraGridAction { NextCell, PrevCell, BelowCell, EnterEditMode, ExitEditMode, ToggleDropdown }
    [System.Flags]
    public enum UltraGridState { None = 0, InEdit = 1 }
    public enum UpdateMode { Default, OnCellChange, OnRowChange }
    public enum ViewStyle { SingleBand, MultiBand }
    public enum ViewStyleBand { Vertical, Horizontal, OutlookGroupBy }
}

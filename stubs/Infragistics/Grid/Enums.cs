// Stand-in for the control suite's grid enumerations (outside code not available here): the values the callers set and test.
namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum AllowAddNew { Default, No, TemplateOnBottom, TemplateOnTop, TemplateOnTopWithTabRepeat, FixedAddRowOnTop }
    public enum AllowColMoving { Default, NotAllowed }
    public enum AllowColSwapping { Default, NotAllowed }
    public enum AllowRowSummaries { Default, False, True }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum ButtonDisplayStyle { Default, Always, OnMouseEnter }
    public enum CardStyle { StandardLabels }
    public enum CellClickAction { Default, Edit, EditAndSelectText, RowSelect, CellSelect }
    public enum CellDisplayStyle { Default, PlainText, FullEditorDisplay }
    public enum ChildRow { First, Last }
    public enum ColumnAutoSizeMode { Default, AllRowsInBand }
    public enum ColumnStyle { Default, Button, CheckBox, Double, DropDown, DropDownList }
    public enum ExcludeFromColumnChooser { Default, True }
    public enum FilterComparisonStyle { Default, DisplayText, WildcardsProcessedFirst }
    public enum GridRowType { DataRow }
    public enum GroupByBoxStyle { Full, Compact }
    public enum HeaderClickAction { Default, SortMulti }
    public enum HeaderPlacement { Default, RepeatOnBreak, FixedOnTop }
    public enum LabelPosition { Default, None, Left, Bottom }
    public enum RefreshRow { RefreshDisplay, FireInitializeRow, ReloadData }
    public enum RowFilterMode { Default, AllRowsInBand }
    public enum RowLayoutSizing { None, Horizontal, Both }
    public enum RowLayoutStyle { None, ColumnLayout, GroupLayout }
    public enum RowSelectorHeaderStyle { Default, SeparateElement }
    public enum RowSizing { Default, Fixed, AutoFixed, AutoFree }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ScrollStyle { Default, Immediate }
    public enum SelectType { Default, None, Single, Extended }
    public enum ShowExpansionIndicator { Default, CheckOnExpand }
    public enum SiblingRow { First, Last, Next, Previous }
    public enum SortIndicator { None, Ascending, Descending, Disabled }
    [System.Flags]
    public enum SummaryDisplayAreas { None = 0, InGroupByRows = 1 }
    public enum TabNavigation { NextCell, NextControl, NextControlOnLastCell }
    public enum UltraGridAction { NextCell, PrevCell, BelowCell, EnterEditMode, ExitEditMode, ToggleDropdown }
    [System.Flags]
    public enum UltraGridState { None = 0, InEdit = 1 }
    public enum UpdateMode { Default, OnCellChange }
    public enum ViewStyle { SingleBand }
    public enum ViewStyleBand { Vertical, OutlookGroupBy }
}

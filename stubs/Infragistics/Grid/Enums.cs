// Stand-in for the control suite's grid enumerations (outside code not available here): the values the callers set and test.
namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum AllowAddNew { Default, No, TemplateOnBottom, TemplateOnTop, TemplateOnTopWithTabRepeat, FixedAddRowOnTop }
    public enum AllowColMoving { NotAllowed }
    public enum AllowColSwapping { NotAllowed }
    public enum AllowRowSummaries { False, True }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum ButtonDisplayStyle { Default, Always }
    public enum CardStyle { StandardLabels }
    public enum CellClickAction { Edit, EditAndSelectText, RowSelect, CellSelect }
    public enum CellDisplayStyle { PlainText, FullEditorDisplay }
    public enum ChildRow { First, Last }
    public enum ColumnAutoSizeMode { AllRowsInBand }
    public enum ColumnStyle { Default, Button, CheckBox, Double, DropDown, DropDownList }
    public enum ExcludeFromColumnChooser { True }
    public enum FilterComparisonStyle { DisplayText, WildcardsProcessedFirst }
    public enum GridRowType { DataRow }
    public enum GroupByBoxStyle { Compact }
    public enum HeaderClickAction { SortMulti }
    public enum HeaderPlacement { RepeatOnBreak, FixedOnTop }
    public enum LabelPosition { None, Left, Bottom }
    public enum RefreshRow { RefreshDisplay, FireInitializeRow, ReloadData }
    public enum RowFilterMode { AllRowsInBand }
    public enum RowLayoutSizing { None, Horizontal, Both }
    public enum RowLayoutStyle { ColumnLayout, GroupLayout }
    public enum RowSelectorHeaderStyle { SeparateElement }
    public enum RowSizing { Fixed, AutoFixed, AutoFree }
    public enum ScrollBounds { ScrollToFill }
    public enum ScrollStyle { Immediate }
    public enum SelectType { None, Single, Extended }
    public enum ShowExpansionIndicator { CheckOnExpand }
    public enum SiblingRow { First, Last, Next, Previous }
    public enum SortIndicator { None, Ascending, Descending, Disabled }
    [System.Flags]
    public enum SummaryDisplayAreas { InGroupByRows = 1 }
    public enum TabNavigation { NextCell, NextControl, NextControlOnLastCell }
    public enum UltraGridAction { NextCell, PrevCell, BelowCell, EnterEditMode, ExitEditMode, ToggleDropdown }
    [System.Flags]
    public enum UltraGridState { InEdit = 1 }
    public enum UpdateMode { OnCellChange }
    /// <summary>
    /// Only SingleBand exists here, so the default value is SingleBand. The library also has
    /// MultiBand, and the layout stands for it by leaving its view style unset.
    /// </summary>
    public enum ViewStyle { SingleBand }
    public enum ViewStyleBand { OutlookGroupBy }
}

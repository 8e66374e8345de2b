using TALLENEX.Shared.Controls;
using TALLENEX.Applications.StruWalker.Controls.Clash;

namespace TALLENEX.Applications.StruWalker.Controls
{
	partial class ClashToolControl
	{
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TALLENEX.Applications.StruWalker.Controls.ClashToolControl));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ClashJobsToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddClashJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveClashJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StartClashJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopClashJob");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ClashSelectionsToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddClashGroup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveClashGroup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddSelectionSet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveSelectionSet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddFromView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveFromSelectionSet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewSelected");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3Selections = new Infragistics.Win.UltraWinToolbars.ButtonTool("StartClashJob");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ClashResultsToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HideClashSymbol");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowClashSymbol");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowAllClashSymbols");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FitClashes");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("IsolateClash");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveClashViewpoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RestoreViewpoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlyToClash");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BatchUpdateClashResults");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ClashFiltersToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddClashFilter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveClashFilter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LoadClashFilters");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveClashFilters");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9StartClashJob = new Infragistics.Win.UltraWinToolbars.ButtonTool("StartClashJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddClashJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveClashJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StartClashJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopClashJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9AddClashGroup = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddClashGroup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10RemoveClashGroup = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveClashGroup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15HideClashSymbol = new Infragistics.Win.UltraWinToolbars.ButtonTool("HideClashSymbol");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16ShowClashSymbol = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowClashSymbol");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17ShowAllClashSymbols = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowAllClashSymbols");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18FitClashes = new Infragistics.Win.UltraWinToolbars.ButtonTool("FitClashes");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19IsolateClash = new Infragistics.Win.UltraWinToolbars.ButtonTool("IsolateClash");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20SaveClashViewpoint = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveClashViewpoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27FlyToClash = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlyToClash");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12AddSelectionSet = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddSelectionSet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13AddFromView = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddFromView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31ViewSelected = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewSelected");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32ResetView = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33RemoveSelectionSet = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveSelectionSet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34RemoveFromSelectionSet = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveFromSelectionSet");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ClashResultPopupMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27ClashResultsPopupMenuFlyToClash = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlyToClash");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19ClashResultsPopupMenuIsolateClash = new Infragistics.Win.UltraWinToolbars.ButtonTool("IsolateClash");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54SelectInGridClashResultsPopupMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectInGrid");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4StatusesClashResultsPopupMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SetStatus");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20ClashResultsPopupMenuSaveViewpoint = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveClashViewpoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15ClashResultPopupMenuHideClashSymbol = new Infragistics.Win.UltraWinToolbars.ButtonTool("HideClashSymbol");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51ClashResultPopupMenuResetView = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetView");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SetItemPopupMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19SetItemPopupMenuIsolate = new Infragistics.Win.UltraWinToolbars.ButtonTool("IsolateItem");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18SetItemPopupMenuFit = new Infragistics.Win.UltraWinToolbars.ButtonTool("FitItem");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32SetItemPopupMenuResetView = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18ClashResultPopupMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("FitItem");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19ClashResultPopupMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("IsolateItem");
            Infragistics.Win.UltraWinToolbars.PopupColorPickerTool popupColorPickerTool1 = new Infragistics.Win.UltraWinToolbars.PopupColorPickerTool("ClashStatusColourPicker");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50ClashResultsPopupMenuRestoreViewpoint = new Infragistics.Win.UltraWinToolbars.ButtonTool("RestoreViewpoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54ClashResultMenuSelectInGrid = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectInGrid");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BatchUpdateClashResults");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SetStatus");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44AddClashFilterMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddClashFilter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52RemoveClashFilterMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveClashFilter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60LoadClashFilterMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("LoadClashFilters");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61SaveClashFilterMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveClashFilters");
            Infragistics.Win.Appearance appearance5CClashSelectionsGrid = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Model");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Selection");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SelfClash");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook2 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Attribute");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Condition");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook3 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5cClashFiltersGrid = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ClashResult", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Reference");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5cReferenceText = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ReferenceText");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ObjectA");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ObjectB");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ObjectAText");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ObjectBText");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14StatusText = new Infragistics.Win.UltraWinGrid.UltraGridColumn("StatusText");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23Type = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Type");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6TypeText = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TypeText");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7Notes = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Notes");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5AssignedTo = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AssignedTo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4Grid = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ParentJob");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6ParentJobText = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ParentJobText");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5Visible = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Visible");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6VisibleText = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VisibleText");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29ViewpointIdentifier = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ViewpointIdentifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30ViewpointText = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ViewpointText");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5Location = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Location");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6LocationText = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationText");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11Selected = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Selected");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook4 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.mJobsGridOptions = new TALLENEX.Shared.Controls.ACGridOptionsControl();
            this.mJobGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.mColourClashStatusComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mColourPickerDropDownButton = new Infragistics.Win.Misc.UltraDropDownButton();
            this.mClashToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.mColourClashStatusLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mMinDistanceTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
            this.mOverlapTolTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
            this.mMinDistanceUnitsComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mMinimumDistanceCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mOverlapTolUnitsComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mOverlapTolCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.mSelectionSetTilePanel = new Infragistics.Win.Misc.UltraTilePanel();
            this.mSelectionGroupsGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.mFiltersGridOptions = new TALLENEX.Shared.Controls.ACGridOptionsControl();
            this.mFiltersGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
            this.mOmitGroupBox = new TALLENEX.Shared.Controls.ACUltraGroupBox();
            this.mExclusionFolderTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
            this.mUseExcludeFilesCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mOmitDummyCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mOmitBoltsCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mOmitWeldsCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.mResultsGridOptions = new TALLENEX.Shared.Controls.ACGridOptionsControl();
            this.mClashResultsGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
            this.clashResultBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._BaseToolControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.mClashToolTabControl = new TALLENEX.Shared.Controls.ACUltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mJobGrid)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mColourClashStatusComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mClashToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMinDistanceTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOverlapTolTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMinDistanceUnitsComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMinimumDistanceCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOverlapTolUnitsComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOverlapTolCheckBox)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mSelectionSetTilePanel)).BeginInit();
            this.mSelectionSetTilePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mSelectionGroupsGrid)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mFiltersGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOmitGroupBox)).BeginInit();
            this.mOmitGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mExclusionFolderTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUseExcludeFilesCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOmitDummyCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOmitBoltsCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOmitWeldsCheckBox)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mClashResultsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clashResultBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mClashToolTabControl)).BeginInit();
            this.mClashToolTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.mJobsGridOptions);
            this.ultraTabPageControl1.Controls.Add(this.mJobGrid);
            resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            // 
            // mJobsGridOptions
            // 
            this.mJobsGridOptions.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.mJobsGridOptions, "mJobsGridOptions");
            this.mJobsGridOptions.BoundGrid = this.mJobGrid;
            this.mJobsGridOptions.ContextHelpID = 0;
            this.mJobsGridOptions.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.Standard;
            this.mJobsGridOptions.Name = "mJobsGridOptions";
            this.mJobsGridOptions.ResetGridLayoutsVisible = false;
            this.mJobsGridOptions.TransparentBackground = true;
            // 
            // mJobGrid
            // 
            this.mJobGrid.AllowRightClickRowSelection = true;
            resources.ApplyResources(this.mJobGrid, "mJobGrid");
            this.mJobGrid.BindingColumnName = null;
            appearance3.BackColor = System.Drawing.Color.White;
            this.mJobGrid.DisplayLayout.Appearance = appearance3;
            this.mJobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance4.BackColor = System.Drawing.Color.FromArgb(248, 205, 78);
            appearance4.BackColor2 = System.Drawing.Color.FromArgb(255, 246, 117);
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            resources.ApplyResources(appearance4.FontData, "appearance3.FontData");
            appearance4.ForeColor = System.Drawing.Color.Black;
            appearance4.ForceApplyResources = "FontData";
            this.mJobGrid.DisplayLayout.Override.ActiveCellColumnHeaderAppearance = appearance4;
            appearance5.BackColor = System.Drawing.Color.FromArgb(248, 205, 78);
            appearance5.BackColor2 = System.Drawing.Color.FromArgb(255, 246, 117);
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            this.mJobGrid.DisplayLayout.Override.ActiveCellRowSelectorAppearance = appearance5;
            this.mJobGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom;
            this.mJobGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.mJobGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.mJobGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            appearance17.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            resources.ApplyResources(appearance17.FontData, "appearance5.FontData");
            appearance17.ForeColor = System.Drawing.Color.Black;
            appearance17.ForceApplyResources = "FontData";
            this.mJobGrid.DisplayLayout.Override.HeaderAppearance = appearance17;
            this.mJobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.mJobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.mJobGrid.DisplayLayout.Override.HotTrackHeaderAppearance = appearance4;
            this.mJobGrid.DisplayLayout.Override.HotTrackRowSelectorAppearance = appearance5;
            appearance58.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            this.mJobGrid.DisplayLayout.Override.RowSelectorAppearance = appearance58;
            this.mJobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.mJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance59.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance59.BorderColor = System.Drawing.Color.FromArgb(126, 165, 211);
            scrollBarLook1.Appearance = appearance59;
            appearance60.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance60.BackColor2 = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance60.BackColorDisabled = System.Drawing.Color.FromArgb(176, 215, 255);
            scrollBarLook1.ButtonAppearance = appearance60;
            appearance61.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance61.BackColor2 = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance61.BorderColor = System.Drawing.Color.FromArgb(126, 165, 211);
            scrollBarLook1.ThumbAppearance = appearance61;
            appearance62.BackColor = System.Drawing.Color.FromArgb(166, 205, 255);
            appearance62.BackColor2 = System.Drawing.Color.FromArgb(166, 205, 255);
            scrollBarLook1.TrackAppearance = appearance62;
            scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.WindowsXP;
            this.mJobGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.mJobGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextCell;
            this.mJobGrid.EnableEventHandlers = true;
            this.mJobGrid.ExcludeColumns = null;
            this.mJobGrid.GridAutoResize = false;
            this.mJobGrid.GridTranslate = true;
            this.mJobGrid.Name = "mJobGrid";
            this.mJobGrid.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.JobGrid_ClickCell);
            this.mJobGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.JobGrid_BeforeRowsDeleted);
            this.mJobGrid.BeforeRowInsert += new Infragistics.Win.UltraWinGrid.BeforeRowInsertEventHandler(this.JobGrid_BeforeRowInsert);
            this.mJobGrid.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(this.JobGrid_BeforeExitEditMode);
            this.mJobGrid.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.JobGrid_AfterRowInsert);
            this.mJobGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.JobGrid_AfterSelectChange);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.mColourClashStatusComboEditor);
            this.ultraTabPageControl2.Controls.Add(this.mColourPickerDropDownButton);
            this.ultraTabPageControl2.Controls.Add(this.mColourClashStatusLabel);
            this.ultraTabPageControl2.Controls.Add(this.mMinDistanceTextBox);
            this.ultraTabPageControl2.Controls.Add(this.mOverlapTolTextBox);
            this.ultraTabPageControl2.Controls.Add(this.mMinDistanceUnitsComboEditor);
            this.ultraTabPageControl2.Controls.Add(this.mMinimumDistanceCheckBox);
            this.ultraTabPageControl2.Controls.Add(this.mOverlapTolUnitsComboEditor);
            this.ultraTabPageControl2.Controls.Add(this.mOverlapTolCheckBox);
            resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            // 
            // mColourClashStatusComboEditor
            // 
            this.mColourClashStatusComboEditor.BindingColumnName = null;
            this.mColourClashStatusComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mColourClashStatusComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mColourClashStatusComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.mColourClashStatusComboEditor.LimitToList = true;
            resources.ApplyResources(this.mColourClashStatusComboEditor, "mColourClashStatusComboEditor");
            this.mColourClashStatusComboEditor.Name = "mColourClashStatusComboEditor";
            this.mColourClashStatusComboEditor.Nullable = false;
            // 
            // mColourPickerDropDownButton
            // 
            this.mColourPickerDropDownButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            resources.ApplyResources(this.mColourPickerDropDownButton, "mColourPickerDropDownButton");
            this.mColourPickerDropDownButton.Name = "mColourPickerDropDownButton";
            this.mColourPickerDropDownButton.PopupItemKey = "ClashStatusColourPicker";
            this.mColourPickerDropDownButton.PopupItemProvider = this.mClashToolbarsManager;
            this.mColourPickerDropDownButton.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
            this.mColourPickerDropDownButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // mClashToolbarsManager
            // 
            this.mClashToolbarsManager.DesignerFlags = 1;
            this.mClashToolbarsManager.DockWithinContainer = this;
            this.mClashToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.mClashToolbarsManager.ShowFullMenusDelay = 500;
            this.mClashToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4});
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 1;
            buttonTool12.InstanceProps.IsFirstInGroup = true;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool9,
            buttonTool10,
            buttonTool12,
            buttonTool33,
            buttonTool13,
            buttonTool34,
            buttonTool31,
            buttonTool32,
            buttonTool3Selections});
            ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar2.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            resources.ApplyResources(ultraToolbar2, "ultraToolbar2");
            ultraToolbar3.DockedColumn = 0;
            ultraToolbar3.DockedRow = 2;
            ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool50,
            buttonTool27,
            buttonTool51,
            buttonTool54});
            ultraToolbar3.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar3.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            resources.ApplyResources(ultraToolbar3, "ultraToolbar3");
            ultraToolbar4.DockedColumn = 0;
            ultraToolbar4.DockedRow = 3;
            ultraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool44,
            buttonTool52,
            buttonTool60,
            buttonTool61,
            buttonTool9StartClashJob});
            ultraToolbar4.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            resources.ApplyResources(ultraToolbar4, "ultraToolbar4");
            this.mClashToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3,
            ultraToolbar4});
            this.mClashToolbarsManager.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Standard;
            resources.ApplyResources(buttonTool5.SharedPropsInternal, "buttonTool1.SharedPropsInternal");
            buttonTool5.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool6.SharedPropsInternal, "buttonTool2.SharedPropsInternal");
            buttonTool6.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool7.SharedPropsInternal, "buttonTool3.SharedPropsInternal");
            buttonTool7.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool7.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool8.SharedPropsInternal, "buttonTool4.SharedPropsInternal");
            buttonTool8.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool9AddClashGroup.SharedPropsInternal, "buttonTool9.SharedPropsInternal");
            buttonTool9AddClashGroup.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool10RemoveClashGroup.SharedPropsInternal, "buttonTool10.SharedPropsInternal");
            buttonTool10RemoveClashGroup.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool15HideClashSymbol.SharedPropsInternal, "buttonTool15.SharedPropsInternal");
            buttonTool15HideClashSymbol.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool16ShowClashSymbol.SharedPropsInternal, "buttonTool16.SharedPropsInternal");
            buttonTool16ShowClashSymbol.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool17ShowAllClashSymbols.SharedPropsInternal, "buttonTool17.SharedPropsInternal");
            buttonTool17ShowAllClashSymbols.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool18FitClashes.SharedPropsInternal, "buttonTool18.SharedPropsInternal");
            buttonTool18FitClashes.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool19IsolateClash.SharedPropsInternal, "buttonTool19.SharedPropsInternal");
            buttonTool19IsolateClash.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool20SaveClashViewpoint.SharedPropsInternal, "buttonTool20.SharedPropsInternal");
            buttonTool20SaveClashViewpoint.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool27FlyToClash.SharedPropsInternal, "buttonTool27.SharedPropsInternal");
            buttonTool27FlyToClash.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool12AddSelectionSet.SharedPropsInternal, "buttonTool12.SharedPropsInternal");
            buttonTool12AddSelectionSet.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool13AddFromView.SharedPropsInternal, "buttonTool13.SharedPropsInternal");
            buttonTool13AddFromView.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool31ViewSelected.SharedPropsInternal, "buttonTool31.SharedPropsInternal");
            buttonTool31ViewSelected.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool32ResetView.SharedPropsInternal, "buttonTool32.SharedPropsInternal");
            buttonTool32ResetView.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool33RemoveSelectionSet.SharedPropsInternal, "buttonTool33.SharedPropsInternal");
            buttonTool33RemoveSelectionSet.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool34RemoveFromSelectionSet.SharedPropsInternal, "buttonTool34.SharedPropsInternal");
            buttonTool34RemoveFromSelectionSet.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(popupMenuTool1.SharedPropsInternal, "popupMenuTool1.SharedPropsInternal");
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool27ClashResultsPopupMenuFlyToClash,
            buttonTool19ClashResultsPopupMenuIsolateClash,
            buttonTool54SelectInGridClashResultsPopupMenu,
            popupMenuTool4StatusesClashResultsPopupMenu,
            buttonTool20ClashResultsPopupMenuSaveViewpoint,
            buttonTool15ClashResultPopupMenuHideClashSymbol,
            buttonTool51ClashResultPopupMenuResetView});
            popupMenuTool1.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(popupMenuTool2.SharedPropsInternal, "popupMenuTool2.SharedPropsInternal");
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool18SetItemPopupMenuFit,
            buttonTool19SetItemPopupMenuIsolate,
            buttonTool32SetItemPopupMenuResetView});
            popupMenuTool2.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool18ClashResultPopupMenu.SharedPropsInternal, "buttonTool11.SharedPropsInternal");
            buttonTool18ClashResultPopupMenu.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool19ClashResultPopupMenu.SharedPropsInternal, "buttonTool41.SharedPropsInternal");
            buttonTool19ClashResultPopupMenu.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(popupColorPickerTool1.SharedPropsInternal, "popupColorPickerTool1.SharedPropsInternal");
            popupColorPickerTool1.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool50ClashResultsPopupMenuRestoreViewpoint.SharedPropsInternal, "buttonTool50.SharedPropsInternal");
            buttonTool50ClashResultsPopupMenuRestoreViewpoint.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool54ClashResultMenuSelectInGrid.SharedPropsInternal, "buttonTool51.SharedPropsInternal");
            buttonTool54ClashResultMenuSelectInGrid.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool41.SharedPropsInternal, "buttonTool54.SharedPropsInternal");
            buttonTool41.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(popupMenuTool4.SharedPropsInternal, "popupMenuTool4.SharedPropsInternal");
            popupMenuTool4.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool44AddClashFilterMenu.SharedPropsInternal, "buttonTool44.SharedPropsInternal");
            buttonTool44AddClashFilterMenu.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool44AddClashFilterMenu.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool52RemoveClashFilterMenu.SharedPropsInternal, "buttonTool52.SharedPropsInternal");
            buttonTool52RemoveClashFilterMenu.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool52RemoveClashFilterMenu.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool60LoadClashFilterMenu.SharedPropsInternal, "buttonTool60.SharedPropsInternal");
            buttonTool60LoadClashFilterMenu.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool60LoadClashFilterMenu.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool61SaveClashFilterMenu.SharedPropsInternal, "buttonTool61.SharedPropsInternal");
            buttonTool61SaveClashFilterMenu.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool61SaveClashFilterMenu.ForceApplyResources = "SharedPropsInternal";
            this.mClashToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9AddClashGroup,
            buttonTool10RemoveClashGroup,
            buttonTool15HideClashSymbol,
            buttonTool16ShowClashSymbol,
            buttonTool17ShowAllClashSymbols,
            buttonTool18FitClashes,
            buttonTool19IsolateClash,
            buttonTool20SaveClashViewpoint,
            buttonTool27FlyToClash,
            buttonTool12AddSelectionSet,
            buttonTool13AddFromView,
            buttonTool31ViewSelected,
            buttonTool32ResetView,
            buttonTool33RemoveSelectionSet,
            buttonTool34RemoveFromSelectionSet,
            popupMenuTool1,
            popupMenuTool2,
            buttonTool18ClashResultPopupMenu,
            buttonTool19ClashResultPopupMenu,
            popupColorPickerTool1,
            buttonTool50ClashResultsPopupMenuRestoreViewpoint,
            buttonTool54ClashResultMenuSelectInGrid,
            buttonTool41,
            popupMenuTool4,
            buttonTool44AddClashFilterMenu,
            buttonTool52RemoveClashFilterMenu,
            buttonTool60LoadClashFilterMenu,
            buttonTool61SaveClashFilterMenu});
            this.mClashToolbarsManager.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ClashToolbarsManager_BeforeToolbarListDropdown);
            this.mClashToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ClashToolbarsManager_ToolClick);
            // 
            // mColourClashStatusLabel
            // 
            resources.ApplyResources(this.mColourClashStatusLabel, "mColourClashStatusLabel");
            appearance23.BackColor = System.Drawing.Color.Transparent;
            appearance23.BackColor2 = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance23.FontData, "appearance1.FontData");
            resources.ApplyResources(appearance23, "appearance1");
            appearance23.ForceApplyResources = "FontData|";
            this.mColourClashStatusLabel.Appearance = appearance23;
            this.mColourClashStatusLabel.Name = "mColourClashStatusLabel";
            // 
            // mMinDistanceTextBox
            // 
            this.mMinDistanceTextBox.BindingColumnName = "";
            this.mMinDistanceTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mMinDistanceTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            resources.ApplyResources(this.mMinDistanceTextBox, "mMinDistanceTextBox");
            this.mMinDistanceTextBox.IsEmailAddress = false;
            this.mMinDistanceTextBox.Name = "mMinDistanceTextBox";
            this.mMinDistanceTextBox.Watermark = "";
            this.mMinDistanceTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mMinDistanceTextBox.WatermarkItalic = false;
            this.mMinDistanceTextBox.ValueChanged += new System.EventHandler(this.MinDistanceTextBox_ValueChanged);
            // 
            // mOverlapTolTextBox
            // 
            this.mOverlapTolTextBox.BindingColumnName = "";
            this.mOverlapTolTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mOverlapTolTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            resources.ApplyResources(this.mOverlapTolTextBox, "mOverlapTolTextBox");
            this.mOverlapTolTextBox.IsEmailAddress = false;
            this.mOverlapTolTextBox.Name = "mOverlapTolTextBox";
            this.mOverlapTolTextBox.Watermark = "";
            this.mOverlapTolTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mOverlapTolTextBox.WatermarkItalic = false;
            this.mOverlapTolTextBox.ValueChanged += new System.EventHandler(this.OverlapTolTextBox_ValueChanged);
            // 
            // mMinDistanceUnitsComboEditor
            // 
            this.mMinDistanceUnitsComboEditor.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.mMinDistanceUnitsComboEditor.BindingColumnName = null;
            this.mMinDistanceUnitsComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mMinDistanceUnitsComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mMinDistanceUnitsComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.mMinDistanceUnitsComboEditor, "mMinDistanceUnitsComboEditor");
            this.mMinDistanceUnitsComboEditor.Name = "mMinDistanceUnitsComboEditor";
            this.mMinDistanceUnitsComboEditor.ValueChanged += new System.EventHandler(this.MinDistanceUnitsComboEditor_ValueChanged);
            // 
            // mMinimumDistanceCheckBox
            // 
            resources.ApplyResources(this.mMinimumDistanceCheckBox, "mMinimumDistanceCheckBox");
            this.mMinimumDistanceCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mMinimumDistanceCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mMinimumDistanceCheckBox.BindingColumnName = "";
            this.mMinimumDistanceCheckBox.Name = "mMinimumDistanceCheckBox";
            this.mMinimumDistanceCheckBox.CheckedChanged += new System.EventHandler(this.MinimumDistanceCheckBox_CheckedChanged);
            // 
            // mOverlapTolUnitsComboEditor
            // 
            this.mOverlapTolUnitsComboEditor.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.mOverlapTolUnitsComboEditor.BindingColumnName = null;
            this.mOverlapTolUnitsComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mOverlapTolUnitsComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mOverlapTolUnitsComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.mOverlapTolUnitsComboEditor, "mOverlapTolUnitsComboEditor");
            this.mOverlapTolUnitsComboEditor.Name = "mOverlapTolUnitsComboEditor";
            this.mOverlapTolUnitsComboEditor.ValueChanged += new System.EventHandler(this.OverlapTolUnitsComboEditor_ValueChanged);
            // 
            // mOverlapTolCheckBox
            // 
            resources.ApplyResources(this.mOverlapTolCheckBox, "mOverlapTolCheckBox");
            this.mOverlapTolCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mOverlapTolCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mOverlapTolCheckBox.BindingColumnName = "";
            this.mOverlapTolCheckBox.Name = "mOverlapTolCheckBox";
            this.mOverlapTolCheckBox.CheckedChanged += new System.EventHandler(this.OverlapTolCheckBox_CheckedChanged);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.mSelectionSetTilePanel);
            this.ultraTabPageControl3.Controls.Add(this.mSelectionGroupsGrid);
            resources.ApplyResources(this.ultraTabPageControl3, "ultraTabPageControl3");
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            // 
            // mSelectionSetTilePanel
            // 
            resources.ApplyResources(this.mSelectionSetTilePanel, "mSelectionSetTilePanel");
            this.mSelectionSetTilePanel.LargeTileOrientation = Infragistics.Win.Misc.TileOrientation.Vertical;
            this.mSelectionSetTilePanel.LargeTilePosition = Infragistics.Win.Misc.LargeTilePosition.Left;
            this.mSelectionSetTilePanel.MaximumVisibleLargeTiles = 1;
            this.mSelectionSetTilePanel.Name = "mSelectionSetTilePanel";
            this.mSelectionSetTilePanel.NormalModeDimensions = new System.Drawing.Size(0, 0);
            this.mSelectionSetTilePanel.TileSettings.HeaderPosition = Infragistics.Win.Misc.TileHeaderPosition.Top;
            this.mSelectionSetTilePanel.TileSettings.ShowStateChangeButton = Infragistics.Win.DefaultableBoolean.True;
            this.mSelectionSetTilePanel.TileStateChanged += new Infragistics.Win.Misc.TileStateChangedEventHandler(this.SelectionSetTilePanel_TileStateChanged);
            // 
            // mSelectionGroupsGrid
            // 
            this.mSelectionGroupsGrid.AllowRightClickRowSelection = true;
            resources.ApplyResources(this.mSelectionGroupsGrid, "mSelectionGroupsGrid");
            this.mSelectionGroupsGrid.BindingColumnName = null;
            appearance5CClashSelectionsGrid.BackColor = System.Drawing.Color.White;
            this.mSelectionGroupsGrid.DisplayLayout.Appearance = appearance5CClashSelectionsGrid;
            this.mSelectionGroupsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 117;
            ultraGridColumn3.Header.VisiblePosition = 1;
            ultraGridColumn3.Width = 103;
            ultraGridColumn4.Header.VisiblePosition = 2;
            ultraGridColumn4.Width = 122;
            ultraGridColumn7.Header.VisiblePosition = 3;
            ultraGridColumn7.Width = 66;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn7});
            this.mSelectionGroupsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance12.BackColor = System.Drawing.Color.FromArgb(248, 205, 78);
            appearance12.BackColor2 = System.Drawing.Color.FromArgb(255, 246, 117);
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            resources.ApplyResources(appearance12.FontData, "appearance12.FontData");
            appearance12.ForeColor = System.Drawing.Color.Black;
            appearance12.ForceApplyResources = "FontData";
            this.mSelectionGroupsGrid.DisplayLayout.Override.ActiveCellColumnHeaderAppearance = appearance12;
            appearance13.BackColor = System.Drawing.Color.FromArgb(248, 205, 78);
            appearance13.BackColor2 = System.Drawing.Color.FromArgb(255, 246, 117);
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            this.mSelectionGroupsGrid.DisplayLayout.Override.ActiveCellRowSelectorAppearance = appearance13;
            this.mSelectionGroupsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom;
            this.mSelectionGroupsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.mSelectionGroupsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.mSelectionGroupsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            appearance14.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            resources.ApplyResources(appearance14.FontData, "appearance14.FontData");
            appearance14.ForeColor = System.Drawing.Color.Black;
            appearance14.ForceApplyResources = "FontData";
            this.mSelectionGroupsGrid.DisplayLayout.Override.HeaderAppearance = appearance14;
            this.mSelectionGroupsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.mSelectionGroupsGrid.DisplayLayout.Override.HotTrackHeaderAppearance = appearance12;
            this.mSelectionGroupsGrid.DisplayLayout.Override.HotTrackRowSelectorAppearance = appearance13;
            appearance15.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            this.mSelectionGroupsGrid.DisplayLayout.Override.RowSelectorAppearance = appearance15;
            this.mSelectionGroupsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance16.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance16.BorderColor = System.Drawing.Color.FromArgb(126, 165, 211);
            scrollBarLook2.Appearance = appearance16;
            appearance18.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance18.BackColor2 = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance18.BackColorDisabled = System.Drawing.Color.FromArgb(176, 215, 255);
            scrollBarLook2.ButtonAppearance = appearance18;
            appearance19.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance19.BackColor2 = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance19.BorderColor = System.Drawing.Color.FromArgb(126, 165, 211);
            scrollBarLook2.ThumbAppearance = appearance19;
            appearance24.BackColor = System.Drawing.Color.FromArgb(166, 205, 255);
            appearance24.BackColor2 = System.Drawing.Color.FromArgb(166, 205, 255);
            scrollBarLook2.TrackAppearance = appearance24;
            scrollBarLook2.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.WindowsXP;
            this.mSelectionGroupsGrid.DisplayLayout.ScrollBarLook = scrollBarLook2;
            this.mSelectionGroupsGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextCell;
            this.mSelectionGroupsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.mSelectionGroupsGrid.EnableEventHandlers = true;
            this.mSelectionGroupsGrid.ExcludeColumns = null;
            this.mSelectionGroupsGrid.GridAutoResize = false;
            this.mSelectionGroupsGrid.GridTranslate = true;
            this.mSelectionGroupsGrid.Name = "mSelectionGroupsGrid";
            this.mSelectionGroupsGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.SelectionGroupsGrid_BeforeRowsDeleted);
            this.mSelectionGroupsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.SelectionGroupsGrid_InitializeRow);
            this.mSelectionGroupsGrid.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.SelectionGroupsGrid_ClickCellButton);
            this.mSelectionGroupsGrid.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(this.SelectionGroupsGrid_BeforeExitEditMode);
            this.mSelectionGroupsGrid.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.SelectionGroupsGrid_MouseLeaveElement);
            this.mSelectionGroupsGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.SelectionGroupsGrid_CellChange);
            this.mSelectionGroupsGrid.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.SelectionGroupsGrid_MouseEnterElement);
            this.mSelectionGroupsGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.SelectionGroupsGrid_AfterSelectChange);
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.mFiltersGridOptions);
            this.ultraTabPageControl5.Controls.Add(this.mFiltersGrid);
            this.ultraTabPageControl5.Controls.Add(this.mOmitGroupBox);
            resources.ApplyResources(this.ultraTabPageControl5, "ultraTabPageControl5");
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            // 
            // mFiltersGridOptions
            // 
            this.mFiltersGridOptions.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.mFiltersGridOptions, "mFiltersGridOptions");
            this.mFiltersGridOptions.BoundGrid = this.mFiltersGrid;
            this.mFiltersGridOptions.ContextHelpID = 0;
            this.mFiltersGridOptions.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.Standard;
            this.mFiltersGridOptions.Name = "mFiltersGridOptions";
            this.mFiltersGridOptions.ResetGridLayoutsVisible = false;
            this.mFiltersGridOptions.TransparentBackground = true;
            // 
            // mFiltersGrid
            // 
            this.mFiltersGrid.AllowRightClickRowSelection = true;
            resources.ApplyResources(this.mFiltersGrid, "mFiltersGrid");
            this.mFiltersGrid.BindingColumnName = null;
            appearance5cClashFiltersGrid.BackColor = System.Drawing.Color.White;
            this.mFiltersGrid.DisplayLayout.Appearance = appearance5cClashFiltersGrid;
            this.mFiltersGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn2.Width = 10;
            ultraGridColumn5.Header.VisiblePosition = 1;
            ultraGridColumn5.Width = 27;
            ultraGridColumn6.Header.VisiblePosition = 2;
            ultraGridColumn6.Width = 28;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn2,
            ultraGridColumn5,
            ultraGridColumn6});
            this.mFiltersGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            appearance30.BackColor = System.Drawing.Color.FromArgb(248, 205, 78);
            appearance30.BackColor2 = System.Drawing.Color.FromArgb(255, 246, 117);
            appearance30.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            resources.ApplyResources(appearance30.FontData, "appearance30.FontData");
            appearance30.ForeColor = System.Drawing.Color.Black;
            appearance30.ForceApplyResources = "FontData";
            this.mFiltersGrid.DisplayLayout.Override.ActiveCellColumnHeaderAppearance = appearance30;
            appearance32.BackColor = System.Drawing.Color.FromArgb(248, 205, 78);
            appearance32.BackColor2 = System.Drawing.Color.FromArgb(255, 246, 117);
            appearance32.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            this.mFiltersGrid.DisplayLayout.Override.ActiveCellRowSelectorAppearance = appearance32;
            this.mFiltersGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom;
            this.mFiltersGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.mFiltersGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.mFiltersGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            appearance33.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            resources.ApplyResources(appearance33.FontData, "appearance32.FontData");
            appearance33.ForeColor = System.Drawing.Color.Black;
            appearance33.ForceApplyResources = "FontData";
            this.mFiltersGrid.DisplayLayout.Override.HeaderAppearance = appearance33;
            this.mFiltersGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.mFiltersGrid.DisplayLayout.Override.HotTrackHeaderAppearance = appearance30;
            this.mFiltersGrid.DisplayLayout.Override.HotTrackRowSelectorAppearance = appearance32;
            appearance34.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            this.mFiltersGrid.DisplayLayout.Override.RowSelectorAppearance = appearance34;
            this.mFiltersGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance35.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance35.BorderColor = System.Drawing.Color.FromArgb(126, 165, 211);
            scrollBarLook3.Appearance = appearance35;
            appearance36.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance36.BackColor2 = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance36.BackColorDisabled = System.Drawing.Color.FromArgb(176, 215, 255);
            scrollBarLook3.ButtonAppearance = appearance36;
            appearance37.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance37.BackColor2 = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance37.BorderColor = System.Drawing.Color.FromArgb(126, 165, 211);
            scrollBarLook3.ThumbAppearance = appearance37;
            appearance38.BackColor = System.Drawing.Color.FromArgb(166, 205, 255);
            appearance38.BackColor2 = System.Drawing.Color.FromArgb(166, 205, 255);
            scrollBarLook3.TrackAppearance = appearance38;
            scrollBarLook3.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.WindowsXP;
            this.mFiltersGrid.DisplayLayout.ScrollBarLook = scrollBarLook3;
            this.mFiltersGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextCell;
            this.mFiltersGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.mFiltersGrid.EnableEventHandlers = true;
            this.mFiltersGrid.ExcludeColumns = null;
            this.mFiltersGrid.GridAutoResize = false;
            this.mFiltersGrid.GridTranslate = true;
            this.mFiltersGrid.Name = "mFiltersGrid";
            this.mFiltersGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.FiltersGrid_BeforeRowsDeleted);
            this.mFiltersGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.FiltersGrid_InitializeRow);
            this.mFiltersGrid.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(this.FiltersGrid_BeforeExitEditMode);
            this.mFiltersGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.FiltersGrid_CellChange);
            this.mFiltersGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.FiltersGrid_AfterSelectChange);
            // 
            // mOmitGroupBox
            // 
            resources.ApplyResources(this.mOmitGroupBox, "mOmitGroupBox");
            this.mOmitGroupBox.Controls.Add(this.mExclusionFolderTextBox);
            this.mOmitGroupBox.Controls.Add(this.mUseExcludeFilesCheckBox);
            this.mOmitGroupBox.Controls.Add(this.mOmitDummyCheckBox);
            this.mOmitGroupBox.Controls.Add(this.mOmitBoltsCheckBox);
            this.mOmitGroupBox.Controls.Add(this.mOmitWeldsCheckBox);
            this.mOmitGroupBox.Name = "mOmitGroupBox";
            this.mOmitGroupBox.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Excel;
            // 
            // mExclusionFolderTextBox
            // 
            this.mExclusionFolderTextBox.BindingColumnName = "";
            this.mExclusionFolderTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            resources.ApplyResources(appearance47, "appearance47");
            resources.ApplyResources(appearance47.FontData, "appearance47.FontData");
            appearance47.ForceApplyResources = "FontData|";
            editorButton1.Appearance = appearance47;
            editorButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            resources.ApplyResources(editorButton1, "editorButton1");
            this.mExclusionFolderTextBox.ButtonsRight.Add(editorButton1);
            this.mExclusionFolderTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            resources.ApplyResources(this.mExclusionFolderTextBox, "mExclusionFolderTextBox");
            this.mExclusionFolderTextBox.IsEmailAddress = false;
            this.mExclusionFolderTextBox.Name = "mExclusionFolderTextBox";
            this.mExclusionFolderTextBox.ReadOnly = true;
            this.mExclusionFolderTextBox.Watermark = "";
            this.mExclusionFolderTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mExclusionFolderTextBox.WatermarkItalic = false;
            this.mExclusionFolderTextBox.TextChanged += new System.EventHandler(this.ExclusionFolderTextBox_TextChanged);
            // 
            // mUseExcludeFilesCheckBox
            // 
            resources.ApplyResources(this.mUseExcludeFilesCheckBox, "mUseExcludeFilesCheckBox");
            this.mUseExcludeFilesCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mUseExcludeFilesCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mUseExcludeFilesCheckBox.BindingColumnName = "";
            this.mUseExcludeFilesCheckBox.Name = "mUseExcludeFilesCheckBox";
            this.mUseExcludeFilesCheckBox.CheckedChanged += new System.EventHandler(this.UseExcludeFilesCheckBox_CheckedChanged);
            // 
            // mOmitDummyCheckBox
            // 
            resources.ApplyResources(this.mOmitDummyCheckBox, "mOmitDummyCheckBox");
            this.mOmitDummyCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mOmitDummyCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mOmitDummyCheckBox.BindingColumnName = "";
            this.mOmitDummyCheckBox.Name = "mOmitDummyCheckBox";
            this.mOmitDummyCheckBox.CheckedChanged += new System.EventHandler(this.OmitDummyCheckBox_CheckedChanged);
            // 
            // mOmitBoltsCheckBox
            // 
            resources.ApplyResources(this.mOmitBoltsCheckBox, "mOmitBoltsCheckBox");
            this.mOmitBoltsCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mOmitBoltsCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mOmitBoltsCheckBox.BindingColumnName = "";
            this.mOmitBoltsCheckBox.Name = "mOmitBoltsCheckBox";
            this.mOmitBoltsCheckBox.CheckedChanged += new System.EventHandler(this.OmitBoltsCheckBox_CheckedChanged);
            // 
            // mOmitWeldsCheckBox
            // 
            resources.ApplyResources(this.mOmitWeldsCheckBox, "mOmitWeldsCheckBox");
            this.mOmitWeldsCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mOmitWeldsCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mOmitWeldsCheckBox.BindingColumnName = "";
            this.mOmitWeldsCheckBox.Name = "mOmitWeldsCheckBox";
            this.mOmitWeldsCheckBox.CheckedChanged += new System.EventHandler(this.OmitWeldsCheckBox_CheckedChanged);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.mResultsGridOptions);
            this.ultraTabPageControl4.Controls.Add(this.mClashResultsGrid);
            resources.ApplyResources(this.ultraTabPageControl4, "ultraTabPageControl4");
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            // 
            // mResultsGridOptions
            // 
            this.mResultsGridOptions.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.mResultsGridOptions, "mResultsGridOptions");
            this.mResultsGridOptions.BoundGrid = this.mClashResultsGrid;
            this.mResultsGridOptions.ContextHelpID = 0;
            this.mResultsGridOptions.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.Standard;
            this.mResultsGridOptions.Name = "mResultsGridOptions";
            this.mResultsGridOptions.ResetGridLayoutsVisible = false;
            this.mResultsGridOptions.TransparentBackground = true;
            // 
            // mClashResultsGrid
            // 
            this.mClashResultsGrid.AllowRightClickRowSelection = true;
            resources.ApplyResources(this.mClashResultsGrid, "mClashResultsGrid");
            this.mClashResultsGrid.BindingColumnName = null;
            this.mClashResultsGrid.DataMember = null;
            this.mClashResultsGrid.DataSource = this.clashResultBindingSource;
            appearance20.BackColor = System.Drawing.Color.White;
            this.mClashResultsGrid.DisplayLayout.Appearance = appearance20;
            this.mClashResultsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn21.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn21.Header.VisiblePosition = 0;
            ultraGridColumn21.Hidden = true;
            ultraGridColumn21.Width = 23;
            ultraGridColumn22.Header.VisiblePosition = 1;
            ultraGridColumn22.Hidden = true;
            ultraGridColumn22.Width = 8;
            resources.ApplyResources(ultraGridColumn5cReferenceText.Header, "ultraGridColumn5.Header");
            ultraGridColumn5cReferenceText.Header.VisiblePosition = 3;
            ultraGridColumn5cReferenceText.RowLayoutColumnInfo.OriginX = 0;
            ultraGridColumn5cReferenceText.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn5cReferenceText.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(36, 0);
            ultraGridColumn5cReferenceText.RowLayoutColumnInfo.SpanX = 3;
            ultraGridColumn5cReferenceText.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn5cReferenceText.Width = 8;
            ultraGridColumn5cReferenceText.ForceApplyResources = "Header";
            ultraGridColumn23.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn23.Header.VisiblePosition = 4;
            ultraGridColumn23.Hidden = true;
            ultraGridColumn23.Width = 10;
            ultraGridColumn24.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn24.Header.VisiblePosition = 7;
            ultraGridColumn24.Hidden = true;
            ultraGridColumn24.Width = 21;
            resources.ApplyResources(ultraGridColumn29.Header, "ultraGridColumn11.Header");
            ultraGridColumn29.Header.VisiblePosition = 9;
            ultraGridColumn29.RowLayoutColumnInfo.OriginX = 6;
            ultraGridColumn29.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn29.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(40, 0);
            ultraGridColumn29.RowLayoutColumnInfo.SpanX = 1;
            ultraGridColumn29.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn29.Width = 63;
            ultraGridColumn29.ForceApplyResources = "Header";
            resources.ApplyResources(ultraGridColumn30.Header, "ultraGridColumn12.Header");
            ultraGridColumn30.Header.VisiblePosition = 10;
            ultraGridColumn30.RowLayoutColumnInfo.OriginX = 7;
            ultraGridColumn30.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn30.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(45, 0);
            ultraGridColumn30.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn30.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn30.Width = 43;
            ultraGridColumn30.ForceApplyResources = "Header";
            ultraGridColumn25.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn25.Header.VisiblePosition = 6;
            ultraGridColumn25.Hidden = true;
            ultraGridColumn25.Width = 21;
            resources.ApplyResources(ultraGridColumn14StatusText.Header, "ultraGridColumn14.Header");
            ultraGridColumn14StatusText.Header.VisiblePosition = 12;
            ultraGridColumn14StatusText.RowLayoutColumnInfo.OriginX = 11;
            ultraGridColumn14StatusText.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn14StatusText.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(27, 0);
            ultraGridColumn14StatusText.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn14StatusText.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn14StatusText.Width = 40;
            ultraGridColumn14StatusText.ForceApplyResources = "Header";
            ultraGridColumn23Type.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn23Type.Header.VisiblePosition = 8;
            ultraGridColumn23Type.Hidden = true;
            ultraGridColumn23Type.Width = 23;
            resources.ApplyResources(ultraGridColumn6TypeText.Header, "ultraGridColumn16.Header");
            ultraGridColumn6TypeText.Header.VisiblePosition = 11;
            ultraGridColumn6TypeText.RowLayoutColumnInfo.OriginX = 9;
            ultraGridColumn6TypeText.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn6TypeText.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(23, 0);
            ultraGridColumn6TypeText.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn6TypeText.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn6TypeText.Width = 40;
            ultraGridColumn6TypeText.ForceApplyResources = "Header";
            ultraGridColumn7Notes.Header.VisiblePosition = 13;
            ultraGridColumn7Notes.RowLayoutColumnInfo.OriginX = 13;
            ultraGridColumn7Notes.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn7Notes.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(81, 0);
            ultraGridColumn7Notes.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn7Notes.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn7Notes.Width = 23;
            resources.ApplyResources(ultraGridColumn5AssignedTo.Header, "ultraGridColumn18.Header");
            ultraGridColumn5AssignedTo.Header.VisiblePosition = 15;
            ultraGridColumn5AssignedTo.RowLayoutColumnInfo.OriginX = 15;
            ultraGridColumn5AssignedTo.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn5AssignedTo.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(33, 0);
            ultraGridColumn5AssignedTo.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn5AssignedTo.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn5AssignedTo.Width = 39;
            ultraGridColumn5AssignedTo.ForceApplyResources = "Header";
            ultraGridColumn4Grid.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn4Grid.Header.VisiblePosition = 2;
            ultraGridColumn4Grid.Hidden = true;
            ultraGridColumn4Grid.Width = 15;
            resources.ApplyResources(ultraGridColumn6ParentJobText.Header, "ultraGridColumn20.Header");
            ultraGridColumn6ParentJobText.Header.VisiblePosition = 5;
            ultraGridColumn6ParentJobText.RowLayoutColumnInfo.OriginX = 3;
            ultraGridColumn6ParentJobText.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn6ParentJobText.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(31, 0);
            ultraGridColumn6ParentJobText.RowLayoutColumnInfo.SpanX = 3;
            ultraGridColumn6ParentJobText.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn6ParentJobText.Width = 19;
            ultraGridColumn6ParentJobText.ForceApplyResources = "Header";
            ultraGridColumn5Visible.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn5Visible.Header.VisiblePosition = 14;
            ultraGridColumn5Visible.Hidden = true;
            ultraGridColumn5Visible.Width = 21;
            resources.ApplyResources(ultraGridColumn6VisibleText.Header, "ultraGridColumn22.Header");
            ultraGridColumn6VisibleText.Header.VisiblePosition = 16;
            ultraGridColumn6VisibleText.RowLayoutColumnInfo.OriginX = 17;
            ultraGridColumn6VisibleText.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn6VisibleText.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(25, 0);
            ultraGridColumn6VisibleText.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn6VisibleText.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn6VisibleText.Width = 38;
            ultraGridColumn6VisibleText.ForceApplyResources = "Header";
            ultraGridColumn29ViewpointIdentifier.Header.VisiblePosition = 17;
            ultraGridColumn29ViewpointIdentifier.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(33, 0);
            resources.ApplyResources(ultraGridColumn30ViewpointText.Header, "ultraGridColumn24.Header");
            ultraGridColumn30ViewpointText.Header.VisiblePosition = 18;
            ultraGridColumn30ViewpointText.RowLayoutColumnInfo.OriginX = 19;
            ultraGridColumn30ViewpointText.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn30ViewpointText.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(33, 0);
            ultraGridColumn30ViewpointText.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn30ViewpointText.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn30ViewpointText.Width = 32;
            ultraGridColumn30ViewpointText.ForceApplyResources = "Header";
            ultraGridColumn5Location.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn5Location.Header.VisiblePosition = 19;
            ultraGridColumn5Location.Hidden = true;
            ultraGridColumn5Location.Width = 14;
            resources.ApplyResources(ultraGridColumn6LocationText.Header, "ultraGridColumn26.Header");
            ultraGridColumn6LocationText.Header.VisiblePosition = 20;
            ultraGridColumn6LocationText.RowLayoutColumnInfo.OriginX = 21;
            ultraGridColumn6LocationText.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn6LocationText.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn6LocationText.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn6LocationText.Width = 32;
            ultraGridColumn6LocationText.ForceApplyResources = "Header";
            ultraGridColumn11Selected.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn11Selected.Header.VisiblePosition = 21;
            ultraGridColumn11Selected.Hidden = true;
            ultraGridColumn11Selected.Width = 22;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn5cReferenceText,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn25,
            ultraGridColumn14StatusText,
            ultraGridColumn23Type,
            ultraGridColumn6TypeText,
            ultraGridColumn7Notes,
            ultraGridColumn5AssignedTo,
            ultraGridColumn4Grid,
            ultraGridColumn6ParentJobText,
            ultraGridColumn5Visible,
            ultraGridColumn6VisibleText,
            ultraGridColumn29ViewpointIdentifier,
            ultraGridColumn30ViewpointText,
            ultraGridColumn5Location,
            ultraGridColumn6LocationText,
            ultraGridColumn11Selected});
            ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            this.mClashResultsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.mClashResultsGrid.DisplayLayout.GroupByBox.Hidden = true;
            this.mClashResultsGrid.DisplayLayout.GroupByBox.Style = Infragistics.Win.UltraWinGrid.GroupByBoxStyle.Compact;
            appearance25.BackColor = System.Drawing.Color.FromArgb(248, 205, 78);
            appearance25.BackColor2 = System.Drawing.Color.FromArgb(255, 246, 117);
            appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            resources.ApplyResources(appearance25.FontData, "appearance21.FontData");
            appearance25.ForeColor = System.Drawing.Color.Black;
            appearance25.ForceApplyResources = "FontData";
            this.mClashResultsGrid.DisplayLayout.Override.ActiveCellColumnHeaderAppearance = appearance25;
            appearance26.BackColor = System.Drawing.Color.FromArgb(248, 205, 78);
            appearance26.BackColor2 = System.Drawing.Color.FromArgb(255, 246, 117);
            appearance26.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            this.mClashResultsGrid.DisplayLayout.Override.ActiveCellRowSelectorAppearance = appearance26;
            appearance27.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            resources.ApplyResources(appearance27.FontData, "appearance23.FontData");
            appearance27.ForeColor = System.Drawing.Color.Black;
            appearance27.ForceApplyResources = "FontData";
            this.mClashResultsGrid.DisplayLayout.Override.HeaderAppearance = appearance27;
            this.mClashResultsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.mClashResultsGrid.DisplayLayout.Override.HotTrackHeaderAppearance = appearance25;
            this.mClashResultsGrid.DisplayLayout.Override.HotTrackRowSelectorAppearance = appearance26;
            appearance28.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            this.mClashResultsGrid.DisplayLayout.Override.RowSelectorAppearance = appearance28;
            appearance29.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance29.BorderColor = System.Drawing.Color.FromArgb(126, 165, 211);
            scrollBarLook4.Appearance = appearance29;
            appearance31.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance31.BackColor2 = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance31.BackColorDisabled = System.Drawing.Color.FromArgb(176, 215, 255);
            scrollBarLook4.ButtonAppearance = appearance31;
            appearance39.BackColor = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance39.BackColor2 = System.Drawing.Color.FromArgb(157, 196, 242);
            appearance39.BorderColor = System.Drawing.Color.FromArgb(126, 165, 211);
            scrollBarLook4.ThumbAppearance = appearance39;
            appearance40.BackColor = System.Drawing.Color.FromArgb(166, 205, 255);
            appearance40.BackColor2 = System.Drawing.Color.FromArgb(166, 205, 255);
            scrollBarLook4.TrackAppearance = appearance40;
            scrollBarLook4.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.WindowsXP;
            this.mClashResultsGrid.DisplayLayout.ScrollBarLook = scrollBarLook4;
            this.mClashResultsGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextCell;
            this.mClashResultsGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.mClashResultsGrid.EnableEventHandlers = true;
            this.mClashResultsGrid.ExcludeColumns = null;
            this.mClashResultsGrid.GridAutoResize = false;
            this.mClashResultsGrid.GridTranslate = true;
            this.mClashResultsGrid.Name = "mClashResultsGrid";
            this.mClashResultsGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ClashResultsGrid_AfterCellUpdate);
            this.mClashResultsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ClashResultsGrid_InitializeRow);
            this.mClashResultsGrid.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ClashResultsGrid_ClickCellButton);
            this.mClashResultsGrid.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.ClashResultsGrid_MouseLeaveElement);
            this.mClashResultsGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ClashResultsGrid_CellChange);
            this.mClashResultsGrid.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.ClashResultsGrid_MouseEnterElement);
            this.mClashResultsGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ClashResultsGrid_AfterSelectChange);
            // 
            // clashResultBindingSource
            // 
            this.clashResultBindingSource.DataSource = typeof(ClashResult);
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Left
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BaseToolControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Left, "_BaseToolControl_Toolbars_Dock_Area_Left");
            this._BaseToolControl_Toolbars_Dock_Area_Left.Name = "_BaseToolControl_Toolbars_Dock_Area_Left";
            this._BaseToolControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mClashToolbarsManager;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Right
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseToolControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Right, "_BaseToolControl_Toolbars_Dock_Area_Right");
            this._BaseToolControl_Toolbars_Dock_Area_Right.Name = "_BaseToolControl_Toolbars_Dock_Area_Right";
            this._BaseToolControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mClashToolbarsManager;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Top
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseToolControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Top, "_BaseToolControl_Toolbars_Dock_Area_Top");
            this._BaseToolControl_Toolbars_Dock_Area_Top.Name = "_BaseToolControl_Toolbars_Dock_Area_Top";
            this._BaseToolControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mClashToolbarsManager;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Bottom
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Bottom, "_BaseToolControl_Toolbars_Dock_Area_Bottom");
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.Name = "_BaseToolControl_Toolbars_Dock_Area_Bottom";
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mClashToolbarsManager;
            // 
            // mClashToolTabControl
            // 
            this.mClashToolTabControl.CloseButtonLocation = Infragistics.Win.UltraWinTabs.TabCloseButtonLocation.Tabs;
            this.mClashToolTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.mClashToolTabControl.Controls.Add(this.ultraTabPageControl1);
            this.mClashToolTabControl.Controls.Add(this.ultraTabPageControl2);
            this.mClashToolTabControl.Controls.Add(this.ultraTabPageControl3);
            this.mClashToolTabControl.Controls.Add(this.ultraTabPageControl4);
            this.mClashToolTabControl.Controls.Add(this.ultraTabPageControl5);
            resources.ApplyResources(this.mClashToolTabControl, "mClashToolTabControl");
            this.mClashToolTabControl.Name = "mClashToolTabControl";
            this.mClashToolTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mClashToolTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2002;
            this.mClashToolTabControl.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.LeftTop;
            ultraTab1.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
            ultraTab1.Key = "ClashJobs";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            resources.ApplyResources(ultraTab1, "ultraTab1");
            ultraTab1.ForceApplyResources = "";
            ultraTab2.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
            ultraTab2.Key = "ClashOptions";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            resources.ApplyResources(ultraTab2, "ultraTab2");
            ultraTab2.ForceApplyResources = "";
            ultraTab3.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
            ultraTab3.Key = "ClashSelections";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            resources.ApplyResources(ultraTab3, "ultraTab3");
            ultraTab3.ForceApplyResources = "";
            ultraTab5.Key = "ClashFilters";
            ultraTab5.TabPage = this.ultraTabPageControl5;
            resources.ApplyResources(ultraTab5, "ultraTab5");
            ultraTab5.ForceApplyResources = "";
            ultraTab4.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
            ultraTab4.Key = "ClashResults";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            resources.ApplyResources(ultraTab4, "ultraTab4");
            ultraTab4.ForceApplyResources = "";
            this.mClashToolTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab5,
            ultraTab4});
            this.mClashToolTabControl.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            this.mClashToolTabControl.ActiveTabChanging += new Infragistics.Win.UltraWinTabControl.ActiveTabChangingEventHandler(this.ClashToolTabControl_ActiveTabChanging);
            this.mClashToolTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ClashToolTabControl_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // ClashToolControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.mClashToolTabControl);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Bottom);
            this.Name = "ClashToolControl";
            this.Load += new System.EventHandler(this.ClashToolControl_Load);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mJobGrid)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mColourClashStatusComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mClashToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMinDistanceTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOverlapTolTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMinDistanceUnitsComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMinimumDistanceCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOverlapTolUnitsComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOverlapTolCheckBox)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mSelectionSetTilePanel)).EndInit();
            this.mSelectionSetTilePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mSelectionGroupsGrid)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mFiltersGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOmitGroupBox)).EndInit();
            this.mOmitGroupBox.ResumeLayout(false);
            this.mOmitGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mExclusionFolderTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUseExcludeFilesCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOmitDummyCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOmitBoltsCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOmitWeldsCheckBox)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mClashResultsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clashResultBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mClashToolTabControl)).EndInit();
            this.mClashToolTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            
		}
    }
}

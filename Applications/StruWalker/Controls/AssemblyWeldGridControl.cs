/*
 * Shows the welds of the document's models as a three-level grid: one row per distinct assembly
 * mark, under it one row per ordered pair of joined parts, and under that one row per weld.
 * PopulateDataSource rebuilds every row from all models. UpdateAssemblies and UpdateAssembly
 * rebuild only the connection and weld rows of chosen assemblies, saving and restoring expanded
 * and selected rows around the rebuild. Both paths fill rows through PopulateAssemblyRows. The
 * column data types set in the constructor decide which editors UpdateUnits attaches when OnLoad
 * applies units.
 */
namespace TALLENEX.Applications.StruWalker.Controls {
    using TALLENEX.Shared.Controls;
    using TALLENEX.Shared.Geometry;
    using TALLENEX.Shared.Graphics3D;
    using TALLENEX.Shared.StruCad;
    using TALLENEX.Shared.Utility;
    using TALLENEX.Shared.Utility.Commands;
    using Infragistics.Win;
    using Infragistics.Win.SupportDialogs.FilterUIProvider;
    using Infragistics.Win.UltraWinDataSource;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinToolbars;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using Welding;

    public partial class AssemblyWeldGridControl : ACGridOptionsControl {
        /// <summary>
        /// Source of the document's models and of the unit settings; Reload replaces it, and
        /// UpdateUnits reads it again on every units change.
        /// </summary>
        private StruWalkerControl mStruWalkerControl;
        /// <summary>
        /// Undo/redo history whose events this grid handles; subscribed in the constructor and
        /// cleared by Reload, so commands recorded against the previous document are dropped.
        /// </summary>
        private CommandManager mCommandManager;

        private IContainer components;
        private ACUltraGrid mGrid;
        /// <summary>
        /// Holds the row data in three bands: assemblies at the root, a Connection child band, and
        /// a Weld band under each connection. Each row's Tag carries its source: an Assembly, a
        /// two-element string array of main and secondary part ids, or a Weld.
        /// </summary>
        public UltraDataSource mUltraDataSource;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Bottom;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Top;
        private UltraControlContainerEditor mImperialControlContainerEditor;
        private ACLengthEditControl mLengthEditControl;
        private ACLengthControl mLengthControl;

        /// <summary>
        /// Stays ISO when the document has no models; otherwise the constructor replaces it with
        /// the first model's standard.
        /// </summary>
        private Weld.WeldStandard mWeldStandard = Weld.WeldStandard.ISO;

        /// <summary>
        /// Wires up the command manager, adds menu and toolbar tools, seeds the standard combo and
        /// types the bound columns; nothing is loaded into the grid here.
        /// </summary>
        public AssemblyWeldGridControl(StruWalkerControl struwalkerControl, CommandManager commandManager) {

            InitializeComponent();

            mStruWalkerControl = struwalkerControl;
            mCommandManager = commandManager;
            mCommandManager.CommandEvent += this.OnCommandEvent;

            this.SetToolVisible("SavedFilters", true);

            // Both entries are later cast to StateButtonTool: PopulateDataSource reads Hide One
            // Part Assemblies and LoadGridLayout sets Headers At Top.
            PopupMenuTool propertyMenuTool = mGridOptionsToolbarsManager.Tools["GridDropDown"] as PopupMenuTool;
            propertyMenuTool.Tools.AddTool("Hide One Part Assemblies");
            propertyMenuTool.Tools.AddTool("Headers At Top");

            UltraToolbar toolbar = mGridOptionsToolbarsManager.Toolbars["GridOptions"];
            toolbar.Tools.AddTool("Welding Standard");
            ComboBoxTool standardCombo = mGridOptionsToolbarsManager.Tools["Welding Standard"] as ComboBoxTool;
            Infragistics.Win.ValueList standardList = new Infragistics.Win.ValueList();
            // Each item pairs an enum value with its display text, so assigning the enum to the
            // combo's Value below selects the matching item.
            standardList.ValueListItems.Add(Weld.WeldStandard.AISC, "AISC");
            standardList.ValueListItems.Add(Weld.WeldStandard.ISO, "ISO");
            standardCombo.ValueList = standardList;
            // Only the first model is consulted; the standards of any later models do not affect
            // the initial selection.
            if (struwalkerControl.StruWalkerDocument.Models.Count > 0) {
                mWeldStandard = struwalkerControl.StruWalkerDocument.Models.First<StruWalkerModel>().WeldStandard;
            }
            standardCombo.Value = mWeldStandard;
            // Subscribed after the initial Value is assigned, so seeding the combo does not reach
            // the change handler.
            standardCombo.ToolValueChanged += this.StandardCombo_ToolValueChanged;

            // IsFirstInGroup starts a new group, separating these tools from the ones before them.
            ToolBase undoTool2 = toolbar.Tools.AddTool("Undo");
            undoTool2.InstanceProps.IsFirstInGroup = true;
            toolbar.Tools.AddTool("Redo");

            ToolBase checkTool2 = toolbar.Tools.AddTool("Check");
            checkTool2.InstanceProps.IsFirstInGroup = true;
            toolbar.Tools.AddTool("Fix");
            toolbar.Tools.AddTool("Batch Update");
            toolbar.Tools.AddTool("Weld Sizes");
            toolbar.Tools.AddTool("Calculate Part Order");

            // Typing is skipped in the designer; at run time these types are what UpdateUnits
            // matches to choose Length, Mass and status editors.
            if (!DesignMode) {
                UltraDataBand assemblyBand = mUltraDataSource.Band;
                assemblyBand.Columns["Length"].DataType = typeof(Length);
                assemblyBand.Columns["Width"].DataType = typeof(Length);
                assemblyBand.Columns["Height"].DataType = typeof(Length);
                assemblyBand.Columns["Weight"].DataType = typeof(Mass);

                // Main-part columns come before secondary-part columns, in the same order
                // InsertConnectionRow supplies its fourteen values.
                UltraDataBand joiningBand = mUltraDataSource.Band.ChildBands["Connection"];
                joiningBand.Columns["MainPartLength"].DataType = typeof(Length);
                joiningBand.Columns["MainPartWidth"].DataType = typeof(Length);
                joiningBand.Columns["MainPartHeight"].DataType = typeof(Length);
                joiningBand.Columns["MainPartWeight"].DataType = typeof(Mass);
                joiningBand.Columns["SecondaryPartLength"].DataType = typeof(Length);
                joiningBand.Columns["SecondaryPartWidth"].DataType = typeof(Length);
                joiningBand.Columns["SecondaryPartHeight"].DataType = typeof(Length);
                joiningBand.Columns["SecondaryPartWeight"].DataType = typeof(Mass);

                // The Above and Below column sets describe the same fields for the two sides of
                // the weld.
                UltraDataBand weldBand = mUltraDataSource.Band.ChildBands["Connection"].ChildBands["Weld"];
                // Typed as the status enum so UpdateUnits gives this column the combo editor with
                // the status data filter.
                weldBand.Columns["Status"].DataType = typeof(Weld.WeldStatusEnum);
                weldBand.Columns["History"].DataType = typeof(Weld.WeldHistoryEnum);
                weldBand.Columns["ReferenceText"].DataType = typeof(string);
                weldBand.Columns["Standard"].DataType = typeof(string);

                weldBand.Columns["ShopWeld"].DataType = typeof(bool);
                weldBand.Columns["ElectrodeClassification"].DataType = typeof(Weld.WeldElectrodeClassificationEnum);
                weldBand.Columns["Finish"].DataType = typeof(Weld.WeldFinishEnum);
                weldBand.Columns["NDTInspection"].DataType = typeof(Weld.WeldNDTInspectionEnum);
                weldBand.Columns["RootFace"].DataType = typeof(Length);
                weldBand.Columns["RootOpening"].DataType = typeof(Length);

                weldBand.Columns["AboveWeldType"].DataType = typeof(Weld.WeldTypeEnum);
                weldBand.Columns["AboveSizeDefinition"].DataType = typeof(Weld.WeldSizeDefinitionEnum);
                weldBand.Columns["AboveSize"].DataType = typeof(Length);
                weldBand.Columns["AboveGrooveAngle"].DataType = typeof(double);
                weldBand.Columns["AboveContour"].DataType = typeof(Weld.WeldContourEnum);
                weldBand.Columns["AboveEffectiveThroat"].DataType = typeof(Length);
                weldBand.Columns["AboveWeldProcess"].DataType = typeof(Weld.WeldProcessEnum);
                weldBand.Columns["AboveStitchLength"].DataType = typeof(Length);
                weldBand.Columns["AboveStitchPitch"].DataType = typeof(Length);
                weldBand.Columns["AboveStitchOffset"].DataType = typeof(Length);
                weldBand.Columns["AboveLength"].DataType = typeof(Length);

                weldBand.Columns["BelowWeldType"].DataType = typeof(Weld.WeldTypeEnum);
                weldBand.Columns["BelowSizeDefinition"].DataType = typeof(Weld.WeldSizeDefinitionEnum);
                weldBand.Columns["BelowSize"].DataType = typeof(Length);
                weldBand.Columns["BelowGrooveAngle"].DataType = typeof(double);
                weldBand.Columns["BelowContour"].DataType = typeof(Weld.WeldContourEnum);
                weldBand.Columns["BelowEffectiveThroat"].DataType = typeof(Length);
                weldBand.Columns["BelowWeldProcess"].DataType = typeof(Weld.WeldProcessEnum);
                weldBand.Columns["BelowStitchLength"].DataType = typeof(Length);
                weldBand.Columns["BelowStitchPitch"].DataType = typeof(Length);
                weldBand.Columns["BelowStitchOffset"].DataType = typeof(Length);
                weldBand.Columns["BelowLength"].DataType = typeof(Length);
            }
        }

        /// <summary>
        /// Applies the saved layout, units and filter hooks once the control exists, then refreshes
        /// from the command manager.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            if (!DesignMode) {
                // Restored before units and filter settings so those are applied to the saved
                // bands and columns.
                LoadGridLayout();
                this.UpdateUnits();
                // Re-run on every units change because the editors are rebuilt from the settings
                // current at that moment; the mass filter takes the mass unit by value.
                this.mStruWalkerControl.UnitsChanged += delegate {
                    UpdateUnits();
                };

                // The cast yields null when the grid uses a different filter UI provider, and the
                // menu hooks are then skipped.
                UltraGridFilterUIProvider filterProvider = mGrid.DisplayLayout.Override.FilterUIProvider as UltraGridFilterUIProvider;
                if (filterProvider != null) {
                    filterProvider.AfterMenuPopulate += this.FilterProvider_AfterMenuPopulate;
                    filterProvider.ButtonToolClick += this.FilterProvider_ButtonToolClick;
                }

                mGrid.BeforeRowFilterDropDown += this.Grid_BeforeRowFilterDropDown;

                foreach (UltraGridBand ultraGridBand in mGrid.DisplayLayout.Bands) {
                    foreach (UltraGridColumn ultraGridColumn in ultraGridBand.Columns) {
                        // Filter values are compared with the formatted cell text, so a length
                        // filter matches what the user sees rather than the Length object.
                        ultraGridColumn.FilterComparisonStyle = FilterComparisonStyle.DisplayText;
                    }
                }

            }

            // Invokes the same handler the command manager raises, so whatever it updates is in
            // step before any command has run; this runs in design mode too.
            this.OnCommandEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Points the grid at a new control, rebuilds every row from its document, then clears the
        /// command history and refreshes.
        /// </summary>
        public void Reload(StruWalkerControl struwalkerControl) {
            mStruWalkerControl = struwalkerControl;

            PopulateDataSource();

            // Cleared after repopulating, so undo cannot reach commands recorded against the
            // previous rows.
            mCommandManager.Clear();
            this.OnCommandEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Uses the same file name that LoadGridLayout reads.
        /// </summary>
        public void SaveGridLayout() {
            this.SaveGridLayout("AssemblyWeldingGrid.dat");
        }

        private void LoadGridLayout() {
            this.LoadGridLayout("AssemblyWeldingGrid.dat");

            // Keeps the menu check in step with the loaded layout: checked only when the root
            // band's headers are fixed on top.
            StateButtonTool headersAtTopMenu = mGridOptionsToolbarsManager.Tools["Headers At Top"] as StateButtonTool;
            headersAtTopMenu.Checked = this.mGrid.DisplayLayout.Bands[0].Override.HeaderPlacement == HeaderPlacement.FixedOnTop;
            // Called after the layout is loaded so the restored settings do not override it.
            this.HideChildBandHeaders();
        }

        private void UpdateUnits() {
            // Does nothing while no control is set, leaving the grid's units unchanged.
            if (mStruWalkerControl != null) {
                mGrid.Units = mStruWalkerControl.Units;
                mGrid.ImperialPrecision = mStruWalkerControl.ImperialPrecision;
                mGrid.UnitsOfMass = mStruWalkerControl.UnitsOfMass;

                foreach (UltraGridBand ultraGridBand in mGrid.DisplayLayout.Bands) {
                    foreach (UltraGridColumn ultraGridColumn in ultraGridBand.Columns) {
                        if (ultraGridColumn.DataType == typeof(Length)) {
                            // Each call builds new editors; lengths are formatted with the pattern
                            // "#0.00", and the filter receives the grid itself for its unit
                            // settings.
                            ultraGridColumn.Editor = new EditorWithText();
                            ultraGridColumn.Editor.DataFilter = new LengthEditorDataFilter(mGrid, NumberFormatInfo.CurrentInfo, "#0.00");
                        } else if (ultraGridColumn.DataType == typeof(Mass)) {
                            ultraGridColumn.Editor = new EditorWithText();
                            ultraGridColumn.Editor.DataFilter = new MassEditorDataFilter(mGrid.UnitsOfMass);
                        } else if (ultraGridColumn.DataType == typeof(Weld.WeldStatusEnum)) {
                            ultraGridColumn.Editor = new EditorWithCombo();
                            ultraGridColumn.Editor.DataFilter = new Welding.WeldStatusDataFilter();
                            // The status column keeps no value list, leaving the combo editor and
                            // its data filter to present the value.
                            ultraGridColumn.ValueList = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends connection and weld rows under assemblyRow and fills its summary cells; it only
        /// adds rows, so callers must clear or freshly create the row first or connections will
        /// appear twice.
        /// </summary>
        private void PopulateAssemblyRows(AssemblyWelding assemblyWelding, UltraDataRow assemblyRow) {
            Assembly assembly = assemblyWelding.CurrentAssembly;

            int numberErrors = 0;

            assemblyRow.Tag = assembly;
            foreach (Entity entity in assembly.Entities) {
                if (entity.Type == Entity.ElementType.Weld) {
                    Weld weld = entity as Weld;
                    // The id pair is the connection key; it is compared with the string array
                    // stored in each connection row's Tag.
                    string mainWeldKey = assemblyWelding.GetPartId(weld.MainPart);
                    string secondaryWeldKey = assemblyWelding.GetPartId(weld.SecondaryPart);
                    UltraDataRow jointRow = null;
                    // The key is ordered, so a weld with main part A and secondary B and a weld
                    // with main B and secondary A land on different connection rows, while two
                    // A-to-B welds share one row.
                    foreach (UltraDataRow childJointRow in assemblyRow.GetChildRows("Connection")) {
                        string[] childJointKey = childJointRow.Tag as string[];
                        if (childJointKey[0] == mainWeldKey && childJointKey[1] == secondaryWeldKey) {
                            jointRow = childJointRow;
                            break;
                        }
                    }

                    if (jointRow == null) {
                        jointRow = this.InsertConnectionRow(assemblyWelding, weld.MainPart, weld.SecondaryPart, assemblyRow);
                    }

                    // GetWeldValues must return values in the Weld band's column order; the Tag
                    // lets selection be restored later by Weld object.
                    UltraDataRow weldRow = jointRow.GetChildRows("Weld").Add(AssemblyWelding.GetWeldValues(weld));

                    weldRow.Tag = weld;

                    // Errors of welds with status StatusSpecifiedByAttription are left out: welds
                    // with 2, 0 and 4 errors, the last having that status, give a total of 2.
                    if (weld.Status != Weld.WeldStatusEnum.StatusSpecifiedByAttription) {
                        numberErrors += weld.ErrorCount;
                    }
                }
            }

            // Insert Part Only Records
            List<Entity> templateAssemblyParts = assemblyWelding.GetTemplateAssemblyParts();
            // Every part joined by any weld is struck from the template list; the main part is
            // removed next, so the remaining parts each get a connection row paired with the main
            // part and no weld rows.
            foreach (Entity entity in assembly.Entities) {
                if (entity.Type == Entity.ElementType.Weld) {
                    Weld weld = entity as Weld;
                    templateAssemblyParts.Remove(weld.MainPart);
                    templateAssemblyParts.Remove(weld.SecondaryPart);
                }
            }
            Entity mainPart = assemblyWelding.GetMainPart(assembly);
            templateAssemblyParts.Remove(mainPart);

            foreach (Entity secondaryPart in templateAssemblyParts) {
                InsertConnectionRow(assemblyWelding, mainPart, secondaryPart, assemblyRow);
            }

            // Section type comes from the main part of the assembly being filled.
            assemblyRow.SetCellValue("MainPartSectionType", assemblyWelding.GetPartSectionType(assemblyWelding.GetMainPart(assemblyWelding.CurrentAssembly)));
            assemblyRow.SetCellValue("NumberWeldErrors", numberErrors);
            // Consistent clears the cell, the two inconsistent states show their brief captions,
            // and any other value leaves the cell as it was.
            AssemblyInstance.ConsistencyEnum consistent = assemblyWelding.CheckAssemblyConsistency();
            if (consistent == AssemblyInstance.ConsistencyEnum.Consistent) {
                assemblyRow.SetCellValue("Consistent", null);
            } else if (consistent == AssemblyInstance.ConsistencyEnum.WeldsInconsistent) {
                assemblyRow.SetCellValue("Consistent", StruCadSystemStrings.InconsistentWeldingBriefCaption);
            } else if (consistent == AssemblyInstance.ConsistencyEnum.PartsInconsistent) {
                assemblyRow.SetCellValue("Consistent", StruCadSystemStrings.InconsistentPartsBriefCaption);
            }

            PartOrder model = new PartOrder();
            // A new PartOrder is created for each assembly, and its status string is stored in the
            // cell.
            assemblyRow.SetCellValue("Part Order", model.GetPartOrderStatus(assemblyWelding));
            // Refreshes filters after each assembly so newly added rows are judged by the active
            // filters.
            mGrid.DisplayLayout.RefreshFilters();
        }

        /// <summary>
        /// Adds one connection row holding main then secondary part mark, profile, section type,
        /// length, width, height and weight, and tags it with the id pair that PopulateAssemblyRows
        /// and SetChildRowInfo match on.
        /// </summary>
        private UltraDataRow InsertConnectionRow(AssemblyWelding assemblyWelding, Entity mainPart, Entity secondaryPart, UltraDataRow assemblyRow) {
            TALLENEX.Applications.StruWalker.Controls.Profiles.Profile mainPartProfile = TALLENEX.Applications.StruWalker.Controls.Profiles.Profile.GetEntityProfile(mainPart);
            TALLENEX.Applications.StruWalker.Controls.Profiles.Profile secondaryPartProfile = TALLENEX.Applications.StruWalker.Controls.Profiles.Profile.GetEntityProfile(secondaryPart);
            object[] connectionValues = new object[] {
                assemblyWelding.GetPartMark(mainPart),
                assemblyWelding.GetPartProfile(mainPart),
                assemblyWelding.GetPartSectionType(mainPart),
                assemblyWelding.GetPartLength(mainPart),
                assemblyWelding.GetPartWidth(mainPart),
                assemblyWelding.GetPartHeight(mainPart),
                assemblyWelding.GetPartWeight(mainPart),
                assemblyWelding.GetPartMark(secondaryPart),
                assemblyWelding.GetPartProfile(secondaryPart),
                assemblyWelding.GetPartSectionType(secondaryPart),
                assemblyWelding.GetPartLength(secondaryPart),
                assemblyWelding.GetPartWidth(secondaryPart),
                assemblyWelding.GetPartHeight(secondaryPart),
                assemblyWelding.GetPartWeight(secondaryPart)
            };
            UltraDataRow jointRow = assemblyRow.GetChildRows("Connection").Add(connectionValues);
            jointRow.Tag = new string[] { assemblyWelding.GetPartId(mainPart), assemblyWelding.GetPartId(secondaryPart) };
            return jointRow;
        }

        /// <summary>
        /// Scans the band's data rows for the grid row whose ListObject is this exact data row;
        /// returns null when none matches.
        /// </summary>
        private UltraGridRow FindGridRow(UltraDataRow dataRow, UltraGridBand band) {
            foreach (UltraGridRow assemblyGridRow in mGrid.DisplayLayout.Rows.GetRowEnumerator(GridRowType.DataRow, band, null)) {
                if (assemblyGridRow.ListObject == dataRow) {
                    return assemblyGridRow;
                }
            }

            return null;
        }

        /// <summary>
        /// Records which connection rows are expanded or selected, by their id pair, and which weld
        /// rows are selected, by Weld, before the child rows are discarded.
        /// </summary>
        private void GetChildRowInfo(UltraGridRow assemblyGridRow, List<string[]> expandedConnections, List<string[]> selectedConnections, List<Weld> selectedWelds) {

            // Walks the connection rows as siblings from the first child, then, inside each, walks
            // its weld rows the same way.
            for (UltraGridRow connectionGridRow = assemblyGridRow.GetChild(ChildRow.First); connectionGridRow != null; connectionGridRow = connectionGridRow.GetSibling(SiblingRow.Next, false)) {
                UltraDataRow childDataRow = connectionGridRow.ListObject as UltraDataRow;
                if (connectionGridRow.IsExpanded) {
                    expandedConnections.Add(childDataRow.Tag as string[]);
                }

                if (connectionGridRow.Selected) {
                    selectedConnections.Add(childDataRow.Tag as string[]);
                }

                for (UltraGridRow weldGridRow = connectionGridRow.GetChild(ChildRow.First); weldGridRow != null; weldGridRow = weldGridRow.GetSibling(SiblingRow.Next, false)) {
                    if (weldGridRow.Selected) {
                        UltraDataRow weldDataRow = weldGridRow.ListObject as UltraDataRow;
                        selectedWelds.Add(weldDataRow.Tag as Weld);
                    }
                }
            }

        }

        /// <summary>
        /// Reapplies state saved by GetChildRowInfo to freshly built child rows; connections are
        /// matched by comparing both ids, since the new rows are different objects.
        /// </summary>
        private void SetChildRowInfo(UltraGridRow assemblyGridRow, List<string[]> expandedConnections, List<string[]> selectedConnections, List<Weld> selectedWelds) {

            for (UltraGridRow connectionGridRow = assemblyGridRow.GetChild(ChildRow.First); connectionGridRow != null; connectionGridRow = connectionGridRow.GetSibling(SiblingRow.Next, false)) {
                UltraDataRow childDataRow = connectionGridRow.ListObject as UltraDataRow;
                string[] childJointKey = childDataRow.Tag as string[];
                foreach (string[] jointKey in expandedConnections) {
                    // A connection whose id pair no longer exists is simply not expanded or
                    // selected again.
                    if (childJointKey[0] == jointKey[0] && childJointKey[1] == jointKey[1]) {
                        connectionGridRow.Expanded = true;
                        break;
                    }
                }

                foreach (string[] jointKey in selectedConnections) {
                    if (childJointKey[0] == jointKey[0] && childJointKey[1] == jointKey[1]) {
                        connectionGridRow.Selected = true;
                        break;
                    }
                }

                for (UltraGridRow weldGridRow = connectionGridRow.GetChild(ChildRow.First); weldGridRow != null; weldGridRow = weldGridRow.GetSibling(SiblingRow.Next, false)) {
                    UltraDataRow weldDataRow = weldGridRow.ListObject as UltraDataRow;
                    // Welds are matched with List.Contains on the Weld objects, so only a Weld
                    // equal to one saved earlier regains its selection.
                    if (selectedWelds.Contains(weldDataRow.Tag as Weld)) {
                        weldGridRow.Selected = true;
                    }
                }
            }

        }

        /// <summary>
        /// Rebuilds the given assemblies inside one BeginUpdate/EndUpdate pair, so the grid
        /// repaints once for the whole batch.
        /// </summary>
        public void UpdateAssemblies(IEnumerable<Assembly> assemblies) {
            BoundGrid.BeginUpdate();

            foreach (Assembly assembly in assemblies) {
                AssemblyWelding assemblyWelding = new AssemblyWelding(assembly);
                // Passes false so filtered parents are hidden once after the loop instead of once
                // per assembly.
                this.UpdateAssembly(assemblyWelding, false);
            }

            this.HideFilteredParentRows();

            BoundGrid.EndUpdate(true);
        }

        /// <summary>
        /// Rebuilds the child rows of the row whose tagged assembly is among this assembly's
        /// instances, keeping expansion and selection; an assembly with no row is ignored.
        /// </summary>
        public void UpdateAssembly(AssemblyWelding assemblyWelding, bool hideFilteredParents) {

            UltraDataRow assemblyDataRow = null;
            // No break: if several rows match, the last one wins. Matching through AllInstances
            // lets any instance find the single row kept for its mark.
            foreach (UltraDataRow row in mUltraDataSource.Rows) {
                if (assemblyWelding.AllInstances.Contains(row.Tag as Assembly)) {
                    assemblyDataRow = row;
                }
            }

            if (assemblyDataRow != null) {
                UltraGridRow assemblyGridRow = this.FindGridRow(assemblyDataRow, mGrid.DisplayLayout.Bands["Assembly"]);

                List<string[]> expandedConnections = new List<string[]>();
                List<string[]> selectedConnections = new List<string[]>();
                List<Weld> selectedWelds = new List<Weld>();
                // State must be captured before the clear below discards the grid's child rows.
                this.GetChildRowInfo(assemblyGridRow, expandedConnections, selectedConnections, selectedWelds);

                // Needed because PopulateAssemblyRows only appends rows.
                assemblyDataRow.GetChildRows("Connection").Clear();
                this.PopulateAssemblyRows(assemblyWelding, assemblyDataRow);
                // Restores state on the grid row found before the rebuild, whose child rows now
                // reflect the new data.
                this.SetChildRowInfo(assemblyGridRow, expandedConnections, selectedConnections, selectedWelds);

                if (hideFilteredParents) {
                    this.HideFilteredParentRows();
                }
            }
        }

        /// <summary>
        /// Rebuilds every row from all models, keeping one row per assembly mark, then reapplies
        /// the hide options.
        /// </summary>
        public void PopulateDataSource() {
            // Sets the status editor on the grid's Weld band directly, as UpdateUnits does for
            // columns typed with the status enum.
            mGrid.DisplayLayout.Bands["Weld"].Columns["Status"].Editor = new EditorWithCombo() { DataFilter = new Welding.WeldStatusDataFilter() };

            Dictionary<string, Assembly> uniqueAssemblies = new Dictionary<string, Assembly>();

            mUltraDataSource.Rows.Clear();
            foreach (StruWalkerModel model in mStruWalkerControl.StruWalkerDocument.Models) {
                foreach (Assembly assembly in model.Assemblies) {
                    AssemblyWelding assemblyWelding = new AssemblyWelding(assembly);
                    // Assemblies without a mark are skipped, and the first assembly seen for a
                    // mark wins: if two models each hold mark A, only the first model's assembly
                    // gets a row.
                    if (assemblyWelding.AssemblyMark != null && !uniqueAssemblies.ContainsKey(assemblyWelding.AssemblyMark)) {
                        Assembly uniqueAssembly = assemblyWelding.CurrentAssembly;

                        // Order must match the root band's columns: mark, count, length, width,
                        // height, weight.
                        object[] assemblyValues = new object[]
                        {
                            assemblyWelding.AssemblyMark,
                            assemblyWelding.AssemblyCount,
                            assemblyWelding.AssemblyLength,
                            assemblyWelding.AssemblyWidth,
                            assemblyWelding.AssemblyHeight,
                            assemblyWelding.AssemblyWeight
                        };

                        uniqueAssemblies.Add(assemblyWelding.AssemblyMark, uniqueAssembly);
                        UltraDataRow assemblyRow = mUltraDataSource.Rows.Add(assemblyValues);

                        // The tagged assembly is what UpdateAssembly later looks for among an
                        // assembly's instances.
                        assemblyRow.Tag = uniqueAssembly;
                        this.PopulateAssemblyRows(assemblyWelding, assemblyRow);
                    }
                }
            }

            StateButtonTool hideOnePartAssembliesMenu = mGridOptionsToolbarsManager.Tools["Hide One Part Assemblies"] as StateButtonTool;
            // The menu's checked state is reapplied because the rows were just recreated.
            this.HideOnePartAssemblies(hideOnePartAssembliesMenu.Checked);
            this.HideFilteredParentRows();
        }

        /// <summary>
        /// Applies the hidden flag only to top-level rows with a single child band that has no
        /// rows, i.e. assemblies with no welds and no template part besides the main part;
        /// unchecking unhides only those rows.
        /// </summary>
        private void HideOnePartAssemblies(bool hidden) {
            foreach(UltraGridRow assemblyGridRow in mGrid.Rows) {
                if(assemblyGridRow.ChildBands.Count == 1 && assemblyGridRow.ChildBands[0].Rows.Count == 0) {
                    assemblyGridRow.Hidden = hidden;
                }
            }
        }
    }
}

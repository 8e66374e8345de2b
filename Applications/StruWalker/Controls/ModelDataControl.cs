using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.StruCad;

using TALLENEX.Applications.StruWalker.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using System.IO;
using Body = TALLENEX.Applications.StruWalker.Controls.StruWalkerModel.Body;

namespace TALLENEX.Applications.StruWalker.Controls {
    /// <summary>
    /// Embeddable modeldata component for the StruWalker utility. This component utilises
    /// various Infragistics UltraWinGrid features and as such requires Infragistics UltraWinGrid
    /// components installed as well in the current working directory of the owner application.
    /// 
    /// The software embeds this component by way of an UltraDockableWindow DockArea inside
    /// its own application. The StruWalker middleware component routes notifications to
    /// this component's interface, thereby modern applications can integration this component
    /// by:
    /// 
    /// 1. Deploying their program with all required AC and Infragistics UltraWinGrid dlls.
    /// 2. Instanciate this software with a reference to the StruWalkerControl object
    ///    as instantiated by their program.
    /// 3. Add this component to a UI location.
    /// </summary>
    public partial class ModelDataControl : ACGridOptionsControl {

        /// <summary>
        /// See public property.
        /// </summary>
        private HashSet<String> mEditableAttributeKeys = new HashSet<string>() { "FileAttachments" };

        /// <summary>
        /// Internal bool used to suppressed the cross comunication feature in UpdateGrid.
        /// </summary>
        bool mSelectionChanging = false;
        
        /// <summary>
        /// A mapping where the keys are the attributes present in the current grid and the
        /// values are the grids column key. This data structure servers both as a means to
        /// incase the columns are in a different order from the ordered enumerable of attribute
        /// defintiion objects that are passed as argument to PopulateGridRows, but also a
        /// the data structure where the object array representing the current entity values
        /// are keyes by its attribut definition instead of the column keys. This is required
        /// for UpdateGrid.UpdateGridRows to support propagation, where child column values
        /// are updated via the parent styled column.
        /// </summary>
        Dictionary<AttributeDefinition, string> mAttributeColumnMap;

        /// <summary>
        /// Filled only while a hierarchical grid is being populated, and set back to null once
        /// binding is done. PopulateGridRows looks up every listed entity here.
        /// </summary>
        Dictionary<Entity, List<Entity>> mChildEntitiesMap;
        /// <summary>
        /// Rebuilt by BuildChildAssembliesMap on each hierarchical population. The PopulateGridRows
        /// overloads index it by every assembly they are given.
        /// </summary>
        Dictionary<Assembly, List<Assembly>> mChildAssembliesMap;

        /// <summary>
        /// Flat lists rows filtered by the View selection. Hierarchical nests children under
        /// parents and ignores that selection.
        /// </summary>
        enum GridViewMode {
            Flat,
            Hierarchical
        }

        /// <summary>
        /// Honoured only in flat mode. HierarchicalTool_ToolClick disables these menu items while
        /// hierarchical mode is on.
        /// </summary>
        enum GridViewSelection {
            All,
            Assemblies,
            TopAssemblies,
            SubAssemblies,
            Entities
        }

        GridViewMode mGridViewMode = GridViewMode.Flat;

        /// <summary>
        /// Reference to the related Walker control.
        /// </summary>
        private StruWalkerControl mStruWalkerControl;

        GridViewSelection currentGridViewSelection = GridViewSelection.All;

        GridViewSelection CurrentGridViewSelection {
            get { return currentGridViewSelection; }
            set { currentGridViewSelection = value; }
        }

        /// <summary>
        /// Key of the column last edited in the grid.
        /// </summary>
        private string mEditedColumnKey;

        /// <summary>Main Constructor.</summary>
        public ModelDataControl() {
            InitializeComponent();

            // Has to follow InitializeComponent, because the tools are added to the toolbars
            // managers and popup menu that it sets up.
            AddGridOptionsTool();

            // The Before handler turns off the grid's own header localisation, and the After
            // handler writes captions from the column's attribute definition instead.
            this.mUltraGrid.BeforeColumnHeaderLocalisation += this.UltraGrid_BeforeColumnHeaderLocalisation;
            this.mUltraGrid.AfterColumnHeaderLocalisation += UltraGrid_AfterColumnHeaderLocalisation;
        }

        /// <summary>
        /// Looks first at the parent form, then at that form's owner, which covers the control
        /// floating in its own window. If neither implements IStruWalkerFormInterface, an exception
        /// is thrown.
        /// </summary>
        protected TALLENEX.Applications.StruWalker.IStruWalkerFormInterface StruWalkerForm {
            get {
                if (this.ParentForm is IStruWalkerFormInterface)
                    return this.ParentForm as IStruWalkerFormInterface;

                if (this.ParentForm.Owner is IStruWalkerFormInterface)
                    return this.ParentForm.Owner as IStruWalkerFormInterface;

                if (this.ParentForm is FloatingWindowContainer) {
                    if (this.ParentForm.Owner is IStruWalkerFormInterface)
                        return this.ParentForm.Owner as IStruWalkerFormInterface;
                }
                throw new System.Exception("Cannot find the main StruWalker form, where has it gone?");
            }
        }

        /// <summary>Sets the units for the grid control and displays.</summary>
        public UnitsOfMeasurement GridUnits {
            // Changing units switches which editor Length columns use, so the editor setup is run
            // again.
            set {
                this.mUltraGrid.Units = value;
                SetEditorControls();
            }
        }

        /// <summary>Sets the units of mass for the grid control and displays.</summary>
        public UnitsOfMass GridUnitsOfMass {
            set {
                this.mUltraGrid.UnitsOfMass = value;
            }
        }

        /// <summary>Sets the units of area for the grid control and displays.</summary>
        public UnitsOfArea GridUnitsOfArea {
            set {
                this.mUltraGrid.UnitsOfArea = value;
            }
        }

        /// <summary>Sets the imperial precision for the modeldata display.</summary>
        public int ImperialPrecision {
            set {
                this.mUltraGrid.ImperialPrecision = value;
            }
        }

        /// <summary>Interface to facilitate setting up its own end user formatting conditional styles (such as Gallery gradings band colourizing for cases).</summary>
        public IUnitsProvider UnitsProvider {
            get { return this.mUltraGrid; }
        }
                
        # region Implement UI 
        
        public bool FullScreen {
            get { return mFullScreen; }
            set { mFullScreen = value; }
        }

        bool mFullScreen = false;
        Form mFullScreenForm = null;
        Control mPreviousParent = null;
        # endregion 

        /// <summary>
        /// Handlers and the key mappings are attached here rather than in the constructor, and only
        /// outside design mode. A control has no ParentForm until it is sited, and
        /// SetStruWalkerControl resolves the walker control through ParentForm.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            if (!DesignMode) {

                if (mStruWalkerControl == null) {
                    SetStruWalkerControl();
                }

                // Subscribe to the UltraGrid's selection change event.
                this.mUltraGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(UltraGrid_AfterSelectChange);

                // Subscribe to the UltraGrid's BeforeEnterEditMode and AfterEnterEditMode events.
                this.mUltraGrid.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(UltraGrid_BeforeEnterEditMode);
                this.mUltraGrid.AfterEnterEditMode += new EventHandler(UltraGrid_AfterEnterEditMode);

                // Subscribe to the UltraGrid's BeforeExitEditMode event.
                this.mUltraGrid.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(UltraGrid_BeforeExitEditMode);

                // Subscribe to the View menu dropdown.
                this.mGridOptionsToolbarsManager.Tools["View"].BeforeToolDropdown += new BeforeToolDropdownEventHandler(ModelDataControl_BeforeToolDropdown);
                
                this.mUltraGrid.AfterExitEditMode += new EventHandler(UltraGrid_AfterExitEditMode);

                // Append keyboard actions to catch the return key.
                Infragistics.Win.UltraWinGrid.GridKeyActionMapping gridKeyActionMapping = new Infragistics.Win.UltraWinGrid.GridKeyActionMapping(
                        Keys.Return,
                        Infragistics.Win.UltraWinGrid.UltraGridAction.BelowCell,
                        0,
                        Infragistics.Win.UltraWinGrid.UltraGridState.InEdit,
                        Infragistics.Win.SpecialKeys.All,
                        0);
                // Return while a cell is in edit mode moves to the cell below. SpecialKeys.All as
                // the disallowed set means the mapping applies only when no Shift, Ctrl or Alt is
                // held.
                this.mUltraGrid.KeyActionMappings.Add(gridKeyActionMapping);

                gridKeyActionMapping = new Infragistics.Win.UltraWinGrid.GridKeyActionMapping(
                        Keys.Return,
                        Infragistics.Win.UltraWinGrid.UltraGridAction.BelowCell,
                        0,
                        Infragistics.Win.UltraWinGrid.UltraGridState.InEdit,
                        Infragistics.Win.SpecialKeys.All,
                        0);
                this.mUltraGrid.KeyActionMappings.Add(gridKeyActionMapping);
            }
        }

        protected IEnumerable<StruWalkerModel> GetAllModels() {
            return mStruWalkerControl.StruWalkerDocument.Models.AsEnumerable();
        }

        protected IEnumerable<Entity> GetAllEntities() {
            IEnumerable<Entity> entities = Enumerable.Empty<Entity>();

            if (mGridViewMode == GridViewMode.Flat) {
                // In flat mode, entities appear only for All or Entities. Choosing any assembly
                // filter yields no entity rows. Hierarchical mode always takes every entity,
                // because the tree needs them all.
                if (CurrentGridViewSelection == GridViewSelection.All || CurrentGridViewSelection == GridViewSelection.Entities) {
                    entities = mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities);
                }
            } else {
                entities = mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities);
            }

            return entities;
        }

        protected IEnumerable<Assembly> GetAllAssemblies() {
            IEnumerable<Assembly> assemblies = Enumerable.Empty<Assembly>();
            IEnumerable<Assembly> allAssemblies = mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Assemblies);

            if (mGridViewMode == GridViewMode.Flat) {
                if (CurrentGridViewSelection == GridViewSelection.All || CurrentGridViewSelection == GridViewSelection.Assemblies) {
                    assemblies = allAssemblies;
                } else if (CurrentGridViewSelection == GridViewSelection.TopAssemblies) {
                    // Top assemblies are those with no ParentAssembly, and sub assemblies are
                    // those that have one. Choosing Entities gives no assembly rows.
                    assemblies = allAssemblies.Where(x => x.ParentAssembly == null);
                } else if (CurrentGridViewSelection == GridViewSelection.SubAssemblies) {
                    assemblies = allAssemblies.Where(x => x.ParentAssembly != null);
                }
            } else {
                assemblies = allAssemblies;
            }

            return assemblies;
        }

        protected IEnumerable<AttributeDefinition> GetAllAttributes() {
            return mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.AttributeDefinitions);
        }

        protected IEnumerable<AttributeDefinition> GetAllUniqueAttributes() {
            // Attributes that occur in several models collapse to one column through
            // AttributeEqualityComparer, and the first occurrence is kept. The query is deferred,
            // so each enumeration reads the models again, in the same order.
            return mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.AttributeDefinitions).Distinct(new AttributeEqualityComparer());
        }

        # region Controlling the display of the grid and how the entities are processed.

        /// <summary>Refresh the grid with entity data.</summary>
        public void RefreshGrid() {
            IEnumerable<StruWalkerModel> models = GetAllModels();
            PopulateGrid(models);

            SetEditorControls();
        }

        /// <summary>
        /// In a flat view, it would make sense to hide rows of unselected entities in the bound grid when a selection has occured.
        /// </summary>
        private void ShowHideGridRowsBasedOnSelection() {
            IEnumerable<StruWalkerModel> models = GetAllModels();
            // mSelectionChanging stops this from running again while the grid's own selection
            // handler is pushing a selection to the document, and stops the grid selection change
            // made below from being sent back.
            if (mSelectionChanging || models.Count() == 0) {
                return;
            }
            mSelectionChanging = true;
            List<UltraGridRow> rowsToSelect = new List<UltraGridRow>();
            HashSet<Entity> selectedEntities = new HashSet<Entity>(models.SelectMany(model => model.GetSelectedEntities()));

            mUltraGrid.ActiveRow = null;
            // With nothing selected in the document, every data row is shown again instead of
            // being filtered.
            if (selectedEntities.Count == 0) {
                foreach (UltraGridRow row in mUltraGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null)) {
                    row.Hidden = false;
                }
            } else {
                foreach (UltraGridRow row in mUltraGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null)) {
                    object target = GetTagTarget(row.ListObject as UltraDataRow);

                    bool showRow = false;

                    if (target is Entity) {
                        Entity entity = (Entity)target;
                        showRow = selectedEntities.Contains(entity);
                    } else if (target is Assembly) {
                        Assembly assembly = (Assembly)target;
                        // An assembly row is shown only when all of its entities are selected. For
                        // example, an assembly of {A, B} is shown with A and B selected and hidden
                        // with only A. The Count check hides assemblies with no entities, since
                        // every set is a superset of the empty set.
                        showRow = selectedEntities.IsSupersetOf(assembly.Entities) && assembly.Entities.Count != 0;
                    } else {
                        // Every row gets a tag in PopulateGridRows. A row whose tag target is
                        // neither an Entity nor an Assembly, including one whose weak target has
                        // been collected, throws here.
                        throw new InvalidOperationException("Grid row does not reference an entity or an assembly.");
                    }

                    row.Hidden = !showRow;
                    if (showRow) {
                        rowsToSelect.Add(row);

                        // Ancestors of a visible row are unhidden as well; otherwise a matching
                        // child would stay out of sight inside a hidden parent.
                        for (UltraGridRow parentRow = row.ParentRow; parentRow != null; parentRow = parentRow.ParentRow) {
                            parentRow.Hidden = false;
                        }
                    }
                }
            }
            // The grid selection is rebuilt to match the rows left visible. Rows are added one
            // band at a time.
            mUltraGrid.Selected.Rows.Clear();

            var byBand = from x in rowsToSelect group x by x.Band into bandGroup select bandGroup;
            foreach (var band in byBand) {
                mUltraGrid.Selected.Rows.AddRange(band.ToArray());
            }

            mSelectionChanging = false;
        }

        /// <summary>
        /// A convenience routine that converts a list of entites into mapping of entities and child entities (this is a one directional map, i.e. child entities cannot get back parents).
        /// </summary>
        /// <param name="entities">Entity enumerable.</param>
        public void BuildChildEntityMap(List<Entity> entities) {
            // Every entity gets an entry, even one with no children. This lets PopulateGridRows
            // index the map for any listed entity without a missing-key check.
            mChildEntitiesMap = new Dictionary<Entity, List<Entity>>();
            for (int i = 0; i < entities.Count; i++) {
                mChildEntitiesMap[entities[i]] = new List<Entity>();
            }
            foreach (var entity in entities) {
                if (entity.ParentEntity != null) {
                    // A parent entity has to be in the same list. A parent that is not listed has
                    // no key and throws KeyNotFoundException.
                    mChildEntitiesMap[entity.ParentEntity].Add(entity);
                }
            }
        }

        /// <summary>
        /// A convenience routine that converts a list of assemblies into mapping of assemblies and child assemblies (this is a one directional map, i.e. child assemblies cannot get back parents).
        /// </summary>
        /// <param name="assemblies">Assembly list.</param>
        private void BuildChildAssembliesMap(List<Assembly> assemblies) {
            mChildAssembliesMap = new Dictionary<Assembly, List<Assembly>>();
            for (int i = 0; i < assemblies.Count; i++) {
                mChildAssembliesMap[assemblies[i]] = new List<Assembly>();
            }
            foreach (var assembly in assemblies) {
                if (assembly.ParentAssembly != null) {
                    // Same rule as the entity map: the parent assembly has to be in the list, or
                    // the lookup throws.
                    mChildAssembliesMap[assembly.ParentAssembly].Add(assembly);
                }
            }
        }

        # endregion

        # region Infragistics Grid Management

        /// <summary>
        /// Remove all sources of an entity display from the ultragrid, so that block entity change is available for processing (as attributes are changed during this period).
        /// </summary>
        private void UnloadGrid() {
            // With no data source, the grid shows no rows and no longer holds references to entity
            // values while they change.
            this.mUltraGrid.DataSource = null;
        }

        /// <summary>
        /// Populate the display grid with data pertaining to the supplied entities.
        /// </summary>
        /// <param name="models">The models to process into grid data.</param>
        private void PopulateGrid(IEnumerable<StruWalkerModel> models) {
            // No uploaded entities count implies uloading with nothing to display.
            if (models.Count() == 0) {
                // An empty document leaves the grid unbound instead of showing an empty layout.
                UnloadGrid();
                return;
            }

            // Clears bands and columns left from the previous binding, for example child bands
            // from an earlier hierarchical view, before the new data source is bound.
            this.mUltraGrid.DisplayLayout.ResetBands();

            IEnumerable<Entity> entities = GetAllEntities();
            IEnumerable<Assembly> assemblies = GetAllAssemblies();

            IEnumerable<AttributeDefinition> attributes = GetAllUniqueAttributes();
            
            UltraDataSource dataSource = new UltraDataSource();

            // Construct an attribute column map and caption/styling map.
            mAttributeColumnMap = new Dictionary<AttributeDefinition, string>(new AttributeEqualityComparer());

            // Legacy issue, grid no longer shows project name as caption, so create a group by row caption mask to true it.
            this.mUltraGrid.DisplayLayout.Bands[0].Override.GroupByRowDescriptionMask = "[caption] : [value] ([count] [count," + TALLENEX.Shared.StruCad.StruCadSystemStrings.ItemsCaption + "," + TALLENEX.Shared.StruCad.StruCadSystemStrings.ItemCaption + "," + TALLENEX.Shared.StruCad.StruCadSystemStrings.ItemsCaption + "])";

            // Populate columns first.
            PopulateBandColumns(attributes, dataSource.Band);

            if (mGridViewMode == GridViewMode.Flat) {

                // Populate rows with flat model.
                PopulateGridRows(dataSource.Rows, attributes, entities, assemblies, false, true);
            } else {

                // Prepare data to populate the grid in an hierarchical data format.
                BuildChildEntityMap(entities.ToList());
                // Both maps are needed before PopulateGridRows recurses, because it indexes them
                // for every entity and assembly it writes.
                BuildChildAssembliesMap(assemblies.ToList());
                HashSet<Entity> entitesPartOfAssemblies = new HashSet<Entity>();

                // Collects the entities that belong directly to any assembly at any level, because
                // assemblies holds every assembly.
                entitesPartOfAssemblies.UnionWith(assemblies.SelectMany(x => x.Entities));

                IEnumerable<Entity> topLevelEntities = entities.Where(x => x.ParentEntity == null);
                IEnumerable<Assembly> topLevelAssemblies = assemblies.Where(x => x.ParentAssembly == null);
                // A root entity that belongs to an assembly is left off the top level, because it
                // already appears as a child row under that assembly.
                topLevelEntities = topLevelEntities.Where(x => !entitesPartOfAssemblies.Contains(x));

                // Populate hierarchical model, if requested.
                PopulateGridRows(dataSource.Rows, attributes, topLevelEntities, topLevelAssemblies, true, true);
            }

            // Hooked before binding, so edits committed from the first edit onward are written
            // back to the model.
            dataSource.RowEndEdit += new RowEndEditEventHandler(GridDataSource_RowEndEdit);
            this.mUltraGrid.DataSource = dataSource;
            
            // Runs after binding, because it works on the grid bands created from the data source.
            // The attribute list is enumerated in the same order used for the column keys.
            UpdateGridDisplayLayout(models, attributes.ToList());
           
            // The column and entity maps are valid only while rows are being built, and are
            // dropped here.
            mAttributeColumnMap = null;
            mChildEntitiesMap = null;
            this.mUltraGrid.FormatColumns();

            // Re-applies the document's current selection to the rows just built.
            ShowHideGridRowsBasedOnSelection();
            // Captions are produced by UltraGrid_AfterColumnHeaderLocalisation from each column's
            // attribute tag.
            this.mUltraGrid.LocaliseColumnHeader();
        }

        /// <summary>
        /// Update the grid with a new attribute, created by duplicating and renaming an existing.
        /// </summary>
        /// <param name="models"></param>
        /// <param name="attributeDefinition"></param>
        private void PopulateGrid_DuplicateRenameAttribute(IEnumerable<StruWalkerModel> models, AttributeDefinition attributeDefinition) {
            // Adds one column to the existing data source instead of rebuilding it, so rows,
            // expansion and selection are kept.
            UltraDataSource dataSource = this.mUltraGrid.DataSource as UltraDataSource;

            // Duplicate the attribute and return the column index for use in populating the grid rows.
            string newColumnIndex = PopulateBandColumns_DuplicateRenameAttribute(attributeDefinition, dataSource.Band);

            if (mGridViewMode == GridViewMode.Flat) {

                // Populate rows with flat model.
                PopulateGridRows_DuplicateRenameAttribute(dataSource.Rows, attributeDefinition, false, newColumnIndex);
            } else {

                // Populate hierarchical model, if requested.
                PopulateGridRows_DuplicateRenameAttribute(dataSource.Rows, attributeDefinition, true, newColumnIndex);
            }

            // Update the new column with its display layout.
            UpdateGridDisplayLayout_DuplicateRenameAttribute(models, attributeDefinition, newColumnIndex);

            this.mUltraGrid.FormatColumns();

            this.mUltraGrid.LocaliseColumnHeader();
        }

        /// <summary>
        /// Update the display layout for all bands with column formatting.
        /// </summary>
        /// <param name="models"></param>
        /// <param name="attributes"></param>
        private void UpdateGridDisplayLayout(IEnumerable<StruWalkerModel> models, List<AttributeDefinition> attributes) {
            bool allowRowFiltering = FilterColumnsEnabled;
            // If any one model has DataValidityUncertain set, the header of every unit-typed
            // column is coloured orange-red and given the warning tooltip.
            bool showWarningForAllColumns = models.Where(model => model.DataValidityUncertain).Count() > 0;

            // Append the respective attribute to each column.
            foreach (UltraGridBand band in this.mUltraGrid.DisplayLayout.Bands) {
                int count = 0;
                foreach (UltraGridColumn column in band.Columns) {
                    // Pairs grid columns with attributes by position. This works because
                    // PopulateBandColumns keyed columns "0", "1", ... in the same attribute order.
                    // Columns past the list, such as duplicated attributes appended later, get
                    // only the filtering and warning settings below.
                    if (count < attributes.Count) {
                        AttributeDefinition attribute = attributes[count++];
                        // Weak references let the grid point at definitions without keeping them
                        // alive. GetTagTarget returns null once a target is gone.
                        column.Tag = new WeakReference(attribute);

                        switch (attribute.Key) {
                            case "Mark":
                                column.SortComparer = new MarkSorter();
                                break;
                        }

                        // Clicking a read-only cell selects the whole row instead of trying to
                        // enter edit mode.
                        if (column.IsReadOnly) {
                            column.CellClickAction = CellClickAction.RowSelect;
                        }

                        if (column.DataType == typeof(FileListAttribute)) {
                            column.EditorComponent = this.mFileAttributeTextBox;
                        }
                    }

                    column.AllowRowFiltering = (allowRowFiltering) ? DefaultableBoolean.True : DefaultableBoolean.False;
                    if (showWarningForAllColumns && (typeof(IUnit)).IsAssignableFrom(column.DataType)) {
                        column.Header.Appearance.BackColor = Color.OrangeRed;
                        column.Header.ToolTipText = TALLENEX.Shared.StruCad.StruCadSystemStrings.DataValidityUncertainCaption;
                    }

                }
            }

            // Runs after the tags and the Mark comparer have been assigned, so the sorters see the
            // final column setup.
            this.mUltraGrid.AssignGridColumnSorters();

            // We only ever allow one row scroll region.
            this.mUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }        

        /// <summary>
        /// Update specific columns for the new duplicated and renamed attribute with its display layout.
        /// </summary>
        /// <param name="models"></param>
        /// <param name="attributeDefinition"></param>
        /// <param name="columnName"></param>
        private void UpdateGridDisplayLayout_DuplicateRenameAttribute(IEnumerable<StruWalkerModel> models, AttributeDefinition attributeDefinition, string columnName) {
            bool allowRowFiltering = FilterColumnsEnabled;
            bool showWarningForAllColumns = models.Where(model => model.DataValidityUncertain).Count() > 0;

            // Append the respective new attribute column.
            foreach (UltraGridBand band in this.mUltraGrid.DisplayLayout.Bands) {

                // The new column is looked up by key in every grid band. The key is the one
                // returned when the column was added to the root data band.
                UltraGridColumn column = band.Columns[columnName];
                column.Tag = new WeakReference(attributeDefinition);

                if (column.IsReadOnly) {
                    column.CellClickAction = CellClickAction.RowSelect;
                }

                column.AllowRowFiltering = (allowRowFiltering) ? DefaultableBoolean.True : DefaultableBoolean.False;
                if (showWarningForAllColumns && (typeof(IUnit)).IsAssignableFrom(column.DataType)) {
                    column.Header.Appearance.BackColor = Color.OrangeRed;
                    column.Header.ToolTipText = TALLENEX.Shared.StruCad.StruCadSystemStrings.DataValidityUncertainCaption;
                }

                // fix sort for the new attribute columns

                column.SortComparer = new GridColumnSorter();

                // Write the caption name for the newly duplicated and renamed attributes as per the attribute key, as the attrib def Name was not being picked-up.
                if (attributeDefinition.Key != null && attributeDefinition.Key.Length > 3) {
                    // Keys starting with "EUA" are user attributes and show their Name. Any other
                    // key is looked up as key + "Caption", so "Mark" reads the "MarkCaption"
                    // string if it exists and otherwise falls back to Name. Keys of three
                    // characters or fewer always use Name.
                    if (attributeDefinition.Key.Substring(0, 3) == "EUA") {
                        column.Header.Caption = attributeDefinition.Name;
                    } else {
                        column.Header.Caption = SystemStringHandler.StringExists(attributeDefinition.Key + "Caption") ? SystemStringHandler.GetString(attributeDefinition.Key + "Caption") : attributeDefinition.Name;
                    }
                } else {
                    column.Header.Caption = attributeDefinition.Name;
                }

                // append units to column name, if in UltraGrid.

                string units = mUltraGrid.GetColumnUnits(column);
                if (!string.IsNullOrEmpty(units)) {
                    column.Header.Caption = column.Header.Caption + " (" + units + ")";
                }
            }
        }

        /// <summary>
        /// Set up the editor controls as per the grid status.
        /// </summary>
        private void SetEditorControls() {
            
            // Set headers or columns that need specific control editor controls
            foreach (UltraGridBand band in this.mUltraGrid.DisplayLayout.Bands) {
                foreach (UltraGridColumn column in band.Columns) {

                    if (column.DataType == typeof(FileListAttribute)) {
                        // File and link lists are edited only through their dropdown editors.
                        // ActivateOnly lets the cell become active without taking typed text.
                        column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                        column.CellActivation = Activation.ActivateOnly;
                        column.EditorComponent = this.mFileAttributeTextBox;

                    } else if (column.DataType == typeof(LinkListAttribute)) {
                        column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                        column.CellActivation = Activation.ActivateOnly;
                        column.EditorComponent = this.mLinkAttributeTextBox;

                    } else if (column.DataType == typeof(Length) && mUltraGrid.Units == UnitsOfMeasurement.Imperial) {
                        column.CellDisplayStyle = CellDisplayStyle.FullEditorDisplay;
                        column.EditorComponent = this.mImperialControlContainerEditor;
                    }
                }
            }
        }

        /// <summary>
        /// Utility routine to translate the entity information to grid element. This method is recursive, with child/parent
        /// entities represnted as child/parent rows.
        /// </summary>
        /// <param name="rows">Parent rows to add the new child data rows to.</param>
        /// <param name="attributes">List of attributes, used to query element objects and set matching columns.</param>
        /// <param name="entities">Entities to process into data display.</param>
        private void PopulateGridRows(UltraDataRowsCollection rows, IEnumerable<AttributeDefinition> attributes, IEnumerable<Entity> entities, IEnumerable<Assembly> assemblies, bool createChildRows, bool assignTags) {
            // Either collection may be null. The assembly branch passes null assemblies when it
            // recurses into entities.
            if (entities != null) {
                foreach (var entity in entities) {
                    UltraDataRow row = rows.Add();
                    foreach (var attribute in attributes) {
                        object value;
                        entity.GetAttribute(attribute, out value); // no need to worry about the return value, all attributes exist
                        // A null value leaves the cell unset, so entities without the attribute
                        // show an empty cell.
                        if (value != null) {
                            row[mAttributeColumnMap[attribute]] = value;
                        }
                    }

                    if (assignTags) {
                        // Rows hold weak references. Selection, hover and edit handlers get the
                        // entity back from here.
                        row.Tag = new WeakReference(entity);
                    }
                    // need to test if child entities first
                    if (createChildRows) {
                        var childEntities = mChildEntitiesMap[entity];
                        if (childEntities.Count > 0) {
                            // All rows of a band share one child band. It is created, with its
                            // columns, only for the first row that has children. Later rows reuse
                            // it.
                            if (row.Band.ChildBands.Count == 0) {
                                // if no child bands exists, create it
                                UltraDataBand childBand = row.Band.ChildBands.Add(row.Band.Key + 0);
                                PopulateBandColumns(attributes, childBand);
                            }
                            // Index 0 is the only child band, because one is never added when one
                            // already exists.
                            var childRows = row.GetChildRows(0);
                            PopulateGridRows(childRows, attributes, childEntities, null, createChildRows, assignTags);
                        }
                    }
                }
            }

            if (assemblies != null) {
                foreach (var assembly in assemblies) {
                    UltraDataRow row = rows.Add();

                    foreach (var attribute in attributes) {
                        object value;
                        assembly.Attributes.TryGetValue(attribute, out value);
                        if (value != null) {
                            row[mAttributeColumnMap[attribute]] = value;
                        }
                    }
                    if (assignTags) {
                        row.Tag = new WeakReference(assembly);
                    }

                    if (createChildRows) {
                        // Every assembly row gets a child band, even with no children, so its
                        // children can be added below it.
                        if (row.Band.ChildBands.Count == 0) {
                            // if no child bands exists, create it
                            UltraDataBand childBand = row.Band.ChildBands.Add(row.Band.Key + 0);
                            PopulateBandColumns(attributes, childBand);
                        }
                        var childRows = row.GetChildRows(0);
                        var childAssemblies = mChildAssembliesMap[assembly];
                        if (childAssemblies.Count > 0) {
                            // The five-argument overload takes assemblies only, so child
                            // assemblies are written before the assembly's own entities.
                            PopulateGridRows(childRows, attributes, childAssemblies, createChildRows, assignTags);
                        }
                        // Only the assembly's root entities are listed directly. Their child
                        // entities come through mChildEntitiesMap during recursion.
                        PopulateGridRows(childRows, attributes, assembly.Entities.Where(entity => entity.ParentEntity == null), null, createChildRows, assignTags);
                    }
                }
            }
        }
        /// <summary>
        /// Utility method to update grid rows based on attributes with supplied column index to implement
        /// a duplicated and renamed attribute that was previously populated. Method is recursive, with child rows
        /// representing children entities/assemblies.
        /// </summary>
        /// <param name="rows">Parent rows to add the new child data rows to.</param>
        /// <param name="attributeDefinition">The attribute used to query element objects.</param>
        /// <param name="createChildRows">Boolean to update child rows with attributes.</param>
        /// <param name="columnIndex">Column index for the new duplicated and renamed attribute previously created in the bands and columns.</param>
        private void PopulateGridRows_DuplicateRenameAttribute(UltraDataRowsCollection rows, AttributeDefinition attributeDefinition, bool createChildRows, string columnIndex) {

            // Iterate over rows and populate the new attributes as per the tag type (entity or assembly).
            foreach (UltraDataRow row in rows) {
                bool hasChildren = false;
                object value = null;
                // Every row is expected to carry a WeakReference tag. If the target has been
                // collected, value stays null and hasChildren false, so the row and its subtree
                // are skipped.
                if (((WeakReference)row.Tag).Target is Entity) {
                    Entity entity = (Entity)((WeakReference)row.Tag).Target;
                    entity.GetAttribute(attributeDefinition, out value);
                    // hasChildren only decides whether to recurse; the child rows themselves come
                    // from the data source.
                    hasChildren = entity.GetChildEntities(false).Any();
                } else if (((WeakReference)row.Tag).Target is Assembly) {
                    Assembly assembly = (Assembly)((WeakReference)row.Tag).Target;
                    assembly.GetAttribute(attributeDefinition, out value);
                    hasChildren = assembly.GetChildAssemblies(false).Any() || assembly.Entities.Any();
                }

                // As in PopulateGridRows, a null attribute value leaves the new cell empty.
                if (value != null) row[columnIndex] = value;

                if (createChildRows) {
                    // Child bands are shared per level, so the new column is added to a child band
                    // only the first time it is reached.
                    if (hasChildren && row.Band.ChildBands.All.Any()) {
                        var childRows = row.GetChildRows((UltraDataBand)row.Band.ChildBands.All.First());
                        if (childRows.Count > 0) {
                            var childBand = row.Band.ChildBands.All.FirstOrDefault() as UltraDataBand;
                            if (childBand != null && !childBand.Columns.Exists(columnIndex)) {
                                PopulateBandColumns_DuplicateRenameAttribute(attributeDefinition, childBand);
                            }
                            PopulateGridRows_DuplicateRenameAttribute(childRows, attributeDefinition, createChildRows, columnIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Utility routine to translate assemblies into grid rows. This method is recursive, with child assemblies
        /// and their entities represented as child rows.
        /// </summary>
        /// <param name="rows">Parent rows to add the new child data rows to.</param>
        /// <param name="attributes">List of attributes, used to query element objects and set matching columns.</param>
        /// <param name="assemblies">Assemblies to process into data display.</param>
        private void PopulateGridRows(UltraDataRowsCollection rows, IEnumerable<AttributeDefinition> attributes, IEnumerable<Assembly> assemblies, bool createChildRows, bool assignTags) {
            // Assemblies-only variant. Like the other overload, it passes only an assembly's root
            // entities to the child rows.
            if (assemblies != null) {
                foreach (var assembly in assemblies) {
                    UltraDataRow row = rows.Add();

                    foreach (var attribute in attributes) {
                        object value;
                        assembly.Attributes.TryGetValue(attribute, out value);
                        if (value != null) {
                            row[mAttributeColumnMap[attribute]] = value;
                        }
                    }
                    if (assignTags) {
                        row.Tag = new WeakReference(assembly);
                    }

                    if (createChildRows) {
                        if (row.Band.ChildBands.Count == 0) {
                            // if no child bands exists, create it
                            UltraDataBand childBand = row.Band.ChildBands.Add(row.Band.Key + 0);
                            PopulateBandColumns(attributes, childBand);
                        }
                        var childRows = row.GetChildRows(0);
                        var childAssemblies = mChildAssembliesMap[assembly];
                        if (childAssemblies.Count > 0) {
                            PopulateGridRows(childRows, attributes, childAssemblies, createChildRows, assignTags);
                        }
                        // Only the assembly's root entities are passed here. Their child entities
                        // come through mChildEntitiesMap during recursion.
                        PopulateGridRows(childRows, attributes, assembly.Entities.Where(entity => entity.ParentEntity == null), null, createChildRows, assignTags);
                    }
                }
            }
        }

        /// <summary>
        /// Define the bands columns based on the supplied attribute definitions.
        /// </summary>
        /// <param name="definitions">Enumerable of attribute definitions to create.</param>
        /// <param name="band">The band reference in which to append the column definitions.</param>
        private void PopulateBandColumns(IEnumerable<AttributeDefinition> definitions, UltraDataBand band) {
            // Column keys are the positions "0", "1", ..., n-1 in enumeration order.
            // mAttributeColumnMap and UpdateGridDisplayLayout both rely on this order.
            int index = 0;
            foreach (var definition in definitions) {
                string colIndex = (index++).ToString();
                var colDef = band.Columns.Add(colIndex, definition.DataType);
                
                // Set the columns at this point to avoid having to do it manually later.

                // Get the attribute definitions key, if key length appropriate and then check the first 3 characters for EUA (signifying a user attribute).
                string definitionKeySubset = String.Empty;
                // Only keys longer than three characters are checked for the "EUA" user-attribute
                // prefix.
                if (!String.IsNullOrEmpty(definition.Key) && definition.Key.Length > 3)
                    definitionKeySubset = definition.Key.Substring(0, 3);

                // If the definition is not editable and is not a user attribute, enable read-only.
                if (definition.Key != null && !this.mEditableAttributeKeys.Contains(definition.Key) && (definitionKeySubset != "EUA")) {
                    colDef.ReadOnly = DefaultableBoolean.True;
                } else {
                    colDef.ReadOnly = DefaultableBoolean.False;
                }

                // Store the attribute definition as tag for reference later by update grids.
                colDef.Tag = new WeakReference(definition);

                // Append reverse lookup definition.
                mAttributeColumnMap[definition] = colIndex;
            }
        }
        
        /// <summary>
        /// Utility method to create a new column for an attribute through the supplied bands.
        /// </summary>
        /// <param name="attributeDefinition">The attribute definition to create.</param>
        /// <param name="band">The band reference in which to append the column definitions.</param>
        private string PopulateBandColumns_DuplicateRenameAttribute(AttributeDefinition attributeDefinition, UltraDataBand band) {

            // Create new column.
            int intIndex = band.Columns.Count;
            // The key is the current column count. With 12 columns keyed "0" to "11", the new one
            // is "12".
            string strIndex = intIndex.ToString();   // This will be new column index
            var colDef = band.Columns.Add(strIndex, attributeDefinition.DataType);

            // Duplicated attributes are always editable, whatever mEditableAttributeKeys holds.
            colDef.ReadOnly = DefaultableBoolean.False;       // Set everything to editable

            // Store the attribute definition as tag for reference later by update grids.
            colDef.Tag = new WeakReference(attributeDefinition);
            
            return strIndex;
        }

        # endregion

        # region Menu and grid events

        /// <summary>
        /// Implement the Add grid options to a toolbar.
        /// </summary>
        private void AddGridOptionsTool() {
            StateButtonTool hierarchicalViewTool = new StateButtonTool("HierarchicalView");
            hierarchicalViewTool.SharedProps.Caption = TALLENEX.Shared.StruCad.StruCadSystemStrings.UIToolHierarchicalViewCaption;
            hierarchicalViewTool.ToolClick += new ToolClickEventHandler(HierarchicalTool_ToolClick);
            hierarchicalViewTool.SharedProps.AppearancesSmall.Appearance.Image = TALLENEX.Shared.StruCad.SystemImageHandler.GetImage("Branch16");
            hierarchicalViewTool.SharedProps.AppearancesLarge.Appearance.Image = TALLENEX.Shared.StruCad.SystemImageHandler.GetImage("Branch24");
            base.ToolbarsManager.Tools.Add(hierarchicalViewTool);

            // The tools below are inserted at positions 1 to 5, so they follow this entry in the
            // order written here.
            var tool = base.PopupMenu.Tools.AddTool("HierarchicalView");
            tool.InstanceProps.IsFirstInGroup = true;

            ButtonTool deSelectAllEntitiesTool = new ButtonTool("DeselectAll");
            deSelectAllEntitiesTool.SharedProps.Caption = TALLENEX.Shared.StruCad.StruCadSystemStrings.UIToolDeselectAllCaption;
            deSelectAllEntitiesTool.ToolClick += new ToolClickEventHandler(DeselectTool_ToolClick);
            deSelectAllEntitiesTool.SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("TABLESELECTIONNONE16");
            deSelectAllEntitiesTool.SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("TABLESELECTIONNONE24");
            base.ToolbarsManager.Tools.Add(deSelectAllEntitiesTool);

            base.PopupMenu.Tools.InsertTool(1, "DeselectAll");
            
            ButtonTool duplicateRenameAttributeTool = new ButtonTool("DuplicateRenameAttributes");
            duplicateRenameAttributeTool.SharedProps.Caption = "Duplicate and Rename Attributes";
            duplicateRenameAttributeTool.ToolClick += new ToolClickEventHandler(DuplicateRenameAttributes_ToolClick);
            duplicateRenameAttributeTool.SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("ELEMENTS1SMALL");
            duplicateRenameAttributeTool.SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("ELEMENTS1");
            base.ToolbarsManager.Tools.Add(duplicateRenameAttributeTool);

            base.PopupMenu.Tools.InsertTool(2, "DuplicateRenameAttributes");
            
            ButtonTool columnEditingTool = new ButtonTool("ColumnEditing");
            columnEditingTool.SharedProps.Caption = "Enable/Disable Column Editing";
            columnEditingTool.ToolClick += new ToolClickEventHandler(ColumnEditing_ToolClick);
            columnEditingTool.SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("ELEMENTPREFERENCES16");
            columnEditingTool.SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("ELEMENTPREFERENCES24");
            base.ToolbarsManager.Tools.Add(columnEditingTool);

            base.PopupMenu.Tools.InsertTool(3, "ColumnEditing");
            
            ButtonTool findAndReplaceTool = new ButtonTool("FindAndReplace");
            findAndReplaceTool.SharedProps.Caption = "Find and Replace";
            findAndReplaceTool.ToolClick += new ToolClickEventHandler(FindAndReplace_ToolClick);
            findAndReplaceTool.SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("FIND16");
            findAndReplaceTool.SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("FIND24");
            base.ToolbarsManager.Tools.Add(findAndReplaceTool);

            base.PopupMenu.Tools.InsertTool(4, "FindAndReplace");

            StateButtonTool fullScreenTools = new StateButtonTool("FullScreen");
            fullScreenTools.Checked = false;
            fullScreenTools.SharedProps.Caption = "Full Screen";
            fullScreenTools.ToolClick += new ToolClickEventHandler(FullScreen_ToolClick);
            fullScreenTools.SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("ELEMENTS1SMALL");
            fullScreenTools.SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("ELEMENTS1");
            // This tool is registered with mGridOptionsToolbarsManager, so its click also reaches
            // GridOptionsToolbarsManager_ToolClick, which excludes it by key.
            mGridOptionsToolbarsManager.Tools.Add(fullScreenTools);
            
            base.PopupMenu.Tools.InsertTool(5, "FullScreen");
        }

        private void FullScreen_ToolClick(object sender, ToolClickEventArgs e) {
            if (!FullScreen) {

                // Undock the tool panel and position at the bottom. (Both the floating window and tool panel have to move in unison for the same UI feel).
                TALLENEX.Applications.StruWalker.MainStruWalkerForm walkerForm = (TALLENEX.Applications.StruWalker.MainStruWalkerForm)mStruWalkerControl.ParentForm;
                // Requires the walker control's parent form to be a MainStruWalkerForm; any other
                // form makes this cast throw.
                walkerForm.UndockToolPanel(DockedLocation.DockedBottom, "ModelData");
                this.SetFullScreen(true);
            } else {
                this.SetFullScreen(false);
            }
        }
        
        public void SetFullScreen(bool fullScreen) {
            if (fullScreen) {
                // A new form is created each time full screen is entered. Leaving full screen
                // disposes it.
                mFullScreenForm = new Form();
                mFullScreenForm.FormClosing += new FormClosingEventHandler(FullScreenForm_FormClosing);
                mFullScreenForm.ShowInTaskbar = true;
                mFullScreenForm.Text = "Model Data Grid";
                mFullScreenForm.Icon = StruCadImages.BIMREVIEW;

                Point location = this.TopLevelControl.Location;
                // The window opens at a fixed 640 by 480 at the top-level window's location. The
                // user can resize it.
                Size size = new Size(640, 480);
                
                mFullScreenForm.FormBorderStyle = FormBorderStyle.Sizable;
                // The current parent is kept so FullScreenFormClosing can put the control back.
                mPreviousParent = this.Parent;

                this.SuspendLayout();
                // Docking is cleared before reparenting, then set to Fill so the control takes the
                // whole new form.
                this.Dock = DockStyle.None;
                this.Parent = mFullScreenForm;
                this.Dock = DockStyle.Fill;
                mFullScreenForm.Show();
                // Location is set after Show. With the default StartPosition, a location set
                // before showing is replaced by the Windows default placement.
                mFullScreenForm.Location = location;
                mFullScreenForm.Size = size;
                this.ResumeLayout();

                FullScreen = true;
            } else {

                // Reparenting back happens before Close and Dispose. Otherwise the control, still
                // a child of the form, would be disposed with it.
                this.FullScreenFormClosing();
                mFullScreenForm.Close();
                mFullScreenForm.Dispose();
                mFullScreenForm = null;
                this.Focus();
                              
            }
        }

        /// <summary>
        /// Closing the window directly also moves the control back first, so it is not disposed
        /// along with the form.
        /// </summary>
        void FullScreenForm_FormClosing(object sender, FormClosingEventArgs e) {
            this.FullScreenFormClosing();
        }

        void FullScreenFormClosing() {
            ((StateButtonTool)mGridOptionsToolbarsManager.Tools["FullScreen"]).Checked = false;
            this.Parent = mPreviousParent;
            // Redocked at the bottom to match DockedBottom in DockToolPanel below.
            this.Dock = DockStyle.Bottom;

            // Redock the tool panel and position
            TALLENEX.Applications.StruWalker.MainStruWalkerForm walkerForm = (TALLENEX.Applications.StruWalker.MainStruWalkerForm)mStruWalkerControl.ParentForm;
            walkerForm.DockToolPanel(this, DockedLocation.DockedBottom, "ModelData", StruCadSystemStrings.ModelDataCaption);

            this.FullScreen = false;
        }

        private void FindAndReplace_ToolClick(object sender, ToolClickEventArgs e) {

            // Find and Replace Grid Columns.
            using (FindReplaceForm form = new FindReplaceForm(this.mStruWalkerControl.StruWalkerDocument, this.mUltraGrid)) {

                // Get our layout string if the grid was loaded from the default state. This allows us to restore persisted column layouts.
                if (this.mStruWalkerControl.StruWalkerDocument.LastLoadedGridLayout == null) {
                    // RefreshGrid below rebuilds the bands. Without a saved layout there would be
                    // nothing to restore the column layout from.
                    SaveGridLayout();
                }
                form.ShowDialog();

                // Toggle refreh as currently it doesn't give you an end-user workaround.
                this.RefreshGrid();

                // Re-apply previously stored layout to restore formatting.
                if (this.mStruWalkerControl.StruWalkerDocument.LastLoadedGridLayout != null) {
                    // A layout loaded by the user takes precedence over the automatically named
                    // layout file.
                    this.LoadGridLayout(this.mStruWalkerControl.StruWalkerDocument.LastLoadedGridLayout);
                } else {
                    LoadGridLayout();
                }
            }

        }

        private void ColumnEditing_ToolClick(object sender, ToolClickEventArgs e) {
            // The form gets a copy, so the set here changes only through ApplyClicked.
            using (EnableDisableColumnEditingForm form = new EnableDisableColumnEditingForm(this.mStruWalkerControl.StruWalkerDocument, new HashSet<string>(this.mEditableAttributeKeys))) {
                form.ApplyClicked += this.EnableDisableColumnEditingForm_ApplyClicked;
                form.ShowDialog();
            }
        }

        private void EnableDisableColumnEditingForm_ApplyClicked(object sender, EditableAttributeKeysEventArgs e) {
            // The set is replaced, not merged. Keys missing from the form's result become
            // read-only.
            this.mEditableAttributeKeys.Clear();
            foreach (var key in e.EditableAttributeKeys) {
                this.mEditableAttributeKeys.Add(key);
            }

            int i = 0;
            UltraDataSource dataSource = (UltraDataSource)this.mUltraGrid.DataSource;
            // The data source creates at most one child band per band, so grid band number i
            // corresponds to the data band i levels below the root.
            foreach (var bands in this.mUltraGrid.DisplayLayout.Bands) {   // Band is used to represent one level of rows.
                UltraDataBand newBand = dataSource.Band;

                for (int j = 0; j < i; j++) {   // i=0:0-times; i=1:1-time; i=2:2times
                    newBand = newBand.ChildBands.All.Any() ? newBand.ChildBands.All.FirstOrDefault() as UltraDataBand : null;
                }

                if (newBand != null) {
                    foreach (var columns in bands.Columns) {
                        var attributeDef = this.GetTagTarget(columns) as AttributeDefinition;
                        bool EditableAttribute = (attributeDef != null) && this.mEditableAttributeKeys.Contains(attributeDef.Key);

                        // Update the band column configuration
                        columns.CellClickAction = EditableAttribute ? CellClickAction.EditAndSelectText : CellClickAction.RowSelect;

                        // Update the runtime column data source as well.
                        if (newBand.Columns.Exists(columns.Key)) {
                            var dataSourceColumn = newBand.Columns[columns.Key];
                            if (dataSourceColumn != null)
                                dataSourceColumn.ReadOnly = EditableAttribute ? DefaultableBoolean.False : DefaultableBoolean.True;
                        }
                    }
                }

                i++;
            }

        }

        private void DuplicateRenameAttributes_ToolClick(object sender, ToolClickEventArgs e) {
            using (DuplicateRenameAttributeForm form = new DuplicateRenameAttributeForm(this.mStruWalkerControl.StruWalkerDocument)) {
                if (form.ShowDialog() == DialogResult.OK) {

                    // Get our layout string if the grid was loaded from the default state. This allows us to restore persisted column layouts.
                    if (this.mStruWalkerControl.StruWalkerDocument.LastLoadedGridLayout == null) {
                        // Same reason as for Find and Replace: the layout is saved before the new
                        // column changes the grid.
                        SaveGridLayout();
                    }

                    // Runs only on OK, when the form has provided the duplicated attribute.
                    PopulateGrid_DuplicateRenameAttribute(GetAllModels(), form.DuplicatedAttribute);

                    // Set any cell editors.
                    this.SetEditorControls();

                    // Re-apply previously stored layout to restore formatting.
                    if (this.mStruWalkerControl.StruWalkerDocument.LastLoadedGridLayout != null) {
                        this.LoadGridLayout(this.mStruWalkerControl.StruWalkerDocument.LastLoadedGridLayout);
                    } else {
                        LoadGridLayout();
                    }
                }
            }
        }

        # region Edit mode

        /// <summary>
        /// Toggles the end user between edit and view mode for the grid.
        /// </summary>
        public void EditAttributes() {

            this.mUltraGrid.BatchUpdate();
        }

        # endregion

        # endregion

        # region LayoutPersistence

        private string GetGridLayoutName() {
            try {
                // Layout file names are produced only for StruCon and StruMIS. Any other mode
                // returns null, so nothing is saved or loaded.
                if (mStruWalkerControl.Mode == StruWalkerControl.StruWalkerMode.StruCon) {
                    // Bail-out if we don't have a grid
                    if (mUltraGrid == null) { return null; }

                    // Bail-out if we don't have bands
                    if (mUltraGrid.DisplayLayout.Bands.Count == 0) { return null; }

                    // Bail-out if we don't have any columns.
                    List<string> strColumns = new List<string>();
                    // Only root-band columns with a non-null attribute key count towards the name.
                    foreach (UltraGridColumn column in mUltraGrid.DisplayLayout.Bands[0].Columns) {
                        AttributeDefinition columnAttributeDefinition = this.GetTagTarget(column) as AttributeDefinition;
                        if (columnAttributeDefinition != null && columnAttributeDefinition.Key != null) {
                            strColumns.Add(columnAttributeDefinition.Key);
                        }
                    }
                    // Aggregate without a seed throws on an empty list; this return prevents that.
                    if (strColumns.Count == 0) { return null; }

                    // Turn em into a cat and hash it.
                    strColumns.Sort();
                    // Sorting makes the name independent of column order. Keys "Name", "Mark" and
                    // "Weight" always join as "MarkNameWeight".
                    string strAttributeValuesCat = strColumns.Aggregate((x, y) => x += y);

                    // Compute the hash.
                    System.Security.Cryptography.HashAlgorithm hashAlgorithm = System.Security.Cryptography.HashAlgorithm.Create();
                    // Because the name depends only on the set of keys, grids with the same
                    // columns share one layout file. ASCII encoding turns non-ASCII characters
                    // into "?" before hashing.
                    byte[] hashBytes = hashAlgorithm.ComputeHash(Encoding.ASCII.GetBytes(strAttributeValuesCat));
                    // Each byte becomes two lowercase hex digits; 10 becomes "0a" and 255 becomes
                    // "ff".
                    string md5Hash = hashBytes.Select(x => x.ToString("x2")).Aggregate((x, y) => x += y);

                    return string.Format("struwalker_grid_layout_{0}.dat", md5Hash);
                } else if (mStruWalkerControl.Mode == StruWalkerControl.StruWalkerMode.StruMIS) {
                    if (mStruWalkerControl.StruWalkerDocument.Models.Count == 0) {
                        return null;
                    }
                    // StruMIS layouts are named after the first model only, so documents whose
                    // first models share a name share a layout.
                    return string.Format("struwalker_grid_layout_{0}.dat", mStruWalkerControl.StruWalkerDocument.Models[0].Name);
                } else {
                    return null;
                }
            } catch {
                // Any failure returns null, and callers then skip saving or loading instead of
                // raising an error.
                return null;
            }
        }

        /// <summary>
        /// Save the layout of the grid to disk.
        /// </summary>
        public void SaveGridLayout() {
            string strGridLayoutName = this.GetGridLayoutName();
            // A null name means this mode or grid state has no automatic layout, so nothing is
            // written.
            if (strGridLayoutName != null) {

                // Build up a target folder and check that its valid and existent.
                string gridLayoutFolder = String.Empty;
                if (this.mStruWalkerControl != null) {
                    if (mStruWalkerControl.Mode == StruWalkerControl.StruWalkerMode.BIMReview) {
                        gridLayoutFolder = this.GetStruMISTemporaryFolder();
                    } else {
                        gridLayoutFolder = ApplicationFolders.GetTemporaryFolder();
                    }
                }

                // Fallback to legacy StruCad folder if either check fails.
                if (String.IsNullOrEmpty(gridLayoutFolder))
                    gridLayoutFolder = ApplicationFolders.GetTemporaryFolder();

                // Add relative path.
                gridLayoutFolder = Path.Combine(gridLayoutFolder, Constants.Directories.GridLayouts);

                // Create the folder if it doesn't exist yet.
                if (!Directory.Exists(gridLayoutFolder)) {
                    // The folder is created on first save. LoadGridLayout does not create it and
                    // skips loading when it is missing.
                    Directory.CreateDirectory(gridLayoutFolder);
                }

                SaveGridLayout(Path.Combine(gridLayoutFolder, strGridLayoutName));
            }
        }

        /// <summary>
        /// Saving to a file chosen by the user does not set LastLoadedGridLayout; only
        /// userLoadGridLayout does.
        /// </summary>
        public override void userSaveGridLayout() {
            using (SaveFileDialog dlg = new SaveFileDialog()) {
                dlg.Filter = "Grid Layout File (*.grid)|*.grid|All files (*.*)|*.*";
                if (dlg.ShowDialog() == DialogResult.OK) {
                    SaveGridLayout(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// Load the layout of the grid from disk.
        /// </summary>
        public void LoadGridLayout() {

            // Get our layout name and extrapolate into a complete path.
            string strGridLayoutName = this.GetGridLayoutName();
            if (strGridLayoutName != null) {

                // Build up a target folder and check that its valid and existent.
                string gridLayoutFolder = String.Empty;
                if (this.mStruWalkerControl != null) {
                    if (mStruWalkerControl.Mode == StruWalkerControl.StruWalkerMode.BIMReview) {
                        gridLayoutFolder = this.GetStruMISTemporaryFolder();
                    } else {
                        gridLayoutFolder = ApplicationFolders.GetTemporaryFolder();
                    }
                }

                // Fallback to legacy StruCad folder if either check fails.
                if (String.IsNullOrEmpty(gridLayoutFolder))
                    gridLayoutFolder = ApplicationFolders.GetTemporaryFolder();

                // Add relative path.
                gridLayoutFolder = Path.Combine(gridLayoutFolder, Constants.Directories.GridLayouts);

                // Check that this path exists, if it doesn't just bail as this is not a hard-error and the layout will be legacy.
                if (Directory.Exists(gridLayoutFolder)) {
                    bool layoutOpened = false;
                    // A per-grid file takes precedence. The installed default is tried only in
                    // StruMIS mode and only when that file does not exist.
                    if (File.Exists(Path.Combine(gridLayoutFolder, strGridLayoutName))) {
                        // Loads the standard configurable layout
                        layoutOpened = base.LoadGridLayout(Path.Combine(gridLayoutFolder, strGridLayoutName));
                    } else {

                        // As gridlayouts may have not been created yet for this model, try opening the default (from the installed files folder).
                        if (this.mStruWalkerControl != null && mStruWalkerControl.Mode == StruWalkerControl.StruWalkerMode.StruMIS) {
                            gridLayoutFolder = Path.Combine(Application.StartupPath, Constants.Directories.InstalledLayoutFiles);
                            if (Directory.Exists(gridLayoutFolder)) {
                                layoutOpened = base.LoadGridLayout(Path.Combine(gridLayoutFolder, "struwalker_grid_layout_default.dat"));
                            }
                        }
                    }
                    // Editors and layout settings are applied only when a layout was actually
                    // loaded.
                    if (layoutOpened) {
                        this.SetEditorControls();
                        this.UpdateGridDisplayLayout(GetAllModels(), this.GetAllUniqueAttributes().ToList());
                    }
                }
            }
        }

        public override void userLoadGridLayout() {
            using (OpenFileDialog dlg = new OpenFileDialog()) {
                dlg.Filter = "Grid Layout File (*.grid)|*.grid|All files (*.*)|*.*";
                if (dlg.ShowDialog() == DialogResult.OK) {
                    // *** Required: you need to refresh the grid to avoid the ghosting of columns ***
                    this.RefreshGrid();
                    // The grid is rebuilt before the file is applied. A file that fails to load
                    // leaves the freshly rebuilt grid.
                    bool layoutOpened = base.LoadGridLayout(dlg.FileName);
                    if (layoutOpened) {
                        this.SetEditorControls();
                        this.UpdateGridDisplayLayout(GetAllModels(), this.GetAllUniqueAttributes().ToList());

                        // Save the grid layout name to persiste to modify job.
                        this.mStruWalkerControl.StruWalkerDocument.LastLoadedGridLayout = dlg.FileName;

                    }
                }
            }
        }
        
        /// <summary>
        /// Reset the layout of the grid.
        /// </summary>
        protected override void OnResetGridLayout() {
            // Leaving hierarchical mode needs a full repopulation, because its child bands are
            // part of the data source, not only of the layout.
            if (mGridViewMode != GridViewMode.Flat) {
                mGridViewMode = GridViewMode.Flat;
                this.PopulateGrid(GetAllModels());
                ((StateButtonTool)mGridOptionsToolbarsManager.Tools["HierarchicalView"]).Checked = false;
            }
            // Runs in both modes, after any switch back to flat.
            base.ResetLayout();
        }

        # endregion

        /// <summary>
        /// Accessor method to the entity referenced in the UltraGridRows tag property.
        /// </summary>
        /// <param name="row">The row to inspect.</param>
        /// <returns>The entity inside the tag, or null if none.</returns>
        private object GetTagTarget(UltraDataRow row) {
            // Returns null for untagged rows and for targets that have been collected.
            WeakReference w = row.Tag as WeakReference;
            if (w != null) {
                return w.Target;
            }
            return null;
        }

        /// <summary>
        /// Accessor method to the object referenced in the UltraDataColumns tag property.
        /// </summary>
        /// <param name="column">The column to inspect.</param>
        /// <returns>The attribute/assembly inside the tag, or null if none.</returns>
        private object GetTagTarget(UltraDataColumn column) {
            WeakReference w = column.Tag as WeakReference;
            if (w != null) {
                return w.Target;
            }
            return null;
        }

        /// <summary>
        /// Accessor method to the object referenced in the UltraGridColumns tag property.
        /// </summary>
        /// <param name="column">The column to inspect.</param>
        /// <returns>The attribute/assembly inside the tag, or null if none.</returns>
        private object GetTagTarget(UltraGridColumn column) {
            WeakReference w = column.Tag as WeakReference;
            if (w != null) {
                return w.Target;
            }
            return null;
        }

        private string GetStruMISTemporaryFolder() {

            // Check whether this is a beta install.
            bool isStruMISBeta = false;
            string struMISPath = string.Empty;
            string IsStruCadBeta = string.Empty;
            RegistryAccess.GetLocalMachineValueNoLog(Constants.StruCadRegistry.RootKey, "Beta", out IsStruCadBeta);
            // Compared without regard to case, so "True" and "TRUE" both count as a beta install.
            if (IsStruCadBeta.ToUpper() == Boolean.TrueString.ToUpper()) {
                isStruMISBeta = true;
            }

            // Construct the app's folder to return data.
            struMISPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Lorvivia-CDBDF0B5-120E-4D59-9EFD-C681F469ABD3");
            // The path ends in the UI culture's three-letter Windows name. For example, English
            // (United Kingdom) gives "ENG", followed by "BETA" on beta installs.
            struMISPath = Path.Combine(struMISPath, Thread.CurrentThread.CurrentUICulture.ThreeLetterWindowsLanguageName);
            if (isStruMISBeta) {
                struMISPath = Path.Combine(struMISPath, "BETA");
            }
            if (!Directory.Exists(struMISPath)) {
                Directory.CreateDirectory(struMISPath);
            }

            return struMISPath;
        }

        public void SetStruWalkerControl() {
            // Runs at most once. The walker control is taken from the hosting form, and this
            // control subscribes to its selection changes so the grid follows selections made in
            // the 3D view.
            if (!DesignMode && mStruWalkerControl == null) {
                this.mStruWalkerControl = StruWalkerForm.StruWalkerControl;
                this.mStruWalkerControl.SelectionChangedEvent += new EventHandler(StruWalkerControl_SelectionChanged);
            }
        }

        public void HideGridOptionsTools(List<string> toolKeys) {
            foreach (string toolkey in toolKeys) {
                this.mGridOptionsToolbarsManager.Tools[toolkey].SharedProps.Visible = false;
            }
        }

        public void RefreshGridSelection() {
            ShowHideGridRowsBasedOnSelection();
        }

        # region Grid events
        private void UltraGrid_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e) {
            if (mSelectionChanging) {
                return;
            }
            // Raised here so the document change below does not come back through
            // StruWalkerControl_SelectionChanged and filter the grid rows.
            mSelectionChanging = true;
            // Clearing first makes rows taken out of the grid selection deselect their entities
            // too.
            mStruWalkerControl.StruWalkerDocument.DeselectAllEntities();

            foreach (UltraGridRow selectedRow in mUltraGrid.Selected.Rows) {
                if (selectedRow.IsDeleted) {
                    continue;
                }

                object target = GetTagTarget(selectedRow.ListObject as UltraDataRow);

                if (target is Entity) {
                    Entity entity = (Entity)target;
                    entity.Selected = true;
                } else if (target is Assembly) {
                    Assembly assembly = (Assembly)target;
                    // An assembly row selects its own entities plus those of the assemblies
                    // returned by GetChildAssemblies(true).
                    foreach (Entity rowEntity in assembly.Entities) {
                        rowEntity.Selected = true;
                    }
                    var childAssemblies = assembly.GetChildAssemblies(true);
                    if (childAssemblies.Count() > 0) {
                        var childEntities = childAssemblies.SelectMany(childAssembly => childAssembly.Entities);
                        foreach (Entity childEntity in childEntities) {
                            childEntity.Selected = true;
                        }
                    }
                } else {
                    throw new InvalidOperationException("Grid row does not reference an entity or an assembly.");
                }
            }
            // The 3D view is repainted once, after all selection flags are set.
            mStruWalkerControl.View3DControl.Invalidate();
            mSelectionChanging = false;
        }

        private void StruWalkerControl_SelectionChanged(Object sender, EventArgs e) {
            ShowHideGridRowsBasedOnSelection();
        }

        private UltraGridRow GetGridRow(UltraDataRow row) {
            if (row.ParentRow == null) {
                return this.mUltraGrid.Rows.GetRowWithListIndex(row.Index);
            }
            return GetGridRow(row.ParentRow).ChildBands[row.Band.Index].Rows.GetRowWithListIndex(row.Index);
        }

        private void UpdateEntity(Entity entity, UltraDataColumn column, UltraDataRow row) {
            AttributeDefinition attributeDef = this.GetTagTarget(column) as AttributeDefinition;
            if (attributeDef != null) {
                object value = row[column];
                // The value is applied only when its runtime type exactly matches the attribute's
                // DataType, or when it is DBNull for a cleared cell.
                if(     (value != null && value.GetType() == attributeDef.DataType) 
                    ||  (value == System.DBNull.Value)) {
                    // When the body already holds the attribute, the value is written there and no
                    // definition or grid propagation follows.
                    if (entity.Body.Attributes.ContainsKey(attributeDef)) {
                        entity.Body.Attributes[attributeDef] = value;
                    } else {
                        // An attribute new to this entity's model is first registered with the
                        // model. User attributes, with a null key or the "EUA" prefix, go through
                        // AddUserAttributeDefinition.
                        if (!entity.ParentModel.AttributeDefinitions.Contains(attributeDef)) {
                            // handle user attributes here differently, as the names are not a constant IM key.
                            if (attributeDef.Key == null || (attributeDef.Key.Length > 3 && attributeDef.Key.Substring(0, 3) == "EUA")) {
                                AttributeDefinition newAttrDef = entity.ParentModel.AddUserAttributeDefinition(attributeDef.Name, attributeDef.DataType, attributeDef.PropagateToChildren);
                                // The new definition takes the column definition's key, so later
                                // lookups by key find it.
                                newAttrDef.Key = attributeDef.Key;
                            } else {
                                entity.ParentModel.AddAttributeDefinition(attributeDef.Key, attributeDef.DataType, attributeDef.PropagateToChildren);
                            }
                        }
                        object oldValue = null;
                        entity.GetAttribute(attributeDef, out oldValue);
                        if (value == null || value == System.DBNull.Value) {
                            if (!value.Equals(oldValue)) {
                                entity.RemoveAttribute(attributeDef.Key);
                            } else {
                                entity.Attributes[attributeDef] = value;
                            }
                        }
                        else {
                            entity.Attributes[attributeDef] = value;
                        }
                        if ((oldValue == null && (value != null)) || ((oldValue != null || value != System.DBNull.Value) && !oldValue.Equals(value))) {
                            // A top-level row is found by its list index. Otherwise the parent's
                            // grid row, found the same way, and the band index find the row inside
                            // the parent's child band.
                            UltraGridRow gridRow = GetGridRow(row);
                            // The band 0 column stands for the attribute, because every band uses
                            // the same positional key for it.
                            UpdateGrid.Update(this.mUltraGrid.DisplayLayout.Bands[0].Columns[column.Key], gridRow, this.mUltraGrid, this.mStruWalkerControl.StruWalkerDocument, oldValue, value);
                        }
                    }
                }
            }
        }

        private void UpdateAssembly(Assembly assembly, UltraDataColumn column, UltraDataRow row) {
            AttributeDefinition attributeDef = this.GetTagTarget(column) as AttributeDefinition;
            if (attributeDef != null) {
                object value = row[column];
                if ((value != null && value.GetType() == attributeDef.DataType) || (value == System.DBNull.Value)) {
                    if (!assembly.ParentModel.AttributeDefinitions.Contains(attributeDef)) {
                        // handle user attributes here differently, as the names are not a constant IM key.
                        if (attributeDef.Key == null || (attributeDef.Key.Length > 3 && attributeDef.Key.Substring(0, 3) == "EUA")) {
                            AttributeDefinition newAttrDef = assembly.ParentModel.AddUserAttributeDefinition(attributeDef.Name, attributeDef.DataType, attributeDef.PropagateToChildren);
                            newAttrDef.Key = attributeDef.Key;
                        } else {
                            assembly.ParentModel.AddAttributeDefinition(attributeDef.Key, attributeDef.DataType, attributeDef.PropagateToChildren);
                        }
                    }
                    object oldValue = null;
                    assembly.GetAttribute(attributeDef, out oldValue);
                    if (value == null || value == System.DBNull.Value) {
                        if (!value.Equals(oldValue)) {
                            assembly.RemoveAttribute(attributeDef.Key);
                        } else {
                            assembly.Attributes[attributeDef] = value;
                        }
                    } else {
                        assembly.Attributes[attributeDef] = value;
                    }
                    if ((oldValue == null && (value != null)) || ((oldValue != null || value != System.DBNull.Value) && !oldValue.Equals(value))) {
                        UltraGridRow gridRow = GetGridRow(row);
                        // Same propagation as for entities, starting from the band 0 column with
                        // the same key.
                        UpdateGrid.Update(this.mUltraGrid.DisplayLayout.Bands[0].Columns[column.Key], gridRow, this.mUltraGrid, this.mStruWalkerControl.StruWalkerDocument, oldValue, value);
                    }
                }
            }
        }

        /// <summary>
        /// Unhooked while running, because writing values back can end the row edit again. It is
        /// hooked back on at the end.
        /// </summary>
        private void GridDataSource_RowEndEdit(object sender, RowEndEditEventArgs e) {
            // set the grid data source event to not firing (avoid re-enter loop)
            ((UltraDataSource)this.mUltraGrid.DataSource).RowEndEdit -= GridDataSource_RowEndEdit;

            // Entity rows are tried first, then assembly rows. Rows whose target is neither are
            // left alone.
            Entity entity = this.GetTagTarget(e.Row) as Entity;
            if (entity != null) {
                // update entity values for row
                if (string.IsNullOrWhiteSpace(mEditedColumnKey)) {
                    foreach (UltraDataColumn column in e.Row.Band.Columns) {
                        UpdateEntity(entity, column, e.Row);
                    }
                } else {
                    UltraDataColumn column = e.Row.Band.Columns[mEditedColumnKey];
                    UpdateEntity(entity, column, e.Row);
                }
            } else {
                Assembly assembly = this.GetTagTarget(e.Row) as Assembly;
                if (assembly != null) {
                    // update assembly values for row
                    if (string.IsNullOrWhiteSpace(mEditedColumnKey)) {
                        foreach (UltraDataColumn column in e.Row.Band.Columns) {
                            UpdateAssembly(assembly, column, e.Row);
                        }
                    } else {
                        UltraDataColumn column = e.Row.Band.Columns[mEditedColumnKey];
                        UpdateAssembly(assembly, column, e.Row);
                    }
                }
            }
            // Cleared so the next commit without a cell edit processes the whole row again.
            mEditedColumnKey = null;
            // set the grid data source event to firing again
            ((UltraDataSource)this.mUltraGrid.DataSource).RowEndEdit += GridDataSource_RowEndEdit;
        }

        private object SetValue(object value, UltraDataColumn column) {
            if (value == null) {
                if (column.DataType == typeof(string)) {
                    value = string.Empty;
                } else if (column.DataType == typeof(bool)) {
                    value = false;
                } else if (column.DataType == typeof(int)) {
                    value = 0;
                } else if (column.DataType == typeof(Length)) {
                    value = (Length)0d;
                } else if (column.DataType == typeof(Area)) {
                    value = (Area)0d;
                } else if (column.DataType == typeof(Volume)) {
                    value = (Volume)0d;
                } else if (column.DataType == typeof(Mass)) {
                    value = (Mass)0d;
                } else if (column.DataType == typeof(DateTime)) {
                    value = new DateTime(DateTime.MinValue.Ticks);
                } else if (column.DataType == typeof(float)) {
                    value = new float();
                } else if (column.DataType.IsEnum) {
                    string name = column.DataType.GetEnumNames().First<string>();
                    value = Enum.Parse(column.DataType, name, false);
                }
            }
            return value;
        }

        private void HierarchicalTool_ToolClick(object sender, ToolClickEventArgs e) {
            // The layout is saved before the switch, because PopulateGrid resets the bands.
            this.SaveGridLayout();

            var tool = e.Tool as StateButtonTool;
            if (tool.Checked) {
                mGridViewMode = GridViewMode.Hierarchical;
                // Hierarchical mode ignores the View selection, so its items are disabled until
                // the flat view returns.
                mGridOptionsToolbarsManager.Tools["All"].SharedProps.Enabled = false;
                mGridOptionsToolbarsManager.Tools["Assemblies"].SharedProps.Enabled = false;
                mGridOptionsToolbarsManager.Tools["topAssemblies"].SharedProps.Enabled = false;
                mGridOptionsToolbarsManager.Tools["subAssemblies"].SharedProps.Enabled = false;
                mGridOptionsToolbarsManager.Tools["entities"].SharedProps.Enabled = false;
            } else {
                mGridViewMode = GridViewMode.Flat;
                mGridOptionsToolbarsManager.Tools["All"].SharedProps.Enabled = true;
                mGridOptionsToolbarsManager.Tools["Assemblies"].SharedProps.Enabled = true;
                mGridOptionsToolbarsManager.Tools["topAssemblies"].SharedProps.Enabled = true;
                mGridOptionsToolbarsManager.Tools["subAssemblies"].SharedProps.Enabled = true;
                mGridOptionsToolbarsManager.Tools["entities"].SharedProps.Enabled = true;
            }
            IEnumerable<StruWalkerModel> models = GetAllModels();
            this.PopulateGrid(models);
            // Loads the layout for the rebuilt grid, keyed by its column set.
            this.LoadGridLayout();
        }

        private void FileAttributeTextBox_BeforeEditorButtonDropDown(object sender, BeforeEditorButtonDropDownEventArgs e) {
            if (this.mUltraGrid.ActiveCell != null) {
                FileListAttribute fileAttribute = this.mUltraGrid.ActiveCell.Value as FileListAttribute;
                if (fileAttribute == null) {
                    // An empty cell still opens the dropdown, with a new empty list.
                    fileAttribute = new FileListAttribute();
                }
                // set active cell value into dropdown control
                this.mFileAttributeControl.FileListAttribute = fileAttribute;
            }
        }

        # region FileListAttribute specific events 

        private void FileAttributeControl_FilesChanged(object sender, EventArgs e) {

            // Set the return value immediately, otherwise it wont get picked-up.
            if (this.mUltraGrid.ActiveCell != null) {
                // An empty file list is written as DBNull, which UpdateEntity and UpdateAssembly
                // treat as a cleared value.
                if (mFileAttributeControl.FileListAttribute.Files.Count > 0) {
                    this.mUltraGrid.ActiveCell.Value = mFileAttributeControl.FileListAttribute;
                } else {

                    // As of R11 we take NULL to mean remove from member, but maintain content as File Attachments sitill have to work for the database save.
                    this.mUltraGrid.ActiveCell.Value = System.DBNull.Value;
                }
            }
        }

        # endregion

        # region LinkListAttribute specific events

        private void LinkAttributeTextBox_BeforeEditorButtonDropDown(object sender, BeforeEditorButtonDropDownEventArgs e) {
            if (this.mUltraGrid.ActiveCell != null) {
                LinkListAttribute linkAttribute = this.mUltraGrid.ActiveCell.Value as LinkListAttribute;
                if (linkAttribute == null) {
                    linkAttribute = new LinkListAttribute();
                }
                // set active cell value into dropdown control
                this.mLinkAttributeControl.LinkListAttribute = linkAttribute;
            }
        }

        private void LinkAttributeControl_LinksChanged(object sender, EventArgs e) {

            // Set the return value immediately, otherwise it wont get picked-up.
            if (this.mUltraGrid.ActiveCell != null) {
                // Same rule as file lists: no links means DBNull.
                if (mLinkAttributeControl.LinkListAttribute.Links.Count > 0) {
                    this.mUltraGrid.ActiveCell.Value = mLinkAttributeControl.LinkListAttribute;
                } else {

                    // As of R11 we take NULL to mean remove from member, but maintain content as File Attachments sitill have to work for the database save.
                    this.mUltraGrid.ActiveCell.Value = System.DBNull.Value;
                }
            }
        }

        # endregion

        private void UltraGrid_InitializeRow(object sender, InitializeRowEventArgs e) {
            // The expansion indicator shows until the row is first expanded, then is removed if no
            // child rows exist. Every assembly row has a child band whether or not it has
            // children.
            e.Row.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
        }

        private void UltraGrid_BeforeEnterEditMode(object sender, CancelEventArgs e) {
            UltraGridCell activeCell = this.mUltraGrid.ActiveCell;
        }

        private void UltraGrid_AfterEnterEditMode(object sender, EventArgs e) {
            UltraGridCell activeCell = this.mUltraGrid.ActiveCell;
        }

        private void UltraGrid_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e) {
            UltraGridCell activeCell = this.mUltraGrid.ActiveCell;
            if (activeCell == null) {
                return;
            }
            // Records which column was edited so GridDataSource_RowEndEdit writes back only that
            // column.
            this.mEditedColumnKey = activeCell.Column.Key;
        }

        private void UltraGrid_AfterExitEditMode(object sender, EventArgs e) {

            // Just reflect whatever value was entered to the grid as is, so it can be edited and entered mutliple times until user is finished.
            this.mUltraGrid.UpdateData();
        }

        private void GridOptionsToolbarsManager_ToolClick(object sender, ToolClickEventArgs e) {
            switch (e.Tool.Key) {
                case "All":
                    this.CurrentGridViewSelection = GridViewSelection.All;
                    break;
                case "Assemblies":
                    this.CurrentGridViewSelection = GridViewSelection.Assemblies;
                    break;
                case "topAssemblies":
                    this.CurrentGridViewSelection = GridViewSelection.TopAssemblies;
                    break;
                case "subAssemblies":
                    this.CurrentGridViewSelection = GridViewSelection.SubAssemblies;
                    break;
                case "entities":
                    this.CurrentGridViewSelection = GridViewSelection.Entities;
                    break;
            }
            // Every other tool click, including the View items, rebuilds the grid. The full screen
            // toggle only moves the control.
            if (e.Tool.Key != "FullScreen") {
                this.RefreshGrid();
            }
        }

        void ModelDataControl_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e) {

            bool showExportPDFTool = false;
            HashSet<Body.BodyType> entityBodyTypes = new HashSet<Body.BodyType>();
            IEnumerable<Entity> selectedEntities = mStruWalkerControl.GetSelectedEntities();

            if (selectedEntities.Count() == 0) {
                
                UltraGridColumn bodyTypeColumn = null, fileAttachmentColumn = null;
                foreach (var column in mUltraGrid.DisplayLayout.Bands[0].Columns) {
                    if (column.DataType == typeof(Body.BodyType)) {
                        bodyTypeColumn = column;
                    } else if (column.DataType == typeof(FileListAttribute)) {
                        fileAttachmentColumn = column;
                    }
                }
                if (bodyTypeColumn != null) {
                    foreach (UltraGridRow row in mUltraGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null)) {
                        object cellValue = row.GetCellValue(bodyTypeColumn);
                        if (cellValue is Body.BodyType) {
                            entityBodyTypes.Add((Body.BodyType)cellValue);
                        }
                    }
                }
                if (fileAttachmentColumn != null) {
                    foreach (UltraGridRow row in mUltraGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null)) {
                        object cellValue = row.GetCellValue(fileAttachmentColumn);
                        if (cellValue != System.DBNull.Value) {
                            showExportPDFTool = (cellValue != null && ((FileListAttribute)cellValue).Files.Count > 0);
                            break;
                        }
                    }
                }
            } else {

                foreach (Entity entity in selectedEntities) {
                    Body.BodyType bType;
                    if (entity.Body.GetAttribute("BodyType", out bType)) {
                        entityBodyTypes.Add(bType);
                    }

                    if (!showExportPDFTool) {
                        object attachments = null;
                        if (entity.GetAttribute("FileAttachments", out attachments) && ((FileListAttribute)attachments).Files.Count > 0) {
                            showExportPDFTool = true;
                        }
                    }
                }
            }
        }

        private void DeselectTool_ToolClick(object sender, ToolClickEventArgs e) {
            // Rows are reshown here straight after the document selection is cleared.
            mStruWalkerControl.StruWalkerDocument.DeselectAllEntities();
            ShowHideGridRowsBasedOnSelection();
        }

        # region Legacy code

        private void UltraGrid_AfterRowUpdate(object sender, RowEventArgs e) {
            if (this.mStruWalkerControl != null) {
                this.mStruWalkerControl.ChangesMade = true;
            }
        }

        void UltraGrid_BeforeColumnHeaderLocalisation(object sender, BeforeColumnLocalisationEventArgs e) {
            // Stops the grid's own header translation. The After handler supplies captions from
            // attribute tags.
            e.SkipLocalisation = true;
        }
        void UltraGrid_AfterColumnHeaderLocalisation(object sender, AfterColumnLocalisationEventArgs e) {
            WeakReference w = e.Column.Tag as WeakReference;
            if (w != null && w.IsAlive) {
                AttributeDefinition attribDef = w.Target as AttributeDefinition;
                // Same caption rules as the duplicated column: "EUA" keys show Name, other keys
                // use key + "Caption" when that string exists, and keys of three characters or
                // fewer use Name.
                if (attribDef.Key != null && attribDef.Key.Length > 3)
                {
                    if (attribDef.Key.Substring(0, 3) == "EUA") {
                        e.Column.Header.Caption = attribDef.Name;
                    } else {
                        e.Column.Header.Caption = SystemStringHandler.StringExists(attribDef.Key + "Caption") ? SystemStringHandler.GetString(attribDef.Key + "Caption") : attribDef.Name;
                    }
                } else {
                    e.Column.Header.Caption = attribDef.Name;
                }

                // append units to column name, if in UltraGrid.
                string units = mUltraGrid.GetColumnUnits(e.Column);
                if (!string.IsNullOrEmpty(units)) {
                    e.Column.Header.Caption = e.Column.Header.Caption + " (" + units + ")";
                }
            }
        }

        private void UltraGrid_MouseEnterElement(object sender, UIElementEventArgs e) {
            IEnumerable<StruWalkerModel> models = GetAllModels();
            IEnumerable<Entity> entities = models.SelectMany(model => model.Entities);
            // Highlights on every entity are cleared first, so only the row under the mouse ends
            // up highlighted.
            foreach (Entity entity in entities) {
                entity.Highlighted = false;
            }

            UIElement element = e.Element as RowUIElement;
            if (element == null) {
                // Enter events also come from cells and other parts inside a row, so the search
                // moves up to the row element.
                element = e.Element.GetAncestor(typeof(RowUIElement));
            }
            if (element != null) {
                UltraGridRow row = element.GetContext(typeof(UltraGridRow)) as UltraGridRow;

                object target = GetTagTarget(row.ListObject as UltraDataRow);

                if (target is Entity) {
                    Entity entity = (Entity)target;
                    entity.Highlighted = true;
                } else if (target is Assembly) {
                    Assembly assembly = (Assembly)target;
                    // Hovering an assembly highlights its entities plus those of the assemblies
                    // returned by GetChildAssemblies(true), matching what selecting the row does.
                    foreach (Entity rowEntity in assembly.Entities) {
                        rowEntity.Highlighted = true;
                    }
                    IEnumerable<Assembly> childAssemblies = assembly.GetChildAssemblies(true);
                    if (childAssemblies.Count() > 0) {
                        IEnumerable<Entity> childEntities = childAssemblies.SelectMany(childAssembly => childAssembly.Entities);
                        foreach (Entity childEntity in childEntities) {
                            childEntity.Highlighted = true;
                        }
                    }
                }
                mStruWalkerControl.View3DControl.Invalidate();
            }
        }

        private void UltraGrid_MouseLeaveElement(object sender, UIElementEventArgs e) {
            UIElement element = e.Element as RowUIElement;
            if (element == null) {
                element = e.Element.GetAncestor(typeof(RowUIElement));
            }
            if (element != null) {
                UltraGridRow row = element.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                // A row deleted since it was entered has no data behind it, so nothing is changed.
                if (row.IsDeleted) {
                    return;
                }
                object target = GetTagTarget(row.ListObject as UltraDataRow);

                if (target is Entity) {
                    Entity entity = (Entity)target;
                    entity.Highlighted = false;
                } else if (target is Assembly) {
                    Assembly assembly = (Assembly)target;
                    foreach (Entity rowEntity in assembly.Entities) {
                        rowEntity.Highlighted = false;
                    }
                    IEnumerable<Assembly> childAssemblies = assembly.GetChildAssemblies(true);
                    if (childAssemblies.Count() > 0) {
                        IEnumerable<Entity> childEntities = childAssemblies.SelectMany(childAssembly => childAssembly.Entities);
                        foreach (Entity childEntity in childEntities) {
                            childEntity.Highlighted = false;
                        }
                    }
                }
                mStruWalkerControl.View3DControl.Invalidate();
            }
        }

        private void ModelDataControl_Leave(object sender, EventArgs e) {
            // Leaving the control clears all hover highlights, even if no MouseLeaveElement event
            // arrived.
            IEnumerable<Entity> entities = mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities);
            foreach (Entity entity in entities) {
                entity.Highlighted = false;
            }
        }

        private void UltraGrid_ClickCell(object sender, ClickCellEventArgs e) {

            // If we're in edit mode and as the FileListAttribute gets it own UI-Editor we'll dropdown instead.
            if (e.Cell.Column.DataType == typeof(FileListAttribute)) {
                if (e.Cell.IsInEditMode) {
                    // The cell editor is mFileAttributeTextBox. Its first right-hand button is the
                    // dropdown button that hosts mFileAttributeControl.
                    EmbeddableEditorButtonBase btnBase = (EmbeddableEditorButtonBase)(e.Cell.EditorResolved);
                    DropDownEditorButton btn = (DropDownEditorButton)btnBase.ButtonsRight[0];
                    btn.DropDown();
                }
            }
        }

        #endregion

        # endregion
    }
}

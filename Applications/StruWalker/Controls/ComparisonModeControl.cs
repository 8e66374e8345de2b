/*
 * Shows the differences between pairs of StruWalker documents in a grid and tints the matching 3D
 * entities by kind of change. The main form's ComparisonDocumentList holds the documents, and
 * listViewModels shows them in comparison order, each item tagged with its index in that list; the
 * base document always sits at key 0. Choosing a tab runs ComparisonAlgorithm.CompareTwoModels on
 * one pair, keeps the result in AllChanges, and PopulateGrid rebuilds the data source's columns
 * and rows, colors each row by change type and copies those colors onto the entities. Toolbar
 * tools filter AllChanges by change type or switch between flat and nested rows and between
 * summary and per-attribute columns, and each click rebuilds the grid. Another tool moves the
 * control into a separate window and docks it back on return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinListView;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.StruCad;
using TALLENEX.Applications.StruWalker;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class ComparisonModeControl : TALLENEX.Shared.Controls.ACGridOptionsControl
    {
        #region Private members

        /// <summary>
        /// Keys of the tools whose click must rebuild the grid in
        /// mGridOptionsToolbarsManager_ToolClick: the five change-type option buttons plus the two
        /// view toggles added in AddToolbarButtons. Any other key, such as FullScreen, only
        /// refreshes the grid.
        /// </summary>
        private static readonly List<string> ComparisonModeToolKeys = new List<string>() {
            "allStateButtonTool", 
            "addedStateButtonTool", 
            "removedStateButtonTool",
            "modifiedStateButtonTool", 
            "movedStateButtonTool", 
            "HierarchicalView", 
            "AttributeView"};

        /// <summary>
        /// Key of the first column that PopulateBandColumns adds to every band; it holds the change
        /// type text, which UpdateGridAppearance reads as cell 0.
        /// </summary>
        private static readonly string ChangeColumnKey = "Change";

        /// <summary>
        /// Base side of the comparison; PopulateGrid takes attributes from it, and
        /// Update3DViewColours recolors only the entities of its models.
        /// </summary>
        private StruWalkerDocument mDocument;
        /// <summary>
        /// Host control that supplies the entity and assembly lists, the cached entity colors and
        /// the 3D view that gets invalidated after recoloring.
        /// </summary>
        private StruWalkerControl mControl;
        /// <summary>
        /// True while the control sits in mFullScreenForm; FullScreen_ToolClick reads it to choose
        /// between opening and closing that window.
        /// </summary>
        private bool mFullScreen;
        private Form mFullScreenForm;
        /// <summary>
        /// Parent the control had before going full screen, so FullScreenFormClosing can put it
        /// back.
        /// </summary>
        private Control mPreviousParent;
        /// <summary>
        /// Unfiltered result of the last comparison; GetRelevantChanges filters it each time a
        /// change-type or view tool is clicked.
        /// </summary>
        private List<Change> mAllChanges;
        /// <summary>
        /// InstanceID of an entity mapped to its direct child entities, holding entities of both
        /// documents; only the hierarchical branch of PopulateGrid builds it.
        /// </summary>
        private Dictionary<string, List<Entity>> mChildEntitiesMap;
        /// <summary>
        /// InstanceID of an assembly mapped to its direct child assemblies, built like
        /// mChildEntitiesMap and used only in hierarchical mode.
        /// </summary>
        private Dictionary<string, List<Assembly>> mChildAssembliesMap;
        /// <summary>
        /// Attribute definition mapped to its column key. It exists only while PopulateGrid runs
        /// and is null otherwise, so PopulateBandColumns and PopulateGridRows in Advanced mode
        /// depend on being called from inside PopulateGrid.
        /// </summary>
        private Dictionary<AttributeDefinition, string> mAttributeColumnMap;
        
        /// <summary>
        /// Toggled by the HierarchicalView tool; PopulateGrid and PopulateGridRows branch on it.
        /// </summary>
        public GridViewMode mGridViewMode = GridViewMode.Flat;
        /// <summary>
        /// Toggled by the AttributeView tool; decides which columns PopulateBandColumns adds and
        /// which values each row gets.
        /// </summary>
        public AttributeViewMode mAttributeViewMode = AttributeViewMode.Simple;
        /// <summary>
        /// Other side of the comparison, set by the model combo box or by a tab change;
        /// hierarchical mode reads its models directly, so it must be set before PopulateGrid runs
        /// in that mode.
        /// </summary>
        private StruWalkerDocument mComparisonDocument;

        #endregion

        #region allowable enums

        /// <summary>
        /// Flat puts every filtered change in one band; Hierarchical lists only top-level changes
        /// and nests child changes in child bands.
        /// </summary>
        public enum GridViewMode
        {
            Flat,
            Hierarchical
        }

        /// <summary>
        /// Simple gives Change, ID and Summary columns; Advanced gives Change plus one column per
        /// attribute definition.
        /// </summary>
        public enum AttributeViewMode
        {
            Simple,
            Advanced
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Construct the Comparison Mode
        /// </summary>
        public ComparisonModeControl(StruWalkerControl control)
        {
            // Has to come first, since it creates gridCompare and adds the comboBoxModels tool
            // that the following lines use.
            this.InitializeComponent();

            this.BoundGrid = this.GridCompare;

            // Adds the FullScreen, HierarchicalView and AttributeView tools, so the last two keys
            // in ComparisonModeToolKeys exist before any click can reach the handler.
            this.AddToolbarButtons();

            this.Control = control;
            // The base document starts as the host control's document; OnLoad later registers it
            // as key 0. The combo box handler attached next only changes ComparisonDocument,
            // leaving the grid as it is until a tool click or tab change.
            this.Document = control.StruWalkerDocument;

            (this.mGridOptionsToolbarsManager.Tools["comboBoxModels"] as ComboBoxTool).ToolValueChanged +=new ToolEventHandler(ComparisonModeControl_ToolValueChanged);

        }

        public TALLENEX.Shared.Controls.ACUltraListView ListViewModels
        {
            get { return this.listViewModels; }
            set { this.listViewModels = value; }
        }

        public UltraTabControl UltraTabControl1
        {
            get { return this.ultraTabControl1; }
            set { this.ultraTabControl1 = value; }
        }

        public TALLENEX.Shared.Controls.ACUltraGrid GridCompare
        {
            get { return this.gridCompare; }
            set { this.gridCompare = value; }
        }

        public StruWalkerDocument Document
        {
            get { return this.mDocument; }
            set { mDocument = value; }
        }

        public StruWalkerControl Control
        {
            get { return this.mControl; }
            set { mControl = value; }
        }

        public bool FullScreen
        {
            get { return this.mFullScreen; }
            set { mFullScreen = value; }
        }

        public List<Change> AllChanges
        {
            get { return this.mAllChanges; }
            set { mAllChanges = value; }
        }

        /// <summary>
        /// Also read by PopulateGrid to merge in its attributes when Document is set as well.
        /// </summary>
        public StruWalkerDocument ComparisonDocument
        {
            get { return this.mComparisonDocument; }
            set { this.mComparisonDocument = value; }
        }

        /// <summary>
        /// Finds the main form by first trying the parent form, then that form's owner, then the
        /// owner of a floating dock window; with none of these it throws. The control must already
        /// be on a form, because with no ParentForm the owner check dereferences null.
        /// </summary>
        protected TALLENEX.Applications.StruWalker.IStruWalkerFormInterface StruWalkerForm
        {
            get
            {
                if (this.ParentForm is TALLENEX.Applications.StruWalker.IStruWalkerFormInterface)
                {
                    return this.ParentForm as TALLENEX.Applications.StruWalker.IStruWalkerFormInterface;
                }
                else if (this.ParentForm.Owner is TALLENEX.Applications.StruWalker.IStruWalkerFormInterface)
                {
                    return this.ParentForm.Owner as TALLENEX.Applications.StruWalker.IStruWalkerFormInterface;
                }
                else if (this.ParentForm is Infragistics.Win.UltraWinDock.FloatingWindowContainer)
                {
                    var form = this.ParentForm as Infragistics.Win.UltraWinDock.FloatingWindowContainer;
                    Form topLevelParent = (Form)form.Owner;
                    if (topLevelParent is TALLENEX.Applications.StruWalker.IStruWalkerFormInterface)
                    {
                        return topLevelParent as TALLENEX.Applications.StruWalker.IStruWalkerFormInterface;
                    }
                }

                throw new Exception("Cannot find the main StruWalker form, where has it gone?");
            }
        }

        #endregion

        /// <summary>
        /// Each tool is added to the manager's Tools collection before its key is inserted into
        /// PopupMenu, because InsertTool refers to the tool by that key. The insert positions 0, 1
        /// and 2 put the three tools at the top of the menu in that order.
        /// </summary>
        public void AddToolbarButtons()
        {
            //Full Screen
            var showFullScreenTool = new StateButtonTool("FullScreen");
            showFullScreenTool.Checked = false;
            showFullScreenTool.SharedProps.Caption = "Full Screen";
            // This tool also raises the manager-wide ToolClick, but its key isn't in
            // ComparisonModeToolKeys, so there it only refreshes the grid.
            showFullScreenTool.ToolClick += new ToolClickEventHandler(FullScreen_ToolClick);
            showFullScreenTool.SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("ELEMENTS1SMALL");
            showFullScreenTool.SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("ELEMENTS1");
            this.mGridOptionsToolbarsManager.Tools.Add(showFullScreenTool);
            this.PopupMenu.Tools.InsertTool(0, "FullScreen");

            //Hierarchical View
            var hierarchcialViewTool = new StateButtonTool("HierarchicalView");
            hierarchcialViewTool.Checked = false;
            hierarchcialViewTool.SharedProps.Caption = "Hierarchical View";
            hierarchcialViewTool.SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("ELEMENTS1SMALL");
            hierarchcialViewTool.SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("ELEMENTS1");
            this.mGridOptionsToolbarsManager.Tools.Add(hierarchcialViewTool);
            this.PopupMenu.Tools.InsertTool(1, "HierarchicalView");

            //Attribute View
            var attributeTool = new StateButtonTool("AttributeView");
            attributeTool.Checked = false;
            attributeTool.SharedProps.Caption = "Attribute View";
            attributeTool.SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("ELEMENTS1SMALL");
            attributeTool.SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("ELEMENTS1");
            this.mGridOptionsToolbarsManager.Tools.Add(attributeTool);
            this.PopupMenu.Tools.InsertTool(2, "AttributeView");
        }

        /// <summary>
        /// The key is stored in Tag and is later used as an index into the main form's
        /// ComparisonDocumentList, so callers pass the position the document has in that list.
        /// </summary>
        public void AddToListView(int key, StruWalkerDocument document)
        {
            // The item text is the file name without folder or extension, e.g. a DocumentPath of
            // "models/plant.dat" shows as "plant".
            object model = System.IO.Path.GetFileNameWithoutExtension(document.DocumentPath);
            var item = new UltraListViewItem(model, null as UltraListViewSubItem[]);
            item.Tag = key;
            this.ListViewModels.Items.Add(item);
        }

        /// <summary>
        /// Builds mChildEntitiesMap in two passes. The first gives every entity an empty list, so
        /// leaves also have a key and lookups in PopulateGridRows find them. The second appends
        /// each entity to its parent's list, e.g. A, B (parent A) and C (parent A) give {A:[B,C],
        /// B:[], C:[]}.
        /// </summary>
        private void BuildChildEntityMap(List<Entity> entities)
        {
            this.mChildEntitiesMap = new Dictionary<string, List<Entity>>();
            for (int a = 0; a < entities.Count; a++)
            {
                // Duplicate InstanceIDs share one key; because this pass runs before any append,
                // the children of all copies end up merged in one list.
                this.mChildEntitiesMap[entities[a].InstanceID] = new List<Entity>();
            }

            foreach (Entity entity in entities)
            {
                if (entity.ParentEntity != null)
                {
                    // The parent's InstanceID must be among the listed entities, or the lookup
                    // throws KeyNotFoundException.
                    this.mChildEntitiesMap[entity.ParentEntity.InstanceID].Add(entity);
                }
            }
        }

        /// <summary>
        /// Same two-pass build as BuildChildEntityMap, over assemblies and ParentAssembly.
        /// </summary>
        private void BuildChildAssembliesMap(List<Assembly> assemblies)
        {
            this.mChildAssembliesMap = new Dictionary<string, List<Assembly>>();
            for (int a = 0; a < assemblies.Count; a++)
            {
                this.mChildAssembliesMap[assemblies[a].InstanceID] = new List<Assembly>();
            }

            foreach (Assembly assembly in assemblies)
            {
                if (assembly.ParentAssembly != null)
                {
                    this.mChildAssembliesMap[assembly.ParentAssembly.InstanceID].Add(assembly);
                }
            }
        }

        #region Populate Grid

        /// <summary>
        /// Rebuilds the grid from the given changes: clears rows and layout, adds columns for the
        /// current attribute mode, adds rows flat or nested, rebinds, then colors rows and 3D
        /// entities. With null or empty changes the grid ends up empty and the entity colors are
        /// left untouched.
        /// </summary>
        public void PopulateGrid(List<Change> changes)
        {
            // Paired with EndUpdate near the end, which runs on both the empty and the filled
            // path, so painting is held back through the whole rebuild.
            this.GridCompare.BeginUpdate();
            this.compareDataSource.Rows.Clear();
            // Drops the grid's band layout, including the per-column settings from the designer;
            // UpdateGridDisplayLayout puts back NoEdit and RowSelect afterwards.
            this.GridCompare.DisplayLayout.ResetBands();

            // Clears the data source's rows and band structure, so the columns PopulateBandColumns
            // adds below start from an empty band each time.
            this.compareDataSource.Reset();
            if (changes != null && changes.Any() == true)
            {
                IEnumerable<AttributeDefinition> attributes = null;
                IEnumerable<AttributeDefinition> comparisonAttributes = null;
               
                if (this.Document != null)
                {
                    attributes = this.Document.GetAllUniqueAttributes();
                }

                if (this.ComparisonDocument != null)
                {
                    comparisonAttributes = this.ComparisonDocument.GetAllUniqueAttributes();
                }

                // When both documents are set, attributes of the comparison document that the base
                // lacks are appended to the base's attributes, so each attribute gets one column.
                // When only Document is set, the base's attributes are used alone.
                if (this.Document != null && this.ComparisonDocument != null)
                {
                    comparisonAttributes = comparisonAttributes.Except(attributes);
                    attributes = attributes.Union(comparisonAttributes);                    
                }
                // Built with AttributeEqualityComparer so that the lookups in PopulateGridRows
                // match definitions as PopulateBandColumns stored them. PopulateBandColumns on the
                // next line fills it in Advanced mode.
                this.mAttributeColumnMap = new Dictionary<AttributeDefinition, string>(new AttributeEqualityComparer());

                //add band columns based on changes and atttributes
                this.PopulateBandColumns(this.compareDataSource.Band, attributes);
                // Flat mode sorts the changes into three lists of any depth; PopulateGridRows does
                // not recurse in this mode, so every change becomes one row of the root band.
                if (this.mGridViewMode == GridViewMode.Flat)
                {
                    //add all the grid rows based on the changes
                    var entityChanges = new List<Change>();
                    var assemblyChanges = new List<Change>();
                    var modelChanges = new List<Change>();                    

                    foreach (Change change in changes)
                    {                        
                        if (change is EntityChange)
                        {
                            EntityChange entityChange = (EntityChange)change;
                            entityChanges.Add(entityChange);
                        }
                        else if (change is AssemblyChange)
                        {
                            AssemblyChange assemblyChange = (AssemblyChange)change;

                            assemblyChanges.Add(assemblyChange);
                        }
                        else
                        {
                            // Any change that is neither an EntityChange nor an AssemblyChange is
                            // taken as a ModelChange; another type would make this cast throw.
                            ModelChange modelChange = (ModelChange)change;
                            modelChanges.Add(modelChange);
                        }
                    }

                    this.PopulateGridRows(this.compareDataSource.Rows, changes, entityChanges, assemblyChanges, modelChanges, attributes);
                }
                else
                {
                    //add all the grid rows based on the changes
                    List<Change> topLevelEntityChanges = new List<Change>();
                    List<Change> topLevelAssemblyChanges = new List<Change>();
                    List<Change> modelChanges = new List<Change>();

                    foreach (Change change in changes)
                    {                        
                        if (change is EntityChange)
                        {
                            EntityChange entityChange = (EntityChange)change;
                            // Only entities with neither a parent assembly nor a parent entity
                            // start at the root; the rest appear only as children under a changed
                            // parent row, so a change with no changed ancestor chain gets no row
                            // in this mode.
                            if (entityChange.Entity.ParentAssembly == null && entityChange.Entity.ParentEntity == null)
                            {
                                topLevelEntityChanges.Add(entityChange);
                            }
                        }
                        else if (change is AssemblyChange)
                        {
                            AssemblyChange assemblyChange = (AssemblyChange)change;
                            // Only assemblies without a parent assembly start at the root; nested
                            // ones come in through the child recursion in PopulateGridRows.
                            if (assemblyChange.Assembly.ParentAssembly == null)
                            {
                                topLevelAssemblyChanges.Add(assemblyChange);
                            }
                        }
                        else
                        {
                            ModelChange modelChange = (ModelChange)change;
                            modelChanges.Add(modelChange);
                        }
                    }

                    //add all entities and assemblies that can be navigated via the front end (frown)
                    //in the hierarchical view (may have to duplicate)
                    //not in the flat view, since it just adds all the changes regardless of parents/children
                    IEnumerable<Entity> entities = this.Control.GetAllEntities();
                    // Reads ComparisonDocument directly, so hierarchical mode needs one set.
                    IEnumerable<Entity> entities2 = this.ComparisonDocument.Models.SelectMany(x => x.Entities);
                    IEnumerable<Assembly> assemblies = this.Control.GetAllAssemblies();
                    IEnumerable<Assembly> assemblies2 = this.ComparisonDocument.Models.SelectMany(x => x.Assemblies);

                    // Both documents' objects go into the child maps, so removed entities and
                    // assemblies that exist only in the comparison document still get their
                    // children shown.
                    IEnumerable<Entity> temp = entities.Union(entities2);
                    IEnumerable<Assembly> temp2 = assemblies.Union(assemblies2);

                    //these maps are needed to handle the assemblies and entities that have been removed
                    //basically allows us to recursively ascend changes (aka show children of changes)
                    this.BuildChildEntityMap(temp.ToList());
                    this.BuildChildAssembliesMap(temp2.ToList());
                    this.PopulateGridRows(this.compareDataSource.Rows, changes, topLevelEntityChanges, topLevelAssemblyChanges, modelChanges, attributes);
                }
                
                // Rebinding after the rows are added lets the grid build its bands from the data
                // source's new column layout.
                this.gridCompare.DataSource = this.compareDataSource;

                // Order matters: UpdateGridAppearance sets row back colors, and
                // Update3DViewColours reads those colors to decide each entity's color.
                this.UpdateGridAppearance(this.gridCompare);
                this.Update3DViewColours(this.gridCompare);
                this.UpdateGridDisplayLayout(this.gridCompare);
                // Dropped once the rows exist, so a later call outside PopulateGrid can't pick up
                // stale column keys.
                this.mAttributeColumnMap = null;
            }
            this.GridCompare.EndUpdate();
            this.gridCompare.Refresh();

        }

        /// <summary>
        /// Removes every tab except tab 0 (Comparison Order) and tab 1 (Main Comparison).
        /// </summary>
        public void ClearTabs()
        {
            // Walks from the end, so RemoveAt doesn't shift tabs still waiting to be checked.
            for (int i = this.ultraTabControl1.Tabs.Count - 1; i >= 0; i--)
            {
                var index = this.ultraTabControl1.Tabs[i].Index;
                if (!index.Equals(0) == true)
                {
                    if (!this.ultraTabControl1.Tabs[i].Index.Equals(1) == true)
                    {
                        this.ultraTabControl1.Tabs.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the pairwise tabs from the current list order: each list item except the last
        /// gets a tab against the next item. For items [A, B, C] it adds "A vs B" with Tag 0 and "B
        /// vs C" with Tag 1.
        /// </summary>
        public void GenerateTabs()
        {
            ClearTabs();
            foreach (UltraListViewItem item in this.ListViewModels.Items)
            {
                // The last item has no successor to pair with, so it gets no tab of its own.
                if (item.Index != this.ListViewModels.Items.Count - 1)
                {
                    UltraTabPageControl ultraTabPageControl = new UltraTabPageControl();
                    UltraTab ultraTab = new UltraTab();

                    ultraTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
                    // Designer pages use suffixes 1 and 2, so numbering starts at 3: item 0 gives
                    // "ultraTabPageControl3".
                    ultraTabPageControl.Name = "ultraTabPageControl" + (item.Index + 3).ToString();
                    ultraTabPageControl.Size = new System.Drawing.Size(365, 302);

                    ultraTab.TabPage = ultraTabPageControl;
                    int x = item.Index + 1;
                    ultraTab.Text = item.Text + " vs " + this.ListViewModels.Items[x].Text;
                    // The list position at generation time; ultraTabControl1_SelectedTabChanged
                    // compares the item at this index with the next one, so the tabs must be
                    // generated again after the list order changes.
                    ultraTab.Tag = item.Index;
                    

                    this.ultraTabControl1.Controls.Add(ultraTabPageControl);                
                    this.ultraTabControl1.Tabs.Add(ultraTab);
                }
            }
        }

        public void SelectTab()
        {
            // Picks Main Comparison; when that changes the selection, the tab handler compares the
            // first list item with the last.
            this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[1];
        }

        /// <summary>
        /// Sets every column of every band to read-only with row selection, restoring what
        /// ResetBands dropped from the designer layout, including columns of child bands.
        /// </summary>
        public void UpdateGridDisplayLayout(ACUltraGrid grid)
        {
            foreach (UltraGridBand band in grid.DisplayLayout.Bands)
            {
                foreach (UltraGridColumn column in band.Columns)
                {
                    column.CellActivation = Activation.NoEdit;
                    column.CellClickAction = CellClickAction.RowSelect;
                }
            }

        }

        /// <summary>
        /// Adds one row per change into rows. In hierarchical mode it recurses for each row that
        /// has child changes, scanning the full changes list each time and passing null for the
        /// change kinds that don't belong under that parent. Requires mAttributeColumnMap in
        /// Advanced mode and the child maps in hierarchical mode, both prepared by PopulateGrid.
        /// </summary>
        public void PopulateGridRows(UltraDataRowsCollection rows, 
                                    List<Change> changes,
                                    List<Change> topLevelEntityChanges, 
                                    List<Change> topLevelAssemblyChanges,
                                    List<Change> modelChanges,                                    
                                    IEnumerable<AttributeDefinition> attributes)
        {

            if (topLevelEntityChanges != null)
            {
                foreach (Change change in topLevelEntityChanges)
                {
                    EntityChange entityChange = (EntityChange)change;

                    var id = entityChange.Entity.InstanceID;
                    var entity = entityChange.Entity;
                    var summary = string.Empty;

                    // Joins the change's text lines with newlines, e.g. ["Width", "Height"] gives
                    // "Width\nHeight". The separator is decided by string equality with the last
                    // entry, so an entry equal to the last one also gets no newline wherever it
                    // sits.
                    if (change.Changes.Count > 0)
                    {
                        var last = change.Changes.Last();
                        foreach (string attributeChange in change.Changes)
                        {
                            if (!attributeChange.Equals(last))
                            {
                                summary += attributeChange + "\n";
                            }
                            else
                            {
                                summary += attributeChange;
                            }
                        }
                    }
                    var type = change.ChangeType.ToString();
                    //have to add the change regardless, parent or not (if not, add the attributes of that object)
                    UltraDataRow row = null;

                    // In Simple mode the three values fill the band's columns in the order
                    // PopulateBandColumns added them: Change, ID, Summary.
                    if (this.mAttributeViewMode == AttributeViewMode.Simple)
                    {
                        row = rows.Add(new object[] { type, id, summary });
                        // The tag carries the changed object to Update3DViewColours, which matches
                        // it to entities by InstanceID.
                        row.Tag = entity;
                    }
                    else
                    {
                        //add the ones we need 
                        row = rows.Add(new object[] {type});
                        row.Tag = entity;
                        // In Advanced mode the row was created with only the Change value; here
                        // each attribute the entity has goes into its column, and attributes that
                        // read back as null keep the column's default.
                        foreach (AttributeDefinition attributeDefinition in attributes)
                        {
                            object attributeValue;
                            entity.GetAttribute(attributeDefinition, out attributeValue);

                            if (attributeValue != null)
                            {
                                row[this.mAttributeColumnMap[attributeDefinition]] = attributeValue;
                            }
                        }
                    }

                    // Nested rows are added only for entities that have children in
                    // mChildEntitiesMap; a leaf entity's row gets no child band.
                    if (this.mGridViewMode == GridViewMode.Hierarchical)
                    {
                        // The lookup throws if the entity's InstanceID was absent from the lists
                        // given to BuildChildEntityMap.
                        List<Entity> children = this.mChildEntitiesMap[entityChange.Entity.InstanceID];
                        if (children.Any())
                        {
                            List<Change> childEntityChanges = new List<Change>();
                            // A child gets a row only if it has a change of its own in the full
                            // list; children without a change are skipped.
                            foreach (Change aChange in changes)
                            {
                                if (aChange is EntityChange)
                                {
                                    EntityChange entityChangeTemp = aChange as EntityChange;
                                    if (children.Contains(entityChangeTemp.Entity))
                                    {
                                        childEntityChanges.Add(entityChangeTemp);
                                    }
                                }
                            }

                            // The child band is created once per band and shared by all its rows;
                            // its key is the parent band's key plus "0", so a band keyed "X" gets
                            // "X0", then "X00" one level deeper.
                            if (row.Band.ChildBands.Count == 0)
                            {
                                //change column heading too
                                UltraDataBand childBand = row.Band.ChildBands.Add(row.Band.Key + "0");

                                this.PopulateBandColumns(childBand, attributes);
                            }
                            // Index 0 is the single child band created above.
                            UltraDataRowsCollection childRowsCollection = row.GetChildRows(0);
                            // Child entity rows may have children of their own, so the recursion
                            // continues down each level.
                            this.PopulateGridRows(childRowsCollection, changes, childEntityChanges, null, null, attributes);
                        }
                    }
                }
            }
            if (topLevelAssemblyChanges != null)
            {
                foreach (Change change in topLevelAssemblyChanges)
                {
                    AssemblyChange assemblyChange = (AssemblyChange)change;

                    var id = assemblyChange.Assembly.InstanceID;
                    var assembly = assemblyChange.Assembly;
                    var summary = string.Empty;

                    if (change.Changes.Count > 0)
                    {
                        foreach (string attributeChange in change.Changes)
                        {
                            if (!attributeChange.Equals(change.Changes.Last()))
                            {
                                summary += attributeChange + "\n";
                            }
                            else
                            {
                                summary += attributeChange;
                            }
                        }
                    }
                    var type = change.ChangeType.ToString();
                    //have to add the change regardless, parent or not (if not, add the attributes of that object)

                    UltraDataRow row;

                    if (this.mAttributeViewMode == AttributeViewMode.Simple)
                    {
                        row = rows.Add(new object[] { type, id, summary });
                        row.Tag = assembly;
                    }
                    else
                    {
                        row = rows.Add(new object[] { type });
                        row.Tag = assembly;

                        foreach (AttributeDefinition attributeDefinition in attributes)
                        {
                            object attributeValue;
                            assembly.GetAttribute(attributeDefinition, out attributeValue);

                            if (attributeValue != null)
                            {
                                row[this.mAttributeColumnMap[attributeDefinition]] = attributeValue;
                            }
                        }
                    }

                    if (this.mGridViewMode == GridViewMode.Hierarchical)
                    {
                        // Unlike entity rows, every assembly row gets a child band in hierarchical
                        // mode, even one that ends up with no child rows.
                        if (row.Band.ChildBands.Count == 0)
                        {
                            //change column heading too
                            UltraDataBand childBand = row.Band.ChildBands.Add(row.Band.Key + "0");

                            this.PopulateBandColumns(childBand, attributes);
                        }
                        UltraDataRowsCollection childRowsCollection = row.GetChildRows(0);

                        // Child assembly changes and the assembly's own entity changes both go
                        // into the same child rows collection below.
                        List<Assembly> children = this.mChildAssembliesMap[assemblyChange.Assembly.InstanceID];
                        if (children.Count > 0)
                        {
                            var childAssemblyChanges = new List<Change>();

                            foreach (Change aChange in changes)
                            {
                                if (aChange is AssemblyChange)
                                {
                                    AssemblyChange assemblyChange2 = aChange as AssemblyChange;
                                    if (children.Contains(assemblyChange2.Assembly))
                                    {
                                        childAssemblyChanges.Add(assemblyChange2);
                                    }
                                }
                            }

                            this.PopulateGridRows(childRowsCollection, changes, null, childAssemblyChanges, null, attributes);    
                        }
                        
                        // Only the assembly's entities without a parent entity are listed here;
                        // deeper entities appear under their parent entity's row through the
                        // entity recursion.
                        List <Entity>  entities = assembly.Entities.Where(entity => entity.ParentEntity == null).ToList();
                        if (entities.Count > 0)
                        {
                            var childEntityChanges = new List<Change>();

                            foreach (Change aChange in changes)
                            {
                                if (aChange is EntityChange)
                                {
                                    EntityChange entityChangeTemp = aChange as EntityChange;
                                    if (entities.Contains(entityChangeTemp.Entity))
                                    {
                                        childEntityChanges.Add(entityChangeTemp);
                                    }
                                }
                            }
                            // Entity rows land in the same child band as the child assembly rows,
                            // so that band's columns have to suit both, which PopulateBandColumns
                            // gives by building the same columns for every band.
                            this.PopulateGridRows(childRowsCollection, changes, childEntityChanges, null, null, attributes);
                        }                        

                    }
                }

                
            }
            if (modelChanges != null)
            {
                foreach (Change change in modelChanges)
                {
                    ModelChange modelChange = (ModelChange)change;

                    // Models are identified by Identifier rather than InstanceID, which
                    // Update3DViewColours also uses to match them.
                    var id = modelChange.Model.Identifier;
                    var model = modelChange.Model;
                    var summary = string.Empty;

                    if (change.Changes.Count > 0)
                    {
                        foreach (string attributeChange in change.Changes)
                        {
                            if (!attributeChange.Equals(change.Changes.Last()))
                            {
                                summary += attributeChange + "\n";
                            }
                            else
                            {
                                summary += attributeChange;
                            }
                        }
                    }
                    var type = change.ChangeType.ToString();

                    UltraDataRow row = null;
                    //have to add the change regardless of attribute mode (if not, add the attributes of that object)
                    if (this.mAttributeViewMode == AttributeViewMode.Simple)
                    {
                        row = rows.Add(new object[] { type, id, summary });
                    }
                    else
                    {
                        // In Advanced mode a model row holds only its change type; no attribute
                        // values are read for models.
                        row = rows.Add(new object[] { type });
                    }

                    // Model rows never get children, in either grid mode.
                    row.Tag = model;
                }
            }
        }

        /// <summary>
        /// Adds the Change column first, then the mode's columns; the column order fixes which
        /// values the positional rows.Add calls fill. Advanced mode adds one column per attribute
        /// keyed by its Name and typed by its DataType, and records that key in
        /// mAttributeColumnMap.
        /// </summary>
        public void PopulateBandColumns(UltraDataBand band, IEnumerable<AttributeDefinition> attributes)
        {
            var changeColumn = band.Columns.Add(ChangeColumnKey);
            changeColumn.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            //add columns to the grid
            if (this.mAttributeViewMode == AttributeViewMode.Simple)
            {                
                var idColumn = band.Columns.Add("ID");
                var summaryColumn = band.Columns.Add("Summary");

                idColumn.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
                summaryColumn.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            }
            else
            {
                foreach (var attr in attributes)
                {
                    var column = band.Columns.Add(attr.Name, attr.DataType);
                    column.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
                    this.mAttributeColumnMap[attr] = attr.Name;
                }
            }
        }

        public void UpdateGridAppearance(ACUltraGrid grid)
        {
            // Null band and parent band enumerate data rows of every band, so nested child rows
            // get colored too.
            foreach (UltraGridRow row in grid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
            {
                if (row.Cells[0].Value.Equals("Added"))
                {
                    row.Appearance.BackColor = Color.PaleGreen;
                }
                else if (row.Cells[0].Value.Equals("Modified"))
                {
                    row.Appearance.BackColor = Color.PaleGoldenrod;
                }
                else if (row.Cells[0].Value.Equals("Removed"))
                {
                    row.Appearance.BackColor = Color.PaleVioletRed;
                }
                else if (row.Cells[0].Value.Equals("Moved"))
                {
                    row.Appearance.BackColor = Color.PaleTurquoise;
                }
                else if (row.Cells[0].Value.Equals("Modified, Moved"))
                {
                    // Matches the text a change that is both Modified and Moved produces; any
                    // other text leaves the row's default appearance.
                    row.Appearance.BackColor = Color.Orange;
                }
            }
        }

        /// <summary>
        /// Lets callers recolor the 3D view from the current grid without rebuilding it.
        /// </summary>
        public void Update3DViewColours()
        {
            this.Update3DViewColours(this.gridCompare);
        }


        /// <summary>
        /// Copies each row's back color onto the 3D entities of Document's models that match the
        /// row's tagged object. Objects whose InstanceID or Identifier appears only in the
        /// comparison document find no match and stay uncolored.
        /// </summary>
        private void Update3DViewColours(ACUltraGrid grid)
        {
            // Resets the entity colors first, so entities left over from a previous comparison
            // don't keep their tint.
            this.Control.RestoreAllCachedEntityColors();

            foreach (UltraGridRow row in grid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
            {
                //models
                foreach (StruWalkerModel model in this.Document.Models)
                {
                    //entities
                    if ((row.ListObject as UltraDataRow).Tag is Entity)
                    {
                        // An entity row colors just the entity with the same InstanceID, using any
                        // of the five row colors with a darker edge color.
                        foreach (Entity entity in model.Entities)
                        {
                            if (entity.InstanceID.Equals(((Entity)(row.ListObject as UltraDataRow).Tag).InstanceID))
                            {
                                if (row.Appearance.BackColor == Color.PaleGreen)
                                {
                                    entity.DisplayColor = Color.PaleGreen;
                                    entity.EdgeDisplayColor = Color.DarkGreen;
                                }
                                else if (row.Appearance.BackColor == Color.PaleGoldenrod)
                                {
                                    entity.DisplayColor = Color.PaleGoldenrod;
                                    entity.EdgeDisplayColor = Color.DarkGoldenrod;
                                }
                                else if (row.Appearance.BackColor == Color.PaleVioletRed)
                                {
                                    entity.DisplayColor = Color.PaleVioletRed;
                                    entity.EdgeDisplayColor = Color.DarkRed;
                                }
                                else if (row.Appearance.BackColor == Color.PaleTurquoise)
                                {
                                    entity.DisplayColor = Color.PaleTurquoise;
                                    entity.EdgeDisplayColor = Color.DarkTurquoise;
                                }
                                else if (row.Appearance.BackColor == Color.Orange)
                                {
                                    entity.DisplayColor = Color.Orange;
                                    entity.EdgeDisplayColor = Color.DarkOrange;
                                }
                            }

                        }
                    }

                    //assemblies
                    else if ((row.ListObject as UltraDataRow).Tag is Assembly)
                    {
                        foreach (Assembly assembly in model.Assemblies)
                        {
                            if (assembly.InstanceID.Equals(((Assembly)(row.ListObject as UltraDataRow).Tag).InstanceID))
                            {
                                // An assembly row colors all of the assembly's entities, but only
                                // for Added and Removed rows; other row colors leave them as they
                                // were.
                                foreach (Entity entity in assembly.Entities)
                                {
                                    if (row.Appearance.BackColor == Color.PaleGreen)
                                    {
                                        entity.DisplayColor = Color.PaleGreen;
                                        entity.EdgeDisplayColor = Color.DarkGreen;
                                    }
                                    else if (row.Appearance.BackColor == Color.PaleVioletRed)
                                    {
                                        entity.DisplayColor = Color.PaleVioletRed;
                                        entity.EdgeDisplayColor = Color.DarkRed;
                                    }
                                }
                            }
                        }
                    }

                    //models
                    else if ((row.ListObject as UltraDataRow).Tag is StruWalkerModel)
                    {
                        // A model row colors every entity in the model for Added, Removed or Moved
                        // rows only.
                        if (model.Identifier.Equals(((StruWalkerModel)(row.ListObject as UltraDataRow).Tag).Identifier) == true)
                        {
                            foreach (Entity entity in model.Entities)
                            {
                                if (row.Appearance.BackColor == Color.PaleGreen)
                                {
                                    entity.DisplayColor = Color.PaleGreen;
                                    entity.EdgeDisplayColor = Color.DarkGreen;
                                }
                                else if (row.Appearance.BackColor == Color.PaleVioletRed)
                                {
                                    entity.DisplayColor = Color.PaleVioletRed;
                                    entity.EdgeDisplayColor = Color.DarkRed;
                                }
                                else if (row.Appearance.BackColor == Color.PaleTurquoise)
                                {
                                    entity.DisplayColor = Color.PaleTurquoise;
                                    entity.EdgeDisplayColor = Color.DarkTurquoise;
                                }
                            }
                        }
                    }
                }
            }
            // Redraws the 3D view so the new entity colors show.
            this.Control.View3DControl.Invalidate();
        }

        #endregion

        /// <summary>
        /// True moves this control out of its docked panel into a new sizable window; false docks
        /// it back, closes that window and disposes it.
        /// </summary>
        public void SetFullScreen(bool fullScreen)
        {
            if (fullScreen)
            {
                //hide 'docked window'
                mFullScreenForm = new Form();
                mFullScreenForm.FormClosing += new FormClosingEventHandler(FullScreenForm_FormClosing);
                mFullScreenForm.ShowInTaskbar = true;
                mFullScreenForm.Text = "Comparison Mode Grid";
                mFullScreenForm.Icon = StruCadImages.BIMREVIEW;

                // Taken before reparenting, while TopLevelControl is still the main window, so the
                // new window opens at its corner.
                Point formLocation = this.TopLevelControl.Location;
                Size formSize = new Size(640, 480);

                mFullScreenForm.FormBorderStyle = FormBorderStyle.Sizable;
                mPreviousParent = this.Parent;

                // Layout is held while Dock is cleared, the parent changes and Dock is set to
                // Fill, so the control isn't laid out midway.
                this.SuspendLayout();
                this.Dock = DockStyle.None;
                this.Parent = mFullScreenForm;
                this.Dock = DockStyle.Fill;

                mFullScreenForm.Show();

                // Set after Show because, with the default start position, a location set earlier
                // is overridden when the window first appears.
                mFullScreenForm.Location = formLocation;
                mFullScreenForm.Size = formSize;

                this.ResumeLayout();
                this.FullScreen = true;
            }
            else
            {
                //close full screen form
                FullScreenFormClosing();
                // FullScreenFormClosing runs first so this control has been moved back out of the
                // window before Dispose, which would otherwise dispose it as a child. Close raises
                // FormClosing, which runs the restore steps again.
                mFullScreenForm.Close();
                mFullScreenForm.Dispose();
                mFullScreenForm = null;
                this.Focus();
            }
        }

        /// <summary>
        /// Puts the control back where it was: unchecks the FullScreen tool, reparents to the saved
        /// parent and docks it on the left through the main form under the caption that
        /// FullScreen_ToolClick undocked. Needs the host control's parent form to be a
        /// MainStruWalkerForm, or the cast throws.
        /// </summary>
        private void FullScreenFormClosing()
        {
            (this.mGridOptionsToolbarsManager.Tools["FullScreen"] as StateButtonTool).Checked = false;
            this.Parent = mPreviousParent;
            this.Dock = DockStyle.Left;
            TALLENEX.Applications.StruWalker.MainStruWalkerForm form = (Applications.StruWalker.MainStruWalkerForm)this.mControl.ParentForm;
            form.DockToolPanel(this, DockedLocation.DockedLeft, "Comparison Grid", "");
            this.FullScreen = false;
        }

        /// <summary>
        /// Filters AllChanges by the selected change-type button. Added and Removed match exactly,
        /// while Modified and Moved test a bit, so a change that is both Modified and Moved is
        /// listed under either of those but never under Added. A null or empty AllChanges gives a
        /// new empty list.
        /// </summary>
        public List<Change> GetRelevantChanges()
        {
            var reducedChanges = new List<Change>();
            // The designer sets AllowAllUp to false and checks All, so this option set always has
            // a selected tool.
            switch (this.mGridOptionsToolbarsManager.OptionSets["ChangeType"].SelectedTool.Key)
            {
                case "allStateButtonTool":
                    // All returns the AllChanges list itself rather than a copy.
                    if (this.AllChanges != null && this.AllChanges.Count != 0) reducedChanges = this.AllChanges;
                    break;
                case "addedStateButtonTool":
                    if (this.AllChanges != null && this.AllChanges.Count != 0) reducedChanges = this.AllChanges.Where(x => x.ChangeType == ChangeReason.Added).ToList();
                    break;
                case "modifiedStateButtonTool":
                    if (this.AllChanges != null && this.AllChanges.Count != 0) reducedChanges = this.AllChanges.Where(x => (x.ChangeType & ChangeReason.Modified) > 0).ToList();
                    break;
                case "removedStateButtonTool":
                    if (this.AllChanges != null && this.AllChanges.Count != 0) reducedChanges = this.AllChanges.Where(x => x.ChangeType == ChangeReason.Removed).ToList();
                    break;
                case "movedStateButtonTool":
                    if (this.AllChanges != null && this.AllChanges.Count != 0) reducedChanges = this.AllChanges.Where(x => (x.ChangeType & ChangeReason.Moved) > 0).ToList();
                    break;
            }
            return reducedChanges;
        }

        #region Event handlers

        /// <summary>
        /// Registers the base document as the first entry of the main form's ComparisonDocumentList
        /// and shows it as list item key 0, the entry that Remove and the move buttons keep fixed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.Document != null)
            {
                (this.StruWalkerForm as MainStruWalkerForm).ComparisonDocumentList.Add(this.Document);
                this.AddToListView(0, this.Document);
            }
        }
        
        private void ComparisonModeControl_ToolValueChanged(object sender, ToolEventArgs e)
        {
            // Each combo item's DataValue is an index into ComparisonDocumentList; only
            // ComparisonDocument changes here.
            int index = (int)((this.mGridOptionsToolbarsManager.Tools["comboBoxModels"] as ComboBoxTool).ValueList.SelectedItem as ValueListItem).DataValue;
            this.mComparisonDocument = (this.StruWalkerForm as MainStruWalkerForm).ComparisonDocumentList[index];
        }

        /// <summary>
        /// Decides by the FullScreen flag rather than the tool's Checked state.
        /// </summary>
        private void FullScreen_ToolClick(object sender, ToolClickEventArgs e)
        {
            if (!this.FullScreen)
            {
                var form = (Applications.StruWalker.MainStruWalkerForm)this.mControl.ParentForm;
                // The panel is undocked from the main form before the control is reparented into
                // its own window.
                form.UndockToolPanel(DockedLocation.DockedLeft, "Comparison Grid");
                this.SetFullScreen(true);
            }
            else
            {
                this.SetFullScreen(false);
            }
        }

        /// <summary>
        /// Runs when the full screen window closes by any route, including its close box, so the
        /// control always returns to the docked panel.
        /// </summary>
        private void FullScreenForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            FullScreenFormClosing();
        }
        
        /// <summary>
        /// Flips the view mode for the two view tools, then rebuilds from AllChanges through the
        /// current change-type filter, so the filter survives a view switch and a view switch keeps
        /// the filter.
        /// </summary>
        private void mGridOptionsToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "HierarchicalView":
                    if (this.mGridViewMode == GridViewMode.Hierarchical)
                    {
                        this.mGridViewMode = GridViewMode.Flat;
                    }
                    else
                    {
                        this.mGridViewMode = GridViewMode.Hierarchical;
                    }
                    break;
                case "AttributeView":
                    if (this.mAttributeViewMode == AttributeViewMode.Simple)
                    {
                        this.mAttributeViewMode = AttributeViewMode.Advanced;
                    }
                    else
                    {
                        this.mAttributeViewMode = AttributeViewMode.Simple;
                    }
                    break;
            }

            if (ComparisonModeToolKeys.Contains(e.Tool.Key))
            {
                this.PopulateGrid(this.GetRelevantChanges());
                
            }
            this.gridCompare.Refresh();
        }
       
      
        #endregion

        /// <summary>
        /// Tab 0 does nothing; tab 1 compares the first list item with the last; each generated
        /// pair tab compares the item at its Tag with the next item. It then stores the result in
        /// AllChanges and fills the grid.
        /// </summary>
        private void ultraTabControl1_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // Needs at least two documents and at least one generated pair tab, so Main Comparison
            // does nothing until GenerateTabs has run.
            if ((this.StruWalkerForm as MainStruWalkerForm).ComparisonDocumentList.Count > 1 && this.ultraTabControl1.Tabs.Count > 2)
            {
                int tabIndex = this.ultraTabControl1.SelectedTab.Index;
                if (!tabIndex.Equals(0))
                {
                    int indexList1;
                    int indexList2;

                    if (this.ultraTabControl1.SelectedTab.Index.Equals(1))
                    {
                        indexList1 = 0;
                        indexList2 = this.ListViewModels.Items.Count - 1;
                    }
                    else
                    {
                        indexList1 = (int)this.ultraTabControl1.SelectedTab.Tag;
                        indexList2 = indexList1 + 1;
                    }

                    // List items are positioned by comparison order but keyed by document index,
                    // e.g. items tagged [0, 2, 1] on Main Comparison compare documents 0 and 1.
                    var key1 = (int)this.ListViewModels.Items[indexList1].Tag;
                    var key2 = (int)this.ListViewModels.Items[indexList2].Tag;

                    this.Document = (this.StruWalkerForm as MainStruWalkerForm).ComparisonDocumentList[key1];
                    this.ComparisonDocument = (this.StruWalkerForm as MainStruWalkerForm).ComparisonDocumentList[key2];

                    // Document and ComparisonDocument are replaced first, since PopulateGrid and
                    // the 3D recoloring read them.
                    List<Change> changes = ComparisonAlgorithm.CompareTwoModels(this.Document, this.ComparisonDocument);

                    this.AllChanges = changes;
                    // The grid is filled with the full result, whichever change-type button is
                    // checked.
                    this.PopulateGrid(changes);
                }
            }
        }

        /// <summary>
        /// Moves each selected item one place up. Index 0 holds the base document and stays first,
        /// and the item at index 1 can't move above it; e.g. selected items at 2 and 3 end at 1 and
        /// 2.
        /// </summary>
        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            var items = this.ListViewModels.SelectedItems.ToList();

            foreach(var item in items)
            {
                if (!item.Index.Equals(0)==true && !item.Index.Equals(1)==true)
                {
                    int x = item.Index-1;
                    this.ListViewModels.Items.Remove(item);
                    this.ListViewModels.Items.Insert(x, item);
                    // Removing the item dropped it from the selection, so it is selected again to
                    // let repeated clicks keep moving it.
                    this.ListViewModels.SelectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Moves each selected item one place down; the base item at index 0 and the last item stay
        /// put.
        /// </summary>
        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            var items = this.ListViewModels.SelectedItems.ToList();
            // Reversed so that, when the selection is listed top to bottom, the lowest item moves
            // first and the one above it takes its freed place.
            items.Reverse();

            foreach (var item in items)
            {
                if (!item.Index.Equals(this.ListViewModels.Items.Count - 1) == true && !item.Index.Equals(0) == true)
                {
                    int x = item.Index + 1;
                    this.ListViewModels.Items.Remove(item);
                    this.ListViewModels.Items.Insert(x, item);
                    this.ListViewModels.SelectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Removes each selected document from ComparisonDocumentList and from the list, except the
        /// base document with key 0, and lowers ComparisonToolCounter once per removal.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            var items = this.ListViewModels.SelectedItems.ToList();
            items.Reverse();

            foreach (var item in items)
            {
                var index = (int)item.Tag;
                if (!item.Tag.Equals(0))
                {
                    (this.StruWalkerForm as MainStruWalkerForm).ComparisonDocumentList.RemoveAt(index);
                    this.ListViewModels.Items.Remove(item);
                    // Keys above the removed one move down with the document list.
                    foreach (UltraListViewItem other in this.ListViewModels.Items)
                    {
                        // Keys are indexes into the document list, so keys above the removed one
                        // shift down with it: keys [0, 1, 2, 3] minus 1 become [0, 1, 2].
                        if ((int)other.Tag > index)
                        {
                            other.Tag = (int)other.Tag - 1;
                        }
                    }
                    (this.StruWalkerForm as MainStruWalkerForm).ComparisonToolCounter--;
                }
            }            
        }
        /// <summary>
        /// Leaves only the host control's current document, as key 0 and list position 0, and sets
        /// ComparisonToolCounter to 1 for that single document.
        /// </summary>
        public void buttonClear_Click(object sender, EventArgs e)
        {
            (this.StruWalkerForm as MainStruWalkerForm).ComparisonDocumentList.Clear();
            (this.StruWalkerForm as MainStruWalkerForm).ComparisonToolCounter = 1;
            this.ListViewModels.Items.Clear();
            this.Document = (this.StruWalkerForm as MainStruWalkerForm).StruWalkerControl.StruWalkerDocument;
            this.AddToListView(0, this.Document);
            (this.StruWalkerForm as MainStruWalkerForm).ComparisonDocumentList.Add(this.Document);
        }
    }
}

/*
 * Hosts a docked panel that lists the connections of the current model, shows the selected ones in
 * a property grid, and drives a toolbar to add, delete, apply, remove, modify and report on them.
 * All model work goes through one BIMConnectManager, and the control keeps the list, grid and
 * toolbar in step with it. A model arrives through LoadModel or SelectedModelChanged, which
 * rebuild the list, refresh the grid and recompute tool states through UpdateCurrentState. Toolbar
 * and gallery clicks change the manager, rebuild or refresh the list, then call UpdateModel to
 * push the change to the viewer. Some additions hand the panel to a lazily created definition
 * wizard, which keeps it in Add mode until the wizard's end event returns control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win.UltraWinToolbars;

using TALLENEX.Shared.Controls;
using TALLENEX.Applications.StruWalker.Controls.UserTools;

using BIMConnect;

namespace TALLENEX.Applications.StruWalker.Controls
{
  public class BIMConnectToolControl : BaseToolControl
  {
    /// <summary>
    /// View is the normal state. Add is held while the definition wizard fills the panel, and in
    /// that state UpdateCurrentState disables the toolbar, list and grid.
    /// </summary>
    private enum BIMConnecToolMode { View = 0, Add = 1 };

    /// <summary>
    /// Holds the tool passed to the constructor. It is read and written only through UserTool.
    /// </summary>
    private BIMConnectionTool mBIMConnectionTool;

		/// <summary>
		/// The manager starts without a model. LoadModel or SelectedModelChanged assigns one.
		/// </summary>
		private BIMConnectManager mBIMConnectManager = new BIMConnectManager(null);
		/// <summary>
		/// Created on demand by DefinitionWizard. Read this field only through that property, so
		/// that the end-event subscription is made exactly once.
		/// </summary>
		private BIMConnectDefinitionToolControl mDefinitionWizard;
    /// <summary>
    /// Starts at View, the enum's zero value. The gallery handler sets it to Add, and
    /// EndDefinitionEventHandler sets it back to View.
    /// </summary>
    private BIMConnecToolMode mMode;

    /// <summary>
    /// InitializeComponent must run first, because the Tools lookups below rely on the tool keys it
    /// registers.
    /// </summary>
    public BIMConnectToolControl (BIMConnectionTool usertool)
		{
			this.InitializeComponent();

      // Every tool starts disabled; UpdateCurrentState enables them once the model is loaded in
      // OnLoad.
      this.mUltraToolbarsManager.Tools["AddConnection"].SharedProps.Enabled = false;
			this.mUltraToolbarsManager.Tools["DeleteConnection"].SharedProps.Enabled = false;
			this.mUltraToolbarsManager.Tools["ApplyConnection"].SharedProps.Enabled = false;
			this.mUltraToolbarsManager.Tools["RemoveConnection"].SharedProps.Enabled = false;
			this.mUltraToolbarsManager.Tools["ModifyConnection"].SharedProps.Enabled = false;
			this.mUltraToolbarsManager.Tools["Results"].SharedProps.Enabled = false;

			this.UserTool = usertool;
		}
		
		public BIMConnectionTool UserTool
		{
			get { return this.mBIMConnectionTool; }
			set { this.mBIMConnectionTool = value; }
		}
		
		/// <summary>
		/// The wizard is created on first use. Its end event is subscribed only once, together with
		/// that creation.
		/// </summary>
		private BIMConnectDefinitionToolControl DefinitionWizard
		{
			get
			{
				if (this.mDefinitionWizard == null)
				{
					// Tool not created yet, create it now that it is needed.
					this.mDefinitionWizard = new BIMConnectDefinitionToolControl(this.mBIMConnectManager);

					// Set the tools parent and let it fill this control
					this.mDefinitionWizard.Parent = this;
          this.mDefinitionWizard.Dock = DockStyle.Fill;

					// The handler is attached inside the null check, so each wizard end event
					// reaches EndDefinitionEventHandler exactly once.
					this.mDefinitionWizard.EndDefinitionEvent += new BIMConnectDefinitionToolControl.BIMConnectEndDefinitionEventHandler(this.EndDefinitionEventHandler);
				}

				return this.mDefinitionWizard;
			}
		}

    /// <summary>
    /// Null unless exactly one item is selected.
    /// </summary>
    private BIMConnection SelectedConnection
    {
      get
      {
        // A single selected item whose Tag is not a BIMConnection also yields null, through the as
        // cast below.
        if (this.ulvConnectionsList.SelectedItems.Count == 1)
          return this.ulvConnectionsList.SelectedItems[0].Tag as BIMConnection;
        return null;
      }
    }

    protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			// In the designer there is no viewer or model, so events and loading are skipped.
			if (!this.DesignMode)
			{
			  this.StruWalkerControl.ModelChanged += this.StruWalkerControl_ModelChanged;
        this.StruWalkerControl.SelectionChangedEvent += this.StruWalkerControl_SelectionChanged;
        this.ulvConnectionsList.ItemSelectionChanged += this.BIMConnections_SelectionChanged;
        this.ulvConnectionsList.MouseDown += this.ulvConnectionsList_MouseDown;

        // The list is forced into single-column list view, with icons from imageListStatus.
        // SetConnectionsListItemImage indexes that image list by key.
        this.ulvConnectionsList.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
			  this.ulvConnectionsList.ViewSettingsList.ImageList = this.imageListStatus;
			  this.ulvConnectionsList.ViewSettingsList.MultiColumn = false;

        this.mUltraToolbarsManager.ToolClick += this.UltraToolbarsManager_ToolClick;
        PopupGalleryTool addConnectionsTool = (PopupGalleryTool)this.mUltraToolbarsManager.Tools["AddConnection"];
        addConnectionsTool.GalleryToolItemClick += this.BIMConnectionsGallery_GalleryToolItemClick;
        this.mConnectionsPropertyGrid.PropertyValueChanged += this.BIMConnectionsPropertyGrid_PropertyValueChanged;

        // The gallery is filled before LoadModel. The Enabled value it sets on the Add tool is
        // later overridden by UpdateCurrentState, which enables Add whenever the executable path
        // is resolved.
        this.PopulateConnectionsGallery();
        this.LoadModel();
      }
		}

    /// <summary>
    /// Same steps as LoadModel, but for a model given by the caller instead of the selected one.
    /// </summary>
    public void SelectedModelChanged(StruWalkerModel model)
    {
      // Model is assigned first because the list, the grid and the state checks all read it.
      this.mBIMConnectManager.Model = model;
			this.PopulateConnectionsList();
      this.UpdatePropertyGrid();
      this.UpdateCurrentState();
    }
    
    /// <summary>
    /// Runs on load and on each ModelChanged event. A null model leaves the list empty, and the
    /// grid receives no objects.
    /// </summary>
    private void LoadModel()
    {
      this.mBIMConnectManager.Model = this.GetSelectedModel();
      this.PopulateConnectionsList();
      this.UpdatePropertyGrid();
      this.UpdateCurrentState();
    }
		
		/// <summary>
		/// Pushes the changes made here to the viewer.
		/// </summary>
		private void UpdateModel()
		{
			// Called only after an action succeeds, so the viewer shows the updated model.
			this.mStruWalkerControl.UpdateModel();
		}
    
    /// <summary>
    /// Recomputes enabled states in tiers. Add mode disables everything. An unresolved executable
    /// disables the panel and shows an error. An invalid model forces Apply and Remove off and
    /// lists the validation errors. Otherwise each tool follows the current selection, and the
    /// status panel is hidden.
    /// </summary>
    private void UpdateCurrentState()
    {
      // While the definition wizard fills this control, the toolbar, list and grid stay disabled.
      if (this.mMode == BIMConnecToolMode.Add)
      {
			  this.mUltraToolbarsManager.Enabled = this.ulvConnectionsList.Enabled = this.mConnectionsPropertyGrid.Enabled = false;
			  return;
			}

		  // Can we Add BIMConnect model
			bool exePathFound = BIMConnectDirectoriesManager.Instance.BIMConenctExePathResolved;
			// Without a resolved BIMConnect executable, the toolbar, list and grid all stay
			// disabled and the error text is shown.
			this.mUltraToolbarsManager.Enabled = this.ulvConnectionsList.Enabled = exePathFound;
			// The grid follows the same single-selection rule that UpdatePropertyGrid applies.
			this.mConnectionsPropertyGrid.Enabled = exePathFound && this.ulvConnectionsList.SelectedItems.Count == 1;
			if (!exePathFound)
      {
        string statusText = "Error!\r\nBIMConnect installation is not found.";
			  this.acUltraLabelModeInfo.Text = statusText;
			  this.ultraSplitterStatus.Visible = this.panelStatus.Visible = true;
			  // The status panel and its splitter are shown together, and Refresh repaints them
			  // before the early return.
			  this.Refresh();
        return;
      }

      this.mUltraToolbarsManager.Tools["AddConnection"].SharedProps.Enabled = true;
			// Delete works on any number of selected items, unlike Modify, Apply and Results,
			// which need exactly one.
			this.mUltraToolbarsManager.Tools["DeleteConnection"].SharedProps.Enabled = this.ulvConnectionsList.SelectedItems.Count > 0;
		  BIMConnection connection = this.SelectedConnection;
			// Modify needs exactly one selected connection whose status is not undefined.
			this.mUltraToolbarsManager.Tools["ModifyConnection"].SharedProps.Enabled = (connection != null && connection.Status != (int)BIMConnection.STATUS_TYPE.STATUS_UNDEFINED);
			// Results also needs result data on that single connection.
			this.mUltraToolbarsManager.Tools["Results"].SharedProps.Enabled = (connection != null && connection.ResultData != null);

			// Checks
			if (!this.mBIMConnectManager.IsValid)
			{
			  // On an invalid model, only Apply and Remove are forced off. Add, Delete, Modify and
			  // Results keep the states set above.
			  this.mUltraToolbarsManager.Tools["ApplyConnection"].SharedProps.Enabled = this.mUltraToolbarsManager.Tools["RemoveConnection"].SharedProps.Enabled = false;

			  // Not well defined model, don't let working with the connections
			  DataTable dt = this.mBIMConnectManager.ModelValidationReport();
        // Each report row adds one line of the form "Title : Error". For example, a row with Title
        // "Beam" and Error "no section" adds "Beam : no section" followed by CR LF.
        string statusText = string.Empty;
        foreach (DataRow statusRow in dt.Rows)
          statusText += statusRow["Title"] + " : " + statusRow["Error"] + "\r\n";
        // An empty validation report still gets a status text, so the panel never shows an empty
        // error.
        if (string.IsNullOrEmpty(statusText))
          statusText = "Not linked mode!!! : Model is not valid";
			  this.acUltraLabelModeInfo.Text = statusText;
			  this.ultraSplitterStatus.Visible = this.panelStatus.Visible = true;
			  this.Refresh();
        return;
			}
			
			// Enable/Disable toolbar items
      this.mUltraToolbarsManager.Tools["RemoveConnection"].SharedProps.Enabled = this.mBIMConnectManager.HasAppliedConnectionOnSelected();
			// Apply needs at least one selected model entity and exactly one selected connection
			// whose status is neither undefined nor a parameter error.
			this.mUltraToolbarsManager.Tools["ApplyConnection"].SharedProps.Enabled =   this.mBIMConnectManager.Model.GetSelectedEntities().Count() > 0 && connection != null && 
			                                                                                               connection.Status != (int)BIMConnection.STATUS_TYPE.STATUS_UNDEFINED &&
			                                                                                               connection.Status != (int)BIMConnection.STATUS_TYPE.STATUS_ERROR_PARAMETERS;
			  
			// Reaching this point means the model is valid, so the status panel and its splitter
			// are hidden.
			this.acUltraLabelModeInfo.Text = "Valid model!";
			this.ultraSplitterStatus.Visible = this.panelStatus.Visible = false;
    }
    
    /// <summary>
    /// Builds the Add gallery once from the static ConnectionsList catalog. It creates one group
    /// per design code, one filter per caption plus the All filter, and one item for each
    /// connection whose image loads.
    /// </summary>
    private void PopulateConnectionsGallery()
    {
      PopupGalleryTool popupGalleryTool = (PopupGalleryTool)this.mUltraToolbarsManager.Tools["AddConnection"];

      // The "All Connections" filter receives every group key. Each other filter is keyed by its
      // category caption.
      GalleryToolItemGroupFilter tbrFilter = popupGalleryTool.GroupFilters.Add("All Connections");

      // A null catalog disables the Add tool and leaves only the empty All filter.
      List<BIMConnection> connectionList = BIMConnectManager.ConnectionsList;
      popupGalleryTool.SharedProps.Enabled = connectionList != null;
      if (connectionList == null)
        return;

      int idx = 0;
      foreach (BIMConnection conn in connectionList)
      {
        // The item key is a running index. It only advances after an item is added, so the keys of
        // added items stay unique and contiguous.
        GalleryToolItem item = new GalleryToolItem(idx.ToString(), string.Empty);
        string key = conn.DesignCodeString;
        string category = conn.DesignCodeString;
        // For example, design code X gives the resource key ConnectionCategoryXCaption. If that
        // string exists, its text becomes the caption; otherwise the code itself is shown.
        string categoryTitle = "ConnectionCategory" + key + "Caption";
        if (TALLENEX.Shared.StruCad.SystemStringHandler.StringExists(categoryTitle))
          category = TALLENEX.Shared.StruCad.SystemStringHandler.GetString(categoryTitle);
        // Groups are keyed by design code, so connections that share a code fall into one group.
        if (!popupGalleryTool.Groups.Exists(key))
        {
          GalleryToolItemGroup group = new GalleryToolItemGroup(key, category);
          popupGalleryTool.Groups.Add(group);
          // Each new group key also joins the All filter, so that filter covers every group.
          tbrFilter.Groups.Add(@group.Key);
        }
        // When two design codes share one caption, only the first key is added to that caption's
        // filter.
        if (!popupGalleryTool.GroupFilters.Exists(category))
        {
          GalleryToolItemGroupFilter filter = popupGalleryTool.GroupFilters.Add(category);
          filter.Groups.Add(key);
        }

        string title = conn.Name;
        // Any exception while loading the image, such as from the Bitmap constructor, skips the
        // item without adding it, and idx does not advance.
        try
        {
          string pipPartImagePath = BIMConnectDirectoriesManager.Instance.GetConnectionImagePath(conn.ConnectionType);
          Bitmap bitmap = new Bitmap(pipPartImagePath);
          // GetThumbnailImage requires an abort callback; this one never asks to abort.
          Image img = bitmap.GetThumbnailImage(64, 64, new Image.GetThumbnailImageAbort(delegate () { return false; }), System.IntPtr.Zero);
          item.Settings.Appearance.Image = img;
          item.ToolTipText = title;
          item.Tag = conn;
          // The thumbnail is a separate image, so the source bitmap can be disposed once the
          // thumbnail exists.
          bitmap.Dispose();

          popupGalleryTool.Items.Add(item);
          // The item is added to the tool first and then referenced by its key from its
          // design-code group.
          popupGalleryTool.Groups[key].Items.Add(item.Key);
          ++idx;
        }
        catch(Exception)
        { }
      }
      popupGalleryTool.MinDropDownColumns = 4;
      // If no image loaded at all, the Add tool is hidden.
      popupGalleryTool.SharedProps.Visible = popupGalleryTool.Items.Count > 0;
    }

		/// <summary>
		/// bSelectLast selects the last list item after an add. Otherwise the first item is
		/// selected.
		/// </summary>
		public void PopulateConnectionsList(bool bSelectLast=false)
		{
      // The list is rebuilt from scratch. With no model it stays empty.
      this.ulvConnectionsList.Items.Clear();
      if (this.mBIMConnectManager.Model == null)
        return;
		  foreach (BIMConnection bimConnection in this.mBIMConnectManager.Model.BIMConnections)
		  {
			  // The connection name serves as both key and text. The rename handler finds items by
			  // this key.
			  this.ulvConnectionsList.Items.Add(bimConnection.Name, bimConnection.Name);
			  // The Tag carries the connection; selection, the property grid, delete and rename
			  // all read it from there.
			  this.ulvConnectionsList.Items[this.ulvConnectionsList.Items.Count - 1].Tag = bimConnection;
			  this.SetConnectionsListItemImage(this.ulvConnectionsList.Items[this.ulvConnectionsList.Items.Count - 1]);
		  }
		  if (this.ulvConnectionsList.Items.Count > 0)
		  {
        this.ulvConnectionsList.Focus();
        // After an add, the last item is selected, so the new connection shows in the grid.
        if (bSelectLast)
          this.ulvConnectionsList.PerformAction(Infragistics.Win.UltraWinListView.UltraListViewAction.AppendSelectLast);
        else
          this.ulvConnectionsList.PerformAction(Infragistics.Win.UltraWinListView.UltraListViewAction.SelectFirst);
      }
    }
		
		/// <summary>
		/// Re-applies the status icons to every item without rebuilding the list.
		/// </summary>
		private void PopulateConnectionsListImages()
		{
		  foreach (Infragistics.Win.UltraWinListView.UltraListViewItem item in this.ulvConnectionsList.Items)
			  this.SetConnectionsListItemImage(item);
		}
		
		private void SetConnectionsListItemImage(Infragistics.Win.UltraWinListView.UltraListViewItem item)
		{
      // An item without a connection in its Tag shows the Undefined icon.
      if (item.Tag is BIMConnection == false)
      {
        // IndexOfKey gives the position of the key in imageListStatus, so the appearance image is
        // set by index.
        item.Appearance.Image = this.imageListStatus.Images.IndexOfKey("Undefined");
        return;
      }
			BIMConnection bimConnection = item.Tag as BIMConnection;
			// Status is stored as an int and cast to the enum for the switch.
			BIMConnection.STATUS_TYPE status = (BIMConnection.STATUS_TYPE)bimConnection.Status;
		  // A status outside these four cases leaves the item's image unchanged.
		  switch (status)
		  {
		    case BIMConnection.STATUS_TYPE.STATUS_UNDEFINED: item.Appearance.Image = this.imageListStatus.Images.IndexOfKey("Undefined"); break;
		    case BIMConnection.STATUS_TYPE.STATUS_ERROR_PARAMETERS: item.Appearance.Image = this.imageListStatus.Images.IndexOfKey("Warning"); break;
		    case BIMConnection.STATUS_TYPE.STATUS_ERROR_RUN: item.Appearance.Image = this.imageListStatus.Images.IndexOfKey("Error"); break;
		    case BIMConnection.STATUS_TYPE.STATUS_READY: item.Appearance.Image = this.imageListStatus.Images.IndexOfKey("OK"); break;
		  }
		}

    public void UpdatePropertyGrid()
    {
      // Clearing first drops the previous selection from the grid before the new set is assigned.
      this.mConnectionsPropertyGrid.SelectedObjects = null;
		  // The items are collected as objects because SelectedObjects takes an object array. With
		  // no selection the grid is left empty and disabled.
		  List<object> selectedConnections = new List<object>();
		  foreach (Infragistics.Win.UltraWinListView.UltraListViewItem item in this.ulvConnectionsList.SelectedItems)
  		  selectedConnections.Add(item.Tag as BIMConnection);
      this.mConnectionsPropertyGrid.SelectedObjects = selectedConnections.ToArray();
      // Editing is allowed only for a single connection; with several selected the grid is shown
      // but disabled.
      this.mConnectionsPropertyGrid.Enabled = (selectedConnections.Count == 1);
      this.mConnectionsPropertyGrid.ExpandAllGridItems();
    }
    
    #region Event handlers

    private void StruWalkerControl_ModelChanged(object sender, EventArgs e)
    {
      this.LoadModel();
    }

    /// <summary>
    /// Viewer selection affects Apply and Remove, so only the tool states are recomputed.
    /// </summary>
    private void StruWalkerControl_SelectionChanged(object sender, EventArgs e)
    {
      this.UpdateCurrentState();
    }

		/// <summary>
		/// The grid is updated first, then the states. UpdateCurrentState reads the same list
		/// selection to set Modify, Apply and Results.
		/// </summary>
		private void BIMConnections_SelectionChanged(object sender, Infragistics.Win.UltraWinListView.ItemSelectionChangedEventArgs e)
		{
      this.UpdatePropertyGrid();
      this.UpdateCurrentState();
		}
		
    /// <summary>
    /// Dispatches on the tool key. Keys not listed here do nothing in this handler.
    /// </summary>
    private void UltraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
		{
		  switch (e.Tool.Key)
		  {
		    case "DeleteConnection":
          // Any answer other than Yes cancels the delete.
          if (MessageBox.Show(BIMConnectionStrings.BIMConnectPromptDelete, BIMConnectionStrings.BIMConnectCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            return;
          // Every selected connection is deleted. The rebuild afterwards selects the first item
          // again.
          foreach (object item in this.ulvConnectionsList.SelectedItems)
          {
            // Each selected entry is cast back to its list item to reach the connection in its
            // Tag.
            Infragistics.Win.UltraWinListView.UltraListViewItem ultraListViewItem	= item as Infragistics.Win.UltraWinListView.UltraListViewItem;
            this.mBIMConnectManager.DeleteConnection((ultraListViewItem.Tag as BIMConnection));
          }
          // The list is rebuilt only after the loop, so the selected items are not changed while
          // they are enumerated.
          this.PopulateConnectionsList();
          this.UpdateModel();
          break;
				case "ApplyConnection":
          // States and viewer are updated only when the manager reports success. The same rule
          // holds for Remove and Modify.
          if (this.mBIMConnectManager.ApplyConnection(this.SelectedConnection))
          {
            this.UpdateCurrentState();
            this.UpdateModel();
          }
          break;
		    case "RemoveConnection":
          {
		        // The selected entities are copied into a list before the removal runs.
		        List<Entity> entities = new List<Entity>(this.mBIMConnectManager.Model.GetSelectedEntities());
		        int removedCount;
            int affectedCount;
            // A null is passed as the second argument. The two out counts are filled but not read
            // here.
            if (this.mBIMConnectManager.RemoveConnection(entities, null, out removedCount, out affectedCount))
		        {
			        this.UpdateCurrentState();
			        this.UpdateModel();
		        }
          }
          break;
		    case "ModifyConnection":
          if (this.mBIMConnectManager.ModifyConnection(this.SelectedConnection))
          {
			      // The status may change when the connection is rerun, so the icon of the
			      // selected item is set again.
			      this.SetConnectionsListItemImage(this.ulvConnectionsList.SelectedItems[0]);
			      this.ulvConnectionsList.Refresh();
			      this.mConnectionsPropertyGrid.Refresh();
            this.UpdateCurrentState();
            this.UpdateModel();
          }
          break;
				// Results goes through the static manager call. With no single selection, it
				// receives null.
				case "Results": BIMConnectManager.OpenResults(this.SelectedConnection); break;
		  }
		}

    /// <summary>
    /// Runs when a gallery item is clicked. PopulateConnectionsGallery set each item's Tag to its
    /// catalog connection.
    /// </summary>
    private void BIMConnectionsGallery_GalleryToolItemClick(object sender, GalleryToolItemEventArgs e)
    {
      if (e.Item.Tag is BIMConnection == false)
      {
        // An item without a BIMConnection Tag is reported as invalid data, and nothing is added.
        MessageBox.Show(BIMConnectionStrings.BIMConnectInvalidDataError, BIMConnectionStrings.BIMConnectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      BIMConnection conn = e.Item.Tag as BIMConnection;
      // Only the listed types can be added. They all fall through to one shared block.
      switch (conn.ConnectionType)
      {
        case BIMConnection.CONNECTION.FABRIC_PROP_WEB_FLANGE_BUTT_NUMBERING:
        case BIMConnection.CONNECTION.FABRIC_BM_BASEPLATE_TOCLTORCLPROPPROP:
        case BIMConnection.CONNECTION.FABRIC_BM_BASEPLATE_TCLSLTCLTCL:
        case BIMConnection.CONNECTION.FRPFSHSEATCONNSHSEATPROPLISTPLATE:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_2_1_SECTION:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_2_1_STOCK_CLEARANCE:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_2_2_PARALLEL_SECTION:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_2_2_CROSSING_SECTION:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_2_3:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_3_2_SECTION:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_3_2_2ANGLE_TCL:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_3_3_SECTION:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_3_3_RECTANGLE_2HOLE:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_3_3_RECTANGLE_3HOLE:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_3_3_RECTANGLE_ENDHOLE:
        case BIMConnection.CONNECTION.FRS_BM_SPLICE_3_3_LBOLT:
        case BIMConnection.CONNECTION.FABRIC_PROP_WEB_FLANGE_NO_BUTT_NUMBERING:
          // Connections of these types go one of two ways, depending on IsValid: straight into the
          // model, or through the definition wizard.
          if (this.mBIMConnectManager.IsValid == false)
          {
            // We can directly add this connection to model
		        this.mBIMConnectManager.AddConnection(conn, addToList:true, manualAdd:true);
				    // bSelectLast selects the last list item, and the grid shows it.
				    this.PopulateConnectionsList(bSelectLast:true);
            this.UpdateModel();
          }
          // Need definition wizards to define the connection
          else if (this.DefinitionWizard.StartDefinition(new BIMConnection(this.mBIMConnectManager.Model, conn)))
          {
            // Add mode locks the panel until EndDefinitionEventHandler sets the mode back to View.
            this.mMode = BIMConnecToolMode.Add;
            this.UpdateCurrentState();

          }
          break;
        case BIMConnection.CONNECTION.FABRIC_CUSTOM:
        // FABRIC_CUSTOM and any type not listed above are rejected with a message.
        default:
          MessageBox.Show(BIMConnectionStrings.BIMConnectConnectionNotSupported, BIMConnectionStrings.BIMConnectCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          break;
      }
    }
    
    /// <summary>
    /// Only Name edits get special handling. Every edit ends with a refresh of the list and the
    /// grid.
    /// </summary>
    private void BIMConnectionsPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      // The name property is edited, make sure the name is valid
      if (e.ChangedItem.PropertyDescriptor.Name == "Name")
      {
        bool reverse = false;
        // Both values come from the grid event: the value as typed and the value before the edit.
        string newName = (string)e.ChangedItem.Value;
        string oldName = (string)e.OldValue;

        // List items are keyed by connection name (see PopulateConnectionsList), so the item is
        // looked up by the name it had before the edit.
        if (this.ulvConnectionsList.Items.Exists(oldName))
        {
          // Name has a maximum allowed length
          if (newName.Length > BIMConnectManager.MaxConnectionNameLength)
          {
            if (MessageBox.Show(BIMConnectionStrings.BIMConnectNameMaxLengthErrorQuestion, BIMConnectionStrings.BIMConnectCaption, 
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
              reverse = true;
            // Truncation runs only when the user accepts it. For example, a 12-character name with
            // a limit of 10 keeps its first 10 characters.
            newName = newName.Remove(BIMConnectManager.MaxConnectionNameLength);
          }

          // The item is looked up by the old name, because its key still holds that name.
          Infragistics.Win.UltraWinListView.UltraListViewItem item = this.ulvConnectionsList.Items[oldName];
          BIMConnection conn = item.Tag as BIMConnection;
          // The property grid has already written the new name into the object, so the old name is
          // put back first. If the rename is declined or refused, the connection keeps its old
          // name, and RenameConnection receives the connection still under its old name.
          conn.Name = oldName;
          if (reverse == false)
          {
            // Rename the connection, but make sure that the new connection does not already exist in the model.
            if (this.mBIMConnectManager.RenameConnection(conn, newName))
            {
              // Key and text must follow the new name, or later lookups by name would miss this
              // item.
              item.Key = newName;
              item.Value = newName;
              this.UpdateModel();
            }
            else
              MessageBox.Show(BIMConnectionStrings.BIMConnectNameExists, BIMConnectionStrings.BIMConnectCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
      }

      // The refresh always runs, so a declined or refused rename shows the old name again.
      this.ulvConnectionsList.Refresh();
      this.mConnectionsPropertyGrid.Refresh();
    }

    private void EndDefinitionEventHandler(object sender)
    {
      // The mode is reset before anything else, so UpdateCurrentState at the end re-enables the
      // panel even when no connection comes back.
      this.mMode = BIMConnecToolMode.View;

      BIMConnection conn = this.DefinitionWizard.EndDefinition();
		  // A null result means there is nothing to add; only the state is refreshed.
		  if (conn != null)
      {
		    // manualAdd is false here. It is true in the direct-add path of the gallery handler.
		    this.mBIMConnectManager.AddConnection(conn, addToList:true, manualAdd:false);
			  this.PopulateConnectionsList(bSelectLast:true);
			  this.UpdateModel();
      }
		  this.UpdateCurrentState();
    }
    
    #endregion
    
    #region ACUltraListView

    private void ulvConnectionsList_MouseDown(object sender, MouseEventArgs e)
		{
		}
    
    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Owns the designer-made components, such as the toolbar manager and the image lists, so
    /// Dispose frees them together.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mUltraToolbarsManager;
    private Infragistics.Win.Misc.UltraPanel BaseToolControl_Fill_Panel;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Bottom;
    private System.Windows.Forms.ImageList imageListToolBarLarge;
    private System.Windows.Forms.ImageList imageListToolbarSmall;
    private System.Windows.Forms.Panel panelStatus;
    private Infragistics.Win.Misc.UltraSplitter ultraSplitterStatus;
    /// <summary>
    /// Supplies the list status icons, looked up by key in SetConnectionsListItemImage.
    /// </summary>
    private System.Windows.Forms.ImageList imageListStatus;
    private System.Windows.Forms.Panel panelConnectionsList;
    private Infragistics.Win.Misc.UltraSplitter ultraSplitterConnectionInfo;
    private System.Windows.Forms.Panel panelConnectionInfo;
    private TALLENEX.Shared.Controls.ACUltraLabel mConnectionPropertiesLabel;
    private TALLENEX.Shared.Controls.ACUltraLabel acUltraLabelModeInfo;
    private TALLENEX.Shared.Controls.ACUltraLabel mConnectionsListLabel;
    private Infragistics.Win.UltraWinListView.UltraListView ulvConnectionsList;
    /// <summary>
    /// Internal, unlike the other designer fields, so other types in the same assembly can reach
    /// the grid.
    /// </summary>
    internal TALLENEX.Shared.Controls.ACPropertyGrid mConnectionsPropertyGrid;

    /// <summary>
    /// Disposes the container's components before the base control's own disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. It registers the toolbar tools by key, including a popup menu and an
    /// ExportFile button that no handler shown here handles. It also assigns tool images from the
    /// two toolbar image lists and names the status icons Error, OK2, Undefined, Warning and OK,
    /// the keys that SetConnectionsListItemImage looks up.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("mBIMConnectionToolsToolbar");
      Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool2 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("AddConnection");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteConnection");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyConnection");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveConnection");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ModifyConnection");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Results");
      Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool1 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("AddConnection");
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteConnection");
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyConnection");
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveConnection");
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ModifyConnection");
      Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Results");
      Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ConnectionPopupMenuTool");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportFile");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportFile");
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BIMConnectToolControl));
      this.mUltraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
      this.imageListToolBarLarge = new System.Windows.Forms.ImageList(this.components);
      this.imageListToolbarSmall = new System.Windows.Forms.ImageList(this.components);
      this.BaseToolControl_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
      this.panelConnectionsList = new System.Windows.Forms.Panel();
      this.ulvConnectionsList = new Infragistics.Win.UltraWinListView.UltraListView();
      this.mConnectionsListLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
      this.ultraSplitterConnectionInfo = new Infragistics.Win.Misc.UltraSplitter();
      this.panelConnectionInfo = new System.Windows.Forms.Panel();
      this.mConnectionsPropertyGrid = new TALLENEX.Shared.Controls.ACPropertyGrid(this.components);
      this.mConnectionPropertiesLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
      this.ultraSplitterStatus = new Infragistics.Win.Misc.UltraSplitter();
      this.panelStatus = new System.Windows.Forms.Panel();
      this.acUltraLabelModeInfo = new TALLENEX.Shared.Controls.ACUltraLabel();
      this._BaseToolControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._BaseToolControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._BaseToolControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._BaseToolControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.imageListStatus = new System.Windows.Forms.ImageList(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.mUltraToolbarsManager)).BeginInit();
      this.BaseToolControl_Fill_Panel.ClientArea.SuspendLayout();
      this.BaseToolControl_Fill_Panel.SuspendLayout();
      this.panelConnectionsList.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ulvConnectionsList)).BeginInit();
      this.panelConnectionInfo.SuspendLayout();
      this.panelStatus.SuspendLayout();
      this.SuspendLayout();
      // 
      // mUltraToolbarsManager
      // 
      this.mUltraToolbarsManager.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.True;
      this.mUltraToolbarsManager.DesignerFlags = 1;
      this.mUltraToolbarsManager.DockWithinContainer = this;
      this.mUltraToolbarsManager.ImageListLarge = this.imageListToolBarLarge;
      this.mUltraToolbarsManager.ImageListSmall = this.imageListToolbarSmall;
      this.mUltraToolbarsManager.ImageSizeLarge = new System.Drawing.Size(24, 24);
      this.mUltraToolbarsManager.LockToolbars = true;
      this.mUltraToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
      this.mUltraToolbarsManager.ShowFullMenusDelay = 500;
      this.mUltraToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
      ultraToolbar1.DockedColumn = 0;
      ultraToolbar1.DockedRow = 0;
      ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupGalleryTool2,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10});
      ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
      ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
      ultraToolbar1.ShowInToolbarList = false;
      resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
      this.mUltraToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
      appearance5.Image = "BIMConnectAdd";
      popupGalleryTool1.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
      appearance6.Image = "BIMConnectAdd";
      popupGalleryTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
      resources.ApplyResources(popupGalleryTool1.SharedPropsInternal, "popupGalleryTool1.SharedPropsInternal");
      popupGalleryTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      popupGalleryTool1.ForceApplyResources = "SharedPropsInternal";
      appearance7.Image = "BIMConnectDelete";
      buttonTool1.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
      appearance8.Image = "BIMConnectDelete";
      buttonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
      resources.ApplyResources(buttonTool1.SharedPropsInternal, "buttonTool1.SharedPropsInternal");
      buttonTool1.ForceApplyResources = "SharedPropsInternal";
      appearance9.Image = "BIMConnectApply";
      buttonTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
      appearance10.Image = "BIMConnectApply";
      buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
      resources.ApplyResources(buttonTool2.SharedPropsInternal, "buttonTool2.SharedPropsInternal");
      buttonTool2.ForceApplyResources = "SharedPropsInternal";
      appearance11.Image = "BIMConnectRemove";
      buttonTool3.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
      appearance12.Image = "BIMConnectRemove";
      buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
      resources.ApplyResources(buttonTool3.SharedPropsInternal, "buttonTool3.SharedPropsInternal");
      buttonTool3.ForceApplyResources = "SharedPropsInternal";
      appearance13.Image = "BIMConnectRun";
      buttonTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
      appearance14.Image = "BIMConnectRun";
      buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
      resources.ApplyResources(buttonTool4.SharedPropsInternal, "buttonTool4.SharedPropsInternal");
      buttonTool4.ForceApplyResources = "SharedPropsInternal";
      appearance15.Image = "BIMConnectReport";
      buttonTool5.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
      appearance16.Image = "BIMConnectReport";
      buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
      resources.ApplyResources(buttonTool5.SharedPropsInternal, "buttonTool5.SharedPropsInternal");
      buttonTool5.ForceApplyResources = "SharedPropsInternal";
      resources.ApplyResources(popupMenuTool1.SharedPropsInternal, "popupMenuTool1.SharedPropsInternal");
      popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool12});
      popupMenuTool1.ForceApplyResources = "SharedPropsInternal";
      resources.ApplyResources(buttonTool11.SharedPropsInternal, "buttonTool11.SharedPropsInternal");
      buttonTool11.ForceApplyResources = "SharedPropsInternal";
      this.mUltraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupGalleryTool1,
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            popupMenuTool1,
            buttonTool11});
      this.mUltraToolbarsManager.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      // 
      // imageListToolBarLarge
      // 
      this.imageListToolBarLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolBarLarge.ImageStream")));
      this.imageListToolBarLarge.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListToolBarLarge.Images.SetKeyName(0, "BIMConnectAdd");
      this.imageListToolBarLarge.Images.SetKeyName(1, "BIMConnectDelete");
      this.imageListToolBarLarge.Images.SetKeyName(2, "BIMConnectApply");
      this.imageListToolBarLarge.Images.SetKeyName(3, "BIMConnectRemove");
      this.imageListToolBarLarge.Images.SetKeyName(4, "BIMConnectRun");
      this.imageListToolBarLarge.Images.SetKeyName(5, "BIMConnectReport");
      // 
      // imageListToolbarSmall
      // 
      this.imageListToolbarSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolbarSmall.ImageStream")));
      this.imageListToolbarSmall.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListToolbarSmall.Images.SetKeyName(0, "BIMConnectAdd");
      this.imageListToolbarSmall.Images.SetKeyName(1, "BIMConnectDelete");
      this.imageListToolbarSmall.Images.SetKeyName(2, "BIMConnectApply");
      this.imageListToolbarSmall.Images.SetKeyName(3, "BIMConnectRemove");
      this.imageListToolbarSmall.Images.SetKeyName(4, "BIMConnectRun");
      this.imageListToolbarSmall.Images.SetKeyName(5, "BIMConnectReport");
      // 
      // BaseToolControl_Fill_Panel
      // 
      this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.panelConnectionsList);
      this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.ultraSplitterConnectionInfo);
      this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.panelConnectionInfo);
      this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.ultraSplitterStatus);
      this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.panelStatus);
      this.BaseToolControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
      resources.ApplyResources(this.BaseToolControl_Fill_Panel, "BaseToolControl_Fill_Panel");
      this.BaseToolControl_Fill_Panel.Name = "BaseToolControl_Fill_Panel";
      // 
      // panelConnectionsList
      // 
      this.panelConnectionsList.Controls.Add(this.ulvConnectionsList);
      this.panelConnectionsList.Controls.Add(this.mConnectionsListLabel);
      resources.ApplyResources(this.panelConnectionsList, "panelConnectionsList");
      this.panelConnectionsList.Name = "panelConnectionsList";
      // 
      // ulvConnectionsList
      // 
      resources.ApplyResources(this.ulvConnectionsList, "ulvConnectionsList");
      this.ulvConnectionsList.GroupHeadersVisible = Infragistics.Win.DefaultableBoolean.False;
      this.ulvConnectionsList.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
      this.ulvConnectionsList.ItemSettings.HideSelection = false;
      this.ulvConnectionsList.Name = "ulvConnectionsList";
      this.ulvConnectionsList.ShowGroups = false;
      this.ulvConnectionsList.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
      // 
      // mConnectionsListLabel
      // 
      appearance1.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(appearance1, "appearance1");
      this.mConnectionsListLabel.Appearance = appearance1;
      resources.ApplyResources(this.mConnectionsListLabel, "mConnectionsListLabel");
      this.mConnectionsListLabel.Name = "mConnectionsListLabel";
      // 
      // ultraSplitterConnectionInfo
      // 
      this.ultraSplitterConnectionInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this.ultraSplitterConnectionInfo.CollapseUIType = Infragistics.Win.Misc.CollapseUIType.None;
      this.ultraSplitterConnectionInfo.Cursor = System.Windows.Forms.Cursors.HSplit;
      resources.ApplyResources(this.ultraSplitterConnectionInfo, "ultraSplitterConnectionInfo");
      appearance2.BackColor = System.Drawing.Color.White;
      this.ultraSplitterConnectionInfo.HotTrackingAppearance = appearance2;
      this.ultraSplitterConnectionInfo.Name = "ultraSplitterConnectionInfo";
      this.ultraSplitterConnectionInfo.RestoreExtent = 306;
      // 
      // panelConnectionInfo
      // 
      this.panelConnectionInfo.Controls.Add(this.mConnectionsPropertyGrid);
      this.panelConnectionInfo.Controls.Add(this.mConnectionPropertiesLabel);
      resources.ApplyResources(this.panelConnectionInfo, "panelConnectionInfo");
      this.panelConnectionInfo.Name = "panelConnectionInfo";
      // 
      // mConnectionsPropertyGrid
      // 
      this.mConnectionsPropertyGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      resources.ApplyResources(this.mConnectionsPropertyGrid, "mConnectionsPropertyGrid");
      this.mConnectionsPropertyGrid.HelpBackColor = System.Drawing.SystemColors.Window;
      this.mConnectionsPropertyGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
      this.mConnectionsPropertyGrid.Name = "mConnectionsPropertyGrid";
      this.mConnectionsPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
      this.mConnectionsPropertyGrid.ToolbarVisible = false;
      // 
      // mConnectionPropertiesLabel
      // 
      appearance3.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(appearance3, "appearance3");
      this.mConnectionPropertiesLabel.Appearance = appearance3;
      resources.ApplyResources(this.mConnectionPropertiesLabel, "mConnectionPropertiesLabel");
      this.mConnectionPropertiesLabel.Name = "mConnectionPropertiesLabel";
      // 
      // ultraSplitterStatus
      // 
      this.ultraSplitterStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this.ultraSplitterStatus.BorderStyle = Infragistics.Win.UIElementBorderStyle.Default;
      this.ultraSplitterStatus.CollapseUIType = Infragistics.Win.Misc.CollapseUIType.None;
      this.ultraSplitterStatus.Cursor = System.Windows.Forms.Cursors.HSplit;
      resources.ApplyResources(this.ultraSplitterStatus, "ultraSplitterStatus");
      this.ultraSplitterStatus.Name = "ultraSplitterStatus";
      this.ultraSplitterStatus.RestoreExtent = 66;
      // 
      // panelStatus
      // 
      resources.ApplyResources(this.panelStatus, "panelStatus");
      this.panelStatus.Controls.Add(this.acUltraLabelModeInfo);
      this.panelStatus.Name = "panelStatus";
      // 
      // acUltraLabelModeInfo
      // 
      appearance4.BackColor = System.Drawing.Color.Transparent;
      appearance4.BorderColor = System.Drawing.Color.Black;
      appearance4.BorderColor2 = System.Drawing.Color.Red;
      appearance4.Image = "warning.ico";
      appearance4.ImageHAlign = Infragistics.Win.HAlign.Left;
      appearance4.ImageVAlign = Infragistics.Win.VAlign.Top;
      resources.ApplyResources(appearance4, "appearance4");
      this.acUltraLabelModeInfo.Appearance = appearance4;
      resources.ApplyResources(this.acUltraLabelModeInfo, "acUltraLabelModeInfo");
      this.acUltraLabelModeInfo.Cursor = System.Windows.Forms.Cursors.Default;
      this.acUltraLabelModeInfo.Name = "acUltraLabelModeInfo";
      // 
      // _BaseToolControl_Toolbars_Dock_Area_Left
      // 
      this._BaseToolControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._BaseToolControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._BaseToolControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this._BaseToolControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Left, "_BaseToolControl_Toolbars_Dock_Area_Left");
      this._BaseToolControl_Toolbars_Dock_Area_Left.Name = "_BaseToolControl_Toolbars_Dock_Area_Left";
      this._BaseToolControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mUltraToolbarsManager;
      // 
      // _BaseToolControl_Toolbars_Dock_Area_Right
      // 
      this._BaseToolControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._BaseToolControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._BaseToolControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this._BaseToolControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Right, "_BaseToolControl_Toolbars_Dock_Area_Right");
      this._BaseToolControl_Toolbars_Dock_Area_Right.Name = "_BaseToolControl_Toolbars_Dock_Area_Right";
      this._BaseToolControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mUltraToolbarsManager;
      // 
      // _BaseToolControl_Toolbars_Dock_Area_Top
      // 
      this._BaseToolControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._BaseToolControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._BaseToolControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this._BaseToolControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Top, "_BaseToolControl_Toolbars_Dock_Area_Top");
      this._BaseToolControl_Toolbars_Dock_Area_Top.Name = "_BaseToolControl_Toolbars_Dock_Area_Top";
      this._BaseToolControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mUltraToolbarsManager;
      // 
      // _BaseToolControl_Toolbars_Dock_Area_Bottom
      // 
      this._BaseToolControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._BaseToolControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._BaseToolControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this._BaseToolControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Bottom, "_BaseToolControl_Toolbars_Dock_Area_Bottom");
      this._BaseToolControl_Toolbars_Dock_Area_Bottom.Name = "_BaseToolControl_Toolbars_Dock_Area_Bottom";
      this._BaseToolControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mUltraToolbarsManager;
      // 
      // imageListStatus
      // 
      this.imageListStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStatus.ImageStream")));
      this.imageListStatus.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListStatus.Images.SetKeyName(0, "Error");
      this.imageListStatus.Images.SetKeyName(1, "OK2");
      this.imageListStatus.Images.SetKeyName(2, "Undefined");
      this.imageListStatus.Images.SetKeyName(3, "Warning");
      this.imageListStatus.Images.SetKeyName(4, "OK");
      // 
      // BIMConnectToolControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.BaseToolControl_Fill_Panel);
      this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Left);
      this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Right);
      this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Bottom);
      this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Top);
      this.Name = "BIMConnectToolControl";
      ((System.ComponentModel.ISupportInitialize)(this.mUltraToolbarsManager)).EndInit();
      this.BaseToolControl_Fill_Panel.ClientArea.ResumeLayout(false);
      this.BaseToolControl_Fill_Panel.ResumeLayout(false);
      this.panelConnectionsList.ResumeLayout(false);
      this.panelConnectionsList.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ulvConnectionsList)).EndInit();
      this.panelConnectionInfo.ResumeLayout(false);
      this.panelConnectionInfo.PerformLayout();
      this.panelStatus.ResumeLayout(false);
      this.panelStatus.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion
  }
}

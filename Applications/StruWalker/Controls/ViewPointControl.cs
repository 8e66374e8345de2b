/*
 * Hosts a toolbar and a list-bar explorer that show the document's saved viewpoints as tiles and
 * apply them to the 3D view. PopulateViewPoints rebuilds the explorer bar as one group for every
 * viewpoint followed by one group per model that a viewpoint references; each group holds a tile
 * panel whose tiles carry their ViewPoint in Tag. A tile hosts either a thumbnail UltraPanel or a
 * ViewPointDataControl, and tile state changes swap between the two. Toolbar clicks are routed to
 * create, update, view and delete viewpoints or to reset the view. Because one ViewPoint object
 * can appear in several groups, updates and edits walk every group and match tiles by reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls.ViewPoints;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class ViewPointControl : BaseToolControl
    {
        /// <summary>
        /// Chooses what a tile hosts: Panel shows the viewpoint thumbnail in an UltraPanel whose
        /// click toggles the tile between normal and large, DataView shows a ViewPointDataControl
        /// bound to the viewpoint.
        /// </summary>
        public enum TileControlMode
        {
            /// <summary>
            /// Thumbnail mode, used for tiles in normal state when a panel holds several
            /// viewpoints.
            /// </summary>
            Panel = 0,
            /// <summary>
            /// Detail mode, used for a large tile or for a panel that holds a single viewpoint.
            /// </summary>
            DataView = 1
        }

        /// <summary>
        /// Viewpoints listed by the explorer bar. Set from the constructor argument and replaced by
        /// the document's list on every model change; PopulateViewPoints filters it per group and
        /// RemoveViewPoint removes from it.
        /// </summary>
        private List<ViewPoint> mViewPoints;
        /// <summary>
        /// True from TileStateChanging until TileStateChanged, so the mouse-enter handler shows no
        /// tooltip while tiles are changing state.
        /// </summary>
        private bool mTilesAnimating;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewPointControl"/> class.
        /// </summary>
        public ViewPointControl(List<ViewPoint> viewPoints)
        {
            // Must run first: AssignButtonIcons looks tools up in the toolbars manager and the
            // explorer bar set up below is created here.
            InitializeComponent();
            AssignButtonIcons();
            this.mViewPoints = viewPoints;
            this.mModelVPExplorerBar.CreationFilter = new BorderSidesCreationFilter();
            this.mModelVPExplorerBar.ShowDefaultContextMenu = false;

            // Header colours and expand/collapse images are set once here and again whenever the
            // Office 2007 colour scheme changes.
            SetExplorerBarColour(this.mModelVPExplorerBar);

            // Static event subscription; the handler recolours existing tile headers and the
            // explorer bar headers for the new scheme.
            Office2007ColorTable.ColorSchemeChanged += new EventHandler(Office2007ColorTable_ColorSchemeChanged);
        }

        /// <summary>
        /// Gets all relevant models from the viewpoint list that is present in the document
        /// </summary>
        /// <returns>dictionary of models keyed by model identifier </returns>
        private Dictionary<string, StruWalkerModel> GetViewPointModels()
        {
            // Collects only the document's models that at least one viewpoint references; the
            // result, in document model order, sets the order of the per-model groups after the
            // 'all' group.
            var models = new Dictionary<string, StruWalkerModel>();
            foreach (var model in StruWalkerControl.StruWalkerDocument.Models)
            {
                // A model qualifies when any viewpoint lists its identifier. The key check skips a
                // later model whose identifier is already present, so Add never throws on a
                // duplicate. Example: models A, B, C with viewpoints referencing {A} and {A, C}
                // give A then C.
                if (mViewPoints.Any(viewPoint => viewPoint.ParentModelIdentifiers.Contains(model.Identifier)) &&
                    !models.Keys.Contains(model.Identifier))
                {
                    models.Add(model.Identifier, model);
                }
            }

            return models;
        }

        /// <summary>
        /// Assigns relevant icons to buttons
        /// </summary>
        private void AssignButtonIcons()
        {
            // Failures are only logged, so the constructor still completes; a missing tool throws
            // out of the loop, leaving the entries after it without an icon.
            try
            {
                // Keys are the tool keys created by the designer; each value holds image names of
                // which only the entry at the small-image index is read.
                var imageMapping = new Dictionary<string, string[]>()
                { 
                    { "AddViewPoint",                     new string[] {"ViewPointAdd",                "ViewPointAdd"               } },
                    { "DeleteViewPoint",                  new string[] {"ViewPointDelete",             "ViewPointDelete"            } },
                    { "ViewViewPoint",                    new string[] {"ViewPoint",                   "ViewPoint"                   } },
                    { "UpdateViewPoint",                  new string[] {"ViewPointUpdate",             "ViewPointUpdate"             } },
                    { "ResetView",                  new string[] {"ResetView",             "ResetView"             } }
                };

                foreach (var kvp in imageMapping)
                {
                    // Looking a tool up by key in the manager's shared Tools collection styles
                    // every instance of that tool.
                    var tool = this.mViewPointToolbarsManager.Tools[kvp.Key];
                    if (tool != null)
                    {
                        tool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
                        // The image name is the mapped name with SystemImageHandler's small-image
                        // suffix appended.
                        tool.SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage(kvp.Value[Constants.UserInterface.IconMappingSmallImageIndex] + SystemImageHandler.SmallImage);
                    }
                    else
                    {
                        // The message carries the tool key, so the logged error names the tool
                        // that could not be found.
                        throw new Exception(kvp.Key);
                    }
                }
            }
            catch (Exception exception)
            {
                EventLog.LogError(this, "Unable to find tool or image with " + exception.Message);
            }
        }

        /// <summary>
        /// Clears any existing data from the passed in explorerbar and the 
        /// corresponding container
        /// </summary>
        /// <param name="explorerBar">Explorer bar containing data</param>
        private void ClearExistingData(UltraExplorerBar explorerBar)
        {
            // Clear and repopulate model views explorer bar
            if (explorerBar.Controls.Count > 0)
            {
                // Only the first child is treated as the group container; its hosted tile panel is
                // removed before the bar's groups and child controls are cleared.
                var container = explorerBar.Controls[0] as UltraExplorerBarContainerControl;
                if (container != null)
                {
                    container.Controls.Clear();
                }
            }

            // Removing every group and then every child control leaves the bar empty for
            // PopulateViewPoints to rebuild from scratch.
            explorerBar.Groups.Clear();
            explorerBar.Controls.Clear();
        }

        /// <summary>
        /// Finds the viewpoint of the active tile in the active group
        /// </summary>
        /// <param name="tile">Active tile, if any</param>
        /// <returns>Active viewpoint or null</returns>
        private ViewPoint FindActiveViewPoint(out UltraTile tile)
        {
            // Stays null whenever no viewpoint is returned, so callers only read it after a
            // non-null result.
            tile = null;
            if (this.mModelVPExplorerBar.ActiveGroup != null &&
                this.mModelVPExplorerBar.ActiveGroup.Container != null &&
                this.mModelVPExplorerBar.ActiveGroup.Container.Controls.Count > 0)
            {
                // The active group's container hosts the tile panel built in PopulateViewPoints as
                // its first child.
                var tilePanel = this.mModelVPExplorerBar.ActiveGroup.Container.Controls[0] as UltraTilePanel;
                // A viewpoint is found only when the panel has exactly one large tile or holds a
                // single tile; with several tiles and none large, null is returned.
                if (tilePanel.LargeTiles.Count == 1 || tilePanel.Tiles.Count == 1)
                {
                    // Starts from the first tile and then prefers the large one when there is one.
                    tile = tilePanel.Tiles[0];
                    if (tilePanel.LargeTiles.Count == 1)
                    {
                        tile = tilePanel.LargeTiles[0];
                    }

                    // Tag holds the ViewPoint assigned in PopulateModelTilePanel; any other tag
                    // yields null.
                    return tile.Tag as ViewPoint;
                }
            }

            return null;
        }

        /// <summary>
        /// Method to remove active view point
        /// </summary>
        private void RemoveViewPoint()
        {
            // Determine if viewpoint
            var activeTile = default(UltraTile);
            // Only the viewpoint of the active group's large or single tile can be removed.
            var viewPoint = this.FindActiveViewPoint(out activeTile);
            if (viewPoint != null)
            {
                // Remove from model
                mViewPoints.Remove(viewPoint);
                // Marks the document as modified.
                this.StruWalkerControl.ChangesMade = true;
                
                if (activeTile != null)
                {
                     // Captured as both its panel form and its plain form: the panel form is
                     // needed to detach the click handler, the plain form to dispose any control
                     // type.
                     var panel = activeTile.Control as UltraPanel;
                     var control = activeTile.Control;

                    if (panel != null)
                    {
                        // Detached before disposal so the thumbnail panel no longer routes clicks
                        // to PanelMode_Click.
                        panel.MouseClickClient -= new MouseEventHandler(PanelMode_Click);
                    }

                    if (control != null)
                    {
                        control.Dispose();
                    }
                }
                
                // Rebuild avaiable viewpoints
                this.PopulateViewPoints();

                // Runs after the explorer bar is rebuilt, passing the removed viewpoint's
                // identifier so the form can refresh its result grid rows.
                StruWalkerForm.RefreshResultGridRowsAfterDelete(viewPoint.Identifier);
            }
        }

        /// <summary>
        /// Displays the passed in view point or the currently active one
        /// in the corresponding 3d view control
        /// </summary>
        /// <param name="viewPoint">ViewPoint to set in smartcut3d view</param>
        public void ViewViewPoint(ViewPoint viewPoint)
        {
            // A null argument comes from the toolbar button or a data control's view request and
            // means the active tile's viewpoint.
            if (viewPoint == null)
            {
                var activeTile = default(UltraTile);
                viewPoint = this.FindActiveViewPoint(out activeTile);
            }

            // Viewpoints without a stored camera setup are left unapplied.
            if (viewPoint != null && viewPoint.Viewpoint.HasValue)
            {
                // Reads Models[0], so at least one model must be loaded. Entities become Visible
                // only when that first model comes from Navisworks Viewis, otherwise Visible plus
                // Ghost.
                var flags = (this.StruWalkerControl.StruWalkerDocument.Models[0].Source == StruWalkerModel.ModelSource.NavisworksViewis) ? Entity.DisplayFlag.Visible : Entity.DisplayFlag.Visible | Entity.DisplayFlag.Ghost;
                // Every entity in every model is reset first, so display state left by a previous
                // viewpoint does not carry over.
                this.StruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities).ToList().ForEach(entity => entity.DisplayFlags = flags);
                // Isolation is cleared before the viewpoint's hidden entities are switched off and
                // its clash pair is isolated again below.
                this.StruWalkerControl.ResetIsolate(true);
                viewPoint.HiddenEntities.ForEach(entity => entity.DisplayFlags = Entity.DisplayFlag.None);

                var isolateEntities = new List<Entity>();
                // The clash pair may hold zero, one or two entities; nulls are skipped and
                // isolation runs only when at least one is present.
                if (viewPoint.IsolatedClashEntities.First != null)
                {
                    isolateEntities.Add(viewPoint.IsolatedClashEntities.First);
                }

                if (viewPoint.IsolatedClashEntities.Second != null)
                {
                    isolateEntities.Add(viewPoint.IsolatedClashEntities.Second);
                }

                if (isolateEntities.Count > 0)
                {
                    this.StruWalkerControl.IsolateEntities(isolateEntities, true);
                }

                // Clip planes return to defaults, then the first EnabledClipPlanes.Count slots are
                // overwritten by index, so later slots keep their default planes.
                this.StruWalkerControl.StruWalkerDocument.SetupDefaultClipPlanes();
                for (int i = 0; i < viewPoint.EnabledClipPlanes.Count; i++)
                {
                    this.StruWalkerControl.StruWalkerDocument.ClipPlanes[i] = viewPoint.EnabledClipPlanes[i];
                }

                // With animation on, one call animates target, rotation, scale and field of view
                // together; otherwise each is set directly, passing the same flag, which is false
                // in that branch.
                if (StruWalkerControl.AnimateViews)
                {
                    this.StruWalkerControl.View3DControl.Camera.AnimateCameraTo(viewPoint.Viewpoint.Value.Target, 
                        viewPoint.Viewpoint.Value.Rotation, 
                        viewPoint.Viewpoint.Value.Scale,
                        viewPoint.Viewpoint.Value.Fov);
                }
                else
                {
                    this.StruWalkerControl.View3DControl.Camera.SetTarget(viewPoint.Viewpoint.Value.Target, StruWalkerControl.AnimateViews);
                    this.StruWalkerControl.View3DControl.Camera.SetRotation(viewPoint.Viewpoint.Value.Rotation, StruWalkerControl.AnimateViews);
                    this.StruWalkerControl.View3DControl.Camera.SetScale(viewPoint.Viewpoint.Value.Scale, StruWalkerControl.AnimateViews);
                    this.StruWalkerControl.View3DControl.Camera.SetFieldOfView(viewPoint.Viewpoint.Value.Fov, StruWalkerControl.AnimateViews);
                }

                // Runs after display flags, isolation, clip planes and camera have been restored.
                viewPoint.ApplyEntityVisualSettings(this.StruWalkerControl.StruWalkerDocument);
            }
        }

        /// <summary>
        /// Confirms and updates the currently selected view point
        /// </summary>
        private void UpdateViewPoint()
        {
            var activeTile = default(UltraTile);
            // Only the active group's large or single tile can be updated.
            var viewPoint = this.FindActiveViewPoint(out activeTile);
            if (viewPoint != null)
            {
                // Confirm Edits can be made
                if (viewPoint.Viewpoint.HasValue)
                {
                    var confirm = MessageBox.Show(StruCadSystemStrings.ConfirmViewpointUpdateCaption,
                                                  StruCadSystemStrings.ConfirmUpdateCaption,
                                                  MessageBoxButtons.YesNo,
                                                  MessageBoxIcon.Exclamation);
                    if (confirm == DialogResult.Yes)
                    {
                        // Recaptures the same state CreateNewViewPoint records: camera setup, a
                        // 256 by 256 thumbnail, model identifiers, enabled clip planes, hidden
                        // entities and entity visual settings.
                        viewPoint.Viewpoint = this.StruWalkerControl.View3DControl.Camera.CameraSetup;
                        viewPoint.ViewPointImage = this.StruWalkerControl.View3DControl.GetScreenshotThumbnail(256, 256, true);
                        // Parent models are replaced by every model in the document, whatever
                        // subset the viewpoint had before.
                        viewPoint.ParentModelIdentifiers = this.StruWalkerControl.StruWalkerDocument.Models.Select(model => model.Identifier).ToList();
                        viewPoint.EnabledClipPlanes = this.StruWalkerControl.StruWalkerDocument.EnabledClipPlanes;
                        viewPoint.HiddenEntities = this.StruWalkerControl.StruWalkerDocument.HiddenEntities;
                        viewPoint.SetEntityVisualSettings(this.StruWalkerControl.StruWalkerDocument);

                        // The active tile keeps its current mode; rebuilding its control picks up
                        // the new thumbnail or data.
                        this.SetViewPointTileControl(viewPoint, activeTile, activeTile.Control is UltraPanel ? ViewPointControl.TileControlMode.Panel : ViewPointControl.TileControlMode.DataView);

                        // Marks the document as modified.
                        this.StruWalkerControl.ChangesMade = true;

                        //set tile for all corresponding model's explorer bar
                        foreach (UltraExplorerBarGroup group in this.mModelVPExplorerBar.Groups)
                        {
                            // The same ViewPoint object sits in the 'all' group and in each parent
                            // model's group, so every other tile tagged with it, matched by
                            // reference, is rebuilt in its own current mode.
                            if (group.Container.Controls.Count > 0 &&
                                group.Container.Controls[0] is UltraTilePanel)
                            {
                                var currentTilePanel = ((UltraTilePanel)(group.Container.Controls[0]));

                                foreach (UltraTile tile in currentTilePanel.Tiles)
                                {
                                    if (tile != activeTile &&
                                        tile.Tag == viewPoint)
                                    {
                                        this.SetViewPointTileControl(viewPoint, tile, tile.Control is UltraPanel ? ViewPointControl.TileControlMode.Panel : ViewPointControl.TileControlMode.DataView);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates viewpoints based for the models
        /// </summary>
        public void PopulateViewPoints()
        {
            // Create list of model and add all
            var viewPointModels = this.GetViewPointModels();

            // Retrieve color scheme
            var officeAppScheme = Office2007ColorTable.ColorScheme;

            // Clear and repopulate model views explorer bar
            this.ClearExistingData(this.mModelVPExplorerBar);

            // For each group
            for (var count = 0; count <= viewPointModels.Count; count++)
            {
                // Index 0 is the 'all' group with no model; index n maps to the (n-1)th model, so
                // the loop runs Count + 1 times. Example: two referenced models give groups 0
                // (all), 1 and 2.
                var viewPointModel = (count > 0) ? viewPointModels.ElementAt(count - 1).Value : null;

                // Create group
                var groupName = StruCadSystemStrings.AllCaption;
                // The 'all' group uses the shared caption; model groups use the model name.
                if (viewPointModel != null)
                {
                    groupName = viewPointModel.Name;
                }

                // The key appends the loop index, so two models with the same name still get
                // distinct group keys while the header shows the plain name.
                var group = new UltraExplorerBarGroup(groupName + count) { Text = groupName };

                // Control-container style lets the group host the tile panel container assigned
                // below.
                group.Settings.Style = GroupStyle.ControlContainer;

                // The panel is tagged with the model, or null for the 'all' group;
                // CreateNewViewPoint reads this tag back.
                var tilePanel = this.CreateContainedTilePanel(viewPointModel, count);

                // Populate tiles
                var viewPointsToProcess = mViewPoints.Where(viewPoint => (viewPointModel == null || viewPoint.ParentModelIdentifiers.Contains(viewPointModel.Identifier)));
                // No viewpoint is preselected here; PopulateModelTilePanel still makes a lone
                // viewpoint large.
                this.PopulateModelTilePanel(tilePanel, null, viewPointsToProcess, officeAppScheme);

                // Add all group
                var container = this.CreateContainer("cat" + count, tilePanel);
                // The container is added to the bar's controls before it is assigned to the group.
                this.mModelVPExplorerBar.Controls.Add(container);

                group.Container = container;
                // Resumes the layout that CreateContainer suspended, now that the container is
                // attached to its group.
                container.ResumeLayout();

                // Group order follows the loop, so the 'all' group is always first.
                this.mModelVPExplorerBar.Groups.Add(group);
                // After every rebuild the 'all' group is the active one, whichever group was
                // active before.
                if (count == 0)
                {
                    group.Active = true;
                }
            }
        }

        /// <summary>
        /// Populates the passed in tile panel based on the passed in paramters
        /// </summary>
        /// <param name="tilePanel">tilePanel model needed for population</param>
        /// <param name="selectedViewPoint">active view point</param>
        /// <param name="modelViewPoints">view points to be populated</param>
        /// <param name="colorScheme">currently selected office theme</param>
        private void PopulateModelTilePanel(UltraTilePanel tilePanel, ViewPoint selectedViewPoint, IEnumerable<ViewPoint> modelViewPoints, Office2007ColorScheme colorScheme)
        {
            // Clear Tile panel
            tilePanel.Tiles.Clear();
            // At most one tile per panel can be large at a time.
            tilePanel.MaximumVisibleLargeTiles = 1;

            // Create the individual tiles and add it to list
            var tileCount = 0;
            // Counted up front because the mode depends on it: a single viewpoint is shown as a
            // large data view, several start as thumbnail panels.
            var viewpointCount = modelViewPoints.Count();
            foreach (var viewPoint in modelViewPoints)
            {
                var tile = new UltraTile();

                // Resizes re-render the thumbnail to the tile's new size in panel mode.
                tile.SizeChanged += new EventHandler(Tile_SizeChanged);
                
                // Tiles cannot be closed by the user; removal goes through the delete tool.
                tile.Settings.ShowCloseButton = DefaultableBoolean.False;
                // The control is assigned before the tile joins the panel and before its Tag is
                // set.
                this.SetViewPointTileControl(viewPoint, tile, viewpointCount == 1 ? TileControlMode.DataView : TileControlMode.Panel);
                // Every lookup elsewhere finds the viewpoint through this Tag and compares it by
                // reference.
                tile.Tag = viewPoint;
                tilePanel.Tiles.Add(tile);
                // The first tile added gets no state-change button and later ones do;
                // SetViewPointTileControl may change this again when modes switch.
                tile.Settings.ShowStateChangeButton = (tilePanel.Tiles.Count > 1) ? DefaultableBoolean.True : DefaultableBoolean.False;

                // A tile is made large when it holds the preselected viewpoint, compared by
                // reference, or when it is the only tile.
                if ((selectedViewPoint != null && selectedViewPoint == viewPoint) || viewpointCount == 1)
                {
                    tile.State = TileState.Large;
                }

                tileCount++;
            }

            // Repaints the panel once all tiles and states are set.
            tilePanel.Refresh();
        }

        /// <summary>
        /// Wires the data control's edit and view events back here, so an edit refreshes matching
        /// tiles in other groups and a view request shows the active viewpoint.
        /// </summary>
        private ViewPointDataControl CreateViewPointData(ViewPoint viewPoint)
        {
            ViewPointDataControl viewPointControl = new ViewPointDataControl(viewPoint);
            viewPointControl.ViewPointEditMadeEvent += Control_ViewPointEditMadeEvent;
            viewPointControl.ViewPointViewEvent += Control_ViewPointViewEvent;
            return viewPointControl;
        }

        /// <summary>
        /// Assigns content to the passed in tile
        /// </summary>
        private void SetViewPointTileControl(ViewPoint viewPoint, UltraTile tile, TileControlMode mode)
        {
            // The old control is kept so it can be disposed once the replacement is in place, and
            // its panel form is kept to detach the click handler.
            var tilepanel = tile.Control as UltraPanel;
            var currentControl = tile.Control;

            // Iterate items and set the state change indicator to false
            if (tile.Owner != null)
            {
                // Every normal-state tile in the owning panel loses its state-change button before
                // the new control is set.
                foreach (UltraTile controlTile in tile.Owner.Tiles)
                {
                    if (controlTile.State == TileState.Normal)
                    {
                        controlTile.Settings.ShowStateChangeButton = DefaultableBoolean.False;
                    }
                }
            }

            if (tilepanel != null)
            {
                // Detached so the outgoing panel no longer routes clicks to PanelMode_Click.
                tilepanel.MouseClickClient -= PanelMode_Click;
            }

            // Panel mode builds a fresh UltraPanel showing the stretched thumbnail; a click on it
            // toggles the tile through PanelMode_Click.
            if (mode == TileControlMode.Panel)
            {
                // Set panel
                tilepanel = new UltraPanel();

                tilepanel.MouseClickClient += new MouseEventHandler(PanelMode_Click);
                // Assigned before SetTilePanelImage, which sizes the image from tile.Control.
                tile.Control = tilepanel;
                
                tilepanel.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
                tilepanel.Appearance.BackGradientStyle = GradientStyle.HorizontalCenter;
                this.SetTilePanelImage(tile, tilepanel, viewPoint.ViewPointImage);
                // Thumbnail tiles never show the state-change button; the panel click toggles
                // state instead.
                tile.Settings.ShowStateChangeButton = DefaultableBoolean.False;
            }
            else
            {
                // Set dataview
                var viewPointDataControl = this.CreateViewPointData(viewPoint);
                // The data control created here is already wired to the edit and view handlers.
                tile.Control = viewPointDataControl;

                //show state change indicator if item is not currently active
                if (tile.Owner != null)
                {
                    // In data view the button shows only for a large tile in a panel with more
                    // than one tile.
                    tile.Settings.ShowStateChangeButton = (tile.Owner.Tiles.Count > 1 && tile.State == TileState.Large) ? DefaultableBoolean.True : DefaultableBoolean.False;
                }
            }

            // Explicitly Dispose the previous control if it exists
            if (currentControl != null)
            {
                // Disposed only after the tile holds its replacement.
                currentControl.Dispose();
            }
        }

        /// <summary>
        /// Creates an ultra explorerbar container control for the passed in data.
        /// </summary>
        /// <param name="controlName">Name of control</param>
        /// <param name="control">child control</param>
        /// <returns>Generated control</returns>
        private UltraExplorerBarContainerControl CreateContainer(string controlName, Control control)
        {
            // Returned hidden with layout suspended; PopulateViewPoints resumes layout after
            // attaching it to a group.
            var explorerBarContainerControl1 = new UltraExplorerBarContainerControl();
            explorerBarContainerControl1.SuspendLayout();
            explorerBarContainerControl1.Controls.Add(control);
            explorerBarContainerControl1.Name = "ultraExplorerBarContainerControl" + controlName;
            explorerBarContainerControl1.Size = new Size(194, 152);
            explorerBarContainerControl1.TabIndex = 0;
            explorerBarContainerControl1.Visible = false;
            return explorerBarContainerControl1;
        }

        /// <summary>
        /// Creates a ultra tile with the defined and correctly assigned user controls
        /// </summary>
        /// <param name="tagObject">StruWalkerObject assigned to the generated tile panel</param>
        /// <param name="count">int representing the position at which data is present in the UltraExplorerBar</param>
        /// <returns>Tile panel with assigned user controls</returns>
        private UltraTilePanel CreateContainedTilePanel(object tagObject, int count)
        {
            // The large tile sits on the left and the normal tiles fill up to four columns.
            var ultraTilePanel = new Infragistics.Win.Misc.UltraTilePanel
            {
                Dock = DockStyle.Fill,
                Location = new Point(0, 0),
                Tag = tagObject,
                LargeTileOrientation = TileOrientation.Horizontal,
                LargeTilePosition = LargeTilePosition.Left,
                MaximumVisibleLargeTiles = 1,
                Name = "TilePanel" + count,
                MaximumColumns = 4
            };

            ultraTilePanel.TileSettings.HeaderPosition = TileHeaderPosition.Bottom;
            ultraTilePanel.TileSettings.HeaderPosition = TileHeaderPosition.Top;
            ultraTilePanel.TileSettings.ShowStateChangeButton = DefaultableBoolean.False;

            // State-change events set and clear mTilesAnimating and swap each tile's control mode.
            ultraTilePanel.TileStateChanging += new TileStateChangingEventHandler(TilePanel_TileStateChanging);
            ultraTilePanel.TileStateChanged += new TileStateChangedEventHandler(TilePanel_TileStateChanged);

            // Mouse enter and leave drive the per-tile tooltip shown over thumbnails.
            ultraTilePanel.MouseEnterElement += new UIElementEventHandler(TilePanel_MouseEnterElement);
            ultraTilePanel.MouseLeaveElement += new UIElementEventHandler(TilePanel_MouseLeaveElement);

            return ultraTilePanel;
        }

        /// <summary>
        /// Sets the colour of the passed in explorerbar
        /// </summary>
        /// <param name="explorerBar">UltraExplorerbar Colour to be set</param>
        private static void SetExplorerBarColour(UltraExplorerBar explorerBar)
        {
            // Blue or Default scheme: blue header colour with the blue image prefix. Otherwise the
            // silver/black colour, with the silver prefix for Silver and the black prefix for any
            // other scheme.
            var baseColour = Constants.UserInterface.BlueThemePrefix;
            if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Blue ||
                Office2007ColorTable.ColorScheme == Office2007ColorScheme.Default)
            {
                explorerBar.GroupSettings.AppearancesSmall.HeaderAppearance.BackColor = Constants.UserInterface.Office2007BlueBackColour;
                explorerBar.GroupSettings.AppearancesSmall.ActiveHeaderAppearance.BackColor = Constants.UserInterface.Office2007BlueBackColour;
            }
            else
            {// silver or black
                explorerBar.GroupSettings.AppearancesSmall.HeaderAppearance.BackColor = Constants.UserInterface.Office2007SilverBlackBackColour;
                explorerBar.GroupSettings.AppearancesSmall.ActiveHeaderAppearance.BackColor = Constants.UserInterface.Office2007SilverBlackBackColour;
                baseColour = Office2007ColorTable.ColorScheme == Office2007ColorScheme.Silver ? Constants.UserInterface.SilverThemePrefix : Constants.UserInterface.BlackThemePrefix;
            }

            // Set activeIndicator image accordingly
            explorerBar.GroupSettings.AppearancesSmall.ActiveHeaderAppearance.Image = SystemImageHandler.GetImage(baseColour + "Expanded16");
            explorerBar.GroupSettings.AppearancesSmall.HeaderAppearance.Image = SystemImageHandler.GetImage(baseColour + "Collapsed16");
        }

        /// <summary>
        /// Creates a new viewpoint and adds it to the avaliable viewpoints
        /// or the models passed in
        /// </summary>
        /// <param name="models">models to create viewpoint for</param>
        private void CreateNewViewPoint(List<StruWalkerModel> models)
        {
            // Create new viewpoint
            var viewPoint = new ViewPoint();

            // Default to all models if no specific ones are specified
            if (models == null)
            {
                // A null argument, as passed by the add tool, makes the viewpoint belong to every
                // model in the document.
                models = this.StruWalkerControl.StruWalkerDocument.Models.ToList();
            }

            // Captures the current camera setup, a 256 by 256 thumbnail, parent model identifiers,
            // enabled clip planes, hidden entities and entity visual settings.
            viewPoint.Viewpoint = this.StruWalkerControl.View3DControl.Camera.CameraSetup;
            viewPoint.ViewPointImage = this.StruWalkerControl.View3DControl.GetScreenshotThumbnail(256, 256, true);
            viewPoint.ParentModelIdentifiers = models.Select(model => model.Identifier).ToList();
            viewPoint.EnabledClipPlanes = this.StruWalkerControl.StruWalkerDocument.EnabledClipPlanes;
            viewPoint.HiddenEntities = this.StruWalkerControl.StruWalkerDocument.HiddenEntities;
            viewPoint.SetEntityVisualSettings(this.StruWalkerControl.StruWalkerDocument);

            // Add to list
            this.StruWalkerControl.StruWalkerDocument.ViewPoints.Add(viewPoint);
            // Marks the document as modified before the rebuild shows the new tile.
            this.StruWalkerControl.ChangesMade = true;

            // Re-Populate views
            this.PopulateViewPoints();
            // After the rebuild the 'all' group is active; the new tile is made large only when
            // the active panel has no model tag or its model is among the new viewpoint's parents.
            if (this.mModelVPExplorerBar.ActiveGroup != null &&
                this.mModelVPExplorerBar.ActiveGroup.Container != null &&
                this.mModelVPExplorerBar.ActiveGroup.Container.Controls != null &&
                this.mModelVPExplorerBar.ActiveGroup.Container.Controls.Count > 0 &&
                this.mModelVPExplorerBar.ActiveGroup.Container.Controls[0] is UltraTilePanel)
            {
                var modelTilePanel = (UltraTilePanel)(this.mModelVPExplorerBar.ActiveGroup.Container.Controls[0]);
                // Null for the 'all' group panel, whose tag was set to null in PopulateViewPoints.
                var model = modelTilePanel.Tag as StruWalkerModel;

                if (model == null || viewPoint.ParentModelIdentifiers.Contains(model.Identifier))
                {
                    //only set tile large if model is currently active
                    SetViewPointTileLarge(viewPoint, this.mModelVPExplorerBar.ActiveGroup);
                }
            }
        }

        /// <summary>
        /// Activates the passed in viewpoint and populates view points again
        /// if required
        /// </summary>
        /// <param name="viewPoint">Active viewpoint</param>
        public void ActivateViewPoint(ViewPoint viewPoint, bool bNew)
        {
            // Set Newly created viewpoint tile large repopulate views
            if (bNew)
            {
                // With bNew true the bar is rebuilt first, so a newly added viewpoint has a tile
                // to make large.
                this.PopulateViewPoints();
            }

            // Check in all groups if viewpoint present
            foreach (UltraExplorerBarGroup group in this.mModelVPExplorerBar.Groups)
            {
                // Stops at the first group whose panel holds the viewpoint; the 'all' group comes
                // first and lists every viewpoint in mViewPoints.
                if (SetViewPointTileLarge(viewPoint, group))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the viewpoint tiles large based on viewpoint
        /// </summary>
        private static bool SetViewPointTileLarge(ViewPoint viewPoint, UltraExplorerBarGroup group)
        {
            // Returns false for a null viewpoint or a group without a tile panel as its first
            // container child.
            if (group != null &&
                group.Container != null &&
                group.Container.Controls != null &&
                viewPoint != null &&
                group.Container.Controls.Count > 0 &&
                group.Container.Controls[0] is UltraTilePanel)
            {
                var modelTilePanel = (UltraTilePanel)(group.Container.Controls[0]);

                foreach (var tile in modelTilePanel.Tiles)
                {
                    // Matched by reference against the Tag set in PopulateModelTilePanel.
                    if (tile.Tag == viewPoint)
                    {
                        tile.State = TileState.Large;

                        var dataControl = tile.Control as ViewPointDataControl;
                        if (dataControl != null)
                        {//need to refresh a single view e.g. after action before zoom
                            // A tile already in data view is refreshed so it shows the viewpoint's
                            // current values.
                            dataControl.RefreshData();
                        }

                        // True tells ActivateViewPoint to stop searching further groups.
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Evaluates the required size based on tile size or the image size
        /// and creates, assigns the resultant image background to the panel
        /// </summary>
        /// <param name="tile">Tile hosting the panel</param>
        /// <param name="panel">Model panel to set image background for</param>
        /// <param name="viewPointImage">Image to show</param>
        private void SetTilePanelImage(UltraTile tile, UltraPanel panel, Image viewPointImage)
        {
            // Scales the image to a square of the control's shorter side when that side is smaller
            // than the image's matching dimension. Example: a 300 by 200 control and a 256 by 256
            // image give a 200 by 200 copy; a 300 by 300 control keeps the original.
            var tileSize = Size.Empty;
            if (tile.Control.Width >= tile.Control.Height)
            {
                if (tile.Control.Height < viewPointImage.Height)
                {
                    tileSize = new Size(tile.Control.Height, tile.Control.Height);
                }
            }
            else
            {
                if (tile.Control.Width < viewPointImage.Width)
                {
                    tileSize = new Size(tile.Control.Width, tile.Control.Width);
                }
            }

            if (tileSize != System.Drawing.Size.Empty)
            {
                // A new bitmap is drawn with bicubic interpolation and becomes the panel's
                // background, stretched by the panel's appearance.
                Image modifiedImage = new Bitmap(tileSize.Width, tileSize.Height);
                using (Graphics tilePanelGraphics = Graphics.FromImage(modifiedImage))
                {
                    tilePanelGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    tilePanelGraphics.DrawImage(viewPointImage, 0, 0, tileSize.Width, tileSize.Height);
                }

                panel.Appearance.ImageBackground = modifiedImage;
            }
            else
            {
                // Image already fits, so the original is used as the background.
                panel.Appearance.ImageBackground = viewPointImage;
            }
        }

        #region Event Handlers
        private void ViewPointControl_Load(object sender, EventArgs e)
        {
            // The model-change subscription is skipped in design mode.
            if (!this.DesignMode)
            {
                this.StruWalkerControl.ModelChanged += new EventHandler(StruWalkerControl_ModelChanged);
            }

            //populate viewpoints with existing data not added during the parent's load
            this.PopulateViewPoints();
        }

        //receiver for toolbarmanager toolclick event
        private void ViewPointToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Keys match the tool keys created in InitializeComponent; any other key is ignored.
            switch (e.Tool.Key)
            {
                case "AddViewPoint":
                    {
                        // Null means the new viewpoint belongs to every model in the document.
                        this.CreateNewViewPoint(null);
                        break;
                    }
                case "UpdateViewPoint":
                    {
                        this.UpdateViewPoint();
                        break;
                    }
                case "ViewViewPoint":
                    {
                        // Null means the active tile's viewpoint is shown.
                        this.ViewViewPoint(null);
                        break;
                    }
                case "DeleteViewPoint":
                    {
                        this.RemoveViewPoint();
                        break;
                    }
                case "ResetView":
                    {
                        // Clears isolation, fits the camera to the document's bounding box,
                        // redraws the view and clears the form's clash result isolation.
                        this.StruWalkerControl.ResetIsolate(true);
                        this.StruWalkerControl.View3DControl.Camera.FitBox(this.StruWalkerControl.StruWalkerDocument.BoundingBox, StruWalkerControl.AnimateViews);
                        this.StruWalkerControl.View3DControl.Invalidate();
                        StruWalkerForm.ResetIsolateClashResult();
                        break;
                    }
            }
        }

        //receiver for control model change
        private void StruWalkerControl_ModelChanged(object sender, EventArgs e)
        {
            // Switches to the document's own viewpoint list, which CreateNewViewPoint adds to, and
            // rebuilds only when at least one model is loaded.
            this.mViewPoints = this.StruWalkerControl.StruWalkerDocument.ViewPoints;
            if (StruWalkerControl.StruWalkerDocument.Models.Count > 0)
            {
                this.PopulateViewPoints();
            }
        }

        //receiver for explorerbar colourscheme change
        private void Office2007ColorTable_ColorSchemeChanged(object sender, EventArgs e)
        {
            // Tile headers follow the same rule as SetExplorerBarColour: blue colour for Blue or
            // Default, the silver/black colour otherwise.
            var officeAppScheme = Office2007ColorTable.ColorScheme;
            foreach (UltraExplorerBarGroup group in this.mModelVPExplorerBar.Groups)
            {
                if (group.Container.Controls.Count > 0 &&
                    group.Container.Controls[0] is UltraTilePanel)
                {
                    var modelTilePanel = (UltraTilePanel)(group.Container.Controls[0]);
                    foreach (var tile in modelTilePanel.Tiles)
                    {
                        if (officeAppScheme == Office2007ColorScheme.Blue ||
                           officeAppScheme == Office2007ColorScheme.Default)
                        {
                            tile.Settings.HeaderAppearance.BackColor = Constants.UserInterface.Office2007BlueBackColour;
                        }
                        else
                        {// silver or black
                            tile.Settings.HeaderAppearance.BackColor = Constants.UserInterface.Office2007SilverBlackBackColour;
                        }  
                    }
                }
            }

            // Explorer bar headers and their expand/collapse images are refreshed after the tiles.
            SetExplorerBarColour(mModelVPExplorerBar);
        }

        //receiver for controlpanel mainpanel state change
        private void TilePanel_TileStateChanged(object sender, TileStateChangedEventArgs e)
        {
            // The new mode is the opposite of the current one: a thumbnail panel becomes a data
            // view and a data view becomes a panel. Example: clicking a normal thumbnail makes it
            // large, and this handler then swaps it to a data view.
            var viewPoint = e.Tile.Tag as ViewPoint;
            var tile = e.Tile;
            this.SetViewPointTileControl(viewPoint, tile, e.Tile.Control is UltraPanel ? ViewPointControl.TileControlMode.DataView : ViewPointControl.TileControlMode.Panel);
            // Cleared after the swap so tooltips can show again.
            mTilesAnimating = false;
        }

        private void TilePanel_TileStateChanging(object sender, TileStateChangingEventArgs e)
        {
            // Set before the state changes so tooltips stay hidden until TileStateChanged clears
            // it.
            mTilesAnimating = true;
        }

        //receiver for mode click
        private void PanelMode_Click(object sender, MouseEventArgs e)
        {
            var panel = sender as UltraPanel;
            if (panel != null)
            {
                // The panel's parent is treated as its tile; anything else is ignored.
                var activeTile = panel.Parent as UltraTile;
                if (activeTile != null)
                {
                    // Toggles between normal and large; the panel's state-change events then swap
                    // the tile's control.
                    activeTile.State = activeTile.State == TileState.Normal ? TileState.Large : TileState.Normal;
                }
            }
        }

        //receiver for dataview's value changed
        private void Control_ViewPointEditMadeEvent(object sender, EventArgs e)
        {
            // The sender is the data control whose viewpoint was edited.
            var viewPointControl = sender as ViewPointDataControl;
            if (viewPointControl != null)
            {
                //loop through all corresponding viewpointtilepanels
                foreach (UltraExplorerBarGroup group in mModelVPExplorerBar.Groups)
                {
                    if (group.Container.Controls.Count > 0 &&
                        group.Container.Controls[0] is UltraTilePanel)
                    {
                        var modelTilePanel = (UltraTilePanel)(group.Container.Controls[0]);

                        //loop through all tiles
                        foreach (UltraTile tile in modelTilePanel.Tiles)
                        {
                            // Every data-view tile showing the same ViewPoint, compared by
                            // reference, is refreshed except the sender itself; the document is
                            // marked modified when any matching tile is found, including the
                            // sender's own.
                            if (tile.Tag == viewPointControl.ViewPoint &&
                                tile.Control is ViewPointDataControl)
                            {
                                var tileControl = tile.Control as ViewPointDataControl;
                                if (tileControl != viewPointControl)
                                {
                                    tileControl.RefreshData();//only refresh other corresponding tiles
                                }

                                //flag change made on parent
                                StruWalkerControl.ChangesMade = true;
                            }
                        }
                    }
                }
            }
        }

        //reciever for explorerbar group active group changing event
        private void ModelVPExplorerBar_ActiveGroupChanging(object sender, CancelableGroupEventArgs e)
        {
            // Before the active group switches, an active data control still in edit mode leaves
            // edit mode.
            if (!e.Cancel)
            {
                var activeTile = default(UltraTile);
                var viewPoint = this.FindActiveViewPoint(out activeTile);
                if (viewPoint != null &&
                    activeTile.Control is ViewPointDataControl)
                {
                    var activeViewControl = (ViewPointDataControl)(activeTile.Control);
                    if (activeViewControl.IsEditing)
                    {
                        activeViewControl.ExitEditing();
                    }
                }
            }
        }

        //receiver for tile size changed event
         private void Tile_SizeChanged(object sender, EventArgs e)
         {
             // Only panel-mode tiles re-render their thumbnail; the Tag is cast directly to
             // ViewPoint.
             var tile = sender as UltraTile;
             if (tile != null &&  
                 tile.Control is UltraPanel)
             {//only for panelmode
                 SetTilePanelImage(tile, (UltraPanel)(tile.Control), (((ViewPoint)(tile.Tag)).ViewPointImage));
             }
         }

        /// <summary>
        /// handle viewpoint view locate event
        /// </summary>
         private void Control_ViewPointViewEvent(object sender, EventArgs e)
         {
             // Shows the active tile's viewpoint, as the toolbar's view button does.
             this.ViewViewPoint(null);
         }
    
         //receiver to show ultratile tooltip
         private void TilePanel_MouseEnterElement(object sender, UIElementEventArgs e)
         {
             //only display data for non-clickable locations
             var element = e.Element as UltraTileControlUIElement;
             // Only tile control elements get a tooltip, and only for normal-state tiles in panels
             // with more than one tile, while no tile is changing state.
             if (element != null)
             {
                 var tile = default(UltraTile);
                 if (element != null)
                 {
                     tile = element.GetContext(typeof(UltraTile)) as UltraTile;
                 }

                 if (tile != null && !mTilesAnimating)
                 {
                     if (tile.State == TileState.Normal && tile.Owner.Tiles.Count > 1)
                     {
                         var viewpoint = tile.Tag as ViewPoint;
                         if (viewpoint != null)
                         {
                             var toolTip = new UltraToolTipInfo();

                             // Builds formatted text of bold captions followed by name, modified
                             // date and notes.
                             var info = new StringBuilder("<span style=\"font-weight:bold;\">" + StruCadSystemStrings.NameCaption + "</span>");
                             info.AppendLine(": " + viewpoint.Name);
                             info.Append("  <span style=\"font-weight:bold;\">" + StruCadSystemStrings.DateCaption + "</span>");
                             info.Append(": " + viewpoint.ModifiedDateTime.ToString());
                             info.Append("  <span style=\"font-weight:bold;\">" + StruCadSystemStrings.NotesCaption + "</span>");
                             info.Append(": " + viewpoint.Notes.ToString());
                             // Each double space before a tag becomes a line break, so the date
                             // and notes captions start new lines.
                             info.Replace("  <", "<br/><");


                             toolTip.ToolTipTextFormatted = info.ToString();

                             // The tooltip is set on the owning panel and replaced each time the
                             // mouse enters another tile.
                             this.mViewPointsToolTipManager.SetUltraToolTip(tile.Owner, toolTip);
                             this.mViewPointsToolTipManager.ShowToolTip(tile.Owner);
                             return;
                         }
                     }
                     else
                     {
                         // A large tile, or a panel with a single tile, has its panel tooltip
                         // removed.
                         this.mViewPointsToolTipManager.SetUltraToolTip(tile.Owner, null);
                     }
                 }
             }

             // Reached in every case where no tooltip was shown, hiding any that is still open.
             mViewPointsToolTipManager.HideToolTip();
        }

         //receiver to hide ultratile tooltip
        private void TilePanel_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            // Hides first, then removes the panel's tooltip when the element belonged to a tile.
            this.mViewPointsToolTipManager.HideToolTip();

            var element = e.Element as UltraTileControlUIElement;
            if (element != null)
            {
                var tile = default(UltraTile);
                if (element != null)
                {
                    tile = element.GetContext(typeof(UltraTile)) as UltraTile;
                }

                if (tile != null)
                {
                    this.mViewPointsToolTipManager.SetUltraToolTip(tile.Owner, null);
                }
            }
        }

        /// <summary>
        /// Prevent control overflow window from showing
        /// </summary>
        private void ViewPointToolbarsManager_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            // Cancelling stops the toolbar list dropdown from opening.
            e.Cancel = true;
        }


        #endregion //Event Handlers
    }
}

/*
 * Shows the document's markups as tiles in an explorer bar, passes toolbar commands to the markup
 * drawing tool in the 3D view, and imports or exports markups as BCF zip archives. PopulateMarkUps
 * rebuilds the bar from scratch whenever the host control reports a model or markup event. Each
 * tile stores its MarkUp in Tag, so FindActiveMarkUp reads the selection back from the group's
 * single large tile or its only tile. Tiles swap between an image panel and a MarkUpDataControl as
 * their state changes. Import extracts each topic folder to a temporary directory and parses its
 * markup, viewpoint and snapshot entries into a MarkUp; export writes the same three files and
 * zips them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using System.Xml;
using Ionic.Zip;
using System.IO;
using System.Xml.Linq;
using System.Globalization;
using TALLENEX.Applications.StruWalker.Controls.MarkUps;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using UserInterface = TALLENEX.Shared.StruCad.Constants.UserInterface;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// Reaches the document, the 3D view and its current user tool through the StruWalkerControl
    /// members inherited from BaseToolControl. Drawing, email and view commands act on that tool
    /// only when it is a MarkUpTool.
    /// </summary>
    public class MarkUpToolControl : BaseToolControl
    {
        /// <summary>
        /// Entry names expected inside each topic folder of a BCF zip. Both import and export use
        /// them, so the two sides stay matched.
        /// </summary>
        private const string BCF_MARKUP_FILE_NAME = "markup.bcf";
        private const string BCF_VIEWPOINT_FILE_NAME = "viewpoint.bcfv";
        private const string BCF_IMAGE_FILE_NAME = "snapshot.png";

        /// <summary>
        /// Chooses what a tile hosts. Panel is a clickable image of the markup's snapshot. DataView
        /// is a MarkUpDataControl showing the markup's details.
        /// </summary>
        public enum TileControlMode
        {
            Panel = 0,
            DataView = 1
        }

        /// <summary>
        /// List supplied by the constructor and only read here. It decides whether tiles are built
        /// at all, which models have markups, and which imported topics already exist. Tile
        /// contents come from the document's MarkUps, not from this list.
        /// </summary>
        private List<MarkUp> mMarkUps;
        /// <summary>
        /// True between TileStateChanging and TileStateChanged, so the hover handler shows no
        /// tooltip while tiles are resizing.
        /// </summary>
        private bool mTilesAnimating;
        /// <summary>
        /// Set by the Search tool and never cleared in this class. While it is true, every
        /// PopulateMarkUps call also adds a search group and makes that group the active one.
        /// </summary>
        private bool mSearchModeOn;
        private MarkUpTool mMarkUpTool;
        /// <summary>
        /// Last Add To Viewpoints mode applied to a MarkUpTool. It is reapplied to the cached tool
        /// each time the control becomes visible.
        /// </summary>
        private bool mAddViewPointEnabled;

        /// <summary>
        /// Cached drawing tool. Several methods refresh it from the view's current user tool, and
        /// PopulateMarkUps sets it back to null.
        /// </summary>
        public MarkUpTool MarkUpTool
        {
            get { return mMarkUpTool; }
            set { mMarkUpTool = value; }
        }

        /// <summary>
        /// Returns the markup of the active group's single large tile, or of its only tile, and
        /// null otherwise. The tile found along the way is discarded.
        /// </summary>
        public MarkUp ActiveMarkup
        {
            get
            {
                MarkUp activeMarkup = null;
                Infragistics.Win.Misc.UltraTile activeTile = null;
                activeMarkup = this.FindActiveMarkUp(out activeTile);
                return activeMarkup;
            }
        }

        /// <summary>
        /// Keeps the caller's list by reference, so later changes the caller makes to that list are
        /// seen here. Subscribes to the static colour scheme event so tile and group headers follow
        /// theme changes.
        /// </summary>
        public MarkUpToolControl(List<MarkUp> markUps) : base()
        {
            this.InitializeComponent();
            this.mMarkUps = markUps;
            this.mModelVPExplorerBar.CreationFilter = new BorderSidesCreationFilter();
            this.mModelVPExplorerBar.ShowDefaultContextMenu = false;
            MarkUpToolControl.SetExplorerBarColour(this.mModelVPExplorerBar);
            Office2007ColorTable.ColorSchemeChanged += new EventHandler(Office2007ColorTable_ColorSchemeChanged);
        }

        /// <summary>
        /// Maps model Identifier to model for each document model that at least one markup lists in
        /// its ParentModelIdentifiers. The Keys check keeps only the first model for a repeated
        /// identifier. The map is empty when mMarkUps is null.
        /// </summary>
        private Dictionary<string, StruWalkerModel> GetMarkUpModels()
        {
            Dictionary<string, StruWalkerModel> models = new Dictionary<string, StruWalkerModel>();

            foreach (var model in this.StruWalkerControl.StruWalkerDocument.Models)
                if (this.mMarkUps != null && this.mMarkUps.Any(markUp => markUp.ParentModelIdentifiers.Contains(model.Identifier)))
                    if (!models.Keys.Contains(model.Identifier))
                        models.Add(model.Identifier, model);

            return models;
        }

        /// <summary>
        /// Blue and Default share the blue header colour and the blue image prefix. Every other
        /// scheme gets the silver/black colour, with Silver choosing the silver prefix and anything
        /// else the black one. The expanded and collapsed header images are then looked up as
        /// prefix plus a fixed suffix.
        /// </summary>
        private static void SetExplorerBarColour(UltraExplorerBar explorerBar)
        {
            string colourSchemePrefix = UserInterface.BlueThemePrefix;
            if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Blue || Office2007ColorTable.ColorScheme == Office2007ColorScheme.Default)
            {
                explorerBar.GroupSettings.AppearancesSmall.HeaderAppearance.BackColor = UserInterface.Office2007BlueBackColour;
                explorerBar.GroupSettings.AppearancesSmall.ActiveHeaderAppearance.BackColor = UserInterface.Office2007BlueBackColour;
            }
            else
            {
                explorerBar.GroupSettings.AppearancesSmall.HeaderAppearance.BackColor = UserInterface.Office2007SilverBlackBackColour;
                explorerBar.GroupSettings.AppearancesSmall.ActiveHeaderAppearance.BackColor = UserInterface.Office2007SilverBlackBackColour;
                colourSchemePrefix = Office2007ColorTable.ColorScheme == Office2007ColorScheme.Silver
                    ? UserInterface.SilverThemePrefix : UserInterface.BlackThemePrefix;
            }
            explorerBar.GroupSettings.AppearancesSmall.ActiveHeaderAppearance.Image = SystemImageHandler.GetImage(colourSchemePrefix + "Expanded16");
            explorerBar.GroupSettings.AppearancesSmall.HeaderAppearance.Image = SystemImageHandler.GetImage(colourSchemePrefix + "Collapsed16");
        }

        /// <summary>
        /// Recolours the tile headers in each group whose container holds a tile panel as its first
        /// control, using the same Blue/Default-versus-other rule as SetExplorerBarColour. It then
        /// reapplies the group header colours and images.
        /// </summary>
        void Office2007ColorTable_ColorSchemeChanged(object sender, EventArgs e)
        {
            Office2007ColorScheme currentColourScheme = Infragistics.Win.Office2007ColorTable.ColorScheme;
            foreach (Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup group in this.mModelVPExplorerBar.Groups)
            {
                if (group.Container.Controls.Count > 0 && group.Container.Controls[0] is UltraTilePanel)
                {
                    Infragistics.Win.Misc.UltraTilePanel modelTilePanel = group.Container.Controls[0] as Infragistics.Win.Misc.UltraTilePanel;
                    foreach (Infragistics.Win.Misc.UltraTile tile in modelTilePanel.Tiles)
                        if (currentColourScheme == Office2007ColorScheme.Blue || currentColourScheme == Office2007ColorScheme.Default)
                            tile.Settings.HeaderAppearance.BackColor = UserInterface.Office2007BlueBackColour;
                        else
                            tile.Settings.HeaderAppearance.BackColor = UserInterface.Office2007SilverBlackBackColour;
                }
            }
            SetExplorerBarColour(this.mModelVPExplorerBar);
        }

        /// <summary>
        /// Dispatches on the tool Key, which must match a key created in InitializeComponent. Shape
        /// buttons first reset all nine shape buttons through UpdateState, then mark the clicked
        /// one checked and switch the drawing tool to the matching shape.
        /// </summary>
        private void MarkupToolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Add":
                    // With a null markup, CreateNewMarkUp only rebuilds the tiles, because
                    // SetMarkUpTileLarge returns false for a null markup.
                    this.CreateNewMarkUp(markUp: null, models: null);
                    break;
                case "Email":
                    this.SendEmail();
                    break;
                case "Hide":
                    break;
                case "Show":
                    // Show and ResetView both pass null, so ViewMarkUp resolves the markup from
                    // the active tile.
                    this.ViewMarkUp(null);
                    break;
                case "Delete":
                    this.RemoveMarkUp();
                    break;
                case "ResetView":
                    this.ViewMarkUp(null);
                    break;
                case "Undo":
                    break;
                case "Redo":
                    break;
                case "Search":
                    // Rebuilding with the flag set adds the search group. This method applies no
                    // filter; the search group lists the same document markups as the All group.
                    this.mSearchModeOn = true;
                    this.SearchHighLight();
                    break;
                case "Triangle":
                    // UpdateState leaves only this key checked. The explicit Checked assignment
                    // that follows also sets the button's state through its Checked property.
                    this.UpdateState(e.Tool.Key);
                    ((StateButtonTool)this.MarkupToolbar.Tools["Triangle"]).Checked = true;
                    this.DrawMarkUp(Shapes.Triangle);
                    break;
                case "Circle":
                    this.UpdateState(e.Tool.Key);
                    ((StateButtonTool)this.MarkupToolbar.Tools["Circle"]).Checked = true;
                    this.DrawMarkUp(Shapes.Circle);
                    break;
                case "Line":
                    this.UpdateState(e.Tool.Key);
                    ((StateButtonTool)this.MarkupToolbar.Tools["Line"]).Checked = true;
                    this.DrawMarkUp(Shapes.Line);
                    break;
                case "Rectangle":
                    this.UpdateState(e.Tool.Key);
                    ((StateButtonTool)this.MarkupToolbar.Tools["Rectangle"]).Checked = true;
                    this.DrawMarkUp(Shapes.Rectangle);
                    break;
                case "Freehand":
                    this.UpdateState(e.Tool.Key);
                    ((StateButtonTool)this.MarkupToolbar.Tools["Freehand"]).Checked = true;
                    this.DrawMarkUp(Shapes.Freehand);
                    break;
                case "Cloud":
                    this.UpdateState(e.Tool.Key);
                    ((StateButtonTool)this.MarkupToolbar.Tools["Cloud"]).Checked = true;
                    this.DrawMarkUp(Shapes.Cloud);
                    break;
                case "Text":
                    this.UpdateState(e.Tool.Key);
                    ((StateButtonTool)this.MarkupToolbar.Tools["Text"]).Checked = true;
                    this.DrawMarkUp(Shapes.AnnotationText);
                    break;
                case "Arrow":
                    this.UpdateState(e.Tool.Key);
                    ((StateButtonTool)this.MarkupToolbar.Tools["Arrow"]).Checked = true;
                    this.DrawMarkUp(Shapes.Arrow);
                    break;
                case "Edit":
                    this.UpdateState(e.Tool.Key);
                    ((StateButtonTool)this.MarkupToolbar.Tools["Edit"]).Checked = true;
                    this.DrawMarkUp(Shapes.None);
                    break;
                case "Add To Viewpoints":
                    // The state button's Checked value after the click becomes the new
                    // add-viewpoint mode.
                    this.AddViewPoint(mode: ((StateButtonTool)e.Tool).Checked);
                    break;
                case "ImportBCF":
                    // After import, the active markup is looked up again. If it is in mMarkUps and
                    // its tile shows a data control, that control receives the markup through
                    // UpdateData.
                    this.ImportBCFFile();
                    Infragistics.Win.Misc.UltraTile activeMarkupTile = null;
                    var activeMarkup = this.FindActiveMarkUp(out activeMarkupTile);
                    // Matches on Identifier. A null active markup makes this null, which skips the
                    // refresh.
                    var selectedMarkUp = this.mMarkUps.Where(markup => activeMarkup != null && markup.Identifier == activeMarkup.Identifier).FirstOrDefault();
                    if (activeMarkupTile != null && activeMarkupTile.Control is MarkUpDataControl && selectedMarkUp != null)
                        ((MarkUpDataControl)activeMarkupTile.Control).UpdateData(activeMarkup);
                    break;
                case "ExportBCF":
                    this.ExportBCFFile();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clears all nine shape state buttons and then checks the one named by key. Key must be
        /// one of those nine button keys.
        /// </summary>
        private void UpdateState(string key)
        {
            ((StateButtonTool)this.MarkupToolbar.Tools["Rectangle"]).InitializeChecked(false);
            ((StateButtonTool)this.MarkupToolbar.Tools["Triangle"]).InitializeChecked(false);
            ((StateButtonTool)this.MarkupToolbar.Tools["Arrow"]).InitializeChecked(false);
            ((StateButtonTool)this.MarkupToolbar.Tools["Line"]).InitializeChecked(false);
            ((StateButtonTool)this.MarkupToolbar.Tools["Circle"]).InitializeChecked(false);
            ((StateButtonTool)this.MarkupToolbar.Tools["Freehand"]).InitializeChecked(false);
            ((StateButtonTool)this.MarkupToolbar.Tools["Text"]).InitializeChecked(false);
            ((StateButtonTool)this.MarkupToolbar.Tools["Cloud"]).InitializeChecked(false);
            ((StateButtonTool)this.MarkupToolbar.Tools["Edit"]).InitializeChecked(false);
            ((StateButtonTool)this.MarkupToolbar.Tools[key]).InitializeChecked(true);
        }

        /// <summary>
        /// The cast requires the view's current user tool to be a MarkUpTool. When there is an
        /// active markup, a snapshot is taken before the markup's own SendEmail is called.
        /// </summary>
        private void SendEmail()
        {
            Infragistics.Win.Misc.UltraTile activeMarkupTile = null;
            MarkUp activeMarkup = this.FindActiveMarkUp(out activeMarkupTile);
            this.mMarkUpTool = (MarkUpTool)this.mStruWalkerControl.View3DControl.CurrentUserTool;

            if (activeMarkup != null)
            {
                this.mMarkUpTool.TakeSnapShot();

                activeMarkup.SendEmail();
            }
        }

        /// <summary>
        /// Rebuilds the tiles only when a markup list was supplied. With mSearchModeOn set, the
        /// rebuild includes the search group.
        /// </summary>
        private void SearchHighLight()
        {
            if (this.mMarkUps != null)
            {
                this.PopulateMarkUps();
            } 
        }

        /// <summary>
        /// Rebuilds every tile, then enlarges markUp's tile in the active group. The enlargement
        /// happens when that group's panel has no model tag, or when the markup belongs to the
        /// tagged model.
        /// </summary>
        private void CreateNewMarkUp(List<StruWalkerModel> models, MarkUp markUp)
        {
            if (models == null)
                models = this.StruWalkerControl.StruWalkerDocument.Models.ToList();

            if (this.mMarkUps != null)
            {
                this.PopulateMarkUps();

                // After PopulateMarkUps, the active group is the search group when search mode is
                // on and the All group otherwise.
                if (this.mModelVPExplorerBar.ActiveGroup != null
                    && this.mModelVPExplorerBar.ActiveGroup.Container != null
                    && this.mModelVPExplorerBar.ActiveGroup.Container.Controls != null
                    && this.mModelVPExplorerBar.ActiveGroup.Container.Controls.Count > 0
                    && this.mModelVPExplorerBar.ActiveGroup.Container.Controls[0] is UltraTilePanel)
                {
                    Infragistics.Win.Misc.UltraTilePanel tilePanel = this.mModelVPExplorerBar.ActiveGroup.Container.Controls[0] as Infragistics.Win.Misc.UltraTilePanel;
                    StruWalkerModel model = tilePanel.Tag as StruWalkerModel;
                    // Panels built by PopulateMarkUps carry a null Tag, so this check
                    // short-circuits on model == null and the markup is enlarged whenever its tile
                    // is found.
                    if (model == null || markUp.ParentModelIdentifiers.Contains(model.Identifier))
                        MarkUpToolControl.SetMarkUpTileLarge(markUp, this.mModelVPExplorerBar.ActiveGroup);
                }
            }
        }

        /// <summary>
        /// Finds the tile whose Tag is this same markup instance (reference comparison) and makes
        /// it large, returning true on the first match. Returns false when markUp is null, when the
        /// group has no tile panel first, or when no tile matches.
        /// </summary>
        private static bool SetMarkUpTileLarge(MarkUp markUp, Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup group)
        {
            if (group != null
                && group.Container != null
                && group.Container.Controls != null
                && markUp != null
                && group.Container.Controls.Count > 0
                && group.Container.Controls[0] is UltraTilePanel)
            {
                Infragistics.Win.Misc.UltraTilePanel tilePanel = group.Container.Controls[0] as Infragistics.Win.Misc.UltraTilePanel;

                foreach (Infragistics.Win.Misc.UltraTile tile in tilePanel.Tiles)
                {
                    if (tile.Tag == markUp)
                    {
                        tile.State = Infragistics.Win.Misc.TileState.Large;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Event subscriptions are skipped when DesignMode is true. The markups are then shown once
        /// if a list was supplied.
        /// </summary>
        private void MarkUpToolControl_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                this.StruWalkerControl.ModelChanged += StruWalkerControl_ModelChanged;
                this.StruWalkerControl.MarkUpAdded += StruWalkerControl_MarkUpAdded;
                this.StruWalkerControl.MarkUpChanged += StruWalkerControl_MarkUpChanged;
                this.StruWalkerControl.MarkUpRemoved += StruWalkerControl_MarkUpRemoved;
            }

            if (this.mMarkUps != null)
            {
                this.PopulateMarkUps();
            }
        }

        /// <summary>
        /// Rebuilds only when the document has at least one model. With zero models the existing
        /// tiles are left untouched.
        /// </summary>
        private void StruWalkerControl_ModelChanged(object sender, EventArgs e)
        {
            if (this.StruWalkerControl.StruWalkerDocument.Models.Count > 0)
            {
                this.PopulateMarkUps();
            }
        }

        /// <summary>
        /// Empties the first container's children, then removes every group and every child control
        /// of the bar, so PopulateMarkUps can add fresh containers. Only the first container is
        /// emptied explicitly; the others go with Controls.Clear.
        /// </summary>
        private void ClearExistingData(UltraExplorerBar explorerBar)
        {
            if (explorerBar.Controls.Count > 0)
            {
                UltraExplorerBarContainerControl container = explorerBar.Controls[0] as UltraExplorerBarContainerControl;
                if (container != null)
                {
                    container.Controls.Clear();
                }
            }

            explorerBar.Groups.Clear();

            explorerBar.Controls.Clear();
        }

        /// <summary>
        /// Rebuilds the bar from scratch. It clears it, adds an All group whose tile panel lists
        /// every markup in the document, and, with search mode on, adds a search group holding the
        /// same markups. New tiles replace the old ones, so which tile was large before is not
        /// carried over.
        /// </summary>
        public void PopulateMarkUps()
        {
            Dictionary<string, StruWalkerModel> models = GetMarkUpModels();
            Office2007ColorScheme currentColourScheme = Office2007ColorTable.ColorScheme;

            ClearExistingData(this.mModelVPExplorerBar);

            // The loop body runs exactly once, with i = 0, which names the panel TilePanel0 and
            // the container suffix cat0.
            for (int i = 0; i <= 0; i++)
            {
                string groupText = StruCadSystemStrings.AllCaption;

                UltraExplorerBarGroup group = new UltraExplorerBarGroup(groupText);
                group.Text = groupText;
                group.Settings.Style = GroupStyle.ListView;

                // A null tag leaves the panel tied to no single model, which CreateNewMarkUp
                // treats as matching any markup.
                Infragistics.Win.Misc.UltraTilePanel modelTilePanel = this.CreateContainedTilePanel(null, i);

                IEnumerable<MarkUp> modelMarkUps = this.StruWalkerControl.StruWalkerDocument.MarkUps;
                this.PopulateModelTilePanel(modelTilePanel, null, modelMarkUps, currentColourScheme);

                UltraExplorerBarContainerControl container = this.CreateContainer("cat" + i.ToString(), modelTilePanel);
                this.mModelVPExplorerBar.Controls.Add(container);

                group.Container = container;
                // CreateContainer returns with layout suspended. Resuming here, after the panel is
                // filled and assigned, lets the container lay out once.
                container.ResumeLayout();
                this.mModelVPExplorerBar.Groups.Add(group);

                if (i == 0)
                    group.Active = true;
            }

            if (mSearchModeOn)
            {
                string searchGroupText = StruCadSystemStrings.SearchCommandsCaption;

                UltraExplorerBarGroup searchGroup = new UltraExplorerBarGroup(searchGroupText);
                searchGroup.Text = searchGroupText;
                searchGroup.Settings.Style = GroupStyle.ListView;

                // Lists the same document markups as the All group. No selected markup is passed,
                // so only a sole markup starts large.
                Infragistics.Win.Misc.UltraTilePanel modelTilePanel = this.CreateContainedTilePanel(null, 1);

                IEnumerable<MarkUp> modelMarkUps = this.StruWalkerControl.StruWalkerDocument.MarkUps;
                this.PopulateModelTilePanel(modelTilePanel, null, modelMarkUps, currentColourScheme);

                UltraExplorerBarContainerControl container = this.CreateContainer("cat" + 0.ToString(), modelTilePanel);
                this.mModelVPExplorerBar.Controls.Add(container);

                searchGroup.Container = container;
                container.ResumeLayout();
                this.mModelVPExplorerBar.Groups.Add(searchGroup);

                // Activated after the All group, so with search on, FindActiveMarkUp and
                // HideAllMarkups read this group's panel.
                searchGroup.Active = true;
            }

            // Dropping the cached tool makes later commands fetch the current user tool again.
            this.MarkUpTool = null;
            base.Update();
        }

        /// <summary>
        /// Redraws the snapshot background at the new size for tiles hosting an image panel,
        /// because SetTilePanelImage scales to the tile control's current size. Tiles hosting a
        /// data view are skipped.
        /// </summary>
        private void Tile_SizeChanged(object sender, EventArgs e)
        {
            Infragistics.Win.Misc.UltraTile tile = sender as Infragistics.Win.Misc.UltraTile;
            if (tile != null && tile.Control is UltraPanel)
            {
                var markUp = (MarkUp)tile.Tag;
                if (markUp.ViewPointImage != null)
                    SetTilePanelImage(tile, tile.Control as UltraPanel, ((MarkUp)tile.Tag).ViewPointImage);
            }
        }

        /// <summary>
        /// Creates one tile per markup and tags each tile with its markup. With exactly one markup,
        /// its tile starts in DataView and is made large. Otherwise tiles start as image panels,
        /// and only selectedMarkUp, if given, is made large.
        /// </summary>
        private void PopulateModelTilePanel(UltraTilePanel tilePanel, MarkUp selectedMarkUp, IEnumerable<MarkUp> modelMarkUps, Office2007ColorScheme colorScheme)
        {
            tilePanel.Tiles.Clear();
            tilePanel.MaximumVisibleLargeTiles = 1;

            int markUpCount = modelMarkUps.Count();
            foreach (MarkUp markUp in modelMarkUps)
            {
                Infragistics.Win.Misc.UltraTile tile = new Infragistics.Win.Misc.UltraTile();

                tile.SizeChanged += Tile_SizeChanged;

                tile.Settings.ShowCloseButton = DefaultableBoolean.False;
                // The mode is applied before the tile is added, so tile.Owner is still null inside
                // SetMarkUpTileControl and its owner-based button logic is skipped.
                SetMarkUpTileControl(markUp, tile, markUpCount == 1 ? TileControlMode.DataView : TileControlMode.Panel);

                tile.Tag = markUp;
                tilePanel.Tiles.Add(tile);
                // Evaluated as each tile is added, so the first tile gets no state change button
                // and every later tile gets one at that moment.
                tile.Settings.ShowStateChangeButton = tilePanel.Tiles.Count > 1 ? DefaultableBoolean.True : DefaultableBoolean.False;

                if ((selectedMarkUp != null && selectedMarkUp == markUp) || markUpCount == 1)
                    tile.State = TileState.Large;
            }
            tilePanel.Refresh();
        }

        /// <summary>
        /// Wraps control in a hidden explorer bar container with layout suspended. The caller must
        /// call ResumeLayout after assigning the container to a group.
        /// </summary>
        private UltraExplorerBarContainerControl CreateContainer(string controlName, Control control)
        {
            UltraExplorerBarContainerControl container = new UltraExplorerBarContainerControl();
            container.SuspendLayout();

            container.Controls.Add(control);

            container.Name = "ultraExplorerBarContainerControl" + controlName;
            container.Size = new Size(194, 152);
            container.TabIndex = 0;
            container.Visible = false;

            return container;
        }

        /// <summary>
        /// Builds a docked tile panel that shows at most one large tile, placed first with
        /// horizontal orientation, in at most four columns, and wires the state and hover handlers.
        /// The count argument only feeds the panel Name.
        /// </summary>
        private UltraTilePanel CreateContainedTilePanel(object tagObject, int count)
        {
            Infragistics.Win.Misc.UltraTilePanel modelTilePanel = new Infragistics.Win.Misc.UltraTilePanel();

            modelTilePanel.Dock = DockStyle.Fill;
            modelTilePanel.Location = new Point(0, 0);
            modelTilePanel.Tag = tagObject;
            modelTilePanel.LargeTileOrientation = TileOrientation.Horizontal;
            modelTilePanel.LargeTilePosition = LargeTilePosition.First;
            modelTilePanel.MaximumVisibleLargeTiles = 1;
            modelTilePanel.Name = "TilePanel" + count;
            modelTilePanel.MaximumColumns = 4;

            // The second assignment overrides the first, so headers end up at the top.
            modelTilePanel.TileSettings.HeaderPosition = TileHeaderPosition.Auto;
            modelTilePanel.TileSettings.HeaderPosition = TileHeaderPosition.Top;
            modelTilePanel.TileSettings.ShowStateChangeButton = DefaultableBoolean.False;

            modelTilePanel.TileStateChanging += new Infragistics.Win.Misc.TileStateChangingEventHandler(TilePanel_TileStateChanging);
            modelTilePanel.TileStateChanged += new Infragistics.Win.Misc.TileStateChangedEventHandler(TilePanel_TileStateChanged);
            modelTilePanel.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(TilePanel_MouseEnterElement);
            modelTilePanel.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(TilePanel_MouseLeaveElement);

            return modelTilePanel;
        }

        /// <summary>
        /// Chooses the new content from the current control type, not from the new state. An image
        /// panel becomes a DataView and anything else becomes a Panel, so a normal image tile that
        /// is enlarged shows details and a large data tile that is shrunk shows the snapshot. Also
        /// clears the animating flag.
        /// </summary>
        void TilePanel_TileStateChanged(object sender, Infragistics.Win.Misc.TileStateChangedEventArgs e)
        {
            MarkUp markUp = e.Tile.Tag as MarkUp;
            Infragistics.Win.Misc.UltraTile tile = e.Tile;
            this.SetMarkUpTileControl(markUp, tile, e.Tile.Control is UltraPanel ? MarkUpToolControl.TileControlMode.DataView : MarkUpToolControl.TileControlMode.Panel);
            this.mTilesAnimating = false;
        }

        void TilePanel_TileStateChanging(object sender, Infragistics.Win.Misc.TileStateChangingEventArgs e)
        {
            this.mTilesAnimating = true;
        }

        /// <summary>
        /// Shows a formatted tooltip only for a normal-sized tile in a panel of more than one tile,
        /// and only while no state change is animating. Every other path, including a large tile, a
        /// sole tile or a tile without a MarkUp, ends by hiding the tooltip.
        /// </summary>
        void TilePanel_MouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            Infragistics.Win.Misc.UltraTileControlUIElement tileControlUIElement = e.Element as Infragistics.Win.Misc.UltraTileControlUIElement;
            if (tileControlUIElement != null)
            {
                Infragistics.Win.Misc.UltraTile tile = null;
                if (tileControlUIElement != null)
                    tile = tileControlUIElement.GetContext(typeof(Infragistics.Win.Misc.UltraTile)) as Infragistics.Win.Misc.UltraTile;

                if (tile != null && !this.mTilesAnimating)
                    if (tile.State == Infragistics.Win.Misc.TileState.Normal && tile.Owner.Tiles.Count > 1)
                    {
                        MarkUp markUp = tile.Tag as MarkUp;
                        if (markUp != null)
                        {
                            UltraToolTipInfo toolTip = new UltraToolTipInfo();
                            StringBuilder tipText = new StringBuilder("<span style=\"font-weight:bold;\">" + 
                                StruCadSystemStrings.OverviewCaption + "</span>");
                            // AppendLine ends the overview section. Every later caption is
                            // prefixed with two spaces so the Replace below can turn those
                            // separators into line breaks.
                            tipText.AppendLine(": " + (markUp.Overview));
                            tipText.Append("  <span style=\"font-weight:bold;\">" + StruCadSystemStrings.CreatedByCaption + "</span>");
                            tipText.Append(": " + (markUp.CreatedBy.ToString()));
                            tipText.Append("  <span style=\"font-weight:bold;\">" + StruCadSystemStrings.DateCaption + "</span>");
                            tipText.Append(": " + (markUp.MarkUpDateTime.ToString()));
                            tipText.Append("  <span style=\"font-weight:bold;\">" + StruCadSystemStrings.StatusCaption + "</span>");
                            tipText.Append(": " + (markUp.Status.ToString()));
                            tipText.Append("  <span style=\"font-weight:bold;\">" +  StruCadSystemStrings.NotesCaption + "</span>");
                            tipText.Append(": " + (markUp.Notes.ToString()));
                            // Turns each two-space separator before a tag into a br, for example
                            // "Author  <span" becomes "Author<br/><span", so each caption starts a
                            // new line in the formatted text.
                            tipText.Replace("  <", "<br/><");

                            toolTip.ToolTipTextFormatted = tipText.ToString();
                            // The tooltip is attached to the tile panel (tile.Owner), not to the
                            // tile, so one tooltip serves the whole panel and MouseLeaveElement
                            // resets it there.
                            this.mMarkUpToolTipManager.SetUltraToolTip(tile.Owner, toolTip);
                            this.mMarkUpToolTipManager.ShowToolTip(tile.Owner);
                            return;
                        }
                    }
                    else
                        this.mMarkUpToolTipManager.SetUltraToolTip(tile.Owner, null);
            }
            this.mMarkUpToolTipManager.HideToolTip();
        }

        /// <summary>
        /// Replaces the tile's hosted control with a new one for mode and disposes the old control
        /// only after the new one is assigned. First it hides the state change button on every
        /// normal tile of the owner, and it unhooks PanelMode_Click from an old image panel.
        /// </summary>
        private void SetMarkUpTileControl(MarkUp markUp, Infragistics.Win.Misc.UltraTile tile, TileControlMode mode)
        {
            Infragistics.Win.Misc.UltraPanel tilePanel = tile.Control as Infragistics.Win.Misc.UltraPanel;
            IDisposable previousControl = tile.Control;

            if (tile.Owner != null)
                foreach (Infragistics.Win.Misc.UltraTile containerTile in tile.Owner.Tiles)
                    if (containerTile.State == Infragistics.Win.Misc.TileState.Normal)
                        containerTile.Settings.ShowStateChangeButton = DefaultableBoolean.False;

            if (tilePanel != null)
                tilePanel.MouseClickClient -= this.PanelMode_Click;

            switch (mode)
            {
                case MarkUpToolControl.TileControlMode.Panel:
                    tilePanel = new Infragistics.Win.Misc.UltraPanel();
                    tilePanel.MouseClickClient += this.PanelMode_Click;
                    tile.Control = tilePanel;
                    tilePanel.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
                    tilePanel.Appearance.BackGradientStyle = GradientStyle.DiagonalLeft;

                    // Without a snapshot, the panel shows only its diagonal gradient.
                    if (markUp.ViewPointImage != null)
                        this.SetTilePanelImage(tile, tilePanel, markUp.ViewPointImage);

                    tile.Settings.ShowStateChangeButton = DefaultableBoolean.False;

                    break;
                case MarkUpToolControl.TileControlMode.DataView:
                    MarkUpDataControl markUpData = this.CreateMarkUpData(markUp);
                    tile.Control = markUpData;
                    // In DataView, the state change button is shown only on a large tile in a
                    // panel of more than one tile. When called from PopulateModelTilePanel, Owner
                    // is still null and this step is skipped.
                    if (tile.Owner != null)
                        tile.Settings.ShowStateChangeButton = tile.Owner.Tiles.Count > 1 && tile.State == TileState.Large ? DefaultableBoolean.True : DefaultableBoolean.False;
                    break;
            }

            // Disposing after the swap means the tile never hosts an already disposed control.
            if (previousControl != null)
                previousControl.Dispose();
        }

        /// <summary>
        /// Clicking an image panel toggles its tile between normal and large. The resulting
        /// TileStateChanged then swaps the tile's content mode.
        /// </summary>
        private void PanelMode_Click(object sender, MouseEventArgs e)
        {
            Infragistics.Win.Misc.UltraPanel clickedPanel = sender as Infragistics.Win.Misc.UltraPanel;
            if (clickedPanel != null)
            {
                Infragistics.Win.Misc.UltraTile clickedTile = clickedPanel.Parent as Infragistics.Win.Misc.UltraTile;
                if (clickedTile != null)
                    clickedTile.State = clickedTile.State == Infragistics.Win.Misc.TileState.Normal ? Infragistics.Win.Misc.TileState.Large : Infragistics.Win.Misc.TileState.Normal;
            }
        }

        /// <summary>
        /// Shrinks the snapshot to a square whose side is the tile control's shorter dimension, but
        /// only when the image exceeds that dimension; otherwise the image is used as is. Example:
        /// a 300x200 control with an 800x600 image gets a 200x200 copy, which the Stretched
        /// background style then fits to the panel.
        /// </summary>
        private void SetTilePanelImage(Infragistics.Win.Misc.UltraTile tile, Infragistics.Win.Misc.UltraPanel panel, System.Drawing.Image markUpImage)
        {
            Size resizedImageSize = Size.Empty;

            if (tile.Control.Width >= tile.Control.Height)
            {
                if (tile.Control.Height < markUpImage.Height)
                    resizedImageSize = new Size(tile.Control.Height, tile.Control.Height);
            }
            else
            {
                if (tile.Control.Width < markUpImage.Width)
                    resizedImageSize = new Size(tile.Control.Width, tile.Control.Width);
            }
            if (resizedImageSize != Size.Empty)
            {
                // A new bitmap is created on every call that needs scaling, including each resize
                // of a tile in Panel mode.
                Image resizedImage = new Bitmap(resizedImageSize.Width, resizedImageSize.Height);

                using (Graphics graphic = Graphics.FromImage(resizedImage))
                {
                    graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphic.DrawImage(markUpImage, 0, 0, resizedImageSize.Width, resizedImageSize.Height);
                }
                panel.Appearance.ImageBackground = resizedImage;
            }
            else
                panel.Appearance.ImageBackground = markUpImage;
        }

        /// <summary>
        /// Always hides the tooltip. When the element left belongs to a tile, it also detaches the
        /// tooltip from that tile's panel, so the next hover rebuilds it from the current markup.
        /// </summary>
        void TilePanel_MouseLeaveElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            this.mMarkUpToolTipManager.HideToolTip();

            Infragistics.Win.Misc.UltraTileControlUIElement tileControlUIElement = e.Element as Infragistics.Win.Misc.UltraTileControlUIElement;
            if (tileControlUIElement != null)
            {
                Infragistics.Win.Misc.UltraTile tile = null;
                if (tileControlUIElement != null)
                    tile = tileControlUIElement.GetContext(typeof(Infragistics.Win.Misc.UltraTile)) as Infragistics.Win.Misc.UltraTile;

                if (tile != null)
                    this.mMarkUpToolTipManager.SetUltraToolTip(tile.Owner, null);
            }
        }

        /// <summary>
        /// Routes the new data control's edit and view events to this control. SetMarkUpTileControl
        /// or RemoveMarkUp disposes the control when the tile's content is replaced or removed.
        /// </summary>
        private MarkUpDataControl CreateMarkUpData(MarkUp markUp)
        {
            MarkUpDataControl markUpDataControl = new MarkUpDataControl(markUp);
            markUpDataControl.MarkUpEditMadeEvent += Control_MarkUptEditMadeEvent;
            markUpDataControl.MarkUpViewEvent += Control_MarkUpViewEvent;

            return markUpDataControl;
        }

        /// <summary>
        /// Flags the document as changed only when the edited markup is still hosted in a data-view
        /// tile of some group. Edits from a control that no tile hosts any longer are ignored.
        /// </summary>
        void Control_MarkUptEditMadeEvent(object sender, EventArgs e)
        {
            MarkUpDataControl markUpDataControl = sender as MarkUpDataControl;
            if (markUpDataControl != null)
            {
                foreach (Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup group in this.mModelVPExplorerBar.Groups)
                {
                    if (group.Container.Controls.Count > 0 && group.Container.Controls[0] is UltraTilePanel)
                    {
                        Infragistics.Win.Misc.UltraTilePanel tilePanel = group.Container.Controls[0] as Infragistics.Win.Misc.UltraTilePanel;

                        foreach (Infragistics.Win.Misc.UltraTile tile in tilePanel.Tiles)
                            if (tile.Tag == markUpDataControl.MarkUp)
                                if (tile.Control is MarkUpDataControl)
                                {
                                    this.StruWalkerControl.ChangesMade = true;
                                }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the active markup, resolved from the tiles, rather than reading the markup from
        /// the sender.
        /// </summary>
        void Control_MarkUpViewEvent(object sender, EventArgs e)
        {
            this.ViewMarkUp(null);
        }

        /// <summary>
        /// Rebuilds the tiles and enlarges the new markup's tile in the active group.
        /// </summary>
        void StruWalkerControl_MarkUpAdded(object sender, MarkUpEventArgs e)
        {
            this.CreateNewMarkUp(null, e.MarkUp);
        }

        /// <summary>
        /// Changes and removals both rebuild every tile and then invalidate the control so it
        /// repaints.
        /// </summary>
        void StruWalkerControl_MarkUpChanged(object sender, MarkUpEventArgs e)
        {
            this.PopulateMarkUps();
            base.Invalidate();
        }

        void StruWalkerControl_MarkUpRemoved(object sender, MarkUpEventArgs e)
        {
            this.PopulateMarkUps();
            base.Invalidate();
        }
      
        /// <summary>
        /// Removes the active markup through the host control and flags unsaved changes. It then
        /// unhooks the click handler from the removed tile's hosted control, disposes that control,
        /// and refreshes the result grid rows keyed by the markup's Identifier.
        /// </summary>
        private void RemoveMarkUp()
        {
            Infragistics.Win.Misc.UltraTile activeMarkupTile = null;
            MarkUp activeMarkup = this.FindActiveMarkUp(out activeMarkupTile);

            if (activeMarkup != null)
            {
                this.mStruWalkerControl.RemoveMarkUp(markUp: activeMarkup);
                this.StruWalkerControl.ChangesMade = true;

                if (activeMarkupTile != null)
                {
                    UltraPanel panel = activeMarkupTile.Control as UltraPanel;
                    IDisposable previouslyControl = activeMarkupTile.Control;

                    if (panel != null)
                        panel.MouseClickClient -= this.PanelMode_Click;

                    if (previouslyControl != null)
                        previouslyControl.Dispose();
                }

                StruWalkerForm.RefreshResultGridRowsAfterDelete(activeMarkup.Identifier);
            }
        }

        /// <summary>
        /// Sets Visible to false on the markup of each tile in the active group. This requires an
        /// active group whose first container control is a tile panel, with a MarkUp on every tile.
        /// </summary>
        private void HideAllMarkups()
        {
            UltraTilePanel tilePanel = this.mModelVPExplorerBar.ActiveGroup.Container.Controls[0] as Infragistics.Win.Misc.UltraTilePanel;
            for (int i = 0; i < tilePanel.Tiles.Count(); i++)
                ((MarkUp)tilePanel.Tiles[i].Tag).Visible = false;
        }

        /// <summary>
        /// Picks the single large tile when there is exactly one, otherwise the only tile when the
        /// panel holds one. With several tiles and no single large one, it returns null and leaves
        /// the tile null. The first container control must be a tile panel.
        /// </summary>
        private MarkUp FindActiveMarkUp(out Infragistics.Win.Misc.UltraTile tile)
        {
            tile = null;
            if (this.mModelVPExplorerBar.ActiveGroup != null
                && this.mModelVPExplorerBar.ActiveGroup.Container != null
                && this.mModelVPExplorerBar.ActiveGroup.Container.Controls.Count > 0)
            {
                UltraTilePanel tilePanel = this.mModelVPExplorerBar.ActiveGroup.Container.Controls[0] as Infragistics.Win.Misc.UltraTilePanel;
                if (tilePanel.LargeTiles.Count == 1 || tilePanel.Tiles.Count == 1)
                {
                    tile = tilePanel.Tiles[0];
                    if (tilePanel.LargeTiles.Count == 1)
                        tile = tilePanel.LargeTiles[0];
                    return tile.Tag as MarkUp;
                }
            }
            return null;
        }

        /// <summary>
        /// Same selection as the out overload, a single large tile first and then a sole tile.
        /// Export uses this form because it needs only the markup.
        /// </summary>
        private MarkUp FindActiveMarkUp()
        {
            if (this.mModelVPExplorerBar.ActiveGroup != null
                   && this.mModelVPExplorerBar.ActiveGroup.Container != null
                   && this.mModelVPExplorerBar.ActiveGroup.Container.Controls.Count > 0)
            {
                UltraTilePanel tilePanel = this.mModelVPExplorerBar.ActiveGroup.Container.Controls[0] as Infragistics.Win.Misc.UltraTilePanel;
                if (tilePanel.LargeTiles.Count == 1)
                    return tilePanel.LargeTiles[0].Tag as MarkUp;
                else if (tilePanel.Tiles.Count == 1)
                    return tilePanel.Tiles[0].Tag as MarkUp;
            }
            return null;
        }

        /// <summary>
        /// Each time the control is shown, it reapplies the saved add-viewpoint mode to the cached
        /// tool and selects the Circle shape both on the toolbar and in the drawing tool. Hiding
        /// the control does nothing.
        /// </summary>
        private void MarkUpToolControl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                if (this.mMarkUpTool != null)
                    this.mMarkUpTool.AddViewPointEnabled = this.mAddViewPointEnabled;
                this.UpdateState("Circle");
                ((StateButtonTool)this.MarkupToolbar.Tools["Circle"]).Checked = true;
                DrawMarkUp(Shapes.Circle);
            }
        }

        #region ImportExport

        /// <summary>
        /// Lets the user pick a single .bcfzip file and parses it. Cancelling the dialog does
        /// nothing.
        /// </summary>
        private void ImportBCFFile()
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "BCFzip file (*.bcfzip)|*.bcfzip";
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    this.ParseBCFFile(openFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Treats each distinct directory name among the zip entries as one BCF topic and parses
        /// the topics in turn. A file that is not a zip is ignored without a message.
        /// </summary>
        private void ParseBCFFile(string bcfFilePath)
        {
            if (ZipFile.IsZipFile(bcfFilePath, testExtract: false))
            {
                using (FileStream stream = File.OpenRead(bcfFilePath))
                using (var bcfZipFile = new ZipFile(bcfFilePath))
                {
                    IEnumerable<string> topicFiles = bcfZipFile.Select(zipEntry => Path.GetDirectoryName(zipEntry.FileName)).Distinct();
                    foreach (string bcfTopic in topicFiles)
                        ParseBCFFileTopic(bcfZipFile, bcfTopic);
                }
            }
        }

        /// <summary>
        /// Reuses the markup in mMarkUps whose Identifier equals the topic folder name. Otherwise
        /// it builds a new markup bound to every document model and the view's current display
        /// rectangle. Only a new markup also reads the viewpoint and snapshot and is handed to the
        /// host, so re-importing a known topic refreshes its text and replies but not its camera,
        /// lines or image.
        /// </summary>
        private void ParseBCFFileTopic(ZipFile bcfZipFile, string bcfTopic)
        {
            MarkUp mu = new MarkUp();
            MarkUp existMu = this.mMarkUps.Where(markup => markup.Identifier == bcfTopic).FirstOrDefault();
            if (existMu != null)
                mu = existMu;
            else
                mu = new MarkUp(this.mStruWalkerControl.StruWalkerDocument.Models.Select(model => model.Identifier).ToList(), this.StruWalkerControl.View3DControl.DisplayRectangle);

           // Temporary root under the common application data folder. It is deleted with all its
           // contents after each topic.
           string tempDirectoryPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"BrivoRix Ltd\BIMReview\BCF\");
            string tempTopicDirectoryPath = Path.Combine(tempDirectoryPath, bcfTopic);
            // Rejects a topic name whose combined path resolves outside the temporary root, such
            // as one with ".." segments, before anything is extracted.
            if (!MarkUpToolControl.IsInsideDirectory(tempDirectoryPath, Path.Combine(tempTopicDirectoryPath, MarkUpToolControl.BCF_MARKUP_FILE_NAME)))
                return;
            ZipEntry markupFile = bcfZipFile[Path.Combine(bcfTopic, MarkUpToolControl.BCF_MARKUP_FILE_NAME)];
            if (markupFile != null)
            {
                // Extract recreates the entry's folder under the temporary root, which is why the
                // parse path adds the topic folder again.
                markupFile.Extract(tempDirectoryPath, ExtractExistingFileAction.OverwriteSilently);
                this.ParseBCFMarkupFile(Path.Combine(tempTopicDirectoryPath, MarkUpToolControl.BCF_MARKUP_FILE_NAME), ref mu);
            }
            // Replies end up in ascending date order, whether they came from this file or were
            // already on an existing markup.
            mu.MarUpReplies.Sort((first, second) => first.CommentDateAndTime.CompareTo(second.CommentDateAndTime));

            // A topic without a markup file is never added, even when it has a viewpoint or an
            // image.
            if (existMu == null && markupFile != null)
            {
                ZipEntry viewpointFile = bcfZipFile[Path.Combine(bcfTopic, MarkUpToolControl.BCF_VIEWPOINT_FILE_NAME)];
                if (viewpointFile != null)
                {
                    viewpointFile.Extract(tempDirectoryPath, ExtractExistingFileAction.OverwriteSilently);
                    this.ParseBCFViewpointFile(Path.Combine(tempTopicDirectoryPath, MarkUpToolControl.BCF_VIEWPOINT_FILE_NAME), ref mu);
                }

                ZipEntry imageFile = bcfZipFile[Path.Combine(bcfTopic, MarkUpToolControl.BCF_IMAGE_FILE_NAME)];
                if (imageFile != null)
                {
                    imageFile.Extract(tempDirectoryPath, ExtractExistingFileAction.OverwriteSilently);
                    this.ParseBCFImageFile(Path.Combine(tempTopicDirectoryPath, MarkUpToolControl.BCF_IMAGE_FILE_NAME), ref mu);
                }
                this.StruWalkerControl.AddMarkUp(mu);
            }
            if (Directory.Exists(tempDirectoryPath))
                Directory.Delete(tempDirectoryPath, true);
        }

        /// <summary>
        /// Normalises both paths with GetFullPath and checks for a case-insensitive prefix. The
        /// forced trailing separator stops a sibling such as BCF2 from matching base BCF. Example:
        /// base root\BCF\ with topic ..\x gives root\x\markup.bcf, which fails.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectoryPath, string path)
        {
            string fullBasePath = Path.GetFullPath(baseDirectoryPath);
            if (!fullBasePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                fullBasePath += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullBasePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads the Topic's Guid into Identifier and its Title into Overview. A Comment whose Guid
        /// equals that Identifier fills the markup's own notes, author and date. Every other
        /// Comment updates the reply with the same Guid or is added as a new reply, which mirrors
        /// the layout WriteCommentElements produces. Topic and every Comment must carry a Guid
        /// attribute.
        /// </summary>
        private void ParseBCFMarkupFile(string bcfMarkupFilePath, ref MarkUp markup)
        {
            if (File.Exists(bcfMarkupFilePath))
            {
                XElement document = XElement.Load(bcfMarkupFilePath);

                XElement topicElement = document.Element("Topic");

                markup.Identifier = topicElement.Attribute("Guid").Value;

                XElement markUpOverview = topicElement.Element("Title");
                if (markUpOverview != null && !markUpOverview.IsEmpty)
                    markup.Overview = markUpOverview.Value;

                foreach (XElement commentElement in document.Elements("Comment"))
                {
                    string guid = commentElement.Attribute("Guid").Value;
                    if (markup.Identifier == guid)
                    {
                        XElement comment = commentElement.Element("Comment");
                        if (comment != null && !comment.IsEmpty)
                            markup.Notes = comment.Value;

                        XElement commenter = commentElement.Element("Author");
                        if (commenter != null && !commenter.IsEmpty)
                            markup.CreatedBy = commenter.Value;

                        XElement markupDate = commentElement.Element("Date");
                        if (markupDate != null && !markupDate.IsEmpty)
                            markup.MarkUpDateTime = DateTime.Parse(markupDate.Value);
                    }
                    else
                    {
                        MarkUpCommentInfo markupComment = markup.MarUpReplies.Where(comment => comment.Guid == guid).FirstOrDefault();
                        if (markupComment != null)
                            this.ParseCommentElement(commentElement, ref markupComment);
                        else
                            markup.MarUpReplies.Add(this.ParseCommentElement(commentElement));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a reply from a Comment element. A missing Guid leaves Guid unset, and absent or
        /// empty children leave the defaults.
        /// </summary>
        private MarkUpCommentInfo ParseCommentElement(XElement commentElement)
        {
            MarkUpCommentInfo markupComment = new MarkUpCommentInfo();

            XAttribute commentIdentifier = commentElement.Attribute("Guid");
            if (commentIdentifier != null)
                markupComment.Guid = commentIdentifier.Value;

            XElement comment = commentElement.Element("Comment");
            if (comment != null && !comment.IsEmpty)
                markupComment.Comment = comment.Value;

            XElement commenter = commentElement.Element("Author");
            if (commenter != null && !commenter.IsEmpty)
                markupComment.Commentor = commenter.Value;

            XElement commentDate = commentElement.Element("Date");
            if (commentDate != null && !commentDate.IsEmpty)
                markupComment.CommentDateAndTime = DateTime.Parse(commentDate.Value);

            return markupComment;
        }

        /// <summary>
        /// Overwrites text, author and date of an existing reply. A field whose child element is
        /// absent or empty keeps its current value.
        /// </summary>
        private void ParseCommentElement(XElement commentElement, ref MarkUpCommentInfo markupComment)
        {
            XElement comment = commentElement.Element("Comment");
            if (comment != null && !comment.IsEmpty)
                markupComment.Comment = comment.Value;

            XElement commenter = commentElement.Element("Author");
            if (commenter != null && !commenter.IsEmpty)
                markupComment.Commentor = commenter.Value;

            XElement commentDate = commentElement.Element("Date");
            if (commentDate != null && !commentDate.IsEmpty)
                markupComment.CommentDateAndTime = DateTime.Parse(commentDate.Value);
        }

        /// <summary>
        /// A perspective camera wins when both camera kinds are present. Lines are read only after
        /// a viewpoint is set, because projecting them needs that camera.
        /// </summary>
        private void ParseBCFViewpointFile(string bcfViewpointFilePath, ref MarkUp markup)
        {
            if (File.Exists(bcfViewpointFilePath))
            {
                XElement document = XElement.Load(bcfViewpointFilePath);

                if (document.Element("PerspectiveCamera") != null)
                    this.ParsePerspectiveCameraElement(document.Element("PerspectiveCamera"), ref markup);
                else if (document.Element("OrthogonalCamera") != null)
                    this.ParseOrthgraphicCameraElement(document.Element("OrthogonalCamera"), ref markup);

                XElement linesElement = document.Element("Lines");
                if (linesElement != null)
                {
                    if (markup.Viewpoint != null)
                        ParseLinesElement(linesElement, ref markup);
                }
            }
        }

        /// <summary>
        /// The BCF view point times 1000 becomes Target; for example, X 2.5 becomes 2500, the
        /// inverse of the division on export. Field of view defaults to 45 when absent. The
        /// rotation comes from three normalised axes: up * (negated direction) using Vector3's
        /// operator, up, and the negated direction.
        /// </summary>
        private void ParsePerspectiveCameraElement(XElement perspectiveElement, ref MarkUp markup)
        {
            Vector3 cameraPosition = ParseVectorElement(perspectiveElement.Element("CameraViewPoint"));
            Vector3 cameraDirection = ParseVectorElement(perspectiveElement.Element("CameraDirection"));
            Vector3 cameraUpvector = ParseVectorElement(perspectiveElement.Element("CameraUpVector"));

            double fieldOfView = 45D;
            XElement fov = perspectiveElement.Element("FieldOfView");
            if (fov != null && !fov.IsEmpty)
                fieldOfView = Double.Parse(fov.Value, CultureInfo.InvariantCulture);

            var cameraSetup = new CameraSetup()
                              {
                Fov = fieldOfView,
                Scale = 1,
                Target = cameraPosition * 1000
            };

            // Negating the direction makes the rotation's third axis point opposite to the BCF
            // view direction.
            cameraDirection = -cameraDirection;
            Vector3 crossDirection = cameraUpvector * cameraDirection;

            cameraDirection.Normalize();
            crossDirection.Normalize();
            cameraUpvector.Normalize();

            cameraSetup.Rotation = Quaternion.AxesRotation(crossDirection, cameraUpvector, cameraDirection);

            markup.Viewpoint = cameraSetup;
        }

        /// <summary>
        /// Same axis conversion as the perspective case, with two differences. Fov is 0, which
        /// WriteCameraElement reads as orthogonal. Scale is ViewToWorldScale times 500, so 2
        /// becomes 1000. When ViewToWorldScale is absent, the current camera scale is used and is
        /// also multiplied by 500.
        /// </summary>
        private void ParseOrthgraphicCameraElement(XElement orthographicElement, ref MarkUp markup)
        {
            Vector3 cameraPosition = ParseVectorElement(orthographicElement.Element("CameraViewPoint"));
            Vector3 cameraDirection = ParseVectorElement(orthographicElement.Element("CameraDirection"));
            Vector3 cameraUpvector = ParseVectorElement(orthographicElement.Element("CameraUpVector"));

            double orthographicViewToWorldScale = this.StruWalkerControl.View3DControl.Camera.CameraSetup.Scale;
            XElement viewToWorldScale = orthographicElement.Element("ViewToWorldScale");
            if (viewToWorldScale != null && !viewToWorldScale.IsEmpty)
                orthographicViewToWorldScale = Double.Parse(viewToWorldScale.Value, CultureInfo.InvariantCulture);

            var cameraSetup = new CameraSetup()
                              {
                Scale = orthographicViewToWorldScale * 500,
                Fov = 0,
                Target = cameraPosition * 1000
            };

            cameraDirection = -cameraDirection;
            Vector3 crossDirection = cameraUpvector * cameraDirection;

            cameraDirection.Normalize();
            crossDirection.Normalize();
            cameraUpvector.Normalize();

            cameraSetup.Rotation = Quaternion.AxesRotation(crossDirection, cameraUpvector, cameraDirection);

            markup.Viewpoint = cameraSetup;
        }

        /// <summary>
        /// Chains consecutive Line elements into polylines: a line whose start equals the previous
        /// end extends the current group, and any other line starts a new one. For example, A→B,
        /// B→C, D→E give [A,B,C] and [D,E]. Each group is projected to screen points under the
        /// markup's viewpoint and stored as a freehand red line.
        /// </summary>
        private void ParseLinesElement(XElement linesElement, ref MarkUp markup)
        {
            int currentLine = -1;
            List<List<Vector3>> lineGroupPoints = new List<List<Vector3>>();
            foreach (XElement lineElement in linesElement.Elements("Line"))
            {
                Vector3 startPoint = ParseVectorElement(lineElement.Element("StartPoint")) * 1000;
                Vector3 endPoint = ParseVectorElement(lineElement.Element("EndPoint")) * 1000;
                // The Vector3 != comparison of the scaled points decides where one polyline ends
                // and the next begins.
                if (lineGroupPoints.Count == 0 || lineGroupPoints[currentLine].Last() != startPoint)
                {
                    currentLine++;
                    lineGroupPoints.Add(new List<Vector3>());
                    lineGroupPoints[currentLine].Add(startPoint);
                    lineGroupPoints[currentLine].Add(endPoint);
                }
                else
                    lineGroupPoints[currentLine].Add(endPoint);
            }

            // Temporarily switches the view to the markup's viewpoint and refreshes it, so
            // MapPoint projects the points as they appear in that view. The saved setup is
            // restored and refreshed at the end.
            CameraSetup viewPointSetup = this.StruWalkerControl.View3DControl.Camera.CameraSetup;
            this.StruWalkerControl.View3DControl.Camera.CameraSetup = markup.Viewpoint.Value;
            this.StruWalkerControl.View3DControl.Refresh();
            
            foreach (var linePoints in lineGroupPoints)
            {
                Markup_FreeHandShape freeHandShape = new Markup_FreeHandShape(4);
                foreach (Vector3 markupPoint in linePoints)
                {
                    Vector2 displayPoint = this.StruWalkerControl.View3DControl.Camera.MapPoint(markupPoint);
                    // Screen coordinates are truncated to whole pixels.
                    Point mousePoint = new Point((int)displayPoint.X, (int)displayPoint.Y);
                    freeHandShape.MousePoints.Add(mousePoint);
                }
                RedLine redLine = new RedLine(Shapes.Freehand, this.StruWalkerControl.View3DControl.ClientRectangle);
                redLine.Shape = freeHandShape;
                markup.RedLines.Add(redLine);
            }
            this.StruWalkerControl.View3DControl.Camera.CameraSetup = viewPointSetup;
            this.StruWalkerControl.View3DControl.Refresh();
        }

        /// <summary>
        /// Reads X, Y and Z with the invariant culture, so a dot decimal separator parses on any
        /// locale. Missing or empty components stay 0. vectorElement must not be null.
        /// </summary>
        private Vector3 ParseVectorElement(XElement vectorElement)
        {
            Vector3 vector = new Vector3();

            XElement x = vectorElement.Element("X");
            if (x != null && !x.IsEmpty)
                vector.X = Double.Parse(x.Value, CultureInfo.InvariantCulture);

            XElement y = vectorElement.Element("Y");
            if (y != null && !y.IsEmpty)
                vector.Y = Double.Parse(y.Value, CultureInfo.InvariantCulture);

            XElement z = vectorElement.Element("Z");
            if (z != null && !z.IsEmpty)
                vector.Z = Double.Parse(z.Value, CultureInfo.InvariantCulture);

            return vector;
        }

        /// <summary>
        /// Copies the decoded image into a new Bitmap. An image from Image.FromStream needs its
        /// stream kept open, and the copy lets the file close before the temporary folder is
        /// deleted.
        /// </summary>
        private void ParseBCFImageFile(string bcfImageFilePath, ref MarkUp markup)
        {
            if (File.Exists(bcfImageFilePath))
                using (System.IO.Stream readStream = new System.IO.FileStream(bcfImageFilePath, System.IO.FileMode.Open))
                {
                    using (Image streamImage = Image.FromStream(readStream))
                        markup.ViewPointImage = new Bitmap(streamImage);
                    readStream.Close();
                }
        }

        /// <summary>
        /// Exports only the active markup. When none is active, WriteBCFFile writes nothing, even
        /// after a file name is chosen.
        /// </summary>
        private void ExportBCFFile()
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "BCFzip file (*.bcfzip)|*.bcfzip";
                if (saveFileDialog.ShowDialog(ParentForm) == DialogResult.OK)
                    this.WriteBCFFile(saveFileDialog.FileName, this.FindActiveMarkUp());
            }
        }

        /// <summary>
        /// Writes the markup, viewpoint and snapshot files into a temporary folder named after the
        /// markup's Identifier, zips them under a folder of the same name, saves the zip, and
        /// deletes the whole temporary root. The Identifier is checked against the root before any
        /// folder is created.
        /// </summary>
        private void WriteBCFFile(string bcfFilePath, MarkUp markup)
        {
            if (!string.IsNullOrEmpty(bcfFilePath) && markup != null)
            {
                string tempDirectoryPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"BrivoRix Ltd\BIMReview\BCF\");
                string tempTopicDirectoryPath = Path.Combine(tempDirectoryPath, markup.Identifier);
                if (!MarkUpToolControl.IsInsideDirectory(tempDirectoryPath, Path.Combine(tempTopicDirectoryPath, MarkUpToolControl.BCF_MARKUP_FILE_NAME)))
                    return;
                Directory.CreateDirectory(tempTopicDirectoryPath);

                using (ZipFile outputZip = new ZipFile())
                {
                    // Entry names are stored as Unicode only when they need it.
                    outputZip.UseUnicodeAsNecessary = true;
                    
                    string markupFilePath = Path.Combine(tempTopicDirectoryPath, MarkUpToolControl.BCF_MARKUP_FILE_NAME);
                    WriteBCFMarkupFile(markupFilePath, markup);
                    // The second argument is the folder inside the zip, producing entries such as
                    // Identifier/markup.bcf that ParseBCFFile reads back as one topic.
                    outputZip.AddFile(markupFilePath, markup.Identifier);

                    string viewpointFilePath = Path.Combine(tempTopicDirectoryPath, MarkUpToolControl.BCF_VIEWPOINT_FILE_NAME);
                    WriteBCFViewpointFile(viewpointFilePath, markup);
                    outputZip.AddFile(viewpointFilePath, markup.Identifier);

                    string imageFilePath = Path.Combine(tempTopicDirectoryPath, MarkUpToolControl.BCF_IMAGE_FILE_NAME);
                    WriteBCFImageFile(imageFilePath, markup);
                    outputZip.AddFile(imageFilePath, markup.Identifier);

                    outputZip.Save(bcfFilePath);
                }

                    Directory.Delete(tempDirectoryPath, true);
            }
        }

        /// <summary>
        /// Writes a Markup root holding a Header that lists each document model by name with the
        /// current time, then a Topic carrying the Identifier as Guid and the Overview as Title,
        /// then the comments. The two namespace declarations are written as ordinary attributes.
        /// </summary>
        private void WriteBCFMarkupFile(string bcfMarkupFilePath, MarkUp markup)
        {
            using (XmlTextWriter xmlWriter = new XmlTextWriter(bcfMarkupFilePath, Encoding.UTF8))
            {
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("Markup");

                xmlWriter.WriteAttributeString("xmlns:xsi", @"http://www.w3.org/2001/XMLSchema-instance");
                xmlWriter.WriteAttributeString("xmlns:xsd", @"http://www.w3.org/2001/XMLSchema");

                xmlWriter.WriteStartElement("Header");
                foreach (var model in this.StruWalkerControl.StruWalkerDocument.Models)
                {
                    xmlWriter.WriteStartElement("File");

                    xmlWriter.WriteStartElement("Filename");
                    xmlWriter.WriteValue(model.Name);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement("Date");
                    // The round-trip "o" format keeps the written date independent of the culture.
                    xmlWriter.WriteValue(DateTime.Now.ToString("o"));
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Topic");

                xmlWriter.WriteAttributeString("Guid", (markup.Identifier));

                xmlWriter.WriteStartElement("ReferenceLink");
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Title");
                xmlWriter.WriteValue(markup.Overview);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();

                this.WriteCommentElements(xmlWriter, markup);

                xmlWriter.WriteEndElement();

                xmlWriter.Close();
            }
        }

        /// <summary>
        /// Writes the markup itself as the first Comment, with a Guid equal to the topic Guid,
        /// followed by one Comment per reply. ParseBCFMarkupFile uses that shared Guid to tell the
        /// markup's own notes from replies. VerbalStatus and Status are fixed values, and each
        /// Comment links back to the topic.
        /// </summary>
        private void WriteCommentElements(XmlTextWriter xmlWriter, MarkUp markup)
        {
            xmlWriter.WriteStartElement("Comment");
            xmlWriter.WriteAttributeString("Guid", markup.Identifier);

            xmlWriter.WriteStartElement("VerbalStatus");
            xmlWriter.WriteValue("Comment");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Status");
            xmlWriter.WriteValue("Unknown");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Author");
            xmlWriter.WriteValue(markup.CreatedBy);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Date");
            xmlWriter.WriteValue(markup.MarkUpDateTime.ToString("o"));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Comment");
            xmlWriter.WriteValue(markup.Notes);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Topic");
            xmlWriter.WriteAttributeString("Guid", markup.Identifier);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            foreach (var markupComment in markup.MarUpReplies)
            {
                xmlWriter.WriteStartElement("Comment");
                xmlWriter.WriteAttributeString("Guid", markupComment.Guid);

                xmlWriter.WriteStartElement("VerbalStatus");
                xmlWriter.WriteValue("Comment");
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Status");
                xmlWriter.WriteValue("Unknown");
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Author");
                xmlWriter.WriteValue(markupComment.Commentor);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Date");
                xmlWriter.WriteValue(markupComment.CommentDateAndTime.ToString("o"));
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Comment");
                xmlWriter.WriteValue(markupComment.Comment);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Topic");
                xmlWriter.WriteAttributeString("Guid", markup.Identifier);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Moves the 3D camera to the markup's viewpoint, or keeps it when there is none, so the
        /// camera and lines writers read live camera values. The previous setup is restored and
        /// refreshed afterwards. The Components element is written empty.
        /// </summary>
        private void WriteBCFViewpointFile(string bcfViewpointFilePath, MarkUp markup)
        {
            var viewPointSetup = this.StruWalkerControl.View3DControl.Camera.CameraSetup;
            this.StruWalkerControl.View3DControl.Camera.CameraSetup = markup.Viewpoint ?? viewPointSetup;
            this.StruWalkerControl.View3DControl.Refresh();

            using (XmlTextWriter xmlWriter = new XmlTextWriter(bcfViewpointFilePath, Encoding.UTF8))
            {
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("VisualizationInfo");

                xmlWriter.WriteAttributeString("xmlns:xsi", @"http://www.w3.org/2001/XMLSchema-instance");
                xmlWriter.WriteAttributeString("xmlns:xsd", @"http://www.w3.org/2001/XMLSchema");

                xmlWriter.WriteStartElement("Components"); 
                xmlWriter.WriteEndElement();

                WriteCameraElement(xmlWriter, markup);

                WriteLinesElement(xmlWriter, markup);
                xmlWriter.WriteEndElement();
                xmlWriter.Close();
            }
            this.StruWalkerControl.View3DControl.Camera.CameraSetup = viewPointSetup;
            this.StruWalkerControl.View3DControl.Refresh();
        }

        /// <summary>
        /// Fov 0 marks an orthogonal viewpoint, matching the orthogonal import. Positions are
        /// divided by 1000 and scale by 500, the inverse of the import factors; for example, a
        /// camera scale of 1000 is written as ViewToWorldScale 2. Nothing is written when the
        /// markup has no viewpoint.
        /// </summary>
        private void WriteCameraElement(XmlTextWriter xmlWriter, MarkUp markup)
        {
            if (markup.Viewpoint != null)
            {
                if (markup.Viewpoint.Value.Fov == 0)
                {
                    xmlWriter.WriteStartElement("OrthogonalCamera");

                    // The orthogonal view point is the camera Target, while the perspective branch
                    // writes EyePosition.
                    WriteVectorElement(xmlWriter, "CameraViewPoint", StruWalkerControl.View3DControl.Camera.Target / (Double)1000);
                    WriteVectorElement(xmlWriter, "CameraUpVector", StruWalkerControl.View3DControl.Camera.Up);
                    WriteVectorElement(xmlWriter, "CameraDirection", StruWalkerControl.View3DControl.Camera.Forward);

                    xmlWriter.WriteStartElement("ViewToWorldScale");
                    xmlWriter.WriteValue(this.StruWalkerControl.View3DControl.Camera.Scale / (double)500); 
                    xmlWriter.WriteEndElement(); 

                    xmlWriter.WriteStartElement("FieldOfView");
                    xmlWriter.WriteValue(0);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndElement();
                }
                else
                {
                    xmlWriter.WriteStartElement("PerspectiveCamera");

                    WriteVectorElement(xmlWriter, "CameraViewPoint", StruWalkerControl.View3DControl.Camera.EyePosition / (Double)1000);
                    WriteVectorElement(xmlWriter, "CameraUpVector", StruWalkerControl.View3DControl.Camera.Up);
                    WriteVectorElement(xmlWriter, "CameraDirection", StruWalkerControl.View3DControl.Camera.Forward);

                    xmlWriter.WriteStartElement("FieldOfView");
                    xmlWriter.WriteValue(this.StruWalkerControl.View3DControl.Camera.FieldOfView);
                    xmlWriter.WriteEndElement(); 

                    xmlWriter.WriteStartElement("ViewToWorldScale");
                    xmlWriter.WriteValue(this.StruWalkerControl.View3DControl.Camera.Scale / (double)500);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndElement(); 
                }
            }
        }

        /// <summary>
        /// Writes each segment of each red line shape as a Line in world coordinates. The screen Y
        /// is flipped against the view height, the point is mapped through the camera, offset by
        /// the camera target, and divided by 1000. No Lines element is written when there are no
        /// red lines.
        /// </summary>
        private void WriteLinesElement(XmlTextWriter xmlWriter, MarkUp markup)
        {
            if (markup.RedLines.Count > 0)
            {
                xmlWriter.WriteStartElement("Lines");

                foreach (RedLine redLine in markup.RedLines)
                {
                    var lineList = redLine.Shape.GetLineList();
                    foreach (Tuple<Point, Point> redLinePoints in lineList)
                    {
                        xmlWriter.WriteStartElement("Line");

                        Point m_startPoint = redLinePoints.Item1;
                        // Flips Y against the view height; for example, y 100 in a 600-pixel-high
                        // view becomes 500.
                        m_startPoint.Y = StruWalkerControl.View3DControl.Height - m_startPoint.Y;
                        Vector3 startPoint = StruWalkerControl.View3DControl.Camera.MapPoint(m_startPoint);
                        startPoint = StruWalkerControl.View3DControl.Camera.CameraSetup.Target + startPoint;
                        WriteVectorElement(xmlWriter, "StartPoint", startPoint / (Double)1000);

                        Point m_endPoint = redLinePoints.Item2;
                        m_endPoint.Y = StruWalkerControl.View3DControl.Height - m_endPoint.Y;
                        Vector3 endPoint = StruWalkerControl.View3DControl.Camera.MapPoint(m_endPoint);
                        endPoint = StruWalkerControl.View3DControl.Camera.CameraSetup.Target + endPoint;
                        WriteVectorElement(xmlWriter, "EndPoint", endPoint / (Double)1000);

                        xmlWriter.WriteEndElement();
                    }
                }

                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// WriteValue for a double uses XML number formatting, which does not depend on culture and
        /// matches the invariant parsing in ParseVectorElement.
        /// </summary>
        private void WriteVectorElement(XmlTextWriter xmlWriter, string elementName, Vector3 vector)
        {
            xmlWriter.WriteStartElement(elementName);

            xmlWriter.WriteStartElement("X");
            xmlWriter.WriteValue(vector.X);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Y");
            xmlWriter.WriteValue(vector.Y);
            xmlWriter.WriteEndElement();
            
            xmlWriter.WriteStartElement("Z");
            xmlWriter.WriteValue(vector.Z);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Saves the snapshot with the encoder at index 4 of the installed encoder list and no
        /// encoder parameters, so the output depends on that list's order. ViewPointImage must be
        /// set.
        /// </summary>
        private void WriteBCFImageFile(string bcfImageFilePath, MarkUp markup)
        {
            System.Drawing.Imaging.ImageCodecInfo[] imageCodecInfos = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            using (FileStream stream = File.Create(bcfImageFilePath))
                markup.ViewPointImage.Save(stream, imageCodecInfos[4], null);
        }

        #endregion

        /// <summary>
        /// Acts only while the view's current user tool is a MarkUpTool, caching that tool and
        /// switching its drawing shape. Edit passes Shapes.None.
        /// </summary>
        public void DrawMarkUp(Shapes markUpShape)
        {
            if (this.mStruWalkerControl.View3DControl.CurrentUserTool is MarkUpTool)
            {
                this.mMarkUpTool = (MarkUpTool)this.mStruWalkerControl.View3DControl.CurrentUserTool;
                if (this.mMarkUpTool != null)
                {
                    this.mMarkUpTool.ChangeDrawShapeTool(markUpShape);
                }
            }
        }

        /// <summary>
        /// Calls AllowViewChange on the current tool only while that tool is a MarkUpTool.
        /// </summary>
        public void ClearActiveMarkup()
        {
            if (this.mStruWalkerControl.View3DControl.CurrentUserTool is MarkUpTool)
            {
                this.mStruWalkerControl.View3DControl.CurrentUserTool.AllowViewChange();
            }
        }

        /// <summary>
        /// Applies the mode to the tool and saves it for VisibleChanged. When no MarkUpTool is
        /// active, nothing is applied or saved.
        /// </summary>
        public void AddViewPoint(bool mode)
        {
            this.mMarkUpTool = this.mStruWalkerControl.View3DControl.CurrentUserTool as MarkUpTool;
            if (this.mMarkUpTool != null)
            {
                this.mMarkUpTool.AddViewPointEnabled = mode;
                this.mAddViewPointEnabled = mode;
            }
        }

        /// <summary>
        /// Hides every markup in the active group. Then, for the given or active markup with a
        /// viewpoint, it marks the markup as editing, resets the display flags of every entity in
        /// every model, resets isolation, moves the camera, shows the markup and makes it the
        /// tool's active markup. Without a viewpoint, all markups stay hidden.
        /// </summary>
        public void ViewMarkUp(MarkUp markUp)
        {
            this.HideAllMarkups();
            Infragistics.Win.Misc.UltraTile activeMarkupTile = null;

            if (markUp == null)
                markUp = this.FindActiveMarkUp(out activeMarkupTile);

            if (markUp != null && markUp.Viewpoint != null)
            {
                markUp.Editing = true;

                // If the first model's Source is MarkupTool, entities get only the Visible flag;
                // otherwise they get Visible and Viewable. At least one model must exist.
                Entity.DisplayFlag displayFlag = this.StruWalkerControl.StruWalkerDocument.Models[0].Source == StruWalkerModel.ModelSource.MarkupTool ? Entity.DisplayFlag.Visible : Entity.DisplayFlag.Visible | Entity.DisplayFlag.Viewable;
                this.StruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities).ToList().ForEach(entity => entity.DisplayFlags = displayFlag);
                this.StruWalkerControl.ResetIsolate(true);

                if (StruWalkerControl.AnimateViews)
                    this.StruWalkerControl.View3DControl.Camera.AnimateCameraTo(
                        markUp.Viewpoint.Value.Target,
                        markUp.Viewpoint.Value.Rotation,
                        markUp.Viewpoint.Value.Scale,
                        markUp.Viewpoint.Value.Fov);
                else
                {
                    // This branch runs only when AnimateViews is false, so each setter receives
                    // false.
                    this.StruWalkerControl.View3DControl.Camera.SetTarget(markUp.Viewpoint.Value.Target, StruWalkerControl.AnimateViews);
                    this.StruWalkerControl.View3DControl.Camera.SetRotation(markUp.Viewpoint.Value.Rotation, StruWalkerControl.AnimateViews);
                    this.StruWalkerControl.View3DControl.Camera.SetScale(markUp.Viewpoint.Value.Scale, StruWalkerControl.AnimateViews);
                    this.StruWalkerControl.View3DControl.Camera.SetFieldOfView(markUp.Viewpoint.Value.Fov, StruWalkerControl.AnimateViews);
                }

                markUp.Visible = true;
                ((MarkUpTool)this.StruWalkerControl.View3DControl.CurrentUserTool).ActiveMarkUp = markUp;
            }
        }

        /// <summary>
        /// Disposes the designer components, including the tooltip and toolbar managers created
        /// with that container.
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
        /// Designer layout. The Shapes toolbar holds the nine shape state buttons, and the
        /// ActionsMenu toolbar holds Show, Delete and a Sharing popup listing Email, ImportBCF and
        /// ExportBCF. The tool keys set here are the strings the click handler switches on, and
        /// Load and VisibleChanged are wired here too.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkUpToolControl));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Shapes");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool19 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Edit", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool20 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Circle", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool21 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Triangle", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool22 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Rectangle", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool23 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Freehand", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool24 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Line", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool25 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Arrow", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool26 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Cloud", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool27 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Text", "");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ActionsMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Sharing");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Email");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("|");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Edit", "");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Circle", "");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Triangle", "");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Rectangle", "");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Freehand", "");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Line", "");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool14 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Arrow", "");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool16 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Cloud", "");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool18 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Text", "");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportBCF");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportBCF");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Sharing");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Email");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportBCF");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportBCF");
            this.BaseToolControl_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.mModelVPExplorerBar = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.mMarkUpToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.MarkupToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._BaseToolControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.BaseToolControl_Fill_Panel.ClientArea.SuspendLayout();
            this.BaseToolControl_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mModelVPExplorerBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MarkupToolbar)).BeginInit();
            this.SuspendLayout();
            // 
            // BaseToolControl_Fill_Panel.ClientArea
            // 
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.mModelVPExplorerBar);
            this.BaseToolControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.BaseToolControl_Fill_Panel, "BaseToolControl_Fill_Panel");
            this.BaseToolControl_Fill_Panel.Name = "BaseToolControl_Fill_Panel";
            // 
            // mModelVPExplorerBar
            // 
            this.mModelVPExplorerBar.AcceptsFocus = Infragistics.Win.DefaultableBoolean.True;
            resources.ApplyResources(this.mModelVPExplorerBar, "mModelVPExplorerBar");
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.FontData.Name = resources.GetString("resource.Name");
            appearance1.FontData.SizeInPoints = (float)resources.GetObject("resource.SizeInPoints");
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Right;
            resources.ApplyResources(appearance1, "appearance1");
            this.mModelVPExplorerBar.GroupSettings.AppearancesSmall.HeaderAppearance = appearance1;
            this.mModelVPExplorerBar.GroupSettings.BorderStyleItemArea = Infragistics.Win.UIElementBorderStyle.None;
            this.mModelVPExplorerBar.GroupSettings.HeaderButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            this.mModelVPExplorerBar.GroupSettings.ItemAreaOuterMargins.Bottom = 0;
            this.mModelVPExplorerBar.GroupSettings.ItemAreaOuterMargins.Left = 0;
            this.mModelVPExplorerBar.GroupSettings.ItemAreaOuterMargins.Right = 0;
            this.mModelVPExplorerBar.GroupSettings.ItemAreaOuterMargins.Top = 0;
            this.mModelVPExplorerBar.GroupSettings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.True;
            this.mModelVPExplorerBar.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ListView;
            this.mModelVPExplorerBar.Name = "mModelVPExplorerBar";
            this.mModelVPExplorerBar.NavigationCurrentGroupAreaMinHeight = 50;
            this.mModelVPExplorerBar.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.VisualStudio2005;
            this.mModelVPExplorerBar.UseLargeGroupHeaderImages = Infragistics.Win.DefaultableBoolean.False;
            this.mModelVPExplorerBar.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.VisualStudio2005Toolbox;
            // 
            // mMarkUpToolTipManager
            // 
            this.mMarkUpToolTipManager.ContainingControl = this;
            // 
            // MarkupToolbar
            // 
            this.MarkupToolbar.DesignerFlags = 1;
            this.MarkupToolbar.DockWithinContainer = this;
            this.MarkupToolbar.LockToolbars = true;
            this.MarkupToolbar.MdiMergeable = false;
            this.MarkupToolbar.ShowFullMenusDelay = 500;
            this.MarkupToolbar.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool19,
            stateButtonTool20,
            stateButtonTool21,
            stateButtonTool22,
            stateButtonTool23,
            stateButtonTool24,
            stateButtonTool25,
            stateButtonTool26,
            stateButtonTool27});
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 1;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6,
            popupMenuTool2});
            ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            resources.ApplyResources(ultraToolbar2, "ultraToolbar2");
            this.MarkupToolbar.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
            this.MarkupToolbar.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            resources.ApplyResources(buttonTool19.SharedPropsInternal, "buttonTool19.SharedPropsInternal");
            buttonTool19.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool19.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool20.SharedPropsInternal, "buttonTool20.SharedPropsInternal");
            buttonTool20.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool20.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool21.SharedPropsInternal, "buttonTool21.SharedPropsInternal");
            buttonTool21.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool21.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool22.SharedPropsInternal, "buttonTool22.SharedPropsInternal");
            buttonTool22.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool25.SharedPropsInternal, "buttonTool25.SharedPropsInternal");
            buttonTool25.ForceApplyResources = "SharedPropsInternal";
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            stateButtonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            resources.ApplyResources(stateButtonTool2.SharedPropsInternal, "stateButtonTool2.SharedPropsInternal");
            stateButtonTool2.ForceApplyResources = "SharedPropsInternal";
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            stateButtonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            resources.ApplyResources(stateButtonTool4.SharedPropsInternal, "stateButtonTool4.SharedPropsInternal");
            stateButtonTool4.ForceApplyResources = "SharedPropsInternal";
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            stateButtonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            resources.ApplyResources(stateButtonTool6.SharedPropsInternal, "stateButtonTool6.SharedPropsInternal");
            stateButtonTool6.ForceApplyResources = "SharedPropsInternal";
            appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
            stateButtonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            resources.ApplyResources(stateButtonTool8.SharedPropsInternal, "stateButtonTool8.SharedPropsInternal");
            stateButtonTool8.ForceApplyResources = "SharedPropsInternal";
            appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
            stateButtonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            resources.ApplyResources(stateButtonTool10.SharedPropsInternal, "stateButtonTool10.SharedPropsInternal");
            stateButtonTool10.ForceApplyResources = "SharedPropsInternal";
            appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
            stateButtonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            resources.ApplyResources(stateButtonTool12.SharedPropsInternal, "stateButtonTool12.SharedPropsInternal");
            stateButtonTool12.ForceApplyResources = "SharedPropsInternal";
            appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
            stateButtonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            resources.ApplyResources(stateButtonTool14.SharedPropsInternal, "stateButtonTool14.SharedPropsInternal");
            stateButtonTool14.ForceApplyResources = "SharedPropsInternal";
            appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
            stateButtonTool16.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            resources.ApplyResources(stateButtonTool16.SharedPropsInternal, "stateButtonTool16.SharedPropsInternal");
            stateButtonTool16.ForceApplyResources = "SharedPropsInternal";
            appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
            stateButtonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            resources.ApplyResources(stateButtonTool18.SharedPropsInternal, "stateButtonTool18.SharedPropsInternal");
            stateButtonTool18.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool2.SharedPropsInternal, "buttonTool2.SharedPropsInternal");
            buttonTool2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool2.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool4.SharedPropsInternal, "buttonTool4.SharedPropsInternal");
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool4.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(popupMenuTool3.SharedPropsInternal, "popupMenuTool2.SharedPropsInternal");
            popupMenuTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool30,
            buttonTool31,
            buttonTool32});
            popupMenuTool3.ForceApplyResources = "SharedPropsInternal";
            this.MarkupToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool25,
            stateButtonTool2,
            stateButtonTool4,
            stateButtonTool6,
            stateButtonTool8,
            stateButtonTool10,
            stateButtonTool12,
            stateButtonTool14,
            stateButtonTool16,
            stateButtonTool18,
            buttonTool2,
            buttonTool4,
            popupMenuTool3});
            this.MarkupToolbar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.MarkupToolbar_ToolClick);
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Left
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BaseToolControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Left, "_BaseToolControl_Toolbars_Dock_Area_Left");
            this._BaseToolControl_Toolbars_Dock_Area_Left.Name = "_BaseToolControl_Toolbars_Dock_Area_Left";
            this._BaseToolControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.MarkupToolbar;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Right
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseToolControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Right, "_BaseToolControl_Toolbars_Dock_Area_Right");
            this._BaseToolControl_Toolbars_Dock_Area_Right.Name = "_BaseToolControl_Toolbars_Dock_Area_Right";
            this._BaseToolControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.MarkupToolbar;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Top
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseToolControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Top, "_BaseToolControl_Toolbars_Dock_Area_Top");
            this._BaseToolControl_Toolbars_Dock_Area_Top.Name = "_BaseToolControl_Toolbars_Dock_Area_Top";
            this._BaseToolControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.MarkupToolbar;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Bottom
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Bottom, "_BaseToolControl_Toolbars_Dock_Area_Bottom");
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.Name = "_BaseToolControl_Toolbars_Dock_Area_Bottom";
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.MarkupToolbar;
            // 
            // MarkUpToolControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BaseToolControl_Fill_Panel);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Top);
            this.Name = "MarkUpToolControl";
            this.Load += new System.EventHandler(this.MarkUpToolControl_Load);
            this.VisibleChanged += new System.EventHandler(this.MarkUpToolControl_VisibleChanged);
            this.BaseToolControl_Fill_Panel.ClientArea.ResumeLayout(false);
            this.BaseToolControl_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mModelVPExplorerBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MarkupToolbar)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Owns the tooltip and toolbar managers, so Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Used by the hover and leave handlers, with tooltips attached to tile panels rather than
        /// to tiles.
        /// </summary>
        private UltraToolTipManager mMarkUpToolTipManager;
        private Infragistics.Win.Misc.UltraPanel BaseToolControl_Fill_Panel;
        /// <summary>
        /// Holds one group per list, All and, with search on, Search. Each group's container hosts
        /// a tile panel as its first control, which most lookups in this class rely on.
        /// </summary>
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar mModelVPExplorerBar;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Top;
        /// <summary>
        /// Key-indexed tools. UpdateState, the click handler and VisibleChanged cast the shape
        /// entries to StateButtonTool.
        /// </summary>
        private UltraToolbarsManager MarkupToolbar;
    }
}

/*
 * A WinForms user control that lists the links of a LinkListAttribute and lets the user add,
 * delete and open them. The attribute's Links collection is the source of truth. Every add or
 * delete changes it first, then PopulateListView rebuilds all rows, then LinksChanged fires. Each
 * row's Tag holds its LinkAttribute, so selection, opening and deleting work on model objects
 * rather than row text. OnLoad builds a context menu of view styles; a click sets the list view's
 * View, and ViewChanged re-runs UpdateListViewIcons to fit the icons and draw filter to the new
 * view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using TALLENEX.Applications.StruWalker.Forms;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// Edits the links held in a LinkListAttribute and raises LinksChanged after each add or
    /// delete.
    /// </summary>
    public class LinkAttributeControl : TALLENEX.Shared.Controls.BaseControls.BaseControl
    {
        #region Fields

        /// <summary>
        /// Starts empty so the control works before a caller assigns an attribute.
        /// </summary>
        private LinkListAttribute mLinkListAttribute = new LinkListAttribute();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The view-style menu is not built here; OnLoad adds it once the control loads.
        /// </summary>
        public LinkAttributeControl()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Hidden from the designer so it is never serialized into form code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LinkListAttribute LinkListAttribute
        {
            // Returns the same instance that the control edits in place, not a copy.
            get { return mLinkListAttribute; }
            set
            {
                // Keeps the caller's object, so adds and deletes change it directly. The value
                // must not be null. Assigning does not raise LinksChanged.
                mLinkListAttribute = value;
                // Shows the new list at once, replacing any rows from the previous attribute.
                PopulateListView(value);
            }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Handlers receive this control as sender and can read LinkListAttribute to get the
        /// updated list.
        /// </summary>
        public event EventHandler LinksChanged;

        #endregion Events

        #region Methods

        #region Private Methods

        /// <summary>
        /// Rebuilds every item from the model. Callers change the model first and then call this.
        /// </summary>
        private void PopulateListView(LinkListAttribute links)
        {
            // Clearing first keeps rows of removed links or of a previous attribute from staying
            // visible.
            this.mLinkListView.Items.Clear();

            int indx = 0;
            foreach (LinkAttribute link in links.Links)
            {
                // Keys are running indices ("0", "1", ...), so they are unique within one rebuild.
                // Tag maps each row back to its LinkAttribute.
                UltraListViewItem listitem = this.mLinkListView.Items.Add((indx++).ToString(), link.LinkText);
                listitem.Tag = link;
            }

            // Icons are set only after every row exists, because UpdateListViewIcons walks all
            // current items.
            UpdateListViewIcons();
        }

        /// <summary>
        /// Chooses the draw filter and icon size for the current view. BeginUpdate/EndUpdate avoid
        /// a repaint per item.
        /// </summary>
        private void UpdateListViewIcons()
        {
            mLinkListView.BeginUpdate();

            // Details, List and Icons draw without a filter, and Tiles and Thumbnails use the
            // thumbnail filter. Any other view keeps whatever filter was set before.
            switch (this.mLinkListView.View)
            {
                case UltraListViewStyle.Details:
                case UltraListViewStyle.List:
                case UltraListViewStyle.Icons:
                    mLinkListView.DrawFilter = null;
                    break;

                case UltraListViewStyle.Tiles:
                case UltraListViewStyle.Thumbnails:
                    mLinkListView.DrawFilter = new UltraListViewThumbnailDrawFilter();
                    break;

            }

            // Image size depends on the view: small for Details and Icons, large for List,
            // extra-large for Tiles and Thumbnails. Other views keep the previous image.
            foreach (UltraListViewItem item in this.mLinkListView.Items)
            {
                // Value is the text passed to Items.Add, which is LinkText.
                string sourceFile = (string)item.Value;

                switch (this.mLinkListView.View)
                {
                    case UltraListViewStyle.Details:
                    case UltraListViewStyle.Icons:
                        // The shell icon is looked up from the displayed LinkText, not from the
                        // Link path that OpenLink uses.
                        item.Appearance.Image = TALLENEX.Shared.Utility.ShellIcon.GetSmallIcon(sourceFile).ToBitmap();
                        break;

                    case UltraListViewStyle.List:
                        item.Appearance.Image = TALLENEX.Shared.Utility.ShellIcon.GetLargeIcon(sourceFile).ToBitmap();
                        break;

                    case UltraListViewStyle.Tiles:
                    case UltraListViewStyle.Thumbnails:
                        item.Appearance.Image = TALLENEX.Shared.Utility.ShellIcon.GetExtraLargeIcon(sourceFile).ToBitmap();
                        break;
                }
            }

            mLinkListView.EndUpdate();
        }

        /// <summary>
        /// Runs once the control loads, after InitializeComponent has created the list view and
        /// toolbars manager.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            PopupMenuTool pTool = new PopupMenuTool("PopupMenuTool");
            // The context menu is bound by key, so right-clicking the list view shows the popup
            // tool added to Tools below.
            mToolbarsManager.SetContextMenuUltra(mLinkListView, "PopupMenuTool");

            // add the view style options
            mToolbarsManager.OptionSets.Add(false, "ViewStyle");

            // One state button per UltraListViewStyle value, in enum order. They all share the
            // ViewStyle option set, so checking one unchecks the others.
            Array styles = Enum.GetValues(typeof(UltraListViewStyle));
            for (int i = 0; i < styles.Length; i++)
            {
                // The key must equal the enum name, because ToolClick parses it back into an
                // UltraListViewStyle.
                StateButtonTool pButtonTool = new StateButtonTool(styles.GetValue(i).ToString(), "ViewStyle");
                pButtonTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
                // The caption is localised, while the key keeps the raw enum name that ToolClick
                // parses.
                pButtonTool.SharedProps.Caption = SystemStringHandler.GetLocalisedEnumValue(styles.GetValue(i));
                // Pre-checks the button that matches the view already in use.
                pButtonTool.Checked = (mLinkListView.View.ToString() == styles.GetValue(i).ToString());
                this.mToolbarsManager.Tools.Add(pButtonTool);
            }

            // The popup and the root tools must be in the manager before the loop below adds menu
            // entries that reuse those keys.
            this.mToolbarsManager.Tools.Add(pTool);

            // Each menu entry is a new StateButtonTool with the same key and option set as a root
            // button added above, giving one popup entry per view style.
            for (int i = 0; i < styles.Length; i++)
            {
                StateButtonTool pButtonTool = new StateButtonTool(styles.GetValue(i).ToString(), "ViewStyle");
                pTool.Tools.Add(pButtonTool);
            }
            // Subscribed here rather than in InitializeComponent, so view-style clicks are handled
            // only after load.
            mToolbarsManager.ToolClick += new ToolClickEventHandler(ToolbarsManager_ToolClick);
        }

        #region Event handlers

        /// <summary>
        /// Returns the selected links in selection order, or an empty list when nothing is
        /// selected. The cast relies on every row having been built by PopulateListView.
        /// </summary>
        protected List<LinkAttribute> GetSelectedLinks()
        {
            List<LinkAttribute> links = new List<LinkAttribute>();

            foreach (UltraListViewItem item in mLinkListView.SelectedItems)
            {
                LinkAttribute link = (LinkAttribute)(item.Tag);

                links.Add(link);
            }

            return links;
        }

        /// <summary>
        /// Opens a link with the shell's default handler. If that fails, it either reports a
        /// missing file or offers the Windows "Open With" dialog.
        /// </summary>
        private void OpenLink(LinkAttribute link)
        {
            try
            {
                // Link, not LinkText, is the target that the shell opens.
                Process.Start(link.Link);
            }
            catch (Exception exception)
            {
                // Process.Start failures surface as the generic E_FAIL HRESULT. The missing-file
                // message is shown only when the target also does not exist on disk.
                int exCode = Marshal.GetHRForException(exception);
                if (exCode == unchecked((int)0x80004005) && !File.Exists(link.Link))
                {
                    string errorMessage = StruCadErrorStrings.FileNotFoundError;
                    if (ProductData.Initialised)
                    {
                        // The fixed product name in the message is replaced case-insensitively
                        // with the running product's name. Before ProductData is initialised, the
                        // stock text is shown unchanged.
                        errorMessage = StruCadErrorStrings.FileNotFoundError.Replace("bim-review", ProductData.ProductName, StringComparison.InvariantCultureIgnoreCase);
                    }
                    // Only the message box is shown. The link is not retried and the Open With
                    // dialog is not offered.
                    ErrorHandler.Instance.ReportErrorMessageBoxNoLog(errorMessage, exception, ErrorHandler.ErrorLevel.Critical);
                }
                else
                {
                    // Any other failure (for example, no associated program) lets the user pick a
                    // program via shell32's OpenAs_RunDLL.
                    ProcessStartInfo pInfo = new ProcessStartInfo();
                    pInfo.FileName = "rundll32.exe";
                    pInfo.Arguments = "shell32.dll,OpenAs_RunDLL " + link.Link;
                    Process.Start(pInfo);
                }
            }
        }
        /// <summary>
        /// Removes the selected links from the model, then rebuilds the rows and notifies
        /// listeners.
        /// </summary>
        private void DeleteSelectedLinks()
        {
            // Collected before removal because PopulateListView clears the items that hold the
            // Tags.
            List<LinkAttribute> links = GetSelectedLinks();

            // With nothing selected, the list is not rebuilt and no event is raised.
            if (links.Count > 0)
            {
                foreach (LinkAttribute link in links)
                {
                    // Each link is removed from the caller's own collection, since the property
                    // keeps that object.
                    mLinkListAttribute.Links.Remove(link);
                }

                PopulateListView(mLinkListAttribute);
                // Raised after the rebuild, so handlers see the updated list.
                OnLinksChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Opens each selected link in turn. A failure on one link is handled inside OpenLink
        /// before the next one is tried. The model is unchanged, so LinksChanged is not raised.
        /// </summary>
        private void OpenSelectedLinks()
        {
            List<LinkAttribute> links = GetSelectedLinks();

            foreach (LinkAttribute link in links)
            {
                OpenLink(link);
            }
        }

        // Create the OnLinksChanged method to raise the event
        protected void OnLinksChanged(EventArgs eventArgs)
        {
            // With no subscribers the event is null and nothing is called.
            if (LinksChanged != null) LinksChanged(this, eventArgs);
        }

        #endregion Event handlers

        #endregion Private Methods

        #region Event Handlers

        /// <summary>
        /// Shows the add dialog modally. The using block disposes it after its Link has been read.
        /// </summary>
        private void AddLinkButton_Click(object sender, EventArgs e)
        {
            using (LinkAttributeForm dialog = new LinkAttributeForm())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Only a confirmed dialog with a link changes the model.
                    if (dialog.Link != null)
                    {
                        // The new link is appended, so after the rebuild it is the last row.
                        mLinkListAttribute.Links.Add(dialog.Link);
                        PopulateListView(mLinkListAttribute);
                        OnLinksChanged(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Opens whatever is selected; with no selection nothing happens.
        /// </summary>
        private void OpenLinkButton_Click(object sender, EventArgs e)
        {
            OpenSelectedLinks();
        }

        #endregion Event Handlers

        #region Toolbar manager events

        /// <summary>
        /// Handles clicks on the view-style buttons from both the root tools and the popup.
        /// </summary>
        private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            StateButtonTool pTool = null;

            pTool = e.Tool as StateButtonTool;
            // Clicks on tools that are not state buttons are ignored.
            if (pTool == null)
            {
                return;
            }

            // Acts only on the button that ends up checked. The resulting ViewChanged refreshes
            // the icons.
            if (pTool.Checked)
            {
                // The parse ignores case and succeeds because each key is an enum name. For
                // example, key "Tiles" gives UltraListViewStyle.Tiles.
                this.mLinkListView.View = (UltraListViewStyle)Enum.Parse(typeof(UltraListViewStyle), pTool.Key, true);
            }
        }

        #endregion

        #region List View events
        /// <summary>
        /// Opens through the selection rather than e.Item, so with three rows selected a
        /// double-click opens all three.
        /// </summary>
        private void LinkListView_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            // Opens every selected link, not only the one double-clicked.
            foreach (UltraListViewItem item in mLinkListView.SelectedItems)
            {
                if (item.IsSelected)
                {
                    LinkAttribute link = (LinkAttribute)(item.Tag);
                    OpenLink(link);
                }
            }
        }

        /// <summary>
        /// Raised whenever View changes, including from ToolbarsManager_ToolClick, so icons and
        /// draw filter always match the current view.
        /// </summary>
        private void LinkListView_ViewChanged(object sender, EventArgs e)
        {
            UpdateListViewIcons();
        }


        /// <summary>
        /// Delete removes the selected links and Return opens them. Other keys pass through
        /// untouched, and e.Handled is not set.
        /// </summary>
        private void LinkListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedLinks();
            }
            else if (e.KeyCode == Keys.Return)
            {
                OpenSelectedLinks();
            }
        }

        #endregion List View events

        #endregion Methods

        #region Generated code

        /// <summary>
        /// Holds the toolbars manager, which was created with this container, so Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes the container's components only on an explicit dispose, not from the finalizer
        /// path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. Text and positions come from the resource file, and button and
        /// list-view events are wired here. BeginInit/EndInit bracket the list view and toolbars
        /// manager set-up.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkAttributeControl));
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("FileSize");
            this.mAddLinkButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mOpenLinkButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mLinkListView = new TALLENEX.Shared.Controls.ACUltraListView();
            this._BaseControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.mToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._BaseControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.mLinkListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.mAddLinkButton, "mAddLinkButton");
            this.mAddLinkButton.Name = "mAddLinkButton";
            this.mAddLinkButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mAddLinkButton.Click += new System.EventHandler(this.AddLinkButton_Click);

            resources.ApplyResources(this.mOpenLinkButton, "mOpenLinkButton");
            this.mOpenLinkButton.Name = "mOpenLinkButton";
            this.mOpenLinkButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mOpenLinkButton.Click += new System.EventHandler(this.OpenLinkButton_Click);

            resources.ApplyResources(this.mLinkListView, "mLinkListView");
            this.mLinkListView.MainColumn.Text = resources.GetString("mLinkListView.MainColumn.Text");
            this.mLinkListView.Name = "mLinkListView";
            this.mLinkListView.ScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.XP;
            ultraListViewSubItemColumn1.DataType = typeof(int);
            resources.ApplyResources(ultraListViewSubItemColumn1, "ultraListViewSubItemColumn1");
            ultraListViewSubItemColumn1.Key = "FileSize";
            this.mLinkListView.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[]{
            ultraListViewSubItemColumn1});
            this.mLinkListView.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.LinkListView_ItemDoubleClick);
            this.mLinkListView.ViewChanged += new System.EventHandler(this.LinkListView_ViewChanged);
            this.mLinkListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LinkListView_KeyDown);

            this._BaseControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BaseControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Left, "_BaseControl_Toolbars_Dock_Area_Left");
            this._BaseControl_Toolbars_Dock_Area_Left.Name = "_BaseControl_Toolbars_Dock_Area_Left";
            this._BaseControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mToolbarsManager;
            //
            // mToolbarsManager
            //
            this.mToolbarsManager.DesignerFlags = 1;
            this.mToolbarsManager.DockWithinContainer = this;
            //
            // _BaseControl_Toolbars_Dock_Area_Right
            //
            this._BaseControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Right, "_BaseControl_Toolbars_Dock_Area_Right");
            this._BaseControl_Toolbars_Dock_Area_Right.Name = "_BaseControl_Toolbars_Dock_Area_Right";
            this._BaseControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mToolbarsManager;
            //
            // _BaseControl_Toolbars_Dock_Area_Top
            //
            this._BaseControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Top, "_BaseControl_Toolbars_Dock_Area_Top");
            this._BaseControl_Toolbars_Dock_Area_Top.Name = "_BaseControl_Toolbars_Dock_Area_Top";
            this._BaseControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mToolbarsManager;
            //
            // _BaseControl_Toolbars_Dock_Area_Bottom
            //
            this._BaseControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Bottom, "_BaseControl_Toolbars_Dock_Area_Bottom");
            this._BaseControl_Toolbars_Dock_Area_Bottom.Name = "_BaseControl_Toolbars_Dock_Area_Bottom";
            this._BaseControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mToolbarsManager;
            //
            // this
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mLinkListView);
            this.Controls.Add(this.mOpenLinkButton);
            this.Controls.Add(this.mAddLinkButton);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Top);
            this.Name = "LinkAttributeControl";
            ((System.ComponentModel.ISupportInitialize)(this.mLinkListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Opens the add-link dialog via AddLinkButton_Click.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraButton mAddLinkButton;
        /// <summary>
        /// Opens the selected links via OpenLinkButton_Click.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraButton mOpenLinkButton;
        /// <summary>
        /// Shows one row per link, each with its LinkAttribute in Tag. It also has a FileSize
        /// column of type int.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraListView mLinkListView;
        #endregion
        /// <summary>
        /// Provides the view-style state buttons, their option set and the list view's context
        /// menu.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mToolbarsManager;
        /// <summary>
        /// The four dock areas hold toolbars of mToolbarsManager along each edge of this control.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Bottom;
    }
}

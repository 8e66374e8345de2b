/*
 * A Windows Forms control that lists the files held in a FileListAttribute and lets the user add a
 * file from disk, delete the selected files with the Delete key, save them through save dialogs,
 * or open them. Opening writes the bytes to a numbered copy in the temporary folder and hands that
 * copy to the shell. Adding or deleting edits mFileListAttribute.Files, rebuilds the list and
 * raises FilesChanged. OnLoad builds a state button for each UltraListViewStyle value, and
 * clicking one switches the view. The view change then re-picks the icons and, for Tiles and
 * Thumbnails, installs UltraListViewThumbnailDrawFilter, which draws scaled previews of image
 * files and caches them in each item's Tag.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;

using Ionic.Zip;

using TALLENEX.Shared.Controls.BaseControls;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Utility;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public class FileAttributeControl : BaseControl
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private TALLENEX.Shared.Controls.ACUltraButton mAddFileButton;
        private TALLENEX.Shared.Controls.ACUltraButton mExtractFileButton;
        private TALLENEX.Shared.Controls.ACUltraButton mOpenFileButton;
        private TALLENEX.Shared.Controls.ACUltraListView mFilesListView;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mToolbarsManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Bottom;

        /// <summary>
        /// Defaults to a new instance so the add and delete handlers have a list to edit even if
        /// the property is never assigned.
        /// </summary>
        private FileListAttribute mFileListAttribute = new FileListAttribute();
        #endregion Fields

        #region Constructor

        public FileAttributeControl()
            : base()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Hidden from the designer and property grid. The setter rebuilds the list view at once,
        /// so the value must not be null: PopulateListView reads files.Files.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public FileListAttribute FileListAttribute
        {
            get
            {
                return this.mFileListAttribute;
            }

            set
            {
                this.mFileListAttribute = value;
                this.PopulateListView(value);
            }
        }

        #endregion Properties

        #region Events
        /// <summary>
        /// Raised only after an add or a delete, never by the property setter or by saving or
        /// opening files.
        /// </summary>
        public event EventHandler FilesChanged;
        /// <summary>
        /// Rebuilds every item from scratch. Keys run "0", "1", … and each item's Value is the
        /// FileAttribute itself, which the other methods cast back. FileSize is whole kilobytes by
        /// integer division: 3000 bytes shows 2, and a 500-byte file shows 0.
        /// </summary>
        private void PopulateListView(FileListAttribute files)
        {
            this.mFilesListView.Items.Clear();
            int index = 0;
            foreach (FileAttribute file in files.Files)
            {
                UltraListViewItem item = this.mFilesListView.Items.Add((index++).ToString(), file);
                item.SubItems["FileSize"].Value = file.Data.Length / 1024;
            }
            this.UpdateListViewIcons();
        }

        /// <summary>
        /// Picks the draw filter and the icon size for the current view. BeginUpdate/EndUpdate
        /// batch the changes into one repaint.
        /// </summary>
        private void UpdateListViewIcons()
        {
            this.mFilesListView.BeginUpdate();
            switch (this.mFilesListView.View)
            {
                case UltraListViewStyle.List:
                case UltraListViewStyle.Details:
                case UltraListViewStyle.Icons:
                    this.mFilesListView.DrawFilter = null;
                    break;
                case UltraListViewStyle.Tiles:
                case UltraListViewStyle.Thumbnails:
                    this.mFilesListView.DrawFilter = new UltraListViewThumbnailDrawFilter();
                    break;
                default:
                    break;
            }
            foreach (UltraListViewItem item in this.mFilesListView.Items)
            {
                FileAttribute file = (FileAttribute)item.Value;
                string path = file.FileName;
                // Dropping the cached thumbnail makes the draw filter rebuild it at the element
                // size of the new view.
                item.Tag = null;
                switch (this.mFilesListView.View)
                {
                    case UltraListViewStyle.List:
                    case UltraListViewStyle.Icons:
                        item.Appearance.Image = ShellIcon.GetSmallIcon(path).ToBitmap();
                        break;
                    case UltraListViewStyle.Details:
                        item.Appearance.Image = ShellIcon.GetLargeIcon(path).ToBitmap();
                        break;
                    case UltraListViewStyle.Tiles:
                    case UltraListViewStyle.Thumbnails:
                        item.Appearance.Image = ShellIcon.GetExtraLargeIcon(path).ToBitmap();
                        break;
                    default:
                        break;
                }
            }
            this.mFilesListView.EndUpdate();
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// The view-style tools are created here rather than at construction, so they exist only
        /// once the control loads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            PopupMenuTool contextMenu = new PopupMenuTool("PopupMenuTool");
            // Add the ContextMenu to the list view
            this.mToolbarsManager.SetContextMenuUltra(this.mFilesListView, "PopupMenuTool");
            
            // Groups every button keyed to "ViewStyle" so that checking one unchecks the others.
            this.mToolbarsManager.OptionSets.Add(false, "ViewStyle");

            Array EnumValues = Enum.GetValues(typeof(UltraListViewStyle));
            for (int i = 0; i < EnumValues.Length; i++)
            {
                // The tool key is the enum name, which ToolbarsManager_ToolClick parses back into
                // UltraListViewStyle, so keys must stay enum names. The caption is the localised
                // text instead.
                StateButtonTool tool = new StateButtonTool(EnumValues.GetValue(i).ToString(), "ViewStyle");
                tool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
                tool.SharedProps.Caption = SystemStringHandler.GetLocalisedEnumValue(EnumValues.GetValue(i));
                // Starts with the button for the list's current view checked.
                tool.Checked = this.mFilesListView.View.ToString() == EnumValues.GetValue(i).ToString();
                this.mToolbarsManager.Tools.Add(tool);
            }

            // The popup's key matches the one already bound to the list view as its context menu.
            this.mToolbarsManager.Tools.Add(contextMenu);
            for (int i = 0; i < EnumValues.Length; i++)
            {
                // Reuses the enum-name keys so that clicks from the context menu take the same
                // ToolClick path as the root buttons.
                StateButtonTool menu = new StateButtonTool(EnumValues.GetValue(i).ToString(), "ViewStyle");
                contextMenu.Tools.Add(menu);
            }

            this.mToolbarsManager.ToolClick += new ToolClickEventHandler(ToolbarsManager_ToolClick);
        }

        /// <summary>
        /// Returns the files in SelectedItems order, or an empty list when nothing is selected.
        /// </summary>
        protected List<FileAttribute> GetSelectedFiles()
        {
            List<FileAttribute> selectedFiles = new List<FileAttribute>();
            foreach (UltraListViewItem item in this.mFilesListView.SelectedItems)
            {
                selectedFiles.Add((FileAttribute)item.Value);
            }
            return selectedFiles;
        }

        private void OpenFile(FileAttribute file)
        {
            // Finds the first numeric prefix not yet used in the temporary folder so earlier
            // copies are not overwritten. For example, if "0report.pdf" exists, the copy becomes
            // "1report.pdf".
            int i = 0;
            while (File.Exists(Path.Combine(ApplicationFolders.GetTemporaryFolder(), i.ToString() + file.FileName))) i++;
            try
            {
                string filePath = Path.Combine(ApplicationFolders.GetTemporaryFolder(), i.ToString() + file.FileName);
                File.WriteAllBytes(filePath, file.Data);

                System.Diagnostics.Process process = new System.Diagnostics.Process();
                // Configure the process using the StartInfo properties.
                process.StartInfo.FileName = filePath;
                // Shell execution lets the operating system open the copy with the application
                // associated with its extension.
                process.StartInfo.UseShellExecute = true;
                process.Start();
            }
            catch (Exception)
            {
                // Any failure while writing or starting the copy lands here, whatever its cause.
                MessageBox.Show("The file you are attempting to open is already open.", "File Already Open", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Removes every selected file first, then rebuilds the list and raises FilesChanged once.
        /// With no selection it does nothing.
        /// </summary>
        private void DeleteSelectedFiles()
        {
            List<FileAttribute> selectedFiles = GetSelectedFiles();

            if (selectedFiles.Count > 0)
            {
                foreach (FileAttribute file in selectedFiles)
                {
                    this.mFileListAttribute.Files.Remove(file);
                }
                this.PopulateListView(this.mFileListAttribute);
                this.OnFilesChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Each selected file gets its own temporary copy and its own process start.
        /// </summary>
        private void OpenSelectedFiles()
        {
            List<FileAttribute> selectedFiles = GetSelectedFiles();

            foreach (FileAttribute file in selectedFiles)
            {
                OpenFile(file);
            }
        }

        #endregion Methods

        /// <summary>
        /// Passes this control as the sender. With no subscribers it does nothing.
        /// </summary>
        protected void OnFilesChanged(EventArgs eventArgs)
        {
            if (this.FilesChanged != null) this.FilesChanged(this, eventArgs);
        }

        /// <summary>
        /// A single chosen path becomes a new FileAttribute. If the dialog is cancelled, the list
        /// and event stay untouched.
        /// </summary>
        private void AddFileButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            if (open.ShowDialog(this) == DialogResult.OK)
            {
                this.mFileListAttribute.Files.Add(new FileAttribute(open.FileName));
                this.PopulateListView(this.mFileListAttribute);
                this.OnFilesChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Shows one save dialog per selected file, pre-filled with its stored name. Cancelling a
        /// dialog skips only that file.
        /// </summary>
        private void ExtractFileButton_Click(object sender, EventArgs e)
        {
            List<FileAttribute> selectedFiles = GetSelectedFiles();

            foreach (FileAttribute file in selectedFiles)
            {
                SaveFileDialog saveFile = new SaveFileDialog();
                saveFile.FileName = file.FileName;
                if (saveFile.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllBytes(saveFile.FileName, file.Data);
                }
            }   
        }

        private void OpenFileButton_Click(object sender, EventArgs e)
        {
            this.OpenSelectedFiles();
        }

        /// <summary>
        /// Ignores tools that are not state buttons. It acts only when the clicked button ends up
        /// checked, parsing its key case-insensitively into the view. Setting View raises
        /// ViewChanged, which refreshes the icons.
        /// </summary>
        void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            StateButtonTool tool = null;
            tool = ((ToolEventArgs)e).Tool as StateButtonTool;

            if (tool == null)
                return;

            if (tool.Checked)
            {
                mFilesListView.View = (UltraListViewStyle)Enum.Parse(typeof(UltraListViewStyle), tool.Key, true);
            }
        }

        /// <summary>
        /// Opens just the double-clicked item, whatever else is selected.
        /// </summary>
        private void FilesListView_ItemDoubleClick(object sender, Infragistics.Win.UltraWinListView.ItemDoubleClickEventArgs e)
        {
            this.OpenFile((FileAttribute)e.Item.Value);
        }

        private void FilesListView_ViewChanged(object sender, EventArgs e)
        {
            this.UpdateListViewIcons();
        }

        /// <summary>
        /// Delete removes the selected files and Return opens them. Other keys pass through
        /// untouched.
        /// </summary>
        private void FilesListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.DeleteSelectedFiles();
            }
            else if (e.KeyCode == Keys.Return)
            {
                this.OpenSelectedFiles();
            }
        }

        /// <summary>
        /// Disposes the component container, which holds the toolbars manager created with it.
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
        /// Builds the buttons, list view and toolbar dock areas, applies their text and layout from
        /// resources, and wires the handlers. The int "FileSize" column is the sub-item that
        /// PopulateListView fills.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileAttributeControl));
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("FileSize");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.mAddFileButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mExtractFileButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mOpenFileButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mFilesListView = new TALLENEX.Shared.Controls.ACUltraListView();
            this._BaseControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.mToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._BaseControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.mFilesListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // mAddFileButton
            // 
            resources.ApplyResources(this.mAddFileButton, "mAddFileButton");
            this.mAddFileButton.Name = "mAddFileButton";
            this.mAddFileButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mAddFileButton.Click += new System.EventHandler(this.AddFileButton_Click);
            // 
            // mExtractFileButton
            // 
            resources.ApplyResources(this.mExtractFileButton, "mExtractFileButton");
            this.mExtractFileButton.Name = "mExtractFileButton";
            this.mExtractFileButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mExtractFileButton.Click += new System.EventHandler(this.ExtractFileButton_Click);
            // 
            // mOpenFileButton
            // 
            resources.ApplyResources(this.mOpenFileButton, "mOpenFileButton");
            this.mOpenFileButton.Name = "mOpenFileButton";
            this.mOpenFileButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mOpenFileButton.Click += new System.EventHandler(this.OpenFileButton_Click);
            // 
            // mFilesListView
            // 
            resources.ApplyResources(this.mFilesListView, "mFilesListView");
            this.mFilesListView.MainColumn.Text = resources.GetString("mFilesListView.MainColumn.Text");
            this.mFilesListView.Name = "mFilesListView";
            ultraListViewSubItemColumn1.DataType = typeof(int);
            resources.ApplyResources(ultraListViewSubItemColumn1, "ultraListViewSubItemColumn1");
            ultraListViewSubItemColumn1.Key = "FileSize";
            resources.ApplyResources(appearance11, "appearance11");
            resources.ApplyResources(appearance11.FontData, "appearance11.FontData");
            appearance11.ForceApplyResources = "FontData|";
            ultraListViewSubItemColumn1.SubItemAppearance = appearance11;
            this.mFilesListView.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1});
            this.mFilesListView.ViewChanged += new System.EventHandler(this.FilesListView_ViewChanged);
            this.mFilesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FilesListView_KeyDown);
            this.mFilesListView.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.FilesListView_ItemDoubleClick);
            // 
            // _BaseControl_Toolbars_Dock_Area_Left
            // 
            this._BaseControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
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
            this._BaseControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._BaseControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Right, "_BaseControl_Toolbars_Dock_Area_Right");
            this._BaseControl_Toolbars_Dock_Area_Right.Name = "_BaseControl_Toolbars_Dock_Area_Right";
            this._BaseControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mToolbarsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Top
            // 
            this._BaseControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._BaseControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Top, "_BaseControl_Toolbars_Dock_Area_Top");
            this._BaseControl_Toolbars_Dock_Area_Top.Name = "_BaseControl_Toolbars_Dock_Area_Top";
            this._BaseControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mToolbarsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Bottom
            // 
            this._BaseControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._BaseControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Bottom, "_BaseControl_Toolbars_Dock_Area_Bottom");
            this._BaseControl_Toolbars_Dock_Area_Bottom.Name = "_BaseControl_Toolbars_Dock_Area_Bottom";
            this._BaseControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mToolbarsManager;
            // 
            // FileAttributeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mFilesListView);
            this.Controls.Add(this.mOpenFileButton);
            this.Controls.Add(this.mExtractFileButton);
            this.Controls.Add(this.mAddFileButton);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Bottom);
            this.Name = "FileAttributeControl";
            ((System.ComponentModel.ISupportInitialize)(this.mFilesListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Replaces the icon of image files with a thumbnail of their own bytes while a Tiles or
    /// Thumbnails view is active.
    /// </summary>
    public class UltraListViewThumbnailDrawFilter : IUIElementDrawFilter
    {
        /// <summary>
        /// GetThumbnailImage requires an abort delegate; this one never aborts.
        /// </summary>
        private static Image.GetThumbnailImageAbort callback = new Image.GetThumbnailImageAbort(delegate() { return false; });

        public UltraListViewThumbnailDrawFilter()
            : base()
        {
        }

        #region Methods

        /// <summary>
        /// Claims only icon image areas that sit inside a list item, and only before their children
        /// draw, so the default image can be replaced.
        /// </summary>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            UltraListViewIconicImageAreaUIElement elementIcon = drawParams.Element as UltraListViewIconicImageAreaUIElement;
            if (elementIcon != null)
            {
                UltraListViewItemUIElement elementItem = elementIcon.GetAncestor(typeof(UltraListViewItemUIElement)) as UltraListViewItemUIElement;
                if (elementItem != null)
                {
                    UltraListViewItem item = (UltraListViewItem)elementItem.Item;
                    if (item != null)
                    {
                        return DrawPhase.BeforeDrawChildElements;
                    }
                }
            }
            return DrawPhase.None;
        }

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            UltraListViewIconicImageAreaUIElement elementIcon = drawParams.Element as UltraListViewIconicImageAreaUIElement;
            if (elementIcon == null)
                return false;

            // The item's Value is the FileAttribute that PopulateListView stored.
            UltraListViewItem item = elementIcon.GetContext(typeof(UltraListViewItem)) as UltraListViewItem;
            FileAttribute file = (FileAttribute)item.Value;

            // The extension check ignores case. Other files return false so the default shell icon
            // draws.
            if (file.FileName.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase) || file.FileName.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || file.FileName.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase) || file.FileName.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || file.FileName.EndsWith(".gif", StringComparison.OrdinalIgnoreCase) || file.FileName.EndsWith(".tiff", StringComparison.OrdinalIgnoreCase) || file.FileName.EndsWith(".tif", StringComparison.OrdinalIgnoreCase))
            {
                // Tag caches the thumbnail across paints until UpdateListViewIcons clears it.
                if (item.Tag == null)
                {
                    Image image;
                    try
                    {
                        // Bytes that are not a readable image raise ArgumentException and fall
                        // back to default drawing. Tag stays null, so the next paint tries again.
                        image = Image.FromStream(new MemoryStream(file.Data));
                    }
                    catch (ArgumentException)
                    {
                        return false;
                    }
                    // create a thumbnail version of this image
                    Size sz = Size.Empty;
                    Rectangle rectImage = elementIcon.Rect;
                    // Inflate(-4, -4) trims 4 pixels from each side, so a 100x100 area becomes
                    // 92x92.
                    rectImage.Inflate(-4, -4); // make the thumbnail smaller so it doesn't touch the edge so much

                    Size origsz = image.Size;
                    // Width divided by height. For example, a 400x200 image gives 2 (landscape)
                    // and a 200x400 image gives 0.5.
                    double aspectRatio = (double)origsz.Width / (double)((double)origsz.Height);

                    bool isLandscape = aspectRatio > 1;
                    // In a 92x92 area the 400x200 image fills the width, giving 92x46 (92 / 2).
                    // The 200x400 image fills the height, giving 46x92 (92 × 0.5).
                    if (isLandscape)
                    {
                        sz.Width = rectImage.Width;
                        sz.Height = (int)((double)rectImage.Height / aspectRatio);
                    }
                    else
                    {
                        sz.Height = rectImage.Height;
                        sz.Width = (int)((double)rectImage.Width * aspectRatio);
                    }

                    Image thumbnail = image.GetThumbnailImage(sz.Width, sz.Height, callback, IntPtr.Zero);

                    // Store in tag
                    item.Tag = thumbnail;
                    // Only the thumbnail is kept; the full image is released at once.
                    image.Dispose();
                }

                // Draw the thumbnail
                if (item.Tag != null)
                {
                    Image thumbnail = (Image)item.Tag;

                    // Centres the thumbnail inside the borders. With a rect at x=10 that is 96
                    // wide and a thumbnail 92 wide, x = 10 + 48 − 46 = 12.
                    Rectangle rect = elementIcon.RectInsideBorders;
                    Point pt = rect.Location;
                    pt.X = pt.X + ((rect.Width / 2) - (thumbnail.Size.Width / 2));
                    pt.Y = pt.Y + ((rect.Height / 2) - (thumbnail.Size.Height / 2));
                    Rectangle imgRect = new Rectangle(pt, thumbnail.Size);

                    // Clearing the child elements stops the default image from drawing over the
                    // thumbnail. Returning true tells the framework this phase is handled.
                    elementIcon.ChildElements.Clear();
                    drawParams.Graphics.DrawImage(thumbnail, imgRect);
                    return true;
                }
            }
            return false;
        }

        #endregion Methods
    }
}

/*
 * Drives a clash-detection tool panel: the designer builds the tabs, grids and toolbar, and the
 * constructor then adds toolbar icons, a status drop-down, a "SetStatus" popup menu and colour-
 * and folder-picker event handlers. The panel works on a shared list of clash jobs, first passed
 * to the constructor and later re-read from the StruWalker document. Job grid rows carry their
 * ClashJob in the row Tag, which is how the current grid selection is mapped back to jobs.
 * InitializeComponent must run before any other setup, because every later step looks up
 * designer-created controls and tools.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;

using Ionic.Zip;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class ClashToolControl : BaseToolControl
    {
        /// <summary>
        /// Pair is a value type here, since it is wrapped in Nullable, so null means no job and
        /// flag pair has been stored.
        /// </summary>
        private Pair<ClashJob, bool>? mOptionsChanged;
        private Pair<ClashJob, bool>? mFiltersChanged;

        const double ClashResultBoxScaleFactor = 0.005;

        private DataTable mJobDataTable;
        private DataTable mSelectionGroupTable;
        private DataTable mFiltersTable;

        private List<ClashJob> mClashJobs;
        private ClashJob mCurrentClashJob;

        /// <summary>
        /// Created at declaration, so the map exists before the constructor body runs; each
        /// ClashSelection maps to one tree.
        /// </summary>
        private Dictionary<ClashSelection, ACUltraTree> mSelectionSetData = 
            new Dictionary<ClashSelection, ACUltraTree>();
        /// <summary>
        /// Created at declaration; each string key maps to one attribute definition together with
        /// the model it belongs to.
        /// </summary>
        private Dictionary<string, KeyValuePair<AttributeDefinition, StruWalkerModel>> mFilterAttributeMap = 
            new Dictionary<string, KeyValuePair<AttributeDefinition, StruWalkerModel>>();

        /// <summary>
        /// Null until a mouse position has been recorded.
        /// </summary>
        private Point? mMousePosition;

        private IContainer components;
        private ACUltraTabControl mClashToolTabControl;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraTabPageControl ultraTabPageControl2;
        private UltraTabPageControl ultraTabPageControl3;
        private UltraTabPageControl ultraTabPageControl4;
        private ACUltraGrid mJobGrid;
        private ACGridOptionsControl mJobsGridOptions;
        private ACUltraCheckBox mOverlapTolCheckBox;
        private ACUltraComboEditor mOverlapTolUnitsComboEditor;
        private ACUltraCheckBox mMinimumDistanceCheckBox;
        private ACUltraComboEditor mMinDistanceUnitsComboEditor;
        private ACUltraGrid mClashResultsGrid;
        private ACGridOptionsControl mResultsGridOptions;
        private UltraToolbarsManager mClashToolbarsManager;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Bottom;
        private ACUltraTextBox mMinDistanceTextBox;
        private ACUltraTextBox mOverlapTolTextBox;
        private ACUltraGrid mSelectionGroupsGrid;
        private UltraTilePanel mSelectionSetTilePanel;
        private BindingSource clashResultBindingSource;
        private ACUltraLabel mColourClashStatusLabel;
        private ACUltraComboEditor mColourClashStatusComboEditor;
        private UltraDropDownButton mColourPickerDropDownButton;
        private UltraTabPageControl ultraTabPageControl5;
        private ACUltraGroupBox mOmitGroupBox;
        private ACUltraTextBox mExclusionFolderTextBox;
        private ACUltraCheckBox mUseExcludeFilesCheckBox;
        private ACUltraCheckBox mOmitDummyCheckBox;
        private ACUltraCheckBox mOmitBoltsCheckBox;
        private ACUltraCheckBox mOmitWeldsCheckBox;
        private ACUltraGrid mFiltersGrid;
        private ACGridOptionsControl mFiltersGridOptions;

        public ClashToolControl(List<ClashJob> clashJobs)
        {
            // Must come first: every following line reads controls or toolbar tools that only
            // exist after the designer code has run.
            InitializeComponent();

            // Runs after InitializeComponent because it looks up tools by key in
            // mClashToolbarsManager.
            AssignButtonIcons();

            // This is a static event, so the handler is called for colour scheme changes across
            // the whole application, not just for this control.
            Infragistics.Win.Office2007ColorTable.ColorSchemeChanged += Office2007ColorTable_ColorSchemeChanged;

            // Stores the caller's list reference, so changes to that list are seen here and the
            // other way round.
            this.mClashJobs = clashJobs;

            // Each item uses the enum value as its data value and the localised name as display
            // text; the order of these six calls sets the order in the drop-down.
            this.mColourClashStatusComboEditor.Items.Add(ClashResult.ResultStatus.New,
                SystemStringHandler.GetLocalisedEnumValue(ClashResult.ResultStatus.New));
            this.mColourClashStatusComboEditor.Items.Add(ClashResult.ResultStatus.ApprovedConflict,
                SystemStringHandler.GetLocalisedEnumValue(ClashResult.ResultStatus.ApprovedConflict));
            this.mColourClashStatusComboEditor.Items.Add(ClashResult.ResultStatus.Conflict,
                SystemStringHandler.GetLocalisedEnumValue(ClashResult.ResultStatus.Conflict));
            this.mColourClashStatusComboEditor.Items.Add(ClashResult.ResultStatus.Undefined,
                SystemStringHandler.GetLocalisedEnumValue(ClashResult.ResultStatus.Undefined));
            this.mColourClashStatusComboEditor.Items.Add(ClashResult.ResultStatus.FalsePositive,
                SystemStringHandler.GetLocalisedEnumValue(ClashResult.ResultStatus.FalsePositive));
            this.mColourClashStatusComboEditor.Items.Add(ClashResult.ResultStatus.Error,
                SystemStringHandler.GetLocalisedEnumValue(ClashResult.ResultStatus.Error));

            // Set before SelectionChanged is subscribed on the next line, so this initial choice
            // does not invoke the handler.
            this.mColourClashStatusComboEditor.Value = ClashResult.ResultStatus.Undefined;
            this.mColourClashStatusComboEditor.SelectionChanged += this.ColourClashStatusComboEditor_SelectionChanged;

            // Create context menu for setting status of a clash
            var setStatusMenu = (this.mClashToolbarsManager.Tools["SetStatus"] as PopupMenuTool);
            // One button per defined ResultStatus value, so adding a new enum value adds a menu
            // entry without changing this loop.
            foreach (ClashResult.ResultStatus status in Enum.GetValues(typeof(ClashResult.ResultStatus)))
            {
                // The key is the StatusToolKey prefix followed by the status's integer value; for
                // example, a status whose value is 3 gets the prefix plus "3". The number can be
                // recovered from the key to get the status back.
                var statusTool = new ButtonTool(StatusToolKey + (int)status);
                statusTool.SharedProps.Caption = ClashBusinessLogic.FindResultStatusText(status);
                // The tool has to be registered in the manager before the next line, because
                // AddTool refers to it by key.
                this.mClashToolbarsManager.Tools.Add(statusTool);

                setStatusMenu.Tools.AddTool(StatusToolKey + (int)status);
            }
            
            // Assign events
            this.mColourPickerDropDownButton.DroppingDown += new CancelEventHandler(ColourPickerDropDownButton_DroppingDown);
            // The designer must define a PopupColorPickerTool under this key; the as-cast gives
            // null for a missing tool or one of another type.
            var clashStatusColorPicker = (this.mClashToolbarsManager.Tools["ClashStatusColourPicker"] as PopupColorPickerTool);
            clashStatusColorPicker.ToolValueChanged += ClashStatusColourPicker_ToolValueChanged;

            // The first right-hand editor button of the exclusion folder box is the one that opens
            // the folder picker.
            var button = this.mExclusionFolderTextBox.ButtonsRight[0] as EditorButton;
            button.Click += FolderPickerButton_Click;
        }

        public List<ClashJob> SelectedClashJobs
        {
            get
            {
                // A new list is built on each read, so callers may change it freely; an empty
                // selection gives an empty list, not null.
                List<ClashJob> selectedClashJobs = new List<ClashJob>();

                foreach (UltraGridRow row in this.mJobGrid.Selected.Rows)
                {
                    // Rows whose Tag is not a ClashJob, such as rows with no Tag, are skipped
                    // instead of causing an error.
                    ClashJob job = (row.Tag as ClashJob);
                    if (job != null)
                    {
                        selectedClashJobs.Add(job);
                    }
                }

                return selectedClashJobs;
            }
        }

        /// <summary>
        /// Auto-property that starts as false; it is only a flag and does no work when set.
        /// </summary>
        public bool IsolateClashResultActive
        {
            get;
            set;
        }

        /// <summary>
        /// A method for setting the images for the buttons.
        /// </summary>
        private void AssignButtonIcons()
        {
            try
            {
                // Keys are toolbar tool keys and values are image-name arrays; both entries are
                // the same, and IconMappingSmallImageIndex picks the one used below.
                Dictionary<string, string[]> iconStore = new Dictionary<string, string[]>();
                iconStore.Add("AddClashJob", new string[] { "ClashJobAdd", "ClashJobAdd" });
                iconStore.Add("RemoveClashJob", new string[] { "ClashJobRemove", "ClashJobRemove" });
                iconStore.Add("StartClashJob", new string[] { "Play", "Play" });
                iconStore.Add("StopClashJob", new string[] { "Stop", "Stop" });
                iconStore.Add("AddClashGroup", new string[] { "SelectionGroupAdd", "SelectionGroupAdd" });
                iconStore.Add("RemoveClashGroup", new string[] { "SelectionGroupRemove", "SelectionGroupRemove" });
                iconStore.Add("HideClashSymbol", new string[] { "ClashSymbolHide", "ClashSymbolHide" });
                iconStore.Add("ShowClashSymbol", new string[] { "ClashSymbolShow", "ClashSymbolShow" });
                iconStore.Add("ShowAllClashSymbols", new string[] { "ClashSymbolShowAll", "ClashSymbolShowAll" });
                iconStore.Add("FitClashes", new string[] { "Fit", "Fit" });
                iconStore.Add("IsolateClash", new string[] { "ClashIsolate", "ClashIsolate" });
                iconStore.Add("SaveClashViewpoint", new string[] { "ViewPointAdd", "ViewPointAdd" });
                iconStore.Add("FlyToClash", new string[] { "ClashFly", "ClashFly" });

                iconStore.Add("AddSelectionSet", new string[] { "SelectionAdd", "SelectionAdd" });
                iconStore.Add("RemoveSelectionSet", new string[] { "SelectionRemove", "SelectionRemove" });
                iconStore.Add("AddFromView", new string[] { "SelectionAddView", "SelectionAddView" });
                iconStore.Add("RemoveFromSelectionSet", new string[] { "SelectionDelete", "SelectionDelete" });

                iconStore.Add("ViewSelected", new string[] { "ViewSelected", "ViewSelected" });
                iconStore.Add("ResetView", new string[] { "ResetView", "ResetView" });
                iconStore.Add("RestoreViewpoint", new string[] { "ViewPoint", "ViewPoint" });

                iconStore.Add("SelectInGrid", new string[] { "Row", "Row" });

                iconStore.Add("BatchUpdateClashResults", new string[] { "ClashUpdate", "ClashUpdate" });

                iconStore.Add("AddClashFilter", new string[] { "Funnel", "Funnel" });
                iconStore.Add("RemoveClashFilter", new string[] { "FunnelDelete", "FunnelDelete" });
                iconStore.Add("LoadClashFilters", new string[] { "Folder", "Folder" });
                iconStore.Add("SaveClashFilters", new string[] { "Disk", "Disk" });

                foreach (KeyValuePair<string, string[]> iconMap in iconStore)
                {
                    // Dictionary enumeration order is not guaranteed, so no tool should rely on
                    // being processed before another.
                    ToolBase toolBase = this.mClashToolbarsManager.Tools[iconMap.Key];

                    if (toolBase != null)
                    {
                        toolBase.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
                        // The small image name is the mapped name with the SmallImage suffix
                        // added; the tool is shown with both image and text.
                        toolBase.SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage(iconMap.Value[TALLENEX.Shared.StruCad.Constants.UserInterface.IconMappingSmallImageIndex] + SystemImageHandler.SmallImage);
                    }
                    else
                    {
                        // A missing tool becomes an exception whose message is the key, so the log
                        // below can name it; the loop stops here, and tools not yet reached are
                        // left without an icon.
                        throw new Exception(iconMap.Key);
                    }
                }
            }
            catch (Exception exc)
            {
                // Also catches failures from image loading, so a missing image is logged in the
                // same way and construction goes on instead of failing.
                EventLog.LogError(this, "Unable to find tool or image with " + exc.Message);
            }
        }

        #region Public Methods

        public void RefreshClashControl()
        {
            // Replaces the list given to the constructor with the document's current job list, so
            // later reads see the document's jobs.
            mClashJobs = StruWalkerControl.StruWalkerDocument.ClashJobs;

            // Repopulates from the list just read; calling it before the assignment would show the
            // old jobs.
            PopulateClashJobs();
        }

        #endregion
    }
}

/*
 * Main ribbon window of the viewer. The public constructors chain down to the parameterless one:
 * (context, key) calls (key), which calls (key, lite, developer), which calls (). The
 * parameterless constructor builds the designer components and runs Initialise, which wires ribbon
 * tools, popup menus, attribute galleries and StruWalkerControl events, then sets
 * license-dependent tool visibility. The outer constructors then apply the license key and lite
 * and developer modes. License state and mode are held by StruWalkerControl, and the form's
 * properties pass writes through to it so both stay in step.
 */
using System.Windows.Forms;
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.Controls.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinListView;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Controls.Dialogs;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Controls;
using System.ComponentModel;
using Infragistics.Win.UltraWinDock;
using TALLENEX.Shared.Utility.Commands;
using Colors = TALLENEX.Shared.StruCad.Constants.Colors;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Applications.DrawingViewer;
using Infragistics.Win.UltraWinTree;
using TALLENEX.Shared.Imports;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using TALLENEX.Applications.StruWalker.Forms;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using Infragistics.Win.UltraWinGanttView;
using System.Drawing.Imaging;

namespace TALLENEX.Applications.StruWalker
{
    public partial class MainStruWalkerForm : BaseRibbonForm, IStruWalkerFormInterface
    {
        #region Fields

        private ConnectionContext mConnectionContext;
        private bool mUserToolChanging;
        private SceneSettings mPreviousScene;
        private bool mMatchingFileAttributes;
        private bool mFileControlUpdating;
        private bool mMatchingLinkAttributes;
        private bool mLinkControlUpdating;
        private ColorAttributeSettingsForm colorattributesettingsform;
        protected AnnotationToolControl mAnnotationToolControl;
        protected MarkUpToolControl mMarkUpToolControl;
        protected MeasureToolControl mMeasureToolControl;
        protected MoveToolControl mMoveToolControl;
        protected SectioningToolControl mSectioningToolControl;
        protected ClipPlaneToolControl mClipPlaneToolControl;
        protected LightsToolControl mLightsToolControl;
        protected MaterialsToolControl mMaterialsToolControl;
        protected CameraPathToolControl mCameraPathToolControl;
        protected ViewPointControl mViewPointTool;
        protected UserAttributeControl mUserAttributeControl;
        protected DrawingsControl mDrawingsControl;
        protected ModelDataControl mModelDataControl;
        protected GanttChartControl mGanttChartControl;
        protected ClashToolControl mClashTool;
        protected FileAttributeControl mFileAttributeControl;
        protected LinkAttributeControl mLinkAttributeControl;
        protected AttributeColorLegendList mAttributeColorLegend;
        protected FindByAttributeControl mFindByAttributeControl;
        protected BIMConnectToolControl mBIMConnectToolControl;
        protected AttributeLabelLegend mAttributeLabelLegend;
        protected MeasurementLegend mMeasurementLegend;
        protected BIMShareControl mBIMShareControl;
        private IContainer components;
        protected StruWalkerControl mStruWalkerControl;
        protected UltraDockManager mDockManager;
        private UltraTrackBar mErectionSpeedTrackBar;
        protected UnpinnedTabArea _BaseRibbonFormUnpinnedTabAreaRight;
        protected UnpinnedTabArea _BaseRibbonFormUnpinnedTabAreaLeft;
        protected UnpinnedTabArea _BaseRibbonFormUnpinnedTabAreaBottom;
        protected UnpinnedTabArea _BaseRibbonFormUnpinnedTabAreaTop;
        protected AutoHideControl _BaseRibbonFormAutoHideControl;
        private FolderBrowserDialog folderbrowser;
        private bool mCompareModeOpen;
        private ComparisonModeControl mComparisonModeControl;
        private WeldGridControl mWeldGridControl;
        protected WeldControl mWeldControl;
        private AssemblyWeldGridControl mAssemblyWeldGridControl;
        private PartOrderControl mPartOrderControl;
        private AssemblyWelding mAssemblyWelding;
        private bool mShowModelGrid;
        private bool mShowAssemblyWeldGrid;
        /// <summary>
        /// Six clip plane names, one normal and one inverted plane for each of the X, Y and Z axes.
        /// </summary>
        private List<string> mClipPlaneNames = new List<string>() { "NormalXPlane", "InvertedXPlane", "NormalYPlane", "InvertedYPlane", "NormalZPlane", "InvertedZPlane" };
        /// <summary>
        /// Stays Unlicensed unless a non-empty license key is unlocked in the constructor or the
        /// internal setter is used.
        /// </summary>
        private LicenseChecker.LicenseState mLicenseState = LicenseChecker.LicenseState.Unlicensed;
        /// <summary>
        /// Created here but configured and hosted in the EnquireAttributes popup only by
        /// Initialise.
        /// </summary>
        private UltraListView mEnquireAttributesListView = new UltraListView();
        private bool mDisplayMiniToolbar = true;
        private string mMarkAttributeKey = "Mark";
        private int comparisonToolCounter = 1;
        protected Color attributelabelcolour = Color.Black;
        /// <summary>
        /// Starts empty on every new form.
        /// </summary>
        private List<StruWalkerDocument> mComparisonDocumentList = new List<StruWalkerDocument>();
        private CommandManager mCommandManager = new CommandManager();

        #endregion

        #region Initialisation and License

        /// <summary>
        /// Protected, so callers always go through one of the license-key constructors that chain
        /// to this one.
        /// </summary>
        protected MainStruWalkerForm ()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Must follow InitializeComponent, because Initialise uses mToolbarsManager,
            // mStruWalkerControl and mDockManager created there.
            Initialise();

            // Subscribed after Initialise, so setup done there cannot raise this form's selection
            // handler.
            mStruWalkerControl.SelectionChangedEvent += new EventHandler(this.StruWalkerControl_SelectionChangedEvent);

            // The form opens with ribbon tools disabled.
            EnableRibbonTools(false);
		
            // Large and small appearances need separate images (24 and 16 pixel), or one ribbon
            // size would show no icon.
            mToolbarsManager.Tools["RFIMenu"].SharedProps.AppearancesLarge.Appearance.Image = StruCadImages.RFIACK24;
            mToolbarsManager.Tools["RFIMenu"].SharedProps.AppearancesSmall.Appearance.Image = StruCadImages.RFIACK16;

            ((ToolsCollection)mToolbarsManager.Tools)["RFAfile"].SharedProps.Visible = false;
        }
		
        /// <summary>
        /// mConnectionContext is assigned only after the whole chain, including Initialise and any
        /// license unlock, has run, so none of that code sees the context.
        /// </summary>
        public MainStruWalkerForm (ConnectionContext connectionContext, string licenseKey) : this (licenseKey)
        {
            mConnectionContext = connectionContext;
        }

        /// <summary>
        /// The chained parameterless constructor runs first, so mStruWalkerControl exists before
        /// the license key is applied to it.
        /// </summary>
        public MainStruWalkerForm (string licenseKey, bool liteMode, bool developerMode) : this ()
        {			
            // A null or empty key skips unlocking. The form's state then stays at its field
            // default, Unlicensed, and the control's license state is not assigned here.
            if ( !string.IsNullOrEmpty(licenseKey) )
            {	
                LicenseState = mStruWalkerControl.UnlockStruWalker( licenseKey );
            }
     
            // Developer mode is pushed to the form, the 3D view control and the StruWalker control
            // so all three agree.
            DeveloperMode = developerMode;
            View3DControl.DeveloperMode = developerMode;
            StruWalkerControl.DeveloperMode = developerMode;
            mStruWalkerControl.LiteMode = liteMode;
			
            // The RFA export button is shown only when the exporter DLL sits beside the executable
            // and developer mode is on. For example, the DLL present with developerMode false
            // leaves the button hidden.
            string applicationPath = Path.GetDirectoryName(Application.ExecutablePath);
            string assemblyName = Path.Combine(applicationPath, "TALLENEX.Applications.StruWalker.RevitExporters.dll");
            ((ToolsCollection)mToolbarsManager.Tools)["RFAfile"].SharedProps.Visible = File.Exists(assemblyName) && DeveloperMode;
        }
		
        /// <summary>
        /// Convenience overload with lite and developer modes both off, which keeps the RFA export
        /// button hidden.
        /// </summary>
        public MainStruWalkerForm ( string licenseKey ) : this ( licenseKey, false, false )
        {			
        }
        /// <summary>
        /// The internal setter copies each value to the StruWalker control, so the two license
        /// states cannot diverge through this property.
        /// </summary>
        public LicenseChecker.LicenseState LicenseState
        {
            get
            {
                return mLicenseState;
            }
			
            internal set
            {
                mLicenseState = value;
                mStruWalkerControl.LicenseState = value;
            }
        }

        #endregion
		
        #region Properties

        public StruWalkerControl StruWalkerControl
        {
            get
            {
                return mStruWalkerControl;
            }
        }

        /// <summary>
        /// Maps the flag to the mini toolbar's AutoShow: true shows it above a selection, false
        /// never shows it. The field default alone does not change AutoShow.
        /// </summary>
        public bool DisplayMiniToolbar
        {
            get
            {
                return mDisplayMiniToolbar;
            }
            set
            {
                mDisplayMiniToolbar = value;
                mToolbarsManager.MiniToolbar.AutoShow = (value ? MiniToolbarAutoShow.AboveOnSelection : MiniToolbarAutoShow.Never);
            }
        }

        /// <summary>
        /// Reads the mode straight from the control. The setter writes the control first, then
        /// calls CheckCurrentMode with the same value.
        /// </summary>
        public StruWalkerControl.StruWalkerMode CurrentMode
        {
            get { return StruWalkerControl.Mode; }
            set
            {
                StruWalkerControl.Mode = value;
                CheckCurrentMode(value);
            }
        }

        #endregion

        #region Events

        public event EventHandler SelectedModelChanged;
		
        public event EventHandler BeforePrintPreviewOpen;
        /// <summary>
        /// Defaults to "Mark" until a caller assigns another attribute key.
        /// </summary>
        public string MarkAttributeKey
        {
            get
            {
                return mMarkAttributeKey;
            }
            set
            {
                mMarkAttributeKey = value;
            }
        }

        public delegate void AttributeChangeDelegate();
		
        public event AttributeChangeDelegate AttributeTemplateListChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Runs once from the parameterless constructor. Toolbar changes are wrapped in BeginUpdate
        /// and EndUpdate so the ribbon is redrawn once rather than per change.
        /// </summary>
        private void Initialise ()
        {
            this.mToolbarsManager.BeginUpdate();
			
            string caption = StruCadSystemStrings.StruWalkerEvolutionApplicationCaption;
            // When product data is loaded, every "bim-review" in the caption is replaced by the
            // product name, ignoring case. Otherwise the caption is left unchanged.
            if (ProductData.Initialised)
            {
                caption = caption.Replace("bim-review", ProductData.ProductName, StringComparison.InvariantCultureIgnoreCase);
            }
            this.mContextTabCaption = caption;
			
            InitialiseRibbonTools();

            InitialiseContextSensitiveMenu();
			
            ((PopupMenuTool)mToolbarsManager.Tools["EntityPopupMenu"]).BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(EntityPopupMenu_BeforeToolDropdown);
			
            ((PopupMenuTool)mToolbarsManager.Tools["EntityPopupMenu"]).AfterToolDropdown += new Infragistics.Win.UltraWinToolbars.ToolDropdownEventHandler(EntityPopupMenu_AfterToolDropdown);
			
            ((PopupMenuTool)mToolbarsManager.Tools["EntityPopupMenu"]).AfterToolCloseup += new Infragistics.Win.UltraWinToolbars.ToolDropdownEventHandler(EntityPopupMenu_AfterToolCloseup);

            ((PopupMenuTool)mToolbarsManager.Tools["Clip"]).BeforeToolDropdown += new BeforeToolDropdownEventHandler(Clip_BeforeToolDropdown);
			
            //listener for finding an attribute
            ((BasePopupTool)mToolbarsManager.Tools["FindByAttribute"]).BeforeToolDropdown += new BeforeToolDropdownEventHandler(FindByAttribute_BeforeToolDropdown);
			
            ((PopupGalleryTool)(ToolBase)mToolbarsManager.Tools["SequenceAttribute"]).GalleryToolItemClick += new GalleryToolItemEventHandler(SequenceAttribute_GalleryToolItemClick);
			
            ((PopupGalleryTool)(ToolBase)mToolbarsManager.Tools["ColorByAttribute"]).GalleryToolItemClick += new GalleryToolItemEventHandler(ColorByAttribute_GalleryToolItemClick);
			
            ((PopupGalleryTool)(ToolBase)mToolbarsManager.Tools["Label by Attribute"]).GalleryToolItemClick += new GalleryToolItemEventHandler(LabelByAttribute_GalleryToolItemClick);
			
            // These control events are wired during construction, before any model is loaded.
            mStruWalkerControl.UnitsChanged += StruWalkerControl_UnitsChanged;
			
            mStruWalkerControl.CurrentModelChanged += StruWalkerControl_CurrentModelChanged;

            //set up the list of enquire attributes
            mEnquireAttributesListView.View = UltraListViewStyle.List;
            // Check boxes with a zero image size give a plain single-column list of checkable
            // attribute names.
            mEnquireAttributesListView.ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;
            mEnquireAttributesListView.ViewSettingsList.ImageSize = new Size(0, 0);
            mEnquireAttributesListView.ViewSettingsList.MultiColumn = false;
            mEnquireAttributesListView.ItemCheckStateChanged += new ItemCheckStateChangedEventHandler(EnquireAttributesListView_ItemCheckStateChanged);
			
            // The list is sized and hosted inside the EnquireAttributes popup container tool, so
            // it appears when that tool drops down.
            mEnquireAttributesListView.Size = new Size(200,400);
            PopupControlContainerTool enquireAttributesTool = (PopupControlContainerTool)mToolbarsManager.Tools["EnquireAttributes"];
            enquireAttributesTool.Control = mEnquireAttributesListView;
			
            // Enable states for colour-by-attribute and animation sequencing are computed once
            // here at start-up.
            UpdateColorByAttributeEnableStates();
            UpdateAnimationSequenceEnableStates();
			
            AssignButtonIcons();

            ((StateButtonTool)mToolbarsManager.Tools["ShowWeldPanel"]).SharedProps.Visible = (LicenseChecker.CurrentLicenseState == LicenseChecker.LicenseState.Full && LicenseChecker.AssemblyWeldingEnabled);

            ((ButtonTool)this.mToolbarsManager.Tools["Assembly Welding"]).SharedProps.Visible = LicenseChecker.CurrentLicenseState == LicenseChecker.LicenseState.Full && LicenseChecker.AssemblyWeldingEnabled;

            // Visibility here reads LicenseChecker.CurrentLicenseState at the moment Initialise
            // runs. That is before the key constructor calls UnlockStruWalker, so these checks do
            // not reflect that unlock. The Marking tab also requires the weld and layout marking
            // flag.
            this.mToolbarsManager.Ribbon.Tabs["Marking"].Visible = (LicenseChecker.CurrentLicenseState == LicenseChecker.LicenseState.Full) && LicenseChecker.WeldAndLayoutMarkingEnabled;
			
            ((StateButtonTool)mToolbarsManager.Tools["SafeMode"]).Checked = Render.SafeRenderingMode;
			
            // Select Assembly and Select Similar submenus are filled before EndUpdate, so they
            // appear in the single batched redraw.
            InitialiseSelectAssemblySubMenuItems();
            InitialiseSelectSimilarSubMenuItems();

            this.mToolbarsManager.EndUpdate();
			
            this.mDockManager.BeginUpdate();
            // The unpinned tab area colour follows the Office 2007 scheme. Default and Blue share
            // the blue footer colour, and any other scheme leaves the colour unchanged.
            switch(Office2007ColorTable.ColorScheme)
            {
                case Office2007ColorScheme.Default:                   
                case Office2007ColorScheme.Blue:
                    mDockManager.UnpinnedTabAreaAppearance.BackColor = TALLENEX.Shared.StruCad.Constants.UserInterface.DefaultBlueFooterColour;
                    break;
                case Office2007ColorScheme.Black: 
                    mDockManager.UnpinnedTabAreaAppearance.BackColor = TALLENEX.Shared.StruCad.Constants.UserInterface.DefaultBlackFooterColour;
                    break;
                case Office2007ColorScheme.Silver: 
                    mDockManager.UnpinnedTabAreaAppearance.BackColor = TALLENEX.Shared.StruCad.Constants.UserInterface.DefaultSilverFooterColour;
                    break;
                default:
                    break;
            }
            // Closes the dock manager batch opened above so the footer colour change is applied in
            // one update.
            this.mDockManager.EndUpdate();
        }

        #endregion
    }
}

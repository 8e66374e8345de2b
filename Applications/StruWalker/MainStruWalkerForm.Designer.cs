namespace TALLENEX.Applications.StruWalker
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinToolbars;
    using TALLENEX.Applications.StruWalker.Controls;
    using TALLENEX.Shared.Controls.TextEdit;

    public partial class MainStruWalkerForm
    {
        private static readonly string[] StateButtonKeys =
        {
            "Annotate", "CameraPath", "CentreView", "ColorGradient", "Create Weld", "CrossSelect", "DisplayClashes", "DisplayCoG",
            "DisplayGroundPlane", "DisplayReflections", "DisplayResultLabels", "DisplayShadows", "DisplayTerrain", "Enquire", "Fly",
            "GraduatedBackground", "HidePlanes", "Lights", "MarkUp", "Materials", "MoveModel", "NoGround", "Orthographic", "PanView",
            "Part Order", "PauseErectionSequence", "Perspective", "ResultsAlwaysonTop", "RotateView", "SafeMode", "Sectioning",
            "SelectionEdges", "SelectionEdgesandFaces", "SelectionFaces", "SelectionHidden", "ShowGanttChartPanel", "ShowGridPanel",
            "ShowWeldPanel", "SolidBackground", "TexturedBackground", "SkyBoxBackground", "Viewpoints", "WeldMarking", "WindowSelect",
            "WindowZoom", "Zoom", "ShowDrawingsPanel", "ColorLegend", "LabelByAttributeKey", "HideMeasurements", "BIMShareTool",
            "Display Entity Placement", "NormalXPlane", "InvertedXPlane", "NormalYPlane", "InvertedYPlane", "NormalZPlane",
            "InvertedZPlane", "PartSelection", "AssemblySelection", "TopAssemblySelection", "TooltipEnquire", "BIMConnect",
        };

        private static readonly string[] PopupMenuKeys =
        {
            "Clip", "DisplayAxes", "DisplayGrid", "EntityPopupMenu", "Imperial", "Select", "SelectAssembly", "SelectSimilar",
            "ViewModeMenu", "Clash", "ShowAll", "Visibility", "BackgroundType", "GroundPlaneType", "PrintMenu", "RFIMenu",
            "Screenshots", "Extract", "SelectionMode", "Weld Popup Menu",
        };

        /// <summary>Drop-down tools with a button part that the form toggles.</summary>
        private static readonly string[] SegmentedKeys =
        {
            "Select", "Clip", "Measure", "Clash", "DisplayGrid", "DisplayAxes", "Imperial", "SelectAssembly", "SequenceAttribute", "ColorByAttribute",
            "Label by Attribute",
        };

        private static readonly string[] GalleryKeys = { "BackgroundGallery", "ColorByAttribute", "GridLevel", "Label by Attribute", "SequenceAttribute", "Measure" };

        private static readonly string[] ColorPickerKeys =
        {
            "AxesColour", "BackgroundColourPicker", "BottomColourPicker", "EdgeColour", "FontColour", "GridColour", "GroundPlaneColour",
            "HighlightColour", "SelectedDisplayColour", "TopColourPicker",
        };

        private static readonly string[] ContainerKeys =
        {
            "AnimationSpeed", "EdgeTransparency", "EnquireAttributes", "EntityEdgeTransparency", "EntityTransparency", "FileAttachments",
            "LinkAttachments", "Transparency", "UserAttributes",
        };

        private static readonly string[] ComboKeys = { "ApplyExistingTemplate", "Denominator", "DisplayWeight", "FontSize", "SelectedModel" };

        private static readonly string[] TextBoxKeys = { "GroundPlaneElevation", "LabelAttribArrowLength" };

        private static readonly string[] ButtonKeys =
        {
            "LoadStruWalkerModel", "ImportStruWalkerModel", "SaveStruWalkerModelToFile", "RemoveSelectedModel", "PrintStruWalkerModel",
            "QuickPrintStruWalkerModel", "PrintPreviewStruWalkerModel", "Options", "About", "Help", "Exit", "Send RFI StruWalker",
            "Send RFI Screenshot", "FitView", "FitViewToSelection", "IsoView", "Iso2View", "Iso3View", "Iso4View", "PlanView",
            "FrontView", "BackView", "LeftView", "RightView", "FullScreen", "Isolate", "ResetView", "ConfigureSelectSimilar",
            "ResetPlanes", "ComparisonMode", "AllEdges", "AllFaces", "AllEdgesandFaces", "AllHidden", "EditAttributes",
            "EnquireEntities", "AttributeDisplay", "Create Colour By Attribute Template", "BIMShare", "TextureLoad",
            "GroundPlaneTexture", "RegenerateTerrain", "AddLogo", "DefaultFont", "TakeScreenshot", "EmailScreenshot",
            "AllDrawingFiles", "AllCAMFiles", "ExportGoogleEarthModel", "Export IFC file", "RFAfile", "GenerateEstimate", "LoadModel",
            "Compare", "CloseComparisonMode", "Assembly Welding", "Delete All", "Delete Selected", "Fix Welding", "Check Welding",
            "Undo Welding", "Redo Welding", "Export AWS", "Export Weld Marking", "Close Welding", "Mark", "MarkingOptions",
            "HighlightShopFittings", "ShowCentresOfGravity", "DisplayAssemblyCentreofGravity", "ShowDrawings", "ShowShaftDrawings",
            "ShowFittingDrawings", "ShowAssemblyDrawings", "PrintDrawing", "PrintAssembly", "ShowCamFile",
        };

        /// <summary>Tabs, in order: tab key, then "group key: tool keys" separated by ";".</summary>
        private static readonly string[][] RibbonLayout =
        {
            new[] { "Home", "ViewManipulation: FitView, FitViewToSelection, IsoView, Iso2View, Iso3View, Iso4View, PlanView, FrontView, BackView, LeftView, RightView, ViewModeMenu, FullScreen, Isolate, ResetView",
                "Tools: RotateView, PanView, Zoom, WindowZoom, CentreView, Select, SelectionMode, SelectAssembly, SelectSimilar, Enquire, Measure, Annotate, MarkUp, Clip, Sectioning, MoveModel, Lights, Materials, CameraPath, Viewpoints, Clash, BIMConnect, ComparisonMode",
                "Display: ShowAll, Transparency, EdgeTransparency, DisplayGrid, DisplayAxes, DisplayClashes, DisplayResultLabels, ResultsAlwaysonTop, DisplayCoG, DisplayShadows, HidePlanes, HideMeasurements",
                "Attributes: ShowGridPanel, EditAttributes, EnquireEntities, EnquireAttributes, TooltipEnquire, UserAttributes, FindByAttribute, AttributeDisplay, ColorByAttribute, ColorGradient, ColorLegend, Label by Attribute, LabelByAttributeKey, LabelAttribArrowLength, SequenceAttribute, PauseErectionSequence, AnimationSpeed, ApplyExistingTemplate, Create Colour By Attribute Template, ShowGanttChartPanel, ShowDrawingsPanel, BIMShare, BIMShareTool" },
            new[] { "Settings", "Entity: HighlightColour, EdgeColour",
                "Scene: BackgroundType, BackgroundColourPicker, TopColourPicker, BottomColourPicker, BackgroundGallery, TextureLoad, GroundPlaneType, GroundPlaneElevation, GroundPlaneColour, GroundPlaneTexture, RegenerateTerrain, DisplayReflections, AddLogo, SafeMode",
                "Misc: FontList, FontSize, FontColour, DefaultFont, Imperial, Denominator, DisplayWeight" },
            new[] { "Output", "Output: Screenshots, Extract, ExportGoogleEarthModel, Export IFC file, RFAfile, GenerateEstimate" },
            new[] { "Compare", "Compare: LoadModel, Compare, CloseComparisonMode" },
            new[] { "Welding", "Welding: Create Weld, Delete All, Delete Selected, Fix Welding, Check Welding, Display Entity Placement, ShowWeldPanel, Undo Welding, Redo Welding, Part Order, Export AWS, Export Weld Marking, Close Welding" },
            new[] { "Marking", "Marking: Mark, WeldMarking, MarkingOptions" },
        };

        /// <summary>Popup menus and their tools: "menu: tool keys".</summary>
        private static readonly string[] MenuLayout =
        {
            "ViewModeMenu: Orthographic, Perspective, Fly",
            "Select: CrossSelect, WindowSelect",
            "SelectionMode: PartSelection, AssemblySelection, TopAssemblySelection",
            "SelectSimilar: ConfigureSelectSimilar",
            "Clip: NormalXPlane, InvertedXPlane, NormalYPlane, InvertedYPlane, NormalZPlane, InvertedZPlane, ResetPlanes",
            "ShowAll: AllEdges, AllFaces, AllEdgesandFaces, AllHidden",
            "Visibility: SelectionHidden, SelectionEdges, SelectionFaces, SelectionEdgesandFaces",
            "DisplayGrid: GridLevel, GridColour",
            "DisplayAxes: AxesColour",
            "BackgroundType: SolidBackground, GraduatedBackground, TexturedBackground, SkyBoxBackground",
            "GroundPlaneType: NoGround, DisplayGroundPlane, DisplayTerrain",
            "PrintMenu: PrintStruWalkerModel, QuickPrintStruWalkerModel, PrintPreviewStruWalkerModel",
            "RFIMenu: Send RFI StruWalker, Send RFI Screenshot",
            "Screenshots: TakeScreenshot, EmailScreenshot",
            "Extract: AllDrawingFiles, AllCAMFiles",
            "Weld Popup Menu: Create Weld, Delete Selected, Delete All",
            "EntityPopupMenu: AttributeDisplay, ShowAll, Transparency, EdgeTransparency, ResetView, HighlightColour, SelectionMode, FitViewToSelection, Isolate, Visibility, SelectedDisplayColour, EntityTransparency, EntityEdgeTransparency, HighlightShopFittings, ShowCentresOfGravity, DisplayAssemblyCentreofGravity, ShowDrawings, ShowShaftDrawings, ShowFittingDrawings, ShowAssemblyDrawings, PrintDrawing, PrintAssembly, ShowCamFile, SelectAssembly, SelectSimilar, FileAttachments, LinkAttachments, EnquireEntities, EditAttributes, Assembly Welding, Delete Selected",
        };

        private static readonly string[] ApplicationMenuKeys =
        {
            "LoadStruWalkerModel", "ImportStruWalkerModel", "SaveStruWalkerModelToFile", "RemoveSelectedModel", "PrintMenu", "RFIMenu", "MostRecentList", "Options", "About", "Help",
        };

        /// <summary>State buttons of which one at most is checked: option set key, then its tools.</summary>
        private static readonly string[] OptionSetLayout =
        {
            "UserToolsSet: Annotate, MarkUp, MoveModel, RotateView, Zoom, PanView, Lights, CameraPath, Materials, WindowSelect, CrossSelect, CentreView, WindowZoom, Sectioning, Enquire, BIMConnect",
            "ViewModeSet: Orthographic, Perspective, Fly",
            "SelectionModeSet: PartSelection, AssemblySelection, TopAssemblySelection",
            "SelectionVisibilitySet: SelectionHidden, SelectionEdges, SelectionFaces, SelectionEdgesandFaces",
            "BackgroundSet: SolidBackground, GraduatedBackground, TexturedBackground, SkyBoxBackground",
            "GroundSet: NoGround, DisplayGroundPlane, DisplayTerrain",
        };

        /// <summary>Option sets of which one tool is always checked: clicking the checked one leaves it checked.</summary>
        private static readonly string[] ExclusiveOptionSetKeys = { "ViewModeSet", "SelectionModeSet", "BackgroundSet", "GroundSet" };

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.mStruWalkerControl = new StruWalkerControl();
            this.mDockManager = new UltraDockManager(this.components);
            this.mErectionSpeedTrackBar = new UltraTrackBar();
            this._BaseRibbonFormUnpinnedTabAreaLeft = new UnpinnedTabArea();
            this._BaseRibbonFormUnpinnedTabAreaRight = new UnpinnedTabArea();
            this._BaseRibbonFormUnpinnedTabAreaTop = new UnpinnedTabArea();
            this._BaseRibbonFormUnpinnedTabAreaBottom = new UnpinnedTabArea();
            this._BaseRibbonFormAutoHideControl = new AutoHideControl();
            this.folderbrowser = new FolderBrowserDialog();
            ((ISupportInitialize)this.mToolbarsManager).BeginInit();
            ((ISupportInitialize)this.mDockManager).BeginInit();
            this.SuspendLayout();

            // Tools
            AddTools(StateButtonKeys, key => new StateButtonTool(key));
            AddTools(PopupMenuKeys, key => new PopupMenuTool(key));
            AddTools(GalleryKeys, key => new PopupGalleryTool(key));
            AddTools(ColorPickerKeys, key => new PopupColorPickerTool(key));
            AddTools(ContainerKeys, key => new PopupControlContainerTool(key));
            AddTools(ComboKeys, key => new ComboBoxTool(key));
            AddTools(TextBoxKeys, key => new TextBoxTool(key));
            AddTools(ButtonKeys, key => new ButtonTool(key));
            AddTools(new[] { "FindByAttribute" }, key => new PopupControlContainerTool(key));
            AddTools(new[] { "MostRecentList" }, key => new ListTool(key));
            AddTools(new[] { "FontList" }, key => new FontListTool(key));
            foreach (string line in OptionSetLayout)
            {
                string[] parts = SplitLayout(line);
                this.mToolbarsManager.OptionSets.Add(new OptionSet(parts[0]) { AllowAllUp = !ExclusiveOptionSetKeys.Contains(parts[0]) });
                foreach (string key in parts.Skip(1))
                {
                    ((StateButtonTool)this.mToolbarsManager.Tools[key]).OptionSetKey = parts[0];
                }
            }
            foreach (string line in MenuLayout)
            {
                string[] parts = SplitLayout(line);
                ((PopupMenuTool)this.mToolbarsManager.Tools[parts[0]]).Tools.AddRange(parts.Skip(1).Select(CreateInstance).ToArray());
            }
            foreach (string key in SegmentedKeys)
            {
                ((BasePopupTool)this.mToolbarsManager.Tools[key]).DropDownArrowStyle = DropDownArrowStyle.Segmented;
            }
            ((StateButtonTool)this.mToolbarsManager.Tools["RotateView"]).InitializeChecked(true);
            ((StateButtonTool)this.mToolbarsManager.Tools["Orthographic"]).InitializeChecked(true);
            ((StateButtonTool)this.mToolbarsManager.Tools["PartSelection"]).InitializeChecked(true);
            ((StateButtonTool)this.mToolbarsManager.Tools["GraduatedBackground"]).InitializeChecked(true);
            ((StateButtonTool)this.mToolbarsManager.Tools["NoGround"]).InitializeChecked(true);
            ((StateButtonTool)this.mToolbarsManager.Tools["SelectionEdgesandFaces"]).InitializeChecked(true);
            this.mToolbarsManager.Tools["Exit"].SharedProps.Caption = "Exit";

            // Ribbon
            foreach (string[] tabLayout in RibbonLayout)
            {
                RibbonTab tab = new RibbonTab(tabLayout[0]) { Caption = tabLayout[0] };
                foreach (string groupLine in tabLayout.Skip(1))
                {
                    string[] parts = SplitLayout(groupLine);
                    RibbonGroup group = new RibbonGroup(parts[0]) { Caption = CaptionFromKey(parts[0]) };
                    group.Tools.AddRange(parts.Skip(1).Select(CreateInstance).ToArray());
                    tab.Groups.Add(group);
                }
                this.mToolbarsManager.Ribbon.Tabs.Add(tab);
            }
            this.mToolbarsManager.Ribbon.Tabs["Compare"].Visible = false;
            this.mToolbarsManager.Ribbon.Tabs["Welding"].Visible = false;
            this.mToolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddRange(ApplicationMenuKeys.Select(CreateInstance).ToArray());
            this.mToolbarsManager.Ribbon.ApplicationMenu.FooterToolbar.Tools.AddRange(new[] { CreateInstance("Exit") });
            this.mToolbarsManager.Ribbon.QuickAccessToolbar.Tools.AddRange(new[] { CreateInstance("SaveStruWalkerModelToFile"), CreateInstance("SelectedModel") });
            this.mToolbarsManager.Ribbon.Visible = true;
            this.mToolbarsManager.ToolClick += new ToolClickEventHandler(this.ToolbarsManager_ToolClick);

            // Erection sequence speed slider, shown by the AnimationSpeed tool
            this.mErectionSpeedTrackBar.MinValue = 1;
            this.mErectionSpeedTrackBar.MaxValue = 100;
            this.mErectionSpeedTrackBar.Value = 5;
            this.mErectionSpeedTrackBar.Size = new System.Drawing.Size(150, 30);
            this.mErectionSpeedTrackBar.ValueChanged += new EventHandler(this.ErectionSpeedTrackBar_ValueChanged);
            ((PopupControlContainerTool)this.mToolbarsManager.Tools["AnimationSpeed"]).Control = this.mErectionSpeedTrackBar;

            // 3D view and docking
            this.mStruWalkerControl.Name = "mStruWalkerControl";
            this.mStruWalkerControl.Dock = DockStyle.Fill;
            this.mToolbarsManager.SetContextMenuUltra(this.mStruWalkerControl, "EntityPopupMenu");
            this.mDockManager.HostControl = this;
            this.mDockManager.WindowStyle = WindowStyle.Office2007;
            InitialiseDockArea(this._BaseRibbonFormUnpinnedTabAreaLeft, "_BaseRibbonFormUnpinnedTabAreaLeft", DockStyle.Left);
            InitialiseDockArea(this._BaseRibbonFormUnpinnedTabAreaRight, "_BaseRibbonFormUnpinnedTabAreaRight", DockStyle.Right);
            InitialiseDockArea(this._BaseRibbonFormUnpinnedTabAreaTop, "_BaseRibbonFormUnpinnedTabAreaTop", DockStyle.Top);
            InitialiseDockArea(this._BaseRibbonFormUnpinnedTabAreaBottom, "_BaseRibbonFormUnpinnedTabAreaBottom", DockStyle.Bottom);
            this._BaseRibbonFormAutoHideControl.Name = "_BaseRibbonFormAutoHideControl";
            this._BaseRibbonFormAutoHideControl.Owner = this.mDockManager;
            this._BaseRibbonFormAutoHideControl.Visible = false;
            this.Controls.Add(this._BaseRibbonFormAutoHideControl);
            this.Controls.Add(this.mStruWalkerControl);
            // Docked last, the 3D view fills what the ribbon, status bar and panes leave.
            this.Controls.SetChildIndex(this.mStruWalkerControl, 0);

            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 720);
            this.Name = "MainStruWalkerForm";
            this.Text = "StruWalker";
            ((ISupportInitialize)this.mDockManager).EndInit();
            ((ISupportInitialize)this.mToolbarsManager).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void AddTools(string[] keys, Func<string, ToolBase> create)
        {
            foreach (string key in keys)
            {
                ToolBase tool = create(key);
                tool.SharedProps.Caption = CaptionFromKey(key);
                this.mToolbarsManager.Tools.Add(tool);
            }
        }

        private ToolBase CreateInstance(string key)
        {
            ToolBase root = this.mToolbarsManager.Tools[key];
            return (ToolBase)Activator.CreateInstance(root.GetType(), key);
        }

        private void InitialiseDockArea(UnpinnedTabArea area, string name, DockStyle dock)
        {
            area.Name = name;
            area.Owner = this.mDockManager;
            area.Dock = dock;
            area.Size = System.Drawing.Size.Empty;
            this.Controls.Add(area);
        }

        private static string[] SplitLayout(string line)
        {
            int colon = line.IndexOf(':');
            return new[] { line.Substring(0, colon).Trim() }
                .Concat(line.Substring(colon + 1).Split(',').Select(key => key.Trim()).Where(key => key.Length > 0)).ToArray();
        }

        /// <summary>Captions of the keys whose words the split below can't find.</summary>
        private static readonly Dictionary<string, string> JoinedKeyCaptions = new Dictionary<string, string>
        {
            { "DisplayCoG", "Display Centre Of Gravity" },
            { "ResultsAlwaysonTop", "Results Always On Top" },
            { "AllEdgesandFaces", "All Edges And Faces" },
            { "SelectionEdgesandFaces", "Selection Edges And Faces" },
            { "RFIMenu", "RFI" },
            { "AllCAMFiles", "All CAM Files" },
        };

        /// <summary>"FitViewToSelection" becomes "Fit View To Selection", "NormalXPlane" "Normal X Plane"; "StruWalker" stays one word.</summary>
        private static string CaptionFromKey(string key)
        {
            string caption;
            return JoinedKeyCaptions.TryGetValue(key, out caption) ? caption : Regex.Replace(key, "(?<=[a-z0-9])(?<!Stru)(?=[A-Z])|(?<=[a-z][A-Z])(?=[A-Z][a-z])", " ");
        }
    }
}

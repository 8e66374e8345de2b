#region Using directives

using System;
using System.Collections.Generic;
using TALLENEX.Applications.Cam.Controls;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System.ComponentModel;

#endregion

namespace TALLENEX.Applications.Cam.Forms
{
    public partial class CamForm
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private CamContainerControl mCamContainerControl;
        private UltraTrackBar mDesiredLengthTrackBar;
        
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            OptionSet optionSet1 = new OptionSet("UserTools");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CamForm));
            ButtonTool buttonTool34 = new ButtonTool("Options");
            ButtonTool buttonTool28 = new ButtonTool("NewFile");
            ButtonTool buttonTool1 = new ButtonTool("LoadFile");
            ButtonTool buttonTool5 = new ButtonTool("SaveFile");
            ButtonTool buttonTool30 = new ButtonTool("SaveFileAs");
            ButtonTool buttonTool9 = new ButtonTool("Print");
            ButtonTool buttonTool11 = new ButtonTool("QuickPrint");
            ButtonTool buttonTool10 = new ButtonTool("PrintPreview");
            RibbonTab ribbonTab1 = new RibbonTab("ViewTools");
            RibbonGroup ribbonGroup1 = new RibbonGroup("ViewTools");
            StateButtonTool stateButtonTool1 = new StateButtonTool("Pan", "UserTools");
            StateButtonTool stateButtonTool2 = new StateButtonTool("Zoom", "UserTools");
            StateButtonTool stateButtonTool33 = new StateButtonTool("Rotate", "UserTools");
            ButtonTool buttonTool7 = new ButtonTool("FitView");
            StateButtonTool stateButtonTool11 = new StateButtonTool("WindowZoom", "UserTools");
            RibbonGroup ribbonGroup2 = new RibbonGroup("Selection");
            StateButtonTool stateButtonTool15 = new StateButtonTool("Select", "UserTools");
            StateButtonTool stateButtonTool16 = new StateButtonTool("CrossSelect", "UserTools");
            StateButtonTool stateButtonTool17 = new StateButtonTool("WindowSelect", "UserTools");
            RibbonGroup ribbonGroup3 = new RibbonGroup("Tools");
            StateButtonTool stateButtonTool5 = new StateButtonTool("MoveTool", "UserTools");
            StateButtonTool stateButtonTool21 = new StateButtonTool("MoveRelative", "UserTools");
            StateButtonTool stateButtonTool7 = new StateButtonTool("MeasureTool", "UserTools");
            StateButtonTool stateButtonTool25 = new StateButtonTool("ChopExtend", "UserTools");
            StateButtonTool stateButtonTool31 = new StateButtonTool("ScribeLine", "UserTools");
            PopupGalleryTool popupGalleryTool1 = new PopupGalleryTool("ScribeShape");
            StateButtonTool stateButtonTool35 = new StateButtonTool("AddHole", "UserTools");
            StateButtonTool stateButtonTool37 = new StateButtonTool("CopeEdit", "UserTools");
            RibbonGroup ribbonGroup4 = new RibbonGroup("Snaps");
            StateButtonTool stateButtonTool53 = new StateButtonTool("SnapVertex", "");
            StateButtonTool stateButtonTool48 = new StateButtonTool("SnapEdge", "");
            StateButtonTool stateButtonTool51 = new StateButtonTool("SnapMidPoint", "");
            StateButtonTool stateButtonTool49 = new StateButtonTool("SnapEdgeIntersection", "");
            StateButtonTool stateButtonTool50 = new StateButtonTool("SnapEdgePerpendicular", "");
            StateButtonTool stateButtonTool52 = new StateButtonTool("SnapReference", "");
            StateButtonTool stateButtonTool39 = new StateButtonTool("SnapEnd", "");
            StateButtonTool stateButtonTool55 = new StateButtonTool("SnapHole", "");
            RibbonTab ribbonTab2 = new RibbonTab("Display");
            RibbonGroup ribbonGroup5 = new RibbonGroup("DrawingOptions");
            PopupControlContainerTool popupControlContainerTool3 = new PopupControlContainerTool("DesiredLengthContainer");
            StateButtonTool stateButtonTool27 = new StateButtonTool("DisplayLimits", "");
            StateButtonTool stateButtonTool28 = new StateButtonTool("DisplaySectionLines", "");
            StateButtonTool stateButtonTool13 = new StateButtonTool("DisplayAllFaces", "");
            StateButtonTool stateButtonTool23 = new StateButtonTool("FirstAngleProjection", "");
            TextBoxTool textBoxTool1 = new TextBoxTool("EdgeLimit");
            RibbonGroup ribbonGroup6 = new RibbonGroup("Units");
            StateButtonTool stateButtonTool29 = new StateButtonTool("Imperial", "");
            ComboBoxTool comboBoxTool5 = new ComboBoxTool("Denominator");
            RibbonTab ribbonTab3 = new RibbonTab("Advanced");
            RibbonGroup ribbonGroup7 = new RibbonGroup("BatchProcessing");
            ButtonTool buttonTool20 = new ButtonTool("BatchProcess");
            RibbonGroup ribbonGroup8 = new RibbonGroup("Transforms");
            ButtonTool buttonTool22 = new ButtonTool("RotateAboutMemberAxis");
            ButtonTool buttonTool23 = new ButtonTool("RotateInFlangePlane");
            ButtonTool buttonTool27 = new ButtonTool("RotateInWebPlane");
            RibbonGroup ribbonGroup9 = new RibbonGroup("About");
            ButtonTool buttonTool33 = new ButtonTool("Version");
            ButtonTool buttonTool12 = new ButtonTool("Print");
            ButtonTool buttonTool13 = new ButtonTool("QuickPrint");
            ButtonTool buttonTool14 = new ButtonTool("PrintPreview");
            ButtonTool buttonTool16 = new ButtonTool("Undo");
            ButtonTool buttonTool17 = new ButtonTool("Redo");
            ButtonTool buttonTool3 = new ButtonTool("Print");
            Appearance appearance1 = new Appearance();
            Appearance appearance2 = new Appearance();
            ButtonTool buttonTool4 = new ButtonTool("QuickPrint");
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            ButtonTool buttonTool6 = new ButtonTool("PrintPreview");
            Appearance appearance5 = new Appearance();
            Appearance appearance6 = new Appearance();
            PopupControlContainerTool popupControlContainerTool2 = new PopupControlContainerTool("DesiredLengthContainer");
            Appearance appearance7 = new Appearance();
            Appearance appearance8 = new Appearance();
            ButtonTool buttonTool8 = new ButtonTool("FitView");
            Appearance appearance9 = new Appearance();
            Appearance appearance10 = new Appearance();
            StateButtonTool stateButtonTool3 = new StateButtonTool("Pan", "UserTools");
            Appearance appearance11 = new Appearance();
            Appearance appearance12 = new Appearance();
            StateButtonTool stateButtonTool4 = new StateButtonTool("Zoom", "UserTools");
            Appearance appearance13 = new Appearance();
            Appearance appearance14 = new Appearance();
            StateButtonTool stateButtonTool8 = new StateButtonTool("CrossSelect", "UserTools");
            Appearance appearance15 = new Appearance();
            Appearance appearance16 = new Appearance();
            StateButtonTool stateButtonTool9 = new StateButtonTool("WindowSelect", "UserTools");
            Appearance appearance17 = new Appearance();
            Appearance appearance18 = new Appearance();
            StateButtonTool stateButtonTool10 = new StateButtonTool("Select", "UserTools");
            Appearance appearance19 = new Appearance();
            Appearance appearance20 = new Appearance();
            StateButtonTool stateButtonTool12 = new StateButtonTool("WindowZoom", "UserTools");
            Appearance appearance21 = new Appearance();
            Appearance appearance22 = new Appearance();
            StateButtonTool stateButtonTool14 = new StateButtonTool("Imperial", "");
            Appearance appearance23 = new Appearance();
            Appearance appearance24 = new Appearance();
            ComboBoxTool comboBoxTool2 = new ComboBoxTool("Denominator");
            Appearance appearance25 = new Appearance();
            Appearance appearance26 = new Appearance();
            ValueList valueList1 = new ValueList(0);
            StateButtonTool stateButtonTool6 = new StateButtonTool("MoveTool", "UserTools");
            Appearance appearance27 = new Appearance();
            Appearance appearance28 = new Appearance();
            StateButtonTool stateButtonTool18 = new StateButtonTool("MeasureTool", "UserTools");
            Appearance appearance29 = new Appearance();
            Appearance appearance30 = new Appearance();
            StateButtonTool stateButtonTool20 = new StateButtonTool("DisplayLimits", "");
            Appearance appearance31 = new Appearance();
            Appearance appearance32 = new Appearance();
            TextBoxTool textBoxTool2 = new TextBoxTool("Length");
            TextBoxTool textBoxTool5 = new TextBoxTool("EdgeLimit");
            StateButtonTool stateButtonTool22 = new StateButtonTool("MoveRelative", "UserTools");
            Appearance appearance33 = new Appearance();
            Appearance appearance34 = new Appearance();
            StateButtonTool stateButtonTool24 = new StateButtonTool("DisplaySectionLines", "");
            Appearance appearance35 = new Appearance();
            Appearance appearance36 = new Appearance();
            ButtonTool buttonTool2 = new ButtonTool("BatchProcess");
            Appearance appearance37 = new Appearance();
            Appearance appearance38 = new Appearance();
            ButtonTool buttonTool15 = new ButtonTool("SaveFile");
            Appearance appearance39 = new Appearance();
            Appearance appearance40 = new Appearance();
            StateButtonTool stateButtonTool26 = new StateButtonTool("ChopExtend", "UserTools");
            Appearance appearance41 = new Appearance();
            Appearance appearance42 = new Appearance();
            ButtonTool buttonTool18 = new ButtonTool("Undo");
            Appearance appearance43 = new Appearance();
            Appearance appearance44 = new Appearance();
            ButtonTool buttonTool19 = new ButtonTool("Redo");
            Appearance appearance45 = new Appearance();
            Appearance appearance46 = new Appearance();
            ButtonTool buttonTool21 = new ButtonTool("LoadFile");
            Appearance appearance47 = new Appearance();
            Appearance appearance48 = new Appearance();
            StateButtonTool stateButtonTool19 = new StateButtonTool("DisplayAllFaces", "");
            Appearance appearance49 = new Appearance();
            Appearance appearance50 = new Appearance();
            StateButtonTool stateButtonTool30 = new StateButtonTool("FirstAngleProjection", "");
            Appearance appearance51 = new Appearance();
            Appearance appearance52 = new Appearance();
            ButtonTool buttonTool24 = new ButtonTool("RotateAboutMemberAxis");
            Appearance appearance53 = new Appearance();
            Appearance appearance54 = new Appearance();
            ButtonTool buttonTool25 = new ButtonTool("RotateInFlangePlane");
            Appearance appearance55 = new Appearance();
            Appearance appearance56 = new Appearance();
            ButtonTool buttonTool26 = new ButtonTool("RotateInWebPlane");
            Appearance appearance57 = new Appearance();
            Appearance appearance58 = new Appearance();
            ButtonTool buttonTool29 = new ButtonTool("NewFile");
            Appearance appearance59 = new Appearance();
            Appearance appearance60 = new Appearance();
            StateButtonTool stateButtonTool32 = new StateButtonTool("ScribeLine", "UserTools");
            Appearance appearance61 = new Appearance();
            Appearance appearance62 = new Appearance();
            StateButtonTool stateButtonTool40 = new StateButtonTool("SnapVertex", "");
            Appearance appearance63 = new Appearance();
            Appearance appearance64 = new Appearance();
            StateButtonTool stateButtonTool41 = new StateButtonTool("SnapEdgeIntersection", "");
            Appearance appearance65 = new Appearance();
            Appearance appearance66 = new Appearance();
            StateButtonTool stateButtonTool42 = new StateButtonTool("SnapEdgePerpendicular", "");
            Appearance appearance67 = new Appearance();
            Appearance appearance68 = new Appearance();
            StateButtonTool stateButtonTool43 = new StateButtonTool("SnapEdge", "");
            Appearance appearance69 = new Appearance();
            Appearance appearance70 = new Appearance();
            StateButtonTool stateButtonTool44 = new StateButtonTool("SnapMidPoint", "");
            Appearance appearance71 = new Appearance();
            Appearance appearance72 = new Appearance();
            StateButtonTool stateButtonTool45 = new StateButtonTool("SnapAlongAxes", "");
            Appearance appearance73 = new Appearance();
            Appearance appearance74 = new Appearance();
            StateButtonTool stateButtonTool46 = new StateButtonTool("SnapReference", "");
            Appearance appearance75 = new Appearance();
            Appearance appearance76 = new Appearance();
            PopupGalleryTool popupGalleryTool2 = new PopupGalleryTool("ScribeShape");
            GalleryToolItem galleryToolItem1 = new GalleryToolItem("Rectangle");
            Appearance appearance77 = new Appearance();
            GalleryToolItem galleryToolItem2 = new GalleryToolItem("SingleCorner");
            Appearance appearance78 = new Appearance();
            GalleryToolItem galleryToolItem3 = new GalleryToolItem("DiagonalCorners");
            Appearance appearance79 = new Appearance();
            GalleryToolItem galleryToolItem4 = new GalleryToolItem("FourCorners");
            Appearance appearance80 = new Appearance();
            Appearance appearance81 = new Appearance();
            Appearance appearance82 = new Appearance();
            PopupGalleryTool popupGalleryTool4 = new PopupGalleryTool("AddCut");
            GalleryToolItem galleryToolItem5 = new GalleryToolItem("Mitre");
            Appearance appearance83 = new Appearance();
            GalleryToolItem galleryToolItem6 = new GalleryToolItem("Notch");
            Appearance appearance84 = new Appearance();
            Appearance appearance85 = new Appearance();
            Appearance appearance86 = new Appearance();
            StateButtonTool stateButtonTool34 = new StateButtonTool("SnapEnd", "");
            Appearance appearance87 = new Appearance();
            Appearance appearance88 = new Appearance();
            StateButtonTool stateButtonTool36 = new StateButtonTool("AddHole", "UserTools");
            Appearance appearance89 = new Appearance();
            Appearance appearance90 = new Appearance();
            StateButtonTool stateButtonTool38 = new StateButtonTool("SnapHole", "");
            Appearance appearance91 = new Appearance();
            Appearance appearance92 = new Appearance();
            ButtonTool buttonTool31 = new ButtonTool("SaveFileAs");
            Appearance appearance93 = new Appearance();
            Appearance appearance94 = new Appearance();
            ButtonTool buttonTool32 = new ButtonTool("Version");
            Appearance appearance95 = new Appearance();
            Appearance appearance96 = new Appearance();
            StateButtonTool stateButtonTool47 = new StateButtonTool("Rotate", "UserTools");
            Appearance appearance97 = new Appearance();
            Appearance appearance98 = new Appearance();
            StateButtonTool stateButtonTool54 = new StateButtonTool("CopeEdit", "UserTools");
            Appearance appearance99 = new Appearance();
            Appearance appearance100 = new Appearance();
            ButtonTool buttonTool35 = new ButtonTool("Options");
            Appearance appearance101 = new Appearance();
            Appearance appearance102 = new Appearance();
            this.mCamContainerControl = new CamContainerControl();
            this.mDesiredLengthTrackBar = new UltraTrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mStatusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDesiredLengthTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // mToolbarsManager
            // 
            this.mToolbarsManager.AlwaysShowMenusExpanded = DefaultableBoolean.False;
            this.mToolbarsManager.MenuSettings.ForceSerialization = true;
            this.mToolbarsManager.OptionSets.Add(optionSet1);
            this.mToolbarsManager.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new ToolBase[] {
            buttonTool34});
            resources.ApplyResources(buttonTool28.SharedProps, "buttonTool28.SharedProps");
            buttonTool28.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool1.SharedProps, "buttonTool1.SharedProps");
            buttonTool1.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool5.SharedProps, "buttonTool5.SharedProps");
            buttonTool5.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool9.SharedProps, "buttonTool9.SharedProps");
            buttonTool9.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool11.SharedProps, "buttonTool11.SharedProps");
            buttonTool11.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool10.SharedProps, "buttonTool10.SharedProps");
            buttonTool10.ForceApplyResources = "SharedProps";
            this.mToolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new ToolBase[] {
            buttonTool28,
            buttonTool1,
            buttonTool5,
            buttonTool30,
            buttonTool9,
            buttonTool11,
            buttonTool10});
            this.mToolbarsManager.Ribbon.ApplicationMenuButtonImage = global::TALLENEX.Applications.Cam.Properties.Resources.CAM24;
            resources.ApplyResources(ribbonTab1, "ribbonTab1");
            resources.ApplyResources(ribbonGroup1, "ribbonGroup1");
            ribbonGroup1.LayoutAlignment = RibbonGroupLayoutAlignment.Vertical;
            resources.ApplyResources(stateButtonTool1.SharedProps, "stateButtonTool1.SharedProps");
            stateButtonTool1.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool2.SharedProps, "stateButtonTool2.SharedProps");
            stateButtonTool2.ForceApplyResources = "SharedProps";
            buttonTool7.InstanceProps.IsFirstInGroup = true;
            resources.ApplyResources(buttonTool7.SharedProps, "buttonTool7.SharedProps");
            buttonTool7.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool11.SharedProps, "stateButtonTool11.SharedProps");
            stateButtonTool11.ForceApplyResources = "SharedProps";
            ribbonGroup1.Tools.AddRange(new ToolBase[] {
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool33,
            buttonTool7,
            stateButtonTool11});
            resources.ApplyResources(ribbonGroup2, "ribbonGroup2");
            ribbonGroup2.LayoutAlignment = RibbonGroupLayoutAlignment.Vertical;
            resources.ApplyResources(stateButtonTool15.SharedProps, "stateButtonTool15.SharedProps");
            stateButtonTool15.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool16.SharedProps, "stateButtonTool16.SharedProps");
            stateButtonTool16.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool17.SharedProps, "stateButtonTool17.SharedProps");
            stateButtonTool17.ForceApplyResources = "SharedProps";
            ribbonGroup2.Tools.AddRange(new ToolBase[] {
            stateButtonTool15,
            stateButtonTool16,
            stateButtonTool17});
            resources.ApplyResources(ribbonGroup3, "ribbonGroup3");
            ribbonGroup3.LayoutAlignment = RibbonGroupLayoutAlignment.Horizontal;
            resources.ApplyResources(stateButtonTool5.SharedProps, "stateButtonTool5.SharedProps");
            stateButtonTool5.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool21.SharedProps, "stateButtonTool21.SharedProps");
            stateButtonTool21.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool7.SharedProps, "stateButtonTool7.SharedProps");
            stateButtonTool7.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool25.SharedProps, "stateButtonTool25.SharedProps");
            stateButtonTool25.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool31.SharedProps, "stateButtonTool31.SharedProps");
            stateButtonTool31.ForceApplyResources = "SharedProps";
            resources.ApplyResources(popupGalleryTool1.SharedProps, "popupGalleryTool1.SharedProps");
            popupGalleryTool1.ForceApplyResources = "SharedProps";
            ribbonGroup3.Tools.AddRange(new ToolBase[] {
            stateButtonTool5,
            stateButtonTool21,
            stateButtonTool7,
            stateButtonTool25,
            stateButtonTool31,
            popupGalleryTool1,
            stateButtonTool35,
            stateButtonTool37});
            resources.ApplyResources(ribbonGroup4, "ribbonGroup4");
            stateButtonTool53.InstanceProps.ButtonGroup = "Snap1";
            stateButtonTool53.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
            resources.ApplyResources(stateButtonTool53.SharedProps, "stateButtonTool53.SharedProps");
            stateButtonTool53.ForceApplyResources = "SharedProps";
            stateButtonTool48.InstanceProps.ButtonGroup = "Snap1";
            stateButtonTool48.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
            resources.ApplyResources(stateButtonTool48.SharedProps, "stateButtonTool48.SharedProps");
            stateButtonTool48.ForceApplyResources = "SharedProps";
            stateButtonTool51.InstanceProps.ButtonGroup = "Snap1";
            stateButtonTool51.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
            resources.ApplyResources(stateButtonTool51.SharedProps, "stateButtonTool51.SharedProps");
            stateButtonTool51.ForceApplyResources = "SharedProps";
            stateButtonTool49.InstanceProps.ButtonGroup = "Snap1";
            resources.ApplyResources(stateButtonTool49.SharedProps, "stateButtonTool49.SharedProps");
            stateButtonTool49.ForceApplyResources = "SharedProps";
            stateButtonTool50.InstanceProps.ButtonGroup = "Snap1";
            stateButtonTool50.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
            resources.ApplyResources(stateButtonTool50.SharedProps, "stateButtonTool50.SharedProps");
            stateButtonTool50.ForceApplyResources = "SharedProps";
            stateButtonTool52.InstanceProps.ButtonGroup = "Snap1";
            stateButtonTool52.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
            resources.ApplyResources(stateButtonTool52.SharedProps, "stateButtonTool52.SharedProps");
            stateButtonTool52.ForceApplyResources = "SharedProps";
            stateButtonTool39.InstanceProps.ButtonGroup = "Snap1";
            stateButtonTool39.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
            stateButtonTool55.InstanceProps.ButtonGroup = "Snap1";
            stateButtonTool55.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
            ribbonGroup4.Tools.AddRange(new ToolBase[] {
            stateButtonTool53,
            stateButtonTool48,
            stateButtonTool51,
            stateButtonTool49,
            stateButtonTool50,
            stateButtonTool52,
            stateButtonTool39,
            stateButtonTool55});
            ribbonTab1.Groups.AddRange(new RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2,
            ribbonGroup3,
            ribbonGroup4});
            resources.ApplyResources(ribbonTab2, "ribbonTab2");
            resources.ApplyResources(ribbonGroup5, "ribbonGroup5");
            popupControlContainerTool3.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(popupControlContainerTool3.SharedProps, "popupControlContainerTool3.SharedProps");
            popupControlContainerTool3.ForceApplyResources = "SharedProps";
            stateButtonTool27.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(stateButtonTool27.SharedProps, "stateButtonTool27.SharedProps");
            stateButtonTool27.ForceApplyResources = "SharedProps";
            stateButtonTool28.Checked = true;
            stateButtonTool28.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(stateButtonTool28.SharedProps, "stateButtonTool28.SharedProps");
            stateButtonTool28.ForceApplyResources = "SharedProps";
            stateButtonTool13.Checked = true;
            stateButtonTool13.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(stateButtonTool13.SharedProps, "stateButtonTool13.SharedProps");
            stateButtonTool13.ForceApplyResources = "SharedProps";
            stateButtonTool23.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(stateButtonTool23.SharedProps, "stateButtonTool23.SharedProps");
            stateButtonTool23.ForceApplyResources = "SharedProps";
            resources.ApplyResources(textBoxTool1.SharedProps, "textBoxTool1.SharedProps");
            textBoxTool1.ForceApplyResources = "SharedProps";
            ribbonGroup5.Tools.AddRange(new ToolBase[] {
            popupControlContainerTool3,
            stateButtonTool27,
            stateButtonTool28,
            stateButtonTool13,
            stateButtonTool23,
            textBoxTool1});
            resources.ApplyResources(ribbonGroup6, "ribbonGroup6");
            stateButtonTool29.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(stateButtonTool29.SharedProps, "stateButtonTool29.SharedProps");
            stateButtonTool29.ForceApplyResources = "SharedProps";
            resources.ApplyResources(comboBoxTool5.SharedProps, "comboBoxTool5.SharedProps");
            comboBoxTool5.ForceApplyResources = "SharedProps";
            ribbonGroup6.Tools.AddRange(new ToolBase[] {
            stateButtonTool29,
            comboBoxTool5});
            ribbonTab2.Groups.AddRange(new RibbonGroup[] {
            ribbonGroup5,
            ribbonGroup6});
            resources.ApplyResources(ribbonTab3, "ribbonTab3");
            resources.ApplyResources(ribbonGroup7, "ribbonGroup7");
            buttonTool20.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(buttonTool20.SharedProps, "buttonTool20.SharedProps");
            buttonTool20.ForceApplyResources = "SharedProps";
            ribbonGroup7.Tools.AddRange(new ToolBase[] {
            buttonTool20});
            resources.ApplyResources(ribbonGroup8, "ribbonGroup8");
            buttonTool22.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(buttonTool22.SharedProps, "buttonTool22.SharedProps");
            buttonTool22.ForceApplyResources = "SharedProps";
            buttonTool23.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(buttonTool23.SharedProps, "buttonTool23.SharedProps");
            buttonTool23.ForceApplyResources = "SharedProps";
            buttonTool27.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(buttonTool27.SharedProps, "buttonTool27.SharedProps");
            buttonTool27.ForceApplyResources = "SharedProps";
            ribbonGroup8.Tools.AddRange(new ToolBase[] {
            buttonTool22,
            buttonTool23,
            buttonTool27});
            resources.ApplyResources(ribbonGroup9, "ribbonGroup9");
            buttonTool33.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            ribbonGroup9.Tools.AddRange(new ToolBase[] {
            buttonTool33});
            ribbonTab3.Groups.AddRange(new RibbonGroup[] {
            ribbonGroup7,
            ribbonGroup8,
            ribbonGroup9});
            this.mToolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new RibbonTab[] {
            ribbonTab1,
            ribbonTab2,
            ribbonTab3});
            buttonTool12.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            buttonTool13.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            buttonTool14.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            resources.ApplyResources(buttonTool16.SharedProps, "buttonTool16.SharedProps");
            buttonTool16.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool17.SharedProps, "buttonTool17.SharedProps");
            buttonTool17.ForceApplyResources = "SharedProps";
            this.mToolbarsManager.Ribbon.QuickAccessToolbar.NonInheritedTools.AddRange(new ToolBase[] {
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool16,
            buttonTool17});
            this.mToolbarsManager.Ribbon.Visible = true;
            this.mToolbarsManager.ToolbarSettings.ForceSerialization = true;
            appearance1.Image = global::TALLENEX.Applications.Cam.Properties.Resources.print24;
            buttonTool3.SharedPropsInternal.AppearancesLarge.Appearance = appearance1;
            appearance2.Image = global::TALLENEX.Applications.Cam.Properties.Resources.print16;
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            resources.ApplyResources(buttonTool3.SharedPropsInternal, "buttonTool3.SharedPropsInternal");
            resources.ApplyResources(buttonTool3.SharedProps, "buttonTool3.SharedProps");
            buttonTool3.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance3.Image = global::TALLENEX.Applications.Cam.Properties.Resources.printerOk24;
            buttonTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = global::TALLENEX.Applications.Cam.Properties.Resources.printerOk16;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            resources.ApplyResources(buttonTool4.SharedPropsInternal, "buttonTool4.SharedPropsInternal");
            resources.ApplyResources(buttonTool4.SharedProps, "buttonTool4.SharedProps");
            buttonTool4.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance5.Image = global::TALLENEX.Applications.Cam.Properties.Resources.printerView24;
            buttonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            appearance6.Image = global::TALLENEX.Applications.Cam.Properties.Resources.printerView16;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            resources.ApplyResources(buttonTool6.SharedPropsInternal, "buttonTool6.SharedPropsInternal");
            resources.ApplyResources(buttonTool6.SharedProps, "buttonTool6.SharedProps");
            buttonTool6.ForceApplyResources = "SharedProps|SharedPropsInternal";
            popupControlContainerTool2.ControlName = "mDesiredLengthTrackBar";
            popupControlContainerTool2.DropDownArrowStyle = DropDownArrowStyle.Segmented;
            appearance7.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Dextend24;
            popupControlContainerTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Dextend16;
            popupControlContainerTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            resources.ApplyResources(popupControlContainerTool2.SharedPropsInternal, "popupControlContainerTool2.SharedPropsInternal");
            resources.ApplyResources(popupControlContainerTool2.SharedProps, "popupControlContainerTool2.SharedProps");
            popupControlContainerTool2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance9.Image = global::TALLENEX.Applications.Cam.Properties.Resources.fit24;
            buttonTool8.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Fit16;
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            resources.ApplyResources(buttonTool8.SharedPropsInternal, "buttonTool8.SharedPropsInternal");
            resources.ApplyResources(buttonTool8.SharedProps, "buttonTool8.SharedProps");
            buttonTool8.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool3.OptionSetKey = "UserTools";
            appearance11.Image = global::TALLENEX.Applications.Cam.Properties.Resources.pan24;
            stateButtonTool3.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
            appearance12.Image = global::TALLENEX.Applications.Cam.Properties.Resources.pan16;
            stateButtonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            resources.ApplyResources(stateButtonTool3.SharedPropsInternal, "stateButtonTool3.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool3.SharedProps, "stateButtonTool3.SharedProps");
            stateButtonTool3.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool4.OptionSetKey = "UserTools";
            appearance13.Image = global::TALLENEX.Applications.Cam.Properties.Resources.zi24;
            stateButtonTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            appearance14.Image = global::TALLENEX.Applications.Cam.Properties.Resources.zi16;
            stateButtonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            resources.ApplyResources(stateButtonTool4.SharedPropsInternal, "stateButtonTool4.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool4.SharedProps, "stateButtonTool4.SharedProps");
            stateButtonTool4.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool8.OptionSetKey = "UserTools";
            appearance15.Image = global::TALLENEX.Applications.Cam.Properties.Resources.cross24;
            stateButtonTool8.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
            appearance16.Image = global::TALLENEX.Applications.Cam.Properties.Resources.cross16;
            stateButtonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            resources.ApplyResources(stateButtonTool8.SharedPropsInternal, "stateButtonTool8.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool8.SharedProps, "stateButtonTool8.SharedProps");
            stateButtonTool8.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool9.OptionSetKey = "UserTools";
            appearance17.Image = global::TALLENEX.Applications.Cam.Properties.Resources.windowselection24;
            stateButtonTool9.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            appearance18.Image = global::TALLENEX.Applications.Cam.Properties.Resources.window16;
            stateButtonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            resources.ApplyResources(stateButtonTool9.SharedPropsInternal, "stateButtonTool9.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool9.SharedProps, "stateButtonTool9.SharedProps");
            stateButtonTool9.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool10.OptionSetKey = "UserTools";
            appearance19.Image = global::TALLENEX.Applications.Cam.Properties.Resources.singleselection24;
            stateButtonTool10.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            appearance20.Image = global::TALLENEX.Applications.Cam.Properties.Resources.singleselection;
            stateButtonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            resources.ApplyResources(stateButtonTool10.SharedPropsInternal, "stateButtonTool10.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool10.SharedProps, "stateButtonTool10.SharedProps");
            stateButtonTool10.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool12.OptionSetKey = "UserTools";
            appearance21.Image = global::TALLENEX.Applications.Cam.Properties.Resources.windowIn24;
            stateButtonTool12.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = global::TALLENEX.Applications.Cam.Properties.Resources.windowInSmall;
            stateButtonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            resources.ApplyResources(stateButtonTool12.SharedPropsInternal, "stateButtonTool12.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool12.SharedProps, "stateButtonTool12.SharedProps");
            stateButtonTool12.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance23.Image = global::TALLENEX.Applications.Cam.Properties.Resources.TAPEMEASURE124;
            stateButtonTool14.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = global::TALLENEX.Applications.Cam.Properties.Resources.TAPEMEASURE116;
            stateButtonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            resources.ApplyResources(stateButtonTool14.SharedPropsInternal, "stateButtonTool14.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool14.SharedProps, "stateButtonTool14.SharedProps");
            stateButtonTool14.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance25.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DENOMINATOR24;
            comboBoxTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DENOMINATOR16;
            comboBoxTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            resources.ApplyResources(comboBoxTool2.SharedPropsInternal, "comboBoxTool2.SharedPropsInternal");
            comboBoxTool2.ValueList = valueList1;
            resources.ApplyResources(comboBoxTool2.SharedProps, "comboBoxTool2.SharedProps");
            comboBoxTool2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool6.OptionSetKey = "UserTools";
            appearance27.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Move24;
            stateButtonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = global::TALLENEX.Applications.Cam.Properties.Resources.move16;
            stateButtonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            resources.ApplyResources(stateButtonTool6.SharedPropsInternal, "stateButtonTool6.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool6.SharedProps, "stateButtonTool6.SharedProps");
            stateButtonTool6.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool18.OptionSetKey = "UserTools";
            appearance29.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Distance24;
            stateButtonTool18.SharedPropsInternal.AppearancesLarge.Appearance = appearance29;
            appearance30.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Distance16;
            stateButtonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            resources.ApplyResources(stateButtonTool18.SharedPropsInternal, "stateButtonTool18.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool18.SharedProps, "stateButtonTool18.SharedProps");
            stateButtonTool18.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance31.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Clash24;
            stateButtonTool20.SharedPropsInternal.AppearancesLarge.Appearance = appearance31;
            appearance32.Image = global::TALLENEX.Applications.Cam.Properties.Resources.CLASH16;
            stateButtonTool20.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
            resources.ApplyResources(stateButtonTool20.SharedPropsInternal, "stateButtonTool20.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool20.SharedProps, "stateButtonTool20.SharedProps");
            stateButtonTool20.ForceApplyResources = "SharedProps|SharedPropsInternal";
            resources.ApplyResources(textBoxTool2.SharedPropsInternal, "textBoxTool2.SharedPropsInternal");
            resources.ApplyResources(textBoxTool2.SharedProps, "textBoxTool2.SharedProps");
            textBoxTool2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            resources.ApplyResources(textBoxTool5.SharedPropsInternal, "textBoxTool5.SharedPropsInternal");
            resources.ApplyResources(textBoxTool5.SharedProps, "textBoxTool5.SharedProps");
            textBoxTool5.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool22.OptionSetKey = "UserTools";
            appearance33.Image = global::TALLENEX.Applications.Cam.Properties.Resources.RELATIVE24;
            stateButtonTool22.SharedPropsInternal.AppearancesLarge.Appearance = appearance33;
            appearance34.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Relative16;
            stateButtonTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
            resources.ApplyResources(stateButtonTool22.SharedPropsInternal, "stateButtonTool22.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool22.SharedProps, "stateButtonTool22.SharedProps");
            stateButtonTool22.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool24.Checked = true;
            appearance35.Image = global::TALLENEX.Applications.Cam.Properties.Resources.SectionLines24;
            stateButtonTool24.SharedPropsInternal.AppearancesLarge.Appearance = appearance35;
            appearance36.Image = global::TALLENEX.Applications.Cam.Properties.Resources.SectionLines16;
            stateButtonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
            resources.ApplyResources(stateButtonTool24.SharedPropsInternal, "stateButtonTool24.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool24.SharedProps, "stateButtonTool24.SharedProps");
            stateButtonTool24.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance37.Image = global::TALLENEX.Applications.Cam.Properties.Resources.index24;
            buttonTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance37;
            appearance38.Image = global::TALLENEX.Applications.Cam.Properties.Resources.index16;
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
            resources.ApplyResources(buttonTool2.SharedPropsInternal, "buttonTool2.SharedPropsInternal");
            resources.ApplyResources(buttonTool2.SharedProps, "buttonTool2.SharedProps");
            buttonTool2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance39.Image = global::TALLENEX.Applications.Cam.Properties.Resources.disk24;
            buttonTool15.SharedPropsInternal.AppearancesLarge.Appearance = appearance39;
            appearance40.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DISK16;
            buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = appearance40;
            resources.ApplyResources(buttonTool15.SharedPropsInternal, "buttonTool15.SharedPropsInternal");
            resources.ApplyResources(buttonTool15.SharedProps, "buttonTool15.SharedProps");
            buttonTool15.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool26.OptionSetKey = "UserTools";
            appearance41.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Extend24;
            stateButtonTool26.SharedPropsInternal.AppearancesLarge.Appearance = appearance41;
            appearance42.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Extend16;
            stateButtonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance42;
            resources.ApplyResources(stateButtonTool26.SharedPropsInternal, "stateButtonTool26.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool26.SharedProps, "stateButtonTool26.SharedProps");
            stateButtonTool26.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance43.Image = global::TALLENEX.Applications.Cam.Properties.Resources.undo24;
            buttonTool18.SharedPropsInternal.AppearancesLarge.Appearance = appearance43;
            appearance44.Image = global::TALLENEX.Applications.Cam.Properties.Resources.undoSmall;
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance44;
            resources.ApplyResources(buttonTool18.SharedPropsInternal, "buttonTool18.SharedPropsInternal");
            resources.ApplyResources(buttonTool18.SharedProps, "buttonTool18.SharedProps");
            buttonTool18.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance45.Image = global::TALLENEX.Applications.Cam.Properties.Resources.redo24;
            buttonTool19.SharedPropsInternal.AppearancesLarge.Appearance = appearance45;
            appearance46.Image = global::TALLENEX.Applications.Cam.Properties.Resources.redoSmall;
            buttonTool19.SharedPropsInternal.AppearancesSmall.Appearance = appearance46;
            resources.ApplyResources(buttonTool19.SharedPropsInternal, "buttonTool19.SharedPropsInternal");
            resources.ApplyResources(buttonTool19.SharedProps, "buttonTool19.SharedProps");
            buttonTool19.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance47.Image = global::TALLENEX.Applications.Cam.Properties.Resources.folder24;
            buttonTool21.SharedPropsInternal.AppearancesLarge.Appearance = appearance47;
            appearance48.Image = global::TALLENEX.Applications.Cam.Properties.Resources.folder16;
            buttonTool21.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
            resources.ApplyResources(buttonTool21.SharedPropsInternal, "buttonTool21.SharedPropsInternal");
            resources.ApplyResources(buttonTool21.SharedProps, "buttonTool21.SharedProps");
            buttonTool21.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool19.Checked = true;
            appearance49.Image = global::TALLENEX.Applications.Cam.Properties.Resources.masks24;
            stateButtonTool19.SharedPropsInternal.AppearancesLarge.Appearance = appearance49;
            appearance50.Image = global::TALLENEX.Applications.Cam.Properties.Resources.masks16;
            stateButtonTool19.SharedPropsInternal.AppearancesSmall.Appearance = appearance50;
            resources.ApplyResources(stateButtonTool19.SharedPropsInternal, "stateButtonTool19.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool19.SharedProps, "stateButtonTool19.SharedProps");
            stateButtonTool19.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance51.Image = global::TALLENEX.Applications.Cam.Properties.Resources.sort_descending161;
            stateButtonTool30.SharedPropsInternal.AppearancesLarge.Appearance = appearance51;
            appearance52.Image = global::TALLENEX.Applications.Cam.Properties.Resources.sort_descending16;
            stateButtonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance52;
            resources.ApplyResources(stateButtonTool30.SharedPropsInternal, "stateButtonTool30.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool30.SharedProps, "stateButtonTool30.SharedProps");
            stateButtonTool30.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance53.Image = global::TALLENEX.Applications.Cam.Properties.Resources.REFRESH24;
            buttonTool24.SharedPropsInternal.AppearancesLarge.Appearance = appearance53;
            appearance54.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Refresh16;
            buttonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance54;
            resources.ApplyResources(buttonTool24.SharedPropsInternal, "buttonTool24.SharedPropsInternal");
            resources.ApplyResources(buttonTool24.SharedProps, "buttonTool24.SharedProps");
            buttonTool24.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance55.Image = global::TALLENEX.Applications.Cam.Properties.Resources.REFRESH24;
            buttonTool25.SharedPropsInternal.AppearancesLarge.Appearance = appearance55;
            appearance56.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Refresh16;
            buttonTool25.SharedPropsInternal.AppearancesSmall.Appearance = appearance56;
            resources.ApplyResources(buttonTool25.SharedPropsInternal, "buttonTool25.SharedPropsInternal");
            resources.ApplyResources(buttonTool25.SharedProps, "buttonTool25.SharedProps");
            buttonTool25.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance57.Image = global::TALLENEX.Applications.Cam.Properties.Resources.REFRESH24;
            buttonTool26.SharedPropsInternal.AppearancesLarge.Appearance = appearance57;
            appearance58.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Refresh16;
            buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance58;
            resources.ApplyResources(buttonTool26.SharedPropsInternal, "buttonTool26.SharedPropsInternal");
            resources.ApplyResources(buttonTool26.SharedProps, "buttonTool26.SharedProps");
            buttonTool26.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance59.Image = global::TALLENEX.Applications.Cam.Properties.Resources.NewButton24;
            buttonTool29.SharedPropsInternal.AppearancesLarge.Appearance = appearance59;
            appearance60.Image = global::TALLENEX.Applications.Cam.Properties.Resources.NewButton16;
            buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance60;
            resources.ApplyResources(buttonTool29.SharedPropsInternal, "buttonTool29.SharedPropsInternal");
            buttonTool29.SharedPropsInternal.Visible = false;
            resources.ApplyResources(buttonTool29.SharedProps, "buttonTool29.SharedProps");
            buttonTool29.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool32.OptionSetKey = "UserTools";
            appearance61.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Line24;
            stateButtonTool32.SharedPropsInternal.AppearancesLarge.Appearance = appearance61;
            appearance62.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Line16;
            stateButtonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance62;
            resources.ApplyResources(stateButtonTool32.SharedPropsInternal, "stateButtonTool32.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool32.SharedProps, "stateButtonTool32.SharedProps");
            stateButtonTool32.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance63.Image = global::TALLENEX.Applications.Cam.Properties.Resources.VERTEX24;
            stateButtonTool40.SharedPropsInternal.AppearancesLarge.Appearance = appearance63;
            appearance64.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Vertex16;
            stateButtonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance64;
            resources.ApplyResources(stateButtonTool40.SharedPropsInternal, "stateButtonTool40.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool40.SharedProps, "stateButtonTool40.SharedProps");
            stateButtonTool40.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance65.Image = global::TALLENEX.Applications.Cam.Properties.Resources.INTERSECTION24;
            stateButtonTool41.SharedPropsInternal.AppearancesLarge.Appearance = appearance65;
            appearance66.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Intersection16;
            stateButtonTool41.SharedPropsInternal.AppearancesSmall.Appearance = appearance66;
            resources.ApplyResources(stateButtonTool41.SharedPropsInternal, "stateButtonTool41.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool41.SharedProps, "stateButtonTool41.SharedProps");
            stateButtonTool41.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance67.Image = global::TALLENEX.Applications.Cam.Properties.Resources.PERPENDICULAR24;
            stateButtonTool42.SharedPropsInternal.AppearancesLarge.Appearance = appearance67;
            appearance68.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Perpendicular16;
            stateButtonTool42.SharedPropsInternal.AppearancesSmall.Appearance = appearance68;
            resources.ApplyResources(stateButtonTool42.SharedPropsInternal, "stateButtonTool42.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool42.SharedProps, "stateButtonTool42.SharedProps");
            stateButtonTool42.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance69.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Edge24;
            stateButtonTool43.SharedPropsInternal.AppearancesLarge.Appearance = appearance69;
            appearance70.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Edge16;
            stateButtonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance70;
            resources.ApplyResources(stateButtonTool43.SharedPropsInternal, "stateButtonTool43.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool43.SharedProps, "stateButtonTool43.SharedProps");
            stateButtonTool43.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance71.Image = global::TALLENEX.Applications.Cam.Properties.Resources.MIDPOINT24;
            stateButtonTool44.SharedPropsInternal.AppearancesLarge.Appearance = appearance71;
            appearance72.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Midpoint16;
            stateButtonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance72;
            resources.ApplyResources(stateButtonTool44.SharedPropsInternal, "stateButtonTool44.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool44.SharedProps, "stateButtonTool44.SharedProps");
            stateButtonTool44.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance73.Image = global::TALLENEX.Applications.Cam.Properties.Resources.ALONG24;
            stateButtonTool45.SharedPropsInternal.AppearancesLarge.Appearance = appearance73;
            appearance74.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Along16;
            stateButtonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance74;
            resources.ApplyResources(stateButtonTool45.SharedPropsInternal, "stateButtonTool45.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool45.SharedProps, "stateButtonTool45.SharedProps");
            stateButtonTool45.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance75.Image = global::TALLENEX.Applications.Cam.Properties.Resources.LINT24;
            stateButtonTool46.SharedPropsInternal.AppearancesLarge.Appearance = appearance75;
            appearance76.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Lint16;
            stateButtonTool46.SharedPropsInternal.AppearancesSmall.Appearance = appearance76;
            resources.ApplyResources(stateButtonTool46.SharedPropsInternal, "stateButtonTool46.SharedPropsInternal");
            stateButtonTool46.SharedPropsInternal.Visible = false;
            resources.ApplyResources(stateButtonTool46.SharedProps, "stateButtonTool46.SharedProps");
            stateButtonTool46.ForceApplyResources = "SharedProps|SharedPropsInternal";
            popupGalleryTool2.AllowResizeDropDown = false;
            appearance77.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Rectangle16;
            galleryToolItem1.Settings.Appearance = appearance77;
            resources.ApplyResources(galleryToolItem1, "galleryToolItem1");
            appearance78.Image = global::TALLENEX.Applications.Cam.Properties.Resources.TopLeftCorner16;
            galleryToolItem2.Settings.Appearance = appearance78;
            resources.ApplyResources(galleryToolItem2, "galleryToolItem2");
            appearance79.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DiagonalCorners16;
            galleryToolItem3.Settings.Appearance = appearance79;
            resources.ApplyResources(galleryToolItem3, "galleryToolItem3");
            appearance80.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Corners16;
            galleryToolItem4.Settings.Appearance = appearance80;
            resources.ApplyResources(galleryToolItem4, "galleryToolItem4");
            popupGalleryTool2.ItemsInternal.AddRange(new GalleryToolItem[] {
            galleryToolItem1,
            galleryToolItem2,
            galleryToolItem3,
            galleryToolItem4});
            popupGalleryTool2.ItemStyle = ItemStyle.ImageOnly;
            popupGalleryTool2.PreferredDropDownColumns = 4;
            appearance81.Image = global::TALLENEX.Applications.Cam.Properties.Resources.component24;
            popupGalleryTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance81;
            appearance82.Image = global::TALLENEX.Applications.Cam.Properties.Resources.component16;
            popupGalleryTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance82;
            resources.ApplyResources(popupGalleryTool2.SharedPropsInternal, "popupGalleryTool2.SharedPropsInternal");
            popupGalleryTool2.ShowPreviewInRibbon = false;
            resources.ApplyResources(popupGalleryTool2.SharedProps, "popupGalleryTool2.SharedProps");
            popupGalleryTool2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            popupGalleryTool4.AllowResizeDropDown = false;
            appearance83.Image = resources.GetObject("appearance83.Image");
            galleryToolItem5.Settings.Appearance = appearance83;
            resources.ApplyResources(galleryToolItem5, "galleryToolItem5");
            appearance84.Image = resources.GetObject("appearance84.Image");
            galleryToolItem6.Settings.Appearance = appearance84;
            resources.ApplyResources(galleryToolItem6, "galleryToolItem6");
            popupGalleryTool4.ItemsInternal.AddRange(new GalleryToolItem[] {
            galleryToolItem5,
            galleryToolItem6});
            popupGalleryTool4.ItemStyle = ItemStyle.ImageOnly;
            popupGalleryTool4.PreferredDropDownColumns = 2;
            appearance85.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Cut24;
            popupGalleryTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance85;
            appearance86.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Cut16;
            popupGalleryTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance86;
            resources.ApplyResources(popupGalleryTool4.SharedPropsInternal, "popupGalleryTool4.SharedPropsInternal");
            popupGalleryTool4.ShowPreviewInRibbon = false;
            popupGalleryTool4.ForceApplyResources = "SharedPropsInternal";
            appearance87.Image = resources.GetObject("appearance87.Image");
            stateButtonTool34.SharedPropsInternal.AppearancesLarge.Appearance = appearance87;
            appearance88.Image = resources.GetObject("appearance88.Image");
            stateButtonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance88;
            resources.ApplyResources(stateButtonTool34.SharedPropsInternal, "stateButtonTool34.SharedPropsInternal");
            stateButtonTool34.ForceApplyResources = "SharedPropsInternal";
            stateButtonTool36.OptionSetKey = "UserTools";
            appearance89.Image = global::TALLENEX.Applications.Cam.Properties.Resources.HOLE_ORIGIN24;
            stateButtonTool36.SharedPropsInternal.AppearancesLarge.Appearance = appearance89;
            appearance90.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Hole_origin16;
            stateButtonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance90;
            resources.ApplyResources(stateButtonTool36.SharedPropsInternal, "stateButtonTool36.SharedPropsInternal");
            stateButtonTool36.ForceApplyResources = "SharedPropsInternal";
            appearance91.Image = global::TALLENEX.Applications.Cam.Properties.Resources.HOLE_ORIGIN24;
            stateButtonTool38.SharedPropsInternal.AppearancesLarge.Appearance = appearance91;
            appearance92.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Hole_origin16;
            stateButtonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance92;
            resources.ApplyResources(stateButtonTool38.SharedPropsInternal, "stateButtonTool38.SharedPropsInternal");
            stateButtonTool38.ForceApplyResources = "SharedPropsInternal";
            appearance93.Image = global::TALLENEX.Applications.Cam.Properties.Resources.disk24;
            buttonTool31.SharedPropsInternal.AppearancesLarge.Appearance = appearance93;
            appearance94.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DISK16;
            buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance94;
            resources.ApplyResources(buttonTool31.SharedPropsInternal, "buttonTool31.SharedPropsInternal");
            buttonTool31.ForceApplyResources = "SharedPropsInternal";
            appearance95.Image = global::TALLENEX.Applications.Cam.Properties.Resources.BoxSoftware24;
            buttonTool32.SharedPropsInternal.AppearancesLarge.Appearance = appearance95;
            appearance96.Image = global::TALLENEX.Applications.Cam.Properties.Resources.BoxSoftware16;
            buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance96;
            resources.ApplyResources(buttonTool32.SharedPropsInternal, "buttonTool32.SharedPropsInternal");
            buttonTool32.ForceApplyResources = "SharedPropsInternal";
            stateButtonTool47.OptionSetKey = "UserTools";
            appearance97.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Rotateview24;
            stateButtonTool47.SharedPropsInternal.AppearancesLarge.Appearance = appearance97;
            appearance98.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Rotateview24;
            stateButtonTool47.SharedPropsInternal.AppearancesSmall.Appearance = appearance98;
            resources.ApplyResources(stateButtonTool47.SharedPropsInternal, "stateButtonTool47.SharedPropsInternal");
            stateButtonTool47.ForceApplyResources = "SharedPropsInternal";
            stateButtonTool54.OptionSetKey = "UserTools";
            appearance99.Image = global::TALLENEX.Applications.Cam.Properties.Resources.component16;
            stateButtonTool54.SharedPropsInternal.AppearancesLarge.Appearance = appearance99;
            appearance100.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Cut24;
            stateButtonTool54.SharedPropsInternal.AppearancesSmall.Appearance = appearance100;
            resources.ApplyResources(stateButtonTool54.SharedPropsInternal, "stateButtonTool54.SharedPropsInternal");
            stateButtonTool54.ForceApplyResources = "SharedPropsInternal";
            appearance101.Image = resources.GetObject("appearance101.Image");
            buttonTool35.SharedPropsInternal.AppearancesLarge.Appearance = appearance101;
            appearance102.Image = resources.GetObject("appearance102.Image");
            buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance102;
            resources.ApplyResources(buttonTool35.SharedPropsInternal, "buttonTool35.SharedPropsInternal");
            buttonTool35.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            buttonTool35.SharedPropsInternal.MergeOrder = 20;
            buttonTool35.ForceApplyResources = "SharedPropsInternal";
            this.mToolbarsManager.Tools.AddRange(new ToolBase[] {
            buttonTool3,
            buttonTool4,
            buttonTool6,
            popupControlContainerTool2,
            buttonTool8,
            stateButtonTool3,
            stateButtonTool4,
            stateButtonTool8,
            stateButtonTool9,
            stateButtonTool10,
            stateButtonTool12,
            stateButtonTool14,
            comboBoxTool2,
            stateButtonTool6,
            stateButtonTool18,
            stateButtonTool20,
            textBoxTool2,
            textBoxTool5,
            stateButtonTool22,
            stateButtonTool24,
            buttonTool2,
            buttonTool15,
            stateButtonTool26,
            buttonTool18,
            buttonTool19,
            buttonTool21,
            stateButtonTool19,
            stateButtonTool30,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool29,
            stateButtonTool32,
            stateButtonTool40,
            stateButtonTool41,
            stateButtonTool42,
            stateButtonTool43,
            stateButtonTool44,
            stateButtonTool45,
            stateButtonTool46,
            popupGalleryTool2,
            popupGalleryTool4,
            stateButtonTool34,
            stateButtonTool36,
            stateButtonTool38,
            buttonTool31,
            buttonTool32,
            stateButtonTool47,
            stateButtonTool54,
            buttonTool35});
            this.mToolbarsManager.ToolClick += new ToolClickEventHandler(this.ToolbarsManager_ToolClick);
            // 
            // _BaseForm_Toolbars_Dock_Area_Left
            // 
            this._BaseForm_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 4;
            resources.ApplyResources(this._BaseForm_Toolbars_Dock_Area_Left, "_BaseForm_Toolbars_Dock_Area_Left");
            // 
            // _BaseForm_Toolbars_Dock_Area_Right
            // 
            resources.ApplyResources(this._BaseForm_Toolbars_Dock_Area_Right, "_BaseForm_Toolbars_Dock_Area_Right");
            // 
            // _BaseForm_Toolbars_Dock_Area_Top
            // 
            resources.ApplyResources(this._BaseForm_Toolbars_Dock_Area_Top, "_BaseForm_Toolbars_Dock_Area_Top");
            // 
            // _BaseForm_Toolbars_Dock_Area_Bottom
            // 
            this._BaseForm_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 0;
            resources.ApplyResources(this._BaseForm_Toolbars_Dock_Area_Bottom, "_BaseForm_Toolbars_Dock_Area_Bottom");
            // 
            // mStatusBar
            // 
            resources.ApplyResources(this.mStatusBar, "mStatusBar");
            // 
            // mCamContainerControl
            // 
            resources.ApplyResources(this.mCamContainerControl, "mCamContainerControl");
            this.mCamContainerControl.MeasureToolEnabled = false;
            this.mCamContainerControl.Name = "mCamContainerControl";
            this.mCamContainerControl.ViewOnlyMode = false;
            // 
            // mDesiredLengthTrackBar
            // 
            this.mDesiredLengthTrackBar.LargeChange = 25;
            resources.ApplyResources(this.mDesiredLengthTrackBar, "mDesiredLengthTrackBar");
            this.mDesiredLengthTrackBar.MaxValue = 100;
            this.mDesiredLengthTrackBar.Name = "mDesiredLengthTrackBar";
            this.mDesiredLengthTrackBar.SmallChange = 10;
            this.mDesiredLengthTrackBar.ValueChanged += new System.EventHandler(this.DesiredLengthTrackBar_ValueChanged);
            // 
            // CamForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mDesiredLengthTrackBar);
            this.Controls.Add(this.mCamContainerControl);
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "CamForm";
            this.ShowInTaskbar = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClose);
            this.Shown += new System.EventHandler(this.CamForm_Shown);
            this.Controls.SetChildIndex(this._BaseForm_Toolbars_Dock_Area_Top, 0);
            this.Controls.SetChildIndex(this.mStatusBar, 0);
            this.Controls.SetChildIndex(this._BaseForm_Toolbars_Dock_Area_Bottom, 0);
            this.Controls.SetChildIndex(this._BaseForm_Toolbars_Dock_Area_Right, 0);
            this.Controls.SetChildIndex(this._BaseForm_Toolbars_Dock_Area_Left, 0);
            this.Controls.SetChildIndex(this.mCamContainerControl, 0);
            this.Controls.SetChildIndex(this.mDesiredLengthTrackBar, 0);
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mStatusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDesiredLengthTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

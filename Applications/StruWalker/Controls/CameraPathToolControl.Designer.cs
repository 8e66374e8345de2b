namespace TALLENEX.Applications.StruWalker.Controls
{
    partial class CameraPathToolControl
    {
        /// <summary> 
        /// Designer variable used to keep track of non-visual components. 
        /// </summary>
        private System.ComponentModel.IContainer
            components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraPathToolControl));
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("CameraPathToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreviousKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GotoKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NextKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopAnimation");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlayAnimation");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecordAnimation");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("EditPathToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("InsertKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReplaceKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveKeyFrameUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveKeyFrameDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddKeyFrame");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveKeyFrame");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlayAnimation");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopAnimation");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecordAnimation");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool contextSensitiveMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextSensitiveMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20cs = new Infragistics.Win.UltraWinToolbars.ButtonTool("GotoKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27cs = new Infragistics.Win.UltraWinToolbars.ButtonTool("InsertKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28cs = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReplaceKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29cs = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveKeyFrame");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("InsertKeyFrame");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReplaceKeyFrame");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GotoKeyFrame");
            Infragistics.Win.Appearance appearance8cs = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NextKeyFrame");
            Infragistics.Win.Appearance appearance9cs = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreviousKeyFrame");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveKeyFrameUp");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveKeyFrameDown");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.CameraPathToolControl_Fill_Panel = new System.Windows.Forms.Panel();
            this.mKeyFramesListView = new TALLENEX.Shared.Controls.ACUltraListView();
            this.mAnimationSpeedLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mAnimationSpeedTrackBar = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
            this.mLoopAnimationCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this._CameraPathToolControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.mUltraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._CameraPathToolControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CameraPathToolControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CameraPathToolControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.CameraPathToolControl_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mKeyFramesListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mAnimationSpeedTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLoopAnimationCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUltraToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // CameraPathToolControl_Fill_Panel
            // 
            resources.ApplyResources(this.CameraPathToolControl_Fill_Panel, "CameraPathToolControl_Fill_Panel");
            this.CameraPathToolControl_Fill_Panel.BackColor = System.Drawing.Color.Transparent;
            this.CameraPathToolControl_Fill_Panel.Controls.Add(this.mKeyFramesListView);
            this.CameraPathToolControl_Fill_Panel.Controls.Add(this.mAnimationSpeedLabel);
            this.CameraPathToolControl_Fill_Panel.Controls.Add(this.mAnimationSpeedTrackBar);
            this.CameraPathToolControl_Fill_Panel.Controls.Add(this.mLoopAnimationCheckBox);
            this.CameraPathToolControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.CameraPathToolControl_Fill_Panel.Name = "CameraPathToolControl_Fill_Panel";
            // 
            // mKeyFramesListView
            // 
            resources.ApplyResources(this.mKeyFramesListView, "mKeyFramesListView");
            this.mUltraToolbarsManager.SetContextMenuUltra(this.mKeyFramesListView, "ContextSensitiveMenu");
            appearance8.BackColor = System.Drawing.SystemColors.Highlight;
            appearance8.ForeColor = System.Drawing.Color.White;
            this.mKeyFramesListView.ItemSettings.ActiveAppearance = appearance8;
            this.mKeyFramesListView.ItemSettings.HideSelection = false;
            this.mKeyFramesListView.Name = "mKeyFramesListView";
            this.mKeyFramesListView.ScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.mKeyFramesListView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.mKeyFramesListView.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            this.mKeyFramesListView.ViewSettingsList.MultiColumn = false;
            // 
            // mAnimationSpeedLabel
            // 
            resources.ApplyResources(this.mAnimationSpeedLabel, "mAnimationSpeedLabel");
            appearance9.BackColor = System.Drawing.Color.Transparent;
            this.mAnimationSpeedLabel.Appearance = appearance9;
            this.mAnimationSpeedLabel.Name = "mAnimationSpeedLabel";
            // 
            // mAnimationSpeedTrackBar
            // 
            resources.ApplyResources(this.mAnimationSpeedTrackBar, "mAnimationSpeedTrackBar");
            this.mAnimationSpeedTrackBar.LargeChange = 10;
            this.mAnimationSpeedTrackBar.MaxValue = 100;
            this.mAnimationSpeedTrackBar.Name = "mAnimationSpeedTrackBar";
            this.mAnimationSpeedTrackBar.SmallChange = 5;
            this.mAnimationSpeedTrackBar.TrackClickAction = Infragistics.Win.UltraWinEditors.TrackClickAction.LargeChange;
            this.mAnimationSpeedTrackBar.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.mAnimationSpeedTrackBar.Value = 50;
            this.mAnimationSpeedTrackBar.ValueObject = 50;
            this.mAnimationSpeedTrackBar.ViewStyle = Infragistics.Win.UltraWinEditors.TrackBarViewStyle.Office2007;
            this.mAnimationSpeedTrackBar.ValueChanged += new System.EventHandler(this.AnimationSpeedTrackBar_ValueChanged);
            // 
            // mLoopAnimationCheckBox
            // 
            resources.ApplyResources(this.mLoopAnimationCheckBox, "mLoopAnimationCheckBox");
            this.mLoopAnimationCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mLoopAnimationCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mLoopAnimationCheckBox.BindingColumnName = "";
            this.mLoopAnimationCheckBox.Name = "mLoopAnimationCheckBox";
            this.mLoopAnimationCheckBox.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.mLoopAnimationCheckBox.CheckedChanged += new System.EventHandler(this.LoopAnimationCheckBox_CheckedChanged);
            // 
            // _CameraPathToolControl_Toolbars_Dock_Area_Right
            // 
            this._CameraPathToolControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CameraPathToolControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CameraPathToolControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._CameraPathToolControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._CameraPathToolControl_Toolbars_Dock_Area_Right, "_CameraPathToolControl_Toolbars_Dock_Area_Right");
            this._CameraPathToolControl_Toolbars_Dock_Area_Right.Name = "_CameraPathToolControl_Toolbars_Dock_Area_Right";
            this._CameraPathToolControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // mUltraToolbarsManager
            // 
            this.mUltraToolbarsManager.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.False;
            this.mUltraToolbarsManager.DesignerFlags = 1;
            this.mUltraToolbarsManager.DockWithinContainer = this;
            this.mUltraToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.mUltraToolbarsManager.ShowFullMenusDelay = 500;
            this.mUltraToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 1;
            resources.ApplyResources(buttonTool23.SharedProps, "buttonTool23.SharedProps");
            buttonTool23.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool20.SharedProps, "buttonTool20.SharedProps");
            buttonTool20.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool17.SharedProps, "buttonTool17.SharedProps");
            buttonTool17.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool6.SharedProps, "buttonTool6.SharedProps");
            buttonTool6.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool5.SharedProps, "buttonTool5.SharedProps");
            buttonTool5.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool7.SharedProps, "buttonTool7.SharedProps");
            buttonTool7.ForceApplyResources = "SharedProps";
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool23,
            buttonTool20,
            buttonTool17,
            buttonTool6,
            buttonTool5,
            buttonTool7});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.NoGrabHandle;
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 0;
            resources.ApplyResources(buttonTool26.SharedProps, "buttonTool26.SharedProps");
            buttonTool26.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool27.SharedProps, "buttonTool27.SharedProps");
            buttonTool27.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool28.SharedProps, "buttonTool28.SharedProps");
            buttonTool28.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool29.SharedProps, "buttonTool29.SharedProps");
            buttonTool29.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool30.SharedProps, "buttonTool30.SharedProps");
            buttonTool30.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool31.SharedProps, "buttonTool31.SharedProps");
            buttonTool31.ForceApplyResources = "SharedProps";
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31});
            ultraToolbar2.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar2.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.NoGrabHandle;
            resources.ApplyResources(ultraToolbar2, "ultraToolbar2");
            this.mUltraToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
            appearance1.Image = resources.GetObject("appearance1.Image");
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            resources.ApplyResources(buttonTool2.SharedPropsInternal, "buttonTool2.SharedPropsInternal");
            resources.ApplyResources(buttonTool2.SharedProps, "buttonTool2.SharedProps");
            buttonTool2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance2.Image = resources.GetObject("appearance2.Image");
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            resources.ApplyResources(buttonTool8.SharedPropsInternal, "buttonTool8.SharedPropsInternal");
            buttonTool8.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
            resources.ApplyResources(buttonTool8.SharedProps, "buttonTool8.SharedProps");
            buttonTool8.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance3.Image = resources.GetObject("appearance3.Image");
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            resources.ApplyResources(buttonTool10.SharedPropsInternal, "buttonTool10.SharedPropsInternal");
            resources.ApplyResources(buttonTool10.SharedProps, "buttonTool10.SharedProps");
            buttonTool10.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance4.Image = resources.GetObject("appearance4.Image");
            buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            resources.ApplyResources(buttonTool11.SharedPropsInternal, "buttonTool11.SharedPropsInternal");
            resources.ApplyResources(buttonTool11.SharedProps, "buttonTool11.SharedProps");
            buttonTool11.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance5.Image = resources.GetObject("appearance5.Image");
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            resources.ApplyResources(buttonTool12.SharedPropsInternal, "buttonTool12.SharedPropsInternal");
            buttonTool12.SharedPropsInternal.Enabled = false;
            resources.ApplyResources(buttonTool12.SharedProps, "buttonTool12.SharedProps");
            buttonTool12.ForceApplyResources = "SharedProps|SharedPropsInternal";
            resources.ApplyResources(contextSensitiveMenu.SharedPropsInternal, "popupMenuTool1.SharedPropsInternal");
            contextSensitiveMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool20cs,
            buttonTool27cs,
            buttonTool28cs,
            buttonTool29cs});
            resources.ApplyResources(contextSensitiveMenu.SharedProps, "popupMenuTool1.SharedProps");
            contextSensitiveMenu.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance6.Image = resources.GetObject("appearance6.Image");
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            resources.ApplyResources(buttonTool9.SharedPropsInternal, "buttonTool9.SharedPropsInternal");
            resources.ApplyResources(buttonTool9.SharedProps, "buttonTool9.SharedProps");
            buttonTool9.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance7.Image = resources.GetObject("appearance7.Image");
            buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            resources.ApplyResources(buttonTool13.SharedPropsInternal, "buttonTool13.SharedPropsInternal");
            resources.ApplyResources(buttonTool13.SharedProps, "buttonTool13.SharedProps");
            buttonTool13.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance8cs.Image = resources.GetObject("appearance8.Image");
            buttonTool21.SharedPropsInternal.AppearancesSmall.Appearance = appearance8cs;
            resources.ApplyResources(buttonTool21.SharedPropsInternal, "buttonTool21.SharedPropsInternal");
            resources.ApplyResources(buttonTool21.SharedProps, "buttonTool21.SharedProps");
            buttonTool21.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance9cs.Image = resources.GetObject("appearance9.Image");
            buttonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance9cs;
            resources.ApplyResources(buttonTool24.SharedPropsInternal, "buttonTool24.SharedPropsInternal");
            resources.ApplyResources(buttonTool24.SharedProps, "buttonTool24.SharedProps");
            buttonTool24.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance10.Image = resources.GetObject("appearance10.Image");
            buttonTool25.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            resources.ApplyResources(buttonTool25.SharedPropsInternal, "buttonTool25.SharedPropsInternal");
            resources.ApplyResources(buttonTool25.SharedProps, "buttonTool25.SharedProps");
            buttonTool25.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance11.Image = resources.GetObject("appearance11.Image");
            buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            resources.ApplyResources(buttonTool32.SharedPropsInternal, "buttonTool32.SharedPropsInternal");
            resources.ApplyResources(buttonTool32.SharedProps, "buttonTool32.SharedProps");
            buttonTool32.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance12.Image = resources.GetObject("appearance12.Image");
            buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            resources.ApplyResources(buttonTool33.SharedPropsInternal, "buttonTool33.SharedPropsInternal");
            resources.ApplyResources(buttonTool33.SharedProps, "buttonTool33.SharedProps");
            buttonTool33.ForceApplyResources = "SharedProps|SharedPropsInternal";
            this.mUltraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool8,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            contextSensitiveMenu,
            buttonTool9,
            buttonTool13,
            buttonTool21,
            buttonTool24,
            buttonTool25,
            buttonTool32,
            buttonTool33});
            this.mUltraToolbarsManager.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.mUltraToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.UltraToolbarsManager_ToolClick);
            // 
            // _CameraPathToolControl_Toolbars_Dock_Area_Left
            // 
            this._CameraPathToolControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CameraPathToolControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CameraPathToolControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._CameraPathToolControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._CameraPathToolControl_Toolbars_Dock_Area_Left, "_CameraPathToolControl_Toolbars_Dock_Area_Left");
            this._CameraPathToolControl_Toolbars_Dock_Area_Left.Name = "_CameraPathToolControl_Toolbars_Dock_Area_Left";
            this._CameraPathToolControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // _CameraPathToolControl_Toolbars_Dock_Area_Bottom
            // 
            this._CameraPathToolControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CameraPathToolControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CameraPathToolControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._CameraPathToolControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._CameraPathToolControl_Toolbars_Dock_Area_Bottom, "_CameraPathToolControl_Toolbars_Dock_Area_Bottom");
            this._CameraPathToolControl_Toolbars_Dock_Area_Bottom.Name = "_CameraPathToolControl_Toolbars_Dock_Area_Bottom";
            this._CameraPathToolControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // _CameraPathToolControl_Toolbars_Dock_Area_Top
            // 
            this._CameraPathToolControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CameraPathToolControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CameraPathToolControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._CameraPathToolControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._CameraPathToolControl_Toolbars_Dock_Area_Top, "_CameraPathToolControl_Toolbars_Dock_Area_Top");
            this._CameraPathToolControl_Toolbars_Dock_Area_Top.Name = "_CameraPathToolControl_Toolbars_Dock_Area_Top";
            this._CameraPathToolControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CameraPathToolControl_Fill_Panel);
            this.Controls.Add(this._CameraPathToolControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CameraPathToolControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CameraPathToolControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._CameraPathToolControl_Toolbars_Dock_Area_Top);
            this.Name = "CameraPathToolControl";
            this.CameraPathToolControl_Fill_Panel.ResumeLayout(false);
            this.CameraPathToolControl_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mKeyFramesListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mAnimationSpeedTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLoopAnimationCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUltraToolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mUltraToolbarsManager;
        private System.Windows.Forms.Panel CameraPathToolControl_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CameraPathToolControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CameraPathToolControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CameraPathToolControl_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CameraPathToolControl_Toolbars_Dock_Area_Bottom;
        private TALLENEX.Shared.Controls.ACUltraLabel mAnimationSpeedLabel;
        private Infragistics.Win.UltraWinEditors.UltraTrackBar mAnimationSpeedTrackBar;
        private TALLENEX.Shared.Controls.ACUltraCheckBox mLoopAnimationCheckBox;
        private TALLENEX.Shared.Controls.ACUltraListView mKeyFramesListView;
    }
}

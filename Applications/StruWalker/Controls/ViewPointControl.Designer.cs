namespace TALLENEX.Applications.StruWalker.Controls
{
	partial class ViewPointControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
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
			Infragistics.Win.UltraWinToolbars.UltraToolbar mViewPointToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("mViewPointToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool mAddViewPointButtonMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddViewPoint");
			Infragistics.Win.UltraWinToolbars.ButtonTool mUpdateViewPointButtonMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("UpdateViewPoint");
			Infragistics.Win.UltraWinToolbars.ButtonTool mViewViewPointButtonMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewViewPoint");
			Infragistics.Win.UltraWinToolbars.ButtonTool mDeleteViewPointButtonMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteViewPoint");
			Infragistics.Win.UltraWinToolbars.ButtonTool mResetViewButtonMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetView");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddViewPoint");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UpdateViewPoint");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewViewPoint");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteViewPoint");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetView");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewPointControl));
			this.mViewPointToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.BaseToolControl_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
			this.mModelVPExplorerBar = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			this._BaseToolControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._BaseToolControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._BaseToolControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._BaseToolControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.mViewPointsToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.mViewPointToolbarsManager)).BeginInit();
			this.BaseToolControl_Fill_Panel.ClientArea.SuspendLayout();
			this.BaseToolControl_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mModelVPExplorerBar)).BeginInit();
			this.SuspendLayout();
			// 
			// mViewPointToolbarsManager
			// 
			this.mViewPointToolbarsManager.DesignerFlags = 1;
			this.mViewPointToolbarsManager.DockWithinContainer = this;
			this.mViewPointToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.mViewPointToolbarsManager.ShowFullMenusDelay = 500;
			this.mViewPointToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
			mViewPointToolbar.DockedColumn = 0;
			mViewPointToolbar.DockedRow = 0;
			mViewPointToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mAddViewPointButtonMenu,
            mUpdateViewPointButtonMenu,
            mViewViewPointButtonMenu,
            mDeleteViewPointButtonMenu,
            mResetViewButtonMenu});
			mViewPointToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			resources.ApplyResources(mViewPointToolbar, "ultraToolbar1");
			this.mViewPointToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            mViewPointToolbar});
			this.mViewPointToolbarsManager.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Standard;
			resources.ApplyResources(buttonTool5.SharedPropsInternal, "buttonTool5.SharedPropsInternal");
			buttonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
			buttonTool5.ForceApplyResources = "SharedPropsInternal";
			resources.ApplyResources(buttonTool6.SharedPropsInternal, "buttonTool6.SharedPropsInternal");
			buttonTool6.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
			buttonTool6.ForceApplyResources = "SharedPropsInternal";
			resources.ApplyResources(buttonTool7.SharedPropsInternal, "buttonTool7.SharedPropsInternal");
			buttonTool7.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
			buttonTool7.ForceApplyResources = "SharedPropsInternal";
			resources.ApplyResources(buttonTool8.SharedPropsInternal, "buttonTool8.SharedPropsInternal");
			buttonTool8.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
			buttonTool8.ForceApplyResources = "SharedPropsInternal";
			resources.ApplyResources(buttonTool9.SharedPropsInternal, "buttonTool9.SharedPropsInternal");
			buttonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
			buttonTool9.ForceApplyResources = "SharedPropsInternal";
			this.mViewPointToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9});
			this.mViewPointToolbarsManager.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ViewPointToolbarsManager_BeforeToolbarListDropdown);
			this.mViewPointToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ViewPointToolbarsManager_ToolClick);
			// 
			// BaseToolControl_Fill_Panel
			// 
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
			appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			resources.ApplyResources(appearance11.FontData, "appearance11.FontData");
			appearance11.ImageHAlign = Infragistics.Win.HAlign.Right;
			resources.ApplyResources(appearance11, "appearance11");
			appearance11.ForceApplyResources = "FontData|";
			this.mModelVPExplorerBar.GroupSettings.AppearancesSmall.HeaderAppearance = appearance11;
			this.mModelVPExplorerBar.GroupSettings.BorderStyleItemArea = Infragistics.Win.UIElementBorderStyle.None;
			this.mModelVPExplorerBar.GroupSettings.HeaderButtonStyle = Infragistics.Win.UIElementButtonStyle.VS2005ButtonCaption;
			this.mModelVPExplorerBar.GroupSettings.ItemAreaOuterMargins.Bottom = 0;
			this.mModelVPExplorerBar.GroupSettings.ItemAreaOuterMargins.Left = 0;
			this.mModelVPExplorerBar.GroupSettings.ItemAreaOuterMargins.Right = 0;
			this.mModelVPExplorerBar.GroupSettings.ItemAreaOuterMargins.Top = 0;
			this.mModelVPExplorerBar.GroupSettings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.True;
			this.mModelVPExplorerBar.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
			this.mModelVPExplorerBar.Name = "mModelVPExplorerBar";
			this.mModelVPExplorerBar.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Listbar;
			this.mModelVPExplorerBar.UseLargeGroupHeaderImages = Infragistics.Win.DefaultableBoolean.False;
			this.mModelVPExplorerBar.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.VisualStudio2005;
			this.mModelVPExplorerBar.ActiveGroupChanging += new Infragistics.Win.UltraWinExplorerBar.ActiveGroupChangingEventHandler(this.ModelVPExplorerBar_ActiveGroupChanging);
			// 
			// _BaseToolControl_Toolbars_Dock_Area_Left
			// 
			this._BaseToolControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BaseToolControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BaseToolControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._BaseToolControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Left, "_BaseToolControl_Toolbars_Dock_Area_Left");
			this._BaseToolControl_Toolbars_Dock_Area_Left.Name = "_BaseToolControl_Toolbars_Dock_Area_Left";
			this._BaseToolControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mViewPointToolbarsManager;
			// 
			// _BaseToolControl_Toolbars_Dock_Area_Right
			// 
			this._BaseToolControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BaseToolControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BaseToolControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._BaseToolControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Right, "_BaseToolControl_Toolbars_Dock_Area_Right");
			this._BaseToolControl_Toolbars_Dock_Area_Right.Name = "_BaseToolControl_Toolbars_Dock_Area_Right";
			this._BaseToolControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mViewPointToolbarsManager;
			// 
			// _BaseToolControl_Toolbars_Dock_Area_Top
			// 
			this._BaseToolControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BaseToolControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BaseToolControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._BaseToolControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Top, "_BaseToolControl_Toolbars_Dock_Area_Top");
			this._BaseToolControl_Toolbars_Dock_Area_Top.Name = "_BaseToolControl_Toolbars_Dock_Area_Top";
			this._BaseToolControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mViewPointToolbarsManager;
			// 
			// _BaseToolControl_Toolbars_Dock_Area_Bottom
			// 
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Bottom, "_BaseToolControl_Toolbars_Dock_Area_Bottom");
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.Name = "_BaseToolControl_Toolbars_Dock_Area_Bottom";
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mViewPointToolbarsManager;
			// 
			// mViewPointsToolTipManager
			// 
			resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
			resources.ApplyResources(appearance1, "appearance1");
			appearance1.ForceApplyResources = "FontData|";
			this.mViewPointsToolTipManager.Appearance = appearance1;
			this.mViewPointsToolTipManager.AutoPopDelay = 3000;
			this.mViewPointsToolTipManager.ContainingControl = this;
			this.mViewPointsToolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.BoldText;
			this.mViewPointsToolTipManager.InitialDelay = 200;
			this.mViewPointsToolTipManager.ToolTipTextStyle = Infragistics.Win.ToolTipTextStyle.Formatted;
			// 
			// ViewPointControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.BaseToolControl_Fill_Panel);
			this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Bottom);
			this.Name = "ViewPointControl";
			this.Load += new System.EventHandler(this.ViewPointControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.mViewPointToolbarsManager)).EndInit();
			this.BaseToolControl_Fill_Panel.ClientArea.ResumeLayout(false);
			this.BaseToolControl_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mModelVPExplorerBar)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mViewPointToolbarsManager;
		private Infragistics.Win.Misc.UltraPanel BaseToolControl_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar mModelVPExplorerBar;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager mViewPointsToolTipManager;


	}
}

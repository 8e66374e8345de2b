namespace TALLENEX.Applications.StruWalker.Controls
{
	partial class PartOrderControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Accepted", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Down");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Up");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Insert", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Down");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Up");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Accepted", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Insert", "");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("DependentPart");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartOrderControl));
			this.mToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.BaseToolControl_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
			this.mSplitContainer = new System.Windows.Forms.SplitContainer();
			this.acUltraLabel1 = new TALLENEX.Shared.Controls.ACUltraLabel();
			this.mPartOrderView = new TALLENEX.Shared.Controls.ACUltraTree();
			this.acUltraLabel2 = new TALLENEX.Shared.Controls.ACUltraLabel();
			this.mDependencyView = new TALLENEX.Shared.Controls.ACUltraListView();
			this._BaseToolControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._BaseToolControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._BaseToolControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._BaseToolControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
			this.BaseToolControl_Fill_Panel.ClientArea.SuspendLayout();
			this.BaseToolControl_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mSplitContainer)).BeginInit();
			this.mSplitContainer.Panel1.SuspendLayout();
			this.mSplitContainer.Panel2.SuspendLayout();
			this.mSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mPartOrderView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mDependencyView)).BeginInit();
			this.SuspendLayout();
			// 
			// mToolbarsManager
			// 
			this.mToolbarsManager.DesignerFlags = 1;
			this.mToolbarsManager.DockWithinContainer = this;
			this.mToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.mToolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			stateButtonTool2,
			buttonTool1,
			buttonTool2,
			buttonTool6});
			resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			ultraToolbar2.DockedRow = 0;
			ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			stateButtonTool3,
			buttonTool7});
			resources.ApplyResources(ultraToolbar2, "ultraToolbar2");
			this.mToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			ultraToolbar1,
			ultraToolbar2});
			this.mToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			appearance4.Image = resources.GetObject("appearance4.Image");
			buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
			resources.ApplyResources(buttonTool3.SharedPropsInternal, "buttonTool3.SharedPropsInternal");
			buttonTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool3.ForceApplyResources = "SharedPropsInternal";
			appearance5.Image = resources.GetObject("appearance5.Image");
			buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
			resources.ApplyResources(buttonTool4.SharedPropsInternal, "buttonTool4.SharedPropsInternal");
			buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool4.ForceApplyResources = "SharedPropsInternal";
			resources.ApplyResources(buttonTool5.SharedPropsInternal, "buttonTool5.SharedPropsInternal");
			buttonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool5.ForceApplyResources = "SharedPropsInternal";
			resources.ApplyResources(stateButtonTool1.SharedPropsInternal, "stateButtonTool1.SharedPropsInternal");
			stateButtonTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			stateButtonTool1.ForceApplyResources = "SharedPropsInternal";
			resources.ApplyResources(buttonTool10.SharedPropsInternal, "buttonTool10.SharedPropsInternal");
			buttonTool10.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool10.ForceApplyResources = "SharedPropsInternal";
			resources.ApplyResources(stateButtonTool4.SharedPropsInternal, "stateButtonTool4.SharedPropsInternal");
			stateButtonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			stateButtonTool4.ForceApplyResources = "SharedPropsInternal";
			this.mToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool3,
			buttonTool4,
			buttonTool5,
			stateButtonTool1,
			buttonTool10,
			stateButtonTool4});
			this.mToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarsManager_ToolClick);
			// 
			// BaseToolControl_Fill_Panel
			// 
			// 
			// BaseToolControl_Fill_Panel.ClientArea
			// 
			this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.mSplitContainer);
			this.BaseToolControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.BaseToolControl_Fill_Panel, "BaseToolControl_Fill_Panel");
			this.BaseToolControl_Fill_Panel.Name = "BaseToolControl_Fill_Panel";
			// 
			// mSplitContainer
			// 
			this.mSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.mSplitContainer, "mSplitContainer");
			this.mSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.mSplitContainer.Name = "mSplitContainer";
			// 
			// mSplitContainer.Panel1
			// 
			this.mSplitContainer.Panel1.Controls.Add(this.acUltraLabel1);
			this.mSplitContainer.Panel1.Controls.Add(this.mPartOrderView);
			// 
			// mSplitContainer.Panel2
			// 
			this.mSplitContainer.Panel2.Controls.Add(this.acUltraLabel2);
			this.mSplitContainer.Panel2.Controls.Add(this.mDependencyView);
			// 
			// acUltraLabel1
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			this.acUltraLabel1.Appearance = appearance1;
			resources.ApplyResources(this.acUltraLabel1, "acUltraLabel1");
			this.acUltraLabel1.Name = "acUltraLabel1";
			// 
			// mPartOrderView
			// 
			resources.ApplyResources(this.mPartOrderView, "mPartOrderView");
			this.mPartOrderView.HideSelection = false;
			this.mPartOrderView.Name = "mPartOrderView";
			appearance2.BackColor = System.Drawing.SystemColors.Highlight;
			override1.SelectedNodeAppearance = appearance2;
			this.mPartOrderView.Override = override1;
			scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
			this.mPartOrderView.ScrollBarLook = scrollBarLook1;
			this.mPartOrderView.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
			this.mPartOrderView.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.PartOrderView_AfterSelect);
			// 
			// acUltraLabel2
			// 
			appearance3.BackColor = System.Drawing.Color.Transparent;
			this.acUltraLabel2.Appearance = appearance3;
			resources.ApplyResources(this.acUltraLabel2, "acUltraLabel2");
			this.acUltraLabel2.Name = "acUltraLabel2";
			// 
			// mDependencyView
			// 
			resources.ApplyResources(this.mDependencyView, "mDependencyView");
			this.mDependencyView.ItemSettings.HideSelection = false;
			this.mDependencyView.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
			this.mDependencyView.MainColumn.DataType = typeof(string);
			this.mDependencyView.MainColumn.Text = resources.GetString("mDependencyView.MainColumn.Text");
			this.mDependencyView.MainColumn.Width = 150;
			this.mDependencyView.Name = "mDependencyView";
			this.mDependencyView.ScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
			ultraListViewSubItemColumn1.DataType = typeof(string);
			ultraListViewSubItemColumn1.Key = "DependentPart";
			resources.ApplyResources(ultraListViewSubItemColumn1, "ultraListViewSubItemColumn1");
			this.mDependencyView.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
			ultraListViewSubItemColumn1});
			this.mDependencyView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
			this.mDependencyView.ViewSettingsDetails.FullRowSelect = true;
			this.mDependencyView.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.DependencyView_ItemSelectionChanged);
			// 
			// _BaseToolControl_Toolbars_Dock_Area_Left
			// 
			this._BaseToolControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BaseToolControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BaseToolControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._BaseToolControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Left, "_BaseToolControl_Toolbars_Dock_Area_Left");
			this._BaseToolControl_Toolbars_Dock_Area_Left.Name = "_BaseToolControl_Toolbars_Dock_Area_Left";
			this._BaseToolControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mToolbarsManager;
			// 
			// _BaseToolControl_Toolbars_Dock_Area_Right
			// 
			this._BaseToolControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BaseToolControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BaseToolControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._BaseToolControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Right, "_BaseToolControl_Toolbars_Dock_Area_Right");
			this._BaseToolControl_Toolbars_Dock_Area_Right.Name = "_BaseToolControl_Toolbars_Dock_Area_Right";
			this._BaseToolControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mToolbarsManager;
			// 
			// _BaseToolControl_Toolbars_Dock_Area_Top
			// 
			this._BaseToolControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BaseToolControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BaseToolControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._BaseToolControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Top, "_BaseToolControl_Toolbars_Dock_Area_Top");
			this._BaseToolControl_Toolbars_Dock_Area_Top.Name = "_BaseToolControl_Toolbars_Dock_Area_Top";
			this._BaseToolControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mToolbarsManager;
			// 
			// _BaseToolControl_Toolbars_Dock_Area_Bottom
			// 
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Bottom, "_BaseToolControl_Toolbars_Dock_Area_Bottom");
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.Name = "_BaseToolControl_Toolbars_Dock_Area_Bottom";
			this._BaseToolControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mToolbarsManager;
			// 
			// PartOrderControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.BaseToolControl_Fill_Panel);
			this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Top);
			this.Name = "PartOrderControl";
			((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
			this.BaseToolControl_Fill_Panel.ClientArea.ResumeLayout(false);
			this.BaseToolControl_Fill_Panel.ResumeLayout(false);
			this.mSplitContainer.Panel1.ResumeLayout(false);
			this.mSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mSplitContainer)).EndInit();
			this.mSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mPartOrderView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mDependencyView)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mToolbarsManager;
		private Infragistics.Win.Misc.UltraPanel BaseToolControl_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Top;
		private System.Windows.Forms.SplitContainer mSplitContainer;
		private TALLENEX.Shared.Controls.ACUltraLabel acUltraLabel1;
		private TALLENEX.Shared.Controls.ACUltraTree mPartOrderView;
		private TALLENEX.Shared.Controls.ACUltraLabel acUltraLabel2;
		private TALLENEX.Shared.Controls.ACUltraListView mDependencyView;
	}
}

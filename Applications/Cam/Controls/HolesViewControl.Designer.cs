namespace TALLENEX.Applications.Cam.Controls
{
    partial class HolesViewControl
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
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("GridToolbar");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HolesViewControl));
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("GridOptionsDropDown");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Batch Update");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("GridOptionsDropDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreview");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyToClipboard");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AutoFitColumns", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GroupBy", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FilterColumns", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RowSummaries", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowHideColumns");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetGridLayout");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetSortOrder");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Batch Update");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            this.mHolesGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
            this.mImperialControlContainer = new Infragistics.Win.UltraWinEditors.UltraControlContainerEditor(this.components);
            this.mLengthEditControl = new TALLENEX.Shared.Controls.ACLengthEditControl();
            this.mLengthControl = new TALLENEX.Shared.Controls.ACLengthControl();
            ((System.ComponentModel.ISupportInitialize)(this.mGridOptionsToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mHolesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mImperialControlContainer)).BeginInit();
            this.SuspendLayout();
            // 
            // mGridOptionsToolbarsManager
            // 
            this.mGridOptionsToolbarsManager.DesignerFlags = 0;
            this.mGridOptionsToolbarsManager.MenuSettings.ForceSerialization = true;
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 0;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool2});
            ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            resources.ApplyResources(ultraToolbar2, "ultraToolbar2");
            this.mGridOptionsToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar2});
            this.mGridOptionsToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.mGridOptionsToolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.mGridOptionsToolbarsManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.mGridOptionsToolbarsManager.ToolbarSettings.Appearance = appearance1;
            this.mGridOptionsToolbarsManager.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            resources.ApplyResources(buttonTool1.SharedPropsInternal, "buttonTool1.SharedPropsInternal");
            buttonTool1.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(popupMenuTool1.SharedPropsInternal, "popupMenuTool1.SharedPropsInternal");
            buttonTool5.InstanceProps.IsFirstInGroup = true;
            stateButtonTool1.InstanceProps.IsFirstInGroup = true;
            buttonTool8.InstanceProps.IsFirstInGroup = true;
            buttonTool11.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3,
            stateButtonTool4,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11});
            popupMenuTool1.ForceApplyResources = "SharedPropsInternal";
            this.mGridOptionsToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            popupMenuTool1});
            this.mGridOptionsToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.GridOptionsToolbarsManager_ToolClick);
            // 
            // mHolesGrid
            // 
            this.mHolesGrid.AllowRightClickRowSelection = true;
            this.mHolesGrid.BindingColumnName = null;
            appearance2.BackColor = System.Drawing.Color.White;
            this.mHolesGrid.DisplayLayout.Appearance = appearance2;
            this.mHolesGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.mHolesGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mHolesGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.mHolesGrid.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mHolesGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.mHolesGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mHolesGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mHolesGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.mHolesGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mHolesGrid.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance7.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance7.FontData.Name = resources.GetString("resource.Name");
            appearance7.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints")));
            appearance7.ForeColor = System.Drawing.Color.Black;
            this.mHolesGrid.DisplayLayout.Override.ActiveCellColumnHeaderAppearance = appearance7;
            appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance8.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            this.mHolesGrid.DisplayLayout.Override.ActiveCellRowSelectorAppearance = appearance8;
            this.mHolesGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnTopWithTabRepeat;
            this.mHolesGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.mHolesGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.mHolesGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.mHolesGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.mHolesGrid.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.mHolesGrid.DisplayLayout.Override.CellAppearance = appearance10;
            this.mHolesGrid.DisplayLayout.Override.CellPadding = 0;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.mHolesGrid.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            appearance12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance12.FontData.Name = resources.GetString("resource.Name1");
            appearance12.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints1")));
            appearance12.ForeColor = System.Drawing.Color.Black;
            this.mHolesGrid.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.mHolesGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.mHolesGrid.DisplayLayout.Override.HotTrackHeaderAppearance = appearance7;
            this.mHolesGrid.DisplayLayout.Override.HotTrackRowSelectorAppearance = appearance8;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.mHolesGrid.DisplayLayout.Override.RowAppearance = appearance13;
            appearance14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            this.mHolesGrid.DisplayLayout.Override.RowSelectorAppearance = appearance14;
            this.mHolesGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLight;
            this.mHolesGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance15;
            appearance16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance16.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
            scrollBarLook1.Appearance = appearance16;
            appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance17.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance17.BackColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            scrollBarLook1.ButtonAppearance = appearance17;
            appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance18.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance18.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
            scrollBarLook1.ThumbAppearance = appearance18;
            appearance19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
            appearance19.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
            scrollBarLook1.TrackAppearance = appearance19;
            scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.mHolesGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.mHolesGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.mHolesGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;
            this.mHolesGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            resources.ApplyResources(this.mHolesGrid, "mHolesGrid");
            this.mHolesGrid.EnableEventHandlers = true;
            this.mHolesGrid.ExcludeColumns = null;
            this.mHolesGrid.GridAutoResize = false;
            this.mHolesGrid.GridTranslate = true;
            this.mHolesGrid.InchesDisplayStyle = default(TALLENEX.Shared.Utility.InchDisplayStyle);
            this.mHolesGrid.Name = "mHolesGrid";
            // 
            // mImperialControlContainer
            // 
            this.mImperialControlContainer.ContainingControl = this;
            this.mImperialControlContainer.EditingControl = this.mLengthEditControl;
            this.mImperialControlContainer.EditingControlPropertyName = "LengthString";
            this.mImperialControlContainer.Name = "mImperialControlContainer";
            this.mImperialControlContainer.RenderingControl = this.mLengthControl;
            this.mImperialControlContainer.RenderingControlPropertyName = "LengthString";
            // 
            // mLengthEditControl
            // 
            this.mLengthEditControl.BackColor = System.Drawing.Color.Transparent;
            this.mLengthEditControl.InchDisplayStyle = default(TALLENEX.Shared.Utility.InchDisplayStyle);
            resources.ApplyResources(this.mLengthEditControl, "mLengthEditControl");
            this.mLengthEditControl.Name = "mLengthEditControl";
            // 
            // mLengthControl
            // 
            this.mLengthControl.BackColor = System.Drawing.Color.Transparent;
            this.mLengthControl.InchDisplayStyle = default(TALLENEX.Shared.Utility.InchDisplayStyle);
            this.mLengthControl.LengthString = "";
            resources.ApplyResources(this.mLengthControl, "mLengthControl");
            this.mLengthControl.Name = "mLengthControl";
            // 
            // HolesViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BoundGrid = this.mHolesGrid;
            this.Controls.Add(this.mLengthEditControl);
            this.Controls.Add(this.mLengthControl);
            this.Controls.Add(this.mHolesGrid);
            this.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.Gradient;
            this.Name = "HolesViewControl";
            this.Controls.SetChildIndex(this.mHolesGrid, 0);
            this.Controls.SetChildIndex(this.mLengthControl, 0);
            this.Controls.SetChildIndex(this.mLengthEditControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.mGridOptionsToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mHolesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mImperialControlContainer)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private TALLENEX.Shared.Controls.ACUltraGrid mHolesGrid;
        private Infragistics.Win.UltraWinEditors.UltraControlContainerEditor mImperialControlContainer;
        private TALLENEX.Shared.Controls.ACLengthEditControl mLengthEditControl;
        private TALLENEX.Shared.Controls.ACLengthControl mLengthControl;
    }
}

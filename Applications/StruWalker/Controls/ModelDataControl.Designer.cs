namespace TALLENEX.Applications.StruWalker.Controls
{
    partial class ModelDataControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("View");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelDataControl));
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("All");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Assemblies");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("topAssemblies");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("subAssemblies");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("entities");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("All");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("test");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Assemblies");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("topAssemblies");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("subAssemblies");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("entities");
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
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook2 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.DropDownEditorButton dropDownEditorButton2 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton();
            this.mFileAttributeControl = new FileAttributeControl();
            this.mUltraGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
            this.mFileAttributeTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
            this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.mImperialControlContainerEditor = new Infragistics.Win.UltraWinEditors.UltraControlContainerEditor(this.components);
            this.mLengthEditControl = new TALLENEX.Shared.Controls.ACLengthEditControl();
            this.mLengthControl = new TALLENEX.Shared.Controls.ACLengthControl();
            ((System.ComponentModel.ISupportInitialize)(this.mGridOptionsToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUltraGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFileAttributeTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
            this.ultraExpandableGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mImperialControlContainerEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // mGridOptionsToolbarsManager
            // 
            this.mGridOptionsToolbarsManager.MenuSettings.ForceSerialization = true;
            // 
            // ultraToolbar2
            // 
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 0;
            resources.ApplyResources(popupMenuTool8.SharedProps, "popupMenuTool8.SharedProps");
            popupMenuTool8.ForceApplyResources = "SharedProps";
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool8});
            resources.ApplyResources(ultraToolbar2, "ultraToolbar1");
            this.mGridOptionsToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar2});
            this.mGridOptionsToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.mGridOptionsToolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.mGridOptionsToolbarsManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            appearance21.BackColor = System.Drawing.Color.Transparent;
            this.mGridOptionsToolbarsManager.ToolbarSettings.Appearance = appearance21;
            this.mGridOptionsToolbarsManager.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
            resources.ApplyResources(popupMenuTool7.SharedPropsInternal, "popupMenuTool1.SharedPropsInternal");
            resources.ApplyResources(buttonTool19.SharedProps, "buttonTool14.SharedProps");
            buttonTool19.ForceApplyResources = "SharedProps";
            popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23});
            resources.ApplyResources(popupMenuTool7.SharedProps, "popupMenuTool1.SharedProps");
            popupMenuTool7.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance1.Image = ((object)(resources.GetObject("appearance2.Image")));
            buttonTool8.SharedPropsInternal.AppearancesLarge.Appearance = appearance1;
            appearance2.Image = ((object)(resources.GetObject("appearance3.Image")));
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            resources.ApplyResources(buttonTool8.SharedPropsInternal, "buttonTool8.SharedPropsInternal");
            resources.ApplyResources(buttonTool8.SharedProps, "buttonTool8.SharedProps");
            buttonTool8.ForceApplyResources = "SharedProps|SharedPropsInternal";
            resources.ApplyResources(buttonTool15.SharedPropsInternal, "buttonTool17.SharedPropsInternal");
            buttonTool15.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool16.SharedPropsInternal, "buttonTool22.SharedPropsInternal");
            buttonTool16.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool17.SharedPropsInternal, "buttonTool23.SharedPropsInternal");
            buttonTool17.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool18.SharedPropsInternal, "buttonTool24.SharedPropsInternal");
            buttonTool18.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool14.SharedPropsInternal, "buttonTool25.SharedPropsInternal");
            buttonTool14.ForceApplyResources = "SharedPropsInternal";
            this.mGridOptionsToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool7,
            buttonTool8,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool14});
            this.mGridOptionsToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.GridOptionsToolbarsManager_ToolClick);
            // 
            // mFileAttributeControl
            // 
            this.mFileAttributeControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.mFileAttributeControl, "mFileAttributeControl");
            this.mFileAttributeControl.ContextHelpID = 0;
            this.mFileAttributeControl.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.WorldBlue;
            this.mFileAttributeControl.Name = "mFileAttributeControl";
            this.mFileAttributeControl.TransparentBackground = false;
            this.mFileAttributeControl.FilesChanged += new System.EventHandler(this.FileAttributeControl_FilesChanged);
            // 
            // mUltraGrid
            // 
            this.mUltraGrid.AllowRightClickRowSelection = true;
            resources.ApplyResources(this.mUltraGrid, "mUltraGrid");
            this.mUltraGrid.BindingColumnName = null;
            appearance3.BackColor = System.Drawing.Color.White;
            this.mUltraGrid.DisplayLayout.Appearance = appearance3;
            this.mUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mUltraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.mUltraGrid.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this.mUltraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mUltraGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            this.mUltraGrid.DisplayLayout.MaxBandDepth = 10;
            this.mUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mUltraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance8.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance8.FontData.Name = resources.GetString("resource.Name");
            appearance8.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints")));
            appearance8.ForeColor = System.Drawing.Color.Black;
            this.mUltraGrid.DisplayLayout.Override.ActiveCellColumnHeaderAppearance = appearance8;
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance9.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            this.mUltraGrid.DisplayLayout.Override.ActiveCellRowSelectorAppearance = appearance9;
            this.mUltraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.mUltraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.mUltraGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.mUltraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.mUltraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.mUltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            this.mUltraGrid.DisplayLayout.Override.CardAreaAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.mUltraGrid.DisplayLayout.Override.CellAppearance = appearance11;
            this.mUltraGrid.DisplayLayout.Override.CellPadding = 0;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.mUltraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance13.FontData.Name = resources.GetString("resource.Name1");
            appearance13.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints1")));
            appearance13.ForeColor = System.Drawing.Color.Black;
            this.mUltraGrid.DisplayLayout.Override.HeaderAppearance = appearance13;
            this.mUltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.mUltraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            this.mUltraGrid.DisplayLayout.Override.HotTrackHeaderAppearance = appearance8;
            this.mUltraGrid.DisplayLayout.Override.HotTrackRowSelectorAppearance = appearance9;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this.mUltraGrid.DisplayLayout.Override.RowAppearance = appearance14;
            appearance15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            this.mUltraGrid.DisplayLayout.Override.RowSelectorAppearance = appearance15;
            this.mUltraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.mUltraGrid.DisplayLayout.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.mUltraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLight;
            this.mUltraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance16;
            appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance17.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
            scrollBarLook2.Appearance = appearance17;
            appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance18.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance18.BackColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            scrollBarLook2.ButtonAppearance = appearance18;
            appearance19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance19.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance19.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
            scrollBarLook2.ThumbAppearance = appearance19;
            appearance20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
            appearance20.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
            scrollBarLook2.TrackAppearance = appearance20;
            scrollBarLook2.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.mUltraGrid.DisplayLayout.ScrollBarLook = scrollBarLook2;
            this.mUltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.mUltraGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;
            this.mUltraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.mUltraGrid.EnableEventHandlers = true;
            this.mUltraGrid.ExcludeColumns = null;
            this.mUltraGrid.GridAutoResize = false;
            this.mUltraGrid.GridTranslate = true;
            this.mUltraGrid.InchesDisplayStyle = TALLENEX.Shared.Utility.InchDisplayStyle.Decimal;
            this.mUltraGrid.Name = "mUltraGrid";
            this.mUltraGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.UltraGrid_InitializeRow);
            this.mUltraGrid.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.UltraGrid_AfterRowUpdate);
            this.mUltraGrid.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.UltraGrid_ClickCell);
            this.mUltraGrid.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.UltraGrid_MouseEnterElement);
            this.mUltraGrid.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.UltraGrid_MouseLeaveElement);
            // 
            // mFileAttributeTextBox
            // 
            this.mFileAttributeTextBox.BindingColumnName = "";
            this.mFileAttributeTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            dropDownEditorButton2.Control = this.mFileAttributeControl;
            this.mFileAttributeTextBox.ButtonsRight.Add(dropDownEditorButton2);
            this.mFileAttributeTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            resources.ApplyResources(this.mFileAttributeTextBox, "mFileAttributeTextBox");
            this.mFileAttributeTextBox.IsEmailAddress = false;
            this.mFileAttributeTextBox.Name = "mFileAttributeTextBox";
            this.mFileAttributeTextBox.Watermark = "";
            this.mFileAttributeTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mFileAttributeTextBox.WatermarkItalic = false;
            this.mFileAttributeTextBox.BeforeEditorButtonDropDown += new Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventHandler(this.FileAttributeTextBox_BeforeEditorButtonDropDown);
            // 
            // ultraExpandableGroupBox1
            // 
            this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(0, 0);
            resources.ApplyResources(this.ultraExpandableGroupBox1, "ultraExpandableGroupBox1");
            this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
            resources.ApplyResources(this.ultraExpandableGroupBoxPanel1, "ultraExpandableGroupBoxPanel1");
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            // 
            // mImperialControlContainerEditor
            // 
            this.mImperialControlContainerEditor.ContainingControl = this;
            this.mImperialControlContainerEditor.EditingControl = this.mLengthEditControl;
            this.mImperialControlContainerEditor.EditingControlPropertyName = "LengthString";
            this.mImperialControlContainerEditor.Name = "mImperialControlContainerEditor";
            this.mImperialControlContainerEditor.RenderingControl = this.mLengthControl;
            this.mImperialControlContainerEditor.RenderingControlPropertyName = "LengthString";
            // 
            // mLengthEditControl
            // 
            this.mLengthEditControl.BackColor = System.Drawing.Color.Transparent;
            this.mLengthEditControl.InchDisplayStyle = TALLENEX.Shared.Utility.InchDisplayStyle.Decimal;
            resources.ApplyResources(this.mLengthEditControl, "mLengthEditControl");
            this.mLengthEditControl.Name = "mLengthEditControl";
            // 
            // mLengthControl
            // 
            this.mLengthControl.BackColor = System.Drawing.Color.Transparent;
            this.mLengthControl.InchDisplayStyle = TALLENEX.Shared.Utility.InchDisplayStyle.Decimal;
            this.mLengthControl.LengthString = "";
            resources.ApplyResources(this.mLengthControl, "mLengthControl");
            this.mLengthControl.Name = "mLengthControl";
            // 
            // ModelDataControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BoundGrid = this.mUltraGrid;
            this.Controls.Add(this.mLengthControl);
            this.Controls.Add(this.mLengthEditControl);
            this.Controls.Add(this.mFileAttributeTextBox);
            this.Controls.Add(this.mFileAttributeControl);
            this.Controls.Add(this.mUltraGrid);
            this.Name = "ModelDataControl";
            this.Leave += new System.EventHandler(this.ModelDataControl_Leave);
            this.Controls.SetChildIndex(this.mUltraGrid, 0);
            this.Controls.SetChildIndex(this.mFileAttributeControl, 0);
            this.Controls.SetChildIndex(this.mFileAttributeTextBox, 0);
            this.Controls.SetChildIndex(this.mLengthEditControl, 0);
            this.Controls.SetChildIndex(this.mLengthControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.mGridOptionsToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUltraGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFileAttributeTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
            this.ultraExpandableGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mImperialControlContainerEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TALLENEX.Shared.Controls.ACUltraGrid mUltraGrid;
        private FileAttributeControl mFileAttributeControl;
        private LinkAttributeControl mLinkAttributeControl;
        private TALLENEX.Shared.Controls.ACUltraTextBox mFileAttributeTextBox;
        private TALLENEX.Shared.Controls.ACUltraTextBox mLinkAttributeTextBox;
        private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private Infragistics.Win.UltraWinEditors.UltraControlContainerEditor mImperialControlContainerEditor;
        private Shared.Controls.ACLengthEditControl mLengthEditControl;
        private Shared.Controls.ACLengthControl mLengthControl;
    }
}

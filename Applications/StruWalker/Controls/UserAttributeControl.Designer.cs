#region Using Directives

using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinDataSource;
using TALLENEX.Shared.Controls;

#endregion // Using Directives

namespace TALLENEX.Applications.StruWalker.Controls
{
    partial class UserAttributeControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Infragistics Controls

        #region ACUltraComboEditor mAttributeTypeComboEditor

        private ACUltraComboEditor mAttributeTypeComboEditor;

        #endregion //ACUltraComboEditor mAttributeTypeComboEditor

        #region ACUltraGrid mUserAttributesGrid

        private ACUltraGrid mUserAttributesGrid;

        #endregion //ACUltraGrid mUserAttributesGrid

        #region UltraDataSource mUserAttributesDataSource

        private UltraDataSource mUserAttributesDataSource;

        #endregion //UltraDataSource mUserAttributesDataSource

        #endregion //Infragistics Controls

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region InitializeComponent

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAttributeControl));
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AttributeName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AttributeType");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("AttributeName");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("AttributeType");
            this.mAttributeTypeComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mUserAttributesGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
            this.mUserAttributesDataSource = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeTypeComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUserAttributesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUserAttributesDataSource)).BeginInit();
            this.SuspendLayout();
            // 
            // mAttributeTypeComboEditor
            // 
            this.mAttributeTypeComboEditor.BindingColumnName = null;
            this.mAttributeTypeComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mAttributeTypeComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mAttributeTypeComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.mAttributeTypeComboEditor.LimitToList = true;
            resources.ApplyResources(this.mAttributeTypeComboEditor, "mAttributeTypeComboEditor");
            this.mAttributeTypeComboEditor.Name = "mAttributeTypeComboEditor";
            // 
            // mUserAttributesGrid
            // 
            this.mUserAttributesGrid.AllowRightClickRowSelection = true;
            this.mUserAttributesGrid.BindingColumnName = null;
            this.mUserAttributesGrid.DataMember = null;
            this.mUserAttributesGrid.DataSource = this.mUserAttributesDataSource;
            appearance30.BackColor = System.Drawing.Color.White;
            this.mUserAttributesGrid.DisplayLayout.Appearance = appearance30;
            this.mUserAttributesGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            resources.ApplyResources(ultraGridColumn1.Header, "ultraGridColumn1.Header");
            ultraGridColumn1.Header.Tag = "Attribute Name";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 119;
            ultraGridColumn1.ForceApplyResources = "Header";
            ultraGridColumn2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            resources.ApplyResources(appearance45, "appearance15");
            appearance45.ForceApplyResources = "";
            ultraGridColumn2.CellAppearance = appearance45;
            ultraGridColumn2.EditorComponent = this.mAttributeTypeComboEditor;
            resources.ApplyResources(ultraGridColumn2.Header, "ultraGridColumn2.Header");
            ultraGridColumn2.Header.Tag = "Attribute Type";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGridColumn2.Width = 137;
            ultraGridColumn2.ForceApplyResources = "Header";
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.mUserAttributesGrid.DisplayLayout.BandsSerializer.AddRange(new Infragistics.Win.UltraWinGrid.UltraGridBand[] {
            ultraGridBand1});
            this.mUserAttributesGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mUserAttributesGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance46.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance46.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance46.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance46.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance46.FontData, "appearance4.FontData");
            resources.ApplyResources(appearance46, "appearance4");
            appearance46.ForceApplyResources = "FontData|";
            this.mUserAttributesGrid.DisplayLayout.GroupByBox.Appearance = appearance46;
            appearance47.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance47.FontData, "appearance5.FontData");
            resources.ApplyResources(appearance47, "appearance5");
            appearance47.ForceApplyResources = "FontData|";
            this.mUserAttributesGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance47;
            this.mUserAttributesGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance51.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance51.BackColor2 = System.Drawing.SystemColors.Control;
            appearance51.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance51.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance51.FontData, "appearance6.FontData");
            resources.ApplyResources(appearance51, "appearance6");
            appearance51.ForceApplyResources = "FontData|";
            this.mUserAttributesGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance51;
            this.mUserAttributesGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mUserAttributesGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance52.BackColor = System.Drawing.SystemColors.Window;
            appearance52.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(appearance52.FontData, "appearance7.FontData");
            resources.ApplyResources(appearance52, "appearance7");
            appearance52.ForceApplyResources = "FontData|";
            this.mUserAttributesGrid.DisplayLayout.Override.ActiveCellAppearance = appearance52;
            appearance55.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance55.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance55.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            resources.ApplyResources(appearance55.FontData, "appearance16.FontData");
            appearance55.ForeColor = System.Drawing.Color.Black;
            appearance55.ForceApplyResources = "FontData";
            this.mUserAttributesGrid.DisplayLayout.Override.ActiveCellColumnHeaderAppearance = appearance55;
            appearance56.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance56.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance56.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            this.mUserAttributesGrid.DisplayLayout.Override.ActiveCellRowSelectorAppearance = appearance56;
            appearance58.BackColor = System.Drawing.SystemColors.Highlight;
            appearance58.ForeColor = System.Drawing.SystemColors.HighlightText;
            resources.ApplyResources(appearance58.FontData, "appearance8.FontData");
            resources.ApplyResources(appearance58, "appearance8");
            appearance58.ForceApplyResources = "FontData|";
            this.mUserAttributesGrid.DisplayLayout.Override.ActiveRowAppearance = appearance58;
            this.mUserAttributesGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom;
            this.mUserAttributesGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.mUserAttributesGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.mUserAttributesGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.mUserAttributesGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance39.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance39.FontData, "appearance9.FontData");
            resources.ApplyResources(appearance39, "appearance9");
            appearance39.ForceApplyResources = "FontData|";
            this.mUserAttributesGrid.DisplayLayout.Override.CardAreaAppearance = appearance39;
            appearance31.BorderColor = System.Drawing.Color.Silver;
            appearance31.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            resources.ApplyResources(appearance31.FontData, "appearance10.FontData");
            resources.ApplyResources(appearance31, "appearance10");
            appearance31.ForceApplyResources = "FontData|";
            this.mUserAttributesGrid.DisplayLayout.Override.CellAppearance = appearance31;
            this.mUserAttributesGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.mUserAttributesGrid.DisplayLayout.Override.CellPadding = 0;
            appearance53.BackColor = System.Drawing.SystemColors.Control;
            appearance53.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance53.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance53.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance53.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance53.FontData, "appearance11.FontData");
            resources.ApplyResources(appearance53, "appearance11");
            appearance53.ForceApplyResources = "FontData|";
            this.mUserAttributesGrid.DisplayLayout.Override.GroupByRowAppearance = appearance53;
            appearance57.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            resources.ApplyResources(appearance57.FontData, "appearance18.FontData");
            appearance57.ForeColor = System.Drawing.Color.Black;
            appearance57.ForceApplyResources = "FontData";
            this.mUserAttributesGrid.DisplayLayout.Override.HeaderAppearance = appearance57;
            this.mUserAttributesGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.mUserAttributesGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.mUserAttributesGrid.DisplayLayout.Override.HotTrackHeaderAppearance = appearance55;
            this.mUserAttributesGrid.DisplayLayout.Override.HotTrackRowSelectorAppearance = appearance56;
            appearance59.BackColor = System.Drawing.SystemColors.Window;
            appearance59.BorderColor = System.Drawing.Color.Silver;
            resources.ApplyResources(appearance59.FontData, "appearance13.FontData");
            resources.ApplyResources(appearance59, "appearance13");
            appearance59.ForceApplyResources = "FontData|";
            this.mUserAttributesGrid.DisplayLayout.Override.RowAppearance = appearance59;
            appearance50.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            this.mUserAttributesGrid.DisplayLayout.Override.RowSelectorAppearance = appearance50;
            this.mUserAttributesGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            appearance48.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(appearance48.FontData, "appearance14.FontData");
            resources.ApplyResources(appearance48, "appearance14");
            appearance48.ForceApplyResources = "FontData|";
            this.mUserAttributesGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance48;
            appearance69.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance69.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
            scrollBarLook1.Appearance = appearance69;
            appearance70.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance70.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance70.BackColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            scrollBarLook1.ButtonAppearance = appearance70;
            appearance71.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance71.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance71.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
            scrollBarLook1.ThumbAppearance = appearance71;
            appearance72.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
            appearance72.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
            scrollBarLook1.TrackAppearance = appearance72;
            scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.mUserAttributesGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.mUserAttributesGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.mUserAttributesGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.mUserAttributesGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            resources.ApplyResources(this.mUserAttributesGrid, "mUserAttributesGrid");
            this.mUserAttributesGrid.EnableEventHandlers = true;
            this.mUserAttributesGrid.ExcludeColumns = null;
            this.mUserAttributesGrid.GridTranslate = true;
            this.mUserAttributesGrid.Name = "mUserAttributesGrid";
            // 
            // mUserAttributesDataSource
            // 
            ultraDataColumn1.AllowDBNull = Infragistics.Win.DefaultableBoolean.False;
            ultraDataColumn1.DefaultValue = "";
            ultraDataColumn2.AllowDBNull = Infragistics.Win.DefaultableBoolean.False;
            ultraDataColumn2.DefaultValue = "";
            this.mUserAttributesDataSource.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2});
            this.mUserAttributesDataSource.RowAdding += new Infragistics.Win.UltraWinDataSource.RowAddingEventHandler(this.UserAttributesDataSource_RowAdding);
            this.mUserAttributesDataSource.RowDeleted += new Infragistics.Win.UltraWinDataSource.RowDeletedEventHandler(this.UserAttributesDataSource_RowDeleted);
            this.mUserAttributesDataSource.RowAdded += new Infragistics.Win.UltraWinDataSource.RowAddedEventHandler(this.UserAttributesDataSource_RowAdded);
            this.mUserAttributesDataSource.CellDataUpdating += new Infragistics.Win.UltraWinDataSource.CellDataUpdatingEventHandler(this.UserAttributesDataSource_CellDataUpdating);
            this.mUserAttributesDataSource.RowEndEdit += new Infragistics.Win.UltraWinDataSource.RowEndEditEventHandler(this.UserAttributesDataSource_RowEndEdit);
            // 
            // UserAttributeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mAttributeTypeComboEditor);
            this.Controls.Add(this.mUserAttributesGrid);
            this.Name = "UserAttributeControl";
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeTypeComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUserAttributesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUserAttributesDataSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion //InitializeComponent
    }
}

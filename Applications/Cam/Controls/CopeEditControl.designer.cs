using System;
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.BatchProcessing;
using TALLENEX.DSTV;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using TALLENEX.Applications.Cam.Geometry;
using Infragistics.Win.UltraWinGrid;
using TALLENEX.StruCam;

namespace TALLENEX.Applications.Cam.Controls
{
  partial class CopeEditControl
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
      Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
      Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
      Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
      this.mCopeTypeComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
      this.mUltraGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.mRatholeNotch = new System.Windows.Forms.CheckBox();
      this.mView3DGroupBox = new TALLENEX.Shared.Controls.ACUltraGroupBox();
      this.splitContainer3 = new System.Windows.Forms.SplitContainer();
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this.checkBox2 = new System.Windows.Forms.CheckBox();
      this.mBatchActionGroupBox = new TALLENEX.Shared.Controls.ACUltraGroupBox();
      this.splitContainer2 = new System.Windows.Forms.SplitContainer();
      this.mBatchActionEditButton = new TALLENEX.Shared.Controls.ACUltraButton();
      this.mBatchActionRunButton = new TALLENEX.Shared.Controls.ACUltraButton();
      ((System.ComponentModel.ISupportInitialize)(this.mCopeTypeComboEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mUltraGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mView3DGroupBox)).BeginInit();
      this.mView3DGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
      this.splitContainer3.Panel1.SuspendLayout();
      this.splitContainer3.Panel2.SuspendLayout();
      this.splitContainer3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mBatchActionGroupBox)).BeginInit();
      this.mBatchActionGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      this.SuspendLayout();
      // 
      // mCopeTypeComboEditor
      // 
      this.mCopeTypeComboEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.mCopeTypeComboEditor.AutoSize = false;
      this.mCopeTypeComboEditor.BindingColumnName = null;
      this.mCopeTypeComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      this.mCopeTypeComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      this.mCopeTypeComboEditor.Location = new System.Drawing.Point(3, 3);
      this.mCopeTypeComboEditor.Name = "mCopeTypeComboEditor";
      this.mCopeTypeComboEditor.Size = new System.Drawing.Size(280, 17);
      this.mCopeTypeComboEditor.TabIndex = 2;
      this.mCopeTypeComboEditor.ValueChanged += new System.EventHandler(this.mCopeTypeComboEditor_ValueChanged);
      // 
      // mUltraGrid
      // 
      this.mUltraGrid.AllowRightClickRowSelection = true;
      this.mUltraGrid.BindingColumnName = null;
      appearance31.BackColor = System.Drawing.Color.White;
      this.mUltraGrid.DisplayLayout.Appearance = appearance31;
      this.mUltraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
      ultraGridBand1.ColHeadersVisible = false;
      this.mUltraGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
      this.mUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.mUltraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      appearance32.BackColor = System.Drawing.SystemColors.ActiveBorder;
      appearance32.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance32.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance32.BorderColor = System.Drawing.SystemColors.Window;
      this.mUltraGrid.DisplayLayout.GroupByBox.Appearance = appearance32;
      appearance33.ForeColor = System.Drawing.SystemColors.GrayText;
      this.mUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance33;
      this.mUltraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.mUltraGrid.DisplayLayout.GroupByBox.Hidden = true;
      appearance34.BackColor = System.Drawing.SystemColors.ControlLightLight;
      appearance34.BackColor2 = System.Drawing.SystemColors.Control;
      appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance34.ForeColor = System.Drawing.SystemColors.GrayText;
      this.mUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance34;
      this.mUltraGrid.DisplayLayout.MaxBandDepth = 1;
      this.mUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
      this.mUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
      appearance35.BackColor = System.Drawing.SystemColors.Window;
      appearance35.ForeColor = System.Drawing.SystemColors.ControlText;
      this.mUltraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance35;
      appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
      appearance1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
      appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance1.FontData.Name = "Segoe UI";
      appearance1.FontData.SizeInPoints = 8.25F;
      appearance1.ForeColor = System.Drawing.Color.Black;
      this.mUltraGrid.DisplayLayout.Override.ActiveCellColumnHeaderAppearance = appearance1;
      appearance36.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
      appearance36.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
      appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      this.mUltraGrid.DisplayLayout.Override.ActiveCellRowSelectorAppearance = appearance36;
      this.mUltraGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
      this.mUltraGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
      this.mUltraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
      this.mUltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
      appearance37.BackColor = System.Drawing.SystemColors.Window;
      this.mUltraGrid.DisplayLayout.Override.CardAreaAppearance = appearance37;
      appearance38.BorderColor = System.Drawing.Color.Silver;
      appearance38.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.mUltraGrid.DisplayLayout.Override.CellAppearance = appearance38;
      this.mUltraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
      this.mUltraGrid.DisplayLayout.Override.CellPadding = 0;
      appearance39.BackColor = System.Drawing.SystemColors.Control;
      appearance39.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance39.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
      appearance39.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance39.BorderColor = System.Drawing.SystemColors.Window;
      this.mUltraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance39;
      appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
      appearance5.FontData.Name = "Segoe UI";
      appearance5.FontData.SizeInPoints = 8.25F;
      appearance5.ForeColor = System.Drawing.Color.Black;
      this.mUltraGrid.DisplayLayout.Override.HeaderAppearance = appearance5;
      this.mUltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
      this.mUltraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
      this.mUltraGrid.DisplayLayout.Override.HotTrackHeaderAppearance = appearance1;
      this.mUltraGrid.DisplayLayout.Override.HotTrackRowSelectorAppearance = appearance36;
      appearance40.BackColor = System.Drawing.SystemColors.Window;
      appearance40.BorderColor = System.Drawing.Color.Silver;
      this.mUltraGrid.DisplayLayout.Override.RowAppearance = appearance40;
      appearance24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
      this.mUltraGrid.DisplayLayout.Override.RowSelectorAppearance = appearance24;
      this.mUltraGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
      this.mUltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      this.mUltraGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
      this.mUltraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
      this.mUltraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
      appearance41.BackColor = System.Drawing.SystemColors.ControlLight;
      this.mUltraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance41;
      appearance42.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
      appearance42.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
      scrollBarLook1.Appearance = appearance42;
      appearance43.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
      appearance43.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
      appearance43.BackColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
      scrollBarLook1.ButtonAppearance = appearance43;
      appearance44.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
      appearance44.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
      appearance44.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
      scrollBarLook1.ThumbAppearance = appearance44;
      appearance45.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
      appearance45.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
      scrollBarLook1.TrackAppearance = appearance45;
      scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
      this.mUltraGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
      this.mUltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      this.mUltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.mUltraGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;
      this.mUltraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mUltraGrid.EnableEventHandlers = true;
      this.mUltraGrid.ExcludeColumns = null;
      this.mUltraGrid.Font = new System.Drawing.Font("Segoe UI", 8.25F);
      this.mUltraGrid.GridAutoResize = false;
      this.mUltraGrid.GridTranslate = true;
      this.mUltraGrid.ImeMode = System.Windows.Forms.ImeMode.Disable;
      this.mUltraGrid.InchesDisplayStyle = TALLENEX.Shared.Utility.InchDisplayStyle.FractionRepresentation;
      this.mUltraGrid.Location = new System.Drawing.Point(0, 0);
      this.mUltraGrid.Name = "mUltraGrid";
      this.mUltraGrid.Size = new System.Drawing.Size(286, 268);
      this.mUltraGrid.TabIndex = 3;
      this.mUltraGrid.Text = "acUltraGrid1";
      // 
      // splitContainer1
      // 
      this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.splitContainer1.Location = new System.Drawing.Point(0, 26);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.mRatholeNotch);
      this.splitContainer1.Panel1.Controls.Add(this.mUltraGrid);
      this.splitContainer1.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel1_Paint);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.mView3DGroupBox);
      this.splitContainer1.Panel2.Controls.Add(this.mBatchActionGroupBox);
      this.splitContainer1.Size = new System.Drawing.Size(286, 554);
      this.splitContainer1.SplitterDistance = 268;
      this.splitContainer1.TabIndex = 4;
      // 
      // mRatholeNotch
      // 
      this.mRatholeNotch.BackColor = System.Drawing.Color.White;
      this.mRatholeNotch.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.mRatholeNotch.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.mRatholeNotch.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.mRatholeNotch.Location = new System.Drawing.Point(0, 244);
      this.mRatholeNotch.Name = "mRatholeNotch";
      this.mRatholeNotch.Size = new System.Drawing.Size(286, 24);
      this.mRatholeNotch.TabIndex = 4;
      this.mRatholeNotch.Text = "checkBox3";
      this.mRatholeNotch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.mRatholeNotch.UseVisualStyleBackColor = false;
      this.mRatholeNotch.CheckedChanged += new System.EventHandler(this.RatholeNotch_CheckedChanged);
      this.mRatholeNotch.CheckStateChanged += new System.EventHandler(this.RatholeNotch_CheckedStateChanged);
      // 
      // mView3DGroupBox
      // 
      this.mView3DGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      appearance46.BackColor = System.Drawing.Color.Transparent;
      appearance46.BackColor2 = System.Drawing.Color.Transparent;
      this.mView3DGroupBox.Appearance = appearance46;
      this.mView3DGroupBox.Controls.Add(this.splitContainer3);
      this.mView3DGroupBox.Font = new System.Drawing.Font("Segoe UI", 8.25F);
      appearance47.BackColor = System.Drawing.Color.White;
      this.mView3DGroupBox.HeaderAppearance = appearance47;
      this.mView3DGroupBox.Location = new System.Drawing.Point(0, 187);
      this.mView3DGroupBox.Name = "mView3DGroupBox";
      this.mView3DGroupBox.Size = new System.Drawing.Size(286, 48);
      this.mView3DGroupBox.TabIndex = 6;
      this.mView3DGroupBox.Text = "acUltraGroupBox2";
      this.mView3DGroupBox.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
      // 
      // splitContainer3
      // 
      this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer3.Location = new System.Drawing.Point(3, 19);
      this.splitContainer3.Name = "splitContainer3";
      // 
      // splitContainer3.Panel1
      // 
      this.splitContainer3.Panel1.Controls.Add(this.checkBox1);
      // 
      // splitContainer3.Panel2
      // 
      this.splitContainer3.Panel2.Controls.Add(this.checkBox2);
      this.splitContainer3.Size = new System.Drawing.Size(280, 26);
      this.splitContainer3.SplitterDistance = 133;
      this.splitContainer3.TabIndex = 0;
      // 
      // checkBox1
      // 
      this.checkBox1.AutoSize = true;
      this.checkBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.checkBox1.Location = new System.Drawing.Point(0, 0);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new System.Drawing.Size(133, 26);
      this.checkBox1.TabIndex = 2;
      this.checkBox1.Text = "checkBox1";
      this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.checkBox1.UseVisualStyleBackColor = true;
      // 
      // checkBox2
      // 
      this.checkBox2.AutoSize = true;
      this.checkBox2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.checkBox2.Location = new System.Drawing.Point(0, 0);
      this.checkBox2.Name = "checkBox2";
      this.checkBox2.Size = new System.Drawing.Size(143, 26);
      this.checkBox2.TabIndex = 3;
      this.checkBox2.Text = "checkBox2";
      this.checkBox2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.checkBox2.UseVisualStyleBackColor = true;
      this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged_1);
      // 
      // mBatchActionGroupBox
      // 
      this.mBatchActionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      appearance48.BackColor = System.Drawing.Color.Transparent;
      appearance48.BackColor2 = System.Drawing.Color.Transparent;
      this.mBatchActionGroupBox.Appearance = appearance48;
      this.mBatchActionGroupBox.Controls.Add(this.splitContainer2);
      this.mBatchActionGroupBox.Font = new System.Drawing.Font("Segoe UI", 8.25F);
      appearance49.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.mBatchActionGroupBox.HeaderAppearance = appearance49;
      this.mBatchActionGroupBox.Location = new System.Drawing.Point(0, 231);
      this.mBatchActionGroupBox.Name = "mBatchActionGroupBox";
      this.mBatchActionGroupBox.Size = new System.Drawing.Size(286, 48);
      this.mBatchActionGroupBox.TabIndex = 5;
      this.mBatchActionGroupBox.Text = "acUltraGroupBox1";
      this.mBatchActionGroupBox.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
      this.mBatchActionGroupBox.WrapText = false;
      // 
      // splitContainer2
      // 
      this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer2.Location = new System.Drawing.Point(3, 19);
      this.splitContainer2.Name = "splitContainer2";
      // 
      // splitContainer2.Panel1
      // 
      this.splitContainer2.Panel1.BackColor = System.Drawing.Color.Transparent;
      this.splitContainer2.Panel1.Controls.Add(this.mBatchActionEditButton);
      // 
      // splitContainer2.Panel2
      // 
      this.splitContainer2.Panel2.BackColor = System.Drawing.Color.Transparent;
      this.splitContainer2.Panel2.Controls.Add(this.mBatchActionRunButton);
      this.splitContainer2.Size = new System.Drawing.Size(280, 26);
      this.splitContainer2.SplitterDistance = 132;
      this.splitContainer2.TabIndex = 0;
      // 
      // mBatchActionEditButton
      // 
      this.mBatchActionEditButton.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mBatchActionEditButton.Font = new System.Drawing.Font("Segoe UI", 8.25F);
      this.mBatchActionEditButton.Location = new System.Drawing.Point(0, 0);
      this.mBatchActionEditButton.Name = "mBatchActionEditButton";
      this.mBatchActionEditButton.Size = new System.Drawing.Size(132, 26);
      this.mBatchActionEditButton.TabIndex = 0;
      this.mBatchActionEditButton.Text = "acUltraButton1";
      this.mBatchActionEditButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
      this.mBatchActionEditButton.Click += new System.EventHandler(this.mBatchActionEditButton_Click);
      // 
      // mBatchActionRunButton
      // 
      this.mBatchActionRunButton.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mBatchActionRunButton.Font = new System.Drawing.Font("Segoe UI", 8.25F);
      this.mBatchActionRunButton.Location = new System.Drawing.Point(0, 0);
      this.mBatchActionRunButton.Name = "mBatchActionRunButton";
      this.mBatchActionRunButton.Size = new System.Drawing.Size(144, 26);
      this.mBatchActionRunButton.TabIndex = 0;
      this.mBatchActionRunButton.Text = "acUltraButton2";
      this.mBatchActionRunButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
      this.mBatchActionRunButton.Click += new System.EventHandler(this.mBatchActionRunButton_Click);
      // 
      // CopeEditControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.mCopeTypeComboEditor);
      this.Name = "CopeEditControl";
      this.Size = new System.Drawing.Size(286, 580);
      ((System.ComponentModel.ISupportInitialize)(this.mCopeTypeComboEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mUltraGrid)).EndInit();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.mView3DGroupBox)).EndInit();
      this.mView3DGroupBox.ResumeLayout(false);
      this.splitContainer3.Panel1.ResumeLayout(false);
      this.splitContainer3.Panel1.PerformLayout();
      this.splitContainer3.Panel2.ResumeLayout(false);
      this.splitContainer3.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
      this.splitContainer3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.mBatchActionGroupBox)).EndInit();
      this.mBatchActionGroupBox.ResumeLayout(false);
      this.splitContainer2.Panel1.ResumeLayout(false);
      this.splitContainer2.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
      this.splitContainer2.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private TALLENEX.Shared.Controls.ACUltraComboEditor mCopeTypeComboEditor;
    private TALLENEX.Shared.Controls.ACUltraGrid mUltraGrid;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.CheckBox checkBox2;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.CheckBox mRatholeNotch;
    private TALLENEX.Shared.Controls.ACUltraGroupBox mBatchActionGroupBox;
    private System.Windows.Forms.SplitContainer splitContainer2;
    private TALLENEX.Shared.Controls.ACUltraButton mBatchActionEditButton;
    private TALLENEX.Shared.Controls.ACUltraButton mBatchActionRunButton;
    private TALLENEX.Shared.Controls.ACUltraGroupBox mView3DGroupBox;
    private System.Windows.Forms.SplitContainer splitContainer3;
  }
}

namespace TALLENEX.Applications.StruWalker.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Resources;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.Layout;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinScrollBar;
    using TALLENEX.Shared.Controls;
    using TALLENEX.Shared.Utility;
    using TALLENEX.Applications.StruWalker.Controls.MarkUps;

    public class MarkUpDataControl : BaseToolControl
    {
        public event MarkUpEditMadeEventHandler MarkUpEditMadeEvent;
        public event MarkUpViewEventHandler MarkUpViewEvent;

        public MarkUpDataControl(MarkUp markUp)
        {
            this.InitializeComponent();

            List<MarkUp> markupList = new List<MarkUp>();
            markupList.Add(markUp);
            this.mMarkUp = markUp;
            this.mMarkUpGrid.DataSource = markupList;

            this.mMarkUp.OnMarkUpChanged += new MarkUp.MarkUpChangedEventHandler(mMarkUp_OnMarkUpChanged);

            //mainternance the first row highlight when setting the dataSource
            if (this.mMarkUpGrid.DisplayLayout.Rows.Count > 0)
                this.mMarkUpGrid.DisplayLayout.Rows[0].Appearance.ImageHAlign = HAlign.Center;

            // Setup the Grid
            this.mMarkUpGrid.DisplayLayout.Bands[0].Columns["MarkUpDateTime"].Header.Caption = TALLENEX.Shared.StruCad.StruCadSystemStrings.DateCaption;
            this.mMarkUpGrid.DisplayLayout.Bands[0].Columns["MarkUpDateTime"].CellActivation = Activation.Disabled;
            this.mMarkUpGrid.DisplayLayout.Bands[0].Columns["MarkUpDateTime"].Format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            this.mMarkUpGrid.DisplayLayout.Bands[0].Columns["CreatedBy"].CellActivation = Activation.Disabled;
    
            DisplayReplies();
            this.SetEditorControls();

        }

        void mMarkUp_OnMarkUpChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        public MarkUp MarkUp
        {
            get
            {
                return this.mMarkUp;
            }
        }

        private void SetEditorControls()
        {
            this.mMarkUpGrid.DisplayLayout.Bands[0].Columns["Attachment"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            this.mMarkUpGrid.DisplayLayout.Bands[0].Columns["Attachment"].CellActivation = Activation.ActivateOnly;
            this.mMarkUpGrid.DisplayLayout.Bands[0].Columns["Attachment"].EditorComponent = this.mFileAttributeTextBox;
            this.mStatusDropDown = new UltraDropDown();

            this.Controls.Add(mStatusDropDown);
     
            List<string> statusList = new List<string>();
            foreach (MarkUpStatus s in Enum.GetValues((typeof(MarkUpStatus))))
            {
                statusList.Add(s.ToString());
            }
            this.mStatusDropDown.SetDataBinding(statusList, "");
            this.mMarkUpGrid.DisplayLayout.Bands[0].Columns["Status"].ValueList = this.mStatusDropDown;
        }

        private void mMarkUpGrid_ClickCell(object sender, ClickCellEventArgs e)
        {
            switch (e.Cell.Column.Key)
            {
                case ("Attachment"):
                    if (e.Cell.IsInEditMode == true)
                    {
                        EmbeddableEditorButtonBase editorButton = (EmbeddableEditorButtonBase)e.Cell.EditorResolved;
                        DropDownEditorButton editorButton2 = (DropDownEditorButton)editorButton.ButtonsRight[0];
        
                        editorButton2.DropDown();
                    }
                   
                    break;
                case ("Name"):
                    this.OnMarkUpViewEvent(new EventArgs());
                    break;
                case ("Visible"):
                    if ("True" == e.Cell.Text)
                    {
                        this.mMarkUp.Visible = true;
                    }
                    else
                    {
                        this.mMarkUp.Visible = false;
                    }
                    break;
                case ("Notes"):
                    this.mMarkUp.Notes = (string)e.Cell.Value;
                    break;
                case ("CreatedBy"):
                    this.mMarkUp.CreatedBy = (string)e.Cell.Value;
                    break;
                case ("Status"):
                        this.mMarkUp.Status = (string)e.Cell.Value;
                    break;
                default:
                    break;
            }
            
        }
        private void mMarkUpReplyControl_OnSaveClicked(List<Object> strData)
        {
            MarkUpCommentInfo comment = new MarkUpCommentInfo();
            comment.Guid = Guid.NewGuid().ToString();
            comment.Comment = (string)strData.ElementAt(0);
            comment.Commentor = (string)strData.ElementAt(1);
            comment.CommentDateAndTime = (DateTime)strData.ElementAt(2);

            this.mMarkUp.MarUpReplies.Add(comment);

            DisplayReplies();

        }

        private void DisplayReplies()
        {
            if (this.mMarkUp == null)
                return;

            this.ClearReplies();
            for (int i = 0; i < this.mMarkUp.MarUpReplies.Count; i++)
            {
                this.flowLayoutReply.Controls.Add((Control)this.mMarkUp.MarUpReplies.ElementAt(i).CreateControl(this.flowLayoutReply.Width, 0));
            }      

        }

        private void ClearReplies()
        {
            while (this.flowLayoutReply.Controls.Count > 0)
                this.flowLayoutReply.Controls[0].Dispose();
            this.flowLayoutReply.Controls.Clear();
        }
        private void MarkUpDataControl_Resize(object sender, EventArgs e)
        {
            DisplayReplies();
        }

        void FileAttributeTextBox_BeforeEditorButtonDropDown(object sender, BeforeEditorButtonDropDownEventArgs e)
        {
            if (this.mMarkUpGrid.ActiveCell != null)
            {
                MarkupFileList rawFileList = this.mMarkUpGrid.ActiveCell.Value as MarkupFileList;
                if (rawFileList == null)
                    rawFileList = new MarkupFileList();
                this.mFileAttributeControl.FileListAttribute = rawFileList;
            }
        }
        void FileAttributeControl_FilesChanged(object sender, EventArgs e)
        {
            // Change the cell value to the list
            if (this.mMarkUpGrid.ActiveCell != null)
            {
                if (this.mFileAttributeControl.FileListAttribute.Attachments.Count > 0)
                    this.mMarkUpGrid.ActiveCell.Value = this.mFileAttributeControl.FileListAttribute;
                else
                    this.mMarkUpGrid.ActiveCell.Value = DBNull.Value;
            }
        }
        public void OnMarkUpEditEvent(EventArgs e)
        {
            if (this.MarkUpEditMadeEvent != null)
            {
                this.MarkUpEditMadeEvent(this, e);
            }
        }

        public void OnMarkUpViewEvent(EventArgs e)
        {
            if (this.MarkUpViewEvent != null)
            {
                this.MarkUpViewEvent(this, e);
            }
        }

        public void RefreshData()
        {
            if (this.mMarkUpGrid.DisplayLayout.Rows.Count > 0)
                this.mMarkUpGrid.DisplayLayout.Rows[0].Refresh(RefreshRow.FireInitializeRow);
        }

        public void UpdateData(MarkUp markup)
        {
            List<MarkUp> markupList = new List<MarkUp>();
            markupList.Add(markup);
            this.mMarkUp = markup;
            this.mMarkUpGrid.DataSource = markupList;

            this.mMarkUp.OnMarkUpChanged += new MarkUp.MarkUpChangedEventHandler(mMarkUp_OnMarkUpChanged);

            DisplayReplies();
            this.RefreshData();

        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MarkUpDataControl));
            DropDownEditorButton mfileAttrDropDownEditorButton = new DropDownEditorButton();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            UltraGridBand viewpoint_gridBand = new UltraGridBand("ViewPoint", -1);
            UltraGridColumn identifier_gridColumn = new UltraGridColumn("Identifier");
            UltraGridColumn notes_gridColumn = new UltraGridColumn("Notes");
            UltraGridColumn viewpoint_gridColumn = new UltraGridColumn("Viewpoint");
            UltraGridColumn visible_gridColumn = new UltraGridColumn("Visible");
            UltraGridColumn viewpointImage_gridColumn = new UltraGridColumn("ViewPointImage");
            UltraGridColumn modifiedDateTime_gridColumn = new UltraGridColumn("ModifiedDateTime");
            UltraGridColumn overview_gridColumn = new UltraGridColumn("Overview");
            UltraGridColumn parentModelIdentifiers_gridColumn = new UltraGridColumn("ParentModelIdentifiers");
            UltraGridColumn fileAttrAppearance = new UltraGridColumn("Attachment");
            UltraGridColumn mMarkUpDateTime_gridColumn = new UltraGridColumn("MarkUpDateTime", 0);
            UltraGridColumn mCreatedBy_gridColumn = new UltraGridColumn("CreatedBy", 1);
            UltraGridColumn mStatus_gridColumn = new UltraGridColumn("Status", 2);
            UltraGridColumn mstartPosition_gridColumn = new UltraGridColumn("StartPosition", 3);
            UltraGridColumn mEndPosition_gridColumn = new UltraGridColumn("EndPosition", 4);
            UltraGridColumn mmarkupPlane_gridColumn = new UltraGridColumn("MarkUpPlane", 5);
            UltraGridColumn mactiveRedline_gridColumn = new UltraGridColumn("ActiveRedLine", 6);
            UltraGridColumn mentity_gridColumn = new UltraGridColumn("Entity", 7);
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            ScrollBarLook scrollBarLook1 = new ScrollBarLook();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            this.mFileAttributeControl = new MarkupFileAttributeControl();
            this.mFileAttributeTextBox = new ACUltraTextBox();
            this.mMarkUpGrid = new ACUltraGrid();
            this.flowLayoutReply = new System.Windows.Forms.FlowLayoutPanel();
            this.mReplyPanel = new System.Windows.Forms.Panel();
            this.mMarkUpReplyControl = new MarkUpReplyControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.ultraDataSource1 = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.mGridPanel = new System.Windows.Forms.Panel();
            this.mCommentPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.mFileAttributeTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMarkUpGrid)).BeginInit();
            this.mReplyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.mGridPanel.SuspendLayout();
            this.mCommentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mFileAttributeControl
            // 
            this.mFileAttributeControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.mFileAttributeControl, "mFileAttributeControl");
            this.mFileAttributeControl.ContextHelpID = 0;
            this.mFileAttributeControl.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.Default;
            this.mFileAttributeControl.Name = "mFileAttributeControl";
            this.mFileAttributeControl.TransparentBackground = false;
            this.mFileAttributeControl.FilesChanged += new EventHandler(FileAttributeControl_FilesChanged);
            // 
            // mFileAttributeTextBox
            // 
            this.mFileAttributeTextBox.BindingColumnName = "";
            this.mFileAttributeTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;

            mfileAttrDropDownEditorButton.Control = this.mFileAttributeControl;
            this.mFileAttributeTextBox.ButtonsRight.Add(mfileAttrDropDownEditorButton);
            this.mFileAttributeTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            resources.ApplyResources(this.mFileAttributeTextBox, "mFileAttributeTextBox");
            this.mFileAttributeTextBox.IsEmailAddress = false;
            this.mFileAttributeTextBox.Name = "mFileAttributeTextBox";
            this.mFileAttributeTextBox.Watermark = "";
            this.mFileAttributeTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mFileAttributeTextBox.WatermarkItalic = false;
            this.mFileAttributeTextBox.BeforeEditorButtonDropDown += new BeforeEditorButtonDropDownEventHandler(FileAttributeTextBox_BeforeEditorButtonDropDown);           
            // 
            // mMarkUpGrid
            // 
            this.mMarkUpGrid.AllowRightClickRowSelection = true;
            this.mMarkUpGrid.BindingColumnName = null;
            this.mMarkUpGrid.DataMember = null;
            appearance15.BackColor = System.Drawing.Color.White;
            this.mMarkUpGrid.DisplayLayout.Appearance = appearance15;
            this.mMarkUpGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            viewpoint_gridBand.CardSettings.AutoFit = true;
            viewpoint_gridBand.CardSettings.MaxCardAreaCols = 1;
            viewpoint_gridBand.CardSettings.MaxCardAreaRows = 1;
            viewpoint_gridBand.CardSettings.ShowCaption = false;
            viewpoint_gridBand.CardSettings.Style = Infragistics.Win.UltraWinGrid.CardStyle.StandardLabels;
            viewpoint_gridBand.CardView = true;
            
            identifier_gridColumn.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            identifier_gridColumn.Header.VisiblePosition = 0;
            identifier_gridColumn.Hidden = true;
            notes_gridColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            notes_gridColumn.Header.VisiblePosition = 5;
            notes_gridColumn.RowLayoutColumnInfo.LabelPosition = LabelPosition.Left;
            notes_gridColumn.RowLayoutColumnInfo.OriginX = 0;
            notes_gridColumn.RowLayoutColumnInfo.OriginY = 16;
            notes_gridColumn.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(292, 70);
            notes_gridColumn.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(292, 0);
            notes_gridColumn.RowLayoutColumnInfo.SpanX = 4;
            notes_gridColumn.RowLayoutColumnInfo.SpanY = 2;
            viewpoint_gridColumn.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            viewpoint_gridColumn.Header.VisiblePosition = 2;           
            viewpoint_gridColumn.Hidden = true;
            viewpoint_gridColumn.RowLayoutColumnInfo.OriginX = 4;
            viewpoint_gridColumn.RowLayoutColumnInfo.OriginY = 0;
            viewpoint_gridColumn.RowLayoutColumnInfo.SpanX = 2;
            viewpoint_gridColumn.RowLayoutColumnInfo.SpanY = 2;
            visible_gridColumn.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            visible_gridColumn.Header.VisiblePosition = 3;
            visible_gridColumn.RowLayoutColumnInfo.OriginX = 3;
            visible_gridColumn.RowLayoutColumnInfo.OriginY = 12;
            visible_gridColumn.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(154, 0);
            visible_gridColumn.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(154, 0);
            visible_gridColumn.RowLayoutColumnInfo.SpanX = 2;
            visible_gridColumn.RowLayoutColumnInfo.SpanY = 2;
            viewpointImage_gridColumn.Header.VisiblePosition = 1;
            viewpointImage_gridColumn.RowLayoutColumnInfo.LabelPosition = Infragistics.Win.UltraWinGrid.LabelPosition.None;
            viewpointImage_gridColumn.RowLayoutColumnInfo.LabelSpan = 0;
            viewpointImage_gridColumn.RowLayoutColumnInfo.OriginX = 0;
            viewpointImage_gridColumn.RowLayoutColumnInfo.OriginY = 0;
            viewpointImage_gridColumn.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(292, 151);       
            viewpointImage_gridColumn.RowLayoutColumnInfo.SpanX = 4;
            viewpointImage_gridColumn.RowLayoutColumnInfo.SpanY = 10;
            modifiedDateTime_gridColumn.Header.VisiblePosition = 4;
            modifiedDateTime_gridColumn.Hidden = true;
            modifiedDateTime_gridColumn.RowLayoutColumnInfo.LabelPosition = Infragistics.Win.UltraWinGrid.LabelPosition.None;
            modifiedDateTime_gridColumn.RowLayoutColumnInfo.OriginX = 0;
            modifiedDateTime_gridColumn.RowLayoutColumnInfo.OriginY = 0;
            modifiedDateTime_gridColumn.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(159, 21);
            modifiedDateTime_gridColumn.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(101, 0);
            modifiedDateTime_gridColumn.RowLayoutColumnInfo.SpanX = 2;
            modifiedDateTime_gridColumn.RowLayoutColumnInfo.SpanY = 1;
            overview_gridColumn.Header.VisiblePosition = 6;            
            overview_gridColumn.RowLayoutColumnInfo.OriginX = 3;
            overview_gridColumn.RowLayoutColumnInfo.OriginY = 10;
            overview_gridColumn.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(154, 22);
            overview_gridColumn.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(154, 0);
            overview_gridColumn.RowLayoutColumnInfo.SpanX = 2;
            overview_gridColumn.RowLayoutColumnInfo.SpanY = 2;
            parentModelIdentifiers_gridColumn.Header.VisiblePosition = 10;
            parentModelIdentifiers_gridColumn.Hidden = true;
            parentModelIdentifiers_gridColumn.RowLayoutColumnInfo.OriginX = 4;
            parentModelIdentifiers_gridColumn.RowLayoutColumnInfo.OriginY = 0;
            parentModelIdentifiers_gridColumn.RowLayoutColumnInfo.SpanX = 2;
            parentModelIdentifiers_gridColumn.RowLayoutColumnInfo.SpanY = 2;
            fileAttrAppearance.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            fileAttrAppearance.EditorComponent = this.mFileAttributeTextBox;
            fileAttrAppearance.Header.VisiblePosition = 7;
            fileAttrAppearance.MinWidth = 99;
            fileAttrAppearance.RowLayoutColumnInfo.OriginX = 1;
            fileAttrAppearance.RowLayoutColumnInfo.OriginY = 12;
            fileAttrAppearance.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(138, 0);
            fileAttrAppearance.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(138, 0);
            fileAttrAppearance.RowLayoutColumnInfo.SpanX = 2;
            fileAttrAppearance.RowLayoutColumnInfo.SpanY = 2;
            mMarkUpDateTime_gridColumn.Header.VisiblePosition = 8;
            mMarkUpDateTime_gridColumn.RowLayoutColumnInfo.OriginX = 1;
            mMarkUpDateTime_gridColumn.RowLayoutColumnInfo.OriginY = 10;
            mMarkUpDateTime_gridColumn.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(138, 21);
            mMarkUpDateTime_gridColumn.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(138, 0);
            mMarkUpDateTime_gridColumn.RowLayoutColumnInfo.SpanX = 1;
            mMarkUpDateTime_gridColumn.RowLayoutColumnInfo.SpanY = 2;
            mCreatedBy_gridColumn.Header.VisiblePosition = 9;
            mCreatedBy_gridColumn.RowLayoutColumnInfo.OriginX = 2;
            mCreatedBy_gridColumn.RowLayoutColumnInfo.OriginY = 14;
            mCreatedBy_gridColumn.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(154, 0);
            mCreatedBy_gridColumn.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(154, 0);
            mCreatedBy_gridColumn.RowLayoutColumnInfo.SpanX = 2;
            mCreatedBy_gridColumn.RowLayoutColumnInfo.SpanY = 2;
            mStatus_gridColumn.Header.VisiblePosition = 11;
            mStatus_gridColumn.RowLayoutColumnInfo.OriginX = 0;
            mStatus_gridColumn.RowLayoutColumnInfo.OriginY = 14;
            mStatus_gridColumn.RowLayoutColumnInfo.SpanX = 2;
            mStatus_gridColumn.RowLayoutColumnInfo.SpanY = 2;
            mstartPosition_gridColumn.Header.VisiblePosition = 12;
            mstartPosition_gridColumn.Hidden = true;
            mEndPosition_gridColumn.Header.VisiblePosition = 13;
            mEndPosition_gridColumn.Hidden = true;
            mmarkupPlane_gridColumn.Header.VisiblePosition = 14;
            mmarkupPlane_gridColumn.Hidden = true;
            mactiveRedline_gridColumn.Header.VisiblePosition = 15;
            mactiveRedline_gridColumn.Hidden = true;
            mentity_gridColumn.Header.VisiblePosition = 16;
            mentity_gridColumn.Hidden = true;
            viewpoint_gridBand.Columns.AddRange(new object[] {           
            identifier_gridColumn,
            notes_gridColumn,
            viewpoint_gridColumn,
            visible_gridColumn,
            viewpointImage_gridColumn,
            modifiedDateTime_gridColumn,
            overview_gridColumn,
            parentModelIdentifiers_gridColumn,
            fileAttrAppearance,
            mMarkUpDateTime_gridColumn,
            mCreatedBy_gridColumn,
            mStatus_gridColumn,
            mstartPosition_gridColumn,
            mEndPosition_gridColumn,
            mmarkupPlane_gridColumn,
            mactiveRedline_gridColumn,
            mentity_gridColumn});            
            viewpoint_gridBand.GroupHeadersVisible = false;       
            viewpoint_gridBand.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            viewpoint_gridBand.Override.AllowRowLayoutCellSpanSizing = GridBagLayoutAllowSpanSizing.Both;
            viewpoint_gridBand.RowLayoutLabelPosition = Infragistics.Win.UltraWinGrid.LabelPosition.Left;
            viewpoint_gridBand.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.GroupLayout;
            this.mMarkUpGrid.DisplayLayout.BandsSerializer.Add(viewpoint_gridBand);
            this.mMarkUpGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance5.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.FontData.Name = resources.GetString("resource.Name");
            appearance5.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints")));
            appearance5.ForeColor = System.Drawing.Color.Black;
            this.mMarkUpGrid.DisplayLayout.Override.ActiveCellColumnHeaderAppearance = appearance5;
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance10.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            this.mMarkUpGrid.DisplayLayout.Override.ActiveCellRowSelectorAppearance = appearance10;
            appearance12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance12.FontData.Name = resources.GetString("resource.Name1");
            appearance12.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints1")));
            appearance12.ForeColor = System.Drawing.Color.Black;
            this.mMarkUpGrid.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.mMarkUpGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance13.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance13.FontData.Name = resources.GetString("resource.Name2");
            appearance13.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints2")));
            appearance13.ForeColor = System.Drawing.Color.Black;
            this.mMarkUpGrid.DisplayLayout.Override.HotTrackHeaderAppearance = appearance13;
            appearance16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance16.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            this.mMarkUpGrid.DisplayLayout.Override.HotTrackRowSelectorAppearance = appearance16;
            appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            this.mMarkUpGrid.DisplayLayout.Override.RowSelectorAppearance = appearance17;
            appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance18.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
            scrollBarLook1.Appearance = appearance18;
            appearance19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance19.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance19.BackColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            scrollBarLook1.ButtonAppearance = appearance19;
            appearance20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance20.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance20.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
            scrollBarLook1.ThumbAppearance = appearance20;
            appearance21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
            appearance21.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
            scrollBarLook1.TrackAppearance = appearance21;
            scrollBarLook1.ViewStyle = ScrollBarViewStyle.WindowsXP;
            this.mMarkUpGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.mMarkUpGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;
            this.mMarkUpGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            resources.ApplyResources(this.mMarkUpGrid, "mMarkUpGrid");
            this.mMarkUpGrid.EnableEventHandlers = true;
            this.mMarkUpGrid.ExcludeColumns = null;
            this.mMarkUpGrid.GridAutoResize = false;
            this.mMarkUpGrid.GridTranslate = true;
            this.mMarkUpGrid.InchesDisplayStyle = InchDisplayStyle.FeetInches;
            this.mMarkUpGrid.Name = "mMarkUpGrid";
            this.mMarkUpGrid.ClickCell += new ClickCellEventHandler(mMarkUpGrid_ClickCell);
            // 
            // flowLayoutReply
            // 
            resources.ApplyResources(this.flowLayoutReply, "flowLayoutReply");
            this.flowLayoutReply.Name = "flowLayoutReply";
            // 
            // mReplyPanel
            // 
            this.mReplyPanel.Controls.Add(this.mMarkUpReplyControl);
            resources.ApplyResources(this.mReplyPanel, "mReplyPanel");
            this.mReplyPanel.Name = "mReplyPanel";
            // 
            // mMarkUpReplyControl
            // 
            resources.ApplyResources(this.mMarkUpReplyControl, "mMarkUpReplyControl");
            this.mMarkUpReplyControl.Name = "mMarkUpReplyControl";
            this.mMarkUpReplyControl.OnSaveClicked += new MarkUpReplyControl.SaveButtonClickedHandler(mMarkUpReplyControl_OnSaveClicked);
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.mGridPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.mCommentPanel, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // mGridPanel
            // 
            this.mGridPanel.Controls.Add(this.mFileAttributeTextBox);
            this.mGridPanel.Controls.Add(this.mMarkUpGrid);
            this.mGridPanel.Controls.Add(this.mFileAttributeControl);
            resources.ApplyResources(this.mGridPanel, "mGridPanel");
            this.mGridPanel.Name = "mGridPanel";
            // 
            // mCommentPanel
            // 
            this.mCommentPanel.Controls.Add(this.flowLayoutReply);
            this.mCommentPanel.Controls.Add(this.mReplyPanel);
            resources.ApplyResources(this.mCommentPanel, "mCommentPanel");
            this.mCommentPanel.Name = "mCommentPanel";
            // 
            // MarkUpDataControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MarkUpDataControl";
            this.Resize += new EventHandler(MarkUpDataControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.mFileAttributeTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMarkUpGrid)).EndInit();
            this.mReplyPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.mGridPanel.ResumeLayout(false);
            this.mGridPanel.PerformLayout();
            this.mCommentPanel.ResumeLayout(false);
            this.ResumeLayout(false);          
        }

        #endregion

        private UltraDropDown mStatusDropDown;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bindingSource1;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource1;

        private MarkUp mMarkUp;

        private MarkupFileAttributeControl mFileAttributeControl;
        private ACUltraTextBox mFileAttributeTextBox;
        private ACUltraGrid mMarkUpGrid;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutReply;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private System.Windows.Forms.Panel mReplyPanel;
        private MarkUpReplyControl mMarkUpReplyControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel mGridPanel;
        private System.Windows.Forms.Panel mCommentPanel;
    }
}

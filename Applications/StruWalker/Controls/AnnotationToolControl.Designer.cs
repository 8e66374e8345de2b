namespace TALLENEX.Applications.StruWalker.Controls
{
    partial class AnnotationToolControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnnotationToolControl));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("AnnotationToolbar");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Translate");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RestoreOriginal");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditText");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FitView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HideAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RestoreOriginal");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FitView");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HideAll");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowAll");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditText");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextSensitiveMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditText");
            Infragistics.Win.UltraWinToolbars.PopupColorPickerTool popupColorPickerTool2 = new Infragistics.Win.UltraWinToolbars.PopupColorPickerTool("CategoryColour");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FitView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChangeColor");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupColorPickerTool popupColorPickerTool1 = new Infragistics.Win.UltraWinToolbars.PopupColorPickerTool("CategoryColour");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Translate");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ModifyKey");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ModifyKey");
            this.mSourceLanguageComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mDestinationLanguageComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mSourceLanguageLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mDestinationLanguageLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.BaseControl_Fill_Panel = new System.Windows.Forms.Panel();
            this.mAnnotationsTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.mGoogleTranslatePictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this._BaseControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.mToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._BaseControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.mSourceLanguageComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDestinationLanguageComboEditor)).BeginInit();
            this.BaseControl_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mAnnotationsTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // mSourceLanguageComboEditor
            // 
            resources.ApplyResources(this.mSourceLanguageComboEditor, "mSourceLanguageComboEditor");
            this.mSourceLanguageComboEditor.BindingColumnName = null;
            this.mSourceLanguageComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mSourceLanguageComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mSourceLanguageComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.mSourceLanguageComboEditor.Name = "mSourceLanguageComboEditor";
            // 
            // mDestinationLanguageComboEditor
            // 
            resources.ApplyResources(this.mDestinationLanguageComboEditor, "mDestinationLanguageComboEditor");
            this.mDestinationLanguageComboEditor.BindingColumnName = null;
            this.mDestinationLanguageComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mDestinationLanguageComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mDestinationLanguageComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.mDestinationLanguageComboEditor.Name = "mDestinationLanguageComboEditor";
            // 
            // mSourceLanguageLabel
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
            resources.ApplyResources(appearance2, "appearance2");
            appearance2.ForceApplyResources = "FontData|";
            this.mSourceLanguageLabel.Appearance = appearance2;
            resources.ApplyResources(this.mSourceLanguageLabel, "mSourceLanguageLabel");
            this.mSourceLanguageLabel.Name = "mSourceLanguageLabel";
            // 
            // mDestinationLanguageLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
            resources.ApplyResources(appearance1, "appearance1");
            appearance1.ForceApplyResources = "FontData|";
            this.mDestinationLanguageLabel.Appearance = appearance1;
            resources.ApplyResources(this.mDestinationLanguageLabel, "mDestinationLanguageLabel");
            this.mDestinationLanguageLabel.Name = "mDestinationLanguageLabel";
            // 
            // BaseControl_Fill_Panel
            // 
            this.BaseControl_Fill_Panel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.BaseControl_Fill_Panel, "BaseControl_Fill_Panel");
            this.BaseControl_Fill_Panel.Controls.Add(this.mAnnotationsTree);
            this.BaseControl_Fill_Panel.Controls.Add(this.mGoogleTranslatePictureBox);
            this.BaseControl_Fill_Panel.Controls.Add(this.mDestinationLanguageLabel);
            this.BaseControl_Fill_Panel.Controls.Add(this.mSourceLanguageLabel);
            this.BaseControl_Fill_Panel.Controls.Add(this.mDestinationLanguageComboEditor);
            this.BaseControl_Fill_Panel.Controls.Add(this.mSourceLanguageComboEditor);
            this.BaseControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.BaseControl_Fill_Panel.Name = "BaseControl_Fill_Panel";
            // 
            // mAnnotationsTree
            // 
            this.mAnnotationsTree.AllowDrop = true;
            resources.ApplyResources(this.mAnnotationsTree, "mAnnotationsTree");
            this.mToolbarsManager.SetContextMenuUltra(this.mAnnotationsTree, "ContextSensitiveMenu");
            this.mAnnotationsTree.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.WindowsVista;
            this.mAnnotationsTree.HideExpansionIndicators = Infragistics.Win.UltraWinTree.HideExpansionIndicators.Never;
            this.mAnnotationsTree.Name = "mAnnotationsTree";
            this.mAnnotationsTree.NodeConnectorStyle = Infragistics.Win.UltraWinTree.NodeConnectorStyle.None;
            _override1.BorderStyleNode = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            _override1.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.SelectNodeOnly;
            _override1.Multiline = Infragistics.Win.DefaultableBoolean.True;
            _override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Extended;
            _override1.ShowColumns = Infragistics.Win.DefaultableBoolean.False;
            this.mAnnotationsTree.Override = _override1;
            scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.mAnnotationsTree.ScrollBarLook = scrollBarLook1;
            // 
            // mGoogleTranslatePictureBox
            // 
            resources.ApplyResources(this.mGoogleTranslatePictureBox, "mGoogleTranslatePictureBox");
            this.mGoogleTranslatePictureBox.BackColor = System.Drawing.Color.White;
            this.mGoogleTranslatePictureBox.BorderShadowColor = System.Drawing.Color.Empty;
            this.mGoogleTranslatePictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.mGoogleTranslatePictureBox.Image = resources.GetObject("mGoogleTranslatePictureBox.Image");
            this.mGoogleTranslatePictureBox.Name = "mGoogleTranslatePictureBox";
            this.mGoogleTranslatePictureBox.Click += new System.EventHandler(this.GoogleTranslatePictureBox_Click);
            // 
            // _BaseControl_Toolbars_Dock_Area_Left
            // 
            this._BaseControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BaseControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Left, "_BaseControl_Toolbars_Dock_Area_Left");
            this._BaseControl_Toolbars_Dock_Area_Left.Name = "_BaseControl_Toolbars_Dock_Area_Left";
            this._BaseControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mToolbarsManager;
            // 
            // mToolbarsManager
            // 
            this.mToolbarsManager.DesignerFlags = 1;
            this.mToolbarsManager.DockWithinContainer = this;
            this.mToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.mToolbarsManager.ShowFullMenusDelay = 500;
            this.mToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            resources.ApplyResources(buttonTool2.SharedProps, "buttonTool2.SharedProps");
            buttonTool2.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool11.SharedProps, "buttonTool11.SharedProps");
            buttonTool11.ForceApplyResources = "SharedProps";
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            resources.ApplyResources(buttonTool3.SharedProps, "buttonTool3.SharedProps");
            buttonTool3.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool4.SharedProps, "buttonTool4.SharedProps");
            buttonTool4.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool5.SharedProps, "buttonTool5.SharedProps");
            buttonTool5.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool13.SharedProps, "buttonTool13.SharedProps");
            buttonTool13.ForceApplyResources = "SharedProps";
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool2,
            buttonTool2,
            buttonTool11,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool13});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            this.mToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance19.Image = resources.GetObject("appearance19.Image");
            resources.ApplyResources(appearance19.FontData, "appearance19.FontData");
            resources.ApplyResources(appearance19, "appearance19");
            appearance19.ForceApplyResources = "FontData|";
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            resources.ApplyResources(buttonTool7.SharedPropsInternal, "buttonTool7.SharedPropsInternal");
            resources.ApplyResources(buttonTool7.SharedProps, "buttonTool7.SharedProps");
            buttonTool7.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance16.Image = resources.GetObject("appearance16.Image");
            resources.ApplyResources(appearance16.FontData, "appearance16.FontData");
            resources.ApplyResources(appearance16, "appearance16");
            appearance16.ForceApplyResources = "FontData|";
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            resources.ApplyResources(buttonTool8.SharedPropsInternal, "buttonTool8.SharedPropsInternal");
            resources.ApplyResources(buttonTool8.SharedProps, "buttonTool8.SharedProps");
            buttonTool8.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance14.Image = resources.GetObject("appearance14.Image");
            resources.ApplyResources(appearance14.FontData, "appearance14.FontData");
            resources.ApplyResources(appearance14, "appearance14");
            appearance14.ForceApplyResources = "FontData|";
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            resources.ApplyResources(buttonTool9.SharedPropsInternal, "buttonTool9.SharedPropsInternal");
            resources.ApplyResources(buttonTool9.SharedProps, "buttonTool9.SharedProps");
            buttonTool9.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance15.Image = resources.GetObject("appearance15.Image");
            resources.ApplyResources(appearance15.FontData, "appearance15.FontData");
            resources.ApplyResources(appearance15, "appearance15");
            appearance15.ForceApplyResources = "FontData|";
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            resources.ApplyResources(buttonTool10.SharedPropsInternal, "buttonTool10.SharedPropsInternal");
            resources.ApplyResources(buttonTool10.SharedProps, "buttonTool10.SharedProps");
            buttonTool10.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance17.Image = resources.GetObject("appearance17.Image");
            resources.ApplyResources(appearance17.FontData, "appearance17.FontData");
            resources.ApplyResources(appearance17, "appearance17");
            appearance17.ForceApplyResources = "FontData|";
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            resources.ApplyResources(buttonTool12.SharedPropsInternal, "buttonTool12.SharedPropsInternal");
            resources.ApplyResources(buttonTool12.SharedProps, "buttonTool12.SharedProps");
            buttonTool12.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance13.Image = resources.GetObject("appearance13.Image");
            resources.ApplyResources(appearance13.FontData, "appearance13.FontData");
            resources.ApplyResources(appearance13, "appearance13");
            appearance13.ForceApplyResources = "FontData|";
            buttonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            resources.ApplyResources(buttonTool14.SharedPropsInternal, "buttonTool14.SharedPropsInternal");
            resources.ApplyResources(buttonTool14.SharedProps, "buttonTool14.SharedProps");
            buttonTool14.ForceApplyResources = "SharedProps|SharedPropsInternal";
            resources.ApplyResources(popupMenuTool1.SharedPropsInternal, "popupMenuTool1.SharedPropsInternal");
            resources.ApplyResources(popupColorPickerTool2.SharedProps, "popupColorPickerTool2.SharedProps");
            popupColorPickerTool2.ForceApplyResources = "SharedProps";
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15,
            popupColorPickerTool2,
            buttonTool16,
            buttonTool17});
            resources.ApplyResources(popupMenuTool1.SharedProps, "popupMenuTool1.SharedProps");
            popupMenuTool1.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance21.Image = resources.GetObject("appearance21.Image");
            resources.ApplyResources(appearance21.FontData, "appearance21.FontData");
            resources.ApplyResources(appearance21, "appearance21");
            appearance21.ForceApplyResources = "FontData|";
            buttonTool18.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance20.Image = resources.GetObject("appearance20.Image");
            resources.ApplyResources(appearance20.FontData, "appearance20.FontData");
            resources.ApplyResources(appearance20, "appearance20");
            appearance20.ForceApplyResources = "FontData|";
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            resources.ApplyResources(buttonTool18.SharedPropsInternal, "buttonTool18.SharedPropsInternal");
            resources.ApplyResources(buttonTool18.SharedProps, "buttonTool18.SharedProps");
            buttonTool18.ForceApplyResources = "SharedProps|SharedPropsInternal";
            popupColorPickerTool1.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.None;
            appearance22.Image = resources.GetObject("appearance22.Image");
            resources.ApplyResources(appearance22.FontData, "appearance22.FontData");
            resources.ApplyResources(appearance22, "appearance22");
            appearance22.ForceApplyResources = "FontData|";
            popupColorPickerTool1.SharedPropsInternal.AppearancesLarge.Appearance = appearance22;
            appearance23.Image = resources.GetObject("appearance23.Image");
            resources.ApplyResources(appearance23.FontData, "appearance23.FontData");
            resources.ApplyResources(appearance23, "appearance23");
            appearance23.ForceApplyResources = "FontData|";
            popupColorPickerTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
            resources.ApplyResources(popupColorPickerTool1.SharedPropsInternal, "popupColorPickerTool1.SharedPropsInternal");
            resources.ApplyResources(popupColorPickerTool1.SharedProps, "popupColorPickerTool1.SharedProps");
            popupColorPickerTool1.ForceApplyResources = "SharedProps|SharedPropsInternal";
            popupMenuTool3.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            appearance24.Image = resources.GetObject("appearance24.Image");
            resources.ApplyResources(appearance24.FontData, "appearance24.FontData");
            resources.ApplyResources(appearance24, "appearance24");
            appearance24.ForceApplyResources = "FontData|";
            popupMenuTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            resources.ApplyResources(popupMenuTool3.SharedPropsInternal, "popupMenuTool3.SharedPropsInternal");
            popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool19});
            popupMenuTool3.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool20.SharedPropsInternal, "buttonTool20.SharedPropsInternal");
            buttonTool20.ForceApplyResources = "SharedPropsInternal";
            this.mToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool12,
            buttonTool14,
            popupMenuTool1,
            buttonTool18,
            popupColorPickerTool1,
            popupMenuTool3,
            buttonTool20});
            this.mToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarsManager_ToolClick);
            // 
            // _BaseControl_Toolbars_Dock_Area_Right
            // 
            this._BaseControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Right, "_BaseControl_Toolbars_Dock_Area_Right");
            this._BaseControl_Toolbars_Dock_Area_Right.Name = "_BaseControl_Toolbars_Dock_Area_Right";
            this._BaseControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mToolbarsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Top
            // 
            this._BaseControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Top, "_BaseControl_Toolbars_Dock_Area_Top");
            this._BaseControl_Toolbars_Dock_Area_Top.Name = "_BaseControl_Toolbars_Dock_Area_Top";
            this._BaseControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mToolbarsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Bottom
            // 
            this._BaseControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Bottom, "_BaseControl_Toolbars_Dock_Area_Bottom");
            this._BaseControl_Toolbars_Dock_Area_Bottom.Name = "_BaseControl_Toolbars_Dock_Area_Bottom";
            this._BaseControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mToolbarsManager;
            // 
            // AnnotationToolControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BaseControl_Fill_Panel);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Bottom);
            this.Name = "AnnotationToolControl";
            ((System.ComponentModel.ISupportInitialize)(this.mSourceLanguageComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDestinationLanguageComboEditor)).EndInit();
            this.BaseControl_Fill_Panel.ResumeLayout(false);
            this.BaseControl_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mAnnotationsTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private TALLENEX.Shared.Controls.ACUltraComboEditor mSourceLanguageComboEditor;
        private TALLENEX.Shared.Controls.ACUltraComboEditor mDestinationLanguageComboEditor;
        private TALLENEX.Shared.Controls.ACUltraLabel mSourceLanguageLabel;
        private TALLENEX.Shared.Controls.ACUltraLabel mDestinationLanguageLabel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mToolbarsManager;
        private System.Windows.Forms.Panel BaseControl_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinTree.UltraTree mAnnotationsTree;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox mGoogleTranslatePictureBox;
    }
}

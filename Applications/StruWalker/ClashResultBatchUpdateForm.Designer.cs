namespace TALLENEX.Applications.StruWalker
{
  partial class ClashResultBatchUpdateForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private TALLENEX.Shared.Controls.ACUltraButton mCancelButton;
    private TALLENEX.Shared.Controls.ACUltraButton mUpdateButton;
    private TALLENEX.Shared.Controls.ACUltraLabel mStatusLabel;
    private TALLENEX.Shared.Controls.ACUltraComboEditor mStatusComboEditor;
    private TALLENEX.Shared.Controls.ACUltraLabel mAssignedToLabel;
    private TALLENEX.Shared.Controls.ACUltraLabel mNotesLabel;
    private TALLENEX.Shared.Controls.ACUltraTextBox mNotesTextBox;
    private TALLENEX.Shared.Controls.ACUltraTextBox mAssignedToTextBox;
    private TALLENEX.Shared.Controls.ACUltraLabel mVisibleLabel;
    private TALLENEX.Shared.Controls.ACUltraComboEditor mVisibleComboEditor;
    private TALLENEX.Shared.Controls.ACUltraCheckBox mSelectedRowsCheckBox;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClashResultBatchUpdateForm));
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
      this.mUpdateButton = new TALLENEX.Shared.Controls.ACUltraButton();
      this.mStatusLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
      this.mStatusComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
      this.mAssignedToLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
      this.mNotesLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
      this.mNotesTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
      this.mAssignedToTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
      this.mVisibleLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
      this.mVisibleComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
      this.mSelectedRowsCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.mStatusComboEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mNotesTextBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mAssignedToTextBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mVisibleComboEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mSelectedRowsCheckBox)).BeginInit();
      this.SuspendLayout();
      // 
      // mCancelButton
      // 
      resources.ApplyResources(this.mCancelButton, "mCancelButton");
      this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.mCancelButton.Name = "mCancelButton";
      this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
      // 
      // mUpdateButton
      // 
      resources.ApplyResources(this.mUpdateButton, "mUpdateButton");
      this.mUpdateButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.mUpdateButton.Name = "mUpdateButton";
      this.mUpdateButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
      this.mUpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
      // 
      // mStatusLabel
      // 
      appearance4.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
      resources.ApplyResources(appearance4, "appearance4");
      appearance4.ForceApplyResources = "FontData|";
      this.mStatusLabel.Appearance = appearance4;
      resources.ApplyResources(this.mStatusLabel, "mStatusLabel");
      this.mStatusLabel.Name = "mStatusLabel";
      // 
      // mStatusComboEditor
      // 
      resources.ApplyResources(this.mStatusComboEditor, "mStatusComboEditor");
      this.mStatusComboEditor.BindingColumnName = null;
      this.mStatusComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.mStatusComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
      this.mStatusComboEditor.Name = "mStatusComboEditor";
      // 
      // mAssignedToLabel
      // 
      appearance2.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
      resources.ApplyResources(appearance2, "appearance2");
      appearance2.ForceApplyResources = "FontData|";
      this.mAssignedToLabel.Appearance = appearance2;
      resources.ApplyResources(this.mAssignedToLabel, "mAssignedToLabel");
      this.mAssignedToLabel.Name = "mAssignedToLabel";
      // 
      // mNotesLabel
      // 
      appearance3.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
      resources.ApplyResources(appearance3, "appearance3");
      appearance3.ForceApplyResources = "FontData|";
      this.mNotesLabel.Appearance = appearance3;
      resources.ApplyResources(this.mNotesLabel, "mNotesLabel");
      this.mNotesLabel.Name = "mNotesLabel";
      // 
      // mNotesTextBox
      // 
      resources.ApplyResources(this.mNotesTextBox, "mNotesTextBox");
      this.mNotesTextBox.BindingColumnName = "";
      this.mNotesTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.mNotesTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
      this.mNotesTextBox.IsEmailAddress = false;
      this.mNotesTextBox.Name = "mNotesTextBox";
      this.mNotesTextBox.Watermark = "";
      this.mNotesTextBox.WatermarkColor = System.Drawing.Color.Silver;
      this.mNotesTextBox.WatermarkItalic = false;
      // 
      // mAssignedToTextBox
      // 
      resources.ApplyResources(this.mAssignedToTextBox, "mAssignedToTextBox");
      this.mAssignedToTextBox.BindingColumnName = "";
      this.mAssignedToTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.mAssignedToTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
      this.mAssignedToTextBox.IsEmailAddress = false;
      this.mAssignedToTextBox.Name = "mAssignedToTextBox";
      this.mAssignedToTextBox.Watermark = "";
      this.mAssignedToTextBox.WatermarkColor = System.Drawing.Color.Silver;
      this.mAssignedToTextBox.WatermarkItalic = false;
      // 
      // mVisibleLabel
      // 
      appearance1.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
      resources.ApplyResources(appearance1, "appearance1");
      appearance1.ForceApplyResources = "FontData|";
      this.mVisibleLabel.Appearance = appearance1;
      resources.ApplyResources(this.mVisibleLabel, "mVisibleLabel");
      this.mVisibleLabel.Name = "mVisibleLabel";
      // 
      // mVisibleComboEditor
      // 
      resources.ApplyResources(this.mVisibleComboEditor, "mVisibleComboEditor");
      this.mVisibleComboEditor.BindingColumnName = null;
      this.mVisibleComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.mVisibleComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
      this.mVisibleComboEditor.Name = "mVisibleComboEditor";
      // 
      // mSelectedRowsCheckBox
      // 
      resources.ApplyResources(this.mSelectedRowsCheckBox, "mSelectedRowsCheckBox");
      this.mSelectedRowsCheckBox.BackColor = System.Drawing.Color.Transparent;
      this.mSelectedRowsCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
      this.mSelectedRowsCheckBox.BindingColumnName = "";
      this.mSelectedRowsCheckBox.Checked = true;
      this.mSelectedRowsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.mSelectedRowsCheckBox.Name = "mSelectedRowsCheckBox";
      // 
      // ClashResultBatchUpdateForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mSelectedRowsCheckBox);
      this.Controls.Add(this.mVisibleComboEditor);
      this.Controls.Add(this.mAssignedToTextBox);
      this.Controls.Add(this.mNotesTextBox);
      this.Controls.Add(this.mStatusComboEditor);
      this.Controls.Add(this.mVisibleLabel);
      this.Controls.Add(this.mNotesLabel);
      this.Controls.Add(this.mAssignedToLabel);
      this.Controls.Add(this.mStatusLabel);
      this.Controls.Add(this.mUpdateButton);
      this.Controls.Add(this.mCancelButton);
      this.Name = "ClashResultBatchUpdateForm";
      this.ShowInTaskbar = true;
      ((System.ComponentModel.ISupportInitialize)(this.mStatusComboEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mNotesTextBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mAssignedToTextBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mVisibleComboEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mSelectedRowsCheckBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}

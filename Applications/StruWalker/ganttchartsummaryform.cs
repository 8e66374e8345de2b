/*
 * Shows one dialog in two modes: one to choose the attribute for a new Gantt chart, the other to
 * display the details of an existing chart. Both public constructors chain to the private one so
 * the controls exist before they are filled. The model constructor fills the combo with the
 * model's attribute definitions. The document constructor switches on summary mode and shows the
 * document's values in disabled controls. OKButton_Click closes the dialog with OK only when the
 * chosen mode's conditions hold. After that, callers read the choices back through the properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.StruWalker
{
    public class GanttChartSummaryForm : BaseForm
    {
        #region Constructors (1) 

  private GanttChartSummaryForm()
  {      
    InitializeComponent();
  }

        #endregion Constructors 

    #region Constructors 

  public GanttChartSummaryForm(StruWalkerModel model)
      : this()
  {      
      // This is set only in new-chart mode. In summary mode it stays null, but OKButton_Click
      // never reads it there because the summary check comes first.
      mSelectedModel = model;

    this.Text = StruCadSystemStrings.NewGanttChartCaption;

    PopulateAttributeComboEditor();
  }

  public GanttChartSummaryForm(GanttChartDocument document)
      : this()
  {      
    this.mSummaryMode = true;

    this.Text = StruCadSystemStrings.GanttChartSummaryCaption;

    // The disabled colours are set to white and black so the read-only values look like normal
    // text rather than greyed-out text.
    mAttributeComboEditor.Appearance.BackColorDisabled = Color.White;
    mAttributeComboEditor.Appearance.ForeColorDisabled = Color.Black;
    mAttributeComboEditor.Enabled = false;
    // Only the text is set and no items are added. SelectedAttribute therefore has no selected
    // item to read in this mode.
    mAttributeComboEditor.Text = document.BaseAttribute.Name;

    mCreatedByTextBox.Appearance.BackColorDisabled = Color.White;
    mCreatedByTextBox.Appearance.ForeColorDisabled = Color.Black;
    mCreatedByTextBox.Enabled = false;
    mCreatedByTextBox.Text = document.CreatedBy;

    mDescriptionTextBox.Appearance.BackColorDisabled = Color.White;
    mDescriptionTextBox.Appearance.ForeColorDisabled = Color.Black;
    mDescriptionTextBox.Enabled = false;
    mDescriptionTextBox.Text = document.Description;

    mNotesTextBox.Appearance.BackColorDisabled = Color.White;
    mNotesTextBox.Appearance.ForeColorDisabled = Color.Black;
    mNotesTextBox.Enabled = false;
    mNotesTextBox.Text = document.Notes;
  }

    #endregion Constructors 

    #region Properties (4) 

  public AttributeDefinition SelectedAttribute
  {
    // OKButton_Click reads this only after checking that SelectedIndex is above -1. Each item's
    // data value is the AttributeDefinition that PopulateAttributeComboEditor stored.
    get { return (AttributeDefinition)mAttributeComboEditor.SelectedItem.DataValue; }
  }

  public string CreatedBy
  {
    get { return mCreatedByTextBox.Text; }
  }
  
  public string Description
  {
    get { return mDescriptionTextBox.Text; }
  }

  public string Notes
  {
    get { return mNotesTextBox.Text; }
  }

    #endregion Properties 

    #region Methods (2) 

    // Private Methods (2) 

    private void PopulateAttributeComboEditor()
    {
        // Each item stores the definition itself as its value and shows its name as the caption.
        foreach (AttributeDefinition attribute in mSelectedModel.AttributeDefinitions)
            mAttributeComboEditor.ValueList.ValueListItems.Add(attribute, attribute.Name);
    }

    private void OKButton_Click(object sender, EventArgs e)
  {
    if (mSummaryMode)
    {
      this.DialogResult = DialogResult.OK;
    }
    else if (mAttributeComboEditor.SelectedIndex > -1)
    {
      // A model holds at most one chart per attribute, keyed by the definition. Choosing an
      // attribute that already has a chart asks before going on.
      if (mSelectedModel.GanttCharts.ContainsKey(SelectedAttribute))            
      {
        // Answering No returns without setting DialogResult, so the dialog stays open for another
        // choice. Yes falls through to OK.
        if (MessageBox.Show(
            StruCadSystemStrings.OverwriteExistingChartCaption,
            StruCadSystemStrings.GanttChartExistsCaption,
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Asterisk) == DialogResult.No)
          return;
      }

      this.DialogResult = DialogResult.OK;
    }
    else
    {
        // With no attribute chosen, an information message is shown and the dialog stays open.
        ErrorHandler.Instance.ReportErrorMessageBoxNoLog(StruCadErrorStrings.NoGanttAttributeWarning, null, ErrorHandler.ErrorLevel.Info);
    }
  }

        #endregion Methods 

        #region Fields (13) 

    private IContainer components;
    /// <summary>
    /// This is true only when the form is built from a GanttChartDocument. It makes OK close the
    /// dialog at once.
    /// </summary>
    private bool mSummaryMode;
    private StruWalkerModel mSelectedModel;
    private ACUltraLabel mAttributeLabel;
    private ACUltraLabel mCreatedByLabel;
    private ACUltraLabel mDescriptionLabel;
    private ACUltraLabel mNotesLabel;
    private ACUltraComboEditor mAttributeComboEditor;
    private ACUltraTextBox mCreatedByTextBox;
    private ACUltraTextBox mDescriptionTextBox;
    private ACUltraTextBox mNotesTextBox;
    private ACUltraButton mCancelButton;
    private ACUltraButton mOKButton;

    #endregion Fields 
        #region Methods (1) 

        // Protected Methods (1) 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(GanttChartSummaryForm));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.mAttributeLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mCreatedByLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mDescriptionLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mNotesLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mAttributeComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mCreatedByTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
            this.mDescriptionTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
            this.mNotesTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
            this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mOKButton = new TALLENEX.Shared.Controls.ACUltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mCreatedByTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDescriptionTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mNotesTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mAttributeLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance1, "appearance1");
            resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
            appearance1.ForceApplyResources = "|FontData";
            this.mAttributeLabel.Appearance = appearance1;
            resources.ApplyResources(this.mAttributeLabel, "mAttributeLabel");
            this.mAttributeLabel.Name = "mAttributeLabel";
            // 
            // mCreatedByLabel
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance2, "appearance2");
            resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
            appearance2.ForceApplyResources = "|FontData";
            this.mCreatedByLabel.Appearance = appearance2;
            resources.ApplyResources(this.mCreatedByLabel, "mCreatedByLabel");
            this.mCreatedByLabel.Name = "mCreatedByLabel";
            // 
            // mDescriptionLabel
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance3, "appearance3");
            resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
            appearance3.ForceApplyResources = "|FontData";
            this.mDescriptionLabel.Appearance = appearance3;
            resources.ApplyResources(this.mDescriptionLabel, "mDescriptionLabel");
            this.mDescriptionLabel.Name = "mDescriptionLabel";
            // 
            // mNotesLabel
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance4, "appearance4");
            resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
            appearance4.ForceApplyResources = "|FontData";
            this.mNotesLabel.Appearance = appearance4;
            resources.ApplyResources(this.mNotesLabel, "mNotesLabel");
            this.mNotesLabel.Name = "mNotesLabel";
            // 
            // mAttributeComboEditor
            // 
            resources.ApplyResources(this.mAttributeComboEditor, "mAttributeComboEditor");
            this.mAttributeComboEditor.BindingColumnName = null;
            this.mAttributeComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mAttributeComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mAttributeComboEditor.Name = "mAttributeComboEditor";
            // 
            // mCreatedByTextBox
            // 
            resources.ApplyResources(this.mCreatedByTextBox, "mCreatedByTextBox");
            appearance7.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(appearance7.FontData, "appearance7.FontData");
            resources.ApplyResources(appearance7, "appearance7");
            appearance7.ForceApplyResources = "FontData|";
            this.mCreatedByTextBox.Appearance = appearance7;
            this.mCreatedByTextBox.BindingColumnName = "";
            this.mCreatedByTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mCreatedByTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mCreatedByTextBox.IsEmailAddress = false;
            this.mCreatedByTextBox.Name = "mCreatedByTextBox";
            this.mCreatedByTextBox.Watermark = "";
            this.mCreatedByTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mCreatedByTextBox.WatermarkItalic = false;
            // 
            // mDescriptionTextBox
            // 
            this.mDescriptionTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.mDescriptionTextBox, "mDescriptionTextBox");
            appearance5.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(appearance5.FontData, "appearance5.FontData");
            resources.ApplyResources(appearance5, "appearance5");
            appearance5.ForceApplyResources = "FontData|";
            this.mDescriptionTextBox.Appearance = appearance5;
            this.mDescriptionTextBox.BindingColumnName = "";
            this.mDescriptionTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mDescriptionTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mDescriptionTextBox.IsEmailAddress = false;
            this.mDescriptionTextBox.Name = "mDescriptionTextBox";
            this.mDescriptionTextBox.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            this.mDescriptionTextBox.Watermark = "";
            this.mDescriptionTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mDescriptionTextBox.WatermarkItalic = false;
            // 
            // mNotesTextBox
            // 
            this.mNotesTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.mNotesTextBox, "mNotesTextBox");
            appearance6.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(appearance6.FontData, "appearance6.FontData");
            resources.ApplyResources(appearance6, "appearance6");
            appearance6.ForceApplyResources = "FontData|";
            this.mNotesTextBox.Appearance = appearance6;
            this.mNotesTextBox.BindingColumnName = "";
            this.mNotesTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mNotesTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mNotesTextBox.IsEmailAddress = false;
            this.mNotesTextBox.Name = "mNotesTextBox";
            this.mNotesTextBox.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            this.mNotesTextBox.Watermark = "";
            this.mNotesTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mNotesTextBox.WatermarkItalic = false;
            // 
            // mCancelButton
            // 
            resources.ApplyResources(this.mCancelButton, "mCancelButton");
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mOKButton
            // 
            resources.ApplyResources(this.mOKButton, "mOKButton");
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mOKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // GanttChartSummaryForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mNotesTextBox);
            this.Controls.Add(this.mDescriptionTextBox);
            this.Controls.Add(this.mCreatedByTextBox);
            this.Controls.Add(this.mAttributeComboEditor);
            this.Controls.Add(this.mNotesLabel);
            this.Controls.Add(this.mDescriptionLabel);
            this.Controls.Add(this.mCreatedByLabel);
            this.Controls.Add(this.mAttributeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "GanttChartSummaryForm";
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mCreatedByTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDescriptionTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mNotesTextBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion Methods
    }
}

/*
 * A dialog in which the user picks one of a document's models, then a primary attribute and an
 * optional secondary attribute from that model. The document constructor lists each model in the
 * model combo. Changing that combo's value fires SelectedModelComboEditor_ValueChanged, which
 * rebuilds both attribute combos from the chosen model's attribute definitions. The two properties
 * read the current attribute selections, and the OK and Cancel buttons set the form's
 * DialogResult.
 */
using System.ComponentModel;
using System.Windows.Forms;

using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls;

namespace TALLENEX.Applications.StruWalker
{
	/// <summary>
	/// Dialog that picks a model, then primary and secondary attributes for a Gantt chart.
	/// </summary>
	public class ChooseAttributeForm : BaseForm
	{
        private IContainer components;
        private ACUltraLabel mInstructionLabel;
        private ACUltraLabel mPrimaryAttributeLabel;
        private ACUltraLabel mSecondaryLabel;
        private ACUltraComboEditor mPrimaryAttributeComboEditor;
        private ACUltraComboEditor mSecondaryAttributeComboEditor;
        private ACUltraButton mCancelButton;
        private ACUltraButton mOKButton;
        private ACUltraLabel mSelectedModel;
        private ACUltraComboEditor mSelectedModelComboEditor;

		/// <summary>
		/// Leaves the model list empty, so the handler never runs and both attribute lists stay
		/// empty.
		/// </summary>
		public ChooseAttributeForm()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Only the model list is filled here. The attribute lists are filled once a model is
        /// chosen.
        /// </summary>
        public ChooseAttributeForm(StruWalkerDocument document)
        {
            InitializeComponent();
            foreach (StruWalkerModel model in document.Models)
            {
                // Each item's data is the model itself, with its name as display text; the
                // ValueChanged handler casts that data back to StruWalkerModel.
                mSelectedModelComboEditor.Items.Add(model, model.Name);
            }
        }
		

		/// <summary>
		/// Gets the primary attribute.
		/// </summary>
		/// <value>The primary attribute.</value>
		public AttributeDefinition PrimaryAttribute
		{
			get
			{
				// Reads SelectedItem directly, so an attribute must be selected before this is
				// read.
				return (AttributeDefinition)this.mPrimaryAttributeComboEditor.SelectedItem.DataValue;
			}
		}
		
		
		/// <summary>
		/// Gets the top secondary attribute.
		/// </summary>
		/// <value>The secondary attribute.</value>
		public AttributeDefinition SecondaryAttribute
		{
			get
			{
				// The "(None)" item carries null as its data, so choosing it also returns null,
				// through the cast below.
				if (this.mSecondaryAttributeComboEditor.SelectedItem == null)
				{
					return null;
				}
				return (AttributeDefinition)this.mSecondaryAttributeComboEditor.SelectedItem.DataValue;
			}
		}

		private void SelectedModelComboEditor_ValueChanged(object sender, System.EventArgs e)
        {
            // Assumes an item is selected and that every model item carries a StruWalkerModel as
            // its data.
            StruWalkerModel model = (StruWalkerModel)mSelectedModelComboEditor.SelectedItem.DataValue;
            // Clearing first means that switching models replaces the attribute choices rather
            // than adding the new model's attributes to the old ones.
            this.mPrimaryAttributeComboEditor.Items.Clear();
            this.mSecondaryAttributeComboEditor.Items.Clear();
            // Secondary - null entry allows choosing none
            this.mSecondaryAttributeComboEditor.Items.Add(null, "(None)");
            // For example, a model with attributes A and B gives a primary list of [A, B] and a
            // secondary list of [(None), A, B].
            foreach (AttributeDefinition definition in model.AttributeDefinitions)
            {
                // Primary - has no null entry
                this.mPrimaryAttributeComboEditor.Items.Add(definition, definition.Name);

                this.mSecondaryAttributeComboEditor.Items.Add(definition, definition.Name);
            }
        }
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is released only on an explicit dispose, not when disposing
			// is false.
			if (disposing && components != null)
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.mInstructionLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mPrimaryAttributeLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mSecondaryLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mPrimaryAttributeComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mSecondaryAttributeComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mOKButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mSelectedModel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mSelectedModelComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            ((System.ComponentModel.ISupportInitialize)(this.mPrimaryAttributeComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSecondaryAttributeComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSelectedModelComboEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // mInstructionLabel
            // 
            this.mInstructionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.mInstructionLabel.Appearance = appearance1;
            this.mInstructionLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.mInstructionLabel.Location = new System.Drawing.Point(4, 4);
            this.mInstructionLabel.Name = "mInstructionLabel";
            this.mInstructionLabel.Size = new System.Drawing.Size(376, 48);
            this.mInstructionLabel.TabIndex = 0;
            this.mInstructionLabel.Text = "Please a model to base the gantt chart on then choose a primary attribute to defi" +
    "ne the tasks in the chart. A secondary attribute can be used to further define t" +
    "he gantt chart tasks further.";
            // 
            // mPrimaryAttributeLabel
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            this.mPrimaryAttributeLabel.Appearance = appearance2;
            this.mPrimaryAttributeLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.mPrimaryAttributeLabel.Location = new System.Drawing.Point(4, 87);
            this.mPrimaryAttributeLabel.Name = "mPrimaryAttributeLabel";
            this.mPrimaryAttributeLabel.Size = new System.Drawing.Size(166, 23);
            this.mPrimaryAttributeLabel.TabIndex = 1;
            this.mPrimaryAttributeLabel.Text = "Primary Attribute";
            // 
            // mSecondaryLabel
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            this.mSecondaryLabel.Appearance = appearance3;
            this.mSecondaryLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.mSecondaryLabel.Location = new System.Drawing.Point(4, 116);
            this.mSecondaryLabel.Name = "mSecondaryLabel";
            this.mSecondaryLabel.Size = new System.Drawing.Size(166, 23);
            this.mSecondaryLabel.TabIndex = 1;
            this.mSecondaryLabel.Text = "Secondary Attribute";
            // 
            // mPrimaryAttributeComboEditor
            // 
            this.mPrimaryAttributeComboEditor.BindingColumnName = null;
            this.mPrimaryAttributeComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mPrimaryAttributeComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.mPrimaryAttributeComboEditor.Location = new System.Drawing.Point(176, 85);
            this.mPrimaryAttributeComboEditor.Name = "mPrimaryAttributeComboEditor";
            this.mPrimaryAttributeComboEditor.Size = new System.Drawing.Size(204, 20);
            this.mPrimaryAttributeComboEditor.TabIndex = 2;
            // 
            // mSecondaryAttributeComboEditor
            // 
            this.mSecondaryAttributeComboEditor.BindingColumnName = null;
            this.mSecondaryAttributeComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mSecondaryAttributeComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.mSecondaryAttributeComboEditor.Location = new System.Drawing.Point(176, 114);
            this.mSecondaryAttributeComboEditor.Name = "mSecondaryAttributeComboEditor";
            this.mSecondaryAttributeComboEditor.Size = new System.Drawing.Size(204, 20);
            this.mSecondaryAttributeComboEditor.TabIndex = 2;
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.mCancelButton.Location = new System.Drawing.Point(305, 140);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(75, 23);
            this.mCancelButton.TabIndex = 3;
            this.mCancelButton.Text = "Cancel";
            this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mOKButton
            // 
            this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOKButton.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.mOKButton.Location = new System.Drawing.Point(224, 140);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(75, 23);
            this.mOKButton.TabIndex = 4;
            this.mOKButton.Text = "OK";
            this.mOKButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mSelectedModel
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            this.mSelectedModel.Appearance = appearance4;
            this.mSelectedModel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.mSelectedModel.Location = new System.Drawing.Point(4, 58);
            this.mSelectedModel.Name = "mSelectedModel";
            this.mSelectedModel.Size = new System.Drawing.Size(166, 23);
            this.mSelectedModel.TabIndex = 1;
            this.mSelectedModel.Text = "Selected Model";
            // 
            // mSelectedModelComboEditor
            // 
            this.mSelectedModelComboEditor.BindingColumnName = null;
            this.mSelectedModelComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mSelectedModelComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.mSelectedModelComboEditor.Location = new System.Drawing.Point(176, 56);
            this.mSelectedModelComboEditor.Name = "mSelectedModelComboEditor";
            this.mSelectedModelComboEditor.Size = new System.Drawing.Size(204, 20);
            this.mSelectedModelComboEditor.TabIndex = 2;
            this.mSelectedModelComboEditor.ValueChanged += new System.EventHandler(this.SelectedModelComboEditor_ValueChanged);
            // 
            // ChooseAttributeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 167);
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mSecondaryAttributeComboEditor);
            this.Controls.Add(this.mSelectedModelComboEditor);
            this.Controls.Add(this.mPrimaryAttributeComboEditor);
            this.Controls.Add(this.mSelectedModel);
            this.Controls.Add(this.mSecondaryLabel);
            this.Controls.Add(this.mPrimaryAttributeLabel);
            this.Controls.Add(this.mInstructionLabel);
            this.Name = "ChooseAttributeForm";
            this.Text = "Choose Attribute";
            ((System.ComponentModel.ISupportInitialize)(this.mPrimaryAttributeComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSecondaryAttributeComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSelectedModelComboEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}

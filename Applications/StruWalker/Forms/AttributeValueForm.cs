/*
 * A dialog that lets the user pick a sortable attribute from a StruWalker model and then one of
 * the values that attribute holds across the model. The constructor fills the attribute list, and
 * each change of attribute rebuilds the value list from entities, their bodies and assemblies.
 * When the dialog closes through OK, both choices must be present or the close is cancelled.
 * Callers read the result through AttributeName and AttributeValue.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;

using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.StruWalker.Forms
{
	public class AttributeValueForm : BaseForm
	{
		/// <summary>
		/// Source of the attribute definitions, entities and assemblies; when null, both lists stay
		/// empty.
		/// </summary>
		private StruWalkerModel mModel;
        /// <summary>
        /// Supplies the unit and precision settings used to format values; when null, values are
        /// shown with plain ToString.
        /// </summary>
        private StruWalkerControl mStruWalkerControl;
        private IContainer components;
        private ACUltraButton mOKButton;
        private ACUltraButton mCancelButton;
        private ACUltraComboEditor mAttributeComboEditor;
        private ACUltraLabel mAttributeLabel;
        private ACUltraLabel mValueLabel;
        private ACUltraComboEditor mValueComboEditor;

		
		public AttributeValueForm(StruWalkerModel model, StruWalkerControl struWalkerControl)
		{
			InitializeComponent();
			this.mModel = model;
            this.mStruWalkerControl = struWalkerControl;

			// Populate the attribute list
			if (model != null)
			{
                foreach (AttributeDefinition attributeDefinition in model.AttributeDefinitions)
				{
					// only show attributes that can be sorted
					if (attributeDefinition.DataType.GetInterfaces().Contains(typeof(IComparable)))
					{
                        string attributeName = null;
                        // Keys starting with "EUA" show their Name directly. Other keys look up a
                        // "<Key>Caption" string, so a key "Weight" tries "WeightCaption" and falls
                        // back to Name. Null keys and keys of three or fewer characters use Name.
                        if (attributeDefinition.Key != null && attributeDefinition.Key.Length > 3)
                        {
                            if (attributeDefinition.Key.Substring(0, 3) == "EUA")
                            {
                                attributeName = attributeDefinition.Name;
                            }
                            else
                            {
                                attributeName = SystemStringHandler.StringExists(attributeDefinition.Key + "Caption") ?
                                    SystemStringHandler.GetString(attributeDefinition.Key + "Caption") : attributeDefinition.Name;
                            }
                        }
                        else
                        {
                            attributeName = attributeDefinition.Name;
                        }
                        // The definition itself is stored as the item's data value, which is what
                        // AttributeName and PopulateValues read back.
                        mAttributeComboEditor.Items.Add(attributeDefinition, attributeName);
					}
				}
			}
		}

		public string AttributeName
		{
			get
			{
				// Requires a selected attribute, otherwise SelectedItem is null; the OK check in
				// FormClosing ensures this before a normal close.
				return ((AttributeDefinition)this.mAttributeComboEditor.SelectedItem.DataValue).Name;
			}
			set
			{
				if (this.mModel != null)
				{
					// Matches on Name rather than the displayed caption; an unknown name yields
					// null and clears the selection. A changed selection rebuilds the values and
					// clears their text, so set this before AttributeValue.
					this.mAttributeComboEditor.Value = mModel.AttributeDefinitions.FirstOrDefault(attribute => attribute.Name == value);
				}
			}
		}
		
		public string AttributeValue
		{
			get
			{
				// Returns the displayed text, such as a length already formatted in the current
				// units, not the underlying value object.
				return this.mValueComboEditor.Text;
			}
			set
			{
				this.mValueComboEditor.Text = value;
			}
		}

		private void AttributeValueForm_Load(object sender, EventArgs e)
		{
			// Set the form icon
            Icon = SystemImageHandler.GetIcon("EditAttribute");
		}

		private void AttributeValueForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Check that all items are set when the dialog is closing via OK
			if (this.DialogResult == DialogResult.OK)
			{
				if (this.mAttributeComboEditor.SelectedItem == null)
				{
                    MessageBox.Show(StruCadErrorStrings.AttributeNotSetError, Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					e.Cancel = true;
				}
                // Runs only if the attribute check passed, so at most one message appears per
                // close attempt; setting Cancel keeps the dialog open.
                if (e.Cancel == false && mValueComboEditor.Text.Length == 0)
				{
                    MessageBox.Show(StruCadErrorStrings.AttributeValueNotSetError, Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					e.Cancel = true;
				}
			}
		}
		
		private void PopulateValues()
		{
            // Clears the items, the value and the text so that nothing from the previously chosen
            // attribute remains.
            mValueComboEditor.Items.Clear();
            mValueComboEditor.Value = null;
			this.mValueComboEditor.Text = string.Empty;
			
			if (this.mModel != null)
			{
                AttributeDefinition definition = this.mAttributeComboEditor.Value as AttributeDefinition;
                if (definition != null)
				{
					// Gathers distinct values, so two entities with an equal length produce a
					// single entry.
					System.Collections.Generic.HashSet<object> values = new System.Collections.Generic.HashSet<object>();

					// iterate through entities
                    foreach (Entity entity in this.mModel.Entities)
					{
						object value;
                        // Short-circuits, so a body's attribute is read only when the entity has
                        // none of its own.
                        if (entity.Attributes.TryGetValue(definition, out value) || entity.Body.Attributes.TryGetValue(definition, out value))
						{
                            // special case for non existing file list -while we still have the attribute
                            if (definition.Key == "EUAFileAttachments" || definition.Key == "FileAttachments")
                            {
                                FileListAttribute fileAttribute = value as FileListAttribute;
                                // Empty file lists are skipped; a value that is not a
                                // FileListAttribute is still added.
                                if (fileAttribute != null && fileAttribute.Files.Count == 0)
                                {
                                    continue;
                                }
                            }
							values.Add(value);
						}
					}
					
					object assemblyValue;
                    foreach (Assembly assembly in this.mModel.Assemblies)
					{
						if (assembly.Attributes.TryGetValue(definition, out assemblyValue))
						{
							values.Add(assemblyValue);
						}
					}
					
					// Sized to the distinct count and filled in sorted order through count.
					ValueListItem[] valueListItems = new ValueListItem[values.Count];
                    string item;
                    int count = 0;
                    // Sorts with the default comparer of the value type.
                    foreach (object value in values.OrderBy(x => x))
					{
                        item = value.ToString();
                        if (mStruWalkerControl != null)
                        {
                            if (value is Length)
                            {
                                item = ((Length)value).ToString(mStruWalkerControl.Units, mStruWalkerControl.ImperialPrecision);
                            }
                            else if (value is Area)
                            {
                                item = ((Area)value).ToString(mStruWalkerControl.Units, mStruWalkerControl.UnitsOfArea);
                            } 
                            else if (value is Volume)
                            {
                                item = ((Volume)value).ToString(mStruWalkerControl.Units, mStruWalkerControl.UnitsOfVolume);
                            }
                            else if (value is Mass)
                            {
                                // Mass needs only the mass unit, unlike the length, area and
                                // volume cases.
                                item = ((Mass)value).ToString(mStruWalkerControl.UnitsOfMass);
                            }
                            else if (value is Enum)
                            {
                                item = SystemStringHandler.GetLocalisedEnumValue(value);
                            }
                            else if (value is Boolean)
                            {
                                // Booleans show localised captions instead of "True" and "False".
                                item = (bool)value ? StruCadSystemStrings.TrueCaption : StruCadSystemStrings.FalseCaption;
                            }
                        }
                        valueListItems[count++] = new ValueListItem(value, item);
					}
                    mValueComboEditor.Items.AddRange(valueListItems);
				}
			}
            // The value box is disabled whenever nothing was found, including when no attribute is
            // selected or the model is null.
            this.mValueComboEditor.Enabled = this.mValueComboEditor.Items.Count > 0;
		}
		
		private void AtributeComboEditor_ValueChanged(object sender, EventArgs e)
		{
			PopulateValues();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The OK and Cancel buttons set DialogResult, which FormClosing tests. The attribute box
		/// is a drop-down list, so only listed attributes can be chosen, while the value box allows
		/// typed text. ValueChanged on the attribute box triggers PopulateValues.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TALLENEX.Applications.StruWalker.Forms.AttributeValueForm));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.mOKButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mAttributeComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mAttributeLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mValueLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mValueComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mValueComboEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // mOKButton
            // 
            resources.ApplyResources(this.mOKButton, "mOKButton");
            this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mCancelButton
            // 
            resources.ApplyResources(this.mCancelButton, "mCancelButton");
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mAttributeComboEditor
            // 
            resources.ApplyResources(this.mAttributeComboEditor, "mAttributeComboEditor");
            this.mAttributeComboEditor.BindingColumnName = null;
            this.mAttributeComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mAttributeComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.mAttributeComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.mAttributeComboEditor.Name = "mAttributeComboEditor";
            this.mAttributeComboEditor.ValueChanged += new System.EventHandler(this.AtributeComboEditor_ValueChanged);
            // 
            // mAttributeLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
            resources.ApplyResources(appearance1, "appearance1");
            appearance1.ForceApplyResources = "FontData|";
            this.mAttributeLabel.Appearance = appearance1;
            resources.ApplyResources(this.mAttributeLabel, "mAttributeLabel");
            this.mAttributeLabel.Name = "mAttributeLabel";
            // 
            // mValueLabel
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
            resources.ApplyResources(appearance4, "appearance4");
            appearance4.ForceApplyResources = "FontData|";
            this.mValueLabel.Appearance = appearance4;
            resources.ApplyResources(this.mValueLabel, "mValueLabel");
            this.mValueLabel.Name = "mValueLabel";
            // 
            // mValueComboEditor
            // 
            resources.ApplyResources(this.mValueComboEditor, "mValueComboEditor");
            this.mValueComboEditor.BindingColumnName = null;
            this.mValueComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mValueComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.mValueComboEditor.Name = "mValueComboEditor";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mValueComboEditor);
            this.Controls.Add(this.mValueLabel);
            this.Controls.Add(this.mAttributeLabel);
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mAttributeComboEditor);
            this.Name = "AttributeValueForm";
            this.Load += new System.EventHandler(this.AttributeValueForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AttributeValueForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mValueComboEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}

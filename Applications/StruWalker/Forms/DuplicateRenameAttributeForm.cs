/*
 * Lets the user pick an existing attribute definition and type a new name, then duplicates that
 * attribute across every model of a document. The constructor fills the combo with the distinct
 * definitions from all models. On OK, the handler checks the name against the document's list of
 * names already used, adds a new user definition to each model, and copies each entity's and
 * assembly's value from the selected attribute to the new key. The result is exposed through
 * DuplicatedAttribute with DialogResult OK. ApplyTemplateEventArgs is a separate event payload
 * holding one AttributeTemplate, and nothing in this form raises it.
 */
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Utility;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TALLENEX.Applications.StruWalker.Forms
{
    public class ApplyTemplateEventArgs : EventArgs
    {
        AttributeTemplate mAttributeTemplate;

        public ApplyTemplateEventArgs(AttributeTemplate temp)
        {
            AttributeTemplate = temp;
        }

        public AttributeTemplate AttributeTemplate
        {
            get { return mAttributeTemplate; }
            set { mAttributeTemplate = value; }
        }
    }

    public partial class DuplicateRenameAttributeForm : BaseFormLite
    {
        #region Data Members

        StruWalkerDocument mDocument;
        ValueList mAttributeValueList;
        AttributeDefinition mDuplicatedAttribute;

        #endregion //Data Members

        #region Properties

        public StruWalkerDocument Document
        {
            get { return mDocument; }
            set { mDocument = value; }
        }

        public ValueList AttributeValueList
        {
            get { return mAttributeValueList; }
            set { mAttributeValueList = value; }
        }

        public AttributeDefinition DuplicatedAttribute
        {
            get { return mDuplicatedAttribute; }
            set { mDuplicatedAttribute = value; }
        }

        #endregion //Properties

        #region Constructor

        /// <summary>
        /// The combo is filled here, so the document must already hold its models when the form is
        /// built; a null document throws at the Models access.
        /// </summary>
        public DuplicateRenameAttributeForm(StruWalkerDocument document)
        {
            this.InitializeComponent();

            this.mDocument = document;
            this.PopulateAttributesValueList();
        }

        #endregion //Constructor

        #region Methods

        /// <summary>
        /// Each definition is both the item's data value and its tag, so ButtonOK_Click can cast
        /// SelectedItem.DataValue back to AttributeDefinition. Definitions shared by several models
        /// are collapsed by AttributeEqualityComparer.
        /// </summary>
        public void PopulateAttributesValueList()
        {
            this.acUltraComboEditor1.ValueList.ValueListItems.Clear();

            var attributeCollection = this.mDocument.Models.SelectMany(model => model.AttributeDefinitions).Distinct(new AttributeEqualityComparer());

            if (attributeCollection != null)
            {
                ValueListItem valueListItem;

                foreach (AttributeDefinition attributeDefinition in attributeCollection)
                {
                    if (this.mAttributeValueList == null)
                    {
                        this.mAttributeValueList = new ValueList();
                    }

                    valueListItem = this.acUltraComboEditor1.ValueList.ValueListItems.Add(attributeDefinition, attributeDefinition.Name);
                    valueListItem.Tag = attributeDefinition;
                }
            }
        }

        /// <summary>
        /// Replaces the combo's list with AttributeValueList, discarding any items added by
        /// PopulateAttributesValueList.
        /// </summary>
        public void PopulateCombo()
        {
            this.acUltraComboEditor1.ValueList.ValueListItems.Clear();
            this.acUltraComboEditor1.ValueList = this.AttributeValueList;
        }
        #endregion //Methods

        #region Event Handlers

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            object attributes, wallAttributes;

            // With no selection or an empty name, the click does nothing and the form stays open.
            if (this.acUltraComboEditor1.SelectedItem != null && this.acUltraTextBox1.Text != string.Empty)
            {
                // The list is created lazily and lives on the document, so names accepted in
                // earlier runs of this dialog stay rejected. List.Contains compares
                // case-sensitively, so "Width" and "width" count as different names.
                if (this.mDocument.InvalidDuplicateAttributeNames == null)
                {
                    this.mDocument.InvalidDuplicateAttributeNames = new List<string>();
                }

                if (this.mDocument.InvalidDuplicateAttributeNames.Contains(this.acUltraTextBox1.Text))
                {
                    MessageBox.Show("Invalid name. Please try again.");

                    return;
                }

                AttributeDefinition duplicatedAttributeDefinition = null;

                // Every model gets a new definition with the selected attribute's data type and
                // the same key; for example, the name Height2 gives the key EUAHeight2. Keeping
                // only the last model's definition is therefore enough for the copy loops below.
                foreach (StruWalkerModel model in this.mDocument.Models)
                {
                    duplicatedAttributeDefinition = model.AddUserAttributeDefinition(this.acUltraTextBox1.Text, ((AttributeDefinition)this.acUltraComboEditor1.SelectedItem.DataValue).DataType);
                    duplicatedAttributeDefinition.Key = "EUA" + this.acUltraTextBox1.Text;
                }

                // Null only when the document has no models; then nothing is copied and the dialog
                // stays open.
                if (duplicatedAttributeDefinition != null)
                {
                    foreach (StruWalkerModel model in this.mDocument.Models)
                    {
                        foreach (Entity curEntity in model.Entities)
                        {
                            attributes = null;

                            // GetAttribute reports whether the entity has a value for the source
                            // attribute. Only entities that do receive a value under the new key;
                            // the rest stay unset.
                            if (curEntity.GetAttribute((AttributeDefinition)this.acUltraComboEditor1.SelectedItem.DataValue, out attributes))
                            {
                                curEntity.SetAttribute(duplicatedAttributeDefinition.Key, attributes);
                            }
                        }
                    }

                    foreach (StruWalkerModel model in this.mDocument.Models)
                    {
                        foreach (Assembly curAssembly in model.Assemblies)
                        {
                            wallAttributes = null;

                            // Assemblies follow the same rule as entities: a value is copied only
                            // where the source attribute is present.
                            if (curAssembly.GetAttribute(
                                (AttributeDefinition)this.acUltraComboEditor1.SelectedItem.DataValue, 
                                out wallAttributes))
                            {
                                curAssembly.SetAttribute(duplicatedAttributeDefinition.Key, wallAttributes);
                            }
                        }
                    }

                    // Recording the name blocks duplicating it again. Setting DialogResult closes
                    // a form shown with ShowDialog, after which the caller can read
                    // DuplicatedAttribute.
                    this.mDocument.InvalidDuplicateAttributeNames.Add(this.acUltraTextBox1.Text);
                    this.DuplicatedAttribute = duplicatedAttributeDefinition;
                    this.DialogResult = DialogResult.OK;
                }
            }
        }
        #endregion //Event Handlers
    }
}

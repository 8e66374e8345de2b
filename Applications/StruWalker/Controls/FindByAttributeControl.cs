/*
 * Lets the user select every entity and assembly in the loaded models whose value for a chosen
 * attribute equals a chosen value. PopulateAttributes fills the attribute combo from the models it
 * is given. Picking an attribute raises ValueChanged, which refills the value combo from the
 * document's models. Picking a value runs FindByAttribute, which replaces the selection, isolates
 * it and fits the camera to it. Next and Previous then step the camera through the selected
 * entities. The StruWalkerControl property must be set before PopulateAttributes, because the
 * value, search and stepping code reads the document and view through it.
 */
using System.Linq;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public class FindByAttributeControl : TALLENEX.Shared.Controls.BaseControls.BaseControl
    {
        private StruWalkerControl mStruWalkerControl;
        /// <summary>
        /// Cursor into the list returned by GetSelectedEntities. Each search resets it to 0, and
        /// the Next and Previous handlers wrap it at either end.
        /// </summary>
        private int mCurrentIndex;
        private System.ComponentModel.IContainer components;
        private TALLENEX.Shared.Controls.ACUltraComboEditor mAttributeComboEditor;
        private TALLENEX.Shared.Controls.ACUltraComboEditor mValueComboEditor;
        private TALLENEX.Shared.Controls.ACUltraLabel mAttributeLabel;
        private TALLENEX.Shared.Controls.ACUltraLabel mValueLabel;
        private TALLENEX.Shared.Controls.ACUltraButton mPreviousButton;
        private TALLENEX.Shared.Controls.ACUltraButton mNextButton;
        
        public FindByAttributeControl()
        {
            InitializeComponent();
        }

        public StruWalkerControl StruWalkerControl
        {
            // Write-only. PopulateAttributes calls PopulateValues, which dereferences this field,
            // so it must be assigned first.
            set { mStruWalkerControl = value; }
        }

        public void PopulateAttributes(System.Collections.Generic.IEnumerable<StruWalkerModel> models)
        {
            mAttributeComboEditor.Items.Clear();
            // AttributeEqualityComparer merges definitions shared by several models, so each
            // attribute is listed once.
            foreach (var attributeDefinition in models.SelectMany(model => model.AttributeDefinitions).Distinct(new AttributeEqualityComparer()))
            {
                var text = string.Empty;
                // A caption is looked up only for names of three or more characters that do not
                // start with "EUA" and that have a non-null Key. The lookup key is Key plus
                // "Caption", so Key "Length" looks up "LengthCaption"; if that string does not
                // exist, Name is used.
                if (attributeDefinition.Name.Length > 2 &&
                    attributeDefinition.Name.Substring(0, 3) != "EUA" &&
                    attributeDefinition.Key != null)
                {
                    text = TALLENEX.Shared.StruCad.SystemStringHandler.StringExists(attributeDefinition.Key + "Caption")
                               ? TALLENEX.Shared.StruCad.SystemStringHandler.GetString(attributeDefinition.Key + "Caption")
                               : attributeDefinition.Name;
                }
                // Catches names that skipped the lookup, such as a two-character name, and lookups
                // that return an empty string, so every item gets a non-empty label.
                if (text == string.Empty)
                {
                    text = attributeDefinition.Name;
                }
                // The AttributeDefinition itself is the item's value, which is why PopulateValues
                // and FindByAttribute can cast Value back to it.
                mAttributeComboEditor.Items.Add(attributeDefinition, text);
            }
            PopulateValues();
        }

        private void PopulateValues()
        {
            var entities = mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities);
            var assemblies = mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Assemblies);
            mValueComboEditor.Items.Clear();
            // Clears any value left from the previous attribute. If this raises ValueChanged,
            // FindByAttribute does nothing, because it requires a non-null Value.
            mValueComboEditor.Value = null;
            mValueComboEditor.Text = string.Empty;
            if (entities != null)
            {
                var attributeDefinition = mAttributeComboEditor.Value as AttributeDefinition;
                if (attributeDefinition != null)
                {
                    // The set keeps distinct values by equality, so ten members with the same
                    // length add a single item.
                    var items = new System.Collections.Generic.HashSet<object>();
                    object attrValue;
                    foreach (var entity in entities)
                    {
                        if (entity.GetAttribute(attributeDefinition, out attrValue))
                        {
                            // For the two file-attachment keys, an entity whose FileListAttribute
                            // holds no files is skipped, so an empty list is not offered as a
                            // value. Assembly values are added without this check.
                            if (attributeDefinition.Key == "EUAFileAttachments" ||
                                attributeDefinition.Key == "FileAttachments")
                            {
                                var fileListAttribute = attrValue as FileListAttribute;
                                if (fileListAttribute != null && fileListAttribute.Files.Count == 0) continue;
                            }
                            items.Add(attrValue);
                        }
                    }
                    foreach (var assembly in assemblies)
                    {
                        if (assembly.Attributes.TryGetValue(attributeDefinition, out attrValue))
                        {
                            items.Add(attrValue);
                        }
                    }
                    {
                        var valueListItems = new Infragistics.Win.ValueListItem[items.Count];
                        var i = 0;
                        // Values are sorted with the default comparer, so all values of one
                        // attribute must be comparable with each other.
                        foreach (var item in items.OrderBy(x => x))
                        {
                            var displayName = item.ToString();
                            // Lengths, areas, volumes and masses are shown in the viewer's current
                            // unit settings; other values use ToString. The raw object stays the
                            // item's value, so the search compares objects, not display text.
                            if (item is TALLENEX.Shared.Utility.Length)
                            {
                                displayName = ((TALLENEX.Shared.Utility.Length)item).ToString(mStruWalkerControl.Units, mStruWalkerControl.ImperialPrecision);
                            }
                            else if (item is TALLENEX.Shared.Utility.Area)
                            {
                                displayName = ((TALLENEX.Shared.Utility.Area)item).ToString(mStruWalkerControl.Units, mStruWalkerControl.UnitsOfArea);
                            }
                            else if (item is TALLENEX.Shared.Utility.Volume)
                            {
                                displayName = ((TALLENEX.Shared.Utility.Volume)item).ToString(mStruWalkerControl.Units, mStruWalkerControl.UnitsOfVolume);
                            }
                            else if (item is TALLENEX.Shared.Utility.Mass)
                            {
                                displayName = ((TALLENEX.Shared.Utility.Mass)item).ToString(mStruWalkerControl.UnitsOfMass);
                            }
                            valueListItems[i++] = new Infragistics.Win.ValueListItem(item, displayName);
                        }
                        mValueComboEditor.Items.AddRange(valueListItems);
                    }
                }
            }
            // The combo is disabled when it has no items, which includes the case where no
            // attribute is chosen.
            mValueComboEditor.Enabled = mValueComboEditor.Items.Count > 0;
        }

        private void FindByAttribute()
        {
            var entities = mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities);
            var assemblies = mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Assemblies);
            if (entities != null && assemblies != null)
            {
                var attributeDefinition = mAttributeComboEditor.Value as AttributeDefinition;
                if (attributeDefinition != null && mValueComboEditor.Value != null)
                {
                    // The selection is replaced rather than extended: everything is deselected,
                    // then only the matches are marked.
                    mStruWalkerControl.StruWalkerDocument.DeselectAllEntities();
                    object attrValue;
                    foreach (var entity in entities)
                    {
                        // A match uses Equals on the raw attribute object against the value
                        // combo's Value. This is the same object type that PopulateValues stored.
                        if (entity.GetAttribute(attributeDefinition, out attrValue) &&
                            attrValue.Equals(mValueComboEditor.Value))
                        {
                            entity.Selected = true;
                        }
                    }
                    foreach (var assembly in assemblies)
                    {
                        if (assembly.Attributes.TryGetValue(attributeDefinition, out attrValue) &&
                            attrValue.Equals(mValueComboEditor.Value))
                        {
                            assembly.Selected = true;
                        }
                    }
                    // The box covers the whole selection. If it is undefined, isolation and the
                    // camera fit are skipped, but the view is still repainted and selection
                    // listeners are still notified.
                    var boundBox = mStruWalkerControl.GetSelectedBoundingBox();
                    if (boundBox.IsDefined)
                    {
                        mStruWalkerControl.ResetIsolate(true);
                        mStruWalkerControl.IsolateSelected(true);
                        mStruWalkerControl.View3DControl.Camera.FitBox(boundBox, TALLENEX.Applications.StruWalker.Controls.StruWalkerControl.AnimateViews);
                    }
                    mStruWalkerControl.View3DControl.Invalidate();
                    mStruWalkerControl.OnSelectionChanged();
                    // With exactly one selected entity there is nothing to step through, so both
                    // buttons are disabled.
                    if (mStruWalkerControl.GetSelectedEntities().Count() == 1)
                    {
                        mNextButton.Enabled = false;
                        mPreviousButton.Enabled = false;
                    }
                    else
                    {
                        mNextButton.Enabled = true;
                        mPreviousButton.Enabled = true;
                    }
                    // Next increments before indexing, so with three entities its first clicks
                    // show indexes 1, 2, then wrap to 0.
                    mCurrentIndex = 0;
                }
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // The handlers are attached here, on load, unlike the combo handlers, which are
            // attached in InitializeComponent.
            mNextButton.Click += NextButton_Click;
            mPreviousButton.Click += PreviousButton_Click;
        }

        private void AttributeComboEditor_ValueChanged(object sender, System.EventArgs e)
        {
            // Stepping stays disabled until a value is picked and a new search enables it.
            mNextButton.Enabled = false;
            mPreviousButton.Enabled = false;
            PopulateValues();
        }

        private void ValueComboEditor_ValueChanged(object sender, System.EventArgs e)
        {
            FindByAttribute();
        }

        private void NextButton_Click(object sender, System.EventArgs e)
        {
            // The index wraps past the end to 0. For example, with count 3, index 2 becomes 3 and
            // then resets to 0. The whole selection stays isolated; only the camera moves to one
            // entity.
            mCurrentIndex++;
            var selectedEntities = mStruWalkerControl.GetSelectedEntities().ToList();
            if (selectedEntities.Count > 0)
            {
                if (mCurrentIndex > selectedEntities.Count - 1)
                {
                    mCurrentIndex = 0;
                }
                var boundBox = selectedEntities[mCurrentIndex].BoundingBox;
                if (boundBox.IsDefined)
                {
                    mStruWalkerControl.ResetIsolate(true);
                    mStruWalkerControl.IsolateSelected(true);
                    mStruWalkerControl.View3DControl.Camera.FitBox(boundBox, TALLENEX.Applications.StruWalker.Controls.StruWalkerControl.AnimateViews);
                }
                mStruWalkerControl.View3DControl.Invalidate();
            }
        }

        private void PreviousButton_Click(object sender, System.EventArgs e)
        {
            // The index wraps below 0 to the last entry; for example, with count 3, index 0
            // becomes -1 and then 2. An index beyond a selection that has shrunk is also clamped
            // to the last entry.
            mCurrentIndex--;
            var selectedEntities = mStruWalkerControl.GetSelectedEntities().ToList();
            if (selectedEntities.Count > 0)
            {
                if (mCurrentIndex < 0 || mCurrentIndex > selectedEntities.Count - 1)
                {
                    mCurrentIndex = selectedEntities.Count - 1;
                }
                var boundBox = selectedEntities[mCurrentIndex].BoundingBox;
                if (boundBox.IsDefined)
                {
                    mStruWalkerControl.ResetIsolate(true);
                    mStruWalkerControl.IsolateSelected(true);
                    mStruWalkerControl.View3DControl.Camera.FitBox(boundBox, TALLENEX.Applications.StruWalker.Controls.StruWalkerControl.AnimateViews);
                }
                mStruWalkerControl.View3DControl.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the components container only on an explicit dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls, applies their layout, text and fonts from the resource file,
        /// and attaches both ValueChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FindByAttributeControl));
            var appearance13 = new Infragistics.Win.Appearance();
            var appearance14 = new Infragistics.Win.Appearance();
            this.mAttributeComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mValueComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mAttributeLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mValueLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mPreviousButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mNextButton = new TALLENEX.Shared.Controls.ACUltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mValueComboEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // mAttributeComboEditor
            // 
            resources.ApplyResources(this.mAttributeComboEditor, "mAttributeComboEditor");
            this.mAttributeComboEditor.BindingColumnName = null;
            this.mAttributeComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mAttributeComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.mAttributeComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.mAttributeComboEditor.Name = "mAttributeComboEditor";
            this.mAttributeComboEditor.ValueChanged += new System.EventHandler(this.AttributeComboEditor_ValueChanged);
            // 
            // mValueComboEditor
            // 
            resources.ApplyResources(this.mValueComboEditor, "mValueComboEditor");
            this.mValueComboEditor.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.mValueComboEditor.BindingColumnName = null;
            this.mValueComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mValueComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.mValueComboEditor.Name = "mValueComboEditor";
            this.mValueComboEditor.ValueChanged += new System.EventHandler(this.ValueComboEditor_ValueChanged);
            // 
            // mAttributeLabel
            // 
            appearance13.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance13.FontData, "appearance13.FontData");
            resources.ApplyResources(appearance13, "appearance13");
            appearance13.ForceApplyResources = "FontData|";
            this.mAttributeLabel.Appearance = appearance13;
            resources.ApplyResources(this.mAttributeLabel, "mAttributeLabel");
            this.mAttributeLabel.Name = "mAttributeLabel";
            // 
            // mValueLabel
            // 
            appearance14.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance14.FontData, "appearance14.FontData");
            resources.ApplyResources(appearance14, "appearance14");
            appearance14.ForceApplyResources = "FontData|";
            this.mValueLabel.Appearance = appearance14;
            resources.ApplyResources(this.mValueLabel, "mValueLabel");
            this.mValueLabel.Name = "mValueLabel";
            // 
            // mPreviousButton
            // 
            resources.ApplyResources(this.mPreviousButton, "mPreviousButton");
            this.mPreviousButton.Name = "mPreviousButton";
            this.mPreviousButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mNextButton
            // 
            resources.ApplyResources(this.mNextButton, "mNextButton");
            this.mNextButton.Name = "mNextButton";
            this.mNextButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // FindByAttributeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mNextButton);
            this.Controls.Add(this.mPreviousButton);
            this.Controls.Add(this.mValueLabel);
            this.Controls.Add(this.mAttributeLabel);
            this.Controls.Add(this.mValueComboEditor);
            this.Controls.Add(this.mAttributeComboEditor);
            this.Name = "FindByAttributeControl";
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mValueComboEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

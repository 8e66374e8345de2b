/*
 * Lets the user build conditions into mItem and write it as an item, then pick saved items,
 * reloaded from AttributeTemplateItem.UserFolder, with a colour and a transparency to add
 * components to mTemplate. mItem is one reused object: saving writes it, then clears its
 * conditions and the name box. mTemplate is never cleared, so components keep accumulating across
 * saves. Save Template writes it under the typed name, and Apply passes the same object to
 * ApplyClicked subscribers whether or not it was saved. Grid lays the controls out in the two
 * panels of a SplitContainer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.AttributeTemplates;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.StruWalker.Forms
{
    /// <summary>
    /// Builds colour-by-attribute templates: items (named sets of attribute conditions) are made and
    /// saved on the left, and the template's components (an item, a colour, a transparency) on the
    /// right. Save writes the template to the user templates folder; Apply raises
    /// <see cref="ApplyClicked"/> with it.
    /// </summary>
    public class ColourByAttributeTemplateForm : BaseFormLite
    {
        private readonly AttributeTemplateItem mItem = new AttributeTemplateItem();
        private readonly AttributeTemplate mTemplate = new AttributeTemplate();
        private readonly TextBox mTemplateName = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox mItemName = new TextBox { Dock = DockStyle.Fill };
        private readonly ComboBox mItemKind = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox mAttribute = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox mCondition = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true };
        private readonly TextBox mValue = new TextBox { Dock = DockStyle.Fill };
        private readonly ListBox mConditions = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ComboBox mItems = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button mColour = new Button { Text = "Colour", BackColor = Color.Red, Dock = DockStyle.Fill };
        /// <summary>
        /// A maximum of 255 keeps the value within a byte for the cast in AddComponent_Click.
        /// </summary>
        private readonly NumericUpDown mTransparency = new NumericUpDown { Maximum = 255, Dock = DockStyle.Fill };
        private readonly ListView mComponents = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public ColourByAttributeTemplateForm(StruWalkerDocument document)
        {
            Text = "Colour By Attribute Template";
            Size = new Size(820, 460);
            mItemKind.Items.AddRange(new object[] { "Entity", "Assembly" });
            mItemKind.SelectedIndex = 0;
            mAttribute.Items.AddRange(document.GetAllUniqueAttributes().Cast<object>().ToArray());
            mCondition.Items.AddRange(Enum.GetValues(typeof(ColourByAttributeTemplateItem.ComparisonCondtionEnum)).Cast<object>().ToArray());
            mCondition.SelectedIndex = 0;
            // Only the displayed text is localised; SelectedItem stays the enum value, which
            // AddCondition_Click casts back.
            mCondition.Format += (sender, e) => e.Value = e.Value.GetLocalisedEnumValue();
            mComponents.Columns.Add("Item", 160);
            mComponents.Columns.Add("Colour", 90);
            mComponents.Columns.Add("Transparency", 90);
            // Loads the saved items and preselects the first one, if any.
            LoadItems();
            // The caller lists this folder once the dialog closes.
            Directory.CreateDirectory(AttributeTemplate.UserFolder);

            Button addCondition = new Button { Text = "Add Condition", Dock = DockStyle.Fill };
            addCondition.Click += AddCondition_Click;
            Button saveItem = new Button { Text = "Save Item", Dock = DockStyle.Fill };
            saveItem.Click += SaveItem_Click;
            mColour.Click += (sender, e) =>
            {
                using (ColorDialog dialog = new ColorDialog { Color = mColour.BackColor })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        mColour.BackColor = dialog.Color;
                    }
                }
            };
            Button addComponent = new Button { Text = "Add To Template", Dock = DockStyle.Fill };
            addComponent.Click += AddComponent_Click;

            // Controls are listed as label and control pairs that fill the two columns row by row.
            // In the template grid, the colour button and the transparency box share one row.
            TableLayoutPanel item = Grid("Item", new Control[] { new Label { Text = "Name" }, mItemName, new Label { Text = "Applies to" }, mItemKind,
                new Label { Text = "Attribute" }, mAttribute, new Label { Text = "Condition" }, mCondition, new Label { Text = "Value" }, mValue,
                new Label(), addCondition }, mConditions, saveItem);
            TableLayoutPanel template = Grid("Template", new Control[] { new Label { Text = "Name" }, mTemplateName, new Label { Text = "Item" }, mItems,
                mColour, mTransparency, new Label(), addComponent }, mComponents, null);
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 380 };
            split.Panel1.Controls.Add(item);
            split.Panel2.Controls.Add(template);

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            Button apply = new Button { Text = "Apply" };
            Button save = new Button { Text = "Save Template", AutoSize = true };
            apply.Click += (sender, e) => OnApplyClicked();
            save.Click += SaveTemplate_Click;
            buttons.Controls.AddRange(new Control[] { close, apply, save });
            Controls.Add(split);
            Controls.Add(buttons);
            CancelButton = close;
        }

        public event EventHandler<ApplyTemplateEventArgs> ApplyClicked;

        private static TableLayoutPanel Grid(string title, Control[] pairs, Control list, Control below)
        {
            // Rows are the title, then one per pair, then the list, which takes the remaining
            // height; the optional control below it gets no row style of its own.
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = title, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) }, 0, 0);
            // The title is the first control added, so Controls[0] is that label, and it spans
            // both columns.
            layout.SetColumnSpan(layout.Controls[0], 2);
            foreach (Control control in pairs)
            {
                layout.Controls.Add(control);
            }
            layout.Controls.Add(list);
            layout.SetColumnSpan(list, 2);
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // pairs.Length / 2 rows are styled, so the pair array is expected to have an even
            // count.
            for (int i = 0; i < pairs.Length / 2; i++)
            {
                layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            if (below != null)
            {
                layout.Controls.Add(below);
                layout.SetColumnSpan(below, 2);
            }
            return layout;
        }

        private void LoadItems()
        {
            // Clearing first means a reload after a save lists each item file once, including the
            // new one. Every *.xml file in the folder is read as an item.
            mItems.Items.Clear();
            if (Directory.Exists(AttributeTemplateItem.UserFolder))
            {
                foreach (string file in Directory.GetFiles(AttributeTemplateItem.UserFolder, "*.xml"))
                {
                    mItems.Items.Add(AttributeTemplateItem.Read(file));
                }
            }
            if (mItems.Items.Count > 0)
            {
                // Preselects the first item so Add To Template works without the user having to
                // choose one.
                mItems.SelectedIndex = 0;
            }
        }

        private void AddCondition_Click(object sender, EventArgs e)
        {
            // Nothing is added until an attribute is chosen.
            AttributeDefinition attribute = mAttribute.SelectedItem as AttributeDefinition;
            if (attribute == null)
            {
                return;
            }
            AttributeTemplateItemCondition condition = new AttributeTemplateItemCondition();
            // The kind is stored as its text, Entity or Assembly.
            condition.Item = (string)mItemKind.SelectedItem;
            condition.Attribute = attribute;
            condition.Condition = (ColourByAttributeTemplateItem.ComparisonCondtionEnum)mCondition.SelectedItem;
            // The typed value is parsed according to the attribute's data type, while the list
            // shows the raw text as typed.
            condition.Value = AttributeTemplateItemCondition.ParseValue(mValue.Text, attribute.DataType);
            mItem.ItemConditions.Add(condition);
            mConditions.Items.Add(condition.Item + ": " + attribute + " " + condition.Condition.GetLocalisedEnumValue() + " " + mValue.Text);
        }

        private void SaveItem_Click(object sender, EventArgs e)
        {
            if (mItemName.Text.Trim().Length == 0 || mItem.ItemConditions.Count == 0)
            {
                MessageBox.Show(this, "Name the item and give it at least one condition.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            mItem.ItemName = mItemName.Text.Trim();
            // Written before the reset; LoadItems then rereads the folder and replaces the item
            // list.
            mItem.Write();
            // Only the conditions and the name box are reset; the same mItem object collects the
            // next item.
            mItem.ItemConditions.Clear();
            mConditions.Items.Clear();
            mItemName.Clear();
            LoadItems();
        }

        private void AddComponent_Click(object sender, EventArgs e)
        {
            AttributeTemplateItem item = mItems.SelectedItem as AttributeTemplateItem;
            if (item == null)
            {
                return;
            }
            // The colour is whatever the colour button's background shows at that moment, red
            // until the user changes it.
            AttributeTemplateComponent component = new AttributeTemplateComponent { AttributeTemplateItem = item, Colour = mColour.BackColor, Transparency = (byte)mTransparency.Value };
            mTemplate.ListOfComponents.Add(component);
            // ColorTranslator.ToHtml shows a known colour by name and other colours as #RRGGBB;
            // alpha is not shown.
            ListViewItem row = new ListViewItem(new[] { item.ItemName, ColorTranslator.ToHtml(component.Colour), component.Transparency.ToString() });
            row.BackColor = component.Colour;
            mComponents.Items.Add(row);
        }

        private void SaveTemplate_Click(object sender, EventArgs e)
        {
            // Same rule as for items: a trimmed name and at least one component are required.
            if (mTemplateName.Text.Trim().Length == 0 || mTemplate.ListOfComponents.Count == 0)
            {
                MessageBox.Show(this, "Name the template and add at least one item to it.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            mTemplate.TemplateName = mTemplateName.Text.Trim();
            // Writes every component added since the form opened, because mTemplate is never
            // cleared.
            mTemplate.Write();
        }

        private void OnApplyClicked()
        {
            // The handler is copied to a local before the null test, so the call uses the same
            // delegate that was tested.
            EventHandler<ApplyTemplateEventArgs> handler = ApplyClicked;
            if (handler != null)
            {
                // mTemplate may still be unsaved or empty when Apply is clicked.
                handler(this, new ApplyTemplateEventArgs(mTemplate));
            }
        }
    }
}

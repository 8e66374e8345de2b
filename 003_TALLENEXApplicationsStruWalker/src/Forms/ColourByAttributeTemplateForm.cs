using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.AttributeTemplates;
using TALLENEX.Shared.Controls.Forms;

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
        private readonly AttributeTemplateItem _item = new AttributeTemplateItem();
        private readonly AttributeTemplate _template = new AttributeTemplate();
        private readonly TextBox _templateName = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _itemName = new TextBox { Dock = DockStyle.Fill };
        private readonly ComboBox _itemKind = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox _attribute = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox _condition = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox _value = new TextBox { Dock = DockStyle.Fill };
        private readonly ListBox _conditions = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ComboBox _items = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button _colour = new Button { Text = "Colour", BackColor = Color.Red, Dock = DockStyle.Fill };
        private readonly NumericUpDown _transparency = new NumericUpDown { Maximum = 255, Dock = DockStyle.Fill };
        private readonly ListView _components = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public ColourByAttributeTemplateForm(StruWalkerDocument document)
        {
            Text = "Colour By Attribute Template";
            Size = new Size(820, 460);
            _itemKind.Items.AddRange(new object[] { "Entity", "Assembly" });
            _itemKind.SelectedIndex = 0;
            _attribute.Items.AddRange(document.GetAllUniqueAttributes().Cast<object>().ToArray());
            _condition.Items.AddRange(Enum.GetValues(typeof(ColourByAttributeTemplateItem.ComparisonCondtionEnum)).Cast<object>().ToArray());
            _condition.SelectedIndex = 0;
            _components.Columns.Add("Item", 160);
            _components.Columns.Add("Colour", 90);
            _components.Columns.Add("Transparency", 90);
            LoadItems();
            // The caller lists this folder once the dialog closes.
            Directory.CreateDirectory(AttributeTemplate.UserFolder);

            Button addCondition = new Button { Text = "Add Condition", Dock = DockStyle.Fill };
            addCondition.Click += AddCondition_Click;
            Button saveItem = new Button { Text = "Save Item", Dock = DockStyle.Fill };
            saveItem.Click += SaveItem_Click;
            _colour.Click += (sender, e) =>
            {
                using (ColorDialog dialog = new ColorDialog { Color = _colour.BackColor })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        _colour.BackColor = dialog.Color;
                    }
                }
            };
            Button addComponent = new Button { Text = "Add To Template", Dock = DockStyle.Fill };
            addComponent.Click += AddComponent_Click;

            TableLayoutPanel item = Grid("Item", new Control[] { new Label { Text = "Name" }, _itemName, new Label { Text = "Applies to" }, _itemKind,
                new Label { Text = "Attribute" }, _attribute, new Label { Text = "Condition" }, _condition, new Label { Text = "Value" }, _value,
                new Label(), addCondition }, _conditions, saveItem);
            TableLayoutPanel template = Grid("Template", new Control[] { new Label { Text = "Name" }, _templateName, new Label { Text = "Item" }, _items,
                _colour, _transparency, new Label(), addComponent }, _components, null);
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
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = title, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) }, 0, 0);
            layout.SetColumnSpan(layout.Controls[0], 2);
            foreach (Control control in pairs)
            {
                layout.Controls.Add(control);
            }
            layout.Controls.Add(list);
            layout.SetColumnSpan(list, 2);
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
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
            _items.Items.Clear();
            if (Directory.Exists(AttributeTemplateItem.UserFolder))
            {
                foreach (string file in Directory.GetFiles(AttributeTemplateItem.UserFolder, "*.xml"))
                {
                    _items.Items.Add(AttributeTemplateItem.Read(file));
                }
            }
            if (_items.Items.Count > 0)
            {
                _items.SelectedIndex = 0;
            }
        }

        private void AddCondition_Click(object sender, EventArgs e)
        {
            AttributeDefinition attribute = _attribute.SelectedItem as AttributeDefinition;
            if (attribute == null)
            {
                return;
            }
            AttributeTemplateItemCondition condition = new AttributeTemplateItemCondition();
            condition.Item = (string)_itemKind.SelectedItem;
            condition.Attribute = attribute;
            condition.Condition = (ColourByAttributeTemplateItem.ComparisonCondtionEnum)_condition.SelectedItem;
            condition.Value = AttributeTemplateItemCondition.ParseValue(_value.Text, attribute.DataType);
            _item.ItemConditions.Add(condition);
            _conditions.Items.Add(condition.Item + ": " + attribute + " " + condition.Condition + " " + _value.Text);
        }

        private void SaveItem_Click(object sender, EventArgs e)
        {
            if (_itemName.Text.Trim().Length == 0 || _item.ItemConditions.Count == 0)
            {
                MessageBox.Show(this, "Name the item and give it at least one condition.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            _item.ItemName = _itemName.Text.Trim();
            _item.Write();
            _item.ItemConditions.Clear();
            _conditions.Items.Clear();
            _itemName.Clear();
            LoadItems();
        }

        private void AddComponent_Click(object sender, EventArgs e)
        {
            AttributeTemplateItem item = _items.SelectedItem as AttributeTemplateItem;
            if (item == null)
            {
                return;
            }
            AttributeTemplateComponent component = new AttributeTemplateComponent { AttributeTemplateItem = item, Colour = _colour.BackColor, Transparency = (byte)_transparency.Value };
            _template.ListOfComponents.Add(component);
            ListViewItem row = new ListViewItem(new[] { item.ItemName, ColorTranslator.ToHtml(component.Colour), component.Transparency.ToString() });
            row.BackColor = component.Colour;
            _components.Items.Add(row);
        }

        private void SaveTemplate_Click(object sender, EventArgs e)
        {
            if (_templateName.Text.Trim().Length == 0 || _template.ListOfComponents.Count == 0)
            {
                MessageBox.Show(this, "Name the template and add at least one item to it.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            _template.TemplateName = _templateName.Text.Trim();
            _template.Write();
        }

        private void OnApplyClicked()
        {
            EventHandler<ApplyTemplateEventArgs> handler = ApplyClicked;
            if (handler != null)
            {
                handler(this, new ApplyTemplateEventArgs(_template));
            }
        }
    }
}

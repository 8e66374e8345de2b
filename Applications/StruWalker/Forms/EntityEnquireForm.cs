/*
 * Shows a read-only table that compares the attributes of several entities or assemblies side by
 * side. Both public constructors cast their list to model objects and pass it to the private
 * constructor. That constructor merges each item's attributes with Values and titles each column
 * with Caption. It then writes one row per distinct attribute across all items, sorted by the
 * attribute's text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls.Forms;

namespace TALLENEX.Applications.StruWalker.Forms
{
    /// <summary>Lists the attributes of the selected entities or assemblies, one column per item.</summary>
    public class EntityEnquireForm : BaseFormLite
    {
        public EntityEnquireForm(List<Entity> entities, StruWalkerControl struWalkerControl)
            : this(entities.Cast<ModelObject>().ToList())
        {
        }

        public EntityEnquireForm(List<Assembly> assemblies, StruWalkerControl struWalkerControl)
            : this(assemblies.Cast<ModelObject>().ToList())
        {
        }

        private EntityEnquireForm(List<ModelObject> items)
        {
            Text = "Enquire";
            Size = new System.Drawing.Size(560, 480);
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true };
            list.Columns.Add("Attribute", 160);
            // values[i] belongs to items[i] and fills list column i + 1, after the "Attribute"
            // column.
            List<AttributeValueCollection> values = items.Select(Values).ToList();
            for (int i = 0; i < items.Count; i++)
            {
                list.Columns.Add(Caption(items[i], values[i], i), 120);
            }
            // Rows cover the union of the items' attributes, so an attribute held by only one item
            // still gets a row.
            foreach (AttributeDefinition attribute in values.SelectMany(collection => collection.Keys).Distinct().OrderBy(attribute => attribute.ToString()))
            {
                ListViewItem row = new ListViewItem(attribute.ToString());
                foreach (AttributeValueCollection collection in values)
                {
                    object value;
                    // A cell is left empty when the item lacks the attribute or its value is null,
                    // which keeps every row the same width as the header.
                    row.SubItems.Add(collection.TryGetValue(attribute, out value) && value != null ? value.ToString() : string.Empty);
                }
                list.Items.Add(row);
            }
            Button close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(list);
            Controls.Add(close);
            CancelButton = close;
        }

        /// <summary>The item's own attributes and, for an entity, those of its body.</summary>
        private static AttributeValueCollection Values(ModelObject item)
        {
            // Body attributes are copied first so that the item's own values overwrite them. For
            // example, body Material=S275 with entity Material=S355 shows S355.
            AttributeValueCollection values = new AttributeValueCollection();
            Entity entity = item as Entity;
            if (entity != null && entity.Body != null)
            {
                foreach (KeyValuePair<AttributeDefinition, object> pair in entity.Body.Attributes)
                {
                    values[pair.Key] = pair.Value;
                }
            }
            foreach (KeyValuePair<AttributeDefinition, object> pair in item.Attributes)
            {
                values[pair.Key] = pair.Value;
            }
            return values;
        }

        private static string Caption(ModelObject item, AttributeValueCollection values, int index)
        {
            // The first label with a non-null value names the column. For example, an item with
            // both Name and Mark is titled by its Name.
            foreach (string key in new[] { "Name", "Mark", "Assembly Number" })
            {
                object value;
                // This looks the value up with a new definition whose Key and Name are both the
                // label.
                if (values.TryGetValue(new AttributeDefinition { Key = key, Name = key }, out value) && value != null)
                {
                    return value.ToString();
                }
            }
            // Without a usable label, the instance ID is used, or else the one-based position; a
            // third item with no ID is titled "#3".
            return string.IsNullOrEmpty(item.InstanceID) ? "#" + (index + 1) : item.InstanceID;
        }
    }
}

/*
 * Lets the user tick which attribute columns may be edited and reports the ticked keys through an
 * event. The constructor fills a checked list from the document's unique attributes and pre-ticks
 * those whose keys are already in the given set. Apply raises ApplyClicked with a set built from
 * the ticked items and leaves the form open, so it can be applied repeatedly; Close cancels
 * without raising it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls.Forms;

namespace TALLENEX.Applications.StruWalker.Forms
{
    /// <summary>
    /// Carries the set of attribute keys that the user ticked when Apply was pressed.
    /// </summary>
    public class EditableAttributeKeysEventArgs : EventArgs
    {
        public EditableAttributeKeysEventArgs(HashSet<string> editableAttributeKeys)
        {
            EditableAttributeKeys = editableAttributeKeys;
        }

        public HashSet<string> EditableAttributeKeys { get; private set; }
    }

    /// <summary>Chooses which attribute columns of the model data grid may be edited.</summary>
    public class EnableDisableColumnEditingForm : BaseFormLite
    {
        /// <summary>
        /// With CheckOnClick, a single click toggles an item's tick.
        /// </summary>
        private readonly CheckedListBox mAttributes = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };

        public EnableDisableColumnEditingForm(StruWalkerDocument document, HashSet<string> editableAttributeKeys)
        {
            Text = "Column Editing";
            Size = new System.Drawing.Size(360, 440);
            // User attributes ("EUA" keys) are always editable, so only the others are offered.
            foreach (AttributeDefinition attribute in document.GetAllUniqueAttributes().Where(attribute => attribute.Key != null && !attribute.Key.StartsWith("EUA")))
            {
                // The second argument pre-ticks the item, so the list opens showing the caller's
                // current choice.
                mAttributes.Items.Add(attribute, editableAttributeKeys.Contains(attribute.Key));
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            Button apply = new Button { Text = "Apply" };
            apply.Click += Apply_Click;
            buttons.Controls.AddRange(new Control[] { close, apply });
            Controls.Add(mAttributes);
            Controls.Add(buttons);
            CancelButton = close;
        }

        public event EventHandler<EditableAttributeKeysEventArgs> ApplyClicked;

        private void Apply_Click(object sender, EventArgs e)
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a null call.
            EventHandler<EditableAttributeKeysEventArgs> handler = ApplyClicked;
            if (handler != null)
            {
                // Each press builds a new set from the ticked items, so the caller's original set
                // is never altered. "EUA" keys are never offered, so they never appear in this
                // set.
                handler(this, new EditableAttributeKeysEventArgs(new HashSet<string>(mAttributes.CheckedItems.Cast<AttributeDefinition>().Select(attribute => attribute.Key))));
            }
        }
    }
}

/*
 * Builds a small modal dialog in code that offers either a drop-down of a value list's display
 * texts or a free-text box. Value then hands back the chosen item's data value or the typed
 * string. The caller reads Value after the dialog closes with OK; the form itself writes nothing
 * into the grid.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Controls.Resources;

namespace TALLENEX.Shared.Controls.Dialogs
{
    /// <summary>
    /// Asks for the one value that a grid's batch update writes into the selected rows: a
    /// choice from the column's value list, or typed text.
    /// </summary>
    public class BatchUpdateForm : BaseFormLite
    {
        private readonly ComboBox mValueComboBox;
        private readonly ValueList mValueList;

        public BatchUpdateForm(string columnCaption, ValueList valueList)
        {
            this.mValueList = valueList;
            this.Text = columnCaption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(300, 70);

            this.mValueComboBox = new ComboBox { Location = new Point(8, 8), Width = 284 };
            // With a value list the combo box accepts only list choices, and its items are added
            // in the list's order, so a combo box index is also the index of the matching
            // ValueListItem.
            if (valueList != null)
            {
                this.mValueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                foreach (ValueListItem item in valueList.ValueListItems)
                {
                    this.mValueComboBox.Items.Add(item.DisplayText);
                }
            }
            else
            {
                // Without a list, the Simple style at a height of 22 leaves a one-line text box
                // with no visible drop-down.
                this.mValueComboBox.DropDownStyle = ComboBoxStyle.Simple;
                this.mValueComboBox.Height = 22;
            }

            Button okButton = new Button { Text = ControlStrings.OkCaption, DialogResult = DialogResult.OK, Location = new Point(136, 40) };
            Button cancelButton = new Button { Text = ControlStrings.CancelCaption, DialogResult = DialogResult.Cancel, Location = new Point(217, 40) };
            this.Controls.Add(this.mValueComboBox);
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
        }

        /// <summary>
        /// The chosen item's data value, or the typed text.
        /// </summary>
        public object Value
        {
            get
            {
                if (this.mValueList != null)
                {
                    // SelectedIndex is -1 when nothing was picked, which yields null; typed text
                    // is returned exactly as typed, untrimmed, and may be empty.
                    int index = this.mValueComboBox.SelectedIndex;
                    return index >= 0 ? this.mValueList.ValueListItems[index].DataValue : null;
                }
                return this.mValueComboBox.Text;
            }
        }
    }
}

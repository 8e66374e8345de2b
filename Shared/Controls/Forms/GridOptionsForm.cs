/*
 * Shows a resizable dialog with one check box per column of the grid's first band, ticked for the
 * columns that are visible. On closing with OK it sets each listed column's Hidden from its box.
 * Columns of other bands are not listed, and closing any other way leaves the grid unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using TALLENEX.Shared.Controls.Resources;

namespace TALLENEX.Shared.Controls.Forms
{
    /// <summary>
    /// Lets the user choose which columns of a grid are shown: one check box per column of the
    /// first band, applied on OK.
    /// </summary>
    public class GridOptionsForm : BaseForm
    {
        private readonly CheckedListBox mColumnsListBox;

        public GridOptionsForm(ACUltraGrid grid)
        {
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(260, 360);
            this.Text = ControlStrings.ShowHideColumnsCaption;

            this.mColumnsListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            Panel buttonPanel = new Panel { Size = new Size(this.ClientSize.Width, 34), Dock = DockStyle.Bottom };
            // Because they are anchored to the top right of the bottom panel, the buttons keep
            // their distance from the right edge when the dialog is resized.
            Button okButton = new Button { Text = ControlStrings.OkCaption, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(96, 6) };
            Button cancelButton = new Button { Text = ControlStrings.CancelCaption, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(177, 6) };
            buttonPanel.Controls.Add(okButton);
            buttonPanel.Controls.Add(cancelButton);
            this.Controls.Add(this.mColumnsListBox);
            this.Controls.Add(buttonPanel);
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;

            // A grid with no bands gives an empty list.
            if (grid.DisplayLayout.Bands.Count != 0)
            {
                foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
                {
                    this.mColumnsListBox.Items.Add(new ColumnItem(column), !column.Hidden);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // Position i still matches the item added i-th, because the list is not sorted or
                // reordered, so the cast back to ColumnItem finds its column.
                for (int i = 0; i < this.mColumnsListBox.Items.Count; i++)
                {
                    ((ColumnItem)this.mColumnsListBox.Items[i]).Column.Hidden = !this.mColumnsListBox.GetItemChecked(i);
                }
            }
            base.OnFormClosed(e);
        }

        private class ColumnItem
        {
            public ColumnItem(UltraGridColumn column)
            {
                this.Column = column;
            }

            public UltraGridColumn Column { get; private set; }

            public override string ToString()
            {
                // This text is what the list shows for the item: the header caption, or the column
                // key when the caption is empty.
                return string.IsNullOrEmpty(this.Column.Header.Caption) ? this.Column.Key : this.Column.Header.Caption;
            }
        }
    }
}

/*
 * Replaces text inside the stored values of one chosen attribute across every entity and assembly
 * of every model in the document. The constructor fills the attribute choice from the definitions
 * found in the grid's column tags. Replace All runs ReplaceAll, which rewrites each value through
 * the static Replace helper and shows the count of changed values. Values that are not strings are
 * parsed back to their original runtime type after the text change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.AttributeTemplates;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using Infragistics.Win.UltraWinGrid;

namespace TALLENEX.Applications.StruWalker.Forms
{
    /// <summary>
    /// Finds text in one attribute column of the model data grid and replaces it in the attribute
    /// values of the document's entities and assemblies (the grid is rebuilt by its owner after).
    /// </summary>
    public class FindReplaceForm : BaseFormLite
    {
        private readonly StruWalkerDocument mDocument;
        /// <summary>
        /// DropDownList allows only attributes that were found on the grid's columns.
        /// </summary>
        private readonly ComboBox mColumn = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox mFind = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox mReplace = new TextBox { Dock = DockStyle.Fill };
        private readonly CheckBox mMatchCase = new CheckBox { Text = "Match case", AutoSize = true };
        private readonly Label mResult = new Label { AutoSize = true };

        public FindReplaceForm(StruWalkerDocument document, ACUltraGrid grid)
        {
            mDocument = document;
            Text = "Find and Replace";
            Size = new System.Drawing.Size(420, 230);

            // The grid's attribute columns carry their definition (weakly) in the tag.
            foreach (UltraGridColumn column in grid.DisplayLayout.Bands.Cast<UltraGridBand>().SelectMany(band => band.Columns.Cast<UltraGridColumn>()))
            {
                WeakReference reference = column.Tag as WeakReference;
                // Columns with no weak-reference tag, or whose target has been collected, give
                // null and are skipped.
                AttributeDefinition attribute = reference == null ? null : reference.Target as AttributeDefinition;
                // The Contains check stops an attribute that appears in several bands from being
                // listed twice.
                if (attribute != null && !mColumn.Items.Contains(attribute))
                {
                    mColumn.Items.Add(attribute);
                }
            }
            // With no attribute columns nothing is selected, and ReplaceAll then returns 0.
            if (mColumn.Items.Count > 0)
            {
                mColumn.SelectedIndex = 0;
            }

            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = "Column", AutoSize = true }, 0, 0);
            layout.Controls.Add(mColumn, 1, 0);
            layout.Controls.Add(new Label { Text = "Find", AutoSize = true }, 0, 1);
            layout.Controls.Add(mFind, 1, 1);
            layout.Controls.Add(new Label { Text = "Replace with", AutoSize = true }, 0, 2);
            layout.Controls.Add(mReplace, 1, 2);
            layout.Controls.Add(mMatchCase, 1, 3);
            layout.Controls.Add(mResult, 1, 4);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            Button replaceAll = new Button { Text = "Replace All", AutoSize = true };
            replaceAll.Click += (sender, e) => mResult.Text = ReplaceAll() + " values replaced";
            buttons.Controls.AddRange(new Control[] { close, replaceAll });
            Controls.Add(layout);
            Controls.Add(buttons);
            CancelButton = close;
        }

        /// <summary>Replaces the text in every value of the chosen attribute; returns how many values changed.</summary>
        private int ReplaceAll()
        {
            AttributeDefinition attribute = mColumn.SelectedItem as AttributeDefinition;
            // Empty search text would match at every position, so the method stops here before
            // Replace is reached.
            if (attribute == null || mFind.Text.Length == 0)
            {
                return 0;
            }
            StringComparison comparison = mMatchCase.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            // Each model's entities are visited before its assemblies. Only their own Attributes
            // are searched, not body attributes.
            IEnumerable<ModelObject> items = mDocument.Models.SelectMany(model => model.Entities.Cast<ModelObject>().Concat(model.Assemblies));
            int count = 0;
            foreach (ModelObject item in items)
            {
                object value;
                if (!item.Attributes.TryGetValue(attribute, out value) || value == null)
                {
                    continue;
                }
                string text = value.ToString();
                string replaced = Replace(text, mFind.Text, mReplace.Text, comparison);
                // Only values whose text actually changes are written and counted. With Match case
                // on, replacing "A" by "A" changes nothing; with it off, "a" becomes "A" and
                // counts.
                if (replaced != text)
                {
                    // Strings are stored as they are. Any other value is rebuilt from the new text
                    // as the type it had before, such as a number, so the attribute keeps its
                    // type.
                    item.Attributes[attribute] = value is string ? replaced : AttributeTemplateItemCondition.ParseValue(replaced, value.GetType());
                    count++;
                }
            }
            return count;
        }

        private static string Replace(string text, string find, string replacement, StringComparison comparison)
        {
            // Replaces every occurrence, left to right, using the given comparison.
            int index = text.IndexOf(find, comparison);
            while (index >= 0)
            {
                text = text.Substring(0, index) + replacement + text.Substring(index + find.Length);
                // The next search starts after the inserted text, so a replacement that contains
                // the search text is not matched again. For example, "aXbX" with X→XY gives
                // "aXYbX", the search resumes at 3, and the result is "aXYbXY".
                index = text.IndexOf(find, index + replacement.Length, comparison);
            }
            return text;
        }
    }
}

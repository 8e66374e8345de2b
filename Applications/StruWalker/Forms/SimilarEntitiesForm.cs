/*
 * Maintains the list of select-similar rules, merging the document's saved rules with the XML rule
 * files found in the user folder. Selecting a rule loads its name and ticked attributes into the
 * editors. Save Rule updates the rule of that name, or adds a new one, and writes it at once;
 * Delete removes its file and its list entry at once. OK hands the edited list to the document,
 * while Cancel drops only the in-memory list and does not undo file writes or deletions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls.Forms;

namespace TALLENEX.Applications.StruWalker.Forms
{
    /// <summary>
    /// Edits the "select similar" rules: a rule is a name and the attributes that must match. Saved
    /// rules are written to the user folder the Select Similar menu reads; the document's list is
    /// replaced on OK.
    /// </summary>
    public class SimilarEntitiesForm : BaseFormLite
    {
        /// <summary>
        /// This working list is what OK gives to the document; until then, the document's list
        /// object is left as it was.
        /// </summary>
        private readonly List<SimilarEntityConfiguration> mConfigurations;
        private readonly ListBox mRules = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly TextBox mName = new TextBox { Dock = DockStyle.Fill };
        private readonly CheckedListBox mAttributes = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };

        public SimilarEntitiesForm(StruWalkerDocument document)
        {
            Document = document;
            // Only the list is copied, not its rules. Saving a rule that came from the document
            // changes that rule object even if the form is cancelled. A null saved list starts the
            // form empty.
            mConfigurations = new List<SimilarEntityConfiguration>(document.SavedSimilarEntityConfigurations ?? new List<SimilarEntityConfiguration>());
            if (Directory.Exists(SimilarEntityConfiguration.UserFolder))
            {
                foreach (string file in Directory.GetFiles(SimilarEntityConfiguration.UserFolder, "*.xml"))
                {
                    SimilarEntityConfiguration configuration = new SimilarEntityConfiguration();
                    configuration.Read(file);
                    // A file whose rule name is already present is skipped. Document rules win
                    // over files with the same name, and among files the first one read wins.
                    if (mConfigurations.All(existing => existing.ConfigurationName != configuration.ConfigurationName))
                    {
                        mConfigurations.Add(configuration);
                    }
                }
            }

            Text = "Select Similar Rules";
            Size = new System.Drawing.Size(560, 420);
            foreach (AttributeDefinition attribute in document.GetAllUniqueAttributes())
            {
                mAttributes.Items.Add(attribute);
            }
            mRules.Items.AddRange(mConfigurations.ToArray());
            mRules.SelectedIndexChanged += Rules_SelectedIndexChanged;

            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.Controls.Add(new Label { Text = "Rules", AutoSize = true }, 0, 0);
            layout.Controls.Add(mName, 1, 0);
            layout.Controls.Add(mRules, 0, 1);
            layout.Controls.Add(mAttributes, 1, 1);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button delete = new Button { Text = "Delete" };
            Button save = new Button { Text = "Save Rule" };
            save.Click += Save_Click;
            delete.Click += Delete_Click;
            // The document receives this same list object, so later changes made through the list
            // affect the document too.
            ok.Click += (sender, e) => Document.SavedSimilarEntityConfigurations = mConfigurations;
            buttons.Controls.AddRange(new Control[] { cancel, ok, delete, save });
            layout.Controls.Add(buttons, 0, 2);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public StruWalkerDocument Document { get; private set; }

        private void Rules_SelectedIndexChanged(object sender, EventArgs e)
        {
            SimilarEntityConfiguration configuration = mRules.SelectedItem as SimilarEntityConfiguration;
            if (configuration == null)
            {
                return;
            }
            mName.Text = configuration.ConfigurationName;
            for (int i = 0; i < mAttributes.Items.Count; i++)
            {
                // Ticks exactly the attributes in the rule and unticks all others. A rule
                // attribute missing from the document's attributes has no item and is not shown.
                mAttributes.SetItemChecked(i, configuration.ListOfAttributes.Contains((AttributeDefinition)mAttributes.Items[i]));
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            string name = mName.Text.Trim();
            // The trimmed name must be non-empty and must contain no invalid file-name characters;
            // both slash characters are also rejected.
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/' }).ToArray()) >= 0)
            {
                MessageBox.Show(this, "Enter a name that can be a file name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Names are matched exactly and case-sensitively, so "Beams" and "beams" become two
            // separate rules.
            SimilarEntityConfiguration configuration = mConfigurations.FirstOrDefault(existing => existing.ConfigurationName == name);
            if (configuration == null)
            {
                configuration = new SimilarEntityConfiguration { ConfigurationName = name };
                mConfigurations.Add(configuration);
                mRules.Items.Add(configuration);
            }
            // The rule's attributes are replaced wholesale by the currently ticked items, not
            // merged with them.
            configuration.ListOfAttributes.Clear();
            configuration.ListOfAttributes.AddRange(mAttributes.CheckedItems.Cast<AttributeDefinition>());
            configuration.Write();
            // Selecting the saved rule reloads the editors from it and highlights a newly added
            // rule.
            mRules.SelectedItem = configuration;
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            SimilarEntityConfiguration configuration = mRules.SelectedItem as SimilarEntityConfiguration;
            if (configuration == null)
            {
                return;
            }
            // A rule with no file on disk is only removed from the list.
            if (File.Exists(configuration.FileName))
            {
                File.Delete(configuration.FileName);
            }
            mConfigurations.Remove(configuration);
            mRules.Items.Remove(configuration);
        }
    }
}

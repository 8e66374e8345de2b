/*
 * Shows a modal dialog for entering a name. The caller sets the caption, icon, starting text, a
 * list of names to reject and a warning through write-only properties, shows the dialog and reads
 * Name after it returns OK. Closing with OK on a rejected name shows the warning and keeps the
 * dialog open.
 */
namespace TALLENEX.Applications.StruWalker.Forms
{
    using TALLENEX.Shared.Controls;
    using TALLENEX.Shared.Controls.Forms;
    using TALLENEX.Shared.StruCad;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class NameForm : BaseForm
    {
        public NameForm()
        {
            this.InitializeComponent();

            // Set after InitializeComponent so it replaces any icon applied from resources;
            // TitleIcon can still replace it later.
            this.Icon = SystemImageHandler.GetIcon("EditAttribute");
        }

        public string TitleCaption
        {
            set { this.Text = value; }
        }

        public Icon TitleIcon
        {
            set { this.Icon = value; }
        }

        public string Name
        {
            get { return this.mNameTextBox.Text; }
            set { this.mNameTextBox.Text = value; }
        }

        public List<string> InvalidNames
        {
            set { this.mInvalidNames = value; }
        }

        public string InvalidNameWarning
        {
            set { this.mInvalidNameWarning = value; }
        }

        /// <summary>
        /// Null means no name is rejected. List.Contains compares case-sensitively, so "Beam" in
        /// the list does not block "beam".
        /// </summary>
        private List<string> mInvalidNames = null;
        private string mInvalidNameWarning = string.Empty;

        /// <summary>
        /// Only an OK result is checked, so cancelling always closes even with a rejected name in
        /// the box.
        /// </summary>
        private void NameForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (this.mInvalidNames != null && this.mInvalidNames.Contains(this.mNameTextBox.Text))
                {
                    MessageBox.Show(this.mInvalidNameWarning, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.mNameTextBox.Focus();
                    e.Cancel = true;
                }
            }
        }
    }
}

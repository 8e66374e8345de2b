/*
 * Edits two application settings objects, each in a property grid on its own tab. The grids change
 * the live default settings instances directly. When the form closes, OK saves every object in
 * mSettings and any other result reloads them, which discards the edits. The int and string
 * constructors only choose the starting tab and ignore an index out of range or an unknown name.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls.Properties;
using TALLENEX.Applications.StruWalker.Properties;

namespace TALLENEX.Applications.StruWalker
{
    /// <summary>The options dialog: one page per settings group; OK saves them, Cancel puts them back.</summary>
    public class StruWalkerOptionsForm : Form
    {
        private readonly TabControl mPages = new TabControl { Dock = DockStyle.Fill };
        /// <summary>
        /// This must hold the same instances given to AddPage; otherwise edits made in a grid would
        /// be neither saved nor undone.
        /// </summary>
        private readonly ApplicationSettingsBase[] mSettings = { StruWalkerSettings.Default, FormSettings.Default };

        public StruWalkerOptionsForm()
        {
            Text = "Options";
            Width = 520;
            Height = 480;
            StartPosition = FormStartPosition.CenterParent;
            AddPage("ViewOptionsGroup", "View", StruWalkerSettings.Default);
            AddPage("PanelOptionsGroup", "Panels", FormSettings.Default);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(mPages);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Opens on the page at the index.</summary>
        public StruWalkerOptionsForm(int groupIndex)
            : this()
        {
            // An out-of-range index, such as 2 when there are two pages, keeps the first tab.
            if (groupIndex >= 0 && groupIndex < mPages.TabPages.Count)
            {
                mPages.SelectedIndex = groupIndex;
            }
        }

        /// <summary>Opens on the page of the group's name, when there is one.</summary>
        public StruWalkerOptionsForm(string groupName)
            : this()
        {
            // Keys are the page names set by AddPage, "ViewOptionsGroup" and "PanelOptionsGroup".
            if (mPages.TabPages.ContainsKey(groupName))
            {
                mPages.SelectedTab = mPages.TabPages[groupName];
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (ApplicationSettingsBase settings in mSettings)
            {
                // Closing from the title bar leaves the result as Cancel, so those edits are
                // reloaded away too.
                if (DialogResult == DialogResult.OK)
                {
                    settings.Save();
                }
                else
                {
                    settings.Reload();
                }
            }
            base.OnFormClosed(e);
        }

        private void AddPage(string key, string caption, object settings)
        {
            // The Name is the key that the string constructor looks up.
            var page = new TabPage(caption) { Name = key };
            // The grid writes straight into the settings object, which is why closing must Save or
            // Reload it.
            page.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = settings, ToolbarVisible = false });
            mPages.TabPages.Add(page);
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker;
using TALLENEX.Shared.Controls.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace StruWalker.Tests
{
    /// <summary>Starts the program's main window the way Program.Main does, on a sample model, and clicks its ribbon tools.</summary>
    internal sealed class StruWalkerApp : IDisposable
    {
        public StruWalkerApp()
        {
            ModelFile = SampleModel.Write(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bswx"));
            Form = new MainStruWalkerForm(null);
            Form.EnableRibbonTools(true);
            Form.Show();
            Form.LoadDocument(ModelFile, false, true);
            Application.DoEvents();
        }

        public string ModelFile { get; }

        public MainStruWalkerForm Form { get; }

        public UltraToolbarsManager Ribbon
        {
            get { return (UltraToolbarsManager)typeof(BaseRibbonForm).GetField("mToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form); }
        }

        /// <summary>Clicks the item the designer placed for a tool, as a person does: opens the ribbon's tabs (else the 3D view's context menu) and the menus on the way to it.</summary>
        public void Click(string key)
        {
            string caption = Ribbon.Tools[key].CaptionResolved;
            MenuStrip ribbon = Descendants(Form).OfType<MenuStrip>().First();
            if (!ribbon.Items.OfType<ToolStripMenuItem>().Where(tab => tab.HasDropDownItems).ToList().Any(tab => ClickIn(tab, caption)))
            {
                Form.StruWalkerControl.ContextMenuStrip.Show(Form.StruWalkerControl, System.Drawing.Point.Empty);
                Xunit.Assert.True(ClickIn(Form.StruWalkerControl.ContextMenuStrip, caption), key);
            }
            Application.DoEvents();
        }

        /// <summary>Opens the menu, clicks the item in it (or in a popup menu it holds) and closes the menu.</summary>
        private bool ClickIn(ToolStripMenuItem menu, string caption)
        {
            menu.ShowDropDown();
            bool clicked = ClickIn(menu.DropDown, caption);
            menu.HideDropDown();
            return clicked;
        }

        private bool ClickIn(ToolStripDropDown menu, string caption)
        {
            ToolStripItem item = menu.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == caption && !(i is ToolStripLabel));
            if (item != null)
            {
                item.PerformClick();
                return true;
            }
            return menu.Items.OfType<ToolStripMenuItem>().Where(i => i.Available && Ribbon.Tools.Any(t => t is PopupMenuTool && t.CaptionResolved == i.Text)).ToList().Any(i => ClickIn(i, caption));
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        /// <summary>Answers the next message box with the given button while the code waits on it.</summary>
        public void AnswerNextMessageBox(DialogResult answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Modal && open != Form)
                    {
                        timer.Stop();
                        open.DialogResult = answer;
                        return;
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                Form.StruWalkerControl.ChangesMade = false;
                Form.Close();
                Form.Dispose();
            }
            File.Delete(ModelFile);
        }
    }
}

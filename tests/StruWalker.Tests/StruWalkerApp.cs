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
    /// <summary>Starts the shell with the program's main window in it the way Program.Main does, on a sample model (or none), and clicks its ribbon tools.</summary>
    internal sealed class StruWalkerApp : IDisposable
    {
        public StruWalkerApp(bool openModel = true)
        {
            ModelFile = SampleModel.Write(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bswx"));
            Shell = new StruWalkerShellForm(null);
            Shell.Show();
            Shell.LoadStruWalker(openModel ? ModelFile : null);
            Form = (MainStruWalkerForm)Shell.MdiChildren.Single();
            Application.DoEvents();
        }

        public string ModelFile { get; }

        public StruWalkerShellForm Shell { get; }

        public MainStruWalkerForm Form { get; }

        public UltraToolbarsManager Ribbon
        {
            get { return RibbonOf(Form); }
        }

        /// <summary>The shell's ribbon, where the main window's tabs show merged.</summary>
        public UltraToolbarsManager ShellRibbon
        {
            get { return RibbonOf(Shell); }
        }

        private static UltraToolbarsManager RibbonOf(Form form)
        {
            return (UltraToolbarsManager)typeof(BaseRibbonForm).GetField("mToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Clicks the item the designer placed for a tool, as a person does: opens the ribbon's tabs, the selected one first (else the 3D view's context menu) and the menus on the way to it.</summary>
        /// <param name="settle">false leaves the messages the click posted unhandled (a print preview closed before it draws: Mono has no printer to lay out its pages).</param>
        public void Click(string key, bool settle = true)
        {
            string caption = Ribbon.Tools[key].CaptionResolved;
            MenuStrip ribbon = Descendants(Shell).OfType<MenuStrip>().First(strip => strip.Visible);
            RibbonTab selected = ShellRibbon.Ribbon.SelectedTab;
            string selectedCaption = selected == null ? null : (selected.UnderlyingTab ?? selected).Caption;
            if (!ribbon.Items.OfType<ToolStripMenuItem>().Where(tab => tab.HasDropDownItems).OrderBy(tab => tab.Text != selectedCaption).ToList().Any(tab => ClickIn(tab, caption)))
            {
                Form.StruWalkerControl.ContextMenuStrip.Show(Form.StruWalkerControl, System.Drawing.Point.Empty);
                Xunit.Assert.True(ClickIn(Form.StruWalkerControl.ContextMenuStrip, caption), key);
            }
            if (settle)
            {
                Application.DoEvents();
            }
        }

        /// <summary>Opens the menu, clicks the item in it (or in a popup or group menu it holds) and closes the menu.</summary>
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
            return menu.Items.OfType<ToolStripMenuItem>().Where(i => i.Available && (Ribbon.Tools.Any(t => t is PopupMenuTool && t.CaptionResolved == i.Text)
                || Ribbon.Ribbon.Tabs.SelectMany(tab => tab.Groups).Any(group => group.Caption == i.Text))).ToList().Any(i => ClickIn(i, caption));
        }

        internal static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        /// <summary>Answers the next dialog, which must be a message box, with the given button.</summary>
        public void AnswerNextMessageBox(DialogResult answer)
        {
            Dialogs.WhenOpens(open => open.GetType().Name == "MessageBoxForm", open => open.DialogResult = answer);
        }

        public void Dispose()
        {
            foreach (MainStruWalkerForm open in Shell.MdiChildren)
            {
                open.StruWalkerControl.ChangesMade = false;
            }
            Shell.Close();
            Shell.Dispose();
            File.Delete(ModelFile);
            Dialogs.Check();
        }
    }
}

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

        /// <summary>Clicks a button; a state button is checked (the ribbon raises the click itself).</summary>
        public void Click(string key)
        {
            ToolBase tool = Ribbon.Tools[key];
            if (tool is StateButtonTool state)
            {
                state.Checked = true;
            }
            else
            {
                typeof(ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tool, new object[] { null });
            }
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
            foreach (MainStruWalkerForm open in Shell.MdiChildren)
            {
                open.StruWalkerControl.ChangesMade = false;
            }
            Shell.Close();
            Shell.Dispose();
            File.Delete(ModelFile);
        }
    }
}

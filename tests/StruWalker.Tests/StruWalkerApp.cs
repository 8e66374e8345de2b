using System;
using System.IO;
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

        /// <summary>Answers the next dialog, which must be a message box, with the given button.</summary>
        public void AnswerNextMessageBox(DialogResult answer)
        {
            Dialogs.WhenOpens(open => open.GetType().Name == "MessageBoxForm", open => open.DialogResult = answer);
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
            Dialogs.Check();
        }
    }
}

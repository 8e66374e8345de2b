/*
 * Writes a weld-size table to WeldSizes.xml in the temporary folder, then opens the weld panel's
 * Weld Sizes dialog twice. On the first opening the handler deletes the file and presses OK, so
 * the file exists again only if OK writes it. On the second opening the handler reads ToSize back
 * from the grid and cancels. Each handler is registered with Dialogs.WhenOpens before the click
 * that shows the dialog.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Forms;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Utility.Commands;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>The weld-size dialog of the weld panel (S23, below the licence): OK saves its table, which it reads back.</summary>
    public class WeldSizeTableTests
    {
        [Fact]
        public void S23_WeldSizeTableIsSavedOnOkAndReadBack()
        {
            string file = Path.Combine(ApplicationFolders.GetTemporaryFolder(), "WeldSizes.xml");
            using (var sizes = new DataSet("WeldSize"))
            {
                // The two tables differ only in their range column names, one by weld size and one
                // by thickness; each gets one row: from 0 to 10, set size 6, type 0.
                foreach (string[] columns in new[] { new[] { "BySize", "FromSize", "ToSize" }, new[] { "ByThickness", "FromThickness", "ToThickness" } })
                {
                    DataTable table = sizes.Tables.Add(columns[0]);
                    table.Columns.Add(columns[1], typeof(double));
                    table.Columns.Add(columns[2], typeof(double));
                    table.Columns.Add("SetSize", typeof(double));
                    table.Columns.Add("Type", typeof(uint));
                    table.Rows.Add(0.0, 10.0, 6.0, 0u);
                }
                // WriteSchema stores the column types in the file, so the values read back keep
                // their types.
                sizes.WriteXml(file, XmlWriteMode.WriteSchema);
            }
            using (var app = new StruWalkerApp())
            {
                var panel = new AssemblyWeldGridControl(app.Form.StruWalkerControl, new CommandManager());
                app.Form.Controls.Add(panel);
                panel.PopulateDataSource();
                Application.DoEvents();
                // The dialog has read the file; OK writes it anew.
                Dialogs.WhenOpens<WeldSizeForm>(dialog =>
                {
                    // The file is deleted before OK, so the second opening can find the table only
                    // if OK saved it again.
                    File.Delete(file);
                    Field<ACUltraButton>(dialog, "okButton").PerformClick();
                });
                Click(panel, "Weld Sizes");
                object toSize = null;
                Dialogs.WhenOpens<WeldSizeForm>(dialog =>
                {
                    toSize = Field<ACUltraGrid>(dialog, "mGrid").Rows.Single().Cells["ToSize"].Value;
                    dialog.DialogResult = DialogResult.Cancel;
                });
                Click(panel, "Weld Sizes");
                // ToSize comes back as a Length, so the 10.0 written to the file is compared as
                // new Length(10.0).
                Assert.Equal(new Length(10.0), toSize);
            }
            File.Delete(file);
        }

        private static T Field<T>(object owner, string name)
        {
            // Looks the field up on WeldSizeForm alone, whatever the owner's type, so it reaches
            // only that dialog's fields.
            return (T)typeof(WeldSizeForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Click(AssemblyWeldGridControl panel, string key)
        {
            // The tool is clicked through ToolBase's non-public PerformClick with a null argument.
            typeof(ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel.ToolbarsManager.Tools[key], new object[] { null });
        }
    }
}

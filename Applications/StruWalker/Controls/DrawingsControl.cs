using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.DrawingViewer.Controls;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// The drawings panel: lists the drawing files (.dwg, .dgn) beside the document's file;
    /// a double click opens one in the drawing viewer.
    /// </summary>
    public class DrawingsControl : UserControl
    {
        private readonly ListBox mList = new ListBox { Dock = DockStyle.Fill };

        public DrawingsControl(StruWalkerDocument document)
        {
            Controls.Add(mList);
            string folder = string.IsNullOrEmpty(document.DocumentPath) ? null : Path.GetDirectoryName(document.DocumentPath);
            if (folder != null && Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder).Where(f => f.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".dgn", StringComparison.OrdinalIgnoreCase)).OrderBy(f => f))
                {
                    mList.Items.Add(file);
                }
            }
            mList.DoubleClick += (sender, e) =>
            {
                if (mList.SelectedItem != null)
                {
                    ShowDrawing(this, (string)mList.SelectedItem);
                }
            };
        }

        /// <summary>
        /// Opens the drawing in a drawing viewer window of its own. The viewer makes the view; as
        /// its host, this reads a DWG's database and hands it to the view.
        /// </summary>
        public static DrawingViewerControl ShowDrawing(Control owner, string fileName)
        {
            var viewer = new DrawingViewerControl { Dock = DockStyle.Fill };
            var form = new Form { Text = Path.GetFileName(fileName), Width = 900, Height = 700 };
            form.Controls.Add(viewer);
            form.Show(owner.FindForm());
            viewer.LoadDrawing(fileName);
            DrawingView view = viewer.Controls.OfType<DrawingView>().FirstOrDefault();
            if (view != null && view.IsDWG)
            {
                view.TDDatabase = Teigha.TD.OdDbDatabase.readFile(fileName);
                view.ResetDevice(true);
            }
            return viewer;
        }
    }

    /// <summary>The settings dialog of colour by attribute; the main form only keeps a field of it.</summary>
    public class ColorAttributeSettingsForm : Form
    {
    }
}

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
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill };

        public DrawingsControl(StruWalkerDocument document)
        {
            Controls.Add(_list);
            string folder = string.IsNullOrEmpty(document.DocumentPath) ? null : Path.GetDirectoryName(document.DocumentPath);
            if (folder != null && Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder).Where(f => f.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".dgn", StringComparison.OrdinalIgnoreCase)).OrderBy(f => f))
                {
                    _list.Items.Add(file);
                }
            }
            _list.DoubleClick += (sender, e) => ShowDrawing(_list.SelectedItem as string);
        }

        private void ShowDrawing(string fileName)
        {
            if (fileName == null)
            {
                return;
            }
            var viewer = new DrawingViewerControl { Dock = DockStyle.Fill };
            var form = new Form { Text = Path.GetFileName(fileName), Width = 900, Height = 700 };
            form.Controls.Add(viewer);
            form.Show(FindForm());
            viewer.LoadDrawing(fileName);
        }
    }

    /// <summary>The settings dialog of colour by attribute; the main form only keeps a field of it.</summary>
    public class ColorAttributeSettingsForm : Form
    {
    }
}

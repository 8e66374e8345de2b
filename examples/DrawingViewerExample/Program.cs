using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TALLENEX.Applications.DrawingViewer.Controls;
using Teigha.TD;

namespace DrawingViewerExample
{
    /// <summary>
    /// The host's part of the drawing viewer: a form with a DrawingViewerControl that opens the
    /// drawing named on the command line. For a DWG the host reads the database and hands it to
    /// the view the control made.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Form form = new Form { Text = "Drawing viewer", ClientSize = new Size(800, 600) };
            DrawingViewerControl viewer = new DrawingViewerControl { Dock = DockStyle.Fill };
            form.Controls.Add(viewer);
            if (args.Length > 0)
            {
                form.Load += (sender, e) => Open(form, viewer, args[0]);
            }
            Application.Run(form);
        }

        private static void Open(Form form, DrawingViewerControl viewer, string fileName)
        {
            try
            {
                viewer.LoadDrawing(fileName);
                DrawingView view = (DrawingView)viewer.Controls[0];
                string title = fileName;
                if (view.IsDWG)
                {
                    OdDbDatabase database = OdDbDatabase.readFile(fileName);
                    view.TDDatabase = database;
                    view.ResetDevice(true);
                    title = database.getFilename();
                }
                form.Text = "Drawing viewer - " + title;
            }
            catch (FileNotFoundException ex)
            {
                MessageBox.Show(ex.Message + " " + ex.FileName, form.Text);
            }
        }
    }
}

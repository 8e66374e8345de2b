// Stand-in for ACEEstimatingLite.exe, the outside estimating program StruWalker's Generate Estimate starts (it can't be had here):
// it takes the same arguments (/F:"<estimate file>" /L:<language>), reads the estimate file and shows its items.
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ACEEstimatingLite
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            string file = args.First(arg => arg.StartsWith("/F:")).Substring(3).Trim('"');
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (string column in new[] { "Section", "Length (mm)", "kg/m", "Weight (kg)", "Quantity" })
            {
                list.Columns.Add(column, 110);
            }
            foreach (XElement item in XDocument.Load(file).Descendants("item"))
            {
                double length = double.Parse(item.Element("length").Value), kgm = double.Parse(item.Element("kgm").Value);
                list.Items.Add(new ListViewItem(new[] { (string)item.Element("sectionsize") ?? "", length.ToString(), kgm.ToString("0.##"),
                    (length / 1000 * kgm).ToString("0.#"), item.Element("quantity").Value }));
            }
            var form = new Form { Text = "ACE Estimating Lite - " + file, Width = 600, Height = 300 };
            form.Controls.Add(list);
            Application.Run(form);
        }
    }
}

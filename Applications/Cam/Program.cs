/*
 * Starts the CAM viewer. Main sets up Windows Forms and splits the command line through
 * ParseArguments into a license key, an optional piece file and batch groups. The key and groups
 * go to CamForm; a piece file is opened only after the form is first shown, and then the message
 * loop runs until the form closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.Forms;

[assembly: InternalsVisibleTo("Cam.Tests")]

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Start of the CAM viewer:
    /// <c>TALLENEX.Applications.Cam.exe [piece.nc1|piece.cam] [-license KEY] [in=dir/*.nc1 outtype=.cam ... [+ in=... ...]]</c>.
    /// "key=value" arguments form the command-line batch groups, a lone "+" starts the next group;
    /// the first other plain argument is the piece file opened when the window is shown.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // Both rendering defaults must be set before the first window is created, which is why
            // they come before CamForm is built.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string licenseKey;
            string pieceFile;
            List<List<string>> batchGroups = ParseArguments(args, out licenseKey, out pieceFile);

            // When no batch arguments were given, the form gets null rather than an empty list.
            CamForm form = new CamForm(licenseKey, batchGroups.Count > 0 ? batchGroups : null);
            if (pieceFile != null)
            {
                // Loading waits for Shown so the window exists first, and the path is made
                // absolute against the working directory at that moment.
                form.Shown += (sender, e) => form.LoadCamFile(Path.GetFullPath(pieceFile));
            }
            Application.Run(form);
        }

        /// <summary>
        /// Example: "a.nc1 in=x outtype=.cam + + in=y" gives pieceFile a.nc1 and the groups [in=x,
        /// outtype=.cam] and [in=y]. A repeated "+" never makes an empty group, because a group is
        /// added only when a key=value argument arrives.
        /// </summary>
        internal static List<List<string>> ParseArguments(string[] args, out string licenseKey, out string pieceFile)
        {
            licenseKey = null;
            pieceFile = null;
            List<List<string>> groups = new List<List<string>>();
            List<string> group = null;
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                // A trailing "-license" with nothing after it is ignored. Otherwise the next
                // argument is always taken as the key, even "+" or one containing "=".
                if (arg == "-license" && i + 1 < args.Length)
                {
                    licenseKey = args[++i];
                }
                else if (arg == "+")
                {
                    group = null;
                }
                else if (arg.Contains("="))
                {
                    if (group == null)
                    {
                        group = new List<string>();
                        groups.Add(group);
                    }
                    group.Add(arg);
                }
                else if (pieceFile == null && !arg.StartsWith("-"))
                {
                    pieceFile = arg;
                }
            }
            return groups;
        }
    }
}

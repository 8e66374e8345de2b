/*
 * Reads the main part's DSTV file, named by its CamFile attribute, and writes a copy to outputFile
 * with extra KO (marking) and SI (text) blocks inserted before the last EN line. Positions are
 * worked out from the main part's bounding box. Welds from the assembly and its child assemblies
 * that touch the main part are marked as lines between their two ends, unless their type and size
 * are excluded or an end is too close to an edge or a front-face BO hole. Each part welded to the
 * main part gets a closed outline, clamped inside the edge margin. NumFailedWelds,
 * CamFilenameNullOrEmpty and the log are never reset, so values from earlier calls on the same
 * instance carry over.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// Adds weld and layout marking to the DSTV (.nc1) file of an assembly's main part: each weld on
    /// the main part becomes a marked line (KO block) with its symbol text (SI block), and each
    /// part welded to it is outlined with its mark. Positions run along the main part's length (x)
    /// and across its web (y) on the front face. A mark too near an edge or a hole fails and is
    /// left out; the results are kept in <see cref="ResultsLog"/>.
    /// </summary>
    public class WeldMarkingDSTVExport
    {
        private const string CamFileKey = "CamFile";
        private readonly StringBuilder mLog = new StringBuilder();

        public WeldMarkingDSTVExport()
        {
            // The hole clearance used when placing marks is MinimumDistanceToHole + ToolDiameter /
            // 2 + ToolSafetyMargin, which with these defaults is 10 + 3 + 2 = 15.
            MinimumDistanceToEdge = 10.0;
            MinimumDistanceToHole = 10.0;
            MinimumTextHeight = 5.0;
            PreferredTextHeight = 10.0;
            ToolDiameter = 6.0;
            ToolSafetyMargin = 2.0;
            ExcludeWeldTypes = string.Empty;
            ExcludeWeldSizes = new Dictionary<Weld.WeldTypeEnum, double>();
        }

        public double MinimumDistanceToEdge { get; set; }

        public double MinimumDistanceToHole { get; set; }

        public double MinimumTextHeight { get; set; }

        public double PreferredTextHeight { get; set; }

        public double ToolDiameter { get; set; }

        public double ToolSafetyMargin { get; set; }

        public bool ExcludeFiltersEnabled { get; set; }

        /// <summary>The excluded weld types as listed in the options.</summary>
        public string ExcludeWeldTypes { get; set; }

        /// <summary>Weld types not marked when their size is the given one (-1: any size).</summary>
        public Dictionary<Weld.WeldTypeEnum, double> ExcludeWeldSizes { get; private set; }

        public int NumFailedWelds { get; private set; }

        /// <summary>
        /// Set true when the main part is missing, has no CamFile attribute, has an empty one, or
        /// names a file that does not exist; nothing sets it back to false.
        /// </summary>
        public bool CamFilenameNullOrEmpty { get; private set; }

        /// <summary>
        /// Both bend flags record whether a KA block appears in the DSTV file; they are only
        /// reported and do not stop the export.
        /// </summary>
        public bool HasBendsInMainPartDstv { get; private set; }

        public bool HasBendsInSecondaryPartDstv { get; private set; }

        public string ResultsLog
        {
            get { return mLog.ToString(); }
        }

        public void ExportWeldAndLayoutMarking(UnitsOfMeasurement units, int precision, Assembly assembly, string outputFile)
        {
            AssemblyWelding welding = new AssemblyWelding(assembly);
            Entity mainPart = welding.GetMainPart(assembly);
            mLog.AppendLine("Assembly: " + welding.AssemblyMark);
            string camFile = null;
            // Any of these conditions returns before outputFile is written.
            if (mainPart == null || !mainPart.GetAttribute(CamFileKey, out camFile) || string.IsNullOrEmpty(camFile))
            {
                CamFilenameNullOrEmpty = true;
                mLog.AppendLine("The main part has no nc file; nothing was written.");
                return;
            }
            if (!File.Exists(camFile))
            {
                CamFilenameNullOrEmpty = true;
                mLog.AppendLine("The main part's nc file was not found: " + camFile);
                return;
            }
            List<string> lines = File.ReadAllLines(camFile).ToList();
            HasBendsInMainPartDstv = HasBlock(lines, "KA");
            // The DSTV file of every other assembly part is opened just to look for a KA block;
            // parts without the attribute or without an existing file count as having no bends.
            HasBendsInSecondaryPartDstv = welding.GetAssemblyParts(assembly).Where(part => part != mainPart).Any(part =>
            {
                string file;
                return part.GetAttribute(CamFileKey, out file) && File.Exists(file) && HasBlock(File.ReadAllLines(file).ToList(), "KA");
            });
            mLog.AppendLine("Main part: " + welding.GetPartMark(mainPart) + "  nc file: " + camFile);

            Box box = mainPart.BoundingBox;
            // The longest box side is taken as the length (x) and the longer of the other two as
            // the width (y). Example: a size of (6000, 300, 150) gives lengthAxis 0, acrossAxis 1,
            // length 6000 and width 300.
            int lengthAxis = LargestAxis(box.Size, -1);
            int acrossAxis = LargestAxis(box.Size, lengthAxis);
            double length = box.Size[lengthAxis];
            double width = box.Size[acrossAxis];
            List<double[]> holes = Holes(lines);
            List<string> marks = new List<string>();
            List<string> texts = new List<string>();
            // Projects a model point onto the two chosen axes, measured from the box minimum, so x
            // runs along the length and y across; the third coordinate is dropped.
            Func<Vector3, double[]> local = point => new[] { point[lengthAxis] - box.MinPoint[lengthAxis], point[acrossAxis] - box.MinPoint[acrossAxis] };
            // A point is clear when it lies at least MinimumDistanceToEdge inside all four edges
            // and, for every hole, its distance to the hole centre minus the radius reaches the
            // hole clearance. Example with the defaults: for a 22 diameter hole at (100, 50), a
            // point must be at least 11 + 15 = 26 from (100, 50). Hole positions read from the
            // file are compared with the box-relative coordinates as they stand.
            Func<double[], bool> clear = point =>
                point[0] >= MinimumDistanceToEdge && point[0] <= length - MinimumDistanceToEdge &&
                point[1] >= MinimumDistanceToEdge && point[1] <= width - MinimumDistanceToEdge &&
                holes.All(hole => Math.Sqrt(Math.Pow(hole[0] - point[0], 2) + Math.Pow(hole[1] - point[1], 2)) - hole[2] / 2.0 >= MinimumDistanceToHole + ToolDiameter / 2.0 + ToolSafetyMargin);

            // Weld marking: the weld path and its symbol.
            List<Weld> welds = new[] { assembly }.Concat(assembly.GetChildAssemblies(true)).SelectMany(item => item.Entities).OfType<Weld>()
                .Where(weld => weld.MainPart == mainPart || weld.SecondaryPart == mainPart).ToList();
            // Counts every weld, excluded ones included, so the numbers in the log follow the
            // order of the weld list.
            int number = 0;
            foreach (Weld weld in welds)
            {
                number++;
                // Only the first line for the weld's Sides decides the exclusion and the symbol
                // text.
                Weld.WeldLine line = weld.GetLines(weld.Sides)[0];
                if (Excluded(line))
                {
                    mLog.AppendLine("Weld " + number + ": excluded (" + line.WeldType + ")");
                    continue;
                }
                double[] start = local(weld.Start);
                double[] end = local(weld.End);
                string text = Symbol(weld, line);
                // Only the two ends are tested. A weld that fails adds to NumFailedWelds and gets
                // no KO or SI entry.
                if (!clear(start) || !clear(end))
                {
                    NumFailedWelds++;
                    mLog.AppendLine("Weld " + number + ": FAILED, too near an edge or a hole (" + text + ")");
                    continue;
                }
                marks.Add(Point(start) + Environment.NewLine + Point(end));
                // The symbol text is placed at the midpoint of the weld line.
                texts.Add(Text(new[] { (start[0] + end[0]) / 2.0, (start[1] + end[1]) / 2.0 }, text));
                mLog.AppendLine("Weld " + number + ": marked " + text + " at x=" + new Length(start[0]).ToString(units, precision));
            }

            // Layout marking: the outline of each part welded to the main part, with its mark.
            foreach (Entity part in welds.Select(weld => weld.MainPart == mainPart ? weld.SecondaryPart : weld.MainPart).Where(part => part != null).Distinct())
            {
                // Partners come from the other side of each weld in the list, with nulls dropped
                // and duplicates removed, so a part welded several times is outlined once.
                // Excluded and failed welds still contribute their partner.
                Box partBox = part.BoundingBox;
                double[] min = local(partBox.MinPoint);
                double[] max = local(partBox.MaxPoint);
                double[][] corners = { new[] { min[0], min[1] }, new[] { max[0], min[1] }, new[] { max[0], max[1] }, new[] { min[0], max[1] } };
                // Corners are clamped into the edge margin instead of being tested, so layout
                // marks never fail and hole clearance is not checked for them. Example: with a
                // length of 6000 and a margin of 10, an x of -50 becomes 10 and 6100 becomes 5990.
                double[][] inside = corners.Select(corner => new[] { Clamp(corner[0], length), Clamp(corner[1], width) }).ToArray();
                // The first corner is repeated to close the outline, giving five points in one KO
                // block.
                marks.Add(string.Join(Environment.NewLine, inside.Concat(new[] { inside[0] }).Select(corner => Point(corner))));
                // Centre of the clamped rectangle, taken from opposite corners 0 and 2; the part
                // mark is written there.
                double[] centre = { (inside[0][0] + inside[2][0]) / 2.0, (inside[0][1] + inside[2][1]) / 2.0 };
                texts.Add(Text(centre, welding.GetPartMark(part)));
                mLog.AppendLine("Part " + welding.GetPartMark(part) + ": layout marked");
            }

            // New blocks go before the last line that trims to EN. If there is no such line they
            // are appended, and an EN is added after them.
            int endIndex = lines.FindLastIndex(text => text.Trim() == "EN");
            List<string> added = new List<string>();
            foreach (string mark in marks)
            {
                // Each mark gets its own KO header, whether it is a two-point weld line or a
                // five-point outline.
                added.Add("KO");
                added.AddRange(mark.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            }
            if (texts.Count > 0)
            {
                // All texts share one SI block, which is written only when at least one text
                // exists.
                added.Add("SI");
                added.AddRange(texts);
            }
            lines.InsertRange(endIndex < 0 ? lines.Count : endIndex, added);
            if (endIndex < 0)
            {
                lines.Add("EN");
            }
            // The source DSTV file is left unchanged; the result goes only to outputFile,
            // overwriting any existing file.
            File.WriteAllLines(outputFile, lines);
            mLog.AppendLine("Written: " + outputFile + " (" + NumFailedWelds + " failed marks)");
        }

        private bool Excluded(Weld.WeldLine line)
        {
            double size;
            // Applies only when ExcludeFiltersEnabled is set. Each weld type maps to one excluded
            // size: -1 excludes every size, and otherwise the line size in millimetres must match
            // within 1e-6.
            return ExcludeFiltersEnabled && ExcludeWeldSizes.TryGetValue(line.WeldType, out size) && (size == -1d || Math.Abs(size - line.Size.Millimeters) < 1e-6);
        }

        private static string Symbol(Weld weld, Weld.WeldLine line)
        {
            string size = line.Size.Millimeters.ToString("0.#", CultureInfo.InvariantCulture);
            // Example: a 6 mm fillet on both sides and all round gives "a6 both around". Any other
            // type gives its enum name, a space and the size, written with at most one decimal,
            // for example "4.5".
            string text = (line.WeldType == Weld.WeldTypeEnum.Fillet ? "a" : line.WeldType.ToString() + " ") + size;
            if (weld.Sides == Weld.WeldLinePositionEnum.Both)
            {
                text += " both";
            }
            return weld.Around ? text + " around" : text;
        }

        private static string Point(double[] point)
        {
            // Invariant culture keeps the dot as decimal separator. Each value is right-aligned in
            // ten characters with two decimals, after the face letter v.
            return string.Format(CultureInfo.InvariantCulture, "  v {0,10:0.00}  {1,10:0.00}", point[0], point[1]);
        }

        private string Text(double[] point, string text)
        {
            // PreferredTextHeight is used unless it is below MinimumTextHeight. The number written
            // before the height is always 0.
            double height = Math.Max(MinimumTextHeight, PreferredTextHeight);
            return string.Format(CultureInfo.InvariantCulture, "  v {0,10:0.00}  {1,10:0.00}  {2,8:0.00}  {3,8:0.00}  {4}", point[0], point[1], 0.0, height, text);
        }

        private double Clamp(double value, double limit)
        {
            // Max is applied before Min, so when the limit is under twice the margin the result is
            // the limit minus the margin. For a width of 15 and a margin of 10, every value
            // becomes 5.
            return Math.Min(Math.Max(value, MinimumDistanceToEdge), limit - MinimumDistanceToEdge);
        }

        private static int LargestAxis(Vector3 size, int except)
        {
            // Strict > keeps the lower axis on ties, and an except of -1 excludes no axis.
            int best = -1;
            for (int axis = 0; axis < 3; axis++)
            {
                if (axis != except && (best < 0 || size[axis] > size[best]))
                {
                    best = axis;
                }
            }
            return best;
        }

        private static bool HasBlock(List<string> lines, string block)
        {
            // Only trailing whitespace is ignored, so an indented block name is not found.
            return lines.Any(line => line.TrimEnd() == block);
        }

        /// <summary>The holes (x, y, diameter) of the front face from the BO blocks.</summary>
        private static List<double[]> Holes(List<string> lines)
        {
            List<double[]> holes = new List<double[]>();
            string block = null;
            foreach (string line in lines)
            {
                // A line counts as a block header when it starts with two letters and is two
                // characters long after trimming; every line after it belongs to that block until
                // the next header.
                if (line.Length >= 2 && char.IsLetter(line[0]) && char.IsLetter(line[1]) && line.Trim().Length == 2)
                {
                    block = line.Trim();
                    continue;
                }
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                double x, y, diameter;
                // Only BO lines with the face letter v and at least four fields are read. The
                // letters s, l, u, m and o are trimmed from the end of x and y before parsing, and
                // a line whose numbers do not parse is skipped.
                if (block == "BO" && parts.Length >= 4 && parts[0] == "v" &&
                    double.TryParse(parts[1].TrimEnd('s', 'l', 'u', 'm', 'o'), NumberStyles.Float, CultureInfo.InvariantCulture, out x) &&
                    double.TryParse(parts[2].TrimEnd('s', 'l', 'u', 'm', 'o'), NumberStyles.Float, CultureInfo.InvariantCulture, out y) &&
                    double.TryParse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture, out diameter))
                {
                    holes.Add(new[] { x, y, diameter });
                }
            }
            return holes;
        }
    }
}

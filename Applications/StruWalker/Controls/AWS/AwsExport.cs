/*
 * Builds an XML weld report for one assembly and saves it to a file. It holds a Parts list taken
 * from the welding object, a Welds list gathered from the assembly and its child assemblies, and a
 * root that records the unit system. All lengths pass through Format and all coordinates through
 * Point, so every number is written in the same unit, rounded to at most three decimals with a '.'
 * decimal point. Missing text values are written as empty strings, so every attribute is always
 * present.
 */
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls.AWS
{
    /// <summary>
    /// Writes the welds of an assembly as an AWS-XML weld file: the assembly, its parts, and per
    /// weld the parts it joins, its path and the symbol data of each welded side (AWS A2.4 terms).
    /// </summary>
    public class AwsExport
    {
        public void Export(UnitsOfMeasurement units, Assembly assembly, AssemblyWelding welding, string fileName)
        {
            string unitName = units == UnitsOfMeasurement.Imperial ? "inch" : "mm";
            // Writes one Part element per part the welding object reports. MainPart is true only
            // for the part equal to the one GetMainPart returns for this assembly.
            XElement parts = new XElement("Parts",
                welding.GetAssemblyParts(assembly).Select(part => new XElement("Part",
                    new XAttribute("Id", welding.GetPartId(part) ?? string.Empty),
                    new XAttribute("Mark", welding.GetPartMark(part) ?? string.Empty),
                    new XAttribute("Profile", welding.GetPartProfile(part) ?? string.Empty),
                    new XAttribute("Length", Format(welding.GetPartLength(part), units)),
                    new XAttribute("MainPart", part == welding.GetMainPart(assembly)))));
            // Welds come from the entities of the assembly itself, followed by those of
            // GetChildAssemblies(true), and are numbered 1, 2, 3 in that order across all of them.
            // For each Side, Both makes the first line Arrow and the second Other; Above gives
            // Other, and any other value gives Arrow. Intermittent is added only for stitched
            // welds, since XElement skips a null child. GrooveAngle is written unconverted.
            XElement welds = new XElement("Welds",
                new[] { assembly }.Concat(assembly.GetChildAssemblies(true)).SelectMany(item => item.Entities).OfType<Weld>().Select((weld, index) => new XElement("Weld",
                    new XAttribute("Number", index + 1),
                    new XAttribute("MainPart", welding.GetPartId(weld.MainPart) ?? string.Empty),
                    new XAttribute("SecondaryPart", welding.GetPartId(weld.SecondaryPart) ?? string.Empty),
                    new XAttribute("Standard", weld.Standard),
                    new XAttribute("ShopWeld", weld.ShopWeld),
                    new XAttribute("AllAround", weld.Around),
                    new XAttribute("Reference", weld.ReferenceText ?? string.Empty),
                    new XAttribute("Electrode", weld.ElectrodeClassification),
                    new XAttribute("Finish", weld.Finish),
                    new XAttribute("NDT", weld.NDTInspection),
                    new XAttribute("RootOpening", Format(weld.RootOpening, units)),
                    new XAttribute("RootFace", Format(weld.RootFace, units)),
                    Point("Start", weld.Start, units),
                    Point("End", weld.End, units),
                    weld.GetLines(weld.Sides).Select((line, side) => new XElement("Side",
                        new XAttribute("Position", weld.Sides == Weld.WeldLinePositionEnum.Both ? (side == 0 ? "Arrow" : "Other") : (weld.Sides == Weld.WeldLinePositionEnum.Above ? "Other" : "Arrow")),
                        new XAttribute("Type", line.WeldType),
                        new XAttribute("SizeDefinition", line.SizeDefinition),
                        new XAttribute("Size", Format(line.Size, units)),
                        new XAttribute("EffectiveThroat", Format(line.EffectiveThroat, units)),
                        new XAttribute("GrooveAngle", line.GrooveAngle.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("Contour", line.Contour),
                        new XAttribute("Process", line.WeldProcess),
                        new XAttribute("Length", Format(line.Length, units)),
                        weld.Stitch ? new XElement("Intermittent",
                            new XAttribute("Length", Format(line.StitchLength, units)),
                            new XAttribute("Pitch", Format(line.StitchPitch, units)),
                            new XAttribute("Offset", Format(line.StitchOffset, units))) : null)))));
            // Save writes the whole document to fileName in one go, replacing any file already
            // there. Model is empty when the assembly has no parent model.
            new XDocument(new XElement("AWSWeldData",
                new XAttribute("Units", unitName),
                new XElement("Assembly",
                    new XAttribute("Mark", welding.AssemblyMark ?? string.Empty),
                    new XAttribute("Quantity", welding.AssemblyCount),
                    new XAttribute("Model", assembly.ParentModel == null ? string.Empty : assembly.ParentModel.Name ?? string.Empty),
                    parts, welds))).Save(fileName);
        }

        /// <summary>
        /// Picks the Length's own inch or millimetre value, then rounds it to at most three
        /// decimals without trailing zeros: 12.34567 gives "12.346" and 10.5 gives "10.5".
        /// </summary>
        private static string Format(Length length, UnitsOfMeasurement units)
        {
            double value = units == UnitsOfMeasurement.Imperial ? length.Inches : length.Millimeters;
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private static XElement Point(string name, Vector3 point, UnitsOfMeasurement units)
        {
            // Vector coordinates are taken to be millimetres. Metric writes them as they are, and
            // imperial divides each by MillimetersPerInch before the same three-decimal
            // formatting.
            double scale = units == UnitsOfMeasurement.Imperial ? 1.0 / Length.MillimetersPerInch : 1.0;
            return new XElement(name,
                new XAttribute("X", (point.X * scale).ToString("0.###", CultureInfo.InvariantCulture)),
                new XAttribute("Y", (point.Y * scale).ToString("0.###", CultureInfo.InvariantCulture)),
                new XAttribute("Z", (point.Z * scale).ToString("0.###", CultureInfo.InvariantCulture)));
        }
    }
}

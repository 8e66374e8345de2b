namespace AdvanceSteelHostExample
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using Autodesk.AdvanceSteel.ConstructionTypes;
    using Autodesk.AdvanceSteel.Modelling;
    using Autodesk.AutoCAD.ApplicationServices.Core;
    using Autodesk.AutoCAD.Colors;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Runtime;

    /// <summary>
    /// The host's part for the add-in (005): fills the active drawing with a beam, a plate and a bolt
    /// pattern, loads the add-in, finds its command class and commands by their attributes and runs
    /// the command named on the command line. The add-in's dialogs are answered by the person at the screen.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var commandName = args.Length > 0 ? args[0].ToUpperInvariant() : "";
            var addInPath = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BIMReview.AdvanceSteelAddin.dll");

            var document = Application.DocumentManager.MdiActiveDocument;
            document.Name = "Warehouse.dwg";
            var steelLayer = new LayerTableRecord { Name = "Steel", Color = new Color(System.Drawing.Color.SteelBlue) };

            var beam = new Beam
            {
                IsMainPart = true, MainPartNumber = "A1", SinglePartNumber = "b1", Material = "S355", Role = "Beam",
                ProfSectionName = "HEA 200", ProfSectionType = "HEA", BeamLength = 6.0, Layer = "Steel",
                Representation = Solid(0, 0, 0, 6, 0.2, 0.19, steelLayer, null)
            };
            var plate = new Plate
            {
                MainPartNumber = "A1", SinglePartNumber = "p1", Material = "S235", Role = "End plate", Length = 0.3, Width = 0.2, Thickness = 0.015,
                Weight = 7.1, Layer = "Steel", Representation = Solid(6, -0.05, -0.05, 6.015, 0.25, 0.24, steelLayer, System.Drawing.Color.Orange)
            };
            var bolts = new BoltPattern
            {
                MainPartNumber = "", SinglePartNumber = "", Material = "8.8", Role = "Bolt", Layer = "Bolts",
                Representation = Solid(5.98, 0.02, 0.02, 6.04, 0.18, 0.17, steelLayer, System.Drawing.Color.Gold)
            };
            beam.Connections.Add(plate);
            plate.Connections.Add(beam);
            plate.Connections.Add(bolts);
            bolts.Connections.Add(plate);
            document.Drawing.Objects.AddRange(new AtomicElement[] { beam, plate, bolts });
            // Objects picked with grips before the command: the plate and the bolts.
            document.Editor.ImpliedSelection.AddRange(new object[] { plate, bolts });

            var addIn = Assembly.LoadFrom(addInPath);
            var commandClass = addIn.GetCustomAttributes<CommandClassAttribute>().Single().Type;
            var command = commandClass.GetMethods().FirstOrDefault(m => m.GetCustomAttributes<CommandMethodAttribute>().Any(a => a.GlobalName == commandName));
            if (command == null)
            {
                Console.Error.WriteLine("Usage: AdvanceSteelHostExample.exe EXPORTBIMREVIEWALL|EXPORTBIMREVIEWSELECTED|IMPORTBIMREVIEW [add-in.dll]");
                return 1;
            }

            command.Invoke(Activator.CreateInstance(commandClass), null);

            foreach (var part in document.Drawing.Objects.OfType<AtomicElement>())
            {
                Console.WriteLine("{0} {1}: user attributes [{2}]", part.Handle, part.Role, string.Join("|", Enumerable.Range(0, 10).Select(part.GetUserAttribute)));
            }
            return 0;
        }

        /// <summary>A box-shaped drawing entity (corners in metres); no colour of its own means ByLayer.</summary>
        private static Entity Solid(double x0, double y0, double z0, double x1, double y1, double z1, LayerTableRecord layer, System.Drawing.Color? color)
        {
            var entity = new Entity { Minimum = new[] { x0, y0, z0 }, Maximum = new[] { x1, y1, z1 }, Layer = layer };
            entity.EntityColor.IsByLayer = color == null;
            if (color != null)
            {
                entity.Color = new Color(color.Value);
            }
            return entity;
        }
    }
}

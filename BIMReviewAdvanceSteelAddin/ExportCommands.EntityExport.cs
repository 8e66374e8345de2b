using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Geometry.SolidModel;
using Autodesk.AdvanceSteel.CADAccess;
using Aas = Autodesk.AdvanceSteel.ConstructionTypes;
using AssemblyCADLink = Autodesk.AdvanceSteel.CADLink;
using Entity = TALLENEX.Applications.StruWalker.Controls.Entity;
using Model = TALLENEX.Applications.StruWalker.Controls.StruWalkerModel;

namespace BIMReviewAdvanceSteelAddin
{
    public partial class ExportCommands
    {
        /// <summary>Model units are metres; StruWalker geometry, like the exported lengths, is in millimetres.</summary>
        private const double MillimetresPerModelUnit = 1000.0;

        /// <summary>
        /// Adds one entity for the production object to the model: its body read back from the
        /// ACIS export, its colour, its attributes (the handle under "ID", so an import can find
        /// the object again) and its assembly. An object already exported in this run is skipped.
        /// </summary>
        private void ProcessEntity(Model model, FilerObject filerObject, string handle)
        {
            if (!mProcessedObjectIds.Add(filerObject.ASId))
                return;

            var body = new Model.Body();
            body.Solid = ExportSolid(ref filerObject);

            var entity = new Entity(model, body);
            entity.InstanceID = handle;
            var color = GetColor(filerObject);
            entity.InitialColor = color;
            entity.DisplayColor = color;

            entity.SetAttribute(IdentifierAttributeKey, handle);
            ApplyAttributes(entity, filerObject);

            if (filerObject.IsKindOf(FilerObject.eObjectType.kASGenericProductionObject))
            {
                // A main part owns its assembly; any other part takes the assembly of the part
                // with its main part number found through the elements it is connected to.
                var atomicElement = (Aas.AtomicElement)filerObject;
                var assembly = GetOrProcessAssembly(model, atomicElement);
                if (null == assembly)
                {
                    IEnumerable<AssemblyCADLink.Database.ObjectId> connectedElements;
                    atomicElement.GetConnectedElements(out connectedElements, 1);
                    assembly = GetAssembly(model, atomicElement, connectedElements);
                }
                entity.ParentAssembly = assembly;
            }

            model.Entities.Add(entity);
        }

        /// <summary>
        /// Writes the part's solids to a temporary ACIS file and reads them back, one box lump per
        /// solid; null when no file was written (nothing to explode, or the write failed).
        /// </summary>
        private BrepSolid ExportSolid(ref FilerObject filerObject)
        {
            var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sat");
            ExportToACIS(ref filerObject, fileName);
            if (!File.Exists(fileName))
                return null;

            try
            {
                var solid = new BrepSolid();
                foreach (var cadSolid in Autodesk.AutoCAD.DatabaseServices.Body.AcisIn(fileName).OfType<Autodesk.AutoCAD.DatabaseServices.Entity>())
                {
                    solid.AddLump(BoxLump(ToMillimetres(cadSolid.Minimum), ToMillimetres(cadSolid.Maximum)));
                }
                return solid;
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        private static Vector3 ToMillimetres(double[] point)
        {
            return new Vector3(point[0] * MillimetresPerModelUnit, point[1] * MillimetresPerModelUnit, point[2] * MillimetresPerModelUnit);
        }

        /// <summary>The box between two corners: six planar faces sharing eight vertices and twelve edges, outer loops anticlockwise seen from outside.</summary>
        private static Lump BoxLump(Vector3 min, Vector3 max)
        {
            var size = max - min;
            var vertices = new Vertex[8];
            for (var i = 0; i < 8; i++)
            {
                vertices[i] = new Vertex(min + new Vector3((i & 1) * size.X, ((i >> 1) & 1) * size.Y, ((i >> 2) & 1) * size.Z));
            }

            var faceCorners = new[]
            {
                new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 },
                new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 }
            };
            var edges = new Dictionary<int, Edge>();
            var faces = new List<Face>();
            foreach (var corners in faceCorners)
            {
                var coedges = new Coedge[4];
                for (var i = 0; i < 4; i++)
                {
                    int a = corners[i], b = corners[(i + 1) % 4];
                    var key = Math.Min(a, b) * 8 + Math.Max(a, b);
                    Edge edge;
                    if (!edges.TryGetValue(key, out edge))
                    {
                        edge = new Edge(vertices[a], vertices[b]);
                        vertices[a].AddEdge(edge);
                        vertices[b].AddEdge(edge);
                        edges.Add(key, edge);
                    }
                    coedges[i] = new Coedge(null, edge, edge.StartVertex == vertices[a] ? Coedge.Direction.FORWARD : Coedge.Direction.REVERSE);
                }
                var plane = new Plane(vertices[corners[0]].Position, vertices[corners[1]].Position, vertices[corners[2]].Position);
                faces.Add(new Face(plane, new[] { new Loop(coedges) }));
            }
            return new Lump(new[] { new Shell(faces.ToArray()) });
        }
    }
}

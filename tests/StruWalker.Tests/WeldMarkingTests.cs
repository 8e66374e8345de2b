/*
 * Builds the sample model in memory, gives its R1 rafter a copied CAM file and a 6 fillet weld on
 * both sides, and runs the DSTV weld-marking export for the rafter's assembly. It then reopens the
 * output with PieceView and expects the weld's mark among the piece's fittings. The temporary
 * files get GUID names and are deleted at the end.
 */
using System;
using System.IO;
using System.Linq;
using TALLENEX.Applications.Cam;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>S20's DSTV weld marking, the export the batch Mark runs for each assembly (below the licence).</summary>
    public class WeldMarkingTests
    {
        [Fact]
        public void S20_WeldMarkedFileOpensInCamWithTheWeldText()
        {
            StruWalkerModel model = SampleModel.Build().Models[0];
            Entity rafter = model.Entities.First(entity => { object mark; return entity.GetAttribute("Mark", out mark) && (string)mark == "R1"; });
            string nc = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".nc1");
            // The sample .nc1 is found relative to the test output folder, four levels up.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "../../../../Applications/Cam/samples/beam.nc1"), nc);
            rafter.SetAttribute("CamFile", nc);
            var weld = new Weld(model, rafter, model.Entities[0]) { Start = new Vector3(1000, 0, 3000), End = new Vector3(1100, 0, 3000), Sides = Weld.WeldLinePositionEnum.Both, ParentAssembly = rafter.ParentAssembly };
            weld.Above.WeldType = Weld.WeldTypeEnum.Fillet;
            weld.Above.Size = new Length(6);
            model.Entities.Add(weld);

            string marked = nc.Replace(".nc1", "_WeldMarked.nc1");
            new WeldMarkingDSTVExport().ExportWeldAndLayoutMarking(UnitsOfMeasurement.Metric, 2, rafter.ParentAssembly, marked);
            PieceView piece = PieceView.LoadCamFile(marked, true, false);
            // The expected mark "a6 both" reflects the weld's Size of 6 and its Both sides
            // setting.
            Assert.Contains("a6 both", piece.OriginalPiece.Fittings.Select(fitting => fitting.MarkName));
            File.Delete(nc);
            File.Delete(marked);
        }
    }
}

/*
 * Builds a small two-model steel document in memory and saves it as a native binary file for the
 * tests. Frame has four 3000 long columns on a 6000 by 4000 grid, plus two 6000 rails at height
 * 3000 along y 0 and y 4000. Annex has one 2000 post at x 10000. Every member is a 300 by 150
 * rectangle swept along local Z and then placed by a matrix.
 */
using System;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Geometry.SolidModel;
using TALLENEX.Shared.Utility;

namespace StruWalker.Tests
{
    /// <summary>A small frame of rectangular members in two models, written as a native file for the tests (and for the sample model).</summary>
    public static class SampleModel
    {
        public static StruWalkerDocument Build()
        {
            var document = new StruWalkerDocument();
            var frame = new StruWalkerModel(StruWalkerModel.ModelSource.BswxModel) { Name = "Frame" };
            frame.AddAttributeDefinition("Mark", typeof(string));
            frame.AddAttributeDefinition("Length", typeof(Length));
            var bay = new Assembly(frame);
            bay.SetAttribute("Mark", "B1");
            frame.AddAssembly(bay);
            for (int i = 0; i < 4; i++)
            {
                // i % 2 * 6000 gives x values 0, 6000, 0, 6000, and i / 2 * 4000 gives y values 0,
                // 0, 4000, 4000, so C1 is at the origin and C3 is at (0, 4000).
                AddMember(frame, bay, "C" + (i + 1), 3000, new Matrix4(Matrix3.Identity, new Vector3(i % 2 * 6000, i / 2 * 4000, 0)));
            }
            // A quarter turn about Y is applied to the rails, named alongX, so their Z sweep lies
            // horizontally.
            Matrix3 alongX = Matrix3.RotationAboutAxis(Vector3.YAxis, Math.PI / 2);
            AddMember(frame, bay, "R1", 6000, new Matrix4(alongX, new Vector3(0, 0, 3000)));
            AddMember(frame, bay, "R2", 6000, new Matrix4(alongX, new Vector3(0, 4000, 3000)));
            document.AddModel(frame);

            var annex = new StruWalkerModel(StruWalkerModel.ModelSource.BswxModel) { Name = "Annex" };
            annex.AddAttributeDefinition("Mark", typeof(string));
            annex.AddAttributeDefinition("Length", typeof(Length));
            var post = new Assembly(annex);
            post.SetAttribute("Mark", "P1");
            annex.AddAssembly(post);
            AddMember(annex, post, "P1", 2000, new Matrix4(Matrix3.Identity, new Vector3(10000, 0, 0)));
            document.AddModel(annex);
            return document;
        }

        public static string Write(string fileName)
        {
            // The document is rebuilt on each call, so every test gets a fresh copy on disk.
            Build().SerializeToFile(fileName, StruWalkerDocument.FileFormat.CurrentBinary, new AdditionalSerialisedData());
            return fileName;
        }

        private static void AddMember(StruWalkerModel model, Assembly assembly, string mark, double length, Matrix4 placement)
        {
            Face face;
            Construct.MakeRectangleFace(300, 150, out face);
            BrepSolid solid;
            // The sweep runs from the origin along +Z by the member length, so placement alone
            // sets position and direction.
            Sweep.SweepFace(face, new Vector3(0, 0, length), out solid);
            var entity = new Entity(model, new StruWalkerModel.Body { Solid = solid }) { ParentAssembly = assembly, EntityTransform = placement };
            entity.SetAttribute("Mark", mark);
            // The Length attribute repeats the swept length.
            entity.SetAttribute("Length", new Length(length));
            model.Entities.Add(entity);
        }
    }
}

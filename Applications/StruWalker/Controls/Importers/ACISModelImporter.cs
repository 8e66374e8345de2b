/*
 * Parses an ACIS text file into an ACISSolidModel. The first line gives the version and, if
 * present, the body count, and the second line gives the product. Each record after the third line
 * adds its type name to Records. LoadFile replaces SolidModel only after the whole file parses, so
 * a file that fails leaves the earlier model in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TALLENEX.Applications.StruWalker.Controls.Importers
{
    /// <summary>Reads an ACIS text (.sat) file: its header and its entity records.</summary>
    public class ACISModelImporter
    {
        public ACISSolidModel SolidModel { get; private set; }

        public void LoadFile(string fileName)
        {
            string[] lines = File.ReadAllLines(fileName);
            // Fewer than three lines cannot hold the header, so the file is rejected.
            if (lines.Length < 3)
            {
                throw new InvalidDataException("Not an ACIS file: " + fileName);
            }
            string[] header = lines[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            ACISSolidModel model = new ACISSolidModel();
            // int.Parse throws FormatException if the first token is not a number.
            model.Version = int.Parse(header[0], CultureInfo.InvariantCulture);
            model.BodyCount = header.Length > 2 ? int.Parse(header[2], CultureInfo.InvariantCulture) : 0;
            model.Product = lines[1].Trim();
            // Entity records follow the three header lines; each ends with '#'.
            string body = string.Join(" ", lines.Skip(3));
            foreach (string record in body.Split('#').Select(text => text.Trim()).Where(text => text.Length > 0))
            {
                string type = record.Split(new[] { ' ' }, 2)[0];
                // When the first word starts with '-', the type is taken from the second word; if
                // there is no second word, the first one stays.
                if (type.StartsWith("-"))
                {
                    type = record.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(1) ?? type;
                }
                // The end marker stops the scan, so anything after it is ignored and not added.
                if (type == "End-of-ACIS-data")
                {
                    break;
                }
                model.Records.Add(type);
            }
            SolidModel = model;
        }
    }

    /// <summary>The contents of an ACIS file: its version, bodies and the type of each entity record.</summary>
    public class ACISSolidModel
    {
        private readonly List<string> mRecords = new List<string>();

        public int Version { get; set; }

        public int BodyCount { get; set; }

        public string Product { get; set; }

        public List<string> Records
        {
            get { return mRecords; }
        }
    }
}

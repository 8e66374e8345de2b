/*
 * Converts each model of the document to a KML folder of placemarks, one for each entity with a
 * defined bounding box, and stores the KML text as doc.kml in a zip. Placemark builds an entity's
 * six box faces in model millimetres, together with its colour and attribute text. Polygon turns
 * each face into a closed ring of longitude, latitude and altitude, scaling millimetres to degrees
 * about the fixed origin.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ionic.Zip;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// Writes the document as a KMZ file (a zip holding doc.kml) for Google Earth: each entity is
    /// its bounding box drawn as six faces in the entity's colour, with its attributes as the
    /// description. Model millimetres are placed east (X), north (Y) and up (Z) of 0N 0E.
    /// </summary>
    public class KmzExport
    {
        /// <summary>
        /// Both axes take their degrees per metre from this one figure; east-west it is also
        /// divided by the cosine of the origin latitude.
        /// </summary>
        private const double MetresPerDegreeLatitude = 111320.0;
        // The document holds no geographic position, so the model origin is placed at 0N 0E.
        private const double OriginLatitude = 0.0;
        private const double OriginLongitude = 0.0;
        /// <summary>
        /// Every element is created in this namespace, so the whole tree is written as KML 2.2.
        /// </summary>
        private static readonly XNamespace Kml = "http://www.opengis.net/kml/2.2";
        private readonly StruWalkerControl mStruWalkerControl;

        public KmzExport(StruWalkerControl struWalkerControl)
        {
            mStruWalkerControl = struWalkerControl;
        }

        /// <summary>Asks for a file name and writes the document to it.</summary>
        public void ExportDocument()
        {
            mStruWalkerControl.ExportDocument("Google Earth File (*.kmz)|*.kmz", Write);
        }

        public void Write(StruWalkerDocument document, string fileName)
        {
            XElement folder = new XElement(Kml + "Document", new XElement(Kml + "name", Path.GetFileNameWithoutExtension(fileName)));
            foreach (StruWalkerModel model in document.Models)
            {
                // There is one folder per model; a null model name becomes an empty name element.
                XElement modelFolder = new XElement(Kml + "Folder", new XElement(Kml + "name", model.Name ?? string.Empty));
                // Entities without a defined box are skipped, so they never reach Placemark.
                foreach (Entity entity in model.Entities.Where(entity => entity.WorldBoundingBox.IsDefined))
                {
                    modelFolder.Add(Placemark(entity));
                }
                folder.Add(modelFolder);
            }
            // The XML text becomes UTF-8 bytes and is stored as the zip's only entry; Save writes
            // the zip to the chosen path.
            byte[] kml = Encoding.UTF8.GetBytes(new XDocument(new XElement(Kml + "kml", folder)).ToString());
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry("doc.kml", kml);
                zip.Save(fileName);
            }
        }

        private XElement Placemark(Entity entity)
        {
            Box box = entity.WorldBoundingBox;
            Vector3 min = box.MinPoint;
            Vector3 max = box.MaxPoint;
            // There is one line per non-null attribute, such as Length: 1.5, with values in
            // invariant format.
            string description = string.Join("\n", entity.Attributes.Where(pair => pair.Value != null).Select(pair => pair.Key + ": " + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
            // KML colours are hex in alpha, blue, green, red order: opaque red (A 255, R 255, G 0,
            // B 0) gives ff0000ff.
            string colour = ((entity.DisplayColor.A << 24) | (entity.DisplayColor.B << 16) | (entity.DisplayColor.G << 8) | entity.DisplayColor.R).ToString("x8");
            // The rows are bottom, top, the faces at minimum and maximum Y, then the faces at
            // minimum and maximum X; each row lists four corners as x, y, z triples.
            double[][] faces =
            {
                new[] { min.X, min.Y, min.Z, max.X, min.Y, min.Z, max.X, max.Y, min.Z, min.X, max.Y, min.Z },
                new[] { min.X, min.Y, max.Z, max.X, min.Y, max.Z, max.X, max.Y, max.Z, min.X, max.Y, max.Z },
                new[] { min.X, min.Y, min.Z, max.X, min.Y, min.Z, max.X, min.Y, max.Z, min.X, min.Y, max.Z },
                new[] { min.X, max.Y, min.Z, max.X, max.Y, min.Z, max.X, max.Y, max.Z, min.X, max.Y, max.Z },
                new[] { min.X, min.Y, min.Z, min.X, max.Y, min.Z, min.X, max.Y, max.Z, min.X, min.Y, max.Z },
                new[] { max.X, min.Y, min.Z, max.X, max.Y, min.Z, max.X, max.Y, max.Z, max.X, min.Y, max.Z }
            };
            // An entity without an instance id is named Entity.
            return new XElement(Kml + "Placemark",
                new XElement(Kml + "name", string.IsNullOrEmpty(entity.InstanceID) ? "Entity" : entity.InstanceID),
                new XElement(Kml + "description", description),
                new XElement(Kml + "Style", new XElement(Kml + "PolyStyle", new XElement(Kml + "color", colour))),
                new XElement(Kml + "MultiGeometry", faces.Select(Polygon)));
        }

        /// <summary>A closed ring of four model points (x, y, z in millimetres).</summary>
        private XElement Polygon(double[] points)
        {
            StringBuilder coordinates = new StringBuilder();
            // Five points for four corners: i = 4 maps back to corner 0, which closes the ring.
            for (int i = 0; i <= 4; i++)
            {
                int p = (i % 4) * 3;
                // Millimetres to metres to degrees: y = 111,320,000 mm is 111,320 m, which is one
                // degree north.
                double latitude = OriginLatitude + points[p + 1] / 1000.0 / MetresPerDegreeLatitude;
                // At the origin latitude of 0 the cosine is 1, so X scales exactly like Y.
                double longitude = OriginLongitude + points[p] / 1000.0 / (MetresPerDegreeLatitude * Math.Cos(OriginLatitude * Math.PI / 180.0));
                // Longitude comes first, then latitude, then altitude in metres to three decimals;
                // the trailing space is removed by Trim below.
                coordinates.AppendFormat(CultureInfo.InvariantCulture, "{0:0.#########},{1:0.#########},{2:0.###} ", longitude, latitude, points[p + 2] / 1000.0);
            }
            // relativeToGround puts each face's height above the terrain rather than above sea
            // level.
            return new XElement(Kml + "Polygon",
                new XElement(Kml + "altitudeMode", "relativeToGround"),
                new XElement(Kml + "outerBoundaryIs", new XElement(Kml + "LinearRing", new XElement(Kml + "coordinates", coordinates.ToString().Trim()))));
        }
    }
}

/*
 * Builds an IFC 2x3 STEP file in memory and writes it in one go. Write resets the entity counter
 * and adds the fixed entities: owner, units, context, project, site, building, storey and the
 * relations that link them. It then adds one placed bounding-box proxy for each entity whose box
 * is defined, plus a property set when that entity has non-null attributes. Add is the only writer
 * of the DATA section: it numbers each record and returns that number, so any entity that is
 * referenced is added before the one that points to it. Text, Real and NewGlobalId format the
 * values placed into the records.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// Writes the document as an IFC 2x3 file (STEP text): one building element proxy per entity,
    /// shown by its bounding box, with the entity's attributes as a property set.
    /// </summary>
    public class IfcExport
    {
        /// <summary>
        /// Index i of this string is the character for the 6-bit value i, so each character of a
        /// global id encodes six bits.
        /// </summary>
        private const string Base64Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";
        private readonly StruWalkerControl mStruWalkerControl;
        /// <summary>
        /// Holds the DATA section as it is built; the header is written around it only after every
        /// entity has its number.
        /// </summary>
        private readonly StringBuilder mData = new StringBuilder();
        /// <summary>
        /// The last entity number handed out; Add increments it before use, so numbering starts at
        /// #1.
        /// </summary>
        private int mNext;

        public IfcExport(StruWalkerControl struWalkerControl)
        {
            mStruWalkerControl = struWalkerControl;
        }

        /// <summary>Asks for a file name and writes the document to it.</summary>
        public void ExportDocument()
        {
            mStruWalkerControl.ExportDocument("IFC File (*.ifc)|*.ifc", Write);
        }

        public void Write(StruWalkerDocument document, string fileName)
        {
            // Clearing both lets one instance export more than once without carrying records or
            // numbers over from the previous run.
            mData.Clear();
            mNext = 0;
            // The person becomes #1 and the organisation #2, and the next record refers to them as
            // #1 and #2.
            int person = Add("IFCPERSON($,$,'',$,$,$,$,$)");
            int organisation = Add("IFCORGANIZATION($,'',$,$,$)");
            int user = Add("IFCPERSONANDORGANIZATION(#{0},#{1},$)", person, organisation);
            int application = Add("IFCAPPLICATION(#{0},'1.0','StruWalker','StruWalker')", organisation);
            // The creation time is whole seconds since the Unix epoch, truncated by the cast to
            // long.
            int history = Add("IFCOWNERHISTORY(#{0},#{1},$,.ADDED.,$,$,$,{2})", user, application, (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
            int length = Add("IFCSIUNIT(*,.LENGTHUNIT.,.MILLI.,.METRE.)");
            int units = Add("IFCUNITASSIGNMENT((#{0}))", length);
            int origin = Add("IFCCARTESIANPOINT((0.,0.,0.))");
            int world = Add("IFCAXIS2PLACEMENT3D(#{0},$,$)", origin);
            int context = Add("IFCGEOMETRICREPRESENTATIONCONTEXT($,'Model',3,1.E-05,#{0},$)", world);
            // Text returns the name already quoted, so {2} has no quotes of its own, unlike the
            // global id slots.
            int project = Add("IFCPROJECT('{0}',#{1},{2},$,$,$,$,(#{3}),#{4})", NewGlobalId(), history, Text(Path.GetFileNameWithoutExtension(fileName)), context, units);
            int sitePlacement = Add("IFCLOCALPLACEMENT($,#{0})", world);
            int site = Add("IFCSITE('{0}',#{1},'Site',$,$,#{2},$,$,.ELEMENT.,$,$,$,$,$)", NewGlobalId(), history, sitePlacement);
            // Each placement is relative to the one above it and uses the identity axis at the
            // origin, so site, building and storey all coincide with the world origin.
            int buildingPlacement = Add("IFCLOCALPLACEMENT(#{0},#{1})", sitePlacement, world);
            int building = Add("IFCBUILDING('{0}',#{1},'Building',$,$,#{2},$,$,.ELEMENT.,$,$,$)", NewGlobalId(), history, buildingPlacement);
            int storeyPlacement = Add("IFCLOCALPLACEMENT(#{0},#{1})", buildingPlacement, world);
            int storey = Add("IFCBUILDINGSTOREY('{0}',#{1},'Level 0',$,$,#{2},$,$,.ELEMENT.,0.)", NewGlobalId(), history, storeyPlacement);
            // These three relations chain project, site, building and storey into one spatial
            // tree.
            Add("IFCRELAGGREGATES('{0}',#{1},$,$,#{2},(#{3}))", NewGlobalId(), history, project, site);
            Add("IFCRELAGGREGATES('{0}',#{1},$,$,#{2},(#{3}))", NewGlobalId(), history, site, building);
            Add("IFCRELAGGREGATES('{0}',#{1},$,$,#{2},(#{3}))", NewGlobalId(), history, building, storey);

            List<int> elements = new List<int>();
            foreach (StruWalkerModel model in document.Models)
            {
                foreach (Entity entity in model.Entities)
                {
                    Box box = entity.WorldBoundingBox;
                    // An entity without a defined box gets no element, no properties and no place
                    // in the containment list.
                    if (!box.IsDefined)
                    {
                        continue;
                    }
                    // The element is placed at the box's minimum corner, and its box shape starts
                    // at the local origin with the box's size, so it covers min to min + size. For
                    // example, min (100, 200, 0) with size (50, 50, 3000) spans to (150, 250,
                    // 3000) in millimetres.
                    int corner = Add("IFCCARTESIANPOINT(({0},{1},{2}))", Real(box.MinPoint.X), Real(box.MinPoint.Y), Real(box.MinPoint.Z));
                    // The inner Add runs first because it is an argument, so the axis placement
                    // takes the lower number and the local placement the next one.
                    int placement = Add("IFCLOCALPLACEMENT(#{0},#{1})", storeyPlacement, Add("IFCAXIS2PLACEMENT3D(#{0},$,$)", corner));
                    int boxCorner = Add("IFCCARTESIANPOINT((0.,0.,0.))");
                    Vector3 size = box.Size;
                    int boundingBox = Add("IFCBOUNDINGBOX(#{0},{1},{2},{3})", boxCorner, Real(size.X), Real(size.Y), Real(size.Z));
                    int shape = Add("IFCSHAPEREPRESENTATION(#{0},'Box','BoundingBox',(#{1}))", context, boundingBox);
                    int definition = Add("IFCPRODUCTDEFINITIONSHAPE($,$,(#{0}))", shape);
                    // The entity's instance id goes in the tag slot; a null id becomes $ through
                    // Text.
                    int element = Add("IFCBUILDINGELEMENTPROXY('{0}',#{1},{2},$,$,#{3},#{4},{5},$)", NewGlobalId(), history, Text(Name(entity)), placement, definition, Text(entity.InstanceID));
                    elements.Add(element);

                    List<int> properties = new List<int>();
                    // Attributes with null values are left out; a value such as 1.5 is written
                    // with a dot whatever the system culture.
                    foreach (KeyValuePair<AttributeDefinition, object> attribute in entity.Attributes.Where(pair => pair.Value != null))
                    {
                        properties.Add(Add("IFCPROPERTYSINGLEVALUE({0},$,IFCLABEL({1}),$)", Text(attribute.Key.ToString()), Text(Convert.ToString(attribute.Value, CultureInfo.InvariantCulture))));
                    }
                    // A property set with an empty list would be written as (), so it is added
                    // only when at least one property exists.
                    if (properties.Count > 0)
                    {
                        int set = Add("IFCPROPERTYSET('{0}',#{1},'Attributes',$,({2}))", NewGlobalId(), history, References(properties));
                        Add("IFCRELDEFINESBYPROPERTIES('{0}',#{1},$,$,(#{2}),#{3})", NewGlobalId(), history, element, set);
                    }
                }
            }
            // Likewise, the containment relation is written only when at least one element was
            // added.
            if (elements.Count > 0)
            {
                Add("IFCRELCONTAINEDINSPATIALSTRUCTURE('{0}',#{1},$,$,({2}),#{3})", NewGlobalId(), history, References(elements), storey);
            }

            StringBuilder file = new StringBuilder();
            file.AppendLine("ISO-10303-21;");
            file.AppendLine("HEADER;");
            file.AppendLine("FILE_DESCRIPTION(('ViewDefinition [CoordinationView]'),'2;1');");
            // The time stamp here is local time, while the owner history uses UTC seconds.
            file.AppendFormat("FILE_NAME({0},'{1}',(''),(''),'StruWalker','StruWalker','');", Text(Path.GetFileName(fileName)), DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)).AppendLine();
            file.AppendLine("FILE_SCHEMA(('IFC2X3'));");
            file.AppendLine("ENDSEC;");
            file.AppendLine("DATA;");
            file.Append(mData);
            file.AppendLine("ENDSEC;");
            file.AppendLine("END-ISO-10303-21;");
            // ASCII is enough because Text turns every character outside printable ASCII into \X2\
            // codes.
            File.WriteAllText(fileName, file.ToString(), Encoding.ASCII);
        }

        /// <summary>
        /// The format is applied with the invariant culture, so numbers in args never get a comma
        /// as decimal separator. The returned number is used as a #reference.
        /// </summary>
        private int Add(string format, params object[] args)
        {
            int id = ++mNext;
            mData.Append('#').Append(id).Append('=').AppendFormat(CultureInfo.InvariantCulture, format, args).AppendLine(";");
            return id;
        }

        /// <summary>
        /// Uses the first of Name, Mark and Profile whose attribute exists and is not null; if none
        /// qualifies, the element is named Entity.
        /// </summary>
        private static string Name(Entity entity)
        {
            foreach (string key in new[] { "Name", "Mark", "Profile" })
            {
                object value;
                if (entity.GetAttribute(key, out value) && value != null)
                {
                    return value.ToString();
                }
            }
            return "Entity";
        }

        /// <summary>
        /// For ids 5, 9 and 12 this gives #5,#9,#12, the body of a STEP list.
        /// </summary>
        private static string References(IEnumerable<int> ids)
        {
            return string.Join(",", ids.Select(id => "#" + id));
        }

        private static string Real(double value)
        {
            // The format always keeps one decimal place, so STEP reads the value as a real, and
            // rounds to at most four: 12 gives 12.0 and 3.14159 gives 3.1416.
            string text = value.ToString("0.0###", CultureInfo.InvariantCulture);
            return text;
        }

        /// <summary>A STEP string: quotes doubled, characters outside printable ASCII as \X2\ codes.</summary>
        private static string Text(string value)
        {
            if (value == null)
            {
                // $ is the STEP unset value, so a null becomes an empty attribute rather than an
                // empty string.
                return "$";
            }
            StringBuilder text = new StringBuilder("'");
            foreach (char c in value)
            {
                if (c == '\'')
                {
                    text.Append("''");
                }
                else if (c == '\\')
                {
                    // A backslash starts STEP control codes, so a literal one is doubled.
                    text.Append("\\\\");
                }
                else if (c < 32 || c > 126)
                {
                    // Control characters and anything past the tilde become a four-digit hex code:
                    // é (U+00E9) turns into \X2\00E9\X0\.
                    text.Append("\\X2\\").Append(((int)c).ToString("X4")).Append("\\X0\\");
                }
                else
                {
                    text.Append(c);
                }
            }
            return text.Append('\'').ToString();
        }

        /// <summary>A new GUID in IFC's 22-character form.</summary>
        private static string NewGlobalId()
        {
            byte[] bytes = Guid.NewGuid().ToByteArray();
            // 128 bits padded to 132 = 22 characters of 6 bits; the first character carries 2 bits.
            string bits = "0000" + string.Concat(bytes.Select(b => Convert.ToString(b, 2).PadLeft(8, '0')));
            char[] result = new char[22];
            for (int i = 0; i < 22; i++)
            {
                // Each slice of six bits parses as base 2 to a value from 0 to 63 and picks that
                // alphabet character: 000000 gives 0 and 111111 gives $.
                result[i] = Base64Chars[Convert.ToInt32(bits.Substring(i * 6, 6), 2)];
            }
            return new string(result);
        }
    }
}

/*
 * Manages a loaded model's connections. It checks that the model's members carry profile and grade
 * attributes, adds, renames and deletes connections under unique names, and records which entities
 * use a connection by storing that connection's name under one attribute key per entity. Because
 * the link is by name, renaming and deleting rewrite or strip that attribute on every entity that
 * carries the old name. ExtractTemplatesFromSelected splits the selected members into columns and
 * beams by their bounding boxes, groups them according to the connection's template type, and
 * builds one topology per group with section, grade, slope and height offset. Design goes through
 * the directories manager's singleton, and Run turns its yes-or-no answer into a status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Geometry;

namespace BIMConnect
{
    /// <summary>
    /// The model side of BIMConnect: checks that a model can carry connections, keeps the model's
    /// connections, finds the members a connection joins among the selected entities, and marks
    /// the entities a connection is applied to (attribute <see cref="ConnectionAttributeKey"/>).
    /// Designing a connection is the external program's work (<see cref="BIMConnectDirectoriesManager"/>).
    /// </summary>
    public class BIMConnectManager
    {
        /// <summary>
        /// One key per entity, so an entity's mark holds a single connection name.
        /// </summary>
        public const string ConnectionAttributeKey = "BIMConnection";
        /// <summary>
        /// Keys of the entity attributes read as a member's section and grade; a member missing
        /// either fails validation.
        /// </summary>
        private const string ProfileKey = "Profile";
        private const string GradeKey = "Material";

        public BIMConnectManager(StruWalkerModel model)
        {
            Model = model;
        }

        public StruWalkerModel Model { get; set; }

        public static int MaxConnectionNameLength
        {
            get { return 32; }
        }

        /// <summary>The connection types the installed program offers; null without it.</summary>
        public static List<BIMConnection> ConnectionsList
        {
            // Calls the directories manager on every read; nothing is cached here.
            get { return BIMConnectDirectoriesManager.Instance.LoadConnectionCatalogue(); }
        }

        public bool IsValid
        {
            // Builds the whole report, scanning all entities, each time it is read.
            get { return ModelValidationReport().Rows.Count == 0; }
        }

        /// <summary>One row (Title, Error) per reason the model cannot carry connections.</summary>
        public DataTable ModelValidationReport()
        {
            DataTable table = new DataTable("ModelValidation");
            table.Columns.Add("Title", typeof(string));
            table.Columns.Add("Error", typeof(string));
            // A missing model gives a single row and stops, since the member checks need entities.
            if (Model == null)
            {
                table.Rows.Add("Model", "No model is loaded");
                return table;
            }
            List<Entity> members = Model.Entities.Where(IsMember).ToList();
            // With no members the profile and grade counts below are both zero, so this is the
            // only row added.
            if (members.Count == 0)
            {
                table.Rows.Add(Model.Name, "The model has no members");
            }
            int noProfile = members.Count(member => string.IsNullOrEmpty(ReadText(member, ProfileKey)));
            if (noProfile > 0)
            {
                table.Rows.Add(Model.Name, noProfile + " members have no " + ProfileKey);
            }
            int noGrade = members.Count(member => string.IsNullOrEmpty(ReadText(member, GradeKey)));
            if (noGrade > 0)
            {
                table.Rows.Add(Model.Name, noGrade + " members have no " + GradeKey);
            }
            return table;
        }

        /// <summary>Adds the connection to the model under a unique name; a defined connection goes to the program for design.</summary>
        public void AddConnection(BIMConnection connection, bool addToList, bool manualAdd)
        {
            if (Model == null || connection == null)
            {
                return;
            }
            if (addToList)
            {
                // Cuts the base to 28 characters, leaving room for a space and up to three digits
                // within 32. If "Splice" is taken, the loop tries "Splice 1", then "Splice 2",
                // until the name is free.
                string baseName = connection.Name ?? connection.ConnectionType.ToString();
                if (baseName.Length > MaxConnectionNameLength - 4)
                {
                    baseName = baseName.Substring(0, MaxConnectionNameLength - 4);
                }
                string name = baseName;
                for (int i = 1; NameExists(name); i++)
                {
                    name = baseName + " " + i;
                }
                connection.Name = name;
                Model.BIMConnections.Add(connection);
            }
            // A manual add skips the design run and leaves Status as it was.
            if (!manualAdd)
            {
                Run(connection);
            }
        }

        /// <summary>Removes the connection from the model and from the entities it was applied to.</summary>
        public void DeleteConnection(BIMConnection connection)
        {
            if (Model == null || connection == null)
            {
                return;
            }
            Model.BIMConnections.Remove(connection);
            // Marks are matched on the name, which AddConnection and RenameConnection keep unique
            // in the model, so only this connection's marks are stripped.
            foreach (Entity entity in Model.Entities.Where(entity => AppliedName(entity) == connection.Name))
            {
                entity.RemoveAttribute(ConnectionAttributeKey);
            }
        }

        /// <summary>Marks the selected entities with the connection; false when none is selected.</summary>
        public bool ApplyConnection(BIMConnection connection)
        {
            // Without a model or connection the list is empty, so nothing is marked and the result
            // is false.
            List<Entity> selected = Model == null || connection == null ? new List<Entity>() : Model.GetSelectedEntities().ToList();
            foreach (Entity entity in selected)
            {
                entity.SetAttribute(ConnectionAttributeKey, connection.Name);
            }
            return selected.Count > 0;
        }

        /// <summary>
        /// Takes the given connections (all when null) off the entities. <paramref name="removedCount"/>
        /// counts the marks taken off, <paramref name="affectedCount"/> the connections they belonged to.
        /// </summary>
        public bool RemoveConnection(List<Entity> entities, List<BIMConnection> connections, out int removedCount, out int affectedCount)
        {
            // A null list stands for every connection. Example: entities marked A, A and B with
            // connections [A] give removedCount 2 and affectedCount 1.
            HashSet<string> names = connections == null ? null : new HashSet<string>(connections.Select(connection => connection.Name));
            HashSet<string> affected = new HashSet<string>();
            removedCount = 0;
            foreach (Entity entity in entities)
            {
                string name = AppliedName(entity);
                if (name != null && (names == null || names.Contains(name)))
                {
                    entity.RemoveAttribute(ConnectionAttributeKey);
                    affected.Add(name);
                    removedCount++;
                }
            }
            affectedCount = affected.Count;
            return removedCount > 0;
        }

        public bool HasAppliedConnectionOnSelected()
        {
            return Model != null && Model.GetSelectedEntities().Any(entity => AppliedName(entity) != null);
        }

        /// <summary>Sends the connection to the program again; true when it was redesigned.</summary>
        public bool ModifyConnection(BIMConnection connection)
        {
            // Run sets Status whether or not the design succeeds.
            return connection != null && Run(connection);
        }

        /// <summary>Renames the connection and its marks; false when the model already has the name.</summary>
        public bool RenameConnection(BIMConnection connection, string newName)
        {
            // The new name is checked against every connection, this one included, so renaming to
            // the current name returns false.
            if (Model == null || connection == null || string.IsNullOrEmpty(newName) || NameExists(newName))
            {
                return false;
            }
            // Marks are rewritten before Name changes, because the lookup matches the old name.
            foreach (Entity entity in Model.Entities.Where(entity => AppliedName(entity) == connection.Name))
            {
                entity.SetAttribute(ConnectionAttributeKey, newName);
            }
            connection.Name = newName;
            return true;
        }

        /// <summary>Opens the design results the program wrote for the connection.</summary>
        public static void OpenResults(BIMConnection connection)
        {
            if (connection != null && File.Exists(connection.ResultData))
            {
                // Opens the results file with the program the shell associates with its type.
                Process.Start(connection.ResultData);
            }
        }

        /// <summary>The groups of selected members the connection's template type can join.</summary>
        public List<BIMConnectionTopology> ExtractTemplatesFromSelected(BIMConnection connection)
        {
            List<BIMConnectionTopology> templates = new List<BIMConnectionTopology>();
            if (Model == null || connection == null)
            {
                return templates;
            }
            // Columns are members whose box is taller than its horizontal diagonal; every other
            // member counts as a beam. Both lists keep the selection order.
            List<Entity> members = Model.GetSelectedEntities().Where(IsMember).ToList();
            List<Entity> columns = members.Where(IsColumn).ToList();
            List<Entity> beams = members.Where(member => !IsColumn(member)).ToList();
            switch (connection.ConnectionTemplateType)
            {
                case BIMConnection.CON_TEMPLATE_TYPE.T1:
                    // Each consecutive pair in selection order becomes one joint, with the lower
                    // box first, so three columns give the pairs 1–2 and 2–3.
                    for (int i = 0; i + 1 < columns.Count; i++)
                    {
                        List<Entity> pair = columns.Skip(i).Take(2).OrderBy(column => column.WorldBoundingBox.MinPoint.Z).ToList();
                        templates.Add(Topology(new[] { pair[0], pair[1] }, new[] { BIMConnectionMember.MemberType.ColBelow, BIMConnectionMember.MemberType.ColAbove }));
                    }
                    break;
                case BIMConnection.CON_TEMPLATE_TYPE.T2:
                    for (int i = 0; i + 1 < beams.Count; i++)
                    {
                        // Consecutive beams in selection order become the left and right beams of
                        // one splice.
                        templates.Add(Topology(new[] { beams[i], beams[i + 1] }, new[] { BIMConnectionMember.MemberType.BeamLeft, BIMConnectionMember.MemberType.BeamRight }));
                    }
                    break;
                case BIMConnection.CON_TEMPLATE_TYPE.T3:
                    foreach (Entity column in columns)
                    {
                        templates.Add(Topology(new[] { column }, new[] { BIMConnectionMember.MemberType.Column }));
                    }
                    break;
                case BIMConnection.CON_TEMPLATE_TYPE.T4:
                    foreach (Entity column in columns)
                    {
                        AddWithSecondaryBeams(templates, column, BIMConnectionMember.MemberType.Column, beams, connection.SecondaryBeams);
                    }
                    break;
                case BIMConnection.CON_TEMPLATE_TYPE.T5:
                    foreach (Entity primary in beams)
                    {
                        // The primary is left out of its own candidates, so a beam never pairs
                        // with itself.
                        AddWithSecondaryBeams(templates, primary, BIMConnectionMember.MemberType.Beam, beams.Where(beam => beam != primary).ToList(), connection.SecondaryBeams);
                    }
                    break;
            }
            return templates;
        }

        /// <summary>Checks the connection's members; the status becomes Error when one lacks the data the design needs.</summary>
        public void ConnectionValidationReport(BIMConnection connection)
        {
            if (connection == null)
            {
                return;
            }
            // Needs at least one member, and a section and grade on every member.
            bool valid = connection.Template != null && connection.Template.Members.Count > 0 &&
                         connection.Template.All(member => !string.IsNullOrEmpty(member.OriginalSection) && !string.IsNullOrEmpty(member.Grade));
            // A valid connection returns to undefined rather than ready, because only Run sets
            // ready after a design.
            connection.Status = valid ? (int)BIMConnection.STATUS_TYPE.STATUS_UNDEFINED : BIMConnectionTopology.ConnectionStatus.Error;
        }

        private bool Run(BIMConnection connection)
        {
            bool designed = BIMConnectDirectoriesManager.Instance.RunConnection(connection);
            connection.Status = (int)(designed ? BIMConnection.STATUS_TYPE.STATUS_READY : BIMConnection.STATUS_TYPE.STATUS_ERROR_RUN);
            return designed;
        }

        private void AddWithSecondaryBeams(List<BIMConnectionTopology> templates, Entity primary, BIMConnectionMember.MemberType primaryType, List<Entity> beams, BIMConnection.SECONDARY_BEAMS secondary)
        {
            // Secondary beams are those whose world box intersects the primary's, taken in list
            // order. TwoBeams needs two of them and every other option one; with too few, no
            // topology is added for this primary.
            List<Entity> touching = beams.Where(beam => beam.WorldBoundingBox.Intersects(primary.WorldBoundingBox)).ToList();
            int needed = secondary == BIMConnection.SECONDARY_BEAMS.TwoBeams ? 2 : 1;
            if (touching.Count < needed)
            {
                return;
            }
            switch (secondary)
            {
                case BIMConnection.SECONDARY_BEAMS.TwoBeams:
                    templates.Add(Topology(new[] { primary, touching[0], touching[1] }, new[] { primaryType, BIMConnectionMember.MemberType.BeamLeft, BIMConnectionMember.MemberType.BeamRight }));
                    break;
                case BIMConnection.SECONDARY_BEAMS.RightBeam:
                    templates.Add(Topology(new[] { primary, touching[0] }, new[] { primaryType, BIMConnectionMember.MemberType.BeamRight }));
                    break;
                default:
                    // Covers None and LeftBeam; both take the first touching beam as the left
                    // beam.
                    templates.Add(Topology(new[] { primary, touching[0] }, new[] { primaryType, BIMConnectionMember.MemberType.BeamLeft }));
                    break;
            }
        }

        private static BIMConnectionTopology Topology(Entity[] entities, BIMConnectionMember.MemberType[] types)
        {
            BIMConnectionTopology topology = new BIMConnectionTopology();
            // Offsets are measured from the first entity's top, so the first member always gets 0.
            double top = entities[0].WorldBoundingBox.MaxPoint.Z;
            for (int i = 0; i < entities.Length; i++)
            {
                Vector3 size = entities[i].WorldBoundingBox.Size;
                // Slope comes from the box size: atan2 of height over horizontal diagonal. A box
                // 3000 long, 0 wide and 3000 high gives 45 degrees, a flat beam 0 and an upright
                // column 90. Box sizes are not negative, so the angle stays between 0 and 90.
                double horizontal = Math.Sqrt(size.X * size.X + size.Y * size.Y);
                topology.Members.Add(new BIMConnectionMember(entities[i], types[i])
                {
                    OriginalSection = ReadText(entities[i], ProfileKey),
                    Grade = ReadText(entities[i], GradeKey),
                    Angle = Math.Atan2(size.Z, horizontal) * 180.0 / Math.PI,
                    YOffset = entities[i].WorldBoundingBox.MaxPoint.Z - top
                });
            }
            return topology;
        }

        private bool NameExists(string name)
        {
            // An exact, case-sensitive match against the model's connections.
            return Model.BIMConnections.Any(connection => connection.Name == name);
        }

        private static string AppliedName(Entity entity)
        {
            string name;
            // Null when the entity carries no connection mark.
            return entity.GetAttribute(ConnectionAttributeKey, out name) ? name : null;
        }

        private static bool IsMember(Entity entity)
        {
            StruWalkerModel.Body.BodyType type;
            // Uses the body's BodyType attribute when the entity has one; otherwise any entity
            // with a profile counts as a member.
            return entity.Body != null && entity.Body.GetAttribute("BodyType", out type) ? type == StruWalkerModel.Body.BodyType.Member : !string.IsNullOrEmpty(ReadText(entity, ProfileKey));
        }

        /// <summary>A member whose box is taller than it is long.</summary>
        private static bool IsColumn(Entity entity)
        {
            Vector3 size = entity.WorldBoundingBox.Size;
            return size.Z > Math.Sqrt(size.X * size.X + size.Y * size.Y);
        }

        private static string ReadText(Entity entity, string key)
        {
            object value;
            // Null when the attribute is missing or holds null; otherwise the value's ToString
            // text.
            return entity.GetAttribute(key, out value) && value != null ? value.ToString() : null;
        }
    }
}

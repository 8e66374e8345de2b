/*
 * Runs a clash check for a document on a BackgroundWorker and holds the check's settings, filters,
 * exclusions and results. Start wires up the worker, and FindClashes then runs on the worker
 * thread. It builds each group's entity list, pairs the entities, moves each paired entity's solid
 * into world space once, and tests each pair for an intersection and, if asked, for a near miss.
 * Progress goes out as phase, value and total packed in an int array and raised as ProgressEvent.
 * When the worker ends, Complete sets Status to Results, Stopped or Error, replaces the results
 * only on success, and raises CompleteEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using TALLENEX.Shared.Clash;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Geometry.SolidModel;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls.Clash
{
    /// <summary>
    /// A clash check of a document: entities of its selection groups, less the filtered and excluded
    /// ones, are checked in pairs through <see cref="ClashEngine"/> (bounding boxes first, then the
    /// solids in world space); each clash becomes a <see cref="ClashResult"/>.
    /// </summary>
    public partial class ClashJob
    {
        /// <summary>
        /// The constructor sets Ready and Start sets Processing, and Complete moves the job to
        /// Results, Stopped or Error.
        /// </summary>
        public enum ClashStatus
        {
            Ready,
            Processing,
            Results,
            Stopped,
            Error
        }

        /// <summary>
        /// Supplies the models and named selection sets that the groups refer to by identifier.
        /// </summary>
        private readonly StruWalkerDocument mDocument;
        private readonly List<ClashResult> mResults = new List<ClashResult>();
        private readonly List<ClashGroup> mSelectionGroups = new List<ClashGroup>();
        private readonly List<ClashFilter> mFilters = new List<ClashFilter>();
        /// <summary>
        /// Filled by ClashBusinessLogic.ReadClashExcludeFiles, and read by GroupEntities only when
        /// UseStruCadExcludeFiles is set.
        /// </summary>
        private readonly HashSet<string> mExcludedInstanceIds = new HashSet<string>();
        /// <summary>
        /// Default display colour for each result status, exposed as a live dictionary so it can be
        /// changed per job.
        /// </summary>
        private readonly Dictionary<ClashResult.ResultStatus, Color> mClashStatusColours = new Dictionary<ClashResult.ResultStatus, Color>
        {
            { ClashResult.ResultStatus.New, Color.Red },
            { ClashResult.ResultStatus.ApprovedConflict, Color.Orange },
            { ClashResult.ResultStatus.Conflict, Color.Magenta },
            { ClashResult.ResultStatus.Undefined, Color.Yellow },
            { ClashResult.ResultStatus.FalsePositive, Color.Green },
            { ClashResult.ResultStatus.Error, Color.Black }
        };

        /// <summary>
        /// Each Start creates a new worker, and the worker is left out of the job's serialized
        /// state.
        /// </summary>
        [NonSerialized]
        private BackgroundWorker mWorker;

        /// <summary>
        /// Both unit settings start from the given units, and overlap checking is on by default.
        /// </summary>
        public ClashJob(UnitsOfMeasurement units, StruWalkerDocument document)
        {
            mDocument = document;
            OverlapUnits = units;
            MinimumDistanceUnits = units;
            CheckOverlap = true;
            Status = ClashStatus.Ready;
        }

        [field: NonSerialized]
        public event ProgressEventHandler ProgressEvent;

        [field: NonSerialized]
        public event CompleteEventHandler CompleteEvent;

        /// <summary>Selected in the job grid; the results of active jobs are shown.</summary>
        public bool Active { get; set; }

        public bool Locked { get; set; }

        /// <summary>Just added in the grid and not yet selected there.</summary>
        public bool New { get; set; }

        public ClashStatus Status { get; private set; }

        /// <summary>Percentage of the current phase done.</summary>
        public int Progress { get; set; }

        /// <summary>What went wrong when <see cref="Status"/> is Error.</summary>
        public string ErrorText { get; private set; }

        /// <summary>Pairs the last run skipped because an entity had no solid.</summary>
        public int SkippedEntityCount { get; private set; }

        /// <summary>
        /// Returns the live list, which Complete clears and refills in place, so anyone holding
        /// this reference sees the new results.
        /// </summary>
        public List<ClashResult> Results { get { return mResults; } }

        public List<ClashGroup> SelectionGroups { get { return mSelectionGroups; } }

        public List<ClashFilter> Filters { get { return mFilters; } }

        /// <summary>Overlaps shallower than <see cref="OverlapTolerance"/> are not reported.</summary>
        public bool CheckOverlap { get; set; }

        /// <summary>Also report solids closer than <see cref="MinimumDistance"/>.</summary>
        public bool CheckMinimumDistance { get; set; }

        /// <summary>
        /// Used in millimetres, and a negative value counts as zero.
        /// </summary>
        public Length OverlapTolerance { get; set; }

        /// <summary>
        /// A value of zero or less turns the near-miss test off even when CheckMinimumDistance is
        /// set.
        /// </summary>
        public Length MinimumDistance { get; set; }

        public UnitsOfMeasurement OverlapUnits { get; set; }

        public UnitsOfMeasurement MinimumDistanceUnits { get; set; }

        public ClashBusinessLogic.OmitFlags OmitObjectFlags { get; set; }

        public string ExclusionFilesFolderPath { get; set; }

        /// <summary>
        /// When false, GroupEntities ignores excluded ids even if the set holds some.
        /// </summary>
        public bool UseStruCadExcludeFiles { get; set; }

        /// <summary>Instance ids read from the exclude files.</summary>
        public HashSet<string> ExcludedInstanceIds { get { return mExcludedInstanceIds; } }

        public Dictionary<ClashResult.ResultStatus, Color> ClashStatusColours { get { return mClashStatusColours; } }

        /// <summary>Runs the check in the background; progress and completion are raised on the caller's thread.</summary>
        public void Start()
        {
            // A second Start while the job is running is ignored, so each job has at most one
            // worker running.
            if (Status == ClashStatus.Processing)
            {
                return;
            }
            Status = ClashStatus.Processing;
            mWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // DoWork writes this on the worker thread, and RunWorkerCompleted reads it after
            // DoWork has returned.
            List<ClashResult> found = null;
            mWorker.DoWork += (sender, e) => found = FindClashes((BackgroundWorker)sender);
            mWorker.ProgressChanged += (sender, e) =>
            {
                // The array is the one built by Report, in the order phase, value, total.
                var progress = (int[])e.UserState;
                OnProgress(progress[0], progress[1], progress[2]);
            };
            // FindClashes returns null when it sees cancellation, and a cancel requested after it
            // finished also discards its list, so both cases end as Stopped.
            mWorker.RunWorkerCompleted += (sender, e) => Complete(e.Error, e.Cancelled || mWorker.CancellationPending ? null : found);
            mWorker.RunWorkerAsync();
        }

        public void Stop()
        {
            // Only requests cancellation: the worker notices it at the next pair of the check
            // loop, and Complete then sets Stopped.
            if (mWorker != null && mWorker.IsBusy)
            {
                mWorker.CancelAsync();
            }
        }

        private void Complete(Exception error, List<ClashResult> found)
        {
            // An exception thrown by FindClashes arrives here, and the previous results are kept.
            if (error != null)
            {
                Status = ClashStatus.Error;
                ErrorText = error.Message;
            }
            else if (found == null)
            {
                Status = ClashStatus.Stopped;
            }
            else
            {
                mResults.Clear();
                mResults.AddRange(found);
                Status = ClashStatus.Results;
                ErrorText = null;
            }
            // Set to 100 on every outcome, so a progress display ends full.
            Progress = 100;
            CompleteEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnProgress(int phase, int value, int total)
        {
            // A phase with nothing to do, such as one with no pairs, reports a total of 1 instead
            // of 0.
            ProgressEvent?.Invoke(this, new ProgressEventArgs(phase, value, Math.Max(total, 1)));
        }

        private void Report(BackgroundWorker worker, int phase, int value, int total)
        {
            // The percentage argument stays 0 because the real numbers travel in the user state.
            worker.ReportProgress(0, new[] { phase, value, total });
        }

        private List<ClashResult> FindClashes(BackgroundWorker worker)
        {
            // Phase 0: the entities of each group.
            var groups = mSelectionGroups.Select((group, index) => { Report(worker, 0, index, mSelectionGroups.Count); return GroupEntities(group); }).ToList();

            // Phase 1: the pairs to check and the entities' solids in world space.
            var pairs = new List<Tuple<Entity, Entity>>();
            // Holds each ordered pair added, and the reverse lookup drops (b, a) once (a, b) is
            // in. A pair met twice, through a self-clashing group or an entity in two groups, is
            // therefore checked once. Example: a self-clashing group {P, Q} yields only (P, Q);
            // (Q, P) is dropped by the reverse check and (P, P) by a != b.
            var seen = new HashSet<Tuple<Entity, Entity>>();
            for (int i = 0; i < groups.Count; i++)
            {
                // Starting j at i visits each pair of groups once, and i == j pairs a group with
                // itself.
                for (int j = i; j < groups.Count; j++)
                {
                    // A group is checked against itself only when SelfClash is set.
                    if (i == j && !mSelectionGroups[i].SelfClash)
                    {
                        continue;
                    }
                    foreach (Entity a in groups[i])
                    {
                        foreach (Entity b in groups[j])
                        {
                            if (a != b && !seen.Contains(Tuple.Create(b, a)) && seen.Add(Tuple.Create(a, b)))
                            {
                                pairs.Add(Tuple.Create(a, b));
                            }
                        }
                    }
                }
            }
            var solids = new Dictionary<Entity, BrepSolid>();
            // Each entity in any pair gets its world solid built once, however many pairs it is
            // in.
            var entities = pairs.SelectMany(pair => new[] { pair.Item1, pair.Item2 }).Distinct().ToList();
            for (int i = 0; i < entities.Count; i++)
            {
                Report(worker, 1, i, entities.Count);
                // GroupEntities keeps only entities with a body and a solid, so Body.Solid is not
                // null here.
                solids[entities[i]] = TransformedSolid(entities[i].Body.Solid, WorldTransform(entities[i]));
            }

            // Phase 3 (and 2 for the near misses): the clash check itself.
            double overlap = CheckOverlap ? Math.Max(0.0, OverlapTolerance.Millimeters) : 0.0;
            // Zero when the near-miss check is off or the distance is not positive, and zero skips
            // the near-miss block below.
            double minimum = CheckMinimumDistance ? Math.Max(0.0, MinimumDistance.Millimeters) : 0.0;
            var results = new List<ClashResult>();
            for (int i = 0; i < pairs.Count; i++)
            {
                // Cancellation is checked once per pair and only in this loop, so the earlier
                // phases always run to the end.
                if (worker != null && worker.CancellationPending)
                {
                    return null;
                }
                Report(worker, 3, i, pairs.Count);
                BrepSolid solidA = solids[pairs[i].Item1];
                BrepSolid solidB = solids[pairs[i].Item2];
                // The tolerance is split between the two solids, so a 4 mm overlap tolerance
                // passes -2 for each. Only pairs that pass this quick test go on to the exact
                // CheckClash.
                if (ClashEngine.CheckQuickClash(solidA, solidB, null, null, -overlap / 2.0, -overlap / 2.0))
                {
                    Vector3 point;
                    if (ClashEngine.CheckClash(solidA, solidB, false, out point))
                    {
                        // References count up from 1 in the order clashes are found. The continue
                        // stops a clashing pair from being reported again as a near miss.
                        results.Add(new ClashResult(this, results.Count + 1, pairs[i].Item1, pairs[i].Item2, ClashResult.ResultType.Clash, point));
                        continue;
                    }
                }
                // A pair that did not clash is tested again, this time with +minimum/2 passed for
                // each solid.
                if (minimum > 0 && ClashEngine.CheckQuickClash(solidA, solidB, null, null, minimum / 2.0, minimum / 2.0))
                {
                    // Reported as phase 2 so that near-miss work shows separately in the progress
                    // display.
                    Report(worker, 2, i, pairs.Count);
                    Vector3 nearA, nearB;
                    // Distance is measured between vertices only. The reported point is the
                    // midpoint of the two nearest vertices, so vertices at x=0 and x=6 give x=3.
                    if (NearestVertices(solidA, solidB, out nearA, out nearB) < minimum)
                    {
                        results.Add(new ClashResult(this, results.Count + 1, pairs[i].Item1, pairs[i].Item2, ClashResult.ResultType.MinimumDistance, (nearA + nearB) / 2.0));
                    }
                }
            }
            return results;
        }

        /// <summary>The group's entities that have a solid and are neither filtered nor excluded.</summary>
        private List<Entity> GroupEntities(ClashGroup group)
        {
            // A group whose model is not in the document yields no entities.
            StruWalkerModel model = mDocument.Models.FirstOrDefault(item => item.Identifier == group.ModelIdentifier);
            if (model == null)
            {
                return new List<Entity>();
            }
            IEnumerable<Entity> entities = model.Entities;
            switch (group.GroupType)
            {
                // All is not listed, so it keeps every entity of the model.
                case ClashGroup.SelectionGroupType.Visible:
                    entities = entities.Where(entity => !entity.Hidden);
                    break;
                case ClashGroup.SelectionGroupType.Attribute:
                case ClashGroup.SelectionGroupType.AttributeValue:
                    // The key may be the attribute's name or its key, and the first match wins.
                    // Both group types keep entities whose own or body attribute has
                    // SelectionValue as its string value, and no matching definition gives an
                    // empty group.
                    AttributeDefinition definition = model.AttributeDefinitions.FirstOrDefault(item => item.Name == group.SelectionKey || item.Key == group.SelectionKey);
                    entities = definition == null ? Enumerable.Empty<Entity>() : entities.Where(entity =>
                        entity.Attributes.HasStringValue(definition, group.SelectionValue) ||
                        (entity.Body != null && entity.Body.Attributes.HasStringValue(definition, group.SelectionValue)));
                    break;
                case ClashGroup.SelectionGroupType.SelectionSet:
                    // The set must have the group's name and belong to the same model.
                    ClashSelection selection = mDocument.ClashSelectionSets.FirstOrDefault(item => item.Name == group.SelectionKey && item.ModelIdentifier == model.Identifier);
                    // Stored indexes outside the model's entity list are dropped, and each kept
                    // entity brings its child entities with it.
                    entities = selection == null ? Enumerable.Empty<Entity>() : selection.EntityIndexes
                        .Where(index => index >= 0 && index < model.Entities.Count)
                        .Select(index => model.Entities[index])
                        .SelectMany(entity => new[] { entity }.Concat(entity.GetChildEntities(true)));
                    break;
            }
            // Distinct drops entities that came in twice, such as a child also picked by index. An
            // entity is then removed if any filter matches it or if its instance id is excluded.
            // Entities without an instance id are never excluded.
            var kept = entities.Distinct()
                .Where(entity => !mFilters.Any(filter => filter.Matches(entity)))
                .Where(entity => !UseStruCadExcludeFiles || entity.InstanceID == null || !mExcludedInstanceIds.Contains(entity.InstanceID))
                .ToList();
            // Counts kept entities that have no body or no solid, and the next line leaves those
            // entities out of the returned list.
            SkippedEntityCount = kept.Count(entity => entity.Body == null || entity.Body.Solid == null);
            return kept.Where(entity => entity.Body != null && entity.Body.Solid != null).ToList();
        }

        /// <summary>The entity's placement in its model followed by the model's placement in the world.</summary>
        private static Matrix4 WorldTransform(Entity entity)
        {
            Matrix4 entityTransform = entity.EntityTransform;
            Matrix4 modelTransform = entity.ParentModel.ModelTransform;
            // Rotation is the model rotation times the entity rotation, and the entity's offset
            // goes through the whole model transform, so a point p ends at M(E p).
            return new Matrix4(modelTransform.Matrix3 * entityTransform.Matrix3, modelTransform * entityTransform.Translation);
        }

        private static double NearestVertices(BrepSolid solidA, BrepSolid solidB, out Vector3 nearA, out Vector3 nearB)
        {
            // Stays MaxValue when either solid has no vertices, so the caller's less-than-minimum
            // test fails.
            double best = double.MaxValue;
            nearA = nearB = Vector3.Zero;
            // Compares every vertex of A with every vertex of B, so the cost grows with the
            // product of the two vertex counts.
            foreach (Vertex a in solidA.VertexList)
            {
                foreach (Vertex b in solidB.VertexList)
                {
                    double distance = (a.Position - b.Position).Length();
                    if (distance < best)
                    {
                        best = distance;
                        nearA = a.Position;
                        nearB = b.Position;
                    }
                }
            }
            return best;
        }

        /// <summary>A copy of the solid moved by the (rigid) transform.</summary>
        private static BrepSolid TransformedSolid(BrepSolid solid, Matrix4 transform)
        {
            // Maps each source vertex and edge to its single copy, so faces that share an edge or
            // a vertex still share it in the copy.
            var vertices = new Dictionary<Vertex, Vertex>();
            var edges = new Dictionary<Edge, Edge>();
            Func<Vertex, Vertex> vertexCopy = vertex =>
            {
                Vertex copy;
                if (!vertices.TryGetValue(vertex, out copy))
                {
                    // Vertex positions are moved with the full transform, rotation and translation
                    // together.
                    vertices[vertex] = copy = new Vertex(transform * vertex.Position);
                }
                return copy;
            };
            Func<Edge, Edge> edgeCopy = edge =>
            {
                Edge copy;
                if (!edges.TryGetValue(edge, out copy))
                {
                    copy = new Edge(vertexCopy(edge.StartVertex), vertexCopy(edge.EndVertex));
                    var arc = edge.Curve as Arc;
                    var line = edge.Curve as Line;
                    if (arc != null)
                    {
                        // Centres and origins move as points, while axes and directions only
                        // rotate. The radius is kept unchanged, which holds for a rigid transform.
                        copy.Curve = new Arc(transform * arc.Centre, transform.Matrix3 * arc.Axis, arc.Radius);
                    }
                    else if (line != null)
                    {
                        copy.Curve = new Line(transform * line.Origin, transform.Matrix3 * line.Direction);
                    }
                    // Each new edge is registered on its copied end vertices exactly once, when it
                    // is first copied.
                    copy.StartVertex.AddEdge(copy);
                    copy.EndVertex.AddEdge(copy);
                    edges[edge] = copy;
                }
                return copy;
            };
            var result = new BrepSolid();
            foreach (Lump lump in solid.LumpList)
            {
                // Coedges are rebuilt for each face from the copied edge and the original
                // orientation, and the first constructor argument is null.
                var shells = lump.ShellList.Select(shell => new Shell(shell.FaceList.Select(face => new Face(
                    TransformedSurface(face.Surface, transform),
                    face.LoopList.Select(loop => new Loop(loop.CoedgeList.Select(coedge => new Coedge(null, edgeCopy(coedge.Edge), coedge.Orientation)).ToArray())).ToArray())).ToArray()));
                result.AddLump(new Lump(shells.ToArray()));
            }
            return result;
        }

        private static Surface TransformedSurface(Surface surface, Matrix4 transform)
        {
            var plane = surface as Plane;
            if (plane != null)
            {
                // The point at minus Distance along the normal is moved as a point, and the normal
                // is rotated.
                return new Plane(transform * (plane.Normal * -plane.Distance), transform.Matrix3 * plane.Normal);
            }
            var cone = surface as Cone;
            if (cone != null)
            {
                // The cone's origin moves and its axis rotates, while the radius and the angle
                // cosine are kept.
                return new Cone(transform * cone.Origin, transform.Matrix3 * cone.Axis, cone.Radius, cone.CosAngle);
            }
            return surface;
        }
    }
}

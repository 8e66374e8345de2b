/*
 * Handles the welding of one assembly, working from two sources: the parts and welds found under
 * the assembly and its sub-assemblies, and every other assembly in the document that carries the
 * same mark. CheckAssemblyConsistency pairs each other instance's parts with the template's by
 * mark, then pairs its welds by the parts they join and their values, and keeps the result in
 * mOtherInstances. SynchronizeWelding uses that result to rebuild the welds of instances whose
 * parts match. Edits made in a session go through mCommandManager. Its undo list is mirrored into
 * mSessionCommands, which GetChangeCommand packs, together with any synchronisation, into one
 * command when the session ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Utility.Commands;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// The welding of one assembly: reads its parts and welds, compares it with the other
    /// assemblies of the same mark, and (as the welding session) changes its welds through
    /// commands kept in <see cref="CommandManager"/>.
    /// </summary>
    public class AssemblyWelding
    {
        /// <summary>
        /// Used by ApplyChanges to decide whether GetChangeCommand adds a synchronisation of the
        /// other instances.
        /// </summary>
        public enum ApplyChangesEnum { eNo, eYes }

        /// <summary>
        /// Attribute keys read from parts and assemblies; the dimension and weight keys are tried
        /// before any bounding-box fallback.
        /// </summary>
        public const string IdKey = "ID";
        public const string MarkKey = "Mark";
        public const string ProfileKey = "Profile";
        public const string SectionTypeKey = "Section Type";
        public const string LengthKey = "Length";
        public const string WidthKey = "Width";
        public const string HeightKey = "Height";
        public const string WeightKey = "Weight";
        public const string ThicknessKey = "Thickness";
        public const string MainPartKey = "Is Main Part";

        /// <summary>
        /// Static, so every AssemblyWelding shares the same new-weld settings; it is created lazily
        /// on first read of _NewWeldInputData.
        /// </summary>
        private static WeldInputData mNewWeldInputData;
        /// <summary>
        /// Filled by CheckAssemblyConsistency, which clears it first, so it only ever holds the
        /// result of the most recent check.
        /// </summary>
        private readonly List<AssemblyInstance> mOtherInstances = new List<AssemblyInstance>();
        private readonly CommandManager mCommandManager = new CommandManager();
        /// <summary>
        /// Mirror of the command manager's undo list, refreshed by OnSessionCommand;
        /// GetChangeCommand empties it after packing it.
        /// </summary>
        private readonly List<ICommand> mSessionCommands = new List<ICommand>();

        /// <summary>
        /// This constructor only sets the assembly and subscribes to nothing, so AllInstances can
        /// create one cheaply for each candidate assembly just to read its mark.
        /// </summary>
        public AssemblyWelding(Assembly assembly)
        {
            CurrentAssembly = assembly;
        }

        /// <summary>Opens a welding session on the assembly; <paramref name="allEntities"/> are the entities of the document.</summary>
        public AssemblyWelding(Assembly assembly, IEnumerable<Entity> allEntities)
            : this(assembly)
        {
            // A session copies its changes to the other instances unless the caller sets
            // ApplyChanges to eNo before GetChangeCommand.
            ApplyChanges = ApplyChangesEnum.eYes;
            // Each command event rebuilds mSessionCommands from the undo list; Close removes this
            // handler.
            mCommandManager.CommandEvent += OnSessionCommand;
        }

        /// <summary>Raised with <see cref="WeldEventArgs"/> when welds are added, deleted, changed or selected.</summary>
        public event EventHandler WeldEvent;

        /// <summary>
        /// Raised after each Run and each OnSessionCommand so the view can redraw.
        /// </summary>
        public event EventHandler InvalidateViewEvent;

        /// <summary>True while a welding session is open.</summary>
        public static bool _Active { get; private set; }

        /// <summary>The data new welds are made from.</summary>
        public static WeldInputData _NewWeldInputData
        {
            get { return mNewWeldInputData ?? (mNewWeldInputData = new WeldInputData(null)); }
        }

        public Assembly CurrentAssembly { get; private set; }

        /// <summary>Whether the session's changes are copied to the other instances when it ends.</summary>
        public ApplyChangesEnum ApplyChanges { get; set; }

        public CommandManager CommandManager
        {
            get { return mCommandManager; }
        }

        /// <summary>True when the session changed the model.</summary>
        public bool RefreshNeeded
        {
            // Becomes false again once GetChangeCommand has taken the commands.
            get { return mSessionCommands.Count > 0; }
        }

        public string AssemblyMark
        {
            get
            {
                string mark;
                // Null when there is no assembly or it has no Mark attribute; AllInstances then
                // finds no other instances.
                return CurrentAssembly != null && CurrentAssembly.GetAttribute(MarkKey, out mark) ? mark : null;
            }
        }

        /// <summary>Every assembly of the document with this mark, this one first.</summary>
        public List<Assembly> AllInstances
        {
            get
            {
                // The current assembly is always first; CheckAssemblyConsistency relies on this
                // when it skips the first entry.
                List<Assembly> instances = new List<Assembly> { CurrentAssembly };
                string mark = AssemblyMark;
                // With no parent model or document, only the current assembly is returned.
                StruWalkerDocument document = CurrentAssembly.ParentModel == null ? null : CurrentAssembly.ParentModel.ParentDocument;
                if (mark != null && document != null)
                {
                    // Every model of the document is scanned on each access, so AssemblyCount
                    // repeats the whole search each time it is read.
                    instances.AddRange(document.Models.SelectMany(model => model.Assemblies)
                        .Where(assembly => assembly != CurrentAssembly && new AssemblyWelding(assembly).AssemblyMark == mark));
                }
                return instances;
            }
        }

        /// <summary>The other instances as found by the last <see cref="CheckAssemblyConsistency"/>.</summary>
        public IEnumerable<AssemblyInstance> OtherInstances
        {
            get { return mOtherInstances; }
        }

        public int AssemblyCount
        {
            get { return AllInstances.Count; }
        }

        public Length AssemblyLength
        {
            // The ranks 0, 1 and 2 pick the largest, middle and smallest side of the bounding box
            // when no attribute is set.
            get { return AssemblyDimension(LengthKey, 0); }
        }

        public Length AssemblyWidth
        {
            get { return AssemblyDimension(WidthKey, 1); }
        }

        public Length AssemblyHeight
        {
            get { return AssemblyDimension(HeightKey, 2); }
        }

        public Mass AssemblyWeight
        {
            // Sums every part's weight in kilograms; parts with no readable weight add 0.
            get { return new Mass(GetAssemblyParts(CurrentAssembly).Sum(part => GetPartWeight(part).Kilograms)); }
        }

        public void SetActive(bool active)
        {
            // _Active is static, so this flag is shared by all sessions.
            _Active = active;
        }

        /// <summary>Ends the session: the welding command history is dropped.</summary>
        public void Close()
        {
            // The handler is removed before the history is cleared, so mSessionCommands keeps its
            // commands and GetChangeCommand can still be called after Close.
            mCommandManager.CommandEvent -= OnSessionCommand;
            mCommandManager.Clear();
            _Active = false;
        }

        /// <summary>One command holding every change of the session (and, when chosen, its copy to the other instances); null when nothing changed.</summary>
        public CompoundCommand GetChangeCommand()
        {
            // No commands means nothing to undo or copy, so the caller receives null rather than
            // an empty compound.
            if (mSessionCommands.Count == 0)
            {
                return null;
            }
            CompoundCommand command = new CompoundCommand(string.Format("{0} {1}", "Welding", AssemblyMark));
            command.CommandList.AddRange(mSessionCommands);
            if (ApplyChanges == ApplyChangesEnum.eYes)
            {
                // SynchronizeWelding has already executed its command, so the compound mixes
                // commands already run in the session with this newly run one.
                ICommand sync = SynchronizeWelding();
                if (sync != null)
                {
                    command.CommandList.Add(sync);
                }
            }
            // Clearing here means a second call returns null until new commands arrive through
            // OnSessionCommand.
            mSessionCommands.Clear();
            return command;
        }

        #region Parts

        /// <summary>
        /// The ID comes from the first available of three sources: a non-empty ID attribute, the
        /// InstanceID, or "#" followed by the part's index in its model's entities ("#0" when it
        /// has no model).
        /// </summary>
        public string GetPartId(Entity part)
        {
            string id;
            if (part == null)
            {
                return null;
            }
            if (part.GetAttribute(IdKey, out id) && !string.IsNullOrEmpty(id))
            {
                return id;
            }
            if (!string.IsNullOrEmpty(part.InstanceID))
            {
                return part.InstanceID;
            }
            return "#" + (part.ParentModel == null ? 0 : part.ParentModel.Entities.IndexOf(part));
        }

        public string GetPartMark(Entity part)
        {
            string mark;
            // The mark is read recursively with the model's attribute definition; parts with no
            // mark fall back to GetPartId, so they match across instances only by that ID.
            return part != null && part.GetAttributeRecursive(Attribute(part, MarkKey), out mark) ? mark : GetPartId(part);
        }

        public string GetPartProfile(Entity part)
        {
            return ReadString(part, ProfileKey);
        }

        public string GetPartSectionType(Entity part)
        {
            return ReadString(part, SectionTypeKey);
        }

        public Length GetPartLength(Entity part)
        {
            return PartDimension(part, LengthKey, 0);
        }

        public Length GetPartWidth(Entity part)
        {
            return PartDimension(part, WidthKey, 1);
        }

        public Length GetPartHeight(Entity part)
        {
            return PartDimension(part, HeightKey, 2);
        }

        public Mass GetPartWeight(Entity part)
        {
            // A Mass value is taken as is; any other value counts as kilograms if its text parses
            // as a number, otherwise the weight is 0.
            object value = ReadValue(part, WeightKey);
            if (value is Mass)
            {
                return (Mass)value;
            }
            double kilograms;
            return new Mass(value != null && double.TryParse(value.ToString(), out kilograms) ? kilograms : 0.0);
        }

        /// <summary>The plate thickness of a part ("Thickness", else its smallest dimension).</summary>
        public Length GetPartThickness(Entity part)
        {
            Length thickness;
            // Passing a null key skips the attribute read in PartDimension, so rank 2 gives the
            // smallest side of the bounding box.
            return ReadLength(part, ThicknessKey, out thickness) ? thickness : PartDimension(part, null, 2);
        }

        /// <summary>The parts (not welds) of an assembly and of its sub-assemblies.</summary>
        public List<Entity> GetAssemblyParts(Assembly assembly)
        {
            // Entities of the assembly itself come first, then those of the child assemblies;
            // anything of type Weld is left out.
            return new[] { assembly }.Concat(assembly.GetChildAssemblies(true))
                .SelectMany(item => item.Entities)
                .Where(entity => entity.Type != Entity.ElementType.Weld)
                .ToList();
        }

        public List<Entity> GetTemplateAssemblyParts()
        {
            return GetAssemblyParts(CurrentAssembly);
        }

        /// <summary>The part marked "Is Main Part", else the longest part.</summary>
        public Entity GetMainPart(Assembly assembly)
        {
            // The first part flagged as main wins even if other parts are flagged too.
            List<Entity> parts = GetAssemblyParts(assembly);
            foreach (Entity part in parts)
            {
                bool isMain;
                if (part.GetAttribute(MainPartKey, out isMain) && isMain)
                {
                    return part;
                }
            }
            // Falls back to the longest part by GetPartLength, which uses the Length attribute or
            // the largest box side; null when there are no parts.
            return parts.OrderByDescending(part => GetPartLength(part).Millimeters).FirstOrDefault();
        }

        #endregion

        #region Instances

        /// <summary>
        /// Matches every other instance's parts (by mark) and welds (by the marks of the parts
        /// they join and their values) against this assembly.
        /// </summary>
        public AssemblyInstance.ConsistencyEnum CheckAssemblyConsistency()
        {
            // Each call rebuilds the instance list from scratch.
            mOtherInstances.Clear();
            AssemblyInstance.ConsistencyEnum result = AssemblyInstance.ConsistencyEnum.Consistent;
            List<Entity> templateParts = GetTemplateAssemblyParts();
            List<Weld> templateWelds = GetWelds(CurrentAssembly);
            // Skip(1) drops the current assembly, which AllInstances always puts first.
            foreach (Assembly assembly in AllInstances.Skip(1))
            {
                AssemblyInstance instance = new AssemblyInstance(assembly);
                List<Entity> parts = GetAssemblyParts(assembly);
                foreach (Entity part in templateParts)
                {
                    // The first unused candidate with the same mark is taken and then removed, so
                    // repeated marks pair one to one. For example, two template parts marked B1
                    // against three instance parts marked B1 leave one instance part over.
                    Entity match = parts.FirstOrDefault(candidate => GetPartMark(candidate) == GetPartMark(part));
                    if (match != null)
                    {
                        parts.Remove(match);
                        instance.PartMap.Add(part, match);
                    }
                }
                // Any unmatched template part or leftover instance part makes the instance
                // PartsInconsistent, and its welds are then not checked.
                if (instance.PartMap.Count != templateParts.Count || parts.Count > 0)
                {
                    instance.Consistency = AssemblyInstance.ConsistencyEnum.PartsInconsistent;
                }
                else
                {
                    // Welds are matched only when the parts correspond one to one, since SameWeld
                    // needs the complete PartMap.
                    List<Weld> welds = GetWelds(assembly);
                    foreach (Weld weld in templateWelds)
                    {
                        Weld match = welds.FirstOrDefault(candidate => SameWeld(weld, candidate, instance.PartMap));
                        if (match != null)
                        {
                            welds.Remove(match);
                            instance.WeldMap.Add(weld, match);
                        }
                    }
                    // Left at the enum default Consistent when every weld pairs and none are left
                    // over.
                    if (instance.WeldMap.Count != templateWelds.Count || welds.Count > 0)
                    {
                        instance.Consistency = AssemblyInstance.ConsistencyEnum.WeldsInconsistent;
                    }
                }
                // The enum order is Consistent, WeldsInconsistent, PartsInconsistent, so the
                // returned value is the worst state found among the instances.
                if (instance.Consistency > result)
                {
                    result = instance.Consistency;
                }
                mOtherInstances.Add(instance);
            }
            return result;
        }

        /// <summary>
        /// Makes the welds of every other instance whose parts match a copy of this assembly's
        /// welds; null when there was nothing to change. The command has been executed.
        /// </summary>
        public ICommand SynchronizeWelding()
        {
            // The check is repeated first so that PartMap and Consistency reflect the model as it
            // is now.
            CheckAssemblyConsistency();
            List<ICommand> commands = new List<ICommand>();
            // Only instances whose parts match but whose welds differ are rebuilt; instances whose
            // parts differ are left untouched.
            foreach (AssemblyInstance instance in mOtherInstances.Where(item => item.Consistency == AssemblyInstance.ConsistencyEnum.WeldsInconsistent))
            {
                // The delete commands are built from the instance's current welds before anything
                // runs, so they cover every old weld of the instance.
                foreach (Weld weld in GetWelds(instance.Instance))
                {
                    commands.Add(new DeleteWeldCommand("Delete weld", weld));
                }
                Entity templateMain = GetMainPart(CurrentAssembly);
                // The offset is the translation difference between the two main parts; it is zero
                // when there is no main part or it has no match. For example, a template main at x
                // 0 and an instance main at x 5000 move a weld start at x 100 to x 5100.
                Vector3 offset = templateMain == null || !instance.PartMap.ContainsKey(templateMain) ? Vector3.Zero
                    : instance.PartMap[templateMain].EntityTransform.Translation - templateMain.EntityTransform.Translation;
                foreach (Weld weld in GetWelds(CurrentAssembly))
                {
                    Entity main, secondary;
                    // A template part without a match leaves main or secondary null.
                    instance.PartMap.TryGetValue(weld.MainPart, out main);
                    instance.PartMap.TryGetValue(weld.SecondaryPart, out secondary);
                    Weld copy = CopyWeld(weld, instance.Instance.ParentModel, main, secondary);
                    // Only the translation difference is added to the weld's end points.
                    copy.Start = weld.Start + offset;
                    copy.End = weld.End + offset;
                    commands.Add(new AddWeldCommand("Add weld", copy, instance.Instance));
                }
            }
            ICommand command = WeldCommandHelper.Combine("Synchronise welding", commands);
            if (command != null)
            {
                // The command is executed here, so a caller must store it and not run it again.
                command.Execute();
            }
            return command;
        }

        #endregion

        #region Weld editing

        /// <summary>The row of the weld bands: the order of the Weld band's columns.</summary>
        public static object[] GetWeldValues(Weld weld)
        {
            // The first ten values are weld-wide, with Status first; SameWeld skips that first
            // value when it compares.
            List<object> values = new List<object>
            {
                weld.Status, weld.History, weld.ReferenceText, weld.Standard.ToString(), weld.ShopWeld,
                weld.ElectrodeClassification, weld.Finish, weld.NDTInspection, weld.RootFace, weld.RootOpening
            };
            foreach (Weld.WeldLinePositionEnum position in new[] { Weld.WeldLinePositionEnum.Above, Weld.WeldLinePositionEnum.Below })
            {
                // Only the first line of each position is shown. Each position adds its name and
                // eleven values, so a row has 10 + 2 × 12 = 34 entries.
                Weld.WeldLine line = weld.GetLines(position)[0];
                values.Add(position.ToString());
                values.AddRange(new object[]
                {
                    line.WeldType, line.SizeDefinition, line.Size, line.GrooveAngle, line.Contour, line.EffectiveThroat,
                    line.WeldProcess, line.StitchLength, line.StitchPitch, line.StitchOffset, line.Length
                });
            }
            return values.ToArray();
        }

        /// <summary>The assemblies changed by a command (and by the commands it holds).</summary>
        public static List<Assembly> GetAffectedAssemblies(ICommand command)
        {
            List<Assembly> assemblies = new List<Assembly>();
            // Compound commands are walked recursively; each assembly appears once, in the order
            // first found.
            CollectAssemblies(command, assemblies);
            return assemblies;
        }

        /// <summary>Changes one property of a weld as an undoable command of the session.</summary>
        public void ModifyWeldProperty(Weld weld, Weld.WeldLinePositionEnum? position, string name, object value)
        {
            WeldPropertyCommand command = new WeldPropertyCommand("Modify " + name, weld, position, name, value);
            // The command goes through Run, so it is stored, executed, and the view is
            // invalidated.
            Run(command);
            // The Modified history is set on the weld directly, after the command has run, and is
            // not part of the command.
            weld.History = Weld.WeldHistoryEnum.Modified;
            RaiseWeldEvent(WeldEventArgs.ActionEnum.Modify, new[] { weld });
        }

        /// <summary>Adds a weld to the assembly being welded.</summary>
        public void AddWeld(Weld weld)
        {
            Run(new AddWeldCommand("Add weld", weld, CurrentAssembly));
            RaiseWeldEvent(WeldEventArgs.ActionEnum.Add, new[] { weld });
        }

        public void DeleteWelds(List<Weld> welds)
        {
            // WeldCommandHelper.Combine can return null, as the following check shows, and in that
            // case no command or event follows.
            ICommand command = WeldCommandHelper.Combine("Delete welds", welds.Select(weld => (ICommand)new DeleteWeldCommand("Delete weld", weld)).ToList());
            if (command != null)
            {
                Run(command);
                RaiseWeldEvent(WeldEventArgs.ActionEnum.Delete, welds);
            }
        }

        public void DeleteAllWelds()
        {
            DeleteWelds(GetWelds(CurrentAssembly));
        }

        /// <summary>Raises the selection event for the welds picked in the view.</summary>
        public void SelectWelds(IEnumerable<Weld> welds)
        {
            RaiseWeldEvent(WeldEventArgs.ActionEnum.SelectionChanged, welds);
        }

        public void CheckWelds(WeldChecker checker)
        {
            // Only the current assembly is checked; the checker's resulting command, if any, is
            // stored without being executed.
            checker.CheckAssemblies(new List<Assembly> { CurrentAssembly });
            ICommand command = checker.CreateCommand();
            if (command != null)
            {
                mCommandManager.Store(command);
            }
            RaiseWeldEvent(WeldEventArgs.ActionEnum.Modify, GetWelds(CurrentAssembly));
        }

        public void FixWelds(WeldFixer fixer)
        {
            // The weld list is taken before and after FixAssemblies, while the fixer's command is
            // only stored and not executed, so the differences come from FixAssemblies itself.
            List<Weld> before = GetWelds(CurrentAssembly);
            fixer.FixAssemblies(new List<Assembly> { CurrentAssembly });
            ICommand command = fixer.CreateCommand();
            if (command != null)
            {
                mCommandManager.Store(command);
            }
            List<Weld> after = GetWelds(CurrentAssembly);
            // The deleted, added and kept welds are reported as the set differences and the
            // intersection of the two lists.
            RaiseWeldEvent(WeldEventArgs.ActionEnum.Delete, before.Except(after));
            RaiseWeldEvent(WeldEventArgs.ActionEnum.Add, after.Except(before));
            RaiseWeldEvent(WeldEventArgs.ActionEnum.Modify, after.Intersect(before));
        }

        #endregion

        internal static List<Weld> GetWelds(Assembly assembly)
        {
            // Only direct entities of the assembly count, unlike GetAssemblyParts, which includes
            // sub-assemblies.
            return assembly.Entities.OfType<Weld>().ToList();
        }

        internal static Weld CopyWeld(Weld weld, StruWalkerModel model, Entity mainPart, Entity secondaryPart)
        {
            // The copy is built with the given parts and model; the part properties are skipped in
            // the loop below so these are not overwritten.
            Weld copy = new Weld(model, mainPart, secondaryPart);
            foreach (var property in typeof(Weld).GetProperties())
            {
                // Only writable properties declared on Weld itself are copied, by reflection.
                if (property.DeclaringType == typeof(Weld) && property.CanWrite && property.Name != "MainPart" && property.Name != "SecondaryPart")
                {
                    property.SetValue(copy, property.GetValue(weld, null), null);
                }
            }
            // Above and Below are replaced with clones after the reflection loop, so the copy gets
            // its own line objects instead of the template's.
            copy.Above = weld.Above.Clone();
            copy.Below = weld.Below.Clone();
            return copy;
        }

        private bool SameWeld(Weld weld, Weld candidate, Dictionary<Entity, Entity> partMap)
        {
            Entity main, secondary;
            // A template weld with no part is looked up by the first entity of the current
            // assembly instead.
            partMap.TryGetValue(weld.MainPart ?? CurrentAssembly.Entities.FirstOrDefault(), out main);
            partMap.TryGetValue(weld.SecondaryPart ?? CurrentAssembly.Entities.FirstOrDefault(), out secondary);
            // Both mapped parts must be the candidate's parts, and all values after Status must be
            // equal in order, so welds that differ only in Status still match.
            return candidate.MainPart == main && candidate.SecondaryPart == secondary
                && GetWeldValues(weld).Skip(1).SequenceEqual(GetWeldValues(candidate).Skip(1));
        }

        private static void CollectAssemblies(ICommand command, List<Assembly> assemblies)
        {
            CompoundCommand compound = command as CompoundCommand;
            if (compound != null)
            {
                compound.CommandList.ForEach(item => CollectAssemblies(item, assemblies));
            }
            // A compound that is also an IAssemblyCommand contributes both its children's
            // assemblies and its own.
            IAssemblyCommand assemblyCommand = command as IAssemblyCommand;
            if (assemblyCommand != null && assemblyCommand.Assembly != null && !assemblies.Contains(assemblyCommand.Assembly))
            {
                assemblies.Add(assemblyCommand.Assembly);
            }
        }

        private void Run(ICommand command)
        {
            mCommandManager.StoreAndExecute(command);
            RaiseInvalidateView();
        }

        private void OnSessionCommand(object sender, EventArgs e)
        {
            // The session's own history is what its change command replays.
            mSessionCommands.Clear();
            mSessionCommands.AddRange(mCommandManager.UndoCommandList);
            RaiseInvalidateView();
        }

        private void RaiseWeldEvent(WeldEventArgs.ActionEnum action, IEnumerable<Weld> welds)
        {
            EventHandler handler = WeldEvent;
            if (handler != null)
            {
                handler(this, new WeldEventArgs(action, welds));
            }
        }

        private void RaiseInvalidateView()
        {
            EventHandler handler = InvalidateViewEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private Length AssemblyDimension(string key, int rank)
        {
            Length length;
            if (ReadLength(CurrentAssembly, key, out length))
            {
                return length;
            }
            Box box = new Box();
            GetAssemblyParts(CurrentAssembly).ForEach(part => { if (part.BoundingBox.IsDefined) box.Expand(part.BoundingBox); });
            return SortedSize(box, rank);
        }

        /// <summary>
        /// A null part gives zero. A value stored under the key comes first; otherwise the box side
        /// of the given rank is used.
        /// </summary>
        private Length PartDimension(Entity part, string key, int rank)
        {
            Length length;
            if (part == null)
            {
                return Length.Zero;
            }
            if (key != null && ReadLength(part, key, out length))
            {
                return length;
            }
            return SortedSize(part.BoundingBox, rank);
        }

        /// <summary>The box's sizes from largest (0) to smallest (2).</summary>
        private static Length SortedSize(Box box, int rank)
        {
            if (!box.IsDefined)
            {
                // An undefined box gives zero instead of sorting meaningless sizes.
                return Length.Zero;
            }
            Vector3 size = box.Size;
            return new Length(new[] { size.X, size.Y, size.Z }.OrderByDescending(value => value).ElementAt(rank));
        }

        private static AttributeDefinition Attribute(ModelObject item, string key)
        {
            AttributeDefinition definition = item.ParentModel == null ? null : item.ParentModel.GetAttributeDefinition(key);
            // When the model has no definition for the key, a temporary one named after the key
            // still lets the recursive read run.
            return definition ?? new AttributeDefinition { Key = key, Name = key };
        }

        private static object ReadValue(ModelObject item, string key)
        {
            object value;
            Entity entity = item as Entity;
            if (entity != null)
            {
                // Entities are read through GetAttributeRecursive with a definition; other model
                // objects use a plain GetAttribute with the key.
                return entity.GetAttributeRecursive(Attribute(item, key), out value) ? value : null;
            }
            return item != null && item.GetAttribute(key, out value) ? value : null;
        }

        private static string ReadString(ModelObject item, string key)
        {
            object value = item == null ? null : ReadValue(item, key);
            return value == null ? null : value.ToString();
        }

        private static bool ReadLength(ModelObject item, string key, out Length length)
        {
            object value = item == null ? null : ReadValue(item, key);
            double millimeters;
            if (value is Length)
            {
                length = (Length)value;
                return true;
            }
            // A value of any other type counts as millimetres when its text parses as a number.
            if (value != null && double.TryParse(value.ToString(), out millimeters))
            {
                length = new Length(millimeters);
                return true;
            }
            length = Length.Zero;
            return false;
        }
    }
}

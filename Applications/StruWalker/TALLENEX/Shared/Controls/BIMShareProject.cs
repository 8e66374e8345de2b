using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TALLENEX.Applications.StruWalker.Controls.BIMShare.Models;

namespace TALLENEX.Applications.StruWalker.Controls.BIMShare
{
    /// <summary>
    /// A document shared with others through one project file: Save publishes the document's
    /// models, annotations, measurements, mark-ups, clashes and viewpoints to the file, Reload takes
    /// the file as the new shared state, and the sets count what differs between the two. The file
    /// is watched, so a change written by someone else raises <see cref="ChangeDetected"/>.
    /// </summary>
    public class BIMShareProject
    {
        public delegate void ChangeDetectedDelegate(object o);

        private readonly StruWalkerDocument mDocument;
        private readonly List<BIMShare_ModelController> mModels = new List<BIMShare_ModelController>();

        public BIMShareProject(StruWalkerDocument document, string projectFile)
        {
            mDocument = document;
            ProjectFile = projectFile;
            // A mark-up's signature includes its modification ticks, so any edit counts as a
            // change even when the overview text is unchanged. Clashes and viewpoints are compared
            // by name only, so other edits to them are not seen as changes.
            Markups = new BIMShareItemSet(this, "Markups", () => mDocument.MarkUps.Select(item => Item(item.Identifier, item.Overview + "|" + item.ModifiedDateTime.Ticks)));
            Clashes = new BIMShareItemSet(this, "Clashes", () => mDocument.ClashJobs.Select(item => Item(item.Identifier, item.Name)));
            Viewpoints = new BIMShareItemSet(this, "Viewpoints", () => mDocument.ViewPoints.Select(item => Item(item.Identifier, item.Name)));
            ProjectFileMonitor = new ProjectFileMonitor(projectFile);
            // Writes made through WriteProjectFile pause the monitor, so this handler reacts to
            // changes made outside this instance.
            ProjectFileMonitor.FileChanged += (sender, e) => OnChangeDetected();
            // When the file does not exist yet, every shared set stays empty and every local item
            // counts as new. A file that exists but cannot be read or parsed makes the constructor
            // throw, through Reload.
            if (File.Exists(projectFile))
            {
                Reload();
            }
        }

        public event ChangeDetectedDelegate ChangeDetected;

        public string ProjectFile { get; private set; }

        public ProjectFileMonitor ProjectFileMonitor { get; private set; }

        /// <summary>One controller per model of the document.</summary>
        public IEnumerable<BIMShare_ModelController> Models
        {
            get
            {
                // Controllers are matched to models by Identifier when they are added, but by
                // model reference when they are removed. Existing controllers are kept, so the
                // shared state they loaded survives.
                foreach (StruWalkerModel model in mDocument.Models.Where(model => mModels.All(controller => controller.ID != model.Identifier)))
                {
                    // A controller added here has no shared state until the next Load, so its
                    // model reports UpdateFailed until then.
                    mModels.Add(new BIMShare_ModelController(this, model));
                }
                mModels.RemoveAll(controller => !mDocument.Models.Contains(controller.StruWalkerModel));
                // Callers get a copy, so a later sync of the controller list does not change a
                // list they already hold.
                return mModels.ToList();
            }
        }

        public BIMShareItemSet Markups { get; private set; }

        public BIMShareItemSet Clashes { get; private set; }

        public BIMShareItemSet Viewpoints { get; private set; }

        /// <summary>Publishes the whole document to the project file.</summary>
        public void Save()
        {
            // The file is rebuilt from local state alone, so anything written to it by others
            // since the last Reload is replaced.
            XElement root = new XElement("BIMShareProject");
            foreach (BIMShare_ModelController controller in Models)
            {
                root.Add(controller.ToXml());
            }
            root.Add(Markups.LocalToXml(), Clashes.LocalToXml(), Viewpoints.LocalToXml());
            WriteProjectFile(root);
            // Loading the tree that was just written makes shared equal to local without reading
            // the file again. Every New, Changed and Deleted count drops to zero, and Changed is
            // cleared.
            Load(root);
        }

        /// <summary>Takes the project file as the shared state.</summary>
        public void Reload()
        {
            try
            {
                // A read or parse failure throws before Load runs, so the previous shared state
                // stays in place.
                Load(XElement.Parse(File.ReadAllText(ProjectFile)));
                ProjectFileMonitor.FailedUpdate = false;
            }
            catch (Exception)
            {
                ProjectFileMonitor.FailedUpdate = true;
                throw;
            }
        }

        internal XElement ReadProjectFile()
        {
            // A missing file reads as an empty root, so publishing one set on its own can create
            // the file.
            return File.Exists(ProjectFile) ? XElement.Parse(File.ReadAllText(ProjectFile)) : new XElement("BIMShareProject");
        }

        internal void WriteProjectFile(XElement root)
        {
            // The watcher is paused so that this write does not report itself as a change. Resume
            // sits in finally, so a failed save still re-enables watching.
            ProjectFileMonitor.Pause();
            try
            {
                root.Save(ProjectFile);
            }
            finally
            {
                ProjectFileMonitor.Resume();
            }
        }

        internal void OnChangeDetected()
        {
            // FileSystemWatcher raises its events on thread-pool threads, so ChangeDetected can
            // run off the UI thread. The handler is copied into a local first, so an unsubscribe
            // between the null check and the call cannot leave it null.
            ChangeDetectedDelegate handler = ChangeDetected;
            if (handler != null)
            {
                handler(this);
            }
        }

        internal static KeyValuePair<string, string> Item(string id, string signature)
        {
            // Null ids and signatures become empty strings, so XAttribute never receives null. Two
            // items with a null id collapse into one key.
            return new KeyValuePair<string, string>(id ?? string.Empty, signature ?? string.Empty);
        }

        internal static string Format(double value)
        {
            // Invariant culture and at most three decimals keep signatures the same across
            // locales. For example, 1.23456 gives "1.235" and 2.0 gives "2". Differences below
            // 0.0005 do not change a signature.
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private void Load(XElement root)
        {
            foreach (BIMShare_ModelController controller in Models)
            {
                // A model with no matching element is passed null, which clears its shared state.
                // Only the first element with a given ID is used.
                controller.Load(root.Elements("Model").FirstOrDefault(element => (string)element.Attribute("ID") == controller.ID));
            }
            Markups.Load(root);
            Clashes.Load(root);
            Viewpoints.Load(root);
            ProjectFileMonitor.Changed = false;
        }
    }

    /// <summary>Watches the project file for changes written by others.</summary>
    public class ProjectFileMonitor
    {
        private readonly FileSystemWatcher mWatcher;

        public ProjectFileMonitor(string projectFile)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(projectFile));
            // When the folder does not exist, no watcher is created. Pause, Resume and FileChanged
            // then do nothing for the life of the monitor, and a folder created later is not
            // watched.
            if (Directory.Exists(folder))
            {
                mWatcher = new FileSystemWatcher(folder, Path.GetFileName(projectFile));
                // Deletion is not subscribed, so deleting the file raises nothing. A file renamed
                // onto the watched name raises Renamed.
                mWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.Size | NotifyFilters.FileName;
                mWatcher.Changed += Watcher_Event;
                mWatcher.Created += Watcher_Event;
                mWatcher.Renamed += Watcher_Event;
                mWatcher.EnableRaisingEvents = true;
            }
        }

        internal event EventHandler FileChanged;

        /// <summary>True when the file changed since it was last read or written here.</summary>
        public bool Changed { get; internal set; }

        /// <summary>True when the last reading of the file failed.</summary>
        public bool FailedUpdate { get; internal set; }

        internal void Pause()
        {
            if (mWatcher != null)
            {
                mWatcher.EnableRaisingEvents = false;
            }
        }

        internal void Resume()
        {
            if (mWatcher != null)
            {
                mWatcher.EnableRaisingEvents = true;
            }
        }

        private void Watcher_Event(object sender, FileSystemEventArgs e)
        {
            // Changed is set before the handlers run, so they see it. A single save can raise more
            // than one event, so handlers may run several times for one write.
            Changed = true;
            EventHandler handler = FileChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

namespace TALLENEX.Applications.StruWalker.Controls.BIMShare.Models
{
    /// <summary>
    /// One kind of shared item: the items of the document (id and content signature) compared with
    /// those last read from the project file.
    /// </summary>
    public class BIMShareItemSet
    {
        private readonly BIMShareProject mProject;
        private readonly string mName;
        private readonly Func<IEnumerable<KeyValuePair<string, string>>> mLocalItems;
        private Dictionary<string, string> mShared = new Dictionary<string, string>();

        public BIMShareItemSet(BIMShareProject project, string name, Func<IEnumerable<KeyValuePair<string, string>>> localItems)
        {
            mProject = project;
            mName = name;
            mLocalItems = localItems;
        }

        /// <summary>Items of the document that the project file lacks.</summary>
        public int NewItemsCount
        {
            // Each count builds Local again from the document, so it reflects edits made since the
            // last call.
            get { return Local.Keys.Count(id => !mShared.ContainsKey(id)); }
        }

        /// <summary>Items in both whose content differs.</summary>
        public int ChangedItemsCount
        {
            // For example, local {a:"x", b:"y"} against shared {a:"x", b:"z", c:"w"} gives New 0,
            // Changed 1, Deleted 1 and Total 2.
            get { return Local.Count(item => mShared.ContainsKey(item.Key) && mShared[item.Key] != item.Value); }
        }

        /// <summary>Items in the project file that the document no longer has.</summary>
        public int DeletedItemsCount
        {
            get { return mShared.Keys.Count(id => !Local.ContainsKey(id)); }
        }

        public int TotalItemsCount
        {
            get { return Local.Count; }
        }

        /// <summary>True when writing this set to the project file failed.</summary>
        public bool FailedUpdate { get; private set; }

        /// <summary>Publishes this set alone to the project file.</summary>
        public void ImplementChangesToFile()
        {
            try
            {
                // The current file is read first, so other sets and other models' elements are
                // kept and only this set is replaced. Only IOException is caught; a parse error
                // propagates, leaves FailedUpdate unchanged and does not raise ChangeDetected.
                XElement root = mProject.ReadProjectFile();
                XElement parent = ParentIn(root, true);
                // Every set with this name is removed, so duplicates in the file collapse into the
                // one added next.
                parent.Elements("Set").Where(set => (string)set.Attribute("Name") == mName).Remove();
                parent.Add(LocalToXml());
                mProject.WriteProjectFile(root);
                // Shared is taken from local state rather than re-read from the file.
                mShared = new Dictionary<string, string>(Local);
                FailedUpdate = false;
            }
            catch (IOException)
            {
                FailedUpdate = true;
            }
            // The event is raised after both success and an IOException, so listeners refresh
            // their counts either way.
            mProject.OnChangeDetected();
        }

        internal virtual XElement ParentIn(XElement root, bool create)
        {
            // The create flag has no effect at the root, and this base version never returns null.
            return root;
        }

        internal XElement LocalToXml()
        {
            return new XElement("Set", new XAttribute("Name", mName),
                Local.Select(item => new XElement("Item", new XAttribute("ID", item.Key), new XAttribute("Signature", item.Value))));
        }

        internal void Load(XElement parent)
        {
            mShared = new Dictionary<string, string>();
            // A null parent, such as a model with no element in the file, or a missing set leaves
            // shared empty. All local items then count as new.
            XElement set = parent == null ? null : parent.Elements("Set").FirstOrDefault(element => (string)element.Attribute("Name") == mName);
            if (set != null)
            {
                foreach (XElement item in set.Elements("Item"))
                {
                    // When the file holds the same ID twice, the later signature wins.
                    mShared[(string)item.Attribute("ID")] = (string)item.Attribute("Signature");
                }
            }
        }

        private Dictionary<string, string> Local
        {
            get
            {
                Dictionary<string, string> items = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> item in mLocalItems())
                {
                    // Duplicate local ids keep the last signature, so the counts treat them as one
                    // item.
                    items[item.Key] = item.Value;
                }
                return items;
            }
        }
    }

    /// <summary>The shared state of one model: its record and its annotations and measurements.</summary>
    public class BIMShare_ModelController
    {
        private readonly BIMShareProject mProject;

        public BIMShare_ModelController(BIMShareProject project, StruWalkerModel model)
        {
            mProject = project;
            StruWalkerModel = model;
            Model = new BIMShareModelState(model);
            // An annotation's id is its entity's InstanceID plus its start position, so moving an
            // annotation counts as one deletion and one new item rather than a change. For
            // example, a position of (1.5, 0, 2.25) gives the suffix "@1.5,0,2.25". Annotations
            // with no entity, or on another model, are left out.
            Annotations = new ModelItemSet(project, this, "Annotations", () => model.ParentDocument == null
                ? Enumerable.Empty<KeyValuePair<string, string>>()
                : model.ParentDocument.Annotations.Where(item => item.Entity != null && item.Entity.ParentModel == model)
                    .Select(item => BIMShareProject.Item(item.Entity.InstanceID + "@" + BIMShareProject.Format(item.StartPosition.X) + "," + BIMShareProject.Format(item.StartPosition.Y) + "," + BIMShareProject.Format(item.StartPosition.Z), item.Category + ":" + item.OriginalText)));
            // The signature is the group name followed by the lengths in order, for example
            // "G:1.5;2". Reordering the measurements therefore counts as a change.
            Measurements = new ModelItemSet(project, this, "Measurements", () => model.MeasurementGroups
                .Select(item => BIMShareProject.Item(item.IDAsString, item.GroupName + ":" + string.Join(";", item.Measurements.Select(measurement => BIMShareProject.Format(measurement.Length))))));
        }

        public string ID
        {
            get { return StruWalkerModel.Identifier; }
        }

        public StruWalkerModel StruWalkerModel { get; private set; }

        public BIMShareModelState Model { get; private set; }

        public BIMShareItemSet Annotations { get; private set; }

        public BIMShareItemSet Measurements { get; private set; }

        internal XElement ToXml()
        {
            // The casts hold because the constructor always creates ModelItemSet instances.
            return new XElement("Model", new XAttribute("ID", ID), new XAttribute("Signature", Model.LocalSignature),
                ((ModelItemSet)Annotations).LocalToXml(), ((ModelItemSet)Measurements).LocalToXml());
        }

        internal void Load(XElement element)
        {
            // With no element, SharedSignature becomes null, so the state reports both
            // UpdateFailed and Changed.
            Model.SharedSignature = element == null ? null : (string)element.Attribute("Signature");
            Annotations.Load(element);
            Measurements.Load(element);
        }

        /// <summary>A set kept inside the model's element of the project file.</summary>
        private class ModelItemSet : BIMShareItemSet
        {
            private readonly BIMShare_ModelController mController;

            public ModelItemSet(BIMShareProject project, BIMShare_ModelController controller, string name, Func<IEnumerable<KeyValuePair<string, string>>> localItems)
                : base(project, name, localItems)
            {
                mController = controller;
            }

            internal override XElement ParentIn(XElement root, bool create)
            {
                XElement element = root.Elements("Model").FirstOrDefault(model => (string)model.Attribute("ID") == mController.ID);
                // With create, a missing model element is added carrying the model's current
                // signature, so publishing one set also records the model. An existing element
                // keeps its old signature.
                if (element == null && create)
                {
                    element = new XElement("Model", new XAttribute("ID", mController.ID), new XAttribute("Signature", mController.Model.LocalSignature));
                    root.Add(element);
                }
                return element;
            }
        }
    }

    /// <summary>Whether a model differs from its record in the project file (name and entity count).</summary>
    public class BIMShareModelState
    {
        private readonly StruWalkerModel mModel;

        public BIMShareModelState(StruWalkerModel model)
        {
            mModel = model;
        }

        public bool Changed
        {
            // A null shared signature never equals the local one, so a model with no record counts
            // as changed.
            get { return SharedSignature != LocalSignature; }
        }

        /// <summary>True when the model has no record in the project file to compare with.</summary>
        public bool UpdateFailed
        {
            get { return SharedSignature == null; }
        }

        internal string SharedSignature { get; set; }

        internal string LocalSignature
        {
            // For example, a model named "Frame" with 240 entities gives "Frame|240". Edits that
            // keep both the name and the count show as unchanged.
            get { return mModel.Name + "|" + mModel.Entities.Count; }
        }
    }
}

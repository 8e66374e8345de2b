/*
 * Holds a StruWalker document and draws it in an OpenGL 3D view, along with the selection,
 * visibility, colour and unit settings that other code reads and changes. Files come in through
 * LoadDocument, which reads native files with ReadDocument and then replaces the document, adds to
 * it or hands the result off. SetDocument swaps a new document in and empties the caches keyed by
 * the old document's bodies and entities. The view calls back into View_DrawEvent to paint,
 * DrawPickBoxes to draw named boxes for picking, and View_PickResultEvent to turn the hits into
 * selected entities. Selection commands raise SelectionChangedEvent, and document changes raise
 * ModelChanged and CurrentModelChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using Impl = TALLENEX.Shared.Graphics3D.Render.Impl;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// The hub of StruWalker: holds the document, shows it in a 3D view and keeps the display,
    /// selection and unit settings that the form and the tool panels read and change.
    /// </summary>
    public partial class StruWalkerControl : UserControl, IUnitsProvider
    {
        public enum StruWalkerMode { BIMReview, StruCon, StruMIS, Viewer, PlateWorkAssessor, ApplicationManager, ImageProcessor, Presentation, Demo }

        /// <summary>
        /// Read by ExpandToSelectionScope and GetSelectedAssemblies: Entity selects only the picked
        /// entity, Assembly its direct parent assembly, and TopFabAssembly its top-level assembly.
        /// </summary>
        public enum SelectionMode { Entity, Assembly, TopFabAssembly }

        /// <summary>
        /// The values GetSelectedDisplayState reports; Hidden outranks the edge and face settings.
        /// </summary>
        public enum DisplayState { Hidden, Edged, Faced, EdgedAndFaced }

        public enum DrawingType { Fabrication, Shaft, Fittings, Assembly, Bolt, Plan }

        /// <summary>
        /// Upper bound on the stored recent list; both LoadRecentList and AddToRecentList trim to
        /// it.
        /// </summary>
        private const int MaxRecentFiles = 10;
        /// <summary>
        /// One plain-text file in the user's application data folder, holding one full path per
        /// line with the newest last.
        /// </summary>
        private static readonly string RecentListPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "StruWalker", "RecentFiles.txt");

        /// <summary>
        /// Cache of drawable solids keyed by body, so entities that share a body share one
        /// RenderableSolid; SetDocument empties it.
        /// </summary>
        private readonly Dictionary<StruWalkerModel.Body, RenderableSolid> mSolids = new Dictionary<StruWalkerModel.Body, RenderableSolid>();
        private readonly List<string> mRecentFiles = new List<string>();
        /// <summary>
        /// Each entity's display flags from before its first isolation; ResetIsolate writes them
        /// back and SetAllEntityVisibility discards them.
        /// </summary>
        private readonly Dictionary<Entity, Entity.DisplayFlag> mIsolatedFlags = new Dictionary<Entity, Entity.DisplayFlag>();
        /// <summary>
        /// Face and edge colours captured by CacheAllEntityColors, with index 0 the face colour and
        /// index 1 the edge colour.
        /// </summary>
        private readonly Dictionary<Entity, Color[]> mCachedColours = new Dictionary<Entity, Color[]>();
        private readonly ToolTip mToolTip = new ToolTip();
        private StruWalkerDocument mDocument = new StruWalkerDocument();
        private View3DControl mView;
        private UnitsOfMeasurement mUnits = UnitsOfMeasurement.Metric;
        private UnitsOfMass mUnitsOfMass = UnitsOfMass.Kilograms;
        private int mImperialPrecision = 16;
        private Background mBackground = new GraduatedBackground(Color.SteelBlue, Color.White);
        private UserTool mDefaultUserTool;
        /// <summary>
        /// Non-null only while the control sits on the borderless full-screen window; FullScreen is
        /// derived from it.
        /// </summary>
        private Form mFullScreenForm;

        public StruWalkerControl()
        {
            // Categories is set before the view is built, so it is never null once the constructor
            // returns.
            Categories = new Dictionary<string, Color>();
            CreateView3DControl();
        }

        public static bool AnimateViews { get; set; } = true;

        public static bool DeveloperMode { get; set; }

        public event EventHandler SelectionChangedEvent;

        public event EventHandler UnitsChanged;

        /// <summary>Raised when the document or its list of models changes.</summary>
        public event EventHandler CurrentModelChanged;

        /// <summary>Raised when the models shown change (loaded, imported, removed, unloaded).</summary>
        public event EventHandler ModelChanged;

        /// <summary>Raised, instead of loading, when a file is read with the alternate import handling.</summary>
        public event EventHandler<ModelImportCompleteEventArgs> AlternateModelImportCompleted;

        public StruWalkerDocument StruWalkerDocument
        {
            get { return mDocument; }
        }

        public View3DControl View3DControl
        {
            get { return mView; }
        }

        public StruWalkerMode Mode { get; set; }

        public bool LiteMode { get; set; }

        public LicenseChecker.LicenseState LicenseState { get; set; }

        public bool ChangesMade { get; set; }

        public bool AutoSave { get; set; }

        public string AutoSaveFileName { get; set; }

        public List<string> RecentFileList
        {
            get { return mRecentFiles; }
        }

        public Dictionary<string, Color> Categories { get; private set; }

        public UnitsOfMeasurement Units
        {
            get { return mUnits; }
            // All three unit setters share SetUnits, so assigning the current value raises no
            // UnitsChanged and causes no redraw.
            set { SetUnits(ref mUnits, value); }
        }

        public UnitsOfMass UnitsOfMass
        {
            get { return mUnitsOfMass; }
            set { SetUnits(ref mUnitsOfMass, value); }
        }

        public UnitsOfArea UnitsOfArea
        {
            // The area, volume, power and inch-style settings below are fixed values with no
            // setter.
            get { return UnitsOfArea.Metres; }
        }

        public UnitsOfVolume UnitsOfVolume
        {
            get { return UnitsOfVolume.Metres; }
        }

        public UnitsOfNthPower UnitsOfNthPower
        {
            get { return UnitsOfNthPower.Millimetres; }
        }

        /// <summary>Denominator of imperial fractions (16 for sixteenths).</summary>
        public int ImperialPrecision
        {
            get { return mImperialPrecision; }
            set { SetUnits(ref mImperialPrecision, value); }
        }

        public InchDisplayStyle InchesDisplayStyle
        {
            get { return InchDisplayStyle.FeetInches; }
        }

        public Background Background
        {
            get { return mBackground; }
            set
            {
                mBackground = value;
                // A null background is allowed, because View_DrawEvent draws it through a
                // null-conditional call.
                Invalidate(true);
            }
        }

        public bool DisplayGrid { get; set; }

        public bool DisplayAxes { get; set; }

        public bool DisplayClashes { get; set; }

        public bool DisplayClashResultLabels { get; set; }

        /// <summary>The attribute whose values label the entities of models labelled by attribute.</summary>
        public AttributeDefinition LabelAttribute { get; set; }

        public bool ClashResultsAlwaysOnTop { get; set; }

        public bool DisplayCentreOfGravity { get; set; }

        public bool DisplayShadows { get; set; }

        public bool DisplayGroundPlane { get; set; }

        public bool DisplayTerrain { get; set; }

        public bool DisplayReflections { get; set; }

        public bool DisplayPlanes { get; set; } = true;

        public Color GridColor { get; set; } = Color.Gray;

        public Color AxesColor { get; set; } = Color.DarkRed;

        public Color HighlightColor { get; set; } = Color.Yellow;

        public Color EdgeColor { get; set; } = Color.Black;

        public Color GroundPlaneColor { get; set; } = Color.DarkOliveGreen;

        public GroundPlane GroundPlane
        {
            get { return mDocument.GroundPlane; }
        }

        /// <summary>Whether pointing at an entity shows its attributes in a tooltip.</summary>
        public bool EnquireEnabled { get; set; }

        public bool FullScreen
        {
            get { return mFullScreenForm != null; }
        }

        public SelectionMode CurrentSelectionMode { get; set; }

        /// <summary>The tool the view returns to when no other is chosen; null gives the rotate tool.</summary>
        public UserTool DefaultUserTool
        {
            get { return mDefaultUserTool; }
            set
            {
                mDefaultUserTool = value;
                // Assigning the property also switches the view to that tool at once, not just the
                // next time a tool is chosen.
                mView.SelectUserTool(value ?? new RotateTool(mView));
            }
        }

        /// <summary>Creates the 3D view and shows it filling the control, once.</summary>
        public void CreateView3DControl()
        {
            // Guards against a second call, which would otherwise add a second view and hook every
            // event twice.
            if (mView != null)
            {
                return;
            }
            mView = new View3DControl(RenderAPI.OpenGL) { Dock = DockStyle.Fill };
            // Three hooks run in turn: paint, draw the pick names, and handle the pick result.
            mView.DrawEvent += View_DrawEvent;
            mView.PickDrawEvent += DrawPickBoxes;
            mView.PickResultEvent += View_PickResultEvent;
            // The view starts with the multi-purpose selection tool, not the rotate tool that a
            // null DefaultUserTool gives.
            mView.SelectUserTool(new SelectionMultiPurpose(mView));
            Controls.Add(mView);
        }

        /// <summary>
        /// These methods hide Control.Invalidate rather than override it, so a call made through a
        /// Control or UserControl reference skips the extra repaint of the 3D view.
        /// </summary>
        public new void Invalidate()
        {
            Invalidate(true);
        }

        public new void Invalidate(bool invalidateChildren)
        {
            base.Invalidate(invalidateChildren);
            // The GL view is repainted explicitly, in addition to the base invalidation of this
            // control and its children.
            mView?.Invalidate();
        }

        /// <summary>
        /// Hands focus to the 3D view so that its tools receive keyboard input; unlike
        /// Control.Focus it returns nothing.
        /// </summary>
        public new void Focus()
        {
            mView.Focus();
        }

        #region Documents

        public void LoadDocument(string fileName, bool importToExistingDocument, bool waitUntilFinished, bool useAlternateImportHandling)
        {
            // Passes an empty ImportSelectionResult; the overload below never reads it.
            LoadDocument(fileName, importToExistingDocument, waitUntilFinished, useAlternateImportHandling, new ImportSelectionResult());
        }

        /// <summary>
        /// Reads a model file. The native files (.bswx, .bsw) are read here; the file is then
        /// shown (replacing the open document, after the save prompt), added to it (import), or
        /// handed to <see cref="AlternateModelImportCompleted"/>. Reading is done before return,
        /// whatever <paramref name="waitUntilFinished"/> says.
        /// </summary>
        public void LoadDocument(string fileName, bool importToExistingDocument, bool waitUntilFinished, bool useAlternateImportHandling, ImportSelectionResult selection)
        {
            StruWalkerDocument loaded = ReadDocument(fileName);
            // ReadDocument has already shown any error, so a failed read returns quietly and
            // leaves the open document untouched.
            if (loaded == null)
            {
                return;
            }
            if (useAlternateImportHandling)
            {
                AlternateModelImportCompleted?.Invoke(this, new ModelImportCompleteEventArgs(loaded));
                return;
            }
            // The file goes on the recent list before the save prompt, so it stays listed even if
            // the user then cancels the replacement.
            AddToRecentList(fileName);
            // Importing into an empty document falls through to the replace branch, which opens
            // the file as a new document.
            if (importToExistingDocument && mDocument.Models.Count > 0)
            {
                // The loop walks a snapshot of the loaded models taken with ToList.
                foreach (StruWalkerModel model in loaded.Models.ToList())
                {
                    mDocument.AddModel(model);
                }
                ChangesMade = true;
            }
            else
            {
                bool cancel = false;
                // UnloadModel may prompt to save; cancel stays false unless the user cancels or a
                // requested save is abandoned.
                UnloadModel(ref cancel);
                if (cancel)
                {
                    return;
                }
                // Replacing the document leaves ChangesMade false, because UnloadModel cleared it.
                SetDocument(loaded);
            }
            OnDocumentChanged();
            FitView();
            if (AutoSave && !string.IsNullOrEmpty(AutoSaveFileName))
            {
                // With auto-save on, the whole document is written to the auto-save file in the
                // current binary format and counts as saved.
                mDocument.SerializeToFile(AutoSaveFileName, StruWalkerDocument.FileFormat.CurrentBinary, new AdditionalSerialisedData());
                ChangesMade = false;
            }
        }

        public void LoadDocuments(string[] fileNames, bool importToExistingDocument, bool waitUntilFinished, bool useAlternateImportHandling)
        {
            for (int i = 0; i < fileNames.Length; i++)
            {
                // After the first file the others are added to the document it opened.
                LoadDocument(fileNames[i], importToExistingDocument || i > 0, waitUntilFinished, useAlternateImportHandling);
            }
        }

        public void LoadDocumentFromMbsTextXml(string textXml, bool importToExistingDocument, bool waitUntilFinished, bool useAlternateImportHandling)
        {
            // Only shows a message that this format cannot be read; the document is not changed.
            ReportMissingReader("MBS XML");
        }

        public void LoadDocumentFromMbsMemoryStream(MemoryStream stream, bool importToExistingDocument, bool waitUntilFinished, bool useAlternateImportHandling)
        {
            ReportMissingReader("MBS XML");
        }

        /// <summary>
        /// Writes the document as a .bswx file: to the file it came from, or to a file the user
        /// picks when <paramref name="askForFileName"/> is set or it came from no .bswx file.
        /// Returns false when the user cancels.
        /// </summary>
        public bool SaveModel(bool askForFileName)
        {
            string fileName = mDocument.DocumentPath;
            // The extension check ignores case, so ".BSWX" counts as native while a ".bsw" file
            // does not.
            bool native = fileName != null && string.Equals(Path.GetExtension(fileName), ".bswx", StringComparison.OrdinalIgnoreCase);
            if (askForFileName || !native)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "StruWalker model (*.bswx)|*.bswx";
                    // Example: a document read from "plant.bsw" suggests "plant.bswx"; a document
                    // with no path starts with a blank name.
                    dialog.FileName = fileName == null ? string.Empty : Path.ChangeExtension(Path.GetFileName(fileName), ".bswx");
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                    fileName = dialog.FileName;
                }
            }
            // A chosen name is written to and added to the recent list here, but DocumentPath is
            // not changed in this method.
            mDocument.SerializeToFile(fileName, StruWalkerDocument.FileFormat.CurrentBinary, new AdditionalSerialisedData());
            ChangesMade = false;
            AddToRecentList(fileName);
            return true;
        }

        /// <summary>
        /// Closes the document, first asking whether to save changes. Sets
        /// <paramref name="cancel"/> when the user cancels, and then leaves the document open.
        /// </summary>
        public void UnloadModel(ref bool cancel)
        {
            // The prompt appears only when there is something to lose, meaning unsaved changes in
            // a non-empty document.
            if (ChangesMade && mDocument.Models.Count > 0)
            {
                DialogResult answer = MessageBox.Show(this, "Save the changes to the model?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Yes saves to the document's own .bswx file without asking, unless it has none;
                // if the save dialog is then cancelled, the unload is cancelled too.
                if (answer == DialogResult.Cancel || (answer == DialogResult.Yes && !SaveModel(false)))
                {
                    // The method only ever sets cancel to true, so the caller must start it at
                    // false.
                    cancel = true;
                    return;
                }
            }
            if (mDocument.Models.Count > 0)
            {
                // An empty document is left in place, which also means no change events are raised
                // for it.
                SetDocument(new StruWalkerDocument());
                OnDocumentChanged();
            }
            // Answering No discards the changes, and the flag is cleared on every path that gets
            // this far.
            ChangesMade = false;
        }

        public void RemoveModel(StruWalkerModel model)
        {
            // List.Remove returns false for a model that is not in the document, so nothing is
            // flagged and no events are raised.
            if (model != null && mDocument.Models.Remove(model))
            {
                ChangesMade = true;
                OnDocumentChanged();
            }
        }

        public void LoadRecentList()
        {
            mRecentFiles.Clear();
            if (File.Exists(RecentListPath))
            {
                // Blank lines are skipped and at most MaxRecentFiles entries are kept, taken from
                // the front of the file.
                mRecentFiles.AddRange(File.ReadAllLines(RecentListPath).Where(line => line.Length > 0).Take(MaxRecentFiles));
            }
        }

        /// <summary>Puts the file at the head of the stored list (its end: the form shows the list last first) and stores the list.</summary>
        private void AddToRecentList(string fileName)
        {
            // Rereads the file first, so the list that gets written is built on the file's current
            // content rather than this control's copy.
            LoadRecentList();
            string fullName = Path.GetFullPath(fileName);
            // A file already on the list is moved instead of duplicated; paths are compared
            // case-insensitively after being made absolute.
            mRecentFiles.RemoveAll(name => string.Equals(name, fullName, StringComparison.OrdinalIgnoreCase));
            mRecentFiles.Add(fullName);
            while (mRecentFiles.Count > MaxRecentFiles)
            {
                // The oldest entries are at the front. Example: ten entries plus a new one give
                // eleven, and index 0 is dropped.
                mRecentFiles.RemoveAt(0);
            }
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(RecentListPath));
                File.WriteAllLines(RecentListPath, mRecentFiles);
            }
            catch (IOException)
            {
                // The list stays in memory for this session.
            }
        }

        private StruWalkerDocument ReadDocument(string fileName)
        {
            // Lower-casing makes the comparison ignore case; any extension other than these two is
            // reported and gives null.
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            if (extension != ".bswx" && extension != ".bsw")
            {
                ReportMissingReader(extension);
                return null;
            }
            try
            {
                return StruWalkerDocument.DeserializeFromFile(fileName);
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is UnauthorizedAccessException || ex is System.Runtime.Serialization.SerializationException)
            {
                // Only the listed I/O, format, access and serialisation errors are shown to the
                // user and turned into null; any other exception propagates to the caller.
                MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        private void ReportMissingReader(string format)
        {
            MessageBox.Show(this, "This version cannot read " + format + " files.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void SetDocument(StruWalkerDocument document)
        {
            // The caches are keyed by the old document's bodies and entities, so they are emptied
            // to keep stale solids and saved flags from reaching the new document.
            mDocument = document;
            mSolids.Clear();
            mIsolatedFlags.Clear();
            mCachedColours.Clear();
        }

        private void OnDocumentChanged()
        {
            // The view is repainted first, then model listeners are notified, and last the
            // selection is announced, because a new document changes which entities exist.
            Invalidate(true);
            ModelChanged?.Invoke(this, EventArgs.Empty);
            CurrentModelChanged?.Invoke(this, EventArgs.Empty);
            OnSelectionChanged();
        }

        /// <summary>Sets a units setting; a change is raised and redrawn.</summary>
        private void SetUnits<T>(ref T field, T value)
        {
            // EqualityComparer<T>.Default lets one helper serve enums and ints alike, and an
            // unchanged value is ignored.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                UnitsChanged?.Invoke(this, EventArgs.Empty);
                Invalidate(true);
            }
        }

        #endregion

        #region View

        public void FitView()
        {
            // For an empty document the box is undefined and the view is left unchanged.
            Box box = mDocument.BoundingBox;
            if (box.IsDefined)
            {
                // The camera is given the model size before the fit, so the fit can use it.
                mView.Camera.UpdateModelSize(box);
                mView.FitView(box);
            }
        }

        /// <summary>Fits the view to the entities drawn (not hidden or isolated away).</summary>
        public void FitViewToTransformedClippedBox()
        {
            // Starts as an empty box and grows only through defined entity boxes; if none are
            // found it stays undefined and the view is not moved.
            Box box = new Box();
            // Only the Hidden flag filters entities here; clip planes and the section box are not
            // applied.
            foreach (Entity entity in GetAllEntities().Where(entity => !entity.Hidden))
            {
                Box entityBox = entity.WorldBoundingBox;
                if (entityBox.IsDefined)
                {
                    box.Expand(entityBox);
                }
            }
            if (box.IsDefined)
            {
                mView.FitView(box);
            }
        }

        /// <summary>Shows the control alone on a borderless window over the screen, or puts it back.</summary>
        public void SetFullScreen(bool fullScreen)
        {
            if (fullScreen == FullScreen)
            {
                return;
            }
            if (fullScreen)
            {
                // The parent is saved in the form's Tag, so that leaving full screen can put the
                // control back where it was.
                Control parent = Parent;
                mFullScreenForm = new Form { FormBorderStyle = FormBorderStyle.None, WindowState = FormWindowState.Maximized, KeyPreview = true, ShowInTaskbar = false };
                // KeyPreview lets the form see Escape before the focused 3D view does, so Escape
                // always leaves full screen.
                mFullScreenForm.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        SetFullScreen(false);
                    }
                };
                mFullScreenForm.Tag = parent;
                // Adding the control to the form's collection takes it out of its old parent, as a
                // WinForms control has only one parent.
                mFullScreenForm.Controls.Add(this);
                mFullScreenForm.Show(parent == null ? null : parent.FindForm());
            }
            else
            {
                Form form = mFullScreenForm;
                // The field is cleared before the control is re-parented and the form closed, so
                // FullScreen already reads false during those steps.
                mFullScreenForm = null;
                Control parent = (Control)form.Tag;
                if (parent != null)
                {
                    parent.Controls.Add(this);
                    // Brings the control to the front of its parent's z-order again.
                    BringToFront();
                }
                form.Close();
            }
            Invalidate(true);
        }

        public void HideToolTip()
        {
            mToolTip.Hide(mView);
        }

        private View3DControl.DrawResult View_DrawEvent(View3DControl view)
        {
            // The background is drawn first, so that everything after it paints over it.
            mBackground?.Draw(view);
            foreach (StruWalkerModel model in mDocument.Models.Where(model => model.Visible))
            {
                // Each model's transform is pushed and popped around its entities, so it never
                // leaks into the next model or into the annotations drawn in world space.
                Impl.PushMatrix();
                Impl.MultMatrix(model.ModelTransform);
                foreach (Entity entity in model.Entities)
                {
                    DrawEntity(entity);
                }
                Impl.PopMatrix();
            }
            foreach (Annotation annotation in mDocument.Annotations.Where(annotation => !annotation.Hidden))
            {
                Impl.SetColor(annotation.DrawColor);
                Impl.DrawLine3d(annotation.StartPosition, annotation.EndPosition);
                Impl.DrawText(annotation.EndPosition, annotation.DisplayText, TALLENEX.Shared.Graphics3D.Render.TextType.Default, FontManager.HorizontalAlignment.Left, FontManager.VerticalAlignment.Bottom);
            }
            // Labels are drawn only for visible models flagged LabelByAttribute, and only for
            // entities whose LabelAttribute value is found through GetAttributeRecursive.
            foreach (StruWalkerModel model in mDocument.Models.Where(model => model.Visible && model.LabelByAttribute))
            {
                foreach (Entity entity in model.Entities.Where(entity => !entity.Hidden))
                {
                    object value;
                    if (entity.GetAttributeRecursive(LabelAttribute, out value))
                    {
                        // A leader of the model's annotation length rises from the entity's centre to its value.
                        Vector3 end = entity.WorldBoundingBox.Centre + new Vector3(0, 0, model.AttributeAnnotationsLength);
                        Impl.SetColor(ForeColor);
                        Impl.DrawLine3d(entity.WorldBoundingBox.Centre, end);
                        Impl.DrawText(end, Convert.ToString(value), TALLENEX.Shared.Graphics3D.Render.TextType.Default, FontManager.HorizontalAlignment.Left, FontManager.VerticalAlignment.Bottom);
                    }
                }
            }
            if (DisplayAxes)
            {
                Impl.SetColor(AxesColor);
                Impl.DrawAxis(TALLENEX.Render.AxisPosition.BottomLeft, 50);
            }
            return View3DControl.DrawResult.Successful;
        }

        private void DrawEntity(Entity entity)
        {
            RenderableSolid solid = GetSolid(entity);
            // The solid is fetched before the visibility checks, so the cache is filled even for
            // entities that are skipped.
            if (entity.Hidden || solid == null || IsCutAway(entity))
            {
                return;
            }
            Color face = Color.Empty;
            Color edge = Color.Empty;
            if (entity.ShowFaces)
            {
                // Both selection and highlighting switch the face to HighlightColor.
                Color colour = entity.Selected || entity.Highlighted ? HighlightColor : entity.DisplayColor;
                // Alpha is 255 minus the transparency, so the transparency must stay within 0–255.
                // Example: a transparency of 55 draws at alpha 200, while 0 draws opaque.
                face = Color.FromArgb(255 - entity.Transparency, colour);
            }
            if (entity.ShowEdges)
            {
                // Edges take the highlight colour only for a selected entity with no faces
                // showing, where the edges are all that can show the selection.
                edge = Color.FromArgb(255 - entity.EdgeTransparency, entity.Selected && !entity.ShowFaces ? HighlightColor : entity.EdgeDisplayColor);
            }
            // Color.Empty for a part that is not shown lets the solid skip faces or edges.
            solid.Draw(entity.EntityTransform, face, edge);
        }

        private RenderableSolid GetSolid(Entity entity)
        {
            // An entity without a body or solid gives null, and DrawEntity then skips it.
            if (entity.Body == null || entity.Body.Solid == null)
            {
                return null;
            }
            RenderableSolid solid;
            if (!mSolids.TryGetValue(entity.Body, out solid))
            {
                solid = RenderableSolid.FromBrepSolid(entity.Body.Solid);
                mSolids[entity.Body] = solid;
            }
            return solid;
        }

        /// <summary>
        /// True when an enabled clip plane cuts all of the entity away (its box lies wholly on the plane's normal side), or,
        /// while the sectioning tool is in use, its box lies wholly outside the section box (wholly inside when inverted).
        /// </summary>
        private bool IsCutAway(Entity entity)
        {
            Box box = entity.WorldBoundingBox;
            // An entity with no defined box is never cut away.
            if (!box.IsDefined)
            {
                return false;
            }
            Vector3[] corners = box.GetBoundaryVertices();
            // A single enabled plane is enough to cut, but only when all eight corners lie on its
            // positive side; a box that straddles the plane stays drawn.
            if (mDocument.ClipPlanes != null && mDocument.ClipPlanes.Any(plane => plane.Enabled && corners.All(corner => (corner - plane.Origin) % plane.Normal > 0)))
            {
                return true;
            }
            Box section = mDocument.SectioningBox;
            // The section box only counts while the current tool is the sectioning tool; with any
            // other tool it is ignored.
            if (mView.CurrentUserTool is SectioningTool && section != null && section.IsDefined)
            {
                // Inverted sectioning removes boxes lying wholly inside the section; normal
                // sectioning removes boxes that do not touch it at all.
                return mDocument.SectioningInverted ? corners.All(section.Contains) : !section.Intersects(box);
            }
            return false;
        }

        /// <summary>Draws each shown entity under the names (model index, entity index) for picking.</summary>
        private void DrawPickBoxes()
        {
            // The names must match the document's model and entity indexes, because
            // View_PickResultEvent looks the hits back up by these numbers.
            for (int m = 0; m < mDocument.Models.Count; m++)
            {
                StruWalkerModel model = mDocument.Models[m];
                if (!model.Visible)
                {
                    continue;
                }
                Impl.PushName((uint)m);
                for (int e = 0; e < model.Entities.Count; e++)
                {
                    Entity entity = model.Entities[e];
                    Box box = entity.WorldBoundingBox;
                    // The picking tests mirror the drawing tests (hidden, cut away), but picking
                    // uses the world bounding box rather than the solid.
                    if (!entity.Hidden && box.IsDefined && !IsCutAway(entity))
                    {
                        Impl.PushName((uint)e);
                        // Picking is by bounding box, so a hit may fall on a box corner beyond the
                        // real solid.
                        Impl.DrawBoxSolid(box, Color.Empty);
                        Impl.PopName();
                    }
                }
                Impl.PopName();
            }
        }

        /// <summary>A click selects the nearest entity hit (alone, or added to the selection with Ctrl or Shift); a window adds all hit.</summary>
        private void View_PickResultEvent(PickResultEventArgs e)
        {
            // A travelling pick, made while the pointer moves, never changes the selection.
            if (e.PickType == View3DControl.PickType.Travelling)
            {
                return;
            }
            List<Entity> hits = new List<Entity>();
            foreach (KeyValuePair<int, PickResult> modelHit in e.PickResult.Children)
            {
                StruWalkerModel model = mDocument.Models[modelHit.Key];
                // A single pick takes only the nearest entity from each model; a window pick takes
                // every entity that was hit.
                IEnumerable<int> entityIndexes = e.PickType == View3DControl.PickType.Single
                    ? new[] { modelHit.Value.GetMinDepthChild() }
                    : modelHit.Value.Children.Keys.AsEnumerable();
                // Negative indexes are dropped, so a model entry with no usable child adds
                // nothing.
                hits.AddRange(entityIndexes.Where(index => index >= 0).Select(index => model.Entities[index]));
            }
            if (e.PickType == View3DControl.PickType.Single && hits.Count > 1)
            {
                // Example: nearest hits in model 0 and model 2, with model 2 nearer, leave only
                // the model 2 entity.
                int nearestModel = e.PickResult.GetMinDepthChild();
                hits = hits.Where(entity => entity.ParentModel == mDocument.Models[nearestModel]).ToList();
            }
            // Ctrl or Shift, or any window pick, adds to the selection; otherwise the selection is
            // cleared first.
            bool add = (ModifierKeys & (Keys.Control | Keys.Shift)) != 0 || e.PickType == View3DControl.PickType.Window;
            if (!add)
            {
                mDocument.DeselectAllEntities();
            }
            // Each hit is widened to its assembly under the current selection mode before it is
            // marked selected.
            foreach (Entity entity in hits.SelectMany(ExpandToSelectionScope))
            {
                entity.Selected = true;
            }
            OnSelectionChanged();
        }

        /// <summary>The entities a pick of this entity selects under the current selection mode.</summary>
        private IEnumerable<Entity> ExpandToSelectionScope(Entity entity)
        {
            Assembly assembly = null;
            if (CurrentSelectionMode == SelectionMode.Assembly)
            {
                assembly = entity.ParentAssembly;
            }
            else if (CurrentSelectionMode == SelectionMode.TopFabAssembly)
            {
                assembly = entity.TopLevelAssembly;
            }
            // With no assembly, as in Entity mode or for an entity outside any assembly, only the
            // entity itself is selected.
            return assembly == null ? new[] { entity } : EntitiesOf(assembly);
        }

        private static IEnumerable<Entity> EntitiesOf(Assembly assembly)
        {
            // The assembly's own entities are joined to those of the child assemblies that
            // GetChildAssemblies(true) returns, and Distinct removes any entity listed twice.
            return assembly.Entities.Concat(assembly.GetChildAssemblies(true).SelectMany(child => child.Entities)).Distinct();
        }

        #endregion

        #region Selection

        public void OnSelectionChanged()
        {
            Invalidate(true);
            SelectionChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void ClearSelection()
        {
            mDocument.DeselectAllEntities();
            OnSelectionChanged();
        }

        public List<Entity> GetSelectedEntities()
        {
            // The query scans every entity of every model on each call; the list is a fresh
            // snapshot.
            return GetAllEntities().Where(entity => entity.Selected).ToList();
        }

        /// <summary>The assemblies holding the selection: direct parents, or top assemblies in the top-assembly mode.</summary>
        public IEnumerable<Assembly> GetSelectedAssemblies()
        {
            return GetSelectedEntities()
                .Select(entity => CurrentSelectionMode == SelectionMode.TopFabAssembly ? entity.TopLevelAssembly : entity.ParentAssembly)
                .Where(assembly => assembly != null)
                .Distinct()
                .ToList();
        }

        public IEnumerable<Entity> GetAllEntities()
        {
            return mDocument.Models.SelectMany(model => model.Entities);
        }

        public IEnumerable<Assembly> GetAllAssemblies()
        {
            return mDocument.Models.SelectMany(model => model.Assemblies);
        }

        public Box GetSelectedBoundingBox()
        {
            Box box = new Box();
            foreach (Entity entity in GetSelectedEntities())
            {
                Box entityBox = entity.WorldBoundingBox;
                if (entityBox.IsDefined)
                {
                    box.Expand(entityBox);
                }
            }
            return box;
        }

        /// <summary>The distinct display states of the selected entities.</summary>
        public List<DisplayState> GetSelectedDisplayState()
        {
            // The checks run in order, so Hidden wins; an entity that is shown but has neither
            // edges nor faces falls through to Edged.
            return GetSelectedEntities().Select(entity => entity.Hidden ? DisplayState.Hidden
                : entity.ShowEdges && entity.ShowFaces ? DisplayState.EdgedAndFaced
                : entity.ShowFaces ? DisplayState.Faced : DisplayState.Edged).Distinct().ToList();
        }

        public bool SelectionHasAttribute(string key)
        {
            object value;
            // True as soon as any selected entity has the key; an empty selection gives false.
            return GetSelectedEntities().Any(entity => entity.GetAttribute(key, out value));
        }

        /// <summary>Walks up each assembly's parents and returns them, each once, after the given ones.</summary>
        public List<Assembly> AssemblyIteration(List<Assembly> assemblies)
        {
            List<Assembly> result = new List<Assembly>();
            foreach (Assembly assembly in assemblies)
            {
                // Each given assembly is added with all of its ancestors, and assemblies already
                // in the list are skipped. Example: A under B under C, with D under B, turns [A,
                // D] into [A, B, C, D].
                for (Assembly current = assembly; current != null; current = current.ParentAssembly)
                {
                    if (!result.Contains(current))
                    {
                        result.Add(current);
                    }
                }
            }
            return result;
        }

        #endregion

        #region Visibility and isolation

        public void HideSelected()
        {
            foreach (Entity entity in GetSelectedEntities())
            {
                // Display acts as the mask of the display bits here, so clearing it hides the
                // entity and leaves the other flags alone.
                entity.DisplayFlags &= ~Entity.DisplayFlag.Display;
                // A hidden entity is also deselected, so the selection never holds entities that
                // cannot be seen.
                entity.Selected = false;
            }
            OnSelectionChanged();
        }

        /// <summary>Hides every entity but the selected ones (remembering what was shown) and optionally fits the view to them.</summary>
        public void IsolateSelected(bool fitView)
        {
            IsolateEntities(GetSelectedEntities(), fitView);
        }

        public void IsolateEntities(IEnumerable<Entity> entities, bool fitView)
        {
            HashSet<Entity> keep = new HashSet<Entity>(entities);
            // An empty set does nothing, instead of hiding every entity.
            if (keep.Count == 0)
            {
                return;
            }
            foreach (Entity entity in GetAllEntities())
            {
                // Flags are saved only the first time, so isolating again keeps the state from
                // before any isolation for ResetIsolate to restore.
                if (!mIsolatedFlags.ContainsKey(entity))
                {
                    mIsolatedFlags[entity] = entity.DisplayFlags;
                }
                // Kept entities get their saved flags plus faces and edges; all others get their
                // saved flags with the display bits cleared.
                entity.DisplayFlags = keep.Contains(entity) ? mIsolatedFlags[entity] | Entity.DisplayFlag.DisplayFaces | Entity.DisplayFlag.DisplayEdges : mIsolatedFlags[entity] & ~Entity.DisplayFlag.Display;
            }
            if (fitView)
            {
                FitViewToTransformedClippedBox();
            }
            Invalidate(true);
        }

        /// <summary>Shows again what an isolation hid; with <paramref name="fitView"/> fits the view to the whole model.</summary>
        public void ResetIsolate(bool fitView)
        {
            foreach (KeyValuePair<Entity, Entity.DisplayFlag> pair in mIsolatedFlags)
            {
                // Writes back every saved flag set, which also undoes HideSelected on entities
                // that were saved before it ran.
                pair.Key.DisplayFlags = pair.Value;
            }
            mIsolatedFlags.Clear();
            if (fitView)
            {
                FitView();
            }
            Invalidate(true);
        }

        /// <summary>Shows every entity with the given display parts (edges, faces, both, or none).</summary>
        public void SetAllEntityVisibility(Entity.DisplayFlag display)
        {
            foreach (Entity entity in GetAllEntities())
            {
                // Only the display bits are replaced, and bits of the argument outside the Display
                // mask are ignored.
                entity.DisplayFlags = (entity.DisplayFlags & ~Entity.DisplayFlag.Display) | (display & Entity.DisplayFlag.Display);
            }
            // Saved isolation flags are discarded, so a later ResetIsolate cannot undo this
            // change.
            mIsolatedFlags.Clear();
            ChangesMade = true;
            Invalidate(true);
        }

        public void SetDisplayEdgesOnSelected()
        {
            SetDisplayOnSelected(Entity.DisplayFlag.DisplayEdges);
        }

        public void SetDisplayFacesOnSelected()
        {
            SetDisplayOnSelected(Entity.DisplayFlag.DisplayFaces);
        }

        public void SetDisplayEdgesAndFacesOnSelected()
        {
            SetDisplayOnSelected(Entity.DisplayFlag.DisplayEdges | Entity.DisplayFlag.DisplayFaces);
        }

        private void SetDisplayOnSelected(Entity.DisplayFlag display)
        {
            foreach (Entity entity in GetSelectedEntities())
            {
                // Replaces the display bits of each selected entity, which also shows a hidden one
                // again; the selection itself is kept.
                entity.DisplayFlags = (entity.DisplayFlags & ~Entity.DisplayFlag.Display) | display;
            }
            ChangesMade = true;
            Invalidate(true);
        }

        #endregion

        #region Colours

        public void SetSelectedDisplayColour(Color colour)
        {
            // Color.Empty is ignored, so the entities' colours are left unchanged.
            if (colour.IsEmpty)
            {
                return;
            }
            foreach (Entity entity in GetSelectedEntities())
            {
                entity.DisplayColor = colour;
            }
            ChangesMade = true;
            Invalidate(true);
        }

        /// <summary>Makes every entity opaque again.</summary>
        public void SetAllEntityTransparency()
        {
            foreach (Entity entity in GetAllEntities())
            {
                // Zero is full opacity, because DrawEntity uses 255 minus the transparency as the
                // alpha.
                entity.Transparency = 0;
                entity.EdgeTransparency = 0;
            }
            Invalidate(true);
        }

        public void CacheAllEntityColors()
        {
            // Each call replaces the previous snapshot, so only the latest capture can be
            // restored.
            mCachedColours.Clear();
            foreach (Entity entity in GetAllEntities())
            {
                mCachedColours[entity] = new[] { entity.DisplayColor, entity.EdgeDisplayColor };
            }
        }

        public void RestoreAllCachedEntityColors()
        {
            // Only entities present when the cache was taken are restored; the cache is kept, so
            // it can be restored again.
            foreach (KeyValuePair<Entity, Color[]> pair in mCachedColours)
            {
                pair.Key.DisplayColor = pair.Value[0];
                pair.Key.EdgeDisplayColor = pair.Value[1];
            }
            Invalidate(true);
        }

        #endregion
    }
}

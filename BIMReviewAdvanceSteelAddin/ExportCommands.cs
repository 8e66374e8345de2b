/*
 * Runs in Advance Steel on top of AutoCAD and adds three commands. Two of them export production
 * objects, either the whole drawing or a selection, into a model of typed attributes that is saved
 * as a .bswx file. The third reads such a file and writes chosen attribute values back onto the
 * matching drawing objects. The export commands lock the document and open an Advance Steel
 * transaction, then declare the attribute schema with CreateAttributeDefinitions. They pass each
 * object to ProcessEntity, add the assemblies gathered in mMainPartIdAssemblyMap, and finally ask
 * where to save. The ApplyAttributes overloads form a chain that casts down the Advance Steel type
 * hierarchy: each level sets its own attributes, then hands the object to a more specific
 * overload. The instance fields are shared between these methods and must be emptied between runs,
 * which the export commands and GetAssembly do before they finish.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Aas = Autodesk.AdvanceSteel.ConstructionTypes;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcadEx = Autodesk.AutoCAD.Runtime.Exception;
using AssemblyCADLink = Autodesk.AdvanceSteel.CADLink;
using AssemblyConstructionEnvironment = Autodesk.AdvanceSteel.ConstructionTypes;
using Dwg = Autodesk.AdvanceSteel.DocumentManagement;
using Entity = TALLENEX.Applications.StruWalker.Controls.Entity;
using Model = TALLENEX.Applications.StruWalker.Controls.StruWalkerModel;
using Modelling = Autodesk.AdvanceSteel.Modelling;
using ObjectId = Autodesk.AutoCAD.DatabaseServices.ObjectId;
using Transaction = Autodesk.AutoCAD.DatabaseServices.Transaction;
using TransactionManager = Autodesk.AdvanceSteel.CADAccess.TransactionManager;
using UserInteraction = Autodesk.AdvanceSteel.CADAccess.UserInteraction;

[assembly: CommandClass(typeof(BIMReviewAdvanceSteelAddin.ExportCommands))]

namespace BIMReviewAdvanceSteelAddin
{
    public partial class ExportCommands
    {
        #region OLE ACIS export

        /// <summary>
        /// Win32 loader entry point. SetLastError lets a caller read the failure code with
        /// Marshal.GetLastWin32Error when IntPtr.Zero comes back.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// GetProcAddress exists only in an ANSI form. Ansi marshalling with ExactSpelling binds to
        /// that single export instead of searching for an A or W suffix.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        /// <summary>
        /// Returns false on failure; the error code is then available through SetLastError, as with
        /// the other imports.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Static, so it is shared by every instance of the command class. IntPtr.Zero means unset,
        /// and ExportToACIS touches ProcAddress only when both this field and ProcAddress are
        /// non-zero.
        /// </summary>
        public static IntPtr ASObjectsHandle = IntPtr.Zero;
        /// <summary>
        /// Address of a 32-bit value that ExportToACIS overwrites with 1 when both handles are set;
        /// IntPtr.Zero disables that write.
        /// </summary>
        public static IntPtr ProcAddress = IntPtr.Zero;

        #endregion

        #region Constants

        /// <summary>
        /// Attribute names used both when CreateAttributeDefinitions declares the schema and when
        /// ApplyAttributes fills entities. Because the same constant feeds both calls, changing one
        /// string renames that attribute in every exported file.
        /// </summary>
        private static readonly string IdentifierAttributeKey = "ID";
        /// <summary>
        /// Declared with type int; ApplyAttributes stores the object's ASId cast to int under this
        /// name.
        /// </summary>
        private static readonly string AdvanceSteelIdentifierAttributeKey = "AS ID";
        private static readonly string NumberAttributeKey = "Number";
        private static readonly string NameAttributeKey = "Name";
        private static readonly string LayerAttributeKey = "Layer";
        private static readonly string RoleAttributeKey = "Role";
        
        /// <summary>
        /// Part numbering keys. Single Part Number and Mark both receive the element's
        /// SinglePartNumber, so the two attributes always hold the same value on export.
        /// </summary>
        private static readonly string SinglePartNumberAttributeKey = "Single Part Number";
        private static readonly string MainPartNumberAttributeKey = "Main Part Number";
        private static readonly string PreliminaryPartAttributeKey = "Preliminary Part Number";
        private static readonly string ItemNumberAttributeKey = "Item Number";
        private static readonly string QuantityAttributeKey = "Quantity";

        /// <summary>
        /// Mark has no source of its own here; it is filled from SinglePartNumber in the
        /// AtomicElement overload of ApplyAttributes.
        /// </summary>
        private static readonly string MarkAttributeKey = "Mark";
        private static readonly string AssemblyAttributeKey = "Assembly";
        private static readonly string CoatingAttributeKey = "Coating";
        private static readonly string MaterialAttributeKey = "Material";
        private static readonly string MaterialTypeAttributeKey = "Material Type";
        private static readonly string StandardAttributeKey = "Standard";
        private static readonly string ClassAttributeKey = "Class";
        private static readonly string ProfileAttributeKey = "Profile";
        private static readonly string PhaseAttributeKey = "Phase";
        private static readonly string MainPartAttributeKey = "Is Main Part";

        private static readonly string SectionTypeAttributeKey = "Section Type";

        /// <summary>
        /// Dimension keys. CreateAttributeDefinitions declares them with unit types (Length, Area,
        /// Volume, Mass), and ApplyAttributes wraps values in the matching type before setting
        /// them.
        /// </summary>
        private static readonly string LengthAttributeKey = "Length";
        private static readonly string WidthAttributeKey = "Width";
        private static readonly string HeightAttributeKey = "Height";
        private static readonly string CentreOfGravityAttributeKey = "Centre Of Gravity";
        private static readonly string AreaAttributeKey = "Area";
        private static readonly string VolumeAttributeKey = "Volume";
        private static readonly string DiameterAttributeKey = "Diameter";
        private static readonly string ThicknessAttributeKey = "Thickness";

        /// <summary>
        /// Weight is declared as Mass, and plate and special part weights are cast to Mass without
        /// scaling.
        /// </summary>
        private static readonly string WeightAttributeKey = "Weight";
        private static readonly string NetWeightAttributeKey = "Net Weight";

        private static readonly string DrawingAttributeKey = "Drawing";
        private static readonly string CamFileAttributeKey = "CamFile";
        /// <summary>
        /// User Attribute 1 to 10 correspond to the element's user attribute slots 0 to 9. For
        /// example, User Attribute 3 is read from GetUserAttribute(2) on export and written back
        /// with SetUserAttribute(2, …) on import.
        /// </summary>
        private static readonly string UserAttributeOneAttributeKey = "User Attribute 1";
        private static readonly string UserAttributeTwoAttributeKey = "User Attribute 2";
        private static readonly string UserAttributeThreeAttributeKey = "User Attribute 3";
        private static readonly string UserAttributeFourAttributeKey = "User Attribute 4";
        private static readonly string UserAttributeFiveAttributeKey = "User Attribute 5";
        private static readonly string UserAttributeSixAttributeKey = "User Attribute 6";
        private static readonly string UserAttributeSevenAttributeKey = "User Attribute 7";
        private static readonly string UserAttributeEightAttributeKey = "User Attribute 8";
        private static readonly string UserAttributeNineAttributeKey = "User Attribute 9";
        private static readonly string UserAttributeTenAttributeKey = "User Attribute 10";

        /// <summary>
        /// Fields that only MainAlias objects carry. Shipped Date and Delivery Date are declared as
        /// DateTime, while the others are plain strings.
        /// </summary>
        private static readonly string ApprovalStatusAttributeKey = "Approval Status";
        private static readonly string ApprovalStatusCodeAttributeKey = "Approval Status Code";
        private static readonly string ApprovalCommentAttributeKey = "Approval Comment";
        private static readonly string HeatNumberAttributeKey = "Heat Number";
        private static readonly string LoadNumberAttributeKey = "Load Number";
        private static readonly string CarrierAttributeKey = "Carrier";
        private static readonly string FabricationStationAttributeKey = "Fabrication Station";
        private static readonly string SupplierAttributeKey = "Supplier";
        private static readonly string PONumberAttributeKey = "Purchase Order Number";
        private static readonly string RequisitionNumberAttributeKey = "Requisition Number";
        private static readonly string ShippedDateAttributeKey = "Shipped Date";
        private static readonly string DeliveryDateAttributeKey = "Delivery Date";
        private static readonly string GalvanizingConstructionClassAttributeKey = "Galvanizing Construction Class";
        private static readonly string GalvanizingDetailClassAttributeKey = "Galvanizing Detail Class";
        private static readonly string GalvanizingConfidenceAttributeKey = "Galvanizing Confidence";

        private static readonly string BoltTypeAttributeKey = "Bolt Type";
        private static readonly string BoltSetAttributeKey = "Bolt Set";
        private static readonly string AssemblyLocationAttributeKey = "Place Of Assembly";
        private static readonly string SteelGradeAttributeKey = "Steel Grade";

        private static readonly string CategoryNameAttributeKey = "Category Name";
        private static readonly string SteelLimitAttributeKey = "Steel Limit";
        private static readonly string RebarDiameterAttributeKey = "Rebar Diameter";
        private static readonly string RebarHook1AttributeKey = "Hook One Angle";
        private static readonly string RebarHook2AttributeKey = "Hook Two Angle";

        private static readonly string WeldShapeAttributeKey = "Face Shape";
        private static readonly string WeldTypeAttributeKey = "Weld Type";

        private static readonly string RadiusAttributeKey = "Radius";
        private static readonly string MaterialDensityAttributeKey = "Material Density";

        /// <summary>
        /// Turns an approval status into the text stored on the entity. It covers the five listed
        /// statuses, and the dictionary indexer in ApplyAttributes throws KeyNotFoundException for
        /// any status not in the table.
        /// </summary>
        private static readonly Dictionary<Autodesk.AdvanceSteel.ConstructionTypes.ConstructionElement.eApprovalStatus, string> ApprovalStatusStrings = new Dictionary<Autodesk.AdvanceSteel.ConstructionTypes.ConstructionElement.eApprovalStatus, string>
        {
            { Autodesk.AdvanceSteel.ConstructionTypes.ConstructionElement.eApprovalStatus.UNDEFINED, "Not Set" },
            { Autodesk.AdvanceSteel.ConstructionTypes.ConstructionElement.eApprovalStatus.REVISED, "Revised" },
            { Autodesk.AdvanceSteel.ConstructionTypes.ConstructionElement.eApprovalStatus.COMMENT, "Comment" },
            { Autodesk.AdvanceSteel.ConstructionTypes.ConstructionElement.eApprovalStatus.APPROVED, "Approved" },
            { Autodesk.AdvanceSteel.ConstructionTypes.ConstructionElement.eApprovalStatus.REJECTED, "Rejected" }
        };
        /// <summary>
        /// Text stored for galvanizing confidence. NONE becomes "None", and the other three levels
        /// become the digit strings given here.
        /// </summary>
        private static readonly Dictionary<Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConfidence, string> GalvanizingConfidenceStrings = new Dictionary<Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConfidence, string>
        {
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConfidence.CERTAIN, "1" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConfidence.SURE, "2" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConfidence.IMAGINARY, "3" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConfidence.NONE, "None" }
        };
        /// <summary>
        /// Text stored for the galvanizing construction class. Each listed value maps to the short
        /// code shown, and NONE maps to "None".
        /// </summary>
        private static readonly Dictionary<Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConstructionClass, string> GalvanizingConstructionClassStrings = new Dictionary<Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConstructionClass, string>
        {
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConstructionClass.LIGHT_MIN_ZINC_250, "la" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConstructionClass.LIGHT_MID_ZINC_350, "lb" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConstructionClass.LIGHT_MAX_ZINC_450, "lc" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConstructionClass.LOW_MID_ZINC_350, "ll" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConstructionClass.LOW_MAX_ZINC_450, "lll" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingConstructionClass.NONE, "None" }
        };
        /// <summary>
        /// Text stored for the galvanizing detail class. The three classes map to single letters
        /// and NONE maps to "None".
        /// </summary>
        private static readonly Dictionary<Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingDetailClass, string> GalvanizingDetailClassStrings = new Dictionary<Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingDetailClass, string>
        {
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingDetailClass.CLASS_A, "A" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingDetailClass.CLASS_B, "B" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingDetailClass.CLASS_C, "C" },
            { Autodesk.AdvanceSteel.ConstructionTypes.MainAlias.eGalvanizingDetailClass.NONE, "None" }
        };

        #endregion

        #region Fields

        /// <summary>
        /// Ids keyed as long. Both export commands clear this set when they finish, so a later
        /// export on the same command instance starts empty.
        /// </summary>
        private HashSet<long> mProcessedObjectIds = new HashSet<long>();
        /// <summary>
        /// Visited set for the connected-element search in GetAssembly, keyed by ASId. It stops an
        /// element from being examined twice while rings of neighbours are walked, and GetAssembly
        /// empties it before returning.
        /// </summary>
        private HashSet<long> mAssemblySearchProcessedObjectIds = new HashSet<long>();
        /// <summary>
        /// One Assembly per main part, keyed by the main part's ASId. Entries are added only by
        /// ProcessAssembly. After all objects have been processed, the export commands add every
        /// value to the model and then clear the map.
        /// </summary>
        private Dictionary<long, Assembly> mMainPartIdAssemblyMap = new Dictionary<long, Assembly>();

        #endregion

        #region CommandMethods

        /// <summary>
        /// Exports every generic production object in the current drawing. It shows a notice, reads
        /// all matching objects inside one locked Advance Steel transaction, builds a single model,
        /// and asks for a file name. The transaction commits only after the save step has returned.
        /// </summary>
        [CommandMethod("EXPORTBIMREVIEWALL")]
        public void ExportAllCommand()
        {
            // Shown before the document is locked, so the user is warned before any work starts.
            System.Windows.Forms.MessageBox.Show("Please note that the export can take several minutes. If the model is very large it can take even longer. Do not close Advance Steel until the export has completed.", "BIMReview Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

            var activeEditor = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            // The lock covers the whole read and save, and the finally block releases it even if
            // processing or saving throws.
            Dwg.DocumentManager.LockCurrentDocument();
            try
            {
                // All object reads happen inside this transaction. If anything throws before
                // Commit, disposing the transaction ends it without a commit.
                using (var transaction = TransactionManager.StartTransaction())
                {
                    activeEditor.WriteMessage("Beginning export" + Environment.NewLine);

                    // A document holding one model named after the drawing file without its
                    // extension; for example, Tower.dwg gives the model name "Tower".
                    var document = new StruWalkerDocument();
                    var model = new Model(Model.ModelSource.AdvanceSteel);
                    model.Name = Path.GetFileNameWithoutExtension(AcadApp.DocumentManager.MdiActiveDocument.Name);
                    // The schema is declared before any entity is processed, so every name
                    // ApplyAttributes sets already has a typed definition in the model.
                    CreateAttributeDefinitions(model);

                    activeEditor.WriteMessage("Attributes created" + Environment.NewLine);

                    // Accepts objects whose class is kASGenericProductionObject or derives from
                    // it; every other database object is skipped by the iterator.
                    var classTypeFilter = new ClassTypeFilter();
                    classTypeFilter.AppendAcceptedBaseClass(FilerObject.eObjectType.kASGenericProductionObject);

                    var dbIterator = new DatabaseIterator(Dwg.CADDocumentManager.GetCurrentDwg(), classTypeFilter);
                    // NumberOfObjects is used only as the total in the progress messages.
                    var numberOfObjects = dbIterator.NumberOfObjects;

                    // The DatabaseIterator needs to be reinitialised as otherwise it doesn't find any elements
                    dbIterator = new DatabaseIterator(Dwg.CADDocumentManager.GetCurrentDwg(), classTypeFilter);

                    // Starts at 1 so the first message reads "Processing 1 of N".
                    var objectCount = 1;
                    // Next yields null once the iterator is exhausted, which ends the loop.
                    var currentPart = dbIterator.Next;
                    while (null != currentPart)
                    {
                        activeEditor.WriteMessage(string.Format("Processing {0} of {1}", objectCount, numberOfObjects) + Environment.NewLine);
                        // The object's handle is passed along with the object and the model being
                        // filled.
                        ProcessEntity(model, currentPart, currentPart.Handle);

                        currentPart = dbIterator.Next;
                        objectCount++;
                    }

                    // Assemblies are created while objects are processed, so they can only be
                    // added to the model once the loop has visited every object.
                    foreach (var assembly in mMainPartIdAssemblyMap.Values)
                    {
                        model.AddAssembly(assembly);
                    }

                    document.AddModel(model);

                    activeEditor.WriteMessage("Writing file" + Environment.NewLine);

                    // Shows a save dialog. If the user cancels, no file is written, but the
                    // transaction below still commits and the command still reports completion.
                    SaveBIMReviewFile(document);

                    transaction.Commit();
                }
            }
            finally
            {
                Dwg.DocumentManager.UnlockCurrentDocument();
            }

            activeEditor.WriteMessage("Export complete" + Environment.NewLine);
            // Clears the per-run state so that the next export on this instance does not see ids
            // or assemblies from this run.
            mProcessedObjectIds.Clear();
            mMainPartIdAssemblyMap.Clear();
        }

        /// <summary>
        /// Same pipeline as the export-all command, but limited to a selection. It first tries the
        /// objects already selected with grips, then falls back to an interactive pick. Selected
        /// objects that cannot be opened, or that are not generic production objects, are skipped.
        /// </summary>
        [CommandMethod("EXPORTBIMREVIEWSELECTED")]
        public void ExportSelectedCommand()
        {
            var activeEditor = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            Dwg.DocumentManager.LockCurrentDocument();
            try
            {
                using (var transaction = TransactionManager.StartTransaction())
                {
                    activeEditor.WriteMessage("Beginning export" + Environment.NewLine);

                    var document = new StruWalkerDocument();
                    var model = new Model(Model.ModelSource.AdvanceSteel);
                    model.Name = Path.GetFileNameWithoutExtension(AcadApp.DocumentManager.MdiActiveDocument.Name);
                    CreateAttributeDefinitions(model);

                    activeEditor.WriteMessage("Attributes created" + Environment.NewLine);

                    // Counts every selected id, including skipped ones, so the progress numbers
                    // can jump. For example, if id 2 of 3 is not a production object, the messages
                    // read 1 of 3 and then 3 of 3.
                    var objectCount = 1;

                    // First try SelectImplied as this selects objects with grips if available.
                    // If that doesn't work then revert to Select, which requires manual selection.
                    System.Collections.Generic.List<AssemblyCADLink.Database.ObjectId> selectedObjectIds;
                    // SelectImplied returns OK only when a pickfirst selection exists; any other
                    // status leads to the manual selection branch.
                    var promptSelectionResult = AcadApp.DocumentManager.MdiActiveDocument.Editor.SelectImplied();
                    if (promptSelectionResult.Status == PromptStatus.OK)
                    {
                        System.Windows.Forms.MessageBox.Show("Please note that the export can take several minutes. If the model is very large it can take even longer. Do not close Advance Steel until the export has completed.", "BIMReview Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        // AutoCAD object ids from the implied selection. The total shown in
                        // progress messages is the count of this list.
                        var acadObjectIds = promptSelectionResult.Value.GetObjectIds().ToList();
                        foreach (var acadObjectId in acadObjectIds)
                        {
                            // Converts the AutoCAD id into an Advance Steel id through its old
                            // pointer value, so DatabaseManager can open the Advance Steel object
                            // behind it.
                            var objectId = new AssemblyCADLink.Database.ObjectId(acadObjectId.OldIdPtr);
                            var currentPart = DatabaseManager.Open(objectId, FilerObject.eOpenMode.kForRead);
                            // A null result or a different object kind is skipped silently; only
                            // the counter advances.
                            if (null != currentPart && currentPart.IsKindOf(FilerObject.eObjectType.kASGenericProductionObject))
                            {
                                activeEditor.WriteMessage(string.Format("Processing {0} of {1}", objectCount, acadObjectIds.Count) + Environment.NewLine);
                                ProcessEntity(model, currentPart, currentPart.Handle);
                            }
                            objectCount++;
                        }
                    }
                    else
                    {
                        // Prompts the user to pick objects; the notice is shown after picking, so
                        // it does not get in the way of the selection.
                        selectedObjectIds = UserInteraction.SelectObjects();
                        System.Windows.Forms.MessageBox.Show("Please note that the export can take several minutes. If the model is very large it can take even longer. Do not close Advance Steel until the export has completed.", "BIMReview Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        foreach (var objectId in selectedObjectIds)
                        {
                            var currentPart = DatabaseManager.Open(objectId, FilerObject.eOpenMode.kForRead);
                            if (null != currentPart && currentPart.IsKindOf(FilerObject.eObjectType.kASGenericProductionObject))
                            {
                                activeEditor.WriteMessage(string.Format("Processing {0} of {1}", objectCount, selectedObjectIds.Count) + Environment.NewLine);
                                ProcessEntity(model, currentPart, currentPart.Handle);
                            }
                            objectCount++;
                        }
                    }

                    // As in the export-all command, assemblies collected while processing the
                    // selection are added only after the loop.
                    foreach (var assembly in mMainPartIdAssemblyMap.Values)
                    {
                        model.AddAssembly(assembly);
                    }

                    document.AddModel(model);

                    activeEditor.WriteMessage("Writing file" + Environment.NewLine);

                    SaveBIMReviewFile(document);

                    transaction.Commit();
                }
            }
            finally
            {
                Dwg.DocumentManager.UnlockCurrentDocument();
            }
            Dwg.DocumentManager.UnlockCurrentDocument();

            activeEditor.WriteMessage("Export complete" + Environment.NewLine);
            mProcessedObjectIds.Clear();
            mMainPartIdAssemblyMap.Clear();
        }

        /// <summary>
        /// Reads a .bswx file and, for each entity that carries an Advance Steel id, writes mapped
        /// attribute values back onto the matching drawing object. The user chooses in a mapping
        /// form which file attribute feeds each writable field. Nothing is changed unless that form
        /// returns OK and an "Advance Steel ID" mapping is set.
        /// </summary>
        [CommandMethod("IMPORTBIMREVIEW")]
        public void ImportCommand()
        {
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                // Limits the dialog to .bswx files; the caption text comes from
                // StruCadSystemStrings.
                openFileDialog.Filter = StruCadSystemStrings.StruWalkerFileCaption + " (*.bswx)|*.bswx";
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The resolver is attached only around deserialisation, so it does not affect
                    // assembly loading anywhere else in the host process.
                    AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
                    var document = StruWalkerDocument.DeserializeFromFile(openFileDialog.FileName);
                    AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;

                    Dictionary<string, string> brAttributeMap = null;
                    // Collects attribute definitions from every model, removes duplicates
                    // according to AttributeEqualityComparer, and keys them by name. ToDictionary
                    // throws if two definitions the comparer keeps apart share a name.
                    var brAttributes = document.Models.SelectMany(model => model.AttributeDefinitions).Distinct(new AttributeEqualityComparer()).ToDictionary(attribute => attribute.Name);
                    // The form receives the file's attribute names. AsBrAttributeMap maps fixed
                    // labels such as "Advance Steel ID" or "User attribute 1" to a chosen file
                    // attribute name, or to blank text when the field is not mapped.
                    using (var attributeMapForm = new AttributeMapForm(brAttributes.Keys.ToList()))
                    {
                        if (attributeMapForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            brAttributeMap = attributeMapForm.AsBrAttributeMap;
                        }
                    }

                    // Continues only when the form returned OK and an id attribute was chosen. The
                    // map's indexer throws if a label used below is absent from the form's map.
                    if (null != brAttributeMap && !string.IsNullOrWhiteSpace(brAttributeMap["Advance Steel ID"]))
                    {
                        // The document is locked and one Advance Steel transaction covers every
                        // write. There is a single commit after all entities have been processed.
                        Dwg.DocumentManager.LockCurrentDocument();
                        using (var transaction = TransactionManager.StartTransaction())
                        {
                            // Entities from all models are walked as one sequence, so an id
                            // present in several models is written once per occurrence, and the
                            // last occurrence wins.
                            var entities = document.Models.SelectMany(model => model.Entities);
                            foreach (var entity in entities)
                            {
                                // Reads the chosen id attribute as a string, using that
                                // definition's key. An entity without the attribute leaves
                                // asIdString null and is skipped.
                                entity.GetAttribute<string>(brAttributes[brAttributeMap["Advance Steel ID"]].Key, out string asIdString);
                                if (null != asIdString)
                                {
                                    // Looks up the drawing object by treating the string as an
                                    // object handle; an unresolved handle gives null and the
                                    // entity is skipped.
                                    var entityObject = FilerObject.GetFilerObjectByHandle(asIdString);
                                    if (null != entityObject && entityObject.IsKindOf(FilerObject.eObjectType.kASGenericProductionObject))
                                    {
                                        // Reused for every field below. Each write happens only
                                        // when its label is mapped and GetAttribute reports a
                                        // value, and every value is converted with ToString before
                                        // it is stored.
                                        object attributeValue = null;
                                        var atomicElement = (AssemblyConstructionEnvironment.AtomicElement)entityObject;
                                        // User attribute labels 1 to 10 write to slots 0 to 9, the
                                        // same offset the export uses when reading.
                                        if (!string.IsNullOrWhiteSpace(brAttributeMap["User attribute 1"]) && entity.GetAttribute(brAttributes[brAttributeMap["User attribute 1"]], out attributeValue))
                                            atomicElement.SetUserAttribute(0, attributeValue.ToString());
                                        if (!string.IsNullOrWhiteSpace(brAttributeMap["User attribute 2"]) && entity.GetAttribute(brAttributes[brAttributeMap["User attribute 2"]], out attributeValue))
                                            atomicElement.SetUserAttribute(1, attributeValue.ToString());
                                        if (!string.IsNullOrWhiteSpace(brAttributeMap["User attribute 3"]) && entity.GetAttribute(brAttributes[brAttributeMap["User attribute 3"]], out attributeValue))
                                            atomicElement.SetUserAttribute(2, attributeValue.ToString());
                                        if (!string.IsNullOrWhiteSpace(brAttributeMap["User attribute 4"]) && entity.GetAttribute(brAttributes[brAttributeMap["User attribute 4"]], out attributeValue))
                                            atomicElement.SetUserAttribute(3, attributeValue.ToString());
                                        if (!string.IsNullOrWhiteSpace(brAttributeMap["User attribute 5"]) && entity.GetAttribute(brAttributes[brAttributeMap["User attribute 5"]], out attributeValue))
                                            atomicElement.SetUserAttribute(4, attributeValue.ToString());
                                        if (!string.IsNullOrWhiteSpace(brAttributeMap["User attribute 6"]) && entity.GetAttribute(brAttributes[brAttributeMap["User attribute 6"]], out attributeValue))
                                            atomicElement.SetUserAttribute(5, attributeValue.ToString());
                                        if (!string.IsNullOrWhiteSpace(brAttributeMap["User attribute 7"]) && entity.GetAttribute(brAttributes[brAttributeMap["User attribute 7"]], out attributeValue))
                                            atomicElement.SetUserAttribute(6, attributeValue.ToString());
                                        if (!string.IsNullOrWhiteSpace(brAttributeMap["User attribute 8"]) && entity.GetAttribute(brAttributes[brAttributeMap["User attribute 8"]], out attributeValue))
                                            atomicElement.SetUserAttribute(7, attributeValue.ToString());
                                        if (!string.IsNullOrWhiteSpace(brAttributeMap["User attribute 9"]) && entity.GetAttribute(brAttributes[brAttributeMap["User attribute 9"]], out attributeValue))
                                            atomicElement.SetUserAttribute(8, attributeValue.ToString());
                                        if (!string.IsNullOrWhiteSpace(brAttributeMap["User attribute 10"]) && entity.GetAttribute(brAttributes[brAttributeMap["User attribute 10"]], out attributeValue))
                                            atomicElement.SetUserAttribute(9, attributeValue.ToString());

                                        // The shipping, approval and purchasing fields exist only
                                        // on MainAlias objects, so they are written only when the
                                        // object is of that kind.
                                        if (entityObject.IsKindOf(FilerObject.eObjectType.kMainAliasBaseWrap))
                                        {
                                            AssemblyConstructionEnvironment.MainAlias mainAlias = (AssemblyConstructionEnvironment.MainAlias)atomicElement;
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["Approval status code"]) && entity.GetAttribute(brAttributes[brAttributeMap["Approval status code"]], out attributeValue))
                                                mainAlias.ApprovalStatusCode = attributeValue.ToString();
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["Approval comment"]) && entity.GetAttribute(brAttributes[brAttributeMap["Approval comment"]], out attributeValue))
                                                mainAlias.ApprovalComment = attributeValue.ToString();
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["Load number"]) && entity.GetAttribute(brAttributes[brAttributeMap["Load number"]], out attributeValue))
                                                mainAlias.LoadNumber = attributeValue.ToString();
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["Carrier"]) && entity.GetAttribute(brAttributes[brAttributeMap["Carrier"]], out attributeValue))
                                                mainAlias.Carrier = attributeValue.ToString();
                                            // The date fields are stored as text. A DateTime value
                                            // read from the file becomes its current-culture
                                            // ToString form, for example with a time part
                                            // included.
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["Shipped date"]) && entity.GetAttribute(brAttributes[brAttributeMap["Shipped date"]], out attributeValue))
                                                mainAlias.ShippedDate = attributeValue.ToString();
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["Delivery date"]) && entity.GetAttribute(brAttributes[brAttributeMap["Delivery date"]], out attributeValue))
                                                mainAlias.DeliveryDate = attributeValue.ToString();
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["Fabrication station"]) && entity.GetAttribute(brAttributes[brAttributeMap["Fabrication station"]], out attributeValue))
                                                mainAlias.FabricationStation = attributeValue.ToString();
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["Supplier"]) && entity.GetAttribute(brAttributes[brAttributeMap["Supplier"]], out attributeValue))
                                                mainAlias.Supplier = attributeValue.ToString();
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["PO number"]) && entity.GetAttribute(brAttributes[brAttributeMap["PO number"]], out attributeValue))
                                                mainAlias.PONumber = attributeValue.ToString();
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["Requisition number"]) && entity.GetAttribute(brAttributes[brAttributeMap["Requisition number"]], out attributeValue))
                                                mainAlias.RequisitionNumber = attributeValue.ToString();
                                            if (!string.IsNullOrWhiteSpace(brAttributeMap["Heat number"]) && entity.GetAttribute(brAttributes[brAttributeMap["Heat number"]], out attributeValue))
                                                mainAlias.HeatNumber = attributeValue.ToString();
                                        }
                                    }
                                }
                            }
                            // Commits every change made in the loop at once.
                            transaction.Commit();
                        }
                        Dwg.DocumentManager.UnlockCurrentDocument();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Resolves assembly references raised while the file is deserialised. The first fragment
        /// that the requested name contains selects an already-loaded assembly, found through a
        /// type it defines. A name that matches no fragment returns null, so normal resolution
        /// failure follows.
        /// </summary>
        private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name.Contains("StruWalker.Controls"))
                return System.Reflection.Assembly.GetAssembly(typeof(StruWalkerDocument));
            else if (args.Name.Contains("Shared.Geometry"))
                return System.Reflection.Assembly.GetAssembly(typeof(Vector3));
            else if (args.Name.Contains("Shared.Utility"))
                return System.Reflection.Assembly.GetAssembly(typeof(IUnit));
            else if (args.Name.Contains("Shared.StruCad"))
                return System.Reflection.Assembly.GetAssembly(typeof(Constants));
            else if (args.Name.Contains("Shared.Graphics3D"))
                return System.Reflection.Assembly.GetAssembly(typeof(TALLENEX.Render));
            else
                return null;
        }

        #region File Saving

        /// <summary>
        /// Asks for a target path and writes the document in the current binary format with an
        /// empty AdditionalSerialisedData. Cancelling the dialog returns without writing anything.
        /// </summary>
        internal void SaveBIMReviewFile(StruWalkerDocument document)
        {
            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
            {
                saveFileDialog.Filter = StruCadSystemStrings.StruWalkerFileCaption + " (*.bswx)|*.bswx";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    document.SerializeToFile(saveFileDialog.FileName, StruWalkerDocument.FileFormat.CurrentBinary, new AdditionalSerialisedData());
                }
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Creates and registers an Assembly only for a main part whose ASId is not yet in the map.
        /// Non-main parts and repeats leave the map unchanged, so each main part gets exactly one
        /// Assembly.
        /// </summary>
        private void ProcessAssembly(Model model, Aas.AtomicElement atomicElement)
        {
            if (atomicElement.IsMainPart && !mMainPartIdAssemblyMap.ContainsKey(atomicElement.ASId))
            {
                var assembly = new Assembly(model);
                mMainPartIdAssemblyMap.Add(atomicElement.ASId, assembly);
            }
        }

        /// <summary>
        /// Returns the Assembly registered under this element's ASId, creating it first if the
        /// element is a main part. For a non-main part, the result depends on whether an entry
        /// already exists under its ASId; usually there is none and null is returned.
        /// </summary>
        private Assembly GetOrProcessAssembly(Model model, Aas.AtomicElement atomicElement)
        {
            Assembly assembly = null;
            if (atomicElement.IsMainPart && !mMainPartIdAssemblyMap.ContainsKey(atomicElement.ASId))
                ProcessAssembly(model, atomicElement);
            if (mMainPartIdAssemblyMap.ContainsKey(atomicElement.ASId))
                assembly = mMainPartIdAssemblyMap[atomicElement.ASId];
            return assembly;
        }

        /// <summary>
        /// Searches outward from an element through rings of connected elements for a production
        /// object with the same MainPartNumber that yields an Assembly. Each ring's unvisited
        /// neighbours are gathered and searched in the next recursive call. The search ends when an
        /// Assembly is found or a ring comes back empty; for example, a plate welded to its main
        /// beam finds that beam's Assembly in the first ring.
        /// </summary>
        private Assembly GetAssembly(Model model, Aas.AtomicElement originalElement, IEnumerable<AssemblyCADLink.Database.ObjectId> connectedElements)
        {
            Assembly assembly = null;
            if (connectedElements != null && connectedElements.Any())
            {
                // Neighbours of this ring's elements, merged with Union so duplicate ids collapse
                // before the next level is searched.
                IEnumerable<AssemblyCADLink.Database.ObjectId> furtherConnectedElements = new AssemblyCADLink.Database.ObjectId[] { };
                foreach (var connectedElement in connectedElements)
                {
                    var filerObject = DatabaseManager.Open(connectedElement, FilerObject.eOpenMode.kForRead);
                    // The visited check uses ASId, so an element reached by two paths is examined
                    // once, and only production objects are considered.
                    if (!mAssemblySearchProcessedObjectIds.Contains(filerObject.ASId) && filerObject.IsKindOf(FilerObject.eObjectType.kASGenericProductionObject))
                    {
                        mAssemblySearchProcessedObjectIds.Add(filerObject.ASId);
                        var atomicElement = (Aas.AtomicElement)filerObject;
                        // A matching MainPartNumber marks a candidate, but GetOrProcessAssembly
                        // returns null for it unless it is a main part or is already registered.
                        // When that happens, the search carries on.
                        if (atomicElement.MainPartNumber == originalElement.MainPartNumber)
                        {
                            assembly = GetOrProcessAssembly(model, atomicElement);
                            if (null != assembly)
                                break;
                        }
                        IEnumerable<AssemblyCADLink.Database.ObjectId> theseConnectedElements;
                        // Collects this element's connected elements, passing 1 as the second
                        // argument. A null result adds nothing to the next ring.
                        atomicElement.GetConnectedElements(out theseConnectedElements, 1);
                        if (null != theseConnectedElements)
                            furtherConnectedElements = furtherConnectedElements.Union(theseConnectedElements);
                    }
                }
                // Recurses on the next ring only when this ring found nothing; an empty ring fails
                // the Any check, which ends the recursion with null.
                if (null == assembly)
                    assembly = GetAssembly(model, originalElement, furtherConnectedElements.ToArray());
            }
            mAssemblySearchProcessedObjectIds.Clear();
            return assembly;
        }

        /// <summary>
        /// Writes the AutoCAD representation of an Advance Steel object to an ACIS file. It maps
        /// the object to its representation entity, explodes that entity into its component
        /// objects, and passes them to Body.AcisOut. It uses its own document lock and AutoCAD
        /// transaction, separate from the Advance Steel transaction the commands use.
        /// </summary>
        private void ExportToACIS(ref FilerObject AsPart, string Filename)
        {
            // we need the AutoCad part entity so ...
            AssemblyCADLink.Database.ObjectId AsDbObjectId = DatabaseManager.GetReprId(AsPart);
            // The representation id's old-id form is used to build an AutoCAD ObjectId that an
            // AutoCAD transaction can open.
            ObjectId CadObjectId = new ObjectId(AsDbObjectId.AsOldId());

            var documentLock = AcadApp.DocumentManager.MdiActiveDocument.LockDocument();
            Transaction CurrentTransaction = AcadApp.DocumentManager.CurrentDocument.TransactionManager.StartTransaction();

            // When both handles are set, the 32-bit value at ProcAddress is read and then
            // overwritten with the boxed int 1 before the entity is read.
            if (ASObjectsHandle != IntPtr.Zero && ProcAddress != IntPtr.Zero)
            {
                int procAdr = (int)System.Runtime.InteropServices.Marshal.PtrToStructure(ProcAddress, typeof(int));

                System.Runtime.InteropServices.Marshal.StructureToPtr(1, ProcAddress, false);
            }

            // A representation that is not an Entity is skipped, and the transaction is still
            // committed.
            DBObject dBObject = CurrentTransaction.GetObject(CadObjectId, OpenMode.ForRead);

            if (dBObject is Autodesk.AutoCAD.DatabaseServices.Entity)
            {
                Autodesk.AutoCAD.DatabaseServices.Entity entity = (Autodesk.AutoCAD.DatabaseServices.Entity)dBObject;

                DBObjectCollection exportObjects = new DBObjectCollection();

                // Explode places the component objects in exportObjects without changing the
                // entity. If it yields none, no file is written.
                entity.Explode(exportObjects);
                if (exportObjects.Count > 0)
                {
                    try
                    {
                        // An AutoCAD exception from AcisOut is caught and ignored, so the method
                        // returns normally and the caller is not told that no file was written.
                        Body.AcisOut(Filename, exportObjects);
                    }
                    catch (AcadEx)
                    { }
                }
            }
            // Commits and disposes the transaction before releasing the document lock.
            CurrentTransaction.Commit();
            CurrentTransaction.Dispose();
            documentLock.Dispose();
        }

        /// <summary>
        /// Returns the colour the representation entity is drawn with. If the entity's colour is
        /// ByLayer, the layer's colour is used; otherwise the entity's own colour is used. An
        /// object whose representation is not an Entity yields White. For example, a ByLayer entity
        /// on a layer coloured 255,0,0 returns Color.FromArgb(255, 0, 0).
        /// </summary>
        private System.Drawing.Color GetColor(FilerObject AsPart)
        {
            AssemblyCADLink.Database.ObjectId AsDbObjectId = DatabaseManager.GetReprId(AsPart);
            ObjectId CadObjectId = new ObjectId(AsDbObjectId.AsOldId());

            // This method opens its own transaction but takes no document lock.
            Transaction CurrentTransaction = AcadApp.DocumentManager.CurrentDocument.TransactionManager.StartTransaction();

            DBObject dBObject = CurrentTransaction.GetObject(CadObjectId, OpenMode.ForRead);

            var color = System.Drawing.Color.White;
            if (dBObject is Autodesk.AutoCAD.DatabaseServices.Entity)
            {
                Autodesk.AutoCAD.DatabaseServices.Entity entity = (Autodesk.AutoCAD.DatabaseServices.Entity)dBObject;

                if (entity.EntityColor.IsByLayer)
                {
                    // The layer record is opened through the same transaction so that its colour
                    // can be read.
                    var layerTableRecord = (LayerTableRecord)(CurrentTransaction.GetObject(entity.LayerId, OpenMode.ForRead));
                    color = System.Drawing.Color.FromArgb(layerTableRecord.Color.ColorValue.R, layerTableRecord.Color.ColorValue.G, layerTableRecord.Color.ColorValue.B);
                }
                else
                    color = System.Drawing.Color.FromArgb(entity.Color.ColorValue.R, entity.Color.ColorValue.G, entity.Color.ColorValue.B);
            }
            // The transaction is committed and disposed before the colour is returned.
            CurrentTransaction.Commit();
            CurrentTransaction.Dispose();

            return color;
        }

        /// <summary>
        /// Declares every attribute the export fills, with the value type each one must hold. The
        /// types have to match what ApplyAttributes passes: int for AS ID and Quantity, bool for Is
        /// Main Part, DateTime for the two dates, and unit types for dimensions and weight.
        /// </summary>
        private void CreateAttributeDefinitions(Model model)
        {
            model.AddAttributeDefinition(IdentifierAttributeKey, typeof(string));
            model.AddAttributeDefinition(AdvanceSteelIdentifierAttributeKey, typeof(int));
            model.AddAttributeDefinition(NameAttributeKey, typeof(string));
            model.AddAttributeDefinition(LayerAttributeKey, typeof(string));
            model.AddAttributeDefinition(RoleAttributeKey, typeof(string));
            model.AddAttributeDefinition(MarkAttributeKey, typeof(string));
            model.AddAttributeDefinition(SinglePartNumberAttributeKey, typeof(string));
            model.AddAttributeDefinition(MainPartNumberAttributeKey, typeof(string));
            model.AddAttributeDefinition(PreliminaryPartAttributeKey, typeof(string));
            model.AddAttributeDefinition(ItemNumberAttributeKey, typeof(string));
            model.AddAttributeDefinition(QuantityAttributeKey, typeof(int));

            model.AddAttributeDefinition(CoatingAttributeKey, typeof(string));
            model.AddAttributeDefinition(MaterialAttributeKey, typeof(string));
            model.AddAttributeDefinition(MaterialTypeAttributeKey, typeof(string));
            // Material Density is declared as an int.
            model.AddAttributeDefinition(MaterialDensityAttributeKey, typeof(int));
            model.AddAttributeDefinition(ProfileAttributeKey, typeof(string));
            model.AddAttributeDefinition(MainPartAttributeKey, typeof(bool));
            model.AddAttributeDefinition(SectionTypeAttributeKey, typeof(string));

            // Dimensions use unit types rather than raw doubles, which is why ApplyAttributes
            // casts its numbers to Length, Area or Mass.
            model.AddAttributeDefinition(LengthAttributeKey, typeof(Length));
            model.AddAttributeDefinition(WidthAttributeKey, typeof(Length));
            model.AddAttributeDefinition(HeightAttributeKey, typeof(Length));
            model.AddAttributeDefinition(AreaAttributeKey, typeof(Area));
            model.AddAttributeDefinition(VolumeAttributeKey, typeof(Volume));
            model.AddAttributeDefinition(DiameterAttributeKey, typeof(Length));
            model.AddAttributeDefinition(WeightAttributeKey, typeof(Mass));

            model.AddAttributeDefinition(DrawingAttributeKey, typeof(string));
            model.AddAttributeDefinition(CamFileAttributeKey, typeof(string));

            model.AddAttributeDefinition(BoltTypeAttributeKey, typeof(string));
            model.AddAttributeDefinition(BoltSetAttributeKey, typeof(string));

            model.AddAttributeDefinition(ApprovalStatusAttributeKey, typeof(string));
            model.AddAttributeDefinition(ApprovalStatusCodeAttributeKey, typeof(string));
            model.AddAttributeDefinition(ApprovalCommentAttributeKey, typeof(string));
            model.AddAttributeDefinition(HeatNumberAttributeKey, typeof(string));
            model.AddAttributeDefinition(LoadNumberAttributeKey, typeof(string));
            model.AddAttributeDefinition(CarrierAttributeKey, typeof(string));
            model.AddAttributeDefinition(FabricationStationAttributeKey, typeof(string));
            model.AddAttributeDefinition(SupplierAttributeKey, typeof(string));
            model.AddAttributeDefinition(PONumberAttributeKey, typeof(string));
            model.AddAttributeDefinition(RequisitionNumberAttributeKey, typeof(string));
            // The two dates are declared as DateTime, but the MainAlias overload sets them only
            // when the stored text parses as a date.
            model.AddAttributeDefinition(ShippedDateAttributeKey, typeof(DateTime));
            model.AddAttributeDefinition(DeliveryDateAttributeKey, typeof(DateTime));
            model.AddAttributeDefinition(GalvanizingConstructionClassAttributeKey, typeof(string));
            model.AddAttributeDefinition(GalvanizingDetailClassAttributeKey, typeof(string));
            model.AddAttributeDefinition(GalvanizingConfidenceAttributeKey, typeof(string));

            model.AddAttributeDefinition(UserAttributeOneAttributeKey, typeof(string));
            model.AddAttributeDefinition(UserAttributeTwoAttributeKey, typeof(string));
            model.AddAttributeDefinition(UserAttributeThreeAttributeKey, typeof(string));
            model.AddAttributeDefinition(UserAttributeFourAttributeKey, typeof(string));
            model.AddAttributeDefinition(UserAttributeFiveAttributeKey, typeof(string));
            model.AddAttributeDefinition(UserAttributeSixAttributeKey, typeof(string));
            model.AddAttributeDefinition(UserAttributeSevenAttributeKey, typeof(string));
            model.AddAttributeDefinition(UserAttributeEightAttributeKey, typeof(string));
            model.AddAttributeDefinition(UserAttributeNineAttributeKey, typeof(string));
            model.AddAttributeDefinition(UserAttributeTenAttributeKey, typeof(string));
        }

        /// <summary>
        /// Root of the attribute chain. Every object gets its AS ID and Layer, and each further
        /// overload checks the object's kind with IsKindOf before casting. An object therefore
        /// stops at the deepest level it belongs to.
        /// </summary>
        private void ApplyAttributes(Entity entity, FilerObject cadObject)
        {
            // The (int) cast runs unchecked by default, so an ASId above int.MaxValue would be
            // stored as a truncated, possibly negative, number.
            entity.SetAttribute(AdvanceSteelIdentifierAttributeKey, (int)cadObject.ASId);
            entity.SetAttribute(LayerAttributeKey, cadObject.Layer);

            if (cadObject.IsKindOf(FilerObject.eObjectType.kConstructionElementBaseWrap))
            {
                var constructionElement = (AssemblyConstructionEnvironment.ConstructionElement)cadObject;
                ApplyAttributes(entity, constructionElement);
            }
        }

        /// <summary>
        /// Sets Role for every construction element, then continues only for active construction
        /// elements.
        /// </summary>
        private void ApplyAttributes(Entity entity, ConstructionElement constructionElement)
        {
            entity.SetAttribute(RoleAttributeKey, constructionElement.Role);
            
            if (constructionElement.IsKindOf(FilerObject.eObjectType.kActiveConstructionElementBaseWrap))
            {
                var activeConstructionElement = (AssemblyConstructionEnvironment.ActiveConstructionElement)constructionElement;
                ApplyAttributes(entity, activeConstructionElement);
            }
        }

        /// <summary>
        /// Only generic production objects go on to the atomic element attributes; other active
        /// construction elements end here.
        /// </summary>
        private void ApplyAttributes(Entity entity, AssemblyConstructionEnvironment.ActiveConstructionElement activeConstructionElement)
        {
            if (activeConstructionElement.IsKindOf(FilerObject.eObjectType.kASGenericProductionObject))
            {
                var atomicElement = (AssemblyConstructionEnvironment.AtomicElement)activeConstructionElement;
                ApplyAttributes(entity, atomicElement);
            }
        }

        /// <summary>
        /// Sets the numbering, material, coating, quantity and ten user attributes shared by every
        /// production object, then dispatches by kind. The branches are tested in order and only
        /// the first match runs. An object that is both a MainAlias and a later kind therefore gets
        /// only the MainAlias attributes.
        /// </summary>
        private void ApplyAttributes(Entity entity, AssemblyConstructionEnvironment.AtomicElement atomicElement)
        {
            entity.SetAttribute(MainPartNumberAttributeKey, atomicElement.MainPartNumber);
            entity.SetAttribute(MarkAttributeKey, atomicElement.SinglePartNumber);
            entity.SetAttribute(SinglePartNumberAttributeKey, atomicElement.SinglePartNumber);
            entity.SetAttribute(MaterialAttributeKey, atomicElement.Material);
            entity.SetAttribute(CoatingAttributeKey, atomicElement.Coating);
            entity.SetAttribute(MainPartAttributeKey, atomicElement.IsMainPart);
            entity.SetAttribute(ItemNumberAttributeKey, atomicElement.ItemNumber);
            // ExplicitQuantity is stored under Quantity, which is declared as int.
            entity.SetAttribute(QuantityAttributeKey, atomicElement.ExplicitQuantity);
            entity.SetAttribute(PreliminaryPartAttributeKey, atomicElement.PreliminaryPartNumber);

            // Slots 0 to 9 fill User Attribute 1 to 10, the same pairing the import uses in
            // reverse.
            entity.SetAttribute(UserAttributeOneAttributeKey, atomicElement.GetUserAttribute(0));
            entity.SetAttribute(UserAttributeTwoAttributeKey, atomicElement.GetUserAttribute(1));
            entity.SetAttribute(UserAttributeThreeAttributeKey, atomicElement.GetUserAttribute(2));
            entity.SetAttribute(UserAttributeFourAttributeKey, atomicElement.GetUserAttribute(3));
            entity.SetAttribute(UserAttributeFiveAttributeKey, atomicElement.GetUserAttribute(4));
            entity.SetAttribute(UserAttributeSixAttributeKey, atomicElement.GetUserAttribute(5));
            entity.SetAttribute(UserAttributeSevenAttributeKey, atomicElement.GetUserAttribute(6));
            entity.SetAttribute(UserAttributeEightAttributeKey, atomicElement.GetUserAttribute(7));
            entity.SetAttribute(UserAttributeNineAttributeKey, atomicElement.GetUserAttribute(8));
            entity.SetAttribute(UserAttributeTenAttributeKey, atomicElement.GetUserAttribute(9));

            if (atomicElement.IsKindOf(FilerObject.eObjectType.kMainAliasBaseWrap))
            {
                var mainAlias = (AssemblyConstructionEnvironment.MainAlias)atomicElement;
                ApplyAttributes(entity, mainAlias);
            }
            else if (atomicElement.IsKindOf(FilerObject.eObjectType.kSpecialPart))
            {
                var specialPart = (Modelling.SpecialPart)atomicElement;
                ApplyAttributes(entity, specialPart);
            }
            else if (atomicElement.IsKindOf(FilerObject.eObjectType.kBoltPattern))
            {
                var boltPattern = (Modelling.BoltPattern)atomicElement;
                ApplyAttributes(entity, boltPattern);
            }
            else if (atomicElement.IsKindOf(FilerObject.eObjectType.kWeldPattern))
            {
                var weldPattern = (Modelling.WeldPattern)atomicElement;
                ApplyAttributes(entity, weldPattern);
            }
            else if (atomicElement.IsKindOf(FilerObject.eObjectType.kConnector))
            {
                var connector = (Modelling.Connector)atomicElement;
                ApplyAttributes(entity, connector);
            }
        }

        /// <summary>
        /// Sets approval, shipping, purchasing and galvanizing attributes, then continues into
        /// plate or beam attributes. The enum-valued fields go through the lookup tables above.
        /// </summary>
        private void ApplyAttributes(Entity entity, AssemblyConstructionEnvironment.MainAlias mainAlias)
        {
            entity.SetAttribute(ApprovalCommentAttributeKey, mainAlias.ApprovalComment);
            // The table lookup throws KeyNotFoundException for a status outside the five listed
            // values, and the three galvanizing lookups below behave the same way.
            entity.SetAttribute(ApprovalStatusAttributeKey, ApprovalStatusStrings[mainAlias.ApprovalStatus]);
            entity.SetAttribute(ApprovalStatusCodeAttributeKey, mainAlias.ApprovalStatusCode);
            entity.SetAttribute(CarrierAttributeKey, mainAlias.Carrier);
            // Dates are stored as DateTime only when text is present; DateTime.TryParse uses the
            // current culture and text it cannot read is left out.
            if (!string.IsNullOrWhiteSpace(mainAlias.DeliveryDate) && DateTime.TryParse(mainAlias.DeliveryDate, out DateTime deliveryDate))
                entity.SetAttribute(DeliveryDateAttributeKey, deliveryDate);
            entity.SetAttribute(FabricationStationAttributeKey, mainAlias.FabricationStation);
            entity.SetAttribute(GalvanizingConfidenceAttributeKey, GalvanizingConfidenceStrings[mainAlias.GalvanizingConfidence]);
            entity.SetAttribute(GalvanizingConstructionClassAttributeKey, GalvanizingConstructionClassStrings[mainAlias.GalvanizingConstructionClass]);
            entity.SetAttribute(GalvanizingDetailClassAttributeKey, GalvanizingDetailClassStrings[mainAlias.GalvanizingDetailClass]);
            entity.SetAttribute(HeatNumberAttributeKey, mainAlias.HeatNumber);
            entity.SetAttribute(LoadNumberAttributeKey, mainAlias.LoadNumber);
            // Same rule as the delivery date: blank or unparseable shipped-date text leaves the
            // attribute unset.
            if (!string.IsNullOrWhiteSpace(mainAlias.ShippedDate) && DateTime.TryParse(mainAlias.ShippedDate, out DateTime shippedDate))
                entity.SetAttribute(ShippedDateAttributeKey, shippedDate);
            entity.SetAttribute(PONumberAttributeKey, mainAlias.PONumber);
            entity.SetAttribute(RequisitionNumberAttributeKey, mainAlias.RequisitionNumber);
            entity.SetAttribute(SupplierAttributeKey, mainAlias.Supplier);

            // Plates are tested before beams; an object matching neither gets only the MainAlias
            // attributes.
            if (mainAlias.IsKindOf(FilerObject.eObjectType.kPlateBaseWrap))
            {
                var plateBase = (Modelling.PlateBase)mainAlias;
                ApplyAttributes(entity, plateBase);
            }
            else if (mainAlias.IsKindOf(FilerObject.eObjectType.kBeamBaseWrap))
            {
                var beam = (Modelling.Beam)mainAlias;
                ApplyAttributes(entity, beam);
            }
        }

        /// <summary>
        /// Sets profile name, section type and length. The length is scaled by
        /// MillimetresPerModelUnit before being wrapped in Length, then the beam is handed on to
        /// the compound or bent overload.
        /// </summary>
        private void ApplyAttributes(Entity entity, Modelling.Beam beam)
        {
            entity.SetAttribute(ProfileAttributeKey, beam.ProfSectionName);
            entity.SetAttribute(SectionTypeAttributeKey, beam.ProfSectionType);
            entity.SetAttribute(LengthAttributeKey, (Length)(beam.GetLength() * MillimetresPerModelUnit));

            // Compound beams are tested before bent beams, so only one of these two overloads runs
            // for any beam.
            if (beam.IsKindOf(FilerObject.eObjectType.kCompoundBeamBaseWrap))
            {
                var compundBeam = (Modelling.CompoundBeam)beam;
                ApplyAttributes(entity, compundBeam);
            }
            else if (beam.IsKindOf(FilerObject.eObjectType.kBentBeamBaseWrap))
            {
                var beamBase = (Modelling.BentBeamBase)beam;
                ApplyAttributes(entity, beamBase);
            }
        }

        private void ApplyAttributes(Entity entity, Modelling.CompoundBeam beam)
        {
        }

        private void ApplyAttributes(Entity entity, Modelling.BentBeamBase beam)
        {
        }

        /// <summary>
        /// Sets the plate dimensions, storing Thickness under Height. Length, width and thickness
        /// are scaled by MillimetresPerModelUnit. GetArea is multiplied by 1,000,000, so 0.5 is
        /// stored as 500000. GetWeight is stored as Mass without scaling.
        /// </summary>
        private void ApplyAttributes(Entity entity, Modelling.PlateBase plateBase)
        {
            entity.SetAttribute(LengthAttributeKey, (Length)(plateBase.Length * MillimetresPerModelUnit));
            entity.SetAttribute(WidthAttributeKey, (Length)(plateBase.Width * MillimetresPerModelUnit));
            entity.SetAttribute(HeightAttributeKey, (Length)(plateBase.Thickness * MillimetresPerModelUnit));
            entity.SetAttribute(AreaAttributeKey, (Area)(plateBase.GetArea() * 1000000));
            entity.SetAttribute(WeightAttributeKey, (Mass)plateBase.GetWeight());

            // Only a Plate goes on to set its own attributes; other PlateBase kinds end here.
            if (plateBase.IsKindOf(FilerObject.eObjectType.kPlate))
            {
                var plate = (Modelling.Plate)plateBase;
                ApplyAttributes(entity, plate);
            }
        }

        /// <summary>
        /// Overwrites the Coating value already set from the atomic element with the Plate's own
        /// Coating property.
        /// </summary>
        private void ApplyAttributes(Entity entity, Modelling.Plate plate)
        {
            entity.SetAttribute(CoatingAttributeKey, plate.Coating);
        }

        private void ApplyAttributes(Entity entity, Modelling.Grating plate)
        {
        }

        /// <summary>
        /// Stores BlockName as Name, Depth as Height and PaintArea as Area. Unlike plates and
        /// beams, the length, width and depth are cast straight to Length without being scaled by
        /// MillimetresPerModelUnit.
        /// </summary>
        private void ApplyAttributes(Entity entity, Modelling.SpecialPart specialPart)
        {
            entity.SetAttribute(NameAttributeKey, specialPart.BlockName);
            entity.SetAttribute(LengthAttributeKey, (Length)specialPart.Length);
            entity.SetAttribute(WidthAttributeKey, (Length)specialPart.Width);
            entity.SetAttribute(HeightAttributeKey, (Length)specialPart.Depth);
            entity.SetAttribute(AreaAttributeKey, (Area)specialPart.PaintArea);
            entity.SetAttribute(WeightAttributeKey, (Mass)specialPart.Weight);
        }

        private void ApplyAttributes(Entity entity, Modelling.BoltPattern boltPattern)
        {
        }

        private void ApplyAttributes(Entity entity, Modelling.WeldPattern weldPattern)
        {
        }

        private void ApplyAttributes(Entity entity, Modelling.Connector connector)
        {
        }

        #endregion
    }
}

/*
 * Hosts a CAM piece viewer and editor window whose ribbon drives a container control, and keeps
 * the ribbon and the loaded piece in step in both directions. Ribbon clicks arrive in
 * ToolbarsManager_ToolClick and become user tools, display flags, saves and loads on the
 * container's CamControl and its PieceView. Events from CamControl (file changed, user tool
 * changed, undo state changed, feature deleted) flow back to update ribbon checks, text boxes and
 * enable states. Two re-entrancy flags, mToolChanging and mUpdatingRibbonFromPiece, stop these
 * programmatic ribbon updates from being applied back to the piece. Construction checks a license
 * key, which can lock the form into a reduced tool set, and turns batch arguments into processors
 * that run once, when the form is first shown.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.StruCad;
using TALLENEX.BusinessLogic.StruCad.LinkedFiles;
using TALLENEX.SharedLogic.LinkedFiles;
using TALLENEX.SharedLogic.LinkedFiles.Cam;
using TALLENEX.Applications.Cam.Properties;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.CamDstv;
using TALLENEX.Applications.Cam.BatchProcessing;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;

#endregion

namespace TALLENEX.Applications.Cam.Forms
{
    /// <summary>
    /// Form class that contains a view2DControl and its corresponding side bar
    /// </summary>
    public partial class CamForm : BaseRibbonForm, ICamViewerInterface
    {
        #region Fields

        /// <summary>
        /// True only while UpdatedRibbonStatesFromControl copies piece values into the ribbon. The
        /// trackbar, Length and EdgeLimit value-changed handlers return at once while it is set, so
        /// values just read from the piece are not written back to it as if the user had typed
        /// them.
        /// </summary>
        private bool mUpdatingRibbonFromPiece;
        /// <summary>
        /// True only inside CamControl_UserToolChanged while the UserTools option set is changed
        /// from code. ToolbarsManager_ToolClick returns immediately while it is set, so checking
        /// the matching button does not create and select a second user tool.
        /// </summary>
        private bool mToolChanging;
        /// <summary>
        /// Set by CheckLicense when the key fails validation; nothing in this class clears it
        /// afterwards. ToolValidForVersion, CamControl_CamFileChanged and
        /// UpdateRotationEnableStates all consult it before enabling anything.
        /// </summary>
        private bool mLimitedVersion;
        /// <summary>
        /// HTML text built from batch log messages, each line ended by "&lt;br/&gt;", and shown in
        /// BatchResultsForm after the command-line batches have run.
        /// </summary>
        private string mBatchResults = string.Empty;
        /// <summary>
        /// Form-wide flags that turn on when any one batch job asks for them, so a single
        /// showresults=true or exitapp=true in any job applies after all jobs finish.
        /// </summary>
        private bool mShowResultsOfBatch = false;
        private bool mExitApplicationAfterBatch = false;
        /// <summary>
        /// Three index-aligned lists in which entry i of each belongs to the same batch job. They
        /// are appended together only in CreateBatchProcessorsFromCommandLineArgs, and
        /// RunCommandLineBatchProcessors reads them by the same index.
        /// </summary>
        private List<BatchProcessor> mCommandLineBatchProcessors = new List<BatchProcessor>();
        /// <summary>
        /// Per job, the source file paths that its in= arguments matched.
        /// </summary>
        private List<List<string>> mBatchProcessorSourceFiles = new List<List<string>>();
        /// <summary>
        /// Per job, one machine parameter file name per source file; every entry holds that job's
        /// single fncparams value, or an empty string when none was given.
        /// </summary>
        private List<List<string>> mBatchProcessorFeniceMachineParameterFiles = new List<List<string>>();

        /// <summary>
        /// Chooses which tool the AddHole button selects: HoleEditTool when true, AddHoleTool
        /// otherwise. CamControl_UserToolChanged maps either tool back to the AddHole button.
        /// </summary>
        public static readonly bool UseNewHoleEditTool = true;

        /// <summary>
        /// Tool keys that Initialize disables until a file has been loaded.
        /// CamControl_CamFileChanged re-enables them, except those outside LimitedVersionTools when
        /// the limited version is active.
        /// </summary>
        private static readonly List<string> StartUpDisabledTools = new List<string>()
        {
            "Print", "QuickPrint", "PrintPreview", "SaveFile", "SaveFileAs", "Undo", "Redo"            
        };

        /// <summary>
        /// Tool keys that stay usable when the license check fails. CheckLicense disables every
        /// other tool, and UpdateToolButtonEnability refuses to enable any key missing from this
        /// list.
        /// </summary>
        private static readonly List<string> LimitedVersionTools = new List<string>()
        {
            "Print", "QuickPrint", "PrintPreview", // File tools
            "FitView","Pan","Zoom","WindowZoom", // View tools
            "Imperial","DisplayLimits","DisplaySectionLines","DisplayAllFaces","FirstAngleProjection",  // Display tools
            "LoadFile", // File tools in quick access
            "Denominator","DesiredLengthContainer","MeasureTool", // Drawing options
            "SnapVertex","SnapEdgeIntersection","SnapEdgePerpendicular","SnapEdge","SnapMidPoint","SnapAlongAxes","SnapReference","SnapEnd","SnapHole", // Snaps
            "Rotate",
            "Options",
        };
        /// <summary>
        /// Batch parameter names, matched case-sensitively against the text before '=' in each
        /// "name=value" argument. in takes a directory plus a file-name wildcard, outtype an
        /// extension, outprefix and outpath the output naming, fncparams a machine parameter file,
        /// and showresults and exitapp the literal text "true".
        /// </summary>
        private static string BatchParameter_FileIn = "in";
        private static string BatchParameter_FileOutType = "outtype";
        private static string BatchParameter_FileOutPrefix = "outprefix";
        private static string BatchParameter_FeniceMPFileIn = "fncparams";
        private static string BatchParameter_PathOutPrefix = "outpath";
        private static string BatchParameter_ShowResults = "showresults";
        private static string BatchParameter_ExitApp = "exitapp";
        
        /// <summary>
        /// These two start a new operation or a new action in HandleBatchOperationParameters. Their
        /// order in the argument list matters, because each action is attached to the most recent
        /// select.
        /// </summary>
        private static string BatchParameter_Select = "select";
        private static string BatchParameter_Action = "action";

        /// <summary>
        /// Sets the value of the current action; it is ignored unless that action is one of the
        /// three extend types.
        /// </summary>
        private static string BatchParameter_Length = "length";

        /// <summary>
        /// Accepted values for select=; any other value still starts an operation but leaves its
        /// Feature at the BatchOperation default.
        /// </summary>
        private static string BatchSelect_Dimensions = "dimensions";
        private static string BatchSelect_Hole = "hole";
        private static string BatchSelect_Scribe = "scribe";

        /// <summary>
        /// Accepted values for action= on a dimensions operation, mapped to ActionType.ExtendLeft,
        /// ExtendRight and ExtendCentre.
        /// </summary>
        private static string BatchAction_ExtendLeft = "extendleft";
        private static string BatchAction_ExtendRight = "extendright";
        private static string BatchAction_ExtendCentre = "extendcentre";

        #endregion
        
        #region Constructors and Destructors

        /// <summary>
        /// Shared setup for the public constructor: it builds the ribbon and controls, subscribes
        /// to CamControl events and selects the plain selection tool. License and batch handling
        /// are left to the caller.
        /// </summary>
        private CamForm()
        {
            // Must come first, because mCamContainerControl, mDesiredLengthTrackBar and all ribbon
            // tools are created here.
            this.InitializeComponent();
            // Is used to make rendering better on 4k touch screens. Should apply to all RibbonApplicationMenuButtons
            this.mToolbarsManager.DrawFilter = new ApplicationMenuButtonFilter(StruCadImages.STRUCNCROUND48);
            // Set title of form just in case it wasn't done in the designer
            this.Text = CamViewerStrings.StruCNCApplicationCaption;
            
            // The subscriptions are made before SelectUserTool and Initialize below, so events
            // raised by the first tool selection already reach this form's handlers.
            mCamContainerControl.CamControl.CamFileChanged += new EventHandler(CamControl_CamFileChanged);
            mCamContainerControl.CamControl.UserToolChanged += new EventHandler<UserToolChangedEventArgs>(CamControl_UserToolChanged);
            mCamContainerControl.CamControl.UndoStateChanged += new EventHandler(CamControl_UndoStateChanged);
            mCamContainerControl.CamControl.FeatureDeleted += new EventHandler<FeatureEventArgs>(CamControl_FeatureDeleted);
            mCamContainerControl.CamControl.SelectUserTool(new SelectionTool());

            // Fills the Denominator list, hooks the ribbon value handlers and disables
            // StartUpDisabledTools; it needs the tools created above.
            this.Initialize();
        }

        /// <summary>
        /// Each inner list of batchArguments is one batch job; null means no command-line batch
        /// work. The license is checked first, so mLimitedVersion is already known when the
        /// processors are built.
        /// </summary>
        public CamForm(string licenseKey, List<List<string>> batchArguments) : this()
        {
            this.CheckLicense(licenseKey);
            if (batchArguments != null)
            {
                this.CreateBatchProcessorsFromCommandLineArgs(batchArguments);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Passes straight through to the container control; the form keeps no copy of the value.
        /// </summary>
        public bool ViewOnlyMode
        {
            get { return this.mCamContainerControl.ViewOnlyMode; }
            set { this.mCamContainerControl.ViewOnlyMode = value; }
        }

        /// <summary>
        /// True once CheckLicense has rejected the key.
        /// </summary>
        public bool LimitedVersion
        {
            get
            {
                return mLimitedVersion;
            }
        }

        /// <summary>
        /// A piece counts as loaded when CamControl has a PieceView; it is null before the first
        /// successful load.
        /// </summary>
        public bool HasCamFileLoaded
        {
            get
            {
                return this.mCamContainerControl.CamControl.PieceView != null;
            }
        }

        /// <summary>
        /// Forwards the container's 3D state; LoadCamFile and CamControl_CamFileChanged read the
        /// same container value to decide on 3D fitting and on holes grid editing.
        /// </summary>
        internal bool Is3DViewActive
        {
            get
            {
                return this.mCamContainerControl.Is3DViewActive;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised by the Options ribbon button with EventArgs.Empty; the click does nothing if no
        /// handler is attached.
        /// </summary>
        public event EventHandler OptionsRequested;

        #endregion

        #region Methods

        /// <summary>
        /// Runs once from the private constructor. PopulateImperialPrecision runs before the
        /// Denominator handler is attached, so its default of 16 is not passed to the container as
        /// a units change.
        /// </summary>
        private void Initialize()
        {
            this.PopulateImperialPrecision();
            this.mContextTabCaption = CamViewerStrings.CamViewerApplicationCaption;
            ((ComboBoxTool)this.mToolbarsManager.Tools["Denominator"]).ToolValueChanged += new ToolEventHandler(DenominatorCombo_ToolValueChanged);
            ((TextBoxTool)this.mToolbarsManager.Tools["Length"]).ToolValueChanged += new ToolEventHandler(LengthTextBox_ToolValueChanged);
            ((TextBoxTool)this.mToolbarsManager.Tools["EdgeLimit"]).ToolValueChanged += new ToolEventHandler(EdgeLimit_ToolValueChanged);
            ((PopupGalleryTool)this.mToolbarsManager.Tools["ScribeShape"]).GalleryToolItemClick += new GalleryToolItemEventHandler(CamForm_GalleryToolItemClick);

            // These stay disabled until CamControl_CamFileChanged enables them after a file has
            // been loaded.
            foreach (string toolKey in CamForm.StartUpDisabledTools)
            {
                this.mToolbarsManager.Tools[toolKey].SharedProps.Enabled = false;
            }
        }

        /// <summary>
        /// Turns each inner list of "name=value" strings into one BatchProcessor. Example job:
        /// "in=jobs\*.nc1", "outtype=.cam", "select=dimensions", "action=extendleft", "length=50"
        /// gives every .nc1 file in jobs, CAM output, and one PieceDimensions operation holding an
        /// ExtendLeft action that adds 50 to PieceLength. A job whose in= matches no accepted file
        /// gets no processor, and its showresults and exitapp values then have no effect.
        /// </summary>
        private void CreateBatchProcessorsFromCommandLineArgs(List<List<string>> batchArguments)
        {
            for (int i = 0; i < batchArguments.Count; i++)
            {
                List<string> arguments = batchArguments[i];

                // Per-job defaults: outtype falls back to MatchInputFile, fncparams to an empty
                // string, the prefix and path to empty strings, and the operations to an empty
                // list.
                List<string> bFiles = new List<string>();
                string bFenParams = "";
                BatchProcessor.FileOutputType  bOutType = BatchProcessor.FileOutputType.MatchInputFile ;
                List<BatchOperation> bOperations = new List<BatchOperation>();
                string bOutPrefix = string.Empty;
                string bOutPath = string.Empty;
                bool bShowResults = false;
                bool bExitApp = false;
                // The operation and action still being filled; HandleBatchOperationParameters
                // moves them into bOperations as later select or action arguments arrive.
                BatchOperation bCurrentOperation = null;
                BatchAction bCurrentAction = null;

                for (int j = 0; j < arguments.Count; j++)
                {
                    string parameter = arguments[j];
                    // Arguments without '=', or with more than one '=', give a part count other
                    // than 2 and are skipped without notice, so a value cannot itself contain '='.
                    List<string> parameterAndValue = new List<string>(parameter.Split('='));
                    if (parameterAndValue.Count == 2)
                    {
                        string parameterPart = parameterAndValue[0];
                        string parameterValue = parameterAndValue[1];

                        if (parameterPart == BatchParameter_FileIn)
                        {
                            // The value is split into a directory and a wildcard pattern for
                            // Directory.GetFiles; a missing directory adds no files. Several in=
                            // arguments in one job add to the same list.
                            string dir = Path.GetDirectoryName(parameterValue);
                            string filter = Path.GetFileName(parameterValue);
                            if (Directory.Exists(dir))
                            {
                                string[] filenames = Directory.GetFiles(dir, filter);
                                foreach (string filename in filenames)
                                {
                                    string extension = Path.GetExtension(filename);
                                    // The extension comparison is exact and case-sensitive, so a
                                    // file ending ".NC1" is not accepted; Path.GetExtension
                                    // returns only the last extension.
                                    if (extension == ".nc1" || extension == ".nc" || extension == ".cam")
                                    {
                                        bFiles.Add(filename);
                                    }
                                }
                            }
                        }
                        else if (parameterPart == BatchParameter_FileOutType)
                        {
                            // ".nc" and ".nc1" both select DSTV output; an unrecognised value
                            // leaves the previous or default output type unchanged.
                            if (parameterValue == ".nc" || parameterValue == ".nc1")
                            {
                                bOutType = BatchProcessor.FileOutputType.DSTV;
                            }
                            else if (parameterValue == ".cam") 
                            {
                                bOutType = BatchProcessor.FileOutputType.CAM;
                            }
                            else if (parameterValue == ".fnc") 
                            {
                                bOutType = BatchProcessor.FileOutputType.FENICE;
                            }
                        }
                        else if (parameterPart == BatchParameter_FeniceMPFileIn)
                        {
                            bFenParams = parameterValue;
                        }
                        else if (parameterPart == BatchParameter_FileOutPrefix)
                        {
                            bOutPrefix = parameterValue;
                        }
                        else if (parameterPart == BatchParameter_PathOutPrefix)
                        {
                            bOutPath = parameterValue;
                        }
                        else if (parameterPart == BatchParameter_ShowResults)
                        {
                            // Only the exact lowercase text "true" turns the flag on; any other
                            // value sets it to false for this job.
                            bShowResults = parameterValue == "true";
                        }
                        else if (parameterPart == BatchParameter_ExitApp)
                        {
                            bExitApp = parameterValue == "true";
                        }
                        else
                        {
                            // Any other name goes to the operation parser, which ignores names it
                            // does not know.
                            this.HandleBatchOperationParameters(parameterPart, parameterValue, ref bOperations, ref bCurrentOperation, ref bCurrentAction);
                        }
                    }
                }

                // Flushes the last pending action and operation, which no later select argument
                // has closed.
                if(bCurrentOperation != null)
                {
                    if (bCurrentAction != null)
                    {
                        bCurrentOperation.Actions.Add(bCurrentAction);
                        bCurrentAction = null;
                    }
                    bOperations.Add(bCurrentOperation);
                }
                // Only jobs with at least one source file get a processor, and the three job lists
                // grow together here so their indexes stay aligned.
                if (bFiles.Count > 0)
                {
                    // Build the per-file feni param assoc list and store it with the batch proc info
                    List<string> perFileFeni = new List<string>();
                    // One identical entry per source file; for example, three files with
                    // fncparams=m.par give three "m.par" entries.
                    for (int j = 0; j < bFiles.Count; j++)
                    {
                        perFileFeni.Add(bFenParams);
                    }
                    this.mBatchProcessorFeniceMachineParameterFiles.Add(perFileFeni);

                    BatchProcessor batchProcessor = new BatchProcessor();
                    // Log messages from every processor go into the one shared mBatchResults text.
                    batchProcessor.MessageLogged += new EventHandler<MessageLoggedEventArgs>(BatchProcessor_MessageLogged); 
                    batchProcessor.BatchOperations = bOperations;
                    batchProcessor.OutputFileType = bOutType;
                    batchProcessor.OutputFilenamePrefix = bOutPrefix;
                    batchProcessor.OutputPath = bOutPath;
                    this.mCommandLineBatchProcessors.Add(batchProcessor);
                    this.mBatchProcessorSourceFiles.Add(bFiles);
                    // Once any job turns these on they stay on for the rest of the run.
                    if (bShowResults)
                    {
                        this.mShowResultsOfBatch = true;
                    }
                    if (bExitApp)
                    {
                        this.mExitApplicationAfterBatch = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds operations and actions from select, action and length arguments in argument
        /// order. currentOperation and currentAction are passed by reference because they carry
        /// state from one argument to the next. Returns true for select and action, and false for
        /// length and for unrecognised names.
        /// </summary>
        private bool HandleBatchOperationParameters(string parameter, string value, ref List<BatchOperation> batchOperations, ref BatchOperation currentOperation, ref BatchAction currentAction)
        {
            bool done = false;
            if (parameter == BatchParameter_Select)
            {
                done = true;
                // Before a new select, the pending action is attached to the pending operation and
                // that operation is stored, so "select=hole" followed by "select=scribe" yields
                // two operations.
                if (currentOperation != null)
                {
                    if (currentAction != null)
                    {
                        currentOperation.Actions.Add(currentAction);
                        currentAction = null;
                    }
                    batchOperations.Add(currentOperation);
                }
                // An unknown select value still creates the operation, leaving Feature at its
                // default.
                currentOperation = new BatchOperation();
                if (value == BatchSelect_Dimensions)
                {
                    currentOperation.Feature = FeatureType.PieceDimensions;
                }
                else if (value == BatchSelect_Hole)
                {
                    currentOperation.Feature = FeatureType.Hole;
                }
                else if (value == BatchSelect_Scribe)
                {
                    currentOperation.Feature = FeatureType.Scribe;
                }
            }
            else if (parameter == BatchParameter_Action)
            {
                done = true;
                // An action that arrives before any select is ignored.
                if (currentOperation != null)
                {
                    // The previous action is stored before being replaced; it is not cleared
                    // because the next line overwrites it.
                    if (currentAction != null)
                    {
                        currentOperation.Actions.Add(currentAction);
                    }
                    currentAction = new BatchAction();
                    // Only dimensions operations get their parameter, operation and action type
                    // set; for hole or scribe operations the new action keeps the BatchAction
                    // defaults.
                    if (currentOperation.Feature == FeatureType.PieceDimensions)
                    {
                        currentAction.Parameter = ExtendLengthParameters.PieceLength;
                        currentAction.Operation = ActionOperation.Add;
                        if (value == BatchAction_ExtendLeft)
                        {
                            currentAction.ActionType = ActionType.ExtendLeft;
                        }
                        if (value == BatchAction_ExtendRight)
                        {
                            currentAction.ActionType = ActionType.ExtendRight;
                        }
                        if (value == BatchAction_ExtendCentre)
                        {
                            currentAction.ActionType = ActionType.ExtendCentre;
                        }
                    }
                }
            }
            else if (parameter == BatchParameter_Length)
            {
                // A length applies to the latest extend action; a second length argument replaces
                // the first.
                if (currentOperation != null)
                {
                    if (currentAction != null &&
                        (currentAction.ActionType == ActionType.ExtendLeft ||
                        currentAction.ActionType == ActionType.ExtendRight ||
                        currentAction.ActionType == ActionType.ExtendCentre))
                    {
                        double length = 0;
                        // double.TryParse uses the current culture and leaves 0 on failure, so
                        // "length=abc" stores 0.
                        double.TryParse(value, out length);
                        currentAction.Value = length;
                    }
                }
            }
            return done;
        }

        /// <summary>
        /// Called from CamForm_Shown. It runs each job's processor on that job's files and machine
        /// parameter list, then may show the collected results and exit. Example: two jobs give two
        /// ProcessFiles calls, each followed by a "&lt;br/&gt;" that separates one job's log from
        /// the next.
        /// </summary>
        private void RunCommandLineBatchProcessors()
        {
            if (this.mCommandLineBatchProcessors.Count != 0)
            {
                for (int i = 0; i < this.mCommandLineBatchProcessors.Count; i++)
                {
                    BatchProcessor batchProcessor = this.mCommandLineBatchProcessors[i];
                    List<string> sourceFiles = this.mBatchProcessorSourceFiles[i];
                    List<string> fenParams = this.mBatchProcessorFeniceMachineParameterFiles[i];
                    batchProcessor.ProcessFiles(sourceFiles, fenParams);
                    this.mBatchResults += "<br/>";
                }
                // Clearing the processor list turns a second call into a no-op, because the Count
                // check above then fails.
                this.mCommandLineBatchProcessors.Clear();

                // The results dialog is modal, so the exit below waits until it is closed.
                if (mShowResultsOfBatch)
                {
                    BatchResultsForm resultsForm = new BatchResultsForm();
                    resultsForm.SetTextBoxText(this.mBatchResults);
                    resultsForm.Text = CamViewerStrings.CommandLineBatchResultsTitleCaption;
                    resultsForm.ShowDialog();
                }
                if (mExitApplicationAfterBatch)
                {
                    // Reached only when some job set exitapp=true; Application.Exit asks all
                    // message loops to end.
                    System.Windows.Forms.Application.Exit();
                }
            }
        }

        /// <summary>
        /// Handles MessageLogged from every command-line processor. Errors are wrapped in bold red
        /// markup, warnings in maroon font markup, and other levels are added as plain text, each
        /// followed by "&lt;br/&gt;".
        /// </summary>
        private void BatchProcessor_MessageLogged(object sender, MessageLoggedEventArgs e)
        {
            string formattedMessage = string.Empty;
            switch (e.LogLevel)
            {
                case BatchProcessor.LogLevel.Error:
                    formattedMessage = string.Format("<b><font color=\"Red\">{0}</font></b>", e.Message);
                    break;
                case BatchProcessor.LogLevel.Warning:
                    formattedMessage = string.Format("<font color=\"Maroon\">{0}</font>", e.Message);
                    break;
                default:
                    formattedMessage = e.Message;
                    break;
            }

            // Both branches end with the same text; when mBatchResults is empty, assigning and
            // appending give the same result.
            if (mBatchResults == string.Empty)
            {
                this.mBatchResults = formattedMessage + "<br/>";
            }
            else
            {
                this.mBatchResults += formattedMessage + "<br/>";
            }
        }

        /// <summary>
        /// Fills the Denominator combo with powers of two from 2 to 64 and selects 16. The values
        /// are boxed ints, which DenominatorCombo_ToolValueChanged unboxes with an int cast.
        /// </summary>
        private void PopulateImperialPrecision()
        {
            ComboBoxTool denominatorCombo = (ComboBoxTool)mToolbarsManager.Tools["Denominator"];
            denominatorCombo.ValueList.ValueListItems.Clear();
            denominatorCombo.ValueList.ValueListItems.Add(2);
            denominatorCombo.ValueList.ValueListItems.Add(4);
            denominatorCombo.ValueList.ValueListItems.Add(8);
            denominatorCombo.ValueList.ValueListItems.Add(16);
            denominatorCombo.ValueList.ValueListItems.Add(32);
            denominatorCombo.ValueList.ValueListItems.Add(64);
            denominatorCombo.Value = 16;            
        }

        /// <summary>
        /// Public static helper that replaces the list's items with every value of enumType, each
        /// shown with its localised text. enumType must be an enum type, or Enum.GetValues throws
        /// ArgumentException.
        /// </summary>
        public static void PopulateValueListFromEnum(ValueList valueList, Type enumType)
        {
            valueList.ValueListItems.Clear();
            foreach (object enumValue in Enum.GetValues(enumType))
            {
                valueList.ValueListItems.Add(enumValue, SystemStringHandler.GetLocalisedEnumValue(enumValue));
            }
        }

        /// <summary>
        /// Loads the given file into CamControl; when the 3D view is active, it also fits and
        /// repaints the 3D view.
        /// </summary>
        public void LoadCamFile(string filename)
        {
            this.mCamContainerControl.CamControl.LoadCamFile(filename);
            if (mCamContainerControl.Is3DViewActive)
            {
                mCamContainerControl.FitToView();
                mCamContainerControl.Invalidate3DView();
            }
        }

        /// <summary>
        /// Interactive load. With undo history present, the user may save first, and answering No
        /// carries on without saving. Cancelling the open dialog leaves the current piece loaded.
        /// </summary>
        public void LoadCamFile()
        {
            if (mCamContainerControl.CamControl.CanUndo)
            {
                // If file is loaded and modified prompt the user to save
                string message = CamViewerStrings.SaveChanges;
                if (MessageBox.Show(this, message, CamViewerStrings.WarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // SaveFile writes back to the currently loaded file name, not to the file
                    // about to be opened.
                    this.SaveFile();
                }
            }

            OpenFileDialog loadFileDialog = new OpenFileDialog();
            loadFileDialog.Filter = CamViewerStrings.LoadCamFilter;
            if (loadFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                LoadCamFile(loadFileDialog.FileName);
            }            
        }

        /// <summary>
        /// Maps the piece's desired display length onto the track bar range. Example with MaxValue
        /// 100: a display length of 2500 on a 10000 piece gives 0.25 and so a value of 25, while
        /// 12000 gives 120, which is clamped to 100. It needs a loaded PieceView.
        /// </summary>
        private void UpdateDesiredLengthTrackbar()
        {
            PieceView pieceView = mCamContainerControl.CamControl.PieceView;
            float percentage = (float)(pieceView.DesiredDisplayLength / pieceView.PieceLength);
            int value = (int)(percentage * mDesiredLengthTrackBar.MaxValue);
            value = MathHelper.Clamp(value, mDesiredLengthTrackBar.MinValue, mDesiredLengthTrackBar.MaxValue);
            mDesiredLengthTrackBar.Value = value;
        }

        /// <summary>
        /// Pushes the ribbon's check states and edge limit into the loaded piece, then the snaps,
        /// so a newly loaded PieceView takes the user's current ribbon settings. With no piece,
        /// only the snap update runs, and it does nothing.
        /// </summary>
        private void UpdatedControlStatesFromRibbon()
        {
            PieceView pieceView = mCamContainerControl.CamControl.PieceView;
            if (pieceView != null)
            {
                // For flat sections DisplayAllFaces is disabled and forced off whatever the button
                // shows; for every other shape the button is re-enabled and its check is applied.
                if (pieceView.ShapeType == ShapeType.FlatSection)
                {
                    this.mToolbarsManager.Tools["DisplayAllFaces"].SharedProps.Enabled = false;
                    pieceView.DisplayAllFaces = false;
                }
                else
                {
                    this.mToolbarsManager.Tools["DisplayAllFaces"].SharedProps.Enabled = true;
                    pieceView.DisplayAllFaces = ((StateButtonTool)this.mToolbarsManager.Tools["DisplayAllFaces"]).Checked;
                }

                pieceView.FirstAngleProjection = ((StateButtonTool)this.mToolbarsManager.Tools["FirstAngleProjection"]).Checked;
                pieceView.DisplaySectionLines = ((StateButtonTool)this.mToolbarsManager.Tools["DisplaySectionLines"]).Checked;
                pieceView.DisplayLimits = ((StateButtonTool)this.mToolbarsManager.Tools["DisplayLimits"]).Checked;

                float edgeDistance;
                // Unparseable EdgeLimit text leaves the piece's coefficient unchanged;
                // float.TryParse uses the current culture.
                if (float.TryParse(((TextBoxTool)this.mToolbarsManager.Tools["EdgeLimit"]).Text, out edgeDistance))
                {
                    pieceView.DistanceFromEdgeCoefficient = edgeDistance;
                }
            }
            this.UpdateSnapsFromRibbon();
        }

        /// <summary>
        /// Copies the check state of all nine snap buttons into the piece's snaps manager, so every
        /// flag is rewritten together whichever snap button was clicked.
        /// </summary>
        private void UpdateSnapsFromRibbon()
        {
            PieceView pieceView = mCamContainerControl.CamControl.PieceView;
            if (pieceView != null)
            {
                pieceView.SnapsManager.SetSnapsState(SnapFlags.Vertex, ((StateButtonTool)this.mToolbarsManager.Tools["SnapVertex"]).Checked);
                pieceView.SnapsManager.SetSnapsState(SnapFlags.EdgeIntersection, ((StateButtonTool)this.mToolbarsManager.Tools["SnapEdgeIntersection"]).Checked);
                pieceView.SnapsManager.SetSnapsState(SnapFlags.EdgePerpendicular, ((StateButtonTool)this.mToolbarsManager.Tools["SnapEdgePerpendicular"]).Checked);
                pieceView.SnapsManager.SetSnapsState(SnapFlags.Edge, ((StateButtonTool)this.mToolbarsManager.Tools["SnapEdge"]).Checked);
                pieceView.SnapsManager.SetSnapsState(SnapFlags.MidPoint, ((StateButtonTool)this.mToolbarsManager.Tools["SnapMidPoint"]).Checked);
                pieceView.SnapsManager.SetSnapsState(SnapFlags.AlongAxes, ((StateButtonTool)this.mToolbarsManager.Tools["SnapAlongAxes"]).Checked);
                pieceView.SnapsManager.SetSnapsState(SnapFlags.Reference, ((StateButtonTool)this.mToolbarsManager.Tools["SnapReference"]).Checked);
                pieceView.SnapsManager.SetSnapsState(SnapFlags.End, ((StateButtonTool)this.mToolbarsManager.Tools["SnapEnd"]).Checked);
                pieceView.SnapsManager.SetSnapsState(SnapFlags.Hole, ((StateButtonTool)this.mToolbarsManager.Tools["SnapHole"]).Checked);
            }
        }

        /// <summary>
        /// The reverse of UpdatedControlStatesFromRibbon: copies the piece's display length,
        /// length, edge coefficient and display flags into the ribbon. The guard flag stops the
        /// value-changed handlers from treating these writes as user edits.
        /// </summary>
        private void UpdatedRibbonStatesFromControl()
        {
            PieceView pieceView = mCamContainerControl.CamControl.PieceView;
            if (pieceView != null)
            {
                mUpdatingRibbonFromPiece = true;

                // Length is formatted through CamControl, so its text follows the current units
                // and imperial precision; this is why OnUnitsChanged reruns this method.
                this.UpdateDesiredLengthTrackbar();
                ((TextBoxTool)this.mToolbarsManager.Tools["Length"]).Text = ((Length)pieceView.PieceLength).ToString(this.mCamContainerControl.CamControl);
                ((TextBoxTool)this.mToolbarsManager.Tools["EdgeLimit"]).Text = pieceView.DistanceFromEdgeCoefficient.ToString();
                
                ((StateButtonTool)this.mToolbarsManager.Tools["DisplayLimits"]).Checked = pieceView.DisplayLimits;
                ((StateButtonTool)this.mToolbarsManager.Tools["DisplaySectionLines"]).Checked = pieceView.DisplaySectionLines;
                ((StateButtonTool)this.mToolbarsManager.Tools["DisplayAllFaces"]).Checked = pieceView.DisplayAllFaces;
                ((StateButtonTool)this.mToolbarsManager.Tools["FirstAngleProjection"]).Checked = pieceView.FirstAngleProjection;

                // Cleared after the last ribbon write, so later edits by the user are handled
                // again.
                this.mUpdatingRibbonFromPiece = false;
            }
        }

        /// <summary>
        /// The Undo and Redo buttons follow CamControl's CanUndo and CanRedo directly.
        /// </summary>
        private void UpdateUndoEnableStates()
        {
            this.mToolbarsManager.Tools["Undo"].SharedProps.Enabled = this.mCamContainerControl.CamControl.CanUndo;
            this.mToolbarsManager.Tools["Redo"].SharedProps.Enabled = this.mCamContainerControl.CamControl.CanRedo;
        }

        /// <summary>
        /// Sets every given text box tool to the same width: the widest caption measured in the
        /// form font, truncated to int, plus Constants.UserInterface.DefaultComboBoxSize. The
        /// sequence is enumerated twice and must not be empty, since Max on an empty sequence
        /// throws InvalidOperationException.
        /// </summary>
        private void AdjustTextBoxSizes(IEnumerable<TextBoxTool> textBoxes)
        {
            using (Graphics graphics = this.CreateGraphics())
            {
                List<SizeF> sizes = new List<SizeF>();
                foreach (TextBoxTool tool in textBoxes)
                {
                    sizes.Add(graphics.MeasureString(tool.SharedProps.Caption, this.Font));
                }

                int maxTextWidth = (int)sizes.Select(x => x.Width).Max();
                int size = maxTextWidth + Constants.UserInterface.DefaultComboBoxSize;

                foreach (TextBoxTool tool in textBoxes)
                {
                    tool.InstanceProps.Width = size;
                }
            }
        }

        /// <summary>
        /// A change of units or precision only refreshes the ribbon from the piece, so the length
        /// text is shown again in the new units.
        /// </summary>
        private void OnUnitsChanged()
        {
            this.UpdatedRibbonStatesFromControl();
        }

        /// <summary>
        /// Saves to the loaded file name in the piece's own format, after an optional
        /// clashing-holes warning, and requires a loaded PieceView. Afterwards the
        /// properties-changed flag is cleared and the undo history is replaced with a new
        /// UndoManager on the current piece; these are the values the close and load prompts check.
        /// </summary>
        private void SaveFile()
        {
            int numClashing = mCamContainerControl.CamControl.PieceView.GetNumClashingHoles();
            // Cancel on the warning aborts the save; OK saves despite the clashes.
            if (numClashing > 0)
            {
                string warning = string.Empty;
                if (numClashing > 0)
                {
                    warning +=  string.Format(CamViewerStrings.HolesWarning, numClashing);
                }

                if (MessageBox.Show(this, warning, CamViewerStrings.WarningCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    return;
                }
            }
            
            // StruCad-mode pieces keep format version 30 unless the source piece was older: an
            // original version of 20 saves as 15, while 30 or above saves as 30.
            if (mCamContainerControl.CamControl.PieceView.Mode == DisplayMode.StruCad)
            {
                int version = 30;
                if (mCamContainerControl.CamControl.PieceView.OriginalPiece.Version < 30)
                {
                    version = 15;
                }
                mCamContainerControl.CamControl.PieceView.SavePiece(mCamContainerControl.CamControl.LoadedFileName, version);                
            }
            else
            {

                // DSTV pieces are saved with the Old notch version here; choosing New is possible
                // only through SaveFileAs.
                TALLENEX.CamDstv.ParDstv.NotchVersion version = TALLENEX.CamDstv.ParDstv.NotchVersion.Old;
                mCamContainerControl.CamControl.PieceView.SavePieceAsDstv(mCamContainerControl.CamControl.LoadedFileName, version);                
            }
            this.mCamContainerControl.CamPropertiesControl.PropertiesChanged = false;
            this.mCamContainerControl.CamControl.UndoManager = new TALLENEX.Applications.Cam.UndoManager(this.mCamContainerControl.CamControl.PieceView);
            this.UpdateUndoEnableStates();
        }

        /// <summary>
        /// Offers the formats that suit the piece's mode by slicing the localised SaveFilter
        /// string, then saves according to the chosen filter index. SaveFilter is read as CAM
        /// pairs, then DSTV pairs, then the Fenice pair, with the slices found by counting '|'
        /// separators.
        /// </summary>
        private void SaveFileAs()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            
            int index = 0;
            int filters = 0;
            int camStart = 0;
            int camEnd = 0;
            int dstvStart = 0;
            int dstvEnd = 0;
            int fenStart = 0;
            // Example: for "a|b|c|d|e|f|g|h|i|j" the fourth '|' is at index 7, giving the CAM
            // slice "a|b|c|d" and dstvStart 8; the eighth '|' is at index 15, giving the DSTV
            // slice "e|f|g|h" and fenStart 16, so the Fenice slice is "i|j".
            foreach(char ch in CamViewerStrings.SaveFilter)
            {
                if (ch == '|')
                {
                    ++filters;
                    if (filters == 4)
                    {
                        camEnd = index;
                        dstvStart = index + 1;
                    }
                    else if (filters == 8)
                    {
                        dstvEnd = index;
                        fenStart = index + 1;
                    }
                }
                ++index;
            }
            int fenEnd = CamViewerStrings.SaveFilter.Length;
            
            saveFileDialog.Filter = CamViewerStrings.SaveFilter;
            // Only the slice for the piece's mode is offered, so FilterIndex 1 and 2 mean
            // different formats in the two modes.
            if (this.mCamContainerControl.CamControl.PieceView.Mode == DisplayMode.Dstv)
            {
                saveFileDialog.Filter = CamViewerStrings.SaveFilter.Substring(dstvStart, dstvEnd - dstvStart);
            }
            else
            {
                saveFileDialog.Filter = CamViewerStrings.SaveFilter.Substring(camStart, camEnd - camStart);

                // CAM pieces start on the version 30 entry when the source version is 30 or more,
                // and otherwise on the 15 entry.
                if (mCamContainerControl.CamControl.PieceView.OriginalPiece.Version >= 30)
                {
                    saveFileDialog.FilterIndex = 1;
                }
                else
                {
                    saveFileDialog.FilterIndex = 2;
                }
            }
            // The Fenice pair is appended only in developer mode, where it becomes filter index 3.
            if (View3DControl.DeveloperMode)
            {
                saveFileDialog.Filter += '|' + CamViewerStrings.SaveFilter.Substring(fenStart, fenEnd - fenStart);
            }
                        
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Here the clash warning comes after the file has been chosen; Cancel abandons the
                // save under that name.
                int numClashing = mCamContainerControl.CamControl.PieceView.GetNumClashingHoles();
                if (numClashing > 0)
                {
                    string warning = string.Empty;
                    if (numClashing > 0)
                    {
                        warning += string.Format(CamViewerStrings.HolesWarning, numClashing);
                    }

                    if (MessageBox.Show(this, warning, CamViewerStrings.WarningCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                string machineParamName = null;


                // Fenice output needs a machine parameter file, and cancelling that prompt
                // abandons the save.
                if (saveFileDialog.FilterIndex == 3) // Feni is filter 3
                {
                    DialogResult res = this.PromptForFeniceMachineParameterFile(out machineParamName);
                    if (res == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                if (mCamContainerControl.CamControl.PieceView.Mode == DisplayMode.StruCad)
                {
                    // In StruCad mode, 1 and 2 are CAM versions 30 and 15, and 3 is Fenice.
                    switch (saveFileDialog.FilterIndex)
                    {
                        // Cam 30
                        case 1:
                            int version = 30;
                            mCamContainerControl.CamControl.PieceView.SavePiece(saveFileDialog.FileName, version);
                            break;

                        // Cam 15
                        case 2:
                            version = 15; 
                            mCamContainerControl.CamControl.PieceView.SavePiece(saveFileDialog.FileName, version);
                            break;

                        // FENI
                        case 3:
                            mCamContainerControl.CamControl.PieceView.SavePieceAsFenice(saveFileDialog.FileName, machineParamName);
                            break;
                    }                    
                }
                else
                {
                    // In DSTV mode, 1 and 2 are the Old and New notch versions, and 3 is Fenice.
                    switch (saveFileDialog.FilterIndex)
                    {
                        // DST V
                        case 1:
                            TALLENEX.CamDstv.ParDstv.NotchVersion version = TALLENEX.CamDstv.ParDstv.NotchVersion.Old;
                            mCamContainerControl.CamControl.PieceView.SavePieceAsDstv(saveFileDialog.FileName, version);
                            break;

                        // DST C
                        case 2:
                            version = TALLENEX.CamDstv.ParDstv.NotchVersion.New;
                            mCamContainerControl.CamControl.PieceView.SavePieceAsDstv(saveFileDialog.FileName, version);
                            break;

                        // FENI
                        case 3:
                            mCamContainerControl.CamControl.PieceView.SavePieceAsFenice(saveFileDialog.FileName, machineParamName);
                            break;
                    }
                }
                // The same post-save reset as in SaveFile; it runs only when the file dialog
                // returned OK.
                this.mCamContainerControl.CamPropertiesControl.PropertiesChanged = false;
                this.mCamContainerControl.CamControl.UndoManager = new TALLENEX.Applications.Cam.UndoManager(this.mCamContainerControl.CamControl.PieceView);
                this.UpdateUndoEnableStates();
            }
        }

        /// <summary>
        /// Asks for a Fenice machine parameter file. filename stays null unless the result is OK,
        /// so callers test the returned DialogResult before using it.
        /// </summary>
        public DialogResult PromptForFeniceMachineParameterFile(out string filename)
        {
            filename = null;
            OpenFileDialog promptFileDialog = new OpenFileDialog();
            promptFileDialog.Filter = CamViewerStrings.FeniceMachineParameterFileFilter;
            promptFileDialog.Title = CamViewerStrings.FeniceMachineParameterFilePrompt;
            DialogResult result = promptFileDialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                filename = promptFileDialog.FileName;
            }
            return result;
        }

        /// <summary>
        /// Enables the three rotation buttons by section shape; in the limited version nothing
        /// changes, and the buttons stay as CheckLicense left them. Example: a rolled or parallel
        /// flange channel leaves only RotateInWebPlane enabled, a flat section disables only
        /// RotateInFlangePlane, a right square angle disables all three, and any unlisted shape
        /// enables all three.
        /// </summary>
        private void UpdateRotationEnableStates()
        {
            if (!this.mLimitedVersion)
            {
                PieceView pieceView = mCamContainerControl.CamControl.PieceView;
                if (pieceView != null)
                {
                    bool enableX = true;
                    bool enableY = true;
                    bool enableZ = true;

                    switch (pieceView.ShapeType)
                    {
                        case ShapeType.AsymmetricBeamSection:
                        case ShapeType.TeeSection:
                            enableX = false;
                            enableZ = false;
                            break;
                        case ShapeType.RolledSteelChannels:
                        case ShapeType.ParallelFlangeChannels:
                            enableX = false;
                            enableY = false;
                            break;
                        case ShapeType.FlatSection:
                            enableY = false;
                            break;
                        case ShapeType.RightSquareAngle:
                            enableX = false;
                            enableY = false;
                            enableZ = false;
                            break;
                    }

                    mToolbarsManager.Tools["RotateAboutMemberAxis"].SharedProps.Enabled = enableX;
                    mToolbarsManager.Tools["RotateInFlangePlane"].SharedProps.Enabled = enableY;
                    mToolbarsManager.Tools["RotateInWebPlane"].SharedProps.Enabled = enableZ;
                }
            }
        }

        /// <summary>
        /// Splits the process arguments into names that start with "-" and the values that follow
        /// them. Example: "part.cam -license K extra" gives nameless ["part.cam"] and named
        /// {"-license": ["K", "extra"]}. A name given twice makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private void GetCommandLineArguments(out List<string> namelessArguments, out Dictionary<string, List<string>> namedArguments)
        {
            string[] arguments = Environment.GetCommandLineArgs();
            namelessArguments = new List<string>();
            namedArguments = new Dictionary<string, List<string>>();

            string currentArgName = null;

            // Start at 1 to skip the path of the executable
            for (int i = 1; i < arguments.Length; i++)
            {
                string curArg = arguments[i];

                if (curArg.StartsWith("-")) // an named argument
                {
                    currentArgName = curArg;
                    namedArguments.Add(curArg, new List<string>());
                }
                else
                {
                    if (currentArgName != null)
                    {
                        namedArguments[currentArgName].Add(curArg);
                    }
                    else
                    {
                        namelessArguments.Add(curArg);
                    }
                }
            }
        }

        /// <summary>
        /// A key is valid only if it decrypts, using a fixed string joined with this machine's
        /// name, to DateTime binary ticks no more than 60 seconds old and not in the future.
        /// Example: a stamp from 30 seconds ago is accepted, while one from 90 seconds ago, or an
        /// unparseable, empty or null key, is rejected.
        /// </summary>
        private bool LicenseKeyValid(string licenseKey)
        {
            if (!string.IsNullOrEmpty(licenseKey))
            {
                bool hashOk;
                string result = Encryption.SymmetricDecryptString(licenseKey, "LICENSE_SALT_PLACEHOLDER" + Environment.MachineName, Constants.StruWalkerLicensing.DefaultNumberOfHashes, out hashOk);
                long ticks;
                if (hashOk && long.TryParse(result, out ticks))
                {
                    DateTime time = DateTime.FromBinary(ticks);

                    TimeSpan timeDiff = DateTime.UtcNow.Subtract(time);

                    // Both bounds are checked; a negative difference means a stamp from the
                    // future.
                    if (timeDiff < TimeSpan.FromSeconds(60) && timeDiff >= TimeSpan.Zero)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// FormClosing handler. With undo history or changed properties, the user picks Yes (save
        /// to the current file, then close), No (close without saving) or Cancel (stay open). The
        /// same cancel value is copied to PreventClose on an MDI parent that implements
        /// IStruCNCShellInterface.
        /// </summary>
        private void OnClose(object sender, FormClosingEventArgs e)
        {
            bool cancel = false;
            if (this.mCamContainerControl.CamControl.CanUndo || this.mCamContainerControl.CamPropertiesControl.PropertiesChanged)
            {
                // If file is loaded and modified prompt the user to save
                string message = CamViewerStrings.SaveChanges;
                DialogResult res = MessageBox.Show(this, message, CamViewerStrings.WarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (res == DialogResult.Cancel)
                {
                    cancel = true;
                }
                else if (res == DialogResult.Yes)
                {
                    this.SaveFile();
                }
            }
            e.Cancel = cancel;

            if (this.MdiParent is IStruCNCShellInterface)
            {
                IStruCNCShellInterface shell = this.MdiParent as IStruCNCShellInterface;
                if (shell != null)
                {
                    shell.PreventClose = cancel;
                }
            }

        }

        #endregion

        #region ICamViewerInterface Members

        /// <summary>
        /// Writes to the first status bar panel only; with no panels the text is dropped.
        /// </summary>
        public void SetStatusText(string status)
        {
            if (this.mStatusBar.Panels.Count != 0)
            {
                this.mStatusBar.Panels[0].Text = status;
            }
        }

        #endregion

        /// <summary>
        /// Uses the key from the constructor unless the command line has "-license" followed by
        /// exactly one value, which then takes its place. On failure the form enters limited mode:
        /// every tool outside LimitedVersionTools is disabled with the restricted note appended to
        /// its tool tip, and the container applies its own limits.
        /// </summary>
        protected void CheckLicense(string licenseKey)
        {
            List<string> namelessArguments;
            Dictionary<string, List<string>> namedArguments;
            this.GetCommandLineArguments(out namelessArguments, out namedArguments);

            List<string> re;
            // "-license" with no value, or with two or more values, is ignored and the constructor
            // key is kept.
            if (namedArguments.TryGetValue("-license", out re) && re.Count == 1)
            {
                licenseKey = re[0];
            }

            // If not valid
            if (!LicenseKeyValid(licenseKey))
            {
                this.mLimitedVersion = true;
                foreach (ToolBase tool in this.mToolbarsManager.Tools)
                {
                    if (!LimitedVersionTools.Contains(tool.Key))
                    {
                        tool.SharedProps.Enabled = false;
                       
                        tool.SharedProps.ToolTipText = string.Format("{0} ({1})", tool.CaptionResolved, CamViewerStrings.RestrictedToViewingTooltipCaption);
                    }
                }
                this.mCamContainerControl.ApplyLimitedVersionChanges();
            }
        }

        /// <summary>
        /// Modal about box listing this assembly's name, version and file write time, then every
        /// referenced assembly sorted by name.
        /// </summary>
        private void About()
        {
            using (AboutForm dlg = new AboutForm(this))
            {
                dlg.TitleText = CamViewerStrings.AboutStruCNCCaption;
                dlg.ApplicationNameText = CamViewerStrings.StruCNCEvolutionApplicationCaption;

                Assembly currentAssembly = Assembly.GetExecutingAssembly();
                Version asmVersion = currentAssembly.GetName().Version;
                string generic = currentAssembly.GetName().Name;
                string dateBuilt = File.GetLastWriteTime(currentAssembly.Location).ToString();
                dlg.AddDetailsData(generic, asmVersion.ToString() + "     " + dateBuilt);

                // Details:
                var referencedAssemblies = from asm in Assembly.GetExecutingAssembly().GetReferencedAssemblies()
                                           orderby asm.Name
                                           select asm;

                foreach (var field in referencedAssemblies)
                {
                    string date = string.Empty;
                    // Loading an assembly by its simple name can fail; the exception is swallowed,
                    // and that assembly is listed with a blank date.
                    try
                    {
                        Assembly asm = Assembly.Load(field.Name);
                        date = File.GetLastWriteTime(asm.Location).ToString();
                    }
                    catch
                    { }
                    dlg.AddDetailsData(field.Name, field.Version.ToString() + "     " + date);
                }
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Asks once for printer settings, then loads each existing file in turn and quick-prints
        /// it with those settings. Missing files are skipped, and Cancel prints nothing. Each file
        /// replaces the piece currently loaded.
        /// </summary>
        public void BatchPrintCamFiles(List<string> camFiles)
        {
            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = new CamPrintDocument(null);
            printDialog.UseEXDialog = true;
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string filename in camFiles)
                {
                    if (File.Exists(filename))
                    {
                        this.LoadCamFile(filename);
                        if (this.mCamContainerControl.CamControl.PieceView != null)
                        {
                            this.mCamContainerControl.CamControl.QuickPrint(printDialog.PrinterSettings);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches ribbon clicks by tool key. Keys not listed, such as DesiredLengthContainer or
        /// EdgeLimit, fall through with no action.
        /// </summary>
        private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Ignores clicks caused by CamControl_UserToolChanged checking a button from code,
            // because the user tool is already set.
            if (mToolChanging) return;
                                                  
            switch (e.Tool.Key)
            {
                case "Print":
                    this.mCamContainerControl.CamControl.Print();
                    break;
                case "QuickPrint":
                    this.mCamContainerControl.CamControl.QuickPrint();
                    break;
                case "PrintPreview":
                    this.mCamContainerControl.CamControl.PrintPreview();
                    break;
                case "FitView":
                    this.mCamContainerControl.CamControl.FitView();
                    this.mCamContainerControl.FitToView();
                    break;
                // Selection tools need no piece, so they work before any file is loaded.
                case "Select":
                    this.mCamContainerControl.CamControl.SelectUserTool(new SelectionTool());                    
                    break;
                case "CrossSelect":
                    this.mCamContainerControl.CamControl.SelectUserTool(new SelectionWindowTool(View2DControl.PickType.Cross));
                    break;
                case "WindowSelect":
                    this.mCamContainerControl.CamControl.SelectUserTool(new SelectionWindowTool(View2DControl.PickType.Window));
                    break;
                // Pan, Zoom and WindowZoom also set the container's matching tool state besides
                // selecting the 2D user tool.
                case "Pan":
                    this.mCamContainerControl.CamControl.SelectUserTool(new PanTool());
                    this.mCamContainerControl.MoveToolEnabled = true;
                    break;
                case "Zoom":
                    this.mCamContainerControl.CamControl.SelectUserTool(new ZoomTool());
                    this.mCamContainerControl.ZoomToolEnabled = true;
                    break;
                case "WindowZoom":
                    this.mCamContainerControl.CamControl.SelectUserTool(new WindowInTool());
                    this.mCamContainerControl.EnableZoomToWindow();                    
                    break;
                case "MoveTool":
                    // The editing tools from here on need a loaded piece; without one the click
                    // does nothing and the previous user tool stays active.
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    this.mCamContainerControl.CamControl.SelectUserTool(new MoveTool());
                    break;
                case "MoveRelative":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    this.mCamContainerControl.CamControl.SelectUserTool(new MoveRelativeTool());
                    break;
                case "MeasureTool":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    this.mCamContainerControl.CamControl.SelectUserTool(new MeasureTool());                
                    this.mCamContainerControl.MeasureToolEnabled = true;
                    break;
                case "ChopExtend":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    this.mCamContainerControl.CamControl.SelectUserTool(new ChopExtendTool());
                    break;
                case "ScribeLine":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    this.mCamContainerControl.CamControl.SelectUserTool(new ScribeLineTool());
                    break;
                // Checked means imperial. The caption switches to match, Denominator is enabled
                // only for imperial units, and the ribbon length text is then reformatted.
                case "Imperial":
                    if (!((StateButtonTool)e.Tool).Checked)
                    {
                        mCamContainerControl.Units = UnitsOfMeasurement.Metric;
                        e.Tool.SharedProps.Caption = StruCadSystemStrings.MetricCaption;
                    }
                    else
                    {
                        mCamContainerControl.Units = UnitsOfMeasurement.Imperial;
                        e.Tool.SharedProps.Caption = StruCadSystemStrings.ImperialCaption;
                    }
                    ((ComboBoxTool)this.mToolbarsManager.Tools["Denominator"]).SharedProps.Enabled = ((StateButtonTool)e.Tool).Checked;
                    this.OnUnitsChanged();
                    break;
                // DisplayLimits only repaints; DisplaySectionLines and DisplayAllFaces also call
                // RefreshLayout and FitView before repainting, and FirstAngleProjection refreshes
                // the layout without refitting.
                case "DisplayLimits":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    mCamContainerControl.CamControl.PieceView.DisplayLimits = ((StateButtonTool)e.Tool).Checked;
                    mCamContainerControl.CamControl.Invalidate();
                    break;
                case "DisplaySectionLines":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    mCamContainerControl.CamControl.PieceView.DisplaySectionLines = ((StateButtonTool)e.Tool).Checked;
                    mCamContainerControl.CamControl.PieceView.RefreshLayout();
                    mCamContainerControl.CamControl.FitView();
                    mCamContainerControl.CamControl.Invalidate();
                    break;

                case "DisplayAllFaces":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    mCamContainerControl.CamControl.PieceView.DisplayAllFaces = ((StateButtonTool)e.Tool).Checked;
                    mCamContainerControl.CamControl.PieceView.RefreshLayout();
                    mCamContainerControl.CamControl.FitView();
                    mCamContainerControl.CamControl.Invalidate();
                    break;

                case "FirstAngleProjection":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    mCamContainerControl.CamControl.PieceView.FirstAngleProjection = ((StateButtonTool)e.Tool).Checked;
                    mCamContainerControl.CamControl.PieceView.RefreshLayout();
                    mCamContainerControl.CamControl.Invalidate();
                    break;

                // Opens the interactive batch dialog, which is separate from the command-line
                // processors.
                case "BatchProcess":
                    BatchProcessForm batchProcessForm = new BatchProcessForm();
                    batchProcessForm.ShowDialog();
                    break;

                case "SaveFile":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    SaveFile();
                    break;

                case "SaveFileAs":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    SaveFileAs();
                    break;

                case "LoadFile":
                    LoadCamFile();
                    break;

                // Undo and Redo go through the container rather than through CamControl directly.
                case "Undo":
                    this.mCamContainerControl.Undo();
                    break;

                case "Redo":
                    this.mCamContainerControl.Redo();
                    break;

                case "RotateAboutMemberAxis":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    this.mCamContainerControl.CamControl.RotateAboutMemberAxis();
                    break;

                case "RotateInFlangePlane":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    this.mCamContainerControl.CamControl.RotateInFlangePlane();
                    break;

                case "RotateInWebPlane":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    this.mCamContainerControl.CamControl.RotateInWebPlane();
                    break;

                // Any snap button rewrites all snap flags from the ribbon at once.
                case "SnapVertex":
                case "SnapEdgeIntersection":
                case "SnapEdgePerpendicular":
                case "SnapEdge":
                case "SnapMidPoint":
                case "SnapAlongAxes":
                case "SnapReference":
                case "SnapEnd":
                case "SnapHole":
                    this.UpdateSnapsFromRibbon();
                    break;
                // UseNewHoleEditTool is a fixed true, so HoleEditTool is the tool selected.
                case "AddHole":
                    if (UseNewHoleEditTool)
                    {
                        if (mCamContainerControl.CamControl.PieceView == null) break;
                        this.mCamContainerControl.CamControl.SelectUserTool(new HoleEditTool());
                    }
                    else {
                        if (mCamContainerControl.CamControl.PieceView == null) break;
                        this.mCamContainerControl.CamControl.SelectUserTool(new AddHoleTool());
                    }
                    break;
                case "CopeEdit":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    this.mCamContainerControl.CamControl.SelectUserTool(new CopeEditTool());
                    break;
                case "Version":
                    this.About();
                    break;
                case "Rotate":
                    if (mCamContainerControl.CamControl.PieceView == null) break;
                    this.mCamContainerControl.RotateToolEnabled = true;
                    this.mCamContainerControl.CamControl.SelectUserTool(new RotateTool());                    
                    break;
                case "Options":                 
                    if (OptionsRequested != null)
                    {
                        OptionsRequested(this, EventArgs.Empty);
                    }
                    break;
            }
        }

        
        /// <summary>
        /// Runs whenever CamControl reports a file change. A loaded piece first receives the
        /// ribbon's settings and is then laid out, fitted and redrawn. After that the ribbon is
        /// refreshed from the piece, the rotation and undo states are recomputed, and the start-up
        /// disabled tools are enabled as the license allows.
        /// </summary>
        private void CamControl_CamFileChanged(object sender, EventArgs e)
        {
            CamControl camControl = this.mCamContainerControl.CamControl;
            PieceView pieceView = camControl.PieceView;
            bool pieceIsLoaded = pieceView != null;

            // The holes grid is editable only when a piece is loaded and the 3D view is not
            // active.
            this.mCamContainerControl.HolesViewControl.SetGridEditability(this.mCamContainerControl.Is3DViewActive ? false : pieceIsLoaded);
            // The title shows the loaded file's name in brackets after the application caption,
            // for example "Caption [part.cam]".
            this.Text = string.Format("{0} [{1}]", CamViewerStrings.StruCNCApplicationCaption, System.IO.Path.GetFileName(camControl.LoadedFileName));

            if (pieceIsLoaded)
            {
                // The new PieceView takes the ribbon settings before RefreshLayout, so its first
                // layout already uses them.
                this.UpdatedControlStatesFromRibbon();
                pieceView.RefreshLayout();
                camControl.FitView();
                camControl.Invalidate2DAndFlagSolidsForRegeneration();
            }
            this.UpdatedRibbonStatesFromControl();
            this.UpdateRotationEnableStates();

            // Refresh tool enables based on these flags
            foreach (string key in CamForm.StartUpDisabledTools)
            {
                // Runs whether or not a piece is loaded; in the limited version only Print,
                // QuickPrint and PrintPreview from this list are enabled.
                if (!this.mLimitedVersion || CamForm.LimitedVersionTools.Contains(key))
                {
                    this.mToolbarsManager.Tools[key].SharedProps.Enabled = true;
                }
            }
            // Undo and Redo, just enabled by the loop in the full version, are set back to
            // CamControl's actual CanUndo and CanRedo.
            this.UpdateUndoEnableStates();
            this.SetAddCutToolsEnability();
        }

        /// <summary>
        /// A deleted feature can change whether cuts may be added.
        /// </summary>
        private void CamControl_FeatureDeleted(object sender, FeatureEventArgs e)
        {
            this.SetAddCutToolsEnability();
        }

        /// <summary>
        /// Undo and redo can restore or remove features, so the AddCut state is recomputed along
        /// with the undo buttons.
        /// </summary>
        private void CamControl_UndoStateChanged(object sender, EventArgs e)
        {
            this.UpdateUndoEnableStates();
            this.SetAddCutToolsEnability();
        }

        /// <summary>
        /// AddCut follows CamControl.ShouldCutToolsBeEnabled but is never enabled in the limited
        /// version.
        /// </summary>
        private void SetAddCutToolsEnability()
        {
            this.UpdateToolButtonEnability(this.mToolbarsManager.Tools["AddCut"], this.mCamContainerControl.CamControl.ShouldCutToolsBeEnabled);
        }


        /// <summary>
        /// Takes whether the 2D view has focus. CamControl decides whether cut and edit tools
        /// apply, and MeasureTool is enabled only with 2D focus; every result still passes the
        /// limited-version filter.
        /// </summary>
        internal void UpdateToolButtonsEnability(bool focusOn2D)
        {
            bool cutsOn;
            bool editsOn;
            this.mCamContainerControl.CamControl.ShouldEdittingToolsBeOn(focusOn2D, out cutsOn, out editsOn);
            this.UpdateToolButtonEnability(this.mToolbarsManager.Tools["AddCut"], cutsOn);
            this.UpdateToolButtonEnability(this.mToolbarsManager.Tools["MoveTool"], editsOn);
            this.UpdateToolButtonEnability(this.mToolbarsManager.Tools["MoveRelative"], editsOn);
            this.UpdateToolButtonEnability(this.mToolbarsManager.Tools["ChopExtend"], editsOn);
            this.UpdateToolButtonEnability(this.mToolbarsManager.Tools["ScribeLine"], editsOn);
            this.UpdateToolButtonEnability(this.mToolbarsManager.Tools["ScribeShape"], editsOn);
            this.UpdateToolButtonEnability(this.mToolbarsManager.Tools["AddHole"], editsOn);
            this.UpdateToolButtonEnability(this.mToolbarsManager.Tools["CopeEdit"], editsOn);
            this.UpdateToolButtonEnability(this.mToolbarsManager.Tools["MeasureTool"], focusOn2D);
        }
        /// <summary>
        /// A tool is enabled only when the requested state is true and its key is allowed in the
        /// current license mode.
        /// </summary>
        private void UpdateToolButtonEnability(ToolBase tool, bool shouldBeEnabled)
        {
            tool.SharedProps.Enabled = shouldBeEnabled && this.ToolValidForVersion(tool.Key);
        }

        /// <summary>
        /// Every key is valid in the full version; in the limited version only the
        /// LimitedVersionTools keys are.
        /// </summary>
        private bool ToolValidForVersion(string toolKey)
        {
            return !this.mLimitedVersion || CamForm.LimitedVersionTools.Contains(toolKey);
        }

        /// <summary>
        /// Mirrors CamControl's active user tool onto the UserTools option set, however that tool
        /// was chosen. Each tool type maps to one button key. ScribeShapeTool maps to an empty key
        /// because its gallery is not part of the option set, so the current button is unchecked
        /// instead. An unknown tool type throws.
        /// </summary>
        private void CamControl_UserToolChanged(object sender, UserToolChangedEventArgs e)
        {
            OptionSet userToolOptionSet = this.mToolbarsManager.OptionSets["UserTools"];
            string newKey;
            if (e.NewUserTool is MoveTool)
            {
                newKey = "MoveTool";
            }
            else if (e.NewUserTool is MoveRelativeTool)
            {
                newKey = "MoveRelative";
            }
            else if (e.NewUserTool is SelectionTool)
            {
                newKey = "Select";
            }
            else if (e.NewUserTool is SelectionWindowTool)
            {
                if (((SelectionWindowTool)e.NewUserTool).PickType == TALLENEX.Applications.Cam.Controls.View2DControl.PickType.Cross)
                {
                    newKey = "CrossSelect";
                }
                else
                {
                    newKey = "WindowSelect";
                }
            }
            else if (e.NewUserTool is PanTool)
            {
                newKey = "Pan";
            }
            else if (e.NewUserTool is ZoomTool)
            {
                newKey = "Zoom";
            }
            else if (e.NewUserTool is WindowInTool)
            {
                newKey = "WindowZoom";
            }
            else if (e.NewUserTool is MeasureTool)
            {
                newKey = "MeasureTool";
            }
            else if (e.NewUserTool is ChopExtendTool)
            {
                newKey = "ChopExtend";
            }
            else if (e.NewUserTool is ScribeLineTool)
            {
                newKey = "ScribeLine";
            }
            else if (e.NewUserTool is ScribeShapeTool)
            {
                newKey = string.Empty;
            }
            else if (e.NewUserTool is AddHoleTool)
            {
                newKey = "AddHole";
            }
            else if (e.NewUserTool is HoleEditTool)
            {
                newKey = "AddHole";
            }
            else if (e.NewUserTool is CopeEditTool)
            {
                newKey = "CopeEdit";
            }
            else if (e.NewUserTool is RotateTool)
            {
                newKey = "Rotate";
            }
            else
            {
                throw new Exception("Unrecognised user tool");
            }
            // Set flag to true so the tool click handler doesn't fire again
            this.mToolChanging = true;
            if (newKey != string.Empty)
            {
                // Manually set toolbase properties after new selected item click for some reason selected item is not set if same item is selected regardless of properties        
                ((PopupGalleryTool)this.mToolbarsManager.Tools["ScribeShape"]).SelectedItem = null;
                ((PopupGalleryTool)this.mToolbarsManager.Tools["AddCut"]).SelectedItem = null;
                // The cast requires every key above to name a StateButtonTool in the UserTools
                // set.
                userToolOptionSet.SelectedTool = (StateButtonTool)userToolOptionSet.Tools[newKey];
            }
            else if (userToolOptionSet.SelectedTool != null)
            {
                // With no button to match, the currently selected one is unchecked so that no tool
                // button appears active.
                userToolOptionSet.SelectedTool.Checked = false;
            }
            // Set flag back to false as checked change firing has now finished
            this.mToolChanging = false;
        }

        /// <summary>
        /// Applies the trackbar position as the piece's display length unless the chop-extend tool
        /// is active; in that case a stop message is shown and the length is not changed.
        /// </summary>
        private void DesiredLengthTrackBar_ValueChanged(object sender, EventArgs e)
        {
            if (this.mUpdatingRibbonFromPiece) return;

            bool cancel = false;
            if (this.mCamContainerControl.CamControl.ActiveUserTool != null)
            {
                cancel = this.mCamContainerControl.CamControl.ActiveUserTool is ChopExtendTool;
            }
            if (cancel)
            {
                // User tool is chop extend tool can't change display length while this is active
                MessageBox.Show(CamViewerStrings.ChopExtendDisplayLengthDisabledCaption, CamViewerStrings.ChopExtendDisplayLengthDisabledTitleCaption, MessageBoxButtons.OK, MessageBoxIcon.Stop);            
            }
            else
            {
                this.RefreshDesiredSectionLengthAndRefreshView();
            }
             
        }

        /// <summary>
        /// Public. Converts the trackbar fraction into a display length. Example: Value 25 with
        /// MaxValue 100 gives 0.25, so a 10000 piece gets a desired length of 2500, and the 2D view
        /// is then refitted. With no piece nothing happens.
        /// </summary>
        public void RefreshDesiredSectionLengthAndRefreshView()
        {
            // Value is cast to float before dividing, so 25 over 100 gives 0.25 rather than the
            // integer result 0.
            float percentage = (float)this.mDesiredLengthTrackBar.Value / this.mDesiredLengthTrackBar.MaxValue;
            PieceView pieceView = this.mCamContainerControl.CamControl.PieceView;
            if (pieceView == null)
            {
                return;
            }
            float pieceLength = (float)pieceView.PieceLength;
            pieceView.UpdateDesiredSectionLength(pieceLength * percentage);           
            this.mCamContainerControl.CamControl.FitView();
        }

        /// <summary>
        /// The value is unboxed as int, which matches the ints added by PopulateImperialPrecision;
        /// the new precision then reformats the ribbon texts.
        /// </summary>
        private void DenominatorCombo_ToolValueChanged(object sender, ToolEventArgs e)
        {
            ComboBoxTool tool = (ComboBoxTool)e.Tool;
            int num = (int)tool.Value;
            this.mCamContainerControl.ImperialPrecision = num;
            this.OnUnitsChanged();            
        }

        /// <summary>
        /// Parses the typed length using CamControl for units, stores it in millimetres with force
        /// set, and flags the 2D view and solids for regeneration. Invalid text, or no piece,
        /// leaves everything unchanged.
        /// </summary>
        private void LengthTextBox_ToolValueChanged(object sender, ToolEventArgs e)
        {
            if (mUpdatingRibbonFromPiece) return;

            Length length;
            TextBoxTool tool = (TextBoxTool)sender;
            if (Length.TryParse(tool.Text, this.mCamContainerControl.CamControl, out length) && this.mCamContainerControl.CamControl.PieceView != null)
            {
                this.mCamContainerControl.CamControl.PieceView.SetPieceLength((float)length.Millimeters, true); // force it if weve actually entered a value
                this.mCamContainerControl.CamControl.Invalidate2DAndFlagSolidsForRegeneration();
            }
        }

        /// <summary>
        /// The parsed coefficient goes to the piece, and the holes grid and 2D view are refreshed;
        /// invalid text is ignored.
        /// </summary>
        private void EdgeLimit_ToolValueChanged(object sender, ToolEventArgs e)
        {
            if (this.mUpdatingRibbonFromPiece) return;
            
            float value;
            TextBoxTool tool = (TextBoxTool)sender;
            if (float.TryParse(tool.Text, out value) && this.mCamContainerControl.CamControl.PieceView != null)
            {
                this.mCamContainerControl.CamControl.PieceView.DistanceFromEdgeCoefficient = value;
                this.mCamContainerControl.HolesViewControl.UpdateGrid();
                this.mCamContainerControl.CamControl.Invalidate();
            }
        }

        /// <summary>
        /// Hooked only to the ScribeShape gallery in Initialize. Each key selects a ScribeShapeTool
        /// with the matching shape, and an unknown key selects nothing.
        /// </summary>
        private void CamForm_GalleryToolItemClick(object sender, GalleryToolItemEventArgs e)
        {
            UserTool userTool = null;
            switch (e.Item.Key)
            {
                case "Rectangle":
                    userTool = new ScribeShapeTool(ScribeShape.Rectangle);
                    break;
                case "FourCorners":
                    userTool = new ScribeShapeTool(ScribeShape.FourCorners);
                    break;
                case "SingleCorner":
                    userTool = new ScribeShapeTool(ScribeShape.SingleCorner);
                    break;
                case "DiagonalCorners":
                    userTool = new ScribeShapeTool(ScribeShape.DiagonalCorners);
                    break;
            }

            if (userTool != null)
            {
                this.mCamContainerControl.CamControl.SelectUserTool(userTool);
            }
        }


        /// <summary>
        /// Command-line batch jobs run on first show, before the shell sync below. Under a StruCNC
        /// shell, the LoadFile button is hidden and the display toggles, units and imperial
        /// precision are copied from the shell.
        /// </summary>
        private void CamForm_Shown(object sender, EventArgs e)
        {
            this.RunCommandLineBatchProcessors();

            // We are launching in standalone mode if the shell form is not StruCNC        
            if (this.ShellForm as IStruCNCShellInterface != null)
            {
                // if in StruCNC mode we don't need to load a cam file
                this.mToolbarsManager.Tools["LoadFile"].SharedProps.Visible = false;

                // Set toggle states      
                // toggle the toolbutton states to match the shell values without "ToolClick" firing, so detach the handler and reattach once finished
                this.mToolbarsManager.ToolClick -= new ToolClickEventHandler(ToolbarsManager_ToolClick);
                ((StateButtonTool)this.mToolbarsManager.Tools["DisplayAllFaces"]).Checked = ((IStruCNCShellInterface)this.ShellForm).DisplayAllFaces;
                ((StateButtonTool)this.mToolbarsManager.Tools["DisplayLimits"]).Checked = ((IStruCNCShellInterface)this.ShellForm).DisplayLimits;
                ((StateButtonTool)this.mToolbarsManager.Tools["DisplaySectionLines"]).Checked = ((IStruCNCShellInterface)this.ShellForm).DisplaySectionLines;
                ((StateButtonTool)this.mToolbarsManager.Tools["FirstAngleProjection"]).Checked = ((IStruCNCShellInterface)this.ShellForm).FirstAngleProjection;
                // Reattached before the units section; the Imperial caption below is then set
                // directly from its check state rather than by the click handler.
                this.mToolbarsManager.ToolClick += new ToolClickEventHandler(ToolbarsManager_ToolClick);

                // Set the unit tool button text based on the current unit configuration
                ((StateButtonTool)this.mToolbarsManager.Tools["Imperial"]).Checked = ((IStruCNCShellInterface)this.ShellForm).Units == UnitsOfMeasurement.Imperial;
                if (((StateButtonTool)this.mToolbarsManager.Tools["Imperial"]).Checked)
                {
                    this.mToolbarsManager.Tools["Imperial"].SharedProps.Caption = StruCadSystemStrings.ImperialCaption;
                }
                else
                {
                    this.mToolbarsManager.Tools["Imperial"].SharedProps.Caption = StruCadSystemStrings.MetricCaption;
                }

                // Imperial precision
                ComboBoxTool comboBoxTool = (ComboBoxTool)this.mToolbarsManager.Tools["Denominator"];
                // Denominator is enabled only when the shell uses imperial units, as in the
                // Imperial click case.
                comboBoxTool.SharedProps.Enabled = ((IStruCNCShellInterface)this.ShellForm).Units == UnitsOfMeasurement.Imperial;
                comboBoxTool.Value = ((IStruCNCShellInterface)this.ShellForm).ImperialPrecision;
            }
        }
    }
}

/*
 * Runs a batch-processing dialog for CAM files. Input files come from a preview dialog or a list
 * passed in, and each one is listed with the mark, shape and stock size read from it. The user
 * builds a list of batch operations in a grid and picks an output file type, output folder and
 * filename prefix. Process hands all of this to a BatchProcessor, whose messages are shown in a
 * docked log pane. The dropdown handlers store the choices in fields that ProcessButton_Click
 * reads later. Operation lists can be saved to binary files and loaded back, and loading goes
 * through a nested binder that limits which types may be built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;

namespace TALLENEX.Applications.Cam.Forms {
	public class BatchProcessForm : TALLENEX.Shared.Controls.Forms.BaseForm {
		/// <summary>
		/// Values stored as DataValue on the output-path dropdown items. Browse only triggers a
		/// folder prompt: the handlers store MatchInputFile or CustomPath in
		/// mOutputPathOverrideSelection, never Browse.
		/// </summary>
		public enum OutputPathOverrideSelection {
			Invalid,
			MatchInputFile, Browse, CustomPath
		};

		/// <summary>
		/// Shows the file-selection dialog straight away. If it is cancelled, the form opens with
		/// an empty file list.
		/// </summary>
		public BatchProcessForm() {
			InitializeComponent();
			AddFiles();
		} 

		/// <summary>
		/// Takes files from the caller instead of prompting. mSelectedPath stays null here, so the
		/// first folder browse starts at the dialog's default location.
		/// </summary>
		public BatchProcessForm(List<string> files) {
			InitializeComponent();
			foreach (string file in files)
				AddFile(file);
		}

		/// <summary>
		/// Read by ProcessButton_Click. Its starting value matches item 0 of the file-type
		/// dropdown, which OnLoad selects.
		/// </summary>
		private TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor.FileOutputType mOutputFileType = TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor.FileOutputType.MatchInputFile;
		/// <summary>
		/// Last folder chosen through Browse. It is passed to the processor only while the
		/// selection is CustomPath.
		/// </summary>
		private string mOutputPathOverrideString = null;
		private OutputPathOverrideSelection mOutputPathOverrideSelection = OutputPathOverrideSelection.MatchInputFile;
		/// <summary>
		/// Folder of the first file picked in the preview dialog. It seeds the
		/// FolderBrowserDialog's start folder.
		/// </summary>
		private string mSelectedPath = null;
		
		/// <summary>
		/// Must run after InitializeComponent, because it changes the grid column, editors and
		/// dropdowns created there.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// set data type for batch operations datasource
			Infragistics.Win.UltraWinDataSource.UltraDataColumn column = this.mBatchOperationsDataSource.Band.Columns[0];
			// Typing the single data column as BatchOperation lets each row hold an operation
			// object, which GetBatchOperations and SetBatchOperations read and write through
			// row[0].
			column.DataType = typeof(TALLENEX.Applications.Cam.BatchProcessing.BatchOperation);
			// add edit button in grid
			Infragistics.Win.UltraWinGrid.UltraGridColumn gridColumn = this.mBatchOperationsGrid.DisplayLayout.Bands[0].Columns[0];
			Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase embeddableEditorButtonBase = gridColumn.Editor as Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase;
			// The button is added only if the column's editor supports buttons. Its click opens
			// the operation setup form for that cell.
			if (embeddableEditorButtonBase != null) {
				Infragistics.Win.UltraWinEditors.EditorButton editorButton = new Infragistics.Win.UltraWinEditors.EditorButton();
				editorButton.Appearance.Image = TALLENEX.Shared.StruCad.StruCadImages.FUNNEL16;
				editorButton.Click += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.EditButton_Click);
				embeddableEditorButtonBase.ButtonsLeft.Add(editorButton);
			}
			// setup UltraComboEditor for output file type
			this.mOutputFileTypeSelector.SelectionChangeCommitted += new EventHandler(this.OnUserSelectedOutputFileTypeFromDropDownMenu);
			this.mOutputFileTypeSelector.Enabled = true;
			// Item order matters: the selector is reset to index 0, MatchInputFile, which agrees
			// with the field's starting value.
			this.mOutputFileTypeSelector.Items.Add(TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor.FileOutputType.MatchInputFile, "<" + CamViewerStrings.MatchInputFileCaption + ">");
			this.mOutputFileTypeSelector.Items.Add(TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor.FileOutputType.DSTV, "DSTV (*.nc;*.nc1)");
			this.mOutputFileTypeSelector.Items.Add(TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor.FileOutputType.CAM, "CAM (*.cam)");
			this.mOutputFileTypeSelector.SelectedIndex = 0;
            this.mOutputFileTypeSelector.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			// setup UltraComboEditor for output path
			this.mOutputPathSelector.SelectionChangeCommitted += new EventHandler(this.OnUserSelectedOutputPathFromDropDownMenu);
			this.mOutputPathSelector.Enabled = true;
			// Only two items exist at first. A third, CustomPath, is appended the first time a
			// folder is browsed, at index 2.
			this.mOutputPathSelector.Items.Add(OutputPathOverrideSelection.MatchInputFile, "<" + CamViewerStrings.MatchInputPathCaption + ">");
			this.mOutputPathSelector.Items.Add(OutputPathOverrideSelection.Browse, "<" + CamViewerStrings.BrowseCaption + ">");
			this.mOutputPathSelector.SelectedIndex = 0;
			this.mOutputPathSelector.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			// clear output filename prefix
			this.mOutputFilenamePrefix.Text = "";
			// setup Fenice machine parameter file
			this.mFeniceMachineFile.Text = "";
			this.mFeniceMachineFile.Visible = false;
			// Every attempt to edit the machine-file box opens a file dialog instead of normal
			// typing.
			this.mFeniceMachineFile.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.mFeniceMachineFile_BeforeEnterEditMode);
			// setup editor button text
			EditorButton editorButton2 = this.mOutputFileTypeSelector.ButtonsLeft[0] as EditorButton;
			if (editorButton2 != null) {
				editorButton2.Text = CamViewerStrings.OutputFileTypeCaption + ":";
			}
			editorButton2 = this.mOutputPathSelector.ButtonsLeft[0] as EditorButton;
			if (editorButton2 != null) {
				editorButton2.Text = CamViewerStrings.OutputPathCaption + ":";
			}
			editorButton2 = this.mOutputFilenamePrefix.ButtonsLeft[0] as EditorButton;
			if (editorButton2 != null) {
				editorButton2.Text = CamViewerStrings.OutputFilenamePrefixCaption + ":";
			}
			editorButton2 = this.mFeniceMachineFile.ButtonsLeft[0] as EditorButton;
			if (editorButton2 != null) {
				editorButton2.Text = CamViewerStrings.FeniceMachineParameterFileCaption + ":";
			}
		}

		private void mFeniceMachineFile_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e) {
			string filename;
			DialogResult result = PromptForFeniceMachineParameterFile(out filename);
			if (result != DialogResult.Cancel) {
				this.mFeniceMachineFile.Text = filename;
			}

			// Edit mode is still allowed after the dialog closes. A cancelled dialog leaves the
			// previous text unchanged.
			e.Cancel = false;
		}

		/// <summary>
		/// Returns the dialog result. filename stays null unless the user pressed OK.
		/// </summary>
		public DialogResult PromptForFeniceMachineParameterFile(out string filename) {
			filename = null;
			DialogResult result = DialogResult.OK;
			using (OpenFileDialog dlg = new OpenFileDialog()) {
				dlg.Filter = CamViewerStrings.FeniceMachineParameterFileFilter;
				dlg.Title = CamViewerStrings.FeniceMachineParameterFilePrompt;
				result = dlg.ShowDialog(this);
				if (result == DialogResult.OK) {
					filename = dlg.FileName;
				}
			}
			return result;
		}

		private void OnUserSelectedOutputFileTypeFromDropDownMenu(object sender, EventArgs e) {
			this.mOutputFileType = (TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor.FileOutputType)this.mOutputFileTypeSelector.SelectedItem.DataValue;
			// The machine-parameter box is visible only while the chosen output type is FENICE.
			this.mFeniceMachineFile.Visible = (this.mOutputFileType == TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor.FileOutputType.FENICE);
		}

		private void OnUserSelectedOutputPathFromDropDownMenu(object sender, EventArgs e) {
			OutputPathOverrideSelection selection = (OutputPathOverrideSelection)this.mOutputPathSelector.SelectedItem.DataValue;
			// Picking the existing custom-path item reuses mOutputPathOverrideString. That string
			// holds the same path the item displays.
			if (selection == OutputPathOverrideSelection.MatchInputFile || selection == OutputPathOverrideSelection.CustomPath) {
				this.mOutputPathOverrideSelection = selection;
			} else if (selection == OutputPathOverrideSelection.Browse) {
				// prompt for output path
				string path = null;
				DialogResult dialogResult = DialogResult.OK;
				using (FolderBrowserDialog dlg = new FolderBrowserDialog()) {
					dlg.Description = CamViewerStrings.OutputPathSelectFileCaption;
					if (this.mSelectedPath != null) {
						dlg.SelectedPath = this.mSelectedPath;
					}
					dialogResult = dlg.ShowDialog(this);
					if (dialogResult == DialogResult.OK) {
						path = dlg.SelectedPath;
					}
				}

				// add new output path to combo box
				if (path != null) {
					// A count of 2 means no custom item exists yet. For example, the first browse
					// to a folder appends it at index 2, and a later browse only renames that
					// item.
					if (this.mOutputPathSelector.Items.Count == 2) {
						this.mOutputPathSelector.Items.Add(OutputPathOverrideSelection.CustomPath, path);
					} else {
						this.mOutputPathSelector.Items[2].DisplayText = path;
					}
					this.mOutputPathOverrideSelection = OutputPathOverrideSelection.CustomPath;
					this.mOutputPathOverrideString = path;
					this.mOutputPathSelector.SelectedIndex = 2;
				} else {
					// If the browse is cancelled, the choice falls back to matching the input
					// folder. A custom item already in the list stays available.
					this.mOutputPathOverrideSelection = OutputPathOverrideSelection.MatchInputFile;
					this.mOutputPathSelector.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// The file path is both the item key and its text. ProcessButton_Click reads the key back
		/// as the input path.
		/// </summary>
		private void AddFile(string file) {
			UltraListViewItem item = this.mFilesListView.Items.Add(file, file);
			item.Appearance.Image = TALLENEX.Shared.Utility.ShellIcon.GetSmallIcon(file).ToBitmap();
			string mark = string.Empty;
			string shape = string.Empty;
			string size = string.Empty;
			// If the file cannot be loaded as a piece, view is null and the Mark, Shape and
			// StockSize cells stay blank. These keys must match the sub-item columns declared in
			// InitializeComponent.
			PieceView view = PieceView.LoadCamFile(file, false, false);
			if (view != null) {
				mark = view.OriginalPiece.Mark;
				shape = view.OriginalPiece.Section.Shape;
				size = view.OriginalPiece.Section.StockSize;
			}
			item.SubItems["Mark"].Value = mark;
			item.SubItems["Shape"].Value = shape;
			item.SubItems["StockSize"].Value = size;
		}

		private List<TALLENEX.Applications.Cam.BatchProcessing.BatchOperation> GetBatchOperations() {
			List<TALLENEX.Applications.Cam.BatchProcessing.BatchOperation> outputList = new List<TALLENEX.Applications.Cam.BatchProcessing.BatchOperation>();
			foreach (Infragistics.Win.UltraWinDataSource.UltraDataRow row in this.mBatchOperationsDataSource.Rows) {
				// Rows whose cell holds no BatchOperation, such as rows added without an edit, are
				// skipped. A row with nothing set therefore produces no operation.
				TALLENEX.Applications.Cam.BatchProcessing.BatchOperation operation = row[0] as TALLENEX.Applications.Cam.BatchProcessing.BatchOperation;
				if (operation != null)
					outputList.Add(operation);
			}
			return outputList;
		}
		
		private void SetBatchOperations(List<TALLENEX.Applications.Cam.BatchProcessing.BatchOperation> batchOperations) {
			// Replaces all current rows rather than appending.
			this.mBatchOperationsDataSource.Rows.Clear();
			foreach (TALLENEX.Applications.Cam.BatchProcessing.BatchOperation operation in batchOperations) {
				var row = this.mBatchOperationsDataSource.Rows.Add();
				row[0] = operation;
			}
		}

		private void SaveBatchOperations(string filename) {
			var operationsList = GetBatchOperations();
			// FileMode.Create overwrites an existing file at that path.
			using (System.IO.Stream stream = new System.IO.FileStream(filename, System.IO.FileMode.Create)) {
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				formatter.Serialize(stream, operationsList);
			}
		}

		private void LoadBatchOperations(string filename) {
			using (System.IO.Stream stream = new System.IO.FileStream(filename, System.IO.FileMode.Open)) {
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				// The binder must be set before Deserialize, so that every type name in the stream
				// goes through BindToType. If deserializing throws, SetBatchOperations never runs
				// and the grid keeps its rows.
				formatter.Binder = new BatchOperationsBinder();
				var operationsList = (List<TALLENEX.Applications.Cam.BatchProcessing.BatchOperation>)formatter.Deserialize(stream);
				this.SetBatchOperations(operationsList);
			}
		}

		/// <summary>
		/// Lets the formatter build only what a saved operation set holds: the program's own types,
		/// primitives, strings, enums and lists or arrays of them. A file that names any other type is refused.
		/// </summary>
		private sealed class BatchOperationsBinder : System.Runtime.Serialization.SerializationBinder {
			/// <summary>
			/// Loads the named assembly and looks the type up. A type that cannot be found or fails
			/// IsAllowed aborts the whole deserialization with a SerializationException.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName) {
				Type type = System.Reflection.Assembly.Load(assemblyName).GetType(typeName);
				if (type == null || !IsAllowed(type)) {
					throw new System.Runtime.Serialization.SerializationException("A batch operations file can't hold " + typeName + ".");
				}
				return type;
			}

			/// <summary>
			/// Arrays are judged by element type, and generics must be List&lt;&gt; with every
			/// argument allowed. The generic check comes first, so a generic program type other
			/// than List&lt;&gt; is refused. For example, List&lt;BatchOperation&gt; passes, but
			/// Dictionary&lt;string,int&gt; fails. decimal and DateTime are not primitive, so they
			/// fail this check.
			/// </summary>
			private static bool IsAllowed(Type type) {
				if (type.IsArray) {
					return IsAllowed(type.GetElementType());
				}
				if (type.IsGenericType) {
					return type.GetGenericTypeDefinition() == typeof(List<>) && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
				}
				return type.Assembly.GetName().Name.StartsWith("TALLENEX.") || type.IsPrimitive || type.IsEnum || type == typeof(string);
			}
		}

		/// <summary>
		/// Shows the preview dialog modally. Only OK adds files, in the order the dialog returns
		/// them.
		/// </summary>
		private void AddFiles() {
			// display initial file selection form
			BatchPreviewForm form = new BatchPreviewForm();
			if (form.ShowDialog() == DialogResult.OK) {
				this.mSelectedPath = form.SelectedFiles.Count == 0 ? null : System.IO.Path.GetDirectoryName(form.SelectedFiles[0]);
				for (int i = 0; i < form.SelectedFiles.Count; i++) {
					this.AddFile(form.SelectedFiles[i]);
				}
			}
		}

		/// <summary>
		/// e.Context is the grid cell whose button was clicked. If the cell already holds an
		/// operation, it prefills the form. On OK, a new operation from the form replaces the cell
		/// value, and on cancel the old one is kept.
		/// </summary>
		private void EditButton_Click(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e) {
			Infragistics.Win.UltraWinGrid.UltraGridCell cell = e.Context as Infragistics.Win.UltraWinGrid.UltraGridCell;
			if (cell != null) {
				// display batch operation setup form
				BatchOperationForm form = new BatchOperationForm();
				TALLENEX.Applications.Cam.BatchProcessing.BatchOperation operation = cell.Value as TALLENEX.Applications.Cam.BatchProcessing.BatchOperation;
				if (operation != null) {
					form.PopulateFromBatchOperation(operation);
				}
				if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					operation = form.CreateBatchOperation();
					cell.SetValue(operation, false);
				}
			}
		}

		/// <summary>
		/// Removes the data-source row behind the clicked cell's grid row. Cells not backed by an
		/// UltraDataRow are ignored.
		/// </summary>
		private void DeleteButton_Click(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e) {
			Infragistics.Win.UltraWinGrid.UltraGridCell cell = e.Context as Infragistics.Win.UltraWinGrid.UltraGridCell;
			if (cell != null) {
				Infragistics.Win.UltraWinDataSource.UltraDataRow source = cell.Row.ListObject as Infragistics.Win.UltraWinDataSource.UltraDataRow;
				if (source != null) {
					this.mBatchOperationsDataSource.Rows.Remove(source);
				}
			}
		}

		/// <summary>
		/// Builds two lists in step: every input path is paired with the same machine-parameter
		/// file text. Output paths are resolved before anything runs, so the user can be warned
		/// about overwrites.
		/// </summary>
		private void ProcessButton_Click(object sender, EventArgs e) {
			List<string> files = new List<string>();
			List<string> output = new List<string>();
			foreach (UltraListViewItem item in this.mFilesListView.Items) {
				string inputFile = item.Key;
				files.Add(inputFile);
				output.Add(this.mFeniceMachineFile.Text);
			}
			TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor batchProcessor = new TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor();
			batchProcessor.MessageLogged += new EventHandler<TALLENEX.Applications.Cam.BatchProcessing.MessageLoggedEventArgs>(BatchProcessor_MessageLogged);
			batchProcessor.BatchOperations = GetBatchOperations();
			batchProcessor.OutputFileType = this.mOutputFileType;
			batchProcessor.OutputFilenamePrefix = this.mOutputFilenamePrefix.Text;
			// Without a custom path, OutputPath is left unset and the processor decides the
			// folder.
			if (this.mOutputPathOverrideSelection == OutputPathOverrideSelection.CustomPath) {
				batchProcessor.OutputPath = this.mOutputPathOverrideString;
			}
			List<string> outputFilesList;
			List<TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor.FileOutputType> deduceFileOutputTypes;
			batchProcessor.ResolveOutputFiles(files, out outputFilesList, out deduceFileOutputTypes);
			bool hasExistingFiles = false;
			foreach (string outputFile in outputFilesList) {
				if (System.IO.File.Exists(outputFile)) {
					hasExistingFiles = true;
					break;
				}
			}
			// A single existing output file is enough to ask the question. Answering No aborts the
			// whole batch.
			bool okToProceed = !hasExistingFiles || (System.Windows.Forms.MessageBox.Show(CamViewerStrings.BatchProcessPrompt, CamViewerStrings.WarningCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes);
			if (okToProceed) {
				// The log is cleared, and an unpinned pane is flown out, so that messages from
				// this run are visible while ProcessFiles runs.
				this.mLogTextEditor.Value = string.Empty;
				var behaviourPane = this.mDockManager.PaneFromControl(this.mLogTextEditor);
				if (!behaviourPane.Pinned) {
					behaviourPane.Flyout();
				}
				batchProcessor.ProcessFiles(files, output);
			}
		}

		/// <summary>
		/// Turns each message into markup for the formatted log: errors in bold red, warnings in
		/// maroon. For example, a Warning "a\r\nb" is appended as &lt;font
		/// color="Maroon"&gt;a&lt;br/&gt;b&lt;/font&gt;&lt;br/&gt;.
		/// </summary>
		private void BatchProcessor_MessageLogged(object sender, TALLENEX.Applications.Cam.BatchProcessing.MessageLoggedEventArgs e) {
			string output = string.Empty;
			switch (e.LogLevel) {
				case TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor.LogLevel.Error:
					output = string.Format("<b><font color=\"Red\">{0}</font></b>", e.Message);
					break;
				case TALLENEX.Applications.Cam.BatchProcessing.BatchProcessor.LogLevel.Warning:
					output = string.Format("<font color=\"Maroon\">{0}</font>", e.Message);
					break;
				default:
					output = e.Message;
					break;
			}
			// Only Environment.NewLine sequences become <br/>. A bare line feed is left as it is.
			output = output.Replace(System.Environment.NewLine, "<br/>");
			string previousText = this.mLogTextEditor.Value as string;
			// The first message finds a null Value, which concatenates as empty.
			this.mLogTextEditor.Value = previousText + output + "<br/>";
		}

		private void SaveOperationsButton_Click(object sender, EventArgs e) {
			System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
			dlg.Filter = CamViewerStrings.BatchFileFilter;
			if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
				this.SaveBatchOperations(dlg.FileName);
			}
		}

		private void LoadOperationsButton_Click(object sender, EventArgs e) {
			System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
			dlg.Filter = CamViewerStrings.BatchFileFilter;
			if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
				this.LoadBatchOperations(dlg.FileName);
			}
		}

		#region UI_LOCALISATION

		/// <summary>
		/// Turns off the grid's default header localisation, so only the After handler sets
		/// captions.
		/// </summary>
		private void Grid_BeforeColumnHeaderLocalisation(object sender, TALLENEX.Shared.Controls.BeforeColumnLocalisationEventArgs e) {
			e.SkipLocalisation = true;
		}

		private void Grid_AfterColumnHeaderLocalisation(object sender, TALLENEX.Shared.Controls.AfterColumnLocalisationEventArgs e) {
			// The caption resource key is the column key plus "Caption". For example,
			// "BatchOperations" looks up "BatchOperationsCaption".
			e.Column.Header.Caption = CamStringHandler.GetString(e.Column.Key + "Caption");
		}

		#endregion	// UI_LOCALISATION

		/// <summary>
		/// Has no body. It is not attached anywhere in InitializeComponent.
		/// </summary>
		private void annotationEditControl1_Load(object sender, EventArgs e) {

		}

		/// <summary>
		/// Attached to mOutputFilenamePrefix.ValueChanged in InitializeComponent, but it has no
		/// body. The prefix is read only when Process is clicked.
		/// </summary>
		private void acUltraTextBox1_ValueChanged(object sender, EventArgs e) {

		}

		/// <summary>
		/// Attached to the settings panel's Paint event, but it has no body.
		/// </summary>
		private void mSplitContainer_Panel2_Paint(object sender, PaintEventArgs e) {

		}

        /// <summary>
        /// Owns the data source and dock manager, which are created with this container. Dispose
        /// releases them through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource mBatchOperationsDataSource;
        private TALLENEX.Shared.Controls.ACUltraFormattedTextEditor mLogTextEditor;
        private Infragistics.Win.UltraWinDock.UltraDockManager mDockManager;
        private Infragistics.Win.UltraWinDock.AutoHideControl _BaseFormAutoHideControl;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _BaseFormUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _BaseFormUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _BaseFormUnpinnedTabAreaLeft;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _BaseFormUnpinnedTabAreaRight;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
        private System.Windows.Forms.SplitContainer mSplitContainer;
        private TALLENEX.Shared.Controls.ACUltraListView mFilesListView;
        private TALLENEX.Shared.Controls.ACUltraGrid mBatchOperationsGrid;
        private TALLENEX.Shared.Controls.ACUltraButton mCloseButton;
        private TALLENEX.Shared.Controls.ACUltraButton mProcessButton;
        private TALLENEX.Shared.Controls.ACUltraButton mLoadOperationsButton;
        private TALLENEX.Shared.Controls.ACUltraButton mSaveOperationsButton;
        private TALLENEX.Shared.Controls.ACUltraTextBox mOutputFilenamePrefix;
        private TALLENEX.Shared.Controls.ACUltraComboEditor mOutputFileTypeSelector;
        private TALLENEX.Shared.Controls.ACUltraTextBox mFeniceMachineFile;
        private TALLENEX.Shared.Controls.ACUltraComboEditor mOutputPathSelector;

        /// <summary>
        /// Disposes the components container only when called with disposing true, then lets the
        /// base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls: the file list with Mark, Shape and StockSize sub-columns, the
        /// settings panel, the grid bound to a one-column data source, and a read-only log editor
        /// in an unpinned bottom dock pane. The Close button carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchProcessForm));
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn SubColumn_Shape = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Shape");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn SubColumn_StockSize = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("StockSize");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn SubColumn_Mark = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Mark");
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton3 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton4 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BatchOperations", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("BatchOperations");
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedBottom, new System.Guid("2007dd86-95b0-4136-857b-608f3839a0a4"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableWindow1_DockableControlPane = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("14759553-79bd-4a50-b5ad-bcbc56fa31ff"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("2007dd86-95b0-4136-857b-608f3839a0a4"), -1);
            this.mSplitContainer = new System.Windows.Forms.SplitContainer();
            this.mFilesListView = new TALLENEX.Shared.Controls.ACUltraListView();
            this.mOutputPathSelector = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mFeniceMachineFile = new TALLENEX.Shared.Controls.ACUltraTextBox();
            this.mOutputFileTypeSelector = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mOutputFilenamePrefix = new TALLENEX.Shared.Controls.ACUltraTextBox();
            this.mLoadOperationsButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mSaveOperationsButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mBatchOperationsGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
            this.mBatchOperationsDataSource = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.mCloseButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mProcessButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mLogTextEditor = new TALLENEX.Shared.Controls.ACUltraFormattedTextEditor();
            this.mDockManager = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._BaseFormUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._BaseFormUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._BaseFormUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._BaseFormUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._BaseFormAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            ((System.ComponentModel.ISupportInitialize)(this.mSplitContainer)).BeginInit();
            this.mSplitContainer.Panel1.SuspendLayout();
            this.mSplitContainer.Panel2.SuspendLayout();
            this.mSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mFilesListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOutputPathSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFeniceMachineFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOutputFileTypeSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOutputFilenamePrefix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBatchOperationsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBatchOperationsDataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDockManager)).BeginInit();
            this._BaseFormAutoHideControl.SuspendLayout();
            this.dockableWindow1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mSplitContainer
            // 
            resources.ApplyResources(this.mSplitContainer, "mSplitContainer");
            this.mSplitContainer.Name = "mSplitContainer";
            // 
            // mSplitContainer.Panel1
            // 
            this.mSplitContainer.Panel1.Controls.Add(this.mFilesListView);
            resources.ApplyResources(this.mSplitContainer.Panel1, "mSplitContainer.Panel1");
            // 
            // mSplitContainer.Panel2
            // 
            this.mSplitContainer.Panel2.Controls.Add(this.mOutputPathSelector);
            this.mSplitContainer.Panel2.Controls.Add(this.mFeniceMachineFile);
            this.mSplitContainer.Panel2.Controls.Add(this.mOutputFileTypeSelector);
            this.mSplitContainer.Panel2.Controls.Add(this.mOutputFilenamePrefix);
            this.mSplitContainer.Panel2.Controls.Add(this.mLoadOperationsButton);
            this.mSplitContainer.Panel2.Controls.Add(this.mSaveOperationsButton);
            this.mSplitContainer.Panel2.Controls.Add(this.mBatchOperationsGrid);
            this.mSplitContainer.Panel2.Controls.Add(this.mCloseButton);
            this.mSplitContainer.Panel2.Controls.Add(this.mProcessButton);
            resources.ApplyResources(this.mSplitContainer.Panel2, "mSplitContainer.Panel2");
            this.mSplitContainer.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.mSplitContainer_Panel2_Paint);
            // 
            // mFilesListView
            // 
            resources.ApplyResources(this.mFilesListView, "mFilesListView");
            this.mFilesListView.MainColumn.Text = resources.GetString("mFilesListView.MainColumn.Text");
            this.mFilesListView.MainColumn.VisiblePositionInDetailsView = 0;
            this.mFilesListView.Name = "mFilesListView";
            this.mFilesListView.ScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            SubColumn_Shape.Key = "Shape";
            resources.ApplyResources(SubColumn_Shape, "ultraListViewSubItemColumn1");
            SubColumn_Shape.VisiblePositionInDetailsView = 2;
            SubColumn_StockSize.Key = "StockSize";
            resources.ApplyResources(SubColumn_StockSize, "ultraListViewSubItemColumn2");
            SubColumn_StockSize.VisiblePositionInDetailsView = 3;
            SubColumn_Mark.Key = "Mark";
            resources.ApplyResources(SubColumn_Mark, "ultraListViewSubItemColumn3");
            SubColumn_Mark.VisiblePositionInDetailsView = 1;
            this.mFilesListView.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            SubColumn_Shape,
            SubColumn_StockSize,
            SubColumn_Mark});
            this.mFilesListView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.mFilesListView.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.mFilesListView.ViewSettingsList.MultiColumn = false;
            // 
            // mOutputPathSelector
            // 
            resources.ApplyResources(this.mOutputPathSelector, "mOutputPathSelector");
            this.mOutputPathSelector.BindingColumnName = null;
            this.mOutputPathSelector.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            editorButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Popup;
            this.mOutputPathSelector.ButtonsLeft.Add(editorButton1);
            this.mOutputPathSelector.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mOutputPathSelector.Name = "mOutputPathSelector";
            // 
            // mFeniceMachineFile
            // 
            resources.ApplyResources(this.mFeniceMachineFile, "mFeniceMachineFile");
            this.mFeniceMachineFile.BindingColumnName = "";
            this.mFeniceMachineFile.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mFeniceMachineFile.ButtonsLeft.Add(editorButton2);
            this.mFeniceMachineFile.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mFeniceMachineFile.IsEmailAddress = false;
            this.mFeniceMachineFile.Name = "mFeniceMachineFile";
            this.mFeniceMachineFile.Watermark = "";
            this.mFeniceMachineFile.WatermarkColor = System.Drawing.Color.Silver;
            this.mFeniceMachineFile.WatermarkItalic = false;
            // 
            // mOutputFileTypeSelector
            // 
            resources.ApplyResources(this.mOutputFileTypeSelector, "mOutputFileTypeSelector");
            this.mOutputFileTypeSelector.BindingColumnName = null;
            this.mOutputFileTypeSelector.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            editorButton3.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Popup;
            resources.ApplyResources(editorButton3, "editorButton3");
            this.mOutputFileTypeSelector.ButtonsLeft.Add(editorButton3);
            this.mOutputFileTypeSelector.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mOutputFileTypeSelector.Name = "mOutputFileTypeSelector";
            // 
            // mOutputFilenamePrefix
            // 
            resources.ApplyResources(this.mOutputFilenamePrefix, "mOutputFilenamePrefix");
            this.mOutputFilenamePrefix.BindingColumnName = "";
            this.mOutputFilenamePrefix.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            resources.ApplyResources(editorButton4, "editorButton4");
            this.mOutputFilenamePrefix.ButtonsLeft.Add(editorButton4);
            this.mOutputFilenamePrefix.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mOutputFilenamePrefix.IsEmailAddress = false;
            this.mOutputFilenamePrefix.Name = "mOutputFilenamePrefix";
            this.mOutputFilenamePrefix.Watermark = "";
            this.mOutputFilenamePrefix.WatermarkColor = System.Drawing.Color.Silver;
            this.mOutputFilenamePrefix.WatermarkItalic = false;
            this.mOutputFilenamePrefix.ValueChanged += new System.EventHandler(this.acUltraTextBox1_ValueChanged);
            // 
            // mLoadOperationsButton
            // 
            resources.ApplyResources(this.mLoadOperationsButton, "mLoadOperationsButton");
            this.mLoadOperationsButton.Name = "mLoadOperationsButton";
            this.mLoadOperationsButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mLoadOperationsButton.Click += new System.EventHandler(this.LoadOperationsButton_Click);
            // 
            // mSaveOperationsButton
            // 
            resources.ApplyResources(this.mSaveOperationsButton, "mSaveOperationsButton");
            this.mSaveOperationsButton.Name = "mSaveOperationsButton";
            this.mSaveOperationsButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mSaveOperationsButton.Click += new System.EventHandler(this.SaveOperationsButton_Click);
            // 
            // mBatchOperationsGrid
            // 
            this.mBatchOperationsGrid.AllowRightClickRowSelection = true;
            resources.ApplyResources(this.mBatchOperationsGrid, "mBatchOperationsGrid");
            this.mBatchOperationsGrid.BindingColumnName = null;
            this.mBatchOperationsGrid.DataSource = this.mBatchOperationsDataSource;
            appearance1.BackColor = System.Drawing.Color.White;
            this.mBatchOperationsGrid.DisplayLayout.Appearance = appearance1;
            this.mBatchOperationsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            ultraGridColumn1.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            ultraGridColumn1.Header.Tag = "Batch Operations";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1});
            this.mBatchOperationsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.mBatchOperationsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mBatchOperationsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.mBatchOperationsGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mBatchOperationsGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.mBatchOperationsGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mBatchOperationsGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.mBatchOperationsGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mBatchOperationsGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mBatchOperationsGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance6.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.FontData.Name = resources.GetString("resource.Name");
            appearance6.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints")));
            appearance6.ForeColor = System.Drawing.Color.Black;
            this.mBatchOperationsGrid.DisplayLayout.Override.ActiveCellColumnHeaderAppearance = appearance6;
            appearance7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(205)))), ((int)(((byte)(78)))));
            appearance7.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(246)))), ((int)(((byte)(117)))));
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.mBatchOperationsGrid.DisplayLayout.Override.ActiveCellRowSelectorAppearance = appearance7;
            this.mBatchOperationsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom;
            this.mBatchOperationsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.mBatchOperationsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.mBatchOperationsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.mBatchOperationsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.mBatchOperationsGrid.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.mBatchOperationsGrid.DisplayLayout.Override.CellAppearance = appearance9;
            this.mBatchOperationsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.mBatchOperationsGrid.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.mBatchOperationsGrid.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance11.FontData.Name = resources.GetString("resource.Name1");
            appearance11.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints1")));
            appearance11.ForeColor = System.Drawing.Color.Black;
            this.mBatchOperationsGrid.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.mBatchOperationsGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.mBatchOperationsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Windows;
            this.mBatchOperationsGrid.DisplayLayout.Override.HotTrackHeaderAppearance = appearance6;
            this.mBatchOperationsGrid.DisplayLayout.Override.HotTrackRowSelectorAppearance = appearance7;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.mBatchOperationsGrid.DisplayLayout.Override.RowAppearance = appearance12;
            appearance13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            this.mBatchOperationsGrid.DisplayLayout.Override.RowSelectorAppearance = appearance13;
            this.mBatchOperationsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.mBatchOperationsGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            appearance15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance15.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
            scrollBarLook1.Appearance = appearance15;
            appearance16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance16.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance16.BackColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            scrollBarLook1.ButtonAppearance = appearance16;
            appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance17.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(196)))), ((int)(((byte)(242)))));
            appearance17.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(165)))), ((int)(((byte)(211)))));
            scrollBarLook1.ThumbAppearance = appearance17;
            appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
            appearance18.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(205)))), ((int)(((byte)(255)))));
            scrollBarLook1.TrackAppearance = appearance18;
            scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.mBatchOperationsGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.mBatchOperationsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.mBatchOperationsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.mBatchOperationsGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;
            this.mBatchOperationsGrid.EnableEventHandlers = true;
            this.mBatchOperationsGrid.ExcludeColumns = null;
            this.mBatchOperationsGrid.GridAutoResize = false;
            this.mBatchOperationsGrid.GridTranslate = true;
            this.mBatchOperationsGrid.InchesDisplayStyle = TALLENEX.Shared.Utility.InchDisplayStyle.InchMultiplier16ths;
            this.mBatchOperationsGrid.Name = "mBatchOperationsGrid";
            this.mBatchOperationsGrid.BeforeColumnHeaderLocalisation += new TALLENEX.Shared.Controls.BeforeColumnHeaderLocalisationEventHandler(this.Grid_BeforeColumnHeaderLocalisation);
            this.mBatchOperationsGrid.AfterColumnHeaderLocalisation += new TALLENEX.Shared.Controls.AfterColumnHeaderLocalisationEventHandler(this.Grid_AfterColumnHeaderLocalisation);
            // 
            // mBatchOperationsDataSource
            // 
            this.mBatchOperationsDataSource.Band.Columns.AddRange(new object[] {
            ultraDataColumn1});
            // 
            // mCloseButton
            // 
            resources.ApplyResources(this.mCloseButton, "mCloseButton");
            this.mCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCloseButton.Name = "mCloseButton";
            this.mCloseButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mProcessButton
            // 
            resources.ApplyResources(this.mProcessButton, "mProcessButton");
            this.mProcessButton.Name = "mProcessButton";
            this.mProcessButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mProcessButton.Click += new System.EventHandler(this.ProcessButton_Click);
            // 
            // mLogTextEditor
            // 
            resources.ApplyResources(this.mLogTextEditor, "mLogTextEditor");
            this.mLogTextEditor.BindingColumnName = "";
            this.mLogTextEditor.Name = "mLogTextEditor";
            this.mLogTextEditor.ReadOnly = true;
            // 
            // mDockManager
            // 
            this.mDockManager.AnimationEnabled = false;
            dockableWindow1_DockableControlPane.Control = this.mLogTextEditor;
            dockableWindow1_DockableControlPane.FlyoutSize = new System.Drawing.Size(-1, 235);
            dockableWindow1_DockableControlPane.OriginalControlBounds = new System.Drawing.Rectangle(4, 445, 782, 187);
            dockableWindow1_DockableControlPane.Pinned = false;
            dockableWindow1_DockableControlPane.Size = new System.Drawing.Size(100, 100);
            resources.ApplyResources(dockableWindow1_DockableControlPane, "dockableControlPane1");
            dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableWindow1_DockableControlPane});
            dockAreaPane1.Size = new System.Drawing.Size(788, 147);
            this.mDockManager.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane1});
            this.mDockManager.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.LayeredWindowWithIndicators;
            this.mDockManager.HostControl = this;
            this.mDockManager.ShowCloseButton = false;
            // 
            // _BaseFormUnpinnedTabAreaLeft
            // 
            resources.ApplyResources(this._BaseFormUnpinnedTabAreaLeft, "_BaseFormUnpinnedTabAreaLeft");
            this._BaseFormUnpinnedTabAreaLeft.Name = "_BaseFormUnpinnedTabAreaLeft";
            this._BaseFormUnpinnedTabAreaLeft.Owner = this.mDockManager;
            // 
            // _BaseFormUnpinnedTabAreaRight
            // 
            resources.ApplyResources(this._BaseFormUnpinnedTabAreaRight, "_BaseFormUnpinnedTabAreaRight");
            this._BaseFormUnpinnedTabAreaRight.Name = "_BaseFormUnpinnedTabAreaRight";
            this._BaseFormUnpinnedTabAreaRight.Owner = this.mDockManager;
            // 
            // _BaseFormUnpinnedTabAreaTop
            // 
            resources.ApplyResources(this._BaseFormUnpinnedTabAreaTop, "_BaseFormUnpinnedTabAreaTop");
            this._BaseFormUnpinnedTabAreaTop.Name = "_BaseFormUnpinnedTabAreaTop";
            this._BaseFormUnpinnedTabAreaTop.Owner = this.mDockManager;
            // 
            // _BaseFormUnpinnedTabAreaBottom
            // 
            resources.ApplyResources(this._BaseFormUnpinnedTabAreaBottom, "_BaseFormUnpinnedTabAreaBottom");
            this._BaseFormUnpinnedTabAreaBottom.Name = "_BaseFormUnpinnedTabAreaBottom";
            this._BaseFormUnpinnedTabAreaBottom.Owner = this.mDockManager;
            // 
            // _BaseFormAutoHideControl
            // 
            this._BaseFormAutoHideControl.Controls.Add(this.dockableWindow1);
            resources.ApplyResources(this._BaseFormAutoHideControl, "_BaseFormAutoHideControl");
            this._BaseFormAutoHideControl.Name = "_BaseFormAutoHideControl";
            this._BaseFormAutoHideControl.Owner = this.mDockManager;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.mLogTextEditor);
            resources.ApplyResources(this.dockableWindow1, "dockableWindow1");
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.mDockManager;
            // 
            // windowDockingArea1
            // 
            resources.ApplyResources(this.windowDockingArea1, "windowDockingArea1");
            this.windowDockingArea1.Name = "windowDockingArea1";
            this.windowDockingArea1.Owner = this.mDockManager;
            // 
            // BatchProcessForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._BaseFormAutoHideControl);
            this.Controls.Add(this.mSplitContainer);
            this.Controls.Add(this.windowDockingArea1);
            this.Controls.Add(this._BaseFormUnpinnedTabAreaTop);
            this.Controls.Add(this._BaseFormUnpinnedTabAreaBottom);
            this.Controls.Add(this._BaseFormUnpinnedTabAreaLeft);
            this.Controls.Add(this._BaseFormUnpinnedTabAreaRight);
            this.Name = "BatchProcessForm";
            this.mSplitContainer.Panel1.ResumeLayout(false);
            this.mSplitContainer.Panel2.ResumeLayout(false);
            this.mSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mSplitContainer)).EndInit();
            this.mSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mFilesListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOutputPathSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFeniceMachineFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOutputFileTypeSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOutputFilenamePrefix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBatchOperationsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBatchOperationsDataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDockManager)).EndInit();
            this._BaseFormAutoHideControl.ResumeLayout(false);
            this.dockableWindow1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}

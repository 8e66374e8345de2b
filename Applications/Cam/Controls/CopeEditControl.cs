/*
 * Runs the cope editor panel of the CAM view: a combo box of compatible cope patterns, a grid of
 * the selected cope's editable variables, a rathole toggle for square notches, a batch-operation
 * group and an embedded 3D diagram. Selection changes arrive through UpdateSelectedObject, which
 * rebuilds the pattern list and grid and calls SetDiagramFocus to fit the camera on the chosen
 * cope. Grid edits are parsed, written to the Cope through PrepareToEdit, SetVariable and
 * ResolveEdits, and then read back into the grid. The 3D view draws in CAM3DView_DrawEvent. On the
 * first frame that has a piece view it initialises background, camera and lights; after that it
 * renders the uncut box, the solids, the scribes and the dimension labels. The name of the grid
 * variable that has focus is kept in mEditVariableName and decides which label is highlighted or
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.BatchProcessing;
using TALLENEX.DSTV;
using TALLENEX.Shared.Controls.BaseControls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using TALLENEX.Applications.Cam.Geometry;
using Infragistics.Win.UltraWinGrid;
using TALLENEX.StruCam;

namespace TALLENEX.Applications.Cam.Controls
{
  public partial class CopeEditControl : BaseControl
  {
    /// <summary>
    /// Camera modes for the diagram. ISO and PLAN follow the two toggle buttons, and USER is set
    /// once the mouse is pressed in the view. UNKNOWN is the start value, which
    /// UpdateSelectedObject replaces with ISO.
    /// </summary>
    public enum DiagramViewMode
    {
      ISO,
      PLAN,
      USER,
      UNKNOWN
    }

    /// <summary>
    /// Pointer to the CAM Control.
    /// </summary>
    private CamControl mCamControl;

    /// <summary>
    /// Owning CAM control. Most methods reach PieceView, SolidUpdater or CamPropertiesControl
    /// through it without a null check, so it must be set before the 3D view draws or the grid
    /// raises events.
    /// </summary>
    public CamControl CamControl
    {
      set { mCamControl = value; }
      get { return mCamControl; }
    }

    /// <summary>
    /// Directional lights built by InitLightingRig and applied before the solids each frame. The
    /// list stays empty until the first successful initialisation.
    /// </summary>
    private List<Light> mLightingRig = new List<Light>();
    /// <summary>
    /// Table bound to the grid, with a string label column and a double value column. CreateGrid
    /// replaces it on every rebuild.
    /// </summary>
    private DataTable _mDataTable;
    private View3DControl CAM3DView;
    /// <summary>
    /// Set at the end of Initialise3D. Until then every draw tries to initialise again.
    /// </summary>
    private bool m3DInitialised = false;
    /// <summary>
    /// False until the first CreateGrid, which then always sets the splitter distance. Later builds
    /// only let the splitter grow.
    /// </summary>
    private bool mGridCreated = false;
    /// <summary>
    /// Created by Initialise3D; while it is null no background is drawn.
    /// </summary>
    private Background mBackground = null;

    /// <summary>
    /// Decides whether the draw event renders the piece and labels or only the prompt text. It is
    /// true only while face, side and span are all known.
    /// </summary>
    bool mCopeSelected = false;

    private DiagramViewMode mDiagramViewMode = DiagramViewMode.UNKNOWN;
    /// <summary>
    /// Name of the grid variable that has focus, or empty. Its label is drawn highlighted at full
    /// alpha, and while the name is non-empty every other label is culled.
    /// </summary>
    private string mEditVariableName = "";
    /// <summary>
    /// The cope last focused by SetDiagramFocus, kept so SetDiagramViewMode can refocus on it. A
    /// side other than Unknown also tells SetDiagramFocus that a view was already set, which makes
    /// later camera moves animated.
    /// </summary>
    private CopeSide mDiagramViewCopeSide = CopeSide.Unknown;
    private FaceType mDiagramViewFaceType = FaceType.Unknown;
    private CopeSpan mDiagramViewCopeSpan = CopeSpan.Unknown;
    private int mDiagramViewCopeUID = -1;
    /// <summary>
    /// World box the camera fits: the uncut piece bounds narrowed along Z to the cope and padded in
    /// X and Y by the label margin.
    /// </summary>
    private TALLENEX.Shared.Geometry.Box mDiagramViewBounds;
    /// <summary>
    /// Values from before the latest SetDiagramFocus call, saved even when that call returns early.
    /// </summary>
    private TALLENEX.Shared.Geometry.Box mDiagramViewBoundsPrevious;
    /// <summary>
    /// Standard view the camera is set to. SetDiagramFocus recomputes it in ISO and PLAN modes; in
    /// USER mode the last value stays.
    /// </summary>
    private TALLENEX.Shared.Graphics3D.Camera.StandardView
        mDiagramStandardView = Shared.Graphics3D.Camera.StandardView.Iso,
        mDiagramStandardViewPrevious = Shared.Graphics3D.Camera.StandardView.Iso;
    /// <summary>
    /// Prefix characters for grid labels and diagram text. GetVarNameFromGridRow depends on each
    /// label being one such character followed by the name.
    /// </summary>
    private char mUnicodeLengthSymbol = '↔'; // unicode 2194  
    private char mUnicodeAngleSymbol = '∡'; // unicode 2221
    private char mUnicodeRadiusSymbol = '∪'; // unicode 222A is a curve
    private char[] mUnicodeCircledNummberSymbols = { '⑩', '①', '②', '③', '④', '⑤', '⑥', '⑦', '⑧', '⑨' };
    /// <summary>
    /// Batch settings for the batch group. They are edited through BatchOperationForm and run
    /// against the current piece view.
    /// </summary>
    private BatchOperation mBatchOperation = new BatchOperation();

    /// <summary>
    /// Builds the designer layout, then the 3D view, then installs the rotate tool and hooks the
    /// mouse and pick handlers on that view.
    /// </summary>
    public CopeEditControl()
    {
      InitializeComponent();

      CreateView3DControl();
      {
        CAM3DView.SelectUserTool(new TALLENEX.Shared.Graphics3D.RotateTool(CAM3DView));
        CAM3DView.MouseMove += CAM3DView_MouseMove;
        CAM3DView.MouseDown += CAM3DView_MouseDown;
        CAM3DView.PickDrawEvent += CAM3DView_PickDrawEvent;
        CAM3DView.PickResultEvent += CAM3DView_PickResultEvent;
      }
    }

    /// <summary>
    /// Wires the combo and grid events, hides the rathole box, sets the batch feature and fills the
    /// panel once through UpdateSelectedObject.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // ValueChanged has an empty handler. Pattern changes go through this commit event into
      // ApplyPatternFromID.
      mCopeTypeComboEditor.SelectionChangeCommitted += this.OnUserSelectedPatternFromDropDownMenu;
      // Cell activation and focus loss set and clear the highlighted variable name. Leaving edit
      // mode commits the typed value to the cope.
      mUltraGrid.AfterCellActivate += this.OnUserFocusedOnGridVariable;
      mUltraGrid.LostFocus += this.OnUserLostFocusOnGridVariable;
      mUltraGrid.AfterExitEditMode += this.OnUserExitEditVariableMode;

      mCopeTypeComboEditor.Enabled = true;

      // make invisible until we know we have a rathole or notch pattern
      mRatholeNotch.Visible = false;

      mRatholeNotch.Text = CamViewerStrings.CopeSquareNotchRathole;
      mRatholeNotch.ForeColor = Color.Blue;

      // The default batch operation targets the Cuts feature type. The edit form may replace the
      // whole object later.
      mBatchOperation.Feature = FeatureType.Cuts;

      // Fills combo, grid and camera for whatever cope is selected now. With no CamControl or
      // piece view it only invalidates the 3D view.
      this.UpdateSelectedObject();

      // set the return key to be treated as a return
      GridKeyActionMapping gridKeyActionMappingReturn = new GridKeyActionMapping(Keys.Return, UltraGridAction.ExitEditMode, 0, UltraGridState.InEdit, Infragistics.Win.SpecialKeys.Alt | Infragistics.Win.SpecialKeys.Ctrl | Infragistics.Win.SpecialKeys.Shift, 0);
      mUltraGrid.KeyActionMappings.Add(gridKeyActionMappingReturn);

      gridKeyActionMappingReturn = new GridKeyActionMapping(Keys.Return, UltraGridAction.ExitEditMode, 0, UltraGridState.InEdit, Infragistics.Win.SpecialKeys.Alt | Infragistics.Win.SpecialKeys.Ctrl | Infragistics.Win.SpecialKeys.Shift, 0);
      mUltraGrid.KeyActionMappings.Add(gridKeyActionMappingReturn);
    }

    /// <summary>
    /// Clears the cope selection on the piece and marks nothing selected, so the next draw shows
    /// the prompt text instead of the diagram.
    /// </summary>
    public void ClearSelection()
    {
      CamControl.PieceView.Cope.ClearSelection();
      mCopeSelected = false;
    }

    /* This function gathers data from the Cope object and feeds it into
     * the ultraGrid object */

    void CreateGrid()
    {
      // Rebuilds the table from the three variable maps in span, radius, angle order, each label
      // being its symbol followed by the name. The value cells stay empty here and are filled by
      // SetGridValuesFromCope at the end.
      Cope cope = mCamControl.PieceView.Cope;
      CopeParameters parameters = cope.SelectedParameters;
      CopePattern pattern = cope.SelectedPattern;
      Dictionary<string, double> spanVars, radiusVars, angleVars;
      GetEditableVariablesInSelectedCope(out spanVars, out radiusVars, out angleVars);

      // Add columns
      _mDataTable = new DataTable("Edit Cope Properties");

      // Column order matters: cell 0 is the label and cell 1 the value, and the rest of the class
      // reaches cells by index.
      _mDataTable.Columns.Add(PropertyColumn, typeof(string));
      _mDataTable.Columns.Add(ValueColumn, typeof(double));

      foreach (KeyValuePair<string, double> kvp in spanVars)
      {
        DataRow dr = _mDataTable.NewRow();
        dr[0] = (mUnicodeLengthSymbol + kvp.Key);
        _mDataTable.Rows.Add(dr);
      }
      foreach (KeyValuePair<string, double> kvp in radiusVars)
      {
        DataRow dr = _mDataTable.NewRow();
        dr[0] = (mUnicodeRadiusSymbol + kvp.Key);
        _mDataTable.Rows.Add(dr);
      }
      foreach (KeyValuePair<string, double> kvp in angleVars)
      {
        DataRow dr = _mDataTable.NewRow();
        dr[0] = (mUnicodeAngleSymbol + kvp.Key);
        _mDataTable.Rows.Add(dr);
      }

      /* Link the UltraGrid to the data that it's supposed to display */
      mUltraGrid.DataSource = _mDataTable;

      /* Make any other needed changes to the data */
      int currRow = 1;

      // Tab skips both columns at band level. The loop below turns tab stop back on for value
      // cells only.
      mUltraGrid.DisplayLayout.Bands[0].Columns[0].TabStop = false;
      mUltraGrid.DisplayLayout.Bands[0].Columns[1].TabStop = false;
      // Labels become read-only plain text and values become double editors, which are locked when
      // the pattern is read-only. currRow sums row heights starting from 1, e.g. four 20-pixel
      // rows give 81.
      for (int i = 0; i < mUltraGrid.Rows.Count; ++i)
      {
        mUltraGrid.Rows[i].Cells[0].Activation = Activation.NoEdit;
        mUltraGrid.Rows[i].Cells[0].CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.PlainText;
        mUltraGrid.Rows[i].Cells[0].TabStop = Infragistics.Win.DefaultableBoolean.False;

        if (pattern.HasFlag(CopePattern.Flags.ReadOnly))
          mUltraGrid.Rows[i].Cells[1].Activation = Activation.NoEdit;
        mUltraGrid.Rows[i].Cells[1].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Double;
        mUltraGrid.Rows[i].Cells[1].TabStop = Infragistics.Win.DefaultableBoolean.True;
        mUltraGrid.Rows[i].Appearance.ForeColor = TALLENEX.Applications.Cam.Palette.Selected;
        currRow = currRow + mUltraGrid.Rows[0].Height;
      }
      mUltraGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;


      // The rathole box docks at the bottom of the same panel, so its height joins the sum; 81
      // plus 24 gives 105.
      if (mRatholeNotch.Visible)
        currRow += mRatholeNotch.Height;


      // The first build always sets the splitter. Later builds only grow it, so a cope with fewer
      // variables keeps the larger grid area.
      if (!mGridCreated || currRow > splitContainer1.SplitterDistance)
        splitContainer1.SplitterDistance = currRow;

      // Fills the value cells by matching each row's label name against the same variable maps.
      SetGridValuesFromCope();

      mGridCreated = true;
    }

    /// <summary>
    /// Names of the two table columns, used when the table is built; everywhere else cells are
    /// reached by index.
    /// </summary>
    static readonly string PropertyColumn = "Property";
    static readonly string ValueColumn = "Value";

    // This function returns the variables in the selected cope, excluding hidden
    // variables, split into span, radius and angle variables.
    void GetEditableVariablesInSelectedCope(out Dictionary<string, double> spanVars, out Dictionary<string, double> radiusVars, out Dictionary<string, double> angleVars)
    {
      // The three maps come back empty when there is no piece view, no selected parameters or no
      // pattern. Otherwise each non-hidden variable pattern is looked up by name and sorted by its
      // primary edge component. Linear vectors, bevel depths and mid origin are spans, and arc
      // radius is a radius. Everything else, bevel angles included, counts as an angle.
      // Dictionary.Add throws if a name repeats within one map.
      spanVars = new Dictionary<string, double>();
      radiusVars = new Dictionary<string, double>();
      angleVars = new Dictionary<string, double>();

      if (mCamControl.PieceView != null && mCamControl.PieceView.Cope.SelectedParameters != null)
      {
        Cope cope = mCamControl.PieceView.Cope;
        CopeParameters parameters = cope.SelectedParameters;
        CopePattern pattern = cope.SelectedPattern;

        if (pattern != null && parameters != null)
        {
          foreach (CopeVariablePattern copeVarPattern in pattern.VariablePatterns.Values)
          {
            if (!copeVarPattern.Hidden)
            {
              CopeVariable copeVar = parameters.Variables[copeVarPattern.Name];
              CopeEdgeComponent.Component componentType = copeVar.PrimaryEdgeComponent.ComponentType;
              if (componentType == CopeEdgeComponent.Component.LineXVector ||
                  componentType == CopeEdgeComponent.Component.LineYVector ||
                  componentType == CopeEdgeComponent.Component.BevelDepthA ||
                  componentType == CopeEdgeComponent.Component.BevelDepthB ||
                  componentType == CopeEdgeComponent.Component.MidOrigin)
              {
                spanVars.Add(copeVar.Name, copeVar.Value);
              }
              else if (componentType == CopeEdgeComponent.Component.ArcRadius)
              {
                radiusVars.Add(copeVar.Name, copeVar.Value);
              }
              else
              {
                angleVars.Add(copeVar.Name, copeVar.Value);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Syncs the whole panel with the piece view's current selection. With hasEditedCopeVariable
    /// true it follows a grid edit: the camera keeps its direction and only refits unless the user
    /// has taken the camera, and the grid is not rebuilt. Otherwise a USER or UNKNOWN mode is reset
    /// to ISO, the camera is re-aimed, and CreateGrid runs.
    /// </summary>
    public void UpdateSelectedObject(bool hasEditedCopeVariable = false)
    {
      if (mCamControl != null && mCamControl.PieceView != null)
      {
        FaceType selectedFace = mCamControl.PieceView.Cope.SelectedFace;
        CopeSpan selectedSpan = mCamControl.PieceView.Cope.SelectedSpan;
        CopeSide selectedSide = mCamControl.PieceView.Cope.SelectedSide;
        CopePattern selectedPattern = mCamControl.PieceView.Cope.SelectedPattern;
        // -1 stands for no selected parameters; SetDiagramFocus then skips the UID lookup.
        int selectedUID = mCamControl.PieceView.Cope.SelectedParameters == null ? -1 : mCamControl.PieceView.Cope.SelectedParameters.UID;

        // Setting Checked can raise the box's CheckStateChanged handler. That handler acts only
        // when the box disagrees with whether the pattern ID contains Rathole.
        if (selectedPattern != null && selectedPattern.IsNotchSquarePattern())
        {
          mRatholeNotch.Checked = selectedPattern.IsNotchSquareRatholePattern();

        }


        // A cope counts as selected only when face, side and span are all known.
        if (selectedFace != FaceType.Unknown && selectedSide != CopeSide.Unknown && selectedSpan != CopeSpan.Unknown)
        {
          mCopeSelected = true;

          if (hasEditedCopeVariable)
          {
            if (mDiagramViewMode != DiagramViewMode.USER)
              SetDiagramFocus(false, selectedSide, selectedFace, selectedSpan, selectedUID);
          }
          else
          {
            if (mDiagramViewMode != DiagramViewMode.ISO && mDiagramViewMode != DiagramViewMode.PLAN)
              SetDiagramViewMode(DiagramViewMode.ISO);

            SetDiagramFocus(true, selectedSide, selectedFace, selectedSpan, selectedUID);
          }
        }
        else
          mCopeSelected = false;

        mView3DGroupBox.Text = CamViewerStrings.ViewCaption;

        mBatchActionEditButton.Text = CamViewerStrings.EditBatchOperationCaption;
        mBatchActionRunButton.Text = CamViewerStrings.RunBatchOperationCaption;
        UpdateBatchOperationTextFromBatchOperation();

        // isRathole decides which square-notch variant may appear in the pattern list below. With
        // no pattern it stays false.
        bool isRathole = false;
        if (selectedPattern != null)
        {
          bool isNotch = selectedPattern.IsNotchSquarePattern();
          isRathole = selectedPattern.IsNotchSquareRatholePattern();
        }

        mCopeTypeComboEditor.Items.Clear();
        // A pattern is offered only if it is editable, fits the piece's shape, side, face and
        // span, and has the selected face among its coping axes. For square notches only the
        // variant matching the current rathole state is listed, so switching between the two goes
        // through the check box.
        if (selectedFace != FaceType.Unknown && selectedSpan != CopeSpan.Unknown && mCamControl != null && mCamControl.PieceView != null)
        {
          foreach (CopePattern pattern in CopeLibrary.AllPatterns.Values)
          {
            if (!pattern.HasFlag(CopePattern.Flags.ReadOnly) &&
                pattern.SupportsShapeType(mCamControl.PieceView.ShapeType) &&
                pattern.SupportsCopeSide(selectedSide) &&
                pattern.ImplementsFaceAndSpan(selectedFace, selectedSpan, false) &&
                pattern.CopingAxes.Contains(selectedFace))
            {
              bool addToList = true;
              if (pattern.IsNotchSquarePattern())
                addToList = pattern.IsNotchSquareRatholePattern() == isRathole;

              if (addToList)
                mCopeTypeComboEditor.Items.Add(pattern.ID, pattern.DisplayName);
            }
          }
        }

        /* We can't guarentee if we will recieve the list in alphabetical order so we
         * will simply sort the list */
        mCopeTypeComboEditor.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;

        // Stays -1 when the current pattern is absent from the list, e.g. a read-only pattern, so
        // the combo shows no selection.
        int selectedIndex = -1;

        if (mCamControl.PieceView != null && mCamControl.PieceView.Cope.SelectedParameters != null && selectedPattern != null)
        {
          /* Set the selected value of the combo box to match the value in the current cope */
          for (int i = 0; i < mCopeTypeComboEditor.Items.Count; ++i)
          {
            // Items carry the pattern ID as data and the display name as text, so matching is by
            // ID.
            if (mCopeTypeComboEditor.Items[i].DataValue as string == selectedPattern.ID)
            {
              selectedIndex = i;
              break;
            }
          }
        }

        mCopeTypeComboEditor.SelectedIndex = selectedIndex;

        // The rathole box is shown only for square-notch patterns that the library knows.
        if (selectedPattern != null)
          if (CopeLibrary.Pattern(selectedPattern.ID) != null)
            mRatholeNotch.Visible = (CopeLibrary.Pattern(selectedPattern.ID).IsNotchSquarePattern());

        // After a grid edit the rows are kept; the caller has already refreshed their values.
        if (!hasEditedCopeVariable)
          CreateGrid();

      }
      // Requests a redraw in every case, with or without a piece view.
      Invalidate3DView();
    }

    /* This simply fills in the value of the entire grid using the cope
     * variable map */

    public void SetGridValuesFromCope()
    {
      // Rows are matched by the name parsed from their label, so rows and maps may be in any
      // order. A row whose name is in none of the maps keeps its old value.
      Dictionary<string, double> spanVars, radiusVars, angleVars;
      GetEditableVariablesInSelectedCope(out spanVars, out radiusVars, out angleVars);

      for (int i = 0; i < mUltraGrid.Rows.Count; ++i)
      {
        string varName = GetVarNameFromGridRow(mUltraGrid.Rows[i]);
        if (spanVars.ContainsKey(varName))
          mUltraGrid.Rows[i].Cells[1].Value = spanVars[varName];
        else if (radiusVars.ContainsKey(varName))
          mUltraGrid.Rows[i].Cells[1].Value = radiusVars[varName];
        else if (angleVars.ContainsKey(varName))
          mUltraGrid.Rows[i].Cells[1].Value = angleVars[varName];
      }
    }

    /// <summary>
    /// Returns the single character at index 1 of the label, the one after the symbol prefix, as
    /// the variable name; e.g. "↔A" gives "A". It returns null when the label cell holds no string.
    /// </summary>
    string GetVarNameFromGridRow(UltraGridRow row)
    {
      string varName = null;
      string label = row.Cells[0].Value as string;
      if (label != null)
      {
        varName = label[1].ToString();
      }
      return varName;
    }

    /// <summary>
    /// Applies the picked pattern to the selected cope as a user edit, refreshing this panel, the
    /// properties panel and the piece's copes. Nothing happens without a CamControl or piece view.
    /// </summary>
    private void OnUserSelectedPatternFromDropDownMenu(object sender, EventArgs e)
    {
      if (mCamControl != null)
      {
        PieceView pieceView = mCamControl.PieceView;
        if (pieceView != null)
        {
          Cope cope = pieceView.Cope;

          string patternID = (string)mCopeTypeComboEditor.SelectedItem.DataValue;
          this.ApplyPatternFromID(patternID, true);
        }
      }
    }

    /// <summary>
    /// Clearing the name brings every label back and drops the highlight on the next draw.
    /// </summary>
    private void OnUserLostFocusOnGridVariable(object sender, EventArgs e)
    {
      mEditVariableName = "";
      Invalidate3DView();
    }

    /// <summary>
    /// Records the active row's variable so the next draw highlights its label and hides the
    /// others.
    /// </summary>
    private void OnUserFocusedOnGridVariable(object sender, EventArgs e)
    {
      UltraGridRow row = mUltraGrid.ActiveRow;
      PieceView pieceView = mCamControl.PieceView;
      if (row != null && pieceView != null)
      {
        string varName = GetVarNameFromGridRow(row);
        if (varName != null)
          mEditVariableName = varName;
      }
      Invalidate3DView();
    }


    /// <summary>
    /// Commits the edited cell to the cope. The text is parsed, and any parse failure becomes NaN
    /// and drops the edit; e.g. "12.5" is applied and "abc" is ignored. A valid value is set on the
    /// selected parameters and resolved, and copes are refreshed only if ResolveEdits returns true.
    /// The grid is reloaded either way, so it shows what the cope now holds.
    /// </summary>
    private void OnUserExitEditVariableMode(object sender, EventArgs e)
    {
      mEditVariableName = "";

      UltraGridCell cell = mUltraGrid.ActiveCell;
      PieceView pieceView = mCamControl.PieceView;
      if (cell != null && pieceView != null)
      {
        string varName = GetVarNameFromGridRow(cell.Row);
        if (varName != null)
        {
          Cope cope = pieceView.Cope;

          /* Retreive the new value from the cell */
          string cellValueAsString = cell.Value.ToString();
          double numericValue;
          try
          {
            // double.Parse without a format provider uses the current culture, so the decimal
            // separator follows the user's settings.
            numericValue = double.Parse(cellValueAsString);
          }
          catch (Exception)
          {
            numericValue = double.NaN;
          }

          if (!double.IsNaN(numericValue))
          {
            /* Put the new value into the current cope */

            cope.PrepareToEdit();
            cope.SetVariable(cope.SelectedParameters, varName, numericValue);
            if (cope.ResolveEdits(true))
              pieceView.RefreshCopes(mCamControl);

            /* We successfuly changed the cope we are currently editiging - so reload */
            /* This will update cope with error checking if any of the values from */
            /* the grid break it */
            mCamControl.CamPropertiesControl.UpdateSelectedObject();
            SetGridValuesFromCope();
          }

          // Passing true keeps the grid rows and the camera direction, refitting only the bounds.
          UpdateSelectedObject(true);
        }
      }
      Invalidate3DView();
    }

    /// <summary>
    /// Creates the 3D view once, using the render API stored in settings. On failure it shows the
    /// error, leaves CAM3DView null and returns false. On success it docks the view in the lower
    /// panel, hooks the draw and idle events and turns the two view check boxes into toggle buttons
    /// labelled isometric and plan.
    /// </summary>
    bool CreateView3DControl()
    {
      bool result = true;
      if (CAM3DView == null)
      {
        try
        {
          CAM3DView = new View3DControl((RenderAPI)TALLENEX.Applications.Cam.Properties.Settings.Default.RenderAPI, false);
        }
        catch (Exception e)
        {
          MessageBox.Show(e.Message, "Failed to create 3D view.",
                          MessageBoxButtons.OK, MessageBoxIcon.Error);

          CAM3DView = null;
          result = false;
        }

        if (CAM3DView != null)
        {
          // Docked to fill the same panel as the group boxes. The draw event later sends the view
          // to the back so the toggle buttons stay on top.
          splitContainer1.Panel2.Controls.Add(CAM3DView);

          Render.CurrentDrawMode = Render.DrawMode.API;
          CAM3DView.Name = "CAM3DView";
          CAM3DView.DrawEvent += this.CAM3DView_DrawEvent;
          CAM3DView.IdleEvent += this.CAM3DView_IdleEvent;
          CAM3DView.BackColor = Color.DarkBlue;
          CAM3DView.DrawFullDetailAfterDelay = true;
          CAM3DView.DrawLogo = false;
          CAM3DView.MouseHoverEnabled = false;
          CAM3DView.MouseHoverTime = 400;
          CAM3DView.Dock = System.Windows.Forms.DockStyle.Fill;
          CAM3DView.EnableViewCube = false;

          checkBox1.Appearance = Appearance.Button;
          checkBox2.Appearance = Appearance.Button;

          // These handlers switch mode only when a box becomes checked, so unchecking one does
          // nothing on its own.
          checkBox1.CheckedChanged += checkBox1_CheckedChanged;
          checkBox2.CheckedChanged += checkBox2_CheckedChanged;

          checkBox1.Text = CamViewerStrings.CamDiagramViewIsometric;
          checkBox2.Text = CamViewerStrings.CamDiagramViewPlan;
        }
      }

      return result;
    }



    /// <summary>
    /// Requests a repaint; all drawing happens in CAM3DView_DrawEvent.
    /// </summary>
    internal void Invalidate3DView()
    {
      CAM3DView.Invalidate();
    }

    /// <summary>
    /// No idle work is done; the default result is returned each time.
    /// </summary>
    View3DControl.IdleResult CAM3DView_IdleEvent(View3DControl view3DControl)
    {
      return View3DControl.IdleResult.Default;
    }

    /// <summary>
    /// Renders one frame, keeping the 3D view behind the two toggle buttons. The first frame with a
    /// piece view runs Initialise3D, and before that every frame fails. With no cope selected only
    /// a prompt is drawn. Otherwise the uncut box, the lit solids, the scribes and the labels are
    /// drawn in that order, so the labels sit on top. Any exception fails the frame instead of
    /// escaping the paint.
    /// </summary>
    View3DControl.DrawResult CAM3DView_DrawEvent(View3DControl view3DControl)
    {
      CAM3DView.SendToBack();

      this.checkBox1.BringToFront();
      this.checkBox2.BringToFront();

      Render.EffectsManager.Stop();

      if (!m3DInitialised)
      {
        if (mCamControl.PieceView == null)
          return View3DControl.DrawResult.Failed;

        Initialise3D(view3DControl);
      }
      try
      {
        Render.Impl.ResetRenderStates();


        if (mBackground != null)      // Draw background.
          mBackground.Draw(view3DControl);


        if (!mCopeSelected)
        {
          Render.Impl.SetColor(Color.Black);
          Render.Impl.PushScreenSpace(false);
          Render.Impl.DrawText(Vector2.Zero, "<--" + CamViewerStrings.CopeSelectFaceCaption,
                               TALLENEX.Shared.Graphics3D.Render.TextType.AntiAliased,
                               TALLENEX.Shared.Graphics3D.FontManager.HorizontalAlignment.Centre,
                               TALLENEX.Shared.Graphics3D.FontManager.VerticalAlignment.Middle);
          Render.Impl.PopScreenSpace();
        }
        else
        {
          DrawUncutSolidBounds(PieceTransformations.StandardPieceRotation);

          // PushActiveProgram returns null when the diagram program is unavailable. The solids
          // then draw without it and nothing is popped.
          bool enabled = (Render.EffectsManager.PushActiveProgram(Shared.Graphics3D.EffectsManager.ProgramId.Diagram) != null);

          Render.Impl.SetLightingEnabled(true);
          Render.Impl.ApplyMaterial(null, 1, null, Color.FromArgb(255, 255, 255), 0);
          Render.Impl.ApplyLightingRig(mLightingRig, Color.FromArgb(255, 255, 255));

          CamSolids camSolids = mCamControl.SolidUpdater;
          if (camSolids != null)
          {
            DrawFaceSolids(PieceTransformations.StandardPieceRotation);
          }
          if (enabled)
          {
            Render.EffectsManager.PopActiveProgram();
          }

          DrawScribes(PieceTransformations.StandardPieceRotation);

          // Labels draw inside a pushed matrix, so any transform they set is dropped afterwards.
          Render.Impl.PushMatrix();
          DrawDiagramLabels();
          Render.Impl.PopMatrix();
        }
        Render.Impl.ResetRenderStates();

        return View3DControl.DrawResult.RenderedToDoubleBuffer;
      }
      catch
      {
        return View3DControl.DrawResult.Failed;
      }
    }

    /// <summary>
    /// One-time setup: white background, API draw mode, the view shown in front, a default focus
    /// and the lights. The flag is set last, so a throw part-way leaves setup to be retried on the
    /// next draw.
    /// </summary>
    private void Initialise3D(View3DControl view3DControl)
    {
      mBackground = new SolidBackground(Color.White);

      Render.CurrentDrawMode = Render.DrawMode.API;

      CAM3DView.BringToFront();
      CAM3DView.Visible = true;

      // Default focus is the top span of the left bottom flange with no UID. UpdateSelectedObject
      // refocuses once a real cope is chosen.
      SetDiagramFocus(true, CopeSide.Left, FaceType.BotFlange, CopeSpan.Top, -1);
      InitLightingRig();

      Render.Impl.SetAmbientLight(Color.FromArgb(255, 255, 255));

      m3DInitialised = true;      // Do this at the end to ensure it really was done.
    }

    private void CAM3DView_MouseMove(object sender, MouseEventArgs e)
    {
    }

    /// <summary>
    /// Picks under the cursor and hands the camera to the user. Window coordinates run downwards,
    /// so Y is flipped against the client height; e.g. a click at 30 in a 400-pixel view becomes
    /// 370. The pick area is 15 by 15 pixels and redraws the face solids.
    /// </summary>
    private void CAM3DView_MouseDown(object sender, MouseEventArgs e)
    {
      /* Convert the screen position into an opengl notation */
      Point pos = new Point(e.X, e.Y);
      pos.Y = CAM3DView.ClientRectangle.Height - pos.Y;

      Vector2 pickSize = new Vector2(15.0, 15.0);
      CAM3DView.CustomPick(new Vector2(pos.X, pos.Y), pickSize, CAM3DView_PickDrawEvent, CAM3DView_PickResultEvent);

      // unselect the check buttons
      mDiagramViewMode = DiagramViewMode.USER;

      // Both boxes are unchecked and made clickable again, so either one can restore a preset
      // view.
      checkBox1.AutoCheck = true;
      checkBox2.AutoCheck = true;
      checkBox1.Checked = false;
      checkBox2.Checked = false;
    }

    /// <summary>
    /// Pick pass: draws only the face solids, each named by its face type in DrawFaceSolids.
    /// </summary>
    private void CAM3DView_PickDrawEvent()
    {
      CamSolids camSolids = mCamControl.SolidUpdater;
      if (camSolids != null)
      {
        DrawFaceSolids(PieceTransformations.StandardPieceRotation);
      }
    }

    /// <summary>
    /// Pick results arrive here and are ignored.
    /// </summary>
    private void CAM3DView_PickResultEvent(PickResultEventArgs eventArgs)
    {
    }



    /// <summary>
    /// Switches between ISO and PLAN and refocuses on the stored cope with a new view direction.
    /// The guard makes it a no-op for the current mode, which also ends the chain when setting
    /// Checked below fires the CheckedChanged handlers. The checked box gets AutoCheck false, so
    /// clicking it again cannot uncheck it, while the other stays clickable.
    /// </summary>
    private void SetDiagramViewMode(DiagramViewMode viewMode)
    {
      if (mDiagramViewMode != viewMode)
      {
        mDiagramViewMode = viewMode;

        if (mDiagramViewMode == DiagramViewMode.ISO)
        {
          checkBox1.Checked = true;
          checkBox1.AutoCheck = false;

          checkBox2.AutoCheck = true;
        }
        else if (mDiagramViewMode == DiagramViewMode.PLAN)
        {
          checkBox2.Checked = true;
          checkBox1.AutoCheck = true;

          checkBox2.AutoCheck = false;
        }
        // Check states are also set directly, so the box of the mode being left ends up unchecked.
        checkBox1.CheckState = (mDiagramViewMode == DiagramViewMode.ISO ? CheckState.Checked : CheckState.Unchecked);
        checkBox2.CheckState = (mDiagramViewMode == DiagramViewMode.ISO ? CheckState.Unchecked : CheckState.Checked);

        SetDiagramFocus(true, mDiagramViewCopeSide, mDiagramViewFaceType, mDiagramViewCopeSpan, mDiagramViewCopeUID);
      }
    }

    /// <summary>
    /// Works out the camera view and the bounds for one cope, then moves the camera. It does
    /// nothing unless a piece view, solids and a profile for the cope all exist. The face, side,
    /// span and UID are stored at the end so SetDiagramViewMode can refocus on the same cope later.
    /// </summary>
    private void SetDiagramFocus(bool updateCameraViewDirection, CopeSide copeSide, FaceType faceType, CopeSpan copeSpan, int selectedCopeUID)
    {
      // Previous bounds and view are saved first, before any early return.
      mDiagramViewBoundsPrevious = mDiagramViewBounds;
      mDiagramStandardViewPrevious = mDiagramStandardView;

      PieceView pieceView = mCamControl.PieceView;
      if (pieceView != null)
      {
        CamSolids camSolids = mCamControl.SolidUpdater;
        if (camSolids != null)
        {
          // Adjust things
          string dstvShapeCode;
          // Sections whose DSTV shape code is L or U count as asymmetric about X, which mirrors
          // the side used below.
          DstvUtility.ConvertToDSTVShapeCode(pieceView.OriginalPiece.Section.Shape, out dstvShapeCode);
          bool pieceAsymetricAboutX = (dstvShapeCode == "L" || dstvShapeCode == "U");
          // adjustedCopeSide picks the end to look at. Top and bottom sides map to Right on
          // asymmetric sections and Left otherwise. Left and right sides are swapped on asymmetric
          // sections and kept on the others; e.g. a Left cope on an L section is treated as Right.
          CopeSide adjustedCopeSide = (Cope.TopBotSides.Contains(copeSide))
                                    ? (pieceAsymetricAboutX ? CopeSide.Right : CopeSide.Left)
                                    : (pieceAsymetricAboutX)
                                                    ? (copeSide == CopeSide.Left) ? CopeSide.Right : CopeSide.Left
                                                    : copeSide;

          // PLAN looks straight at the face: web front from above, web rear from below, bottom
          // flange from behind, and any other face from the front.
          if (mDiagramViewMode == DiagramViewMode.PLAN)
          {
            if (faceType == FaceType.WebFront)
              mDiagramStandardView = Shared.Graphics3D.Camera.StandardView.Above;
            else if (faceType == FaceType.WebRear)
              mDiagramStandardView = Shared.Graphics3D.Camera.StandardView.Below;
            else if (faceType == FaceType.BotFlange)
              mDiagramStandardView = Shared.Graphics3D.Camera.StandardView.Behind;
            else
              mDiagramStandardView = Shared.Graphics3D.Camera.StandardView.Front;
          }
          else if (mDiagramViewMode == DiagramViewMode.ISO)
          {
            // ISO takes a profile-space direction of (0,-1,1) for bottom spans or bottom profile
            // sides, and (0,1,1) otherwise. It turns that into world space and picks the iso
            // corner from the signs of Z and X. The Left end uses the bottom isos; e.g. a world
            // direction with Z > 0 and X < 0 gives RearBottomLeftIso. When Z is exactly 0 the
            // previous view stays.
            if (adjustedCopeSide == CopeSide.Left)
            {
              Vector3 viewDirection = (Cope.LeftRightSides.Contains(copeSide))
                ? ((copeSpan == CopeSpan.Bot) ? new Vector3(0, -1, 1) : new Vector3(0, 1, 1))
                : (((Cope.CopeSideToProfileSide(faceType, copeSide) == ProfileSide.Bot) ? new Vector3(0, -1, 1) : new Vector3(0, 1, 1)));

              viewDirection = pieceView.SolidModel.TransformVectorProfile2DToWorld3D(faceType, viewDirection) * PieceTransformations.StandardPieceRotation;
              if (viewDirection.Z != 0)
              {
                if (viewDirection.Z > 0)
                  mDiagramStandardView = (viewDirection.X < 0) ? Shared.Graphics3D.Camera.StandardView.RearBottomLeftIso : Shared.Graphics3D.Camera.StandardView.RearBottomRightIso;
                else
                  mDiagramStandardView = (viewDirection.X < 0) ? Shared.Graphics3D.Camera.StandardView.FrontBottomLeftIso : Shared.Graphics3D.Camera.StandardView.FrontBottomRightIso;
              }
            }
            else
            {
              // Same direction rule as the Left branch, but choosing among the top iso views.
              Vector3 viewDirection2 = (Cope.LeftRightSides.Contains(copeSide))
                ? ((copeSpan == CopeSpan.Bot) ? new Vector3(0, -1, 1) : new Vector3(0, 1, 1))
                : (((Cope.CopeSideToProfileSide(faceType, copeSide) == ProfileSide.Bot) ? new Vector3(0, -1, 1) : new Vector3(0, 1, 1)));

              viewDirection2 = pieceView.SolidModel.TransformVectorProfile2DToWorld3D(faceType, viewDirection2) * PieceTransformations.StandardPieceRotation;
              if (viewDirection2.Z != 0)
              {
                if (viewDirection2.Z > 0)
                  mDiagramStandardView = (viewDirection2.X < 0) ? Shared.Graphics3D.Camera.StandardView.RearTopLeftIso : Shared.Graphics3D.Camera.StandardView.RearTopRightIso;
                else
                  mDiagramStandardView = (viewDirection2.X < 0) ? Shared.Graphics3D.Camera.StandardView.FrontTopLeftIso : Shared.Graphics3D.Camera.StandardView.FrontTopRightIso;
              }
            }
          }

          // The profile is looked up in order: by UID, then by side, face and span, then with a
          // Full span for Top and Bot. If all three lookups fail, there is no cope to focus on,
          // so the camera is not moved and the stored focus is kept.
          ProfileParameters profile = null;
          if (selectedCopeUID != -1)
          {
            CopeParameters copeParams = pieceView.Cope.GetParametersWithUID(selectedCopeUID);
            if (copeParams != null)
            {
              if (copeParams.ProfileParameters.ContainsKey(faceType))
                profile = copeParams.ProfileParameters[faceType];
            }
          }
          if (profile == null)
            profile = pieceView.Cope.GetParametersForFace(copeSide, faceType, copeSpan);

          if (profile == null)
          {
            if (copeSpan == CopeSpan.Top || copeSpan == CopeSpan.Bot)
              profile = pieceView.Cope.GetParametersForFace(copeSide, faceType, CopeSpan.Full);
          }
          if (profile == null)
            return;

          // The bounds cover every face profile of the found cope, not only the requested face.
          CopeParameters selectedCopeParameters = profile.CopeParameters;

          Vector2[] copeBounds = { Vector2.Zero, Vector2.Zero };

          // The first face with bounds seeds the box and later ones widen it; e.g. X 0..200 and X
          // 50..300 give X 0..300. Faces whose GetBounds fails are skipped, and if none succeed
          // the box stays at zero.
          bool firstBounds = true;
          Vector2[] bounds2d;
          foreach (ProfileParameters profileParameters in selectedCopeParameters.ProfileParameters.Values)
          {
            if (profileParameters.GetBounds(out bounds2d, false))
            {
              if (firstBounds)
              {
                copeBounds[0] = bounds2d[0];
                copeBounds[1] = bounds2d[1];
                firstBounds = false;
              }
              else
              {
                copeBounds[0].X = Math.Min(copeBounds[0].X, bounds2d[0].X);
                copeBounds[0].Y = Math.Min(copeBounds[0].Y, bounds2d[0].Y);

                copeBounds[1].X = Math.Max(copeBounds[1].X, bounds2d[1].X);
                copeBounds[1].Y = Math.Max(copeBounds[1].Y, bounds2d[1].Y);
              }
            }
          }

          // Adjust things

          double maxDistAway = 0.0;

          // The camera box starts from the uncut piece bounds, and only Z, along the length, is
          // narrowed to the cope.
          mDiagramViewBounds = pieceView.SolidModel.UnCutBounds;
          // For top and bottom sides the cope's X range sets Z directly, measured from the far end
          // on the Left and from zero otherwise. The margin here is the plain label distance.
          if (Cope.TopBotSides.Contains(copeSide))
          {
            if (adjustedCopeSide == CopeSide.Left)
            {
              mDiagramViewBounds.MinPoint = new Vector3(mDiagramViewBounds.MinPoint.X, mDiagramViewBounds.MinPoint.Y, mDiagramViewBounds.MaxPoint.Z - copeBounds[0].X);
              mDiagramViewBounds.MaxPoint = new Vector3(mDiagramViewBounds.MaxPoint.X, mDiagramViewBounds.MaxPoint.Y, mDiagramViewBounds.MaxPoint.Z - copeBounds[1].X);
            }
            else
            {
              mDiagramViewBounds.MinPoint = new Vector3(mDiagramViewBounds.MinPoint.X, mDiagramViewBounds.MinPoint.Y, copeBounds[0].X);
              mDiagramViewBounds.MaxPoint = new Vector3(mDiagramViewBounds.MaxPoint.X, mDiagramViewBounds.MaxPoint.Y, copeBounds[1].X);
            }
            maxDistAway = GetMaxDiagramLabelDistanceFromPiece();
          }
          else
          {
            // For left and right sides only the cope's width in X is used. The Left end keeps Z
            // from MaxZ minus that width, and the other end keeps Z up to the width; e.g. uncut Z
            // 0..6000 and cope X 50..350 give 5700..6000 on the Left. The margin is doubled here.
            double cutLength = Math.Abs(copeBounds[1].X - copeBounds[0].X);
            if (adjustedCopeSide == CopeSide.Left)
              mDiagramViewBounds.MinPoint = new Vector3(mDiagramViewBounds.MinPoint.X, mDiagramViewBounds.MinPoint.Y, mDiagramViewBounds.MaxPoint.Z - cutLength);
            else
              mDiagramViewBounds.MaxPoint = new Vector3(mDiagramViewBounds.MaxPoint.X, mDiagramViewBounds.MaxPoint.Y, cutLength);

            maxDistAway = GetMaxDiagramLabelDistanceFromPiece() * 2;
          }

          // Pads X and Y, not Z, by the margin so labels beside the piece stay in frame. A 300 by
          // 150 section gives a margin of 60, or 120 when doubled.
          mDiagramViewBounds.MinPoint -= new Vector3(maxDistAway, maxDistAway, 0);
          mDiagramViewBounds.MaxPoint += new Vector3(maxDistAway, maxDistAway, 0);

          // Animation is used only when a focus was stored before, so the very first focus snaps
          // the camera.
          bool previousViewSet = mDiagramViewCopeSide != CopeSide.Unknown;
          mDiagramViewCopeSide = copeSide;
          mDiagramViewFaceType = faceType;
          mDiagramViewCopeSpan = copeSpan;
          mDiagramViewCopeUID = selectedCopeUID;

          RefreshCamera(updateCameraViewDirection, previousViewSet);
        }
      }
    }

    /// <summary>
    /// Moves the camera onto mDiagramViewBounds. Without animation it reinitialises the camera on
    /// the rotated box and applies the standard view at once. With animation it records the current
    /// camera as a first keyframe and sets the target, either by fitting the box in the current
    /// direction or by applying the standard view. It records that as a second keyframe and plays
    /// one linear pass from time zero.
    /// </summary>
    void RefreshCamera(bool updateCameraViewDirection, bool animated)
    {
      if (CAM3DView != null)
      {
        if (!animated)
        {
          CAM3DView.InitializeCamera(mDiagramViewBounds.GetTransformedBox(PieceTransformations.StandardPieceRotation));
          CAM3DView.SetStandardView(mDiagramStandardView, animated);
        }
        else
        {
          if (CAM3DView.Camera != null)
          {
            CameraSetup tdSetup = CAM3DView.Camera.CameraSetup;          // Store things we don't want to change.

            CAM3DView.Camera.CameraPath.Loop = false;
            CAM3DView.Camera.CameraPath.SimpleLinearInterpolationBetweenKeyframes = true;
            CAM3DView.Camera.CameraPath.AutoDisableAtEnd = true;
            CAM3DView.Camera.CameraPath.ClearKeyFrames();

            CAM3DView.Camera.CameraPath.AddKeyFrame();      // Should add a copy of it's current position.

            // With updateCameraViewDirection false the direction is kept and only the fit changes,
            // which is what a grid edit asks for.
            if (!updateCameraViewDirection)
            {
              Shared.Geometry.Box box = mDiagramViewBounds.GetTransformedBox(PieceTransformations.StandardPieceRotation);
              CAM3DView.Camera.FitBox(box, false);
              CAM3DView.Camera.UpdateModelSize(box);
              CAM3DView.Camera.CameraPath.AddKeyFrame();
            }
            else
            {
              // Reinitialising moves the live camera, but the keyframe captured before it still
              // holds the old pose as the start of the animation.
              CAM3DView.InitializeCamera(mDiagramViewBounds.GetTransformedBox(PieceTransformations.StandardPieceRotation));
              CAM3DView.SetStandardView(mDiagramStandardView, false);

              CAM3DView.Camera.CameraPath.AddKeyFrame();
            }

            // Restore things we don't want to change.
            CAM3DView.Camera.CameraSetup = tdSetup;

            CAM3DView.Camera.CameraPath.AnimationSpeedModifier = 1;
            CAM3DView.Camera.CameraPath.Time = TimeSpan.Zero;
            CAM3DView.Camera.CameraPath.Enabled = true;
          }
        }
      }
    }

    /// <summary>
    /// Builds four directional lights, all with black specular: two at pitch 80 and -80 with
    /// opposite yaws, and two level ones with opposite yaws and a brighter diffuse. Any light the
    /// factory fails to create is left out.
    /// </summary>
    private void InitLightingRig()
    {
      mLightingRig.Clear();

      DirectionalLight light;

      light = Render.Factory.CreateDirectionalLight();
      if (light != null)
      {
        light.Pitch = 80;
        light.Yaw = 45;
        light.DiffuseColor = Color.FromArgb(255, 190, 190, 190);
        light.SpecularColor = Color.FromArgb(255, 0, 0, 0);
        mLightingRig.Add(light);
      }

      light = Render.Factory.CreateDirectionalLight();
      if (light != null)
      {
        light.Pitch = -80;
        light.Yaw = 225;
        light.DiffuseColor = Color.FromArgb(255, 190, 190, 190);
        light.SpecularColor = Color.FromArgb(255, 0, 0, 0);
        mLightingRig.Add(light);
      }

      light = Render.Factory.CreateDirectionalLight();
      if (light != null)
      {
        light.Pitch = 0;
        light.Yaw = -30;
        light.DiffuseColor = Color.FromArgb(255, 210, 210, 210);
        light.SpecularColor = Color.FromArgb(255, 0, 0, 0);
        mLightingRig.Add(light);
      }

      light = Render.Factory.CreateDirectionalLight();
      if (light != null)
      {
        light.Pitch = 0;
        light.Yaw = 150;
        light.DiffuseColor = Color.FromArgb(255, 210, 210, 210);
        light.SpecularColor = Color.FromArgb(255, 0, 0, 0);
        mLightingRig.Add(light);
      }
    }


    /// <summary>
    /// Returns a fifth of the larger of the section's depth and width, or 0 without a piece view;
    /// e.g. depth 300 and width 150 give 60. Label offsets and the camera margin are all derived
    /// from it.
    /// </summary>
    private double GetMaxDiagramLabelDistanceFromPiece()
    {
      double maxDistAway = 0;

      /* Get the Cope object */
      PieceView pieceView = mCamControl.PieceView;
      if (pieceView != null)
      {
        Vector3 copeSize = new Vector3(pieceView.OriginalPiece.Section.Depth,
          pieceView.OriginalPiece.Section.Width, pieceView.PieceLength);

        // Approximate calculations.
        Vector2 extentsXZ = new Vector2(copeSize.Z, copeSize.X);
        Vector2 extentsZY = new Vector2(copeSize.Z, copeSize.Y);

        maxDistAway = Math.Max(extentsXZ.Y, extentsZY.Y) * 0.2;
      }

      return maxDistAway;
    }

    /// <summary>
    /// Draws a dimension label for each non-hidden variable of the selected pattern, then one bevel
    /// diagram per bevelled edge in screen space. For each variable it chooses the face to attach
    /// to, a colour, and an alpha that fades with viewing angle. It then routes bevels, arc
    /// centres, linear spans and other values to their drawing helpers.
    /// </summary>
    private void DrawDiagramLabels()
    {
      /* Get the Cope object */
      PieceView pieceView = mCamControl.PieceView;

      string dstvShapeCode;
      DstvUtility.ConvertToDSTVShapeCode(pieceView.OriginalPiece.Section.Shape, out dstvShapeCode);

      if (pieceView != null && pieceView.Cope.SelectedParameters != null)
      {
        Cope cope = pieceView.Cope;
        CopeParameters parameters = cope.SelectedParameters;
        CopePattern pattern = cope.SelectedPattern;

        CopeSide selectedSide = cope.SelectedSide;
        FaceType selectedFaceType = cope.SelectedFace;
        FaceType neighbouringFaceType = FaceType.Unknown;

        if (selectedFaceType == FaceType.WebFront || selectedFaceType == FaceType.WebRear)
          neighbouringFaceType = (selectedFaceType == FaceType.WebFront) ? FaceType.BotFlange : FaceType.TopFlange;
        else
          neighbouringFaceType = (selectedFaceType == FaceType.BotFlange) ? FaceType.WebRear : FaceType.WebFront;

        bool selectedShareFace = pieceView.IsSharedFace(selectedFaceType);

        // the maximum distance that any label is away from the piece
        double maxDistAway = GetMaxDiagramLabelDistanceFromPiece();
        // Point labels sit at 80% of the label distance, e.g. 48 for a margin of 60.
        double attachedLabelDistance = maxDistAway * 0.8;

        // Sets the stipple pattern that later extension lines and bevel leaders use.
        Render.Impl.SetLineStipplePattern(1, 0x5F5F);

        if (pattern != null && parameters != null)
        {
          // The key in this map is the 2D edge from where the diagram label should latch onto
          var edgeToBevels = new Dictionary<Edge2D, Dictionary<CopeEdgeComponent.Component, CopeVariable>>();
          // Edges whose bevel label has already been drawn; a second bevel variable on the same
          // edge gets no label of its own.
          var rendedEdgesWithBevels = new List<Edge2D>();

          /* Draw a label for each visible variable in the pattern */
          foreach (CopeVariablePattern copeVarPattern in pattern.VariablePatterns.Values)
          {
            if (!copeVarPattern.Hidden)
            {
              // Labels draw unlit and translucent so the alpha fade shows. The state is restored
              // after each variable.
              Render.Impl.SetLightingEnabled(false);
              Render.Impl.SetLineWidth(1);
              Render.Impl.SetBlendMode(RenderConst.BlendMode.Translucent);
              
              CopeVariable copeVar;
              if (parameters.GetVariable(copeVarPattern.Name, out copeVar))
              {
                // The primary component determines which edges to highlight
                CopeEdgeComponent primaryCopeVarComponent = copeVar.PrimaryEdgeComponent;
                CopeEdgeComponent.Component componentType = primaryCopeVarComponent.ComponentType;
                bool variableDimensionsAreLinear = (componentType == CopeEdgeComponent.Component.LineXVector ||
                                                    componentType == CopeEdgeComponent.Component.LineYVector);
                bool variableDimensionsAreBevel = (componentType == CopeEdgeComponent.Component.BevelAngleA ||
                                                   componentType == CopeEdgeComponent.Component.BevelDepthA ||
                                                   componentType == CopeEdgeComponent.Component.BevelAngleB ||
                                                   componentType == CopeEdgeComponent.Component.BevelDepthB);
                bool variableDimensionsAreArcCenter = (componentType == CopeEdgeComponent.Component.MidOrigin);

                FaceType primaryAttachedFaceType = copeVar.Pattern.CopePattern.CopingAxes[0];
                // Each label is anchored to the first face the variable is associated with.
                FaceType assignedFaceType = copeVar.AllAssociatedFaces[0];

                FaceType attachedLabelToFace = assignedFaceType;
                {   // Test for other ways to attach the label.
                  FaceType otherLabelToFace = FaceType.Unknown;

                  // otherLabelToFace pairs each face with a neighbour: web front with bottom
                  // flange, web rear with top flange, bottom flange with web rear, and any other
                  // face with web front.
                  if (assignedFaceType == FaceType.WebFront || assignedFaceType == FaceType.WebRear)
                    otherLabelToFace = (assignedFaceType == FaceType.WebFront) ? FaceType.BotFlange : FaceType.TopFlange;
                  else
                    otherLabelToFace = (assignedFaceType == FaceType.BotFlange) ? FaceType.WebRear : FaceType.WebFront;

                  // Unknown unless the assigned face is shared with its neighbour.
                  FaceType otherVarFaceType = (pieceView.IsSharedFace(assignedFaceType)) ? otherLabelToFace : FaceType.Unknown;
                  // Labels whose face, shared partner or cut-through partner is the pattern's
                  // first coping axis use the selected colour, and others the partial colour. The
                  // edited variable's label uses the highlight colour.
                  bool showOnAttachedFace = assignedFaceType == primaryAttachedFaceType || otherVarFaceType == primaryAttachedFaceType || (pattern.ProfilePatterns[assignedFaceType].CutsThroughToOtherSide && otherLabelToFace == primaryAttachedFaceType);

                  Color labelColour = (showOnAttachedFace) ? Palette.Selected : Palette.PartialSelected;
                  if (mEditVariableName == copeVar.Name)
                    labelColour = Palette.HiLighted;

                  // When the face is shared or the profile cuts through, the label goes on
                  // whichever of the two faces has its origin nearer the camera.
                  bool pickBestFace = otherLabelToFace == otherVarFaceType || pattern.ProfilePatterns[assignedFaceType].CutsThroughToOtherSide;
                  if (pickBestFace)
                  {
                    ProfileView profileView = pieceView.GetProfileView(otherLabelToFace);
                    var profileSize = profileView.ProfileSize;

                    // Distances from the eye are taken after the standard piece rotation, the same
                    // one the solids are drawn with.
                    Vector3 camPos = this.CAM3DView.Camera.EyePosition;
                    Vector3 copeVarOriginPos = pieceView.SolidModel.TransformPosProfile2DToWorld3D(assignedFaceType, Vector2.Zero, 0);
                    Vector3 otherFaceOriginPos = pieceView.SolidModel.TransformPosProfile2DToWorld3D(otherLabelToFace, new Vector2(0, profileSize.Y), 0);

                    copeVarOriginPos = PieceTransformations.StandardPieceRotation * copeVarOriginPos;
                    otherFaceOriginPos = PieceTransformations.StandardPieceRotation * otherFaceOriginPos;

                    double distToCopeVarOriginFromCamera = (copeVarOriginPos - camPos).Length();
                    double distToOtherFaceOriginFromCamera = (otherFaceOriginPos - camPos).Length();

                    attachedLabelToFace = (distToOtherFaceOriginFromCamera < distToCopeVarOriginFromCamera) ? otherLabelToFace : assignedFaceType;
                  }
                  else
                    attachedLabelToFace = assignedFaceType;

                  // Labels fade as their face turns edge-on. camDot, the absolute value of zAxis %
                  // Forward, maps to alpha 0 below 0.2 and 255 above 0.5, and linearly between;
                  // e.g. 0.35 gives 0.5 and alpha 127. The variable being edited is always opaque.
                  byte alpha = 255;
                  if (mEditVariableName != copeVar.Name)
                  {
                    double minRange = 0.2;
                    double maxRange = 0.5;
                    Vector3 zAxis = pieceView.SolidModel.TransformVectorProfile2DToWorld3D(attachedLabelToFace, TALLENEX.Shared.Geometry.Vector3.ZAxis);
                    zAxis = PieceTransformations.StandardPieceRotation * zAxis;

                    double camDot = Math.Abs(zAxis % this.CAM3DView.Camera.Forward);

                    if (camDot < minRange)
                      camDot = 0;
                    else if (camDot > maxRange)
                      camDot = 1.0;
                    else
                      camDot = ((camDot - minRange) / (maxRange - minRange));

                    alpha = (byte)(camDot * 255);
                  }
                  labelColour = Color.FromArgb(alpha, labelColour);

                  Render.Impl.SetColor(labelColour);
                  // Bevel variables are grouped by the edge their primary component attaches to,
                  // for the diagrams drawn after the loop.
                  if (variableDimensionsAreBevel)
                  {
                    Edge2D attachedEdge = primaryCopeVarComponent.FindAssociatedEdge(false);
                    if (!edgeToBevels.ContainsKey(attachedEdge))
                      edgeToBevels.Add(attachedEdge, new Dictionary<CopeEdgeComponent.Component, CopeVariable>());
                    // add to dict of bevels dimension to a particular edge for a drawing later.
                    edgeToBevels[attachedEdge].Add(componentType,copeVar);

                    // A bevel label is skipped when it is invisible, when another variable is
                    // being edited, or when its edge already has one.
                    bool cullRender = (alpha == 0 || (mEditVariableName != "" && mEditVariableName != copeVar.Name) || rendedEdgesWithBevels.Contains(attachedEdge));
                    if (!cullRender)
                    {
                      // The number is the count of distinct bevelled edges met so far, so the
                      // first edge is 1 and the second 2.
                      string labelText = "[" +CamViewerStrings.BevelCaption + edgeToBevels.Count.ToString()+"]";
                      DrawLocationVariable(labelText, copeVar, componentType, attachedLabelDistance, 0.5, attachedLabelToFace, otherLabelToFace, labelColour);
                      rendedEdgesWithBevels.Add(attachedEdge);
                    }
                  }
                  else
                  {
                    // Other labels are culled on zero alpha, while another variable is being
                    // edited, or when a haunch cuts off the cope on either candidate face.
                    bool cullRender = (alpha == 0 || (mEditVariableName != "" && mEditVariableName != copeVar.Name));

                    /* We can just test the cut length to see if the cope is cut off by a haunch */
                    cullRender |= cope.IsCutOffByHaunch(attachedLabelToFace) || cope.IsCutOffByHaunch(otherLabelToFace);

                    if (!cullRender)
                    {
                      // Arc centres use half the label distance and linear spans the full
                      // distance. Radii and angles are point labels placed at the middle of their
                      // edge.
                      if (variableDimensionsAreArcCenter)
                      { // Arc centre
                        DrawSpanVariable(copeVar, componentType, maxDistAway * 0.5, attachedLabelToFace, otherLabelToFace, labelColour);
                      }
                      else
                      {
                        if (variableDimensionsAreLinear)
                          DrawSpanVariable(copeVar, componentType, maxDistAway, attachedLabelToFace, otherLabelToFace, labelColour);
                        else
                        {
                          // Radius labels show the bare name; angle labels get the angle symbol.
                          var labelText = (componentType == CopeEdgeComponent.Component.ArcRadius) ? copeVar.Name : mUnicodeAngleSymbol + copeVar.Name;
                          double labelLengthStagger = 0.5;
                          DrawLocationVariable(labelText, copeVar, componentType, attachedLabelDistance, labelLengthStagger, attachedLabelToFace, otherLabelToFace, labelColour);
                        }
                      }

                    }
                  }
                }
              }
              // Restores line width, colour, lighting and blending after each variable, labelled
              // or not.
              Render.Impl.SetLineWidth(1);
              Render.Impl.SetColor(Color.Black);
              Render.Impl.SetLightingEnabled(true);
              Render.Impl.SetBlendMode(RenderConst.BlendMode.None);

            }
          }

          {
            // Bevel diagrams are 60 by 60 squares starting at screen origin (6,10), each next one
            // 72 units to the right; e.g. the second sits at X 78 and the third at X 150.
            int bevelCount = 1;
            Vector2 bevelQuadSize = new Vector2(60, 60);
            // each further bevel diagram is placed to the right, * 1.2 provides space between 2 bevel dimension diagrams
            Vector2 bevelQuadOrigin = new Vector2(6, 10);
            foreach (var bevelDimView in edgeToBevels)
            {
              string labelText = "[" + CamViewerStrings.BevelCaption + bevelCount.ToString() + "]";
              DrawBevelDiagram(pieceView, bevelQuadOrigin, bevelQuadSize,
                labelText,
                bevelDimView.Key, bevelDimView.Value);
              bevelQuadOrigin.X += bevelQuadSize.X * 1.2;
              bevelCount++;
            }
          }
        }
      }
    }

    /// <summary>
    /// Draws a 2D bevel sketch in screen space: a drop-shadowed white box, an outline chamfered at
    /// the top for A and at the bottom for B, the variable names, and dimension ticks. Origin Y is
    /// measured from the top and flipped against the viewport height. With a 500-pixel viewport,
    /// origin (6,10) and size 60, the box spans X 6..66 and Y 430..490, and the outline runs from
    /// (27,484) to (65.5,451).
    /// </summary>
    private void DrawBevelDiagram(PieceView pieceView, Vector2 origin, Vector2 size, string label, Edge2D edge2D,
      Dictionary<CopeEdgeComponent.Component, CopeVariable> variables)
    {
      const double labelOffset = 4.0; // screen offset of the drop shadow
      System.Drawing.Size viewPortSize = Render.Impl.GetViewPortSize();

      double lineWidth = 1.0;
      var drawMin = new Vector2(origin.X, viewPortSize.Height - origin.Y);
      var drawMax = new Vector2(origin.X + size.X, viewPortSize.Height -(origin.Y + size.Y));


      // determine different diagram extrinsic for various shapes
      double bevelLengthDepth = 0.10 * size.Y; // 10% of the vertical height
      double labelLength = 0.35 * size.X;      // 35% of the horizontal width
      double labelHeight = 0.35 * size.Y;      // 35% of the vertical height

      var drawStart = new Vector2(drawMin.X + labelLength, drawMin.Y - bevelLengthDepth);
      var drawEnd = new Vector2(drawMax.X - lineWidth * 0.5, drawMax.Y + labelHeight);
      // start_height is the outline's height, 33 in the example.
      double start_height = drawStart.Y - drawEnd.Y;

      string bevelLengthARef = "";
      string bevelLengthBRef = "";
      string bevelAngleARef = "";
      string bevelAngleBRef = "";
      if (variables.ContainsKey(CopeEdgeComponent.Component.BevelDepthA))
        variables[CopeEdgeComponent.Component.BevelDepthA].GetCopingFace();
      // Each depth component must come with its angle: when depth A is present, the angle A entry
      // is indexed directly, and a missing key would throw.
      if (variables.ContainsKey(CopeEdgeComponent.Component.BevelDepthA))
      {
        string _bevelLengthARef = variables[CopeEdgeComponent.Component.BevelDepthA].Name;
        string _bevelAngleARef = variables[CopeEdgeComponent.Component.BevelAngleA].Name;
        bevelLengthARef = _bevelLengthARef;
        bevelAngleARef = _bevelAngleARef;
      }
      if (variables.ContainsKey(CopeEdgeComponent.Component.BevelDepthB))
      {
        string _bevelLengthBRef = variables[CopeEdgeComponent.Component.BevelDepthB].Name;
        string _bevelAngleBRef = variables[CopeEdgeComponent.Component.BevelAngleB].Name;
        bevelLengthBRef = _bevelLengthBRef;
        bevelAngleBRef = _bevelAngleBRef;
      }

      // A chamfer is 40% of the outline height when its side is present, e.g. 13.2 for 33. When
      // the side is absent it is 0, which leaves that corner square.
      double bevelSizeA = (bevelLengthARef.Length == 0) ? 0 : start_height * 0.4;
      double bevelSizeB = (bevelLengthBRef.Length == 0) ? 0 : start_height * 0.4;

      // Outline points run from the top-right corner round the left side to the bottom-right: top
      // edge, A chamfer, left edge, B chamfer, bottom edge. In the example they are (65.5,484),
      // (40.2,484), (27,470.8), (27,464.2), (40.2,451) and (65.5,451).
      var coords = new List<Vector2>();
      coords.Add(new Vector2(drawEnd.X, drawStart.Y)); // top right corner
      coords.Add(new Vector2(drawStart.X + bevelSizeA, drawStart.Y));
      coords.Add(new Vector2(drawStart.X, drawStart.Y - bevelSizeA));
      coords.Add(new Vector2(drawStart.X, drawEnd.Y + bevelSizeB));
      coords.Add(new Vector2(drawStart.X + bevelSizeB, drawEnd.Y));
      coords.Add(new Vector2(drawEnd.X, drawEnd.Y));
      
      // backface culling off for the bevel diagrams because we are not sure which faces work out
      Render.Impl.SetCullFace(RenderConst.CullFace.None);

      // Lighting and depth testing are off so the overlay draws over the model; both are restored
      // at the end.
      Render.Impl.SetLightingEnabled(false);
      Render.Impl.SetDepthFunction(RenderConst.Function.None);
      Render.Impl.PushScreenSpace(true);

      { // draw the dropshadow
        // The shadow is the box shifted 4 pixels right and 4 down in this Y-up space, at low
        // alpha.
        Vector2 shadowDropOffsetPixels = new Vector2(labelOffset, -labelOffset);
        Render.Impl.SetBlendMode(RenderConst.BlendMode.Translucent);
        Render.Impl.DrawShapeRectangle(drawMin + shadowDropOffsetPixels, drawMax + shadowDropOffsetPixels, Color.FromArgb(32, 0, 0, 0), 0);
        Render.Impl.SetBlendMode(RenderConst.BlendMode.None);
      }
      
      Render.Impl.SetLineWidth((float)lineWidth);      
      Render.Impl.DrawShapeRectangle(drawMin, drawMax, Color.FromArgb(255, 251, 251, 251), 0);
      Render.Impl.DrawRectangleBorder(drawMin, drawMax, Color.Black, 0);
      Render.Impl.SetLineWidth(1);      

      // Draw the diagram of a bevel, this does not take into consideration various CS, and 
      // the quad is displayed as in the orientation as seen from the model xy plane (isometric view actually)
      Render.Impl.DrawShapeRectangle(coords[1], coords[5], Color.WhiteSmoke, 0);
      // The fill is two rectangles plus two triangles under the chamfers, tracing the same outline
      // as the lines below.
      Render.Impl.DrawShapeRectangle(coords[2], new Vector2(coords[5].X, coords[3].Y), Color.WhiteSmoke, 0);
      Render.Impl.DrawTriangle2d(coords[2], coords[1], new Vector2(coords[1].X, coords[2].Y), Color.WhiteSmoke);
      Render.Impl.DrawTriangle2d(coords[3], new Vector2(coords[4].X, coords[3].Y), coords[4], Color.WhiteSmoke);

      Render.Impl.SetColor(Color.Black);
      // Five lines join the six points; the right side stays open.
      Render.Impl.DrawLine2d(coords[0], coords[1]);
      Render.Impl.DrawLine2d(coords[1], coords[2]);
      Render.Impl.DrawLine2d(coords[2], coords[3]);
      Render.Impl.DrawLine2d(coords[3], coords[4]);
      Render.Impl.DrawLine2d(coords[4], coords[5]);

      Render.Impl.SetColor(Palette.Selected);      
      // The caption is centred horizontally with its bottom 6 pixels above the box's lower edge.
      Vector2 textPos = new Vector2((drawMin.X + size.X*0.5), (drawMax.Y + 6));
      Render.Impl.DrawText(textPos, label, Render.TextType.Default, FontManager.HorizontalAlignment.Centre, FontManager.VerticalAlignment.Bottom);

      // annotate the sides of the bevel diagram
      double sizeFarAnnotationRefLeft = coords[1].X;
      // Annotation heights are fractions of the outline height above its bottom: angles at 75% and
      // 30%, lengths at 80% and 25%; e.g. 451 + 33 × 0.75 = 475.75.
      double sizeFarAnnotationRefTop = coords[5].Y + (coords[0].Y - coords[5].Y) * 0.75;
      double sizeFarAnnotationRefBot = coords[5].Y + (coords[0].Y - coords[5].Y) * 0.3;

      // Names in the diagram use the highlight colour when their variable has grid focus.
      if (bevelAngleARef.Length!=0)
      {
        Render.Impl.SetColor((mEditVariableName == bevelAngleARef) 
          ? Palette.HiLighted : 
          Palette.Selected);
        Render.Impl.DrawText(new Vector2(sizeFarAnnotationRefLeft, sizeFarAnnotationRefTop), 
          mUnicodeAngleSymbol + bevelAngleARef, Shared.Graphics3D.Render.TextType.Default,
          Shared.Graphics3D.FontManager.HorizontalAlignment.Left,
          Shared.Graphics3D.FontManager.VerticalAlignment.Middle);
      }
      if (bevelAngleBRef.Length != 0)
      {
        Render.Impl.SetColor((mEditVariableName == bevelAngleBRef) 
          ? Palette.HiLighted 
          : Palette.Selected);
        Render.Impl.DrawText(new Vector2(sizeFarAnnotationRefLeft, sizeFarAnnotationRefBot),
          mUnicodeAngleSymbol + bevelAngleBRef, Render.TextType.Default,
          FontManager.HorizontalAlignment.Left,
          FontManager.VerticalAlignment.Middle);
      }

      double midPtLeftPoint = drawMin.X + labelLength * 0.5;
      double topSideLabelsYrefPoint = coords[5].Y + (coords[0].Y - coords[5].Y)*0.8;
      double botSideLabelsYrefPoint = coords[5].Y + (coords[0].Y - coords[5].Y) * 0.25;

      if (bevelLengthARef.Length != 0)
      {
        Render.Impl.SetColor((mEditVariableName == bevelLengthARef) 
          ? Palette.HiLighted
          : Palette.Selected);
        Render.Impl.DrawText(new Vector2(midPtLeftPoint, topSideLabelsYrefPoint),
          bevelLengthARef, Shared.Graphics3D.Render.TextType.Default,
          Shared.Graphics3D.FontManager.HorizontalAlignment.Right,
          Shared.Graphics3D.FontManager.VerticalAlignment.Middle);
      }
      if (bevelLengthBRef.Length != 0)
      {
        Render.Impl.SetColor((mEditVariableName == bevelLengthBRef) 
          ? Palette.HiLighted 
          : Palette.Selected);
        Render.Impl.DrawText(new Vector2(midPtLeftPoint, botSideLabelsYrefPoint),
          bevelLengthBRef, Shared.Graphics3D.Render.TextType.Default,
          Shared.Graphics3D.FontManager.HorizontalAlignment.Right,
          Shared.Graphics3D.FontManager.VerticalAlignment.Middle);
      }


      // Dimension ticks sit at 60% of the label width from the box's left edge, 6 + 21 × 0.6 =
      // 18.6 in the example, with stippled leaders to the chamfer ends.
      double angleMiddleTextRef = drawMin.X + labelLength * 0.6;
      if (bevelAngleARef.Length != 0)
      {
        Render.Impl.SetColor((mEditVariableName == bevelLengthARef) 
          ? Palette.HiLighted 
          : Palette.Selected);
        // point the reference points to the lenght
        Render.Impl.EnableLineDrawState(Shared.Graphics3D.RenderConst.LineDrawState.STIPPLE);
        Render.Impl.DrawLine2d(new Vector2(angleMiddleTextRef, coords[1].Y), coords[1]);
        Render.Impl.DrawLine2d(new Vector2(angleMiddleTextRef, coords[2].Y), coords[2]);
        Render.Impl.DisableLineDrawState(Shared.Graphics3D.RenderConst.LineDrawState.STIPPLE);
        // render the bevel depth lengths        
        Render.Impl.DrawLine2d(new Vector2(angleMiddleTextRef, coords[1].Y), new Vector2(angleMiddleTextRef, coords[2].Y));
      }
      if (bevelAngleBRef.Length != 0)
      {
        Render.Impl.SetColor((mEditVariableName == bevelLengthBRef) 
          ? Palette.HiLighted 
          : Palette.Selected);
        // point the reference points to the lenght
        Render.Impl.EnableLineDrawState(Shared.Graphics3D.RenderConst.LineDrawState.STIPPLE);
        Render.Impl.DrawLine2d(new Vector2(angleMiddleTextRef, coords[3].Y), coords[3]);
        Render.Impl.DrawLine2d(new Vector2(angleMiddleTextRef, coords[4].Y), coords[4]);
        Render.Impl.DisableLineDrawState(Shared.Graphics3D.RenderConst.LineDrawState.STIPPLE);
        // render the bevel depth lengths
        Render.Impl.DrawLine2d(new Vector2(angleMiddleTextRef, coords[3].Y), new Vector2(angleMiddleTextRef, coords[4].Y));
      }

      Render.Impl.SetColor(Color.Black);
      
      // The screen-space push is popped before back-face culling and Less depth testing are
      // restored.
      Render.Impl.PopScreenSpace();

      Render.Impl.SetLightingEnabled(true);
      Render.Impl.SetCullFace(Shared.Graphics3D.RenderConst.CullFace.Back);
      Render.Impl.SetDepthFunction(RenderConst.Function.Less);
    }

    /// <summary>
    /// Draws a leader with an arrow and text for a point-like variable. Each diagram component's
    /// edge is found, reversed when the face runs backwards for this side, and sampled at
    /// distanceAlongEdge. The leader runs from that point to one offset by pointLabelDistance along
    /// a placement vector and lifted off the face, with the text at the outer end. Bevel variables
    /// stop after their first component.
    /// </summary>
    private void DrawLocationVariable(string label, CopeVariable copeVar, CopeEdgeComponent.Component componentType, double pointLabelDistance, double distanceAlongEdge, FaceType attachLabelToface, FaceType oppositeVarFace, Color color)
    {
      Vector3 linePos = Vector3.Zero;
      Vector3 pos2 = linePos;
      Vector3 pos3 = linePos;
      Vector3 textPos3D = linePos;

      PieceView pieceView = copeVar.Cope.PieceView;
      FaceType assignedFaceType = copeVar.AllAssociatedFaces[0];
      CopeSide copeSide = copeVar.CopeSide;
      CopeSpan copeSpan = copeVar.Pattern.CopePattern.ProfilePatterns[assignedFaceType].Span;
      bool drawAttachedLine = (componentType == CopeEdgeComponent.Component.BevelAngleA ||
                                componentType == CopeEdgeComponent.Component.BevelAngleB ||
                                componentType == CopeEdgeComponent.Component.BevelDepthA ||
                                componentType == CopeEdgeComponent.Component.BevelDepthB);

      // The variable is either drawn on the face it's assigned to
      // or if it is assigned to a shared face it is either drawn
      // on that face or the attached face on a shared CS
      double labelLengthStagger = 0.0;
      // With distance 48 and the unflipped vector (1,0.5), the outer point is the edge point plus
      // (48,24) at depth -48. The start has zero stagger, so it sits on the edge.
      double attachedLabelHeight = pointLabelDistance;
      double textYOffsetDist = pointLabelDistance;
      double lineYOffsetDist = -attachedLabelHeight;

      for (int i = 0; i < copeVar.Pattern.DiagramComponents.Length; ++i)
      {
        if (drawAttachedLine && i > 0)
          return; //this label has been drawn

        string componentString = copeVar.Pattern.DiagramComponents[i];

        bool copeVarOppositeVarFace = attachLabelToface == oppositeVarFace;
        CopeEdgeComponent component = copeVar.EdgeComponents[componentString];

        Edge2D associatedEdge = component.FindAssociatedEdge(copeVarOppositeVarFace);
        if (associatedEdge != null)
        {
          // The edge is cloned before reversing, so the cope's own edge keeps its direction.
          if (Cope.CopeEdgesReversed(attachLabelToface, copeVar.CopeSide))
          {
            associatedEdge = associatedEdge.Clone();
            associatedEdge.Reverse();
          }

          Vector2 positionOnEdge = associatedEdge.GetPositionAlongEdge(distanceAlongEdge);

          Vector2 placementVector = new Vector2(1.0, 0.5);

          // Placement flips X for the right side, and flips Y by span and by whether the label is
          // on the opposite face. For top and bottom sides X flips unless the face is bottom
          // flange or web rear.
          if (Cope.LeftRightSides.Contains(copeSide))
          {
            if (copeSide == CopeSide.Right)
              placementVector.X = -placementVector.X;

            if (copeVarOppositeVarFace)
            {
              if (copeSpan != CopeSpan.Bot)
                placementVector.Y = -placementVector.Y;
            }
            else
            {
              if (copeSpan == CopeSpan.Bot)
                placementVector.Y = -placementVector.Y;
            }
          }
          else
          {
            if (attachLabelToface != FaceType.BotFlange && attachLabelToface != FaceType.WebRear)
            {
              placementVector.X = -placementVector.X;
            }
          }

          Vector2 linePointScreenPos = positionOnEdge + labelLengthStagger * placementVector;
          Vector2 textPointScreenPos = positionOnEdge + textYOffsetDist * placementVector;

          Vector2 outerPointScreenPos = positionOnEdge + attachedLabelHeight * placementVector;

          textPos3D = pieceView.SolidModel.TransformPosProfile2DToWorld3D(attachLabelToface, textPointScreenPos, lineYOffsetDist);
          pos2 = pieceView.SolidModel.TransformPosProfile2DToWorld3D(attachLabelToface, linePointScreenPos, 0);
          pos3 = pieceView.SolidModel.TransformPosProfile2DToWorld3D(attachLabelToface, outerPointScreenPos, lineYOffsetDist);

          textPos3D = PieceTransformations.StandardPieceRotation * textPos3D;
          pos2 = PieceTransformations.StandardPieceRotation * pos2;
          pos3 = PieceTransformations.StandardPieceRotation * pos3;

          Render.Impl.DrawLine3d(pos2, pos3);

          {// Arrow.
            // The cone sits at the edge end pointing back at it, 10% of the leader long and 5%
            // wide. The example leader measures 72, giving a cone 7.2 long and 3.6 wide.
            Vector3 arrowDir = (pos3 - pos2);
            Vector3 normalToEdge = arrowDir.GetNormalizedCopy();
            double edgeLength3d = (pos3 - pos2).Length();
            double arrowLength3D = edgeLength3d * 0.1;
            double arrowWidth3D = edgeLength3d * 0.05;

            Render.Impl.DrawCone(pos2 + normalToEdge * arrowLength3D, -normalToEdge, arrowLength3D, arrowWidth3D, color);
          }

          DrawLabelText(label, textPos3D, pos2, pos3);
        }
      }
    }

    /// <summary>
    /// Draws a linear dimension for a span variable: two stippled extension lines out from the
    /// measured geometry, a thicker dimension line between their outer ends, and the name at its
    /// middle. The measured axis is Y for LineYVector and X otherwise. Labels go on the negative
    /// side of the other axis unless the side and span rules below flip them.
    /// </summary>
    private void DrawSpanVariable(CopeVariable copeVar, CopeEdgeComponent.Component componentType, double lengthLabelDistance, FaceType attachLabelToface, FaceType oppositeVarFace, Color color)
    {
      Vector3 pos2 = Vector3.Zero;
      Vector3 pos3 = pos2;
      Vector3 pos4 = pos2;
      Vector3 textPos3D = pos2;

      PieceView pieceView = copeVar.Cope.PieceView;
      FaceType assignedFaceType = copeVar.AllAssociatedFaces[0];
      CopeSide copeSide = copeVar.CopeSide;
      CopeSpan copeSpan = copeVar.Pattern.CopePattern.ProfilePatterns[assignedFaceType].Span;

      bool copeVarOppositeVarFace = attachLabelToface == oppositeVarFace;
      // Account for unmatched rotations.
      double lengthLabelDistanceInc = copeVar.Pattern.LabelStaggerIndex * GetMaxDiagramLabelDistanceFromPiece();
      // Each stagger step pushes the label out by one more label distance, so several spans on a
      // pattern do not overlap; e.g. index 1 with a margin of 60 adds 60.
      lengthLabelDistance += lengthLabelDistanceInc;

      Vector2[] copeBounds;
      copeVar.GetDiagramComponentBounds(out copeBounds);

      Vector2 copeVarCenter = (copeBounds[0] + copeBounds[1]) * 0.5;
      Vector2 profileSize = pieceView.GetProfileView(attachLabelToface).ProfileSize;

      Vector2 measuredEdgeVector = (componentType == CopeEdgeComponent.Component.LineYVector) ?
        Vector2.YAxis : Vector2.XAxis;
      Vector2 placementVector = (componentType == CopeEdgeComponent.Component.LineYVector) ?
        -Vector2.XAxis : -Vector2.YAxis;


      double yOffsetDist = lengthLabelDistance;
      double lineYOffsetDist = lengthLabelDistance;
      double zOffsetDistTop = 0.0;

      // vectorOffsets stay zero unless the span is degenerate; they are also passed to the
      // intersection search.
      Vector2[] vectorOffsets = { new Vector2(0, 0), new Vector2(0, 0) };
      bool degenerateEdge = false;

      // A span is degenerate when the cope has no extent along the measured axis. With bounds
      // components that means zero bounds width; otherwise it means no diagram edge whose
      // direction component exceeds 0.0001.
      if (measuredEdgeVector == Vector2.XAxis)
      {
        if (copeVar.Pattern.BoundsComponents != null)
        {
          degenerateEdge = copeBounds[1].X - copeBounds[0].X == 0;
        }
        else
        {
          degenerateEdge = true;
          foreach (string componentString in copeVar.Pattern.DiagramComponents)
          {
            CopeEdgeComponent component = copeVar.EdgeComponents[componentString];
            Edge2D edge = component.FindAssociatedEdge(false);
            if (edge != null)
            {
              if (edge.DirectionVector.X > 0.0001)
              {
                degenerateEdge = false;
              }
            }
          }
        }
      }
      else
      {
        if (copeVar.Pattern.BoundsComponents != null)
        {
          degenerateEdge = copeBounds[1].Y - copeBounds[0].Y == 0;
        }
        else
        {
          degenerateEdge = true;
          foreach (string componentString in copeVar.Pattern.DiagramComponents)
          {
            CopeEdgeComponent component = copeVar.EdgeComponents[componentString];
            Edge2D edge = component.FindAssociatedEdge(false);
            if (edge != null)
            {
              if (edge.DirectionVector.Y > 0.0001)
              {
                degenerateEdge = false;
              }
            }
          }
        }
      }

      // A degenerate span is widened a little each way so the extension lines still separate; with
      // a 6000 piece each bound moves by 0.6.
      if (degenerateEdge)
      {
        double halfDelta = copeVar.Cope.PieceView.PieceLength / 10000;
        if (measuredEdgeVector == Vector2.XAxis)
        {
          vectorOffsets[0].X = -halfDelta;
          vectorOffsets[1].X = halfDelta;
        }
        else
        {
          vectorOffsets[0].Y = -halfDelta;
          vectorOffsets[1].Y = halfDelta;
        }
      }

      copeBounds[0] = copeBounds[0] + vectorOffsets[0];
      copeBounds[1] = copeBounds[1] + vectorOffsets[1];

      {   // Extra geometry to handle arbitrary labels changes
        double zOffsetDistHack = 0;
        // When the label is flipped to the positive side, the profile size along that axis is
        // added so the line clears the far edge; e.g. a 150-high profile pushes a 60 offset to
        // 210.
        if (Cope.LeftRightSides.Contains(copeSide))
        {
          if (placementVector.X != 0)         // Cope on the side.
          {
            if (copeSide == CopeSide.Right)
            {
              placementVector.X = -placementVector.X;
              zOffsetDistHack = (placementVector.X < 0) ? 0 : pieceView.GetProfileView(attachLabelToface).ProfileSize.X;
            }
          }
          else
          {
            // copeCenterY is the cope's centre as a fraction of profile height. Bottom spans, or
            // centres above 0.6, move the label to the positive side; e.g. bounds 120..220 in a
            // 250 profile give 0.68.
            double copeCenterY = (copeBounds[0].Y + copeBounds[1].Y) / profileSize.Y * 0.5;
            if (copeSpan == CopeSpan.Bot || copeCenterY > 0.6)
            {
              placementVector.Y = -placementVector.Y;
              zOffsetDistHack = (placementVector.Y < 0) ? 0 : pieceView.GetProfileView(attachLabelToface).ProfileSize.Y;
            }
          }
        }
        else
        {   // Top or Bottom.
          // For top and bottom sides measuring along Y, the offset is minus the cope's start X and
          // the text depth is -1.
          if (placementVector.X != 0)         // Cope on the side.
          {
            zOffsetDistHack = -copeBounds[0].X;
            zOffsetDistTop = -1;
          }
          else
          {
            // rightAsLeft decides the flip: on flanges it follows the profile side and on webs the
            // cope side. Tees and angles use the cope side on the top flange as well.
            bool rightAsLeft = false;
            ProfileSide profileSide = Cope.CopeSideToProfileSide(attachLabelToface, copeSide);

            if (attachLabelToface == FaceType.TopFlange || attachLabelToface == FaceType.BotFlange)
              rightAsLeft = profileSide == ProfileSide.Bot;
            else
              rightAsLeft = copeSide == CopeSide.Bot;

            if (pieceView.OriginalPiece.IsATee())
            {
              if (attachLabelToface == FaceType.TopFlange)
                rightAsLeft = copeSide == CopeSide.Bot;
            }
            else if (pieceView.OriginalPiece.IsAAngle())
            {
              if (attachLabelToface == FaceType.TopFlange)
                rightAsLeft = copeSide == CopeSide.Bot;
            }

            if (rightAsLeft)
            {
              placementVector.Y = -placementVector.Y;
              zOffsetDistHack = (placementVector.Y < 0) ? 0 : pieceView.GetProfileView(attachLabelToface).ProfileSize.Y;
            }
          }
        }

        yOffsetDist += zOffsetDistHack;
        lineYOffsetDist += zOffsetDistHack;

        // horzPlacement is true when the label goes to the negative side. It picks the lower bound
        // as the inner reference, and otherwise the upper one.
        bool horzPlacement = (placementVector.X < 0 || placementVector.Y < 0);

        Vector2 boxExtentInner = horzPlacement ? copeBounds[0] : copeBounds[1];
        // ScaleVector2 keeps only the measured coordinate, so the outer points lie on a line
        // parallel to the measured axis. E.g. bounds (100,0)..(250,80), X measured, placement
        // (0,-1) and distance 60 give outer points (100,-60) and (250,-60), with the text at
        // (175,-60).
        Vector2 boxExtentOuter = ScaleVector2(copeBounds[0], measuredEdgeVector) + lineYOffsetDist * placementVector;
        {
          Vector2 boxExtentOuter2 = ScaleVector2(copeBounds[1], measuredEdgeVector) + lineYOffsetDist * placementVector;
          // The inner ends of the extension lines come from
          // FindNearestIntersectionOfLabelEndWithComponents, given each outer point, the inner
          // bound and the negated placement.
          Vector2 targetSetL = copeVar.FindNearestIntersectionOfLabelEndWithComponents(measuredEdgeVector, boxExtentOuter, boxExtentInner, -placementVector, vectorOffsets);
          Vector2 targetSetR = copeVar.FindNearestIntersectionOfLabelEndWithComponents(measuredEdgeVector, boxExtentOuter2, boxExtentInner, -placementVector, vectorOffsets);
          {
            Vector2 pos4Setup = ScaleVector2(copeVarCenter, measuredEdgeVector) + yOffsetDist * placementVector;

            // On the opposite face the profile's Y is mirrored, so each point maps y to height
            // minus y; e.g. 20 in a 250 profile becomes 230.
            if (copeVarOppositeVarFace)
            {
              targetSetL.Y = profileSize.Y - targetSetL.Y;
              boxExtentOuter.Y = profileSize.Y - boxExtentOuter.Y;
              targetSetR.Y = profileSize.Y - targetSetR.Y;
              boxExtentOuter2.Y = profileSize.Y - boxExtentOuter2.Y;
              pos4Setup.Y = profileSize.Y - pos4Setup.Y;
            }

            pos2 = pieceView.SolidModel.TransformPosProfile2DToWorld3D(attachLabelToface, targetSetL, 0);
            pos3 = pieceView.SolidModel.TransformPosProfile2DToWorld3D(attachLabelToface, boxExtentOuter, 0);
            pos4 = pieceView.SolidModel.TransformPosProfile2DToWorld3D(attachLabelToface, targetSetR, 0);
            Vector3 pos5 = pieceView.SolidModel.TransformPosProfile2DToWorld3D(attachLabelToface, boxExtentOuter2, 0);

            textPos3D = pieceView.SolidModel.TransformPosProfile2DToWorld3D(attachLabelToface, pos4Setup, zOffsetDistTop);

            pos2 = PieceTransformations.StandardPieceRotation * pos2;
            pos3 = PieceTransformations.StandardPieceRotation * pos3;
            pos4 = PieceTransformations.StandardPieceRotation * pos4;
            pos5 = PieceTransformations.StandardPieceRotation * pos5;
            textPos3D = PieceTransformations.StandardPieceRotation * textPos3D;

            // Extension lines are stippled at width 1; the dimension line between the outer points
            // is solid at width 2.
            Render.Impl.EnableLineDrawState(RenderConst.LineDrawState.STIPPLE);
            Render.Impl.DrawLine3d(pos2, pos3);
            Render.Impl.DrawLine3d(pos4, pos5);
            Render.Impl.SetLineWidth(2);
            Render.Impl.DisableLineDrawState(RenderConst.LineDrawState.STIPPLE);
            Render.Impl.DrawLine3d(pos3, pos5);
            Render.Impl.SetLineWidth(1);

            string labelText = copeVar.Name;
            DrawLabelText(labelText, textPos3D, pos2, pos3);
          }
        }
      }
    }

    /// <summary>
    /// Draws text at textPos3D, shifted along the inner-to-outer direction by 40% of the text's
    /// pixel height. The shift is turned into world units by dividing the segment's 3D length by
    /// its screen length. E.g. a 72-unit leader projecting to 144 pixels gives 0.5 per pixel, so
    /// 14-pixel text moves 5.6 pixels, or 2.8 units. A zero length on either side keeps the ratio
    /// at 1.
    /// </summary>
    private void DrawLabelText(string labelText, Vector3 textPos3D, Vector3 innerPoint3D, Vector3 outerPoint3D)
    {
      // Textual offsets to avoid clashes with cope Variables.
      System.Drawing.Rectangle labelRect = Render.Impl.GetTextRectangle(textPos3D, labelText,
        FontManager.HorizontalAlignment.Centre, FontManager.VerticalAlignment.Middle);
      Vector2 texCenterScreenPosOffset = new Vector2(labelRect.Width, labelRect.Height);

      System.Drawing.Point cliInnerPoint = Render.Impl.GetClientPosition(innerPoint3D);
      System.Drawing.Point cliOuterPoint = Render.Impl.GetClientPosition(outerPoint3D);
      Vector2 innerPointScreenPos = new Vector2(cliInnerPoint.X, cliInnerPoint.Y);
      Vector2 outerPointScreenPos = new Vector2(cliOuterPoint.X, cliOuterPoint.Y);

      Vector3 vectorFromInnerToOuterPoint3D = (outerPoint3D - innerPoint3D);
      Vector2 vectorFromInnerToOuterPoint3DProjected = (outerPointScreenPos - innerPointScreenPos);
      double length3d = vectorFromInnerToOuterPoint3D.Length();
      double length3dProjected = vectorFromInnerToOuterPoint3DProjected.Length();

      double scalarRatio = 1.0;
      if (length3dProjected != 0 && length3d != 0)
        scalarRatio = length3d / length3dProjected;

      double labelOffsetFromCenter = texCenterScreenPosOffset.Y*0.4;

      textPos3D += (vectorFromInnerToOuterPoint3D.GetNormalizedCopy() * (labelOffsetFromCenter * scalarRatio));

      Render.Impl.DrawText(textPos3D, labelText, Render.TextType.Default, FontManager.HorizontalAlignment.Centre, FontManager.VerticalAlignment.Middle);
    }

    /// <summary>
    /// Scales a by b component-wise.
    /// </summary>
    Vector2 ScaleVector2(Vector2 a, Vector2 b)
    {
      return new Vector2(a.X * b.X, a.Y * b.Y);
    }

    /// <summary>
    /// Returns the X of vector when axis has a non-zero X, and its Y otherwise.
    /// </summary>
    double ComponentValue(Vector2 vector, Vector2 axis)
    {
      return (axis.X != 0) ? vector.X : vector.Y;
    }

    /// <summary>
    /// Draws the uncut piece box translucent in the removed-material colours, only when the solids
    /// have at least one plate. The depth buffer is cleared again afterwards, so the box does not
    /// hide the solids drawn after it.
    /// </summary>
    private void DrawUncutSolidBounds(Matrix4 transform)
    {
      CamSolids camSolids = mCamControl.SolidUpdater;
      PieceView pieceView = mCamControl.PieceView;

      if (camSolids != null && pieceView != null)
      {
        List<CamSolids.RenderablePlate> rendrablePlates = camSolids.RendrablePlates;
        if (rendrablePlates != null && rendrablePlates.Count > 0)
        {
          Render.Impl.SetLightingEnabled(false);

          Render.Impl.SetDepthFunction(RenderConst.Function.Lequal);

          Render.Impl.SetClearDepth(0);
          Render.Impl.ClearBuffer(RenderConst.DrawBufferBit.Zbuffer);

          Shared.Geometry.Box bounds = pieceView.SolidModel.UnCutBounds;
          {
            bounds = bounds.GetTransformedBox(transform);
            Render.Impl.DrawBoxSolid(bounds, Color.FromArgb(128, Palette.RemovedMaterialFill));
            Render.Impl.DrawBoxOutline(bounds, Color.FromArgb(128, Palette.RemovedMaterialEdges));
          }

          // Restore state
          Render.Impl.ResetRenderStates();
          Render.Impl.ClearBuffer(RenderConst.DrawBufferBit.Zbuffer);
        }
      }
    }

    /// <summary>
    /// Draws the scribes of every visible plate as thick translucent lines with a positive depth
    /// offset, so they show on top of the faces.
    /// </summary>
    private void DrawScribes(Matrix4 transform)
    {
      CamSolids camSolids = mCamControl.SolidUpdater;
      if (camSolids != null)
      {
        List<CamSolids.RenderablePlate> rendrablePlates = camSolids.RendrablePlates;
        if (rendrablePlates != null)
        {
          Render.Impl.SetLineWidth(3.0f);
          Render.Impl.SetBlendMode(RenderConst.BlendMode.Translucent);

          for (int i = 0; i < rendrablePlates.Count; ++i)
          {
            if (rendrablePlates[i].Visible)
            {
              RenderableSolid renderableSolid = rendrablePlates[i].RenderableSolid;

              Render.Impl.SetZOffset(RenderConst.ZOffset.Positive3, renderableSolid.GetBoundingBox(transform).Centre);
              foreach (Scribe scribe in rendrablePlates[i].Scribes)
              {
                DrawScribe(rendrablePlates[i].PieceView, scribe, transform, Color.FromArgb(24, Palette.Scribe));
              }
            }
          }
          Render.Impl.SetBlendMode(RenderConst.BlendMode.None);
          Render.Impl.SetLineWidth(1.0f);
        }
      }
    }

    /// <summary>
    /// Draws each scribe part: its text, unless empty or starting with $, and its contour as one
    /// line strip. Points sit at depth -0.02 and are rounded through float before being
    /// transformed.
    /// </summary>
    private void DrawScribe(PieceView pieceView, Scribe scribe, Matrix4 transform, Color color)
    {
      double scribeDepth = -0.02;

      foreach (ScribePart part in scribe.Parts)
      {
        Render.Impl.SetColor(color);

        if (part.Text != null && !string.IsNullOrEmpty(part.Text.Name) && !part.Text.Name.StartsWith("$"))
        {
          // Text is rotated by its angle in degrees. The bounds allow half the height per
          // character of width; e.g. height 10 and three characters give bounds (15,5) and an
          // offset rotated from (7.5,5).
          double angleInRadians = part.Text.Angle * Math.PI / 180;
          double angSin = Math.Sin(angleInRadians);
          double angCos = Math.Cos(angleInRadians);

          var rotationMatrix = Matrix2.Identity;
          rotationMatrix.M11 = angCos; rotationMatrix.M21 = -angSin;
          rotationMatrix.M12 = angSin; rotationMatrix.M22 = angCos;

          Vector2 v0 = rotationMatrix * Vector2.XAxis;
          Vector2 v1 = rotationMatrix * -Vector2.YAxis;

          double halfHeight = part.Text.Height * 0.5;
          Vector2 bounds = new Vector2(halfHeight * part.Text.Name.Length, halfHeight);
          Vector2 textOffset = rotationMatrix * new Vector2(bounds.X * 0.5, bounds.Y * 1.0);

          Vector3 pos = transform * pieceView.SolidModel.TransformPosProfile2DToWorld3D(part.Face, part.Text.Position + textOffset, scribeDepth);
          Vector3 wv0 = transform * pieceView.SolidModel.TransformVectorProfile2DToWorld3D(part.Face, v0);
          Vector3 wv1 = transform * pieceView.SolidModel.TransformVectorProfile2DToWorld3D(part.Face, v1);
          Render.Impl.DrawVectorTextWithinBounds(part.Text.Name, color, pos, bounds, wv0, wv1);
        }

        // Faster than starting and stopping.
        if (part.Contour.Edges.Count > 0)
        {
          // Contours with no edges draw nothing. Tessellated points go out as one strip rather
          // than one line per edge.
          List<Vector2> rawPoints = part.Contour.GetTessellatedPoints();

          Vector2[] points = rawPoints.Select(x => new Vector2((double)(float)x.X, (double)(float)x.Y)).ToArray();

          List<Vector3> points3d = new List<Vector3>();
          for (int i = 0; i < points.Length; ++i)
            points3d.Add(transform * pieceView.SolidModel.TransformPosProfile2DToWorld3D(scribe.Face, points[i], scribeDepth));

          Render.Impl.BeginPrimitive(Shared.Graphics3D.RenderConst.PrimitiveType.LINE_STRIP);
          for (int i = 0; i < points3d.Count; ++i)
          {
            Render.Impl.Vertex3(points3d[i]);
          }
          Render.Impl.EndPrimitive();
        }
      }
    }

    /// <summary>
    /// Draws the plates in two passes. The first fills each visible plate in the piece colour,
    /// wrapping every plate in a pick name of its face type so picking can tell faces apart. The
    /// second draws edges only, with a depth offset so they sit on the fill. Edges are black when
    /// no cope parameters are selected and dark grey otherwise.
    /// </summary>
    private void DrawFaceSolids(Matrix4 transform)
    {
      CamSolids camSolids = mCamControl.SolidUpdater;
      if (camSolids != null)
      {
        List<CamSolids.RenderablePlate> rendrablePlates = camSolids.RendrablePlates;
        if (rendrablePlates != null && rendrablePlates.Count > 0)
        {
          Render.Impl.SetLightingEnabled(true);

          Color solidColor = Palette.PieceFill;
          for (int i = 0; i < rendrablePlates.Count; ++i)
          {
            Render.Impl.PushName((uint)rendrablePlates[i].FaceType);
            if (rendrablePlates[i].Visible)
            {
              RenderableSolid renderableSolid = rendrablePlates[i].RenderableSolid;
              Render.Impl.SetZOffset(RenderConst.ZOffset.Zero, renderableSolid.GetBoundingBox(transform).Centre);
              renderableSolid.Draw(transform, solidColor, Color.Empty);
            }
            Render.Impl.PopName();
          }

          Render.Impl.SetLightingEnabled(false);
          Color edgeColor = (mCamControl.PieceView.Cope.SelectedParameters == null) ? Color.Black : Color.DarkGray;

          Render.Impl.SetLineWidth(1.0f);
          for (int i = 0; i < rendrablePlates.Count; ++i)
          {
            if (rendrablePlates[i].Visible)
            {
              RenderableSolid renderableSolid = rendrablePlates[i].RenderableSolid;

              Render.Impl.SetZOffset(RenderConst.ZOffset.Positive3, renderableSolid.GetBoundingBox(transform).Centre);
              renderableSolid.Draw(transform, Color.Empty, edgeColor);
            }
          }
        }
      }
    }

    /// <summary>
    /// ISO button: the mode switches only when the box becomes checked, and the mode guard in
    /// SetDiagramViewMode stops repeats.
    /// </summary>
    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
      CheckBox me = sender as CheckBox;
      if (me != null)
      {
        if (me.Checked)
          SetDiagramViewMode(DiagramViewMode.ISO);
      }
    }

    /// <summary>
    /// PLAN button, following the same rule as the ISO button.
    /// </summary>
    private void checkBox2_CheckedChanged(object sender, EventArgs e)
    {
      CheckBox me = sender as CheckBox;
      if (me != null)
      {
        if (me.Checked)
          SetDiagramViewMode(DiagramViewMode.PLAN);
      }
    }

    private void acUltraCheckBox1_CheckedChanged(object sender, EventArgs e)
    {

    }

    private void mCopeTypeComboEditor_ValueChanged(object sender, EventArgs e)
    {

    }

    private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
    {

    }

    private void RatholeNotch_CheckedChanged(object sender, EventArgs e)
    {

    }


    /// <summary>
    /// Swaps a square notch between its plain and rathole patterns when the box changes, but only
    /// when the box disagrees with the pattern ID. The old variable values are saved first. On top
    /// and bottom sides the notch is removed, the mid sequence rebuilt, and a no-cut cope selected
    /// as the new host, or an exception is thrown. The other pattern is then applied without
    /// refresh, and its values are written back before the views refresh.
    /// </summary>
    private void RatholeNotch_CheckedStateChanged(object sender, EventArgs e)
    {
      if (mCamControl.PieceView != null && mCamControl.PieceView.Cope.SelectedParameters != null)
      {
        PieceView pieceView = mCamControl.PieceView;
        Cope cope = mCamControl.PieceView.Cope;
        CopeParameters parameters = cope.SelectedParameters;
        CopePattern pattern = cope.SelectedPattern;
        CopeSide copeSide = parameters.CopeSide;
        FaceType selectedFaceType = cope.SelectedFace;

        if (pattern != null)
          if (parameters != null)
            if (pattern.IsNotchSquarePattern())   // Check that CB isn't checked if not NotchSquare
            {
              // The current rathole state is read from the pattern ID; e.g. an ID containing
              // NotchSquareRathole counts as rathole.
              bool oldIsRathole = pattern.ID.Contains("Rathole");
              bool newIsRathole = mRatholeNotch.Checked;
              if (oldIsRathole != newIsRathole)
              {
                // Preserver old cope values.
                Dictionary<string, double> varValues = new Dictionary<string, double>();

                // Both mid origins are read before removal; the second one is the search limit for
                // the host below.
                Vector2 oldCopeMidOrigin = parameters.MidOrigin;

                foreach (CopeVariable var in parameters.Variables.Values)
                  varValues.Add(var.Name, var.Value);

                bool patchEditedByRemove = false;
                if (Cope.TopBotSides.Contains(copeSide))
                {   // For male parts we need to move the mid notch to a different position.
                  Vector2 newCopeMidOrigin = parameters.MidOrigin;

                  cope.PrepareToEdit();
                  cope.GetSideParameters(copeSide).CopeParameters.Remove(parameters);
                  cope.GetSideParameters(copeSide).CopeParameters.First().RebuildMidCopeSequence(true);
                  cope.ResolveEdits(false);

                  double newSplitPos = -1;
                  CopeParameters parametersEditedBySplit = null;
                  List<CopeParameters> copeParametersForSide = cope.GetSideParameters(copeSide).CopeParameters;
                  // Of the no-cut copes on this side, the one with the largest mid X below the
                  // removed notch's is picked. newSplitPos starts at -1, so a cope at X 0 still
                  // qualifies.
                  foreach (CopeParameters copeParams in copeParametersForSide)
                  {
                    if (copeParams.Pattern.IsNoneCutPattern())
                    {
                      if (copeParams.MidOrigin.X < newCopeMidOrigin.X && copeParams.MidOrigin.X > newSplitPos)
                      {
                        parametersEditedBySplit = copeParams;
                        newSplitPos = copeParams.MidOrigin.X;
                      }
                    }
                  }

                  if (parametersEditedBySplit != null)
                  {
                    // Selecting the host with span Mid makes ApplyPatternFromID below act on it.
                    cope.SetSelection(copeSide, selectedFaceType, CopeSpan.Mid, parametersEditedBySplit.UID);
                    pieceView.RefreshCopes(null);
                    // In theory the righthand noncut cope should now be internally adjusted
                    UpdateSelectedObject();
                    patchEditedByRemove = true;
                  }
                  else
                  {
                    throw new Exception("RatholeNotch_CheckedStateChanged: Could not find none cope the occupies removed mid-notch position");
                  }
                }

                if (!Cope.TopBotSides.Contains(copeSide) || patchEditedByRemove)
                {
                  int newCopeUID = -1;
                  if (newIsRathole)
                  {
                    // The rathole variant's ID is formed by replacing NotchSquare with
                    // NotchSquareRathole.
                    string newPattern = pattern.ID.Replace("NotchSquare", "NotchSquareRathole");
                    newCopeUID = ApplyPatternFromID(newPattern, false, true);
                  }
                  else
                  {
                    // Going back, NotchSquareRathole is replaced with NotchSquare.
                    string newPattern = pattern.ID.Replace("NotchSquareRathole", "NotchSquare");
                    newCopeUID = ApplyPatternFromID(newPattern, false, true);
                  }

                  CopeParameters newCopeParameters = (newCopeUID == -1) ? null : cope.GetParametersWithUID((newCopeUID));

                  if (newCopeParameters != null)
                  {
                    if (Cope.TopBotSides.Contains(copeSide))
                    {   // Preserve mid cope position.
                      // On top and bottom sides the new notch is put back at the old mid X.
                      newCopeParameters.SetMidPlacement(oldCopeMidOrigin.X, true);
                    }

                    // Preserve old cope values.
                    foreach (KeyValuePair<string, double> varAndValue in varValues)
                    {
                      string var = varAndValue.Key;

                      if (newCopeParameters.Variables.ContainsKey(var))
                      {
                        cope.PrepareToEdit();

                        // Reset the variable to 0 first so that applying the old value
                        // does not fail the size check.
                        newCopeParameters.Variables[var].SetValue(0);
                        newCopeParameters.ApplyVariablesToPiece();
                        cope.ResolveEdits(true);
                      }
                    }

                    // The second pass writes the saved values. Only names that the new pattern
                    // also has are copied, and any others are skipped.
                    foreach (KeyValuePair<string, double> varAndValue in varValues)
                    {
                      string var = varAndValue.Key;
                      double value = varAndValue.Value;

                      if (newCopeParameters.Variables.ContainsKey(var))
                      {
                        cope.PrepareToEdit();
                        newCopeParameters.Variables[var].SetValue(value);
                        newCopeParameters.ApplyVariablesToPiece();
                        cope.ResolveEdits(true);
                      }
                    }
                    mCamControl.PieceView.RefreshCopes(null);

                    mCamControl.CamPropertiesControl.UpdateSelectedObject();
                    mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
                    UpdateSelectedObject();
                  }
                }
              }
            }
      }
    }

    /// <summary>
    /// Applies a pattern by ID to the selected cope and returns the new cope's UID. It returns -1
    /// when there is no CamControl or piece view, or when the piece view returns -1. On success the
    /// properties panel refreshes. This panel and the piece copes refresh only when refreshView is
    /// true, which the rathole swap turns off so it can adjust the cope first.
    /// </summary>
    private int ApplyPatternFromID(string newPatternId, bool isUserEdit, bool refreshView = true)
    {
      int newCopeUID = -1;
      if (mCamControl != null)
      {
        PieceView pieceView = mCamControl.PieceView;
        if (pieceView != null)
        {
          newCopeUID = pieceView.ApplyNewPatternToSelectedCope(newPatternId, isUserEdit);
          if (newCopeUID != -1)
          {
            mCamControl.CamPropertiesControl.UpdateSelectedObject();

            if (refreshView)
            {
              UpdateSelectedObject();
              pieceView.RefreshCopes(mCamControl);
            }
          }
        }
      }
      return newCopeUID;
    }

    private void checkBox2_CheckedChanged_1(object sender, EventArgs e)
    {

    }

    private void mBatchActionLabel_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Opens the batch form preloaded with the current settings. Only on OK are the settings
    /// replaced and the group caption updated.
    /// </summary>
    private void mBatchActionEditButton_Click(object sender, EventArgs e)
    {
      Forms.BatchOperationForm batchOperationForm = new Forms.BatchOperationForm();
      if (mBatchOperation != null)
        batchOperationForm.PopulateFromBatchOperation(mBatchOperation);

      if (batchOperationForm.ShowDialog() == DialogResult.OK)
      {
        mBatchOperation = batchOperationForm.CreateBatchOperation();
        UpdateBatchOperationTextFromBatchOperation();
      }
    }

    /// <summary>
    /// Runs the batch operation on the current piece view. Processing can replace cope parameters,
    /// so the earlier side, face and span are looked up again and reselected by their new UID.
    /// Extend actions, judged by the first action alone, make the piece re-detect its copes. All
    /// panels and the 2D view are then refreshed.
    /// </summary>
    private void mBatchActionRunButton_Click(object sender, EventArgs e)
    {
      if (mCamControl.PieceView != null)
      {
        FaceType selectedFace = mCamControl.PieceView.Cope.SelectedFace;
        CopeSpan selectedSpan = mCamControl.PieceView.Cope.SelectedSpan;
        CopeSide selectedSide = mCamControl.PieceView.Cope.SelectedSide;
        CopePattern selectedPattern = mCamControl.PieceView.Cope.SelectedPattern;

        List<Tuple<BatchProcessor.LogLevel, string>> log;
        mBatchOperation.Process(out log, mCamControl.PieceView);

        ProfileParameters profile = mCamControl.PieceView.Cope.GetParametersForFace(selectedSide, selectedFace, selectedSpan);
        if (profile != null)
        {
          mCamControl.PieceView.Cope.SetSelection(selectedSide, selectedFace, selectedSpan, profile.CopeParameters.UID);
        }

        ActionType? type = null;
        if (mBatchOperation.Actions!=null && mBatchOperation.Actions.Count>0)
        {
          type = mBatchOperation.Actions.First().ActionType;
        }
        if (type.HasValue)
        {
          switch (type.Value)
          {
            case ActionType.ExtendCentre:
            case ActionType.ExtendLeft:
            case ActionType.ExtendRight:
              mCamControl.PieceView.ReDetectCopes();
              break;
          }
        }
        
        mCamControl.CamPropertiesControl.UpdateSelectedObject();
        UpdateSelectedObject();
        mCamControl.PieceView.RefreshCopes(mCamControl);
        mCamControl.PieceView.RefreshLayout();
        mCamControl.Invalidate2DAndFlagSolidsForRegeneration();

        // Joins the log into "level: text" lines. With an empty log the message stays null and no
        // box is shown.
        string logMessage = (log.Count == 0) ? null : log[0].Item1 + ": " + log[0].Item2 + System.Environment.NewLine;
        for (int i = 1; i < log.Count; ++i)
        {
          var tuple = log[i];
          logMessage += tuple.Item1 + ": " + tuple.Item2 + System.Environment.NewLine;
        }

        if (logMessage != null)
          MessageBox.Show(logMessage, CamViewerStrings.BatchOperationResultsCaption);
      }
    }

    /// <summary>
    /// The group caption shows the batch caption followed by the operation's ToString text.
    /// </summary>
    private void UpdateBatchOperationTextFromBatchOperation()
    {
      mBatchActionGroupBox.Text = CamViewerStrings.BatchOperationsCaption + ": " + mBatchOperation.ToString();
    }
  }
}

/*
 * Edits the holes of the piece shown by a CamControl in a grid and keeps the grid and the 2D view
 * in step. PopulateGrid builds a new UltraDataSource with one row per HoleView and stores each
 * hole in its row's Tag. When the user edits, adds or deletes a row, the data-source events write
 * that change into the hole model. The row is then redrawn from the hole with UpdateRow, and
 * OnValueChanged refreshes the layout, redraws, saves state and recolours clashing rows.
 * CamControl events rebuild or refresh the grid, and selection is copied both ways under the
 * mSelectionChanging guard.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Shared;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;

namespace TALLENEX.Applications.Cam.Controls
{
    public partial class HolesViewControl : ACGridOptionsControl
    {
        /// <summary>
        /// Source of the piece and holes; OnLoad subscribes to its events and fills the grid only
        /// if this is assigned before the control loads.
        /// </summary>
        CamControl mCamControl = null;
        /// <summary>
        /// True while this control itself changes the grid or 2D selection, so the selection
        /// handlers that change triggers return at once instead of echoing it back and forth.
        /// </summary>
        bool mSelectionChanging = false;

        public HolesViewControl()
        {
            InitializeComponent();
            // Captions come from CamViewerStrings when the columns are created in PopulateGrid, so
            // the grid is told to skip its own header localisation.
            Grid.BeforeColumnHeaderLocalisation += HolesGrid_BeforeColumnHeaderLocalisation;
        }

        public CamControl CamControl
        {
            get { return mCamControl; }
            set { mCamControl = value; }
        }

        public ACUltraGrid Grid
        {
            get { return mHolesGrid; }
        }

        /// <summary>
        /// Write-only: true locks the grid, while false still leaves it locked when
        /// ShouldBeReadOnly holds, because SetGridEditability combines both.
        /// </summary>
        public bool ReadOnly
        {
            set { SetGridEditability(!value); }
        }

        /// <summary>
        /// True in view-only mode or in the limited version; it reads mCamControl, so it needs that
        /// set.
        /// </summary>
        private bool ShouldBeReadOnly
        {
            get { return mCamControl.ViewOnlyMode || mCamControl.LimitedVersion; }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            
            if (mCamControl != null)
            {
                mCamControl.CamFileChanged += CamControl_CamFileChanged;
                mCamControl.SelectionChanged += CamControl_SelectionChanged;
                mCamControl.FeatureMoved += CamControl_FeatureMoved;
                mCamControl.FeatureDeleted += CamControl_FeatureDeleted;
                mCamControl.HoleCreated += CamControl_HoleCreated;
                // Subscriptions come first, so later CamControl changes keep the grid current
                // after this initial fill.
                PopulateGrid();
            }

            mHolesGrid.AfterSelectChange += HolesGrid_AfterSelectChange;
            mHolesGrid.AfterRowActivate += HolesGrid_AfterRowActivate;
            mHolesGrid.BeforeCellActivate += HolesGrid_BeforeCellActivate;
            
            //NOTE: hide default group options toolbar
            mGridOptionsToolbarsManager.Toolbars["GridOptions"].Visible = false;

            if (!DesignMode)
                DisableBatchUpdateToolIfReadOnly();
        }

        /// <summary>
        /// The tool lookup is null-checked, so a toolbar without a SelectAll tool is ignored.
        /// </summary>
        public void SetSelectAllToolEnabled(bool enabled)
        {
            var tool = mGridOptionsToolbarsManager.Tools["SelectAll"];
            if (tool != null)
                tool.SharedProps.Enabled = enabled;
        }

        /// <summary>
        /// Each call replaces the whole data source, so row order and selection are rebuilt from
        /// PieceView.Holes; with no PieceView the grid is left as it was.
        /// </summary>
        public void PopulateGrid()
        {
            if (mCamControl.PieceView == null)
                return;

            UltraDataSource dataSource = new UltraDataSource();
            dataSource.CellDataUpdated += DataSource_CellDataUpdated;
            dataSource.RowDeleted += DataSource_RowDeleted;
            dataSource.RowAdded += DataSource_RowAdded;
            UltraDataBand band = dataSource.Band;
            // Columns must be added in HoleColumn order (0 to 8), because UpdateRow and
            // DataSource_CellDataUpdated address cells by those numbers.
            band.Columns.Add(CamViewerStrings.FaceCaption, typeof(FaceType));
            band.Columns.Add(CamViewerStrings.HoleTypeCaption, typeof(HoleType));
            band.Columns.Add(CamViewerStrings.DiameterCaption, typeof(Length));
            band.Columns.Add(CamViewerStrings.XValueCaption, typeof(Length));
            band.Columns.Add(CamViewerStrings.YValueCaption, typeof(Length));
            band.Columns.Add(CamViewerStrings.SlotEndXCaption, typeof(Length));
            band.Columns.Add(CamViewerStrings.SlotEndYCaption, typeof(Length));
            band.Columns.Add(CamViewerStrings.SlotLengthCaption, typeof(Length));
            band.Columns.Add(CamViewerStrings.SlotAngleCaption, typeof(double));

            foreach (HoleView hole in mCamControl.PieceView.Holes)
            {
                UltraDataRow row = dataSource.Rows.Add();
                UpdateRow(row, hole);
            }

            // Binding and clearing the active row can raise grid selection events; the flag keeps
            // them from deselecting holes in the 2D view.
            mSelectionChanging = true;
            {
                mHolesGrid.DataSource = dataSource;
                mHolesGrid.ActiveRow = null;
            }
            mSelectionChanging = false;

            // Columns 0 and 1 hold enums and become drop-down lists; column 8, the slot angle,
            // shows three decimals, so 45 reads as 45.000.
            mHolesGrid.DisplayLayout.Bands[0].Columns[0].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList; 
            mHolesGrid.DisplayLayout.Bands[0].Columns[1].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            mHolesGrid.DisplayLayout.Bands[0].Columns[8].Format = "#0.000";
            mHolesGrid.CreateEnumValueLists();

            // Removes entry 0 from the face drop-down, so that face cannot be chosen in the grid.
            var faceTypes = (Infragistics.Win.ValueList)mHolesGrid.DisplayLayout.Bands[0].Columns[(int)HoleColumn.FaceType].ValueList;
            faceTypes.ValueListItems.Remove(0);

            // Editors and colours are applied after binding, because they act on the grid's band
            // and rows, which exist only once the data source is set.
            HighlightClashingHoles();
            SetEditorControls();
        }

        /// <summary>
        /// Colours each row by whether its tagged hole clashes; rows without an UltraDataRow and
        /// HoleView tag keep their colour.
        /// </summary>
        private void HighlightClashingHoles()
        {
            foreach (var row in mHolesGrid.Rows)
            {
                var uRow = row.ListObject as UltraDataRow;
                if (uRow != null)
                {
                    var hole = uRow.Tag as HoleView;
                    if (hole != null)
                    {
                        if (hole.IsClashing())
                        {
                            row.Appearance.BackColor = System.Drawing.Color.Firebrick;
                        }
                        else
                        {
                            row.Appearance.BackColor = System.Drawing.Color.White;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the cells of existing rows in place without adding or removing any, so it suits
        /// moved holes; creating or deleting holes goes through PopulateGrid instead.
        /// </summary>
        public void UpdateGrid()
        {
            var dataSource = mHolesGrid.DataSource as UltraDataSource;

            if (dataSource != null)
            {
                foreach (UltraDataRow row in dataSource.Rows)
                {
                    var hole = row.Tag as HoleView;
                    if (hole != null)
                    {
                        UpdateRow(row, hole);
                    }
                }
            }
            HighlightClashingHoles();
        }

        /// <summary>
        /// Clearing every cell to DBNull first leaves columns that do not apply to the hole empty,
        /// such as slot columns for non-slots, and HolesGrid_BeforeCellActivate then refuses to
        /// activate those cells.
        /// </summary>
        private void UpdateRow(UltraDataRow row, HoleView hole)
        {
            foreach (UltraDataColumn col in row.Band.Columns)
            {
                row[col] = System.DBNull.Value;
            }

            row[(int)HoleColumn.FaceType] = hole.Face;
            row[(int)HoleColumn.HoleType] = hole.HoleType;
            if (hole.HoleType != HoleType.PopMark)
            {
                row[(int)HoleColumn.Diameter] = hole.Diameter;
            }
            else
            {
                // A pop mark never shows a diameter, and its model diameter is forced to 0 here.
                hole.Diameter = 0;
            }
            // The grid shows output positions, while edits in DataSource_CellDataUpdated are
            // written to Position.
            row[(int)HoleColumn.X] = (Length)hole.OutputPosition.X;
            row[(int)HoleColumn.Y] = (Length)hole.OutputPosition.Y;

            if (hole.HoleType == HoleType.Slot || hole.HoleType == HoleType.SquareSlot)
            {
                Vector2 position = hole.SlotEndOutputPosition;
                row[(int)HoleColumn.SlotEndX] = (Length)position.X;
                row[(int)HoleColumn.SlotEndY] = (Length)position.Y;
                row[(int)HoleColumn.SlotLength] = (Length)hole.SlotLength;
                row[(int)HoleColumn.SlotAngle] = hole.OutputSlotAngle;
            }

            // The tag is how every handler finds the hole behind a row.
            row.Tag = hole;
        }

        /// <summary>
        /// A new row copies face, type, diameter, positions, depth, head diameter and
        /// countersinking from the last hole. With no holes it uses web front, regular, diameter 20
        /// at the origin. The hole is appended to PieceView.Holes before the change is propagated.
        /// </summary>
        private void InitializeNewRow(UltraDataRow row)
        {
            HoleView prevHole = mCamControl.PieceView.Holes.LastOrDefault();
            HoleView newHole;

            if (prevHole != null)
                newHole = new HoleView(mCamControl.PieceView, prevHole.Face, prevHole.HoleType, prevHole.Diameter, prevHole.Position,
                    prevHole.SlotEndPosition, prevHole.Depth, prevHole.HeadDiameter, prevHole.CountersunkBored);
            else
                newHole = new HoleView(mCamControl.PieceView, FaceType.WebFront, HoleType.Regular, 20,
                    Vector2.Zero, Vector2.Zero, 0, 20, false);

            UpdateRow(row, newHole);
            mCamControl.PieceView.Holes.Add(newHole);
            OnValueChanged();
        }

        /// <summary>
        /// Shared tail of every edit: lay out the piece again, redraw the 2D view and flag solids
        /// for regeneration, save state, then recolour clashes.
        /// </summary>
        private void OnValueChanged()
        {
            mCamControl.PieceView.RefreshLayout();
            mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
            mCamControl.SaveState();
            HighlightClashingHoles();
        }

        /// <summary>
        /// Copies grid selection to the 2D view by deselecting all holes, then marking the hole of
        /// each selected row and of the active row.
        /// </summary>
        private void ShowSelectedItemsIn2dView()
        {
            if (mSelectionChanging)
                return;

            mSelectionChanging = true;
            {
                mCamControl.DeselectAllHoles();

                foreach (var row in mHolesGrid.Selected.Rows)
                {
                    if (row.ListObject != null)
                    {
                        var hole = (row.ListObject as UltraDataRow).Tag as HoleView;
                        if (hole != null) hole.Selected = true;
                    }
                }

                // The active row counts as selected even when it is not in Selected.Rows.
                if (mHolesGrid.ActiveRow != null && mHolesGrid.ActiveRow.ListObject != null)
                {
                    var hole = (mHolesGrid.ActiveRow.ListObject as UltraDataRow).Tag as HoleView;
                    if (hole != null) hole.Selected = true;
                }

                mCamControl.Invalidate();
            }
            mSelectionChanging = false;
        }

        public void ApplyLimitedVersionChanges()
        {
            ReadOnly = true;
            DisableBatchUpdateToolIfReadOnly();
        }

        #region Grid Editing

        /// <summary>
        /// Only for imperial units do Length columns get the container editor, which edits through
        /// the LengthString property; metric columns keep the grid's default editor.
        /// </summary>
        public void SetEditorControls()
        {
            foreach (var band in mHolesGrid.DisplayLayout.Bands)
            {
                foreach (var column in band.Columns)
                {
                    if (column.DataType == typeof(Length) && mHolesGrid.Units == UnitsOfMeasurement.Imperial)
                        column.EditorComponent = mImperialControlContainer;
                }
            }
        }

        /// <summary>
        /// Example: ReadOnly = false calls this with true, and the grid becomes editable only if
        /// the CamControl is neither view-only nor limited.
        /// </summary>
        internal void SetGridEditability(bool view2dDisplayedAndCamFleLoaded)
        {
            bool isEditable = view2dDisplayedAndCamFleLoaded && !ShouldBeReadOnly;

            UltraGridOverride layoutOverride = mHolesGrid.DisplayLayout.Override;
            layoutOverride.AllowUpdate = isEditable ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
            // When editable, deletion is left to the grid's default instead of True.
            layoutOverride.AllowDelete = isEditable ? Infragistics.Win.DefaultableBoolean.Default : Infragistics.Win.DefaultableBoolean.False;
            layoutOverride.AllowAddNew = isEditable ? AllowAddNew.TemplateOnTopWithTabRepeat : AllowAddNew.No;
            layoutOverride.CellClickAction = isEditable ? CellClickAction.EditAndSelectText : CellClickAction.CellSelect;
        }

        /// <summary>
        /// Only disables the tool; nothing here enables it again.
        /// </summary>
        private void DisableBatchUpdateToolIfReadOnly()
        {
            if (ShouldBeReadOnly)
                mGridOptionsToolbarsManager.Tools["Batch Update"].SharedProps.Enabled = false;
        }

        #endregion


        #region Event Handling

        /// <summary>
        /// Writes one edited cell into the tagged hole, then redraws the whole row, since a change
        /// such as the hole type alters which other cells are shown. Rows without a tag are
        /// ignored.
        /// </summary>
        private void DataSource_CellDataUpdated(object sender, CellDataUpdatedEventArgs e)
        {
            HoleView hole = (HoleView)e.Row.Tag;
            if (hole != null)
            {
                // Relies on column indices matching HoleColumn.
                HoleColumn column = (HoleColumn)e.Column.Index;
                switch (column)
                {
                    case HoleColumn.FaceType:
                        //correct hole position and angle if required
                        bool prevShared = hole.ParentPiece.IsSharedFace(hole.Face);
                        FaceType prevLinked = FaceTypeFunctions.GetSharedFaceType(hole.Face);
                        FaceType face = (FaceType)e.NewValue;

                        // Moving a hole from a shared face to its linked face mirrors it: Y
                        // becomes depth minus Y on web faces, or width minus Y on flanges, and the
                        // slot angle is negated. Example: depth 300 and Y 50 give 250.
                        if (prevShared && face == prevLinked)
                        {
                            Vector2 newPos = hole.Position;

                            if (hole.Face == FaceType.WebRear || hole.Face == FaceType.WebFront)
                            {
                                double depth = hole.ParentPiece.OriginalPiece.Section.Depth;
                                newPos.Y = depth - newPos.Y;
                            }
                            else if (hole.Face == FaceType.BotFlange || hole.Face == FaceType.TopFlange)
                            {
                                double width = hole.ParentPiece.OriginalPiece.Section.Width;
                                newPos.Y = width - newPos.Y;
                            }

                            hole.SlotAngleRadians = -hole.SlotAngleRadians;
                            hole.Position = newPos;
                        }

                        hole.Face = face;
                        break;

                    case HoleColumn.HoleType:
                        hole.HoleType = (HoleType)e.NewValue;
                        break;
                    case HoleColumn.Diameter:
                        hole.Diameter = (Length)e.NewValue;
                        break;
                    case HoleColumn.X:
                        hole.Position = new Vector2((Length)e.NewValue, hole.Position.Y);
                        break;
                    case HoleColumn.Y:
                        {
                            // After setting Position, OutputPosition is read back into Position,
                            // so the stored value is the one derived by OutputPosition; X edits
                            // skip this step.
                            hole.Position = new Vector2(hole.Position.X, (Length)e.NewValue);
                            var pos = hole.OutputPosition;
                            hole.Position = pos;
                        }
                        break;
                    case HoleColumn.SlotEndX:
                        hole.SlotEndPosition = new Vector2((Length)e.NewValue, hole.SlotEndPosition.Y);
                        break;
                    case HoleColumn.SlotEndY:
                        {
                            // Same read-back as for Y, using SlotEndOutputPosition.
                            hole.SlotEndPosition = new Vector2(hole.SlotEndPosition.X, (Length)e.NewValue);
                            var endPos = hole.SlotEndOutputPosition;
                            hole.SlotEndPosition = endPos;
                        }
                        break;
                    case HoleColumn.SlotAngle:
                        // The angle is set through the output-space property, matching what
                        // UpdateRow displays.
                        hole.OutputSlotAngle = (double)e.NewValue;
                        break;
                    case HoleColumn.SlotLength:
                        hole.SlotLength = (Length)e.NewValue;
                        break;
                    
                }

                UpdateRow(e.Row, hole);
                OnValueChanged();
            }
        }

        /// <summary>
        /// Removes the hole from the piece when its row is deleted; untagged rows are ignored.
        /// </summary>
        private void DataSource_RowDeleted(object sender, RowDeletedEventArgs e)
        {
            HoleView hole = (HoleView)e.Row.Tag;
            if (hole != null)
            {
                mCamControl.PieceView.DeleteHole(hole);
                OnValueChanged();
            }
        }

        /// <summary>
        /// Every added row gets a new hole, which InitializeNewRow builds.
        /// </summary>
        private void DataSource_RowAdded(object sender, RowAddedEventArgs e)
        {
            InitializeNewRow(e.Row);
        }

        #endregion

        #region CamControl Event Handlers

        /// <summary>
        /// A new file needs a full rebuild, and the Batch Update tool is checked again for
        /// read-only mode.
        /// </summary>
        private void CamControl_CamFileChanged(object sender, System.EventArgs e)
        {
            PopulateGrid();
            DisableBatchUpdateToolIfReadOnly();
        }

        /// <summary>
        /// Copies 2D selection into the grid. The active row is cleared first, and only data rows
        /// are scanned, so group-by rows are skipped.
        /// </summary>
        private void CamControl_SelectionChanged(object sender, System.EventArgs e)
        {
            if (mSelectionChanging)
                return;

            mSelectionChanging = true;
            {
                mHolesGrid.ActiveRow = null;
                List<UltraGridRow> selectedRows = new List<UltraGridRow>();
                
                var rowEnumerable = mHolesGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null);
                
                foreach (UltraGridRow row in rowEnumerable)
                {
                    var hole = (row.ListObject as UltraDataRow).Tag as HoleView;
                    if (hole != null && hole.Selected)
                        selectedRows.Add(row);
                }

                // Selection is replaced as a whole so holes deselected in the 2D view lose their
                // grid selection too.
                mHolesGrid.Selected.Rows.Clear();
                mHolesGrid.Selected.Rows.AddRange(selectedRows.ToArray());
            }
            mSelectionChanging = false;
        }

        /// <summary>
        /// A moved hole keeps its row, so refreshing the values is enough.
        /// </summary>
        private void CamControl_FeatureMoved(object sender, FeatureEventArgs e)
        {
            UpdateGrid();
        }

        /// <summary>
        /// Deletion and creation change the row count, so the grid is rebuilt.
        /// </summary>
        private void CamControl_FeatureDeleted(object sender, FeatureEventArgs e)
        {
            PopulateGrid();
        }

        private void CamControl_HoleCreated(object sender, System.EventArgs e)
        {
            PopulateGrid();
        }

        #endregion

        #region Grid Event Handlers

        private void HolesGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            ShowSelectedItemsIn2dView();
        }

        /// <summary>
        /// Activating a row also selects it, so the 2D view highlights it.
        /// </summary>
        private void HolesGrid_AfterRowActivate(object sender, System.EventArgs e)
        {
            mHolesGrid.ActiveRow.Selected = true;
            ShowSelectedItemsIn2dView();
        }

        private void HolesGrid_BeforeCellActivate(object sender, CancelableCellEventArgs e)
        {
            // Don't allow the user to select any null values, because they need to be
            // populated before they can be edited
            if (e.Cell.Value == System.DBNull.Value)
                e.Cancel = true;
        }

        private void HolesGrid_BeforeColumnHeaderLocalisation(object sender, BeforeColumnLocalisationEventArgs e)
        {
            e.SkipLocalisation = true;
        }

        /// <summary>
        /// Batch Update runs only with at least one selected row.
        /// </summary>
        private void GridOptionsToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Batch Update":
                    if (mHolesGrid.Selected.Rows.Count > 0)
                        mHolesGrid.BatchUpdate();
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Values are the data-source column indices set by PopulateGrid; RearSide (9) has no
        /// column there.
        /// </summary>
        public enum HoleColumn
        {
            FaceType = 0,
            HoleType = 1,
            Diameter = 2,
            X = 3,
            Y = 4,
            SlotEndX = 5,
            SlotEndY = 6,
            SlotLength = 7,
            SlotAngle = 8,
            RearSide = 9,
        }
    }
}

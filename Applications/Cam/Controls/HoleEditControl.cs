/*
 * Edits one group of holes on a piece through a property grid and a set of command buttons, and
 * passes each change on to the active HoleEditTool, which redraws the holes. The hole group in
 * mHoleGroup and the CamControl are shared by almost every method, so CamControl must be assigned
 * and CreateNewHoleGroup must run before the edit modes, flips or array commands are used. The
 * mode methods switch between a read-only location prompt and the editing view (grid plus
 * buttons). Array components in the grid are located by caption labels ending in a three-digit
 * index, and selecting one updates SelectedArrayIndex for the tool. OK and Clone check for
 * clashes, then commit the holes; Cancel either restores a saved piece state or deletes the holes
 * being created.
 */
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Geometry;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using TALLENEX.Shared.Controls.BaseControls;
using System.Drawing;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.Cam.Controls
{
    public partial class HoleEditControl : BaseControl
    {
        /// <summary>
        /// Set only by the four mode methods below; OK, Cancel and the Ctrl+Shift shortcuts branch
        /// on it.
        /// </summary>
        public enum HoleEditMode 
        {
            SELECTLOCATION,
            UPDATINGREFERENCEPOINT,
            EDITPLACEDHOLE,
            EDITSELECTEDHOLEPROPERTIES,

            UNKNOWN
        }
        /// <summary>
        /// Stays UNKNOWN until a mode method runs; in that state the keyboard shortcuts do nothing
        /// and Cancel takes the delete-holes branch.
        /// </summary>
        private HoleEditMode mMode = HoleEditMode.UNKNOWN;
        
        private CamControl mCamControl;
        private HoleViewGroup mHoleGroup;

        /// <summary>
        /// Snapshot cloned from mHoleGroup after each successful PlaceHoles; Clone builds the next
        /// group from it.
        /// </summary>
        private HoleViewGroup mPreviousHoleGroup;

        /// <summary>
        /// Filled by SavePieceStateForCancelWhenEditingExistingHoleProperties and restored by
        /// Cancel in EDITSELECTEDHOLEPROPERTIES mode; if it was never saved, Cancel skips the
        /// restore.
        /// </summary>
        private PieceState mPreHoleEditState;

        /// <summary>
        /// Index of the array component holding the current grid selection, or -1 when the
        /// selection is outside any component; set only by SelectedGridItemChanged.
        /// </summary>
        private int mSelectedArrayIndex = -1;


        #region Constructor

        /// <summary>
        /// Replaces the designer captions with string-resource captions and wires the event
        /// handlers that the designer leaves unwired.
        /// </summary>
        public HoleEditControl()
        {
            InitializeComponent();

            this.mSelectLocationTextBox.Text = "\n " + CamViewerStrings.HoleSelectFaceAndLocation;
            this.mSelectLocationTextBox.BackColor = Color.White;
            this.mSelectLocationTextBox.ReadOnly = true;
            // OK and Cancel get their click handlers here rather than in InitializeComponent, so
            // each is attached once per control.
            this.mOKButton.Click += new EventHandler(ClickOKButton);
            this.mCancelButton.Click += new EventHandler(ClickCancelButton);
            this.mOKButton.Text = StruCadSystemStrings.HoleDrillOkCaption;
            this.mCloneButton.Text = StruCadSystemStrings.HoleCloneCaption;
            this.mResetArraysButton.Text = StruCadSystemStrings.HoleResetArraysCaption;
            this.mRotateArraysButton.Text = StruCadSystemStrings.HoleRotateArraysCaption;
            this.mXFlipArraysButton.Text = StruCadSystemStrings.HoleAddXFlipArraysCaption;
            this.mYFlipArraysButton.Text = StruCadSystemStrings.HoleAddYFlipArraysCaption;
            this.mAddArrayButton.Text = StruCadSystemStrings.HoleAddArrayCaption;                
            
            SetupPropertyGridEvents();
            // Overrides the designer's false value once the command-key hook is in place.
            this.mPropertyGrid.EnableTabStops = true;
        }

        #endregion

        #region Properties

        public HoleEditMode Mode
        {
            get { return mMode; }
            set { mMode = value; }
        }

        public CamControl CamControl
        {
            get { return mCamControl; }
            set { mCamControl = value; }
        }


        /// <summary>
        /// The setter also makes the group the grid's SelectedObject, so assigning through this
        /// property rather than the field is what makes the grid show the group.
        /// </summary>
        public HoleViewGroup HoleGroupProperties
        {
            get { return mHoleGroup; }
            set 
            {mHoleGroup = value;
                this.mPropertyGrid.SelectedObject = value;
            }
        }

        public int SelectedArrayIndex
        {
            get { return mSelectedArrayIndex; }
        }

        #endregion

        #region Other Public Methods

        /// <summary>
        /// Returns false and leaves the selection unchanged when no item carries that exact label.
        /// </summary>
        public bool SelectPropertyGridItemByLabel(string itemLabel)
        {
            bool bSuccess = false;

            GridItem foundItem = FindPropertyGridItemByLabel(itemLabel);
            if (foundItem != null)
            {
                foundItem.Select();
                bSuccess = true;
            }
            return bSuccess;
        }

        #endregion

        #region Other Private Methods

        /// <summary>
        /// Walks every grid item and returns the first whose label matches exactly, or null. With
        /// duplicate labels the earliest in enumeration order wins.
        /// </summary>
        private GridItem FindPropertyGridItemByLabel(string itemLabel)
        {
            GridItem foundItem = null;
            List<GridItem> allItems = this.mPropertyGrid.EnumerateAllItems().ToList();
            foreach (GridItem item in allItems)
            {
                if (item.Label != null && item.Label == itemLabel)
                {
                    foundItem = item;
                    break;
                }
            }
            return foundItem;
        }

        private void SetupPropertyGridEvents()
        {

            this.mPropertyGrid.PropertyValueChanged +=new PropertyValueChangedEventHandler(PropertyValueChangedHandler);
            this.mPropertyGrid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(SelectedGridItemChanged);
            this.mPropertyGrid.ProcessCommandKeyEventHook += new ACPropertyGrid.ProcessCmdKeyHook(ProcessCommandKeyFromPropertyGrid);

        }

        /// <summary>
        /// Called from both ResetArrayDefaults and CreateNewHoleGroup; the HasItemChangedEvent
        /// guard stops a second lambda being attached, which would otherwise refresh the grid and
        /// recreate the holes twice for each change.
        /// </summary>
        private void SetupPropertyGridArrayEvents()
        {
            if (!this.mHoleGroup.ComponentsCollection.HasItemChangedEvent())
            {
                this.mHoleGroup.ComponentsCollection.ItemsChangedEvent += (sender, args) =>
                {
                    RefreshPropertyGrid();
                    RecreateHoles();
                };
            }
        }

        /// <summary>
        /// Does nothing unless the active user tool is a HoleEditTool; the tool rebuilds the holes
        /// from the group at its current Position.
        /// </summary>
        private void RecreateHoles()
        {
            HoleEditTool holeEditTool = this.mCamControl.ActiveUserTool as HoleEditTool;
            if (holeEditTool != null)
                holeEditTool.CreateHolesFromHoleEditControlGroupProperties(mHoleGroup.Position);
        }

        internal void RefreshPropertyGrid()
        {
            this.mPropertyGrid.Refresh();
        }

        internal void FocusPropertyGrid()
        {
            this.mPropertyGrid.Focus();
        }

        internal void SetPropertyGridVisible(bool visible)
        {            
            this.mPropertyGrid.Visible = visible;
        }

        private void splitContainer1_Panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Moves the group to the mirrored position across the profile width, then mirrors the
        /// array layout through the X flip handler.
        /// </summary>
        private void mFlipXInPieceButton_Click(object sender, EventArgs e)
        {
            HoleEditTool holeEditTool = this.mCamControl.ActiveUserTool as HoleEditTool;

            if (holeEditTool != null)
            {
                ProfileView profile = mCamControl.PieceView.GetProfileView(mHoleGroup.Face);

                RectangleF bounds = holeEditTool.CurrentHoleGroupBounds;
                Vector2 sizeVec = new Vector2(bounds.Width, bounds.Height);

                // The left edge is mirrored so that the far edge lands where the near edge was:
                // with profile width 1000, X 100 and bounds width 200, the group moves from
                // 100..300 to 700..900.
                mHoleGroup.Position = new Vector2(profile.ProfileSize.X - (mHoleGroup.Position.X + sizeVec.X), mHoleGroup.Position.Y);
            }

            // Runs even when the active tool is not a HoleEditTool, so alignment and component
            // order still flip although the position is unchanged.
            mXFlipArraysButton_Click(sender, e);
        }

        /// <summary>
        /// Same as the X version, but mirrors the Y position across the profile height and then
        /// applies the Y array flip.
        /// </summary>
        private void mFlipYInPieceButton_Click(object sender, EventArgs e)
        {
            HoleEditTool holeEditTool = this.mCamControl.ActiveUserTool as HoleEditTool;

            if (holeEditTool != null)
            {
                ProfileView profile = mCamControl.PieceView.GetProfileView(mHoleGroup.Face);

                RectangleF bounds = holeEditTool.CurrentHoleGroupBounds;
                Vector2 sizeVec = new Vector2(bounds.Width, bounds.Height);

                // Example: profile height 300, Y 20, bounds height 60 gives a new Y of 220, so the
                // group covers 220..280 instead of 20..80.
                mHoleGroup.Position = new Vector2(mHoleGroup.Position.X, profile.ProfileSize.Y - (mHoleGroup.Position.Y + sizeVec.Y));
            }

            mYFlipArraysButton_Click(sender, e);
        }

        /// <summary>
        /// Does nothing without a group; otherwise rebuilds the arrays with one default array and
        /// redraws.
        /// </summary>
        private void mResetArraysButton_Click(object sender, EventArgs e)
        {
            if (mHoleGroup != null)
            {
                this.ResetArrayDefaults();
                this.RefreshPropertyGrid();
                this.mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
                this.FocusPropertyGrid();
            }
        }

        /// <summary>
        /// Returns the last HoleArray in the collection, skipping trailing gaps, or null when there
        /// are no arrays.
        /// </summary>
        private HoleArray FindLastHoleArrayInGrid()
        {
            HoleArray holeArray = null;

            // Counting down to -1 also covers an empty collection, where i starts at -1 and the
            // loop body never runs.
            for (int i = mHoleGroup.ComponentsCollection.Count - 1; i != -1; i--)
            {
                HoleArrayComponent holeArrayComponent = mHoleGroup.ComponentsCollection[i];
                if (holeArrayComponent is HoleArray)
                {
                    holeArray = holeArrayComponent as HoleArray;
                    break;
                }
            }
            return holeArray;
        }

        /// <summary>
        /// Appends a gap and then a new array, with the gap's distance taken from the last
        /// component. Example on the X axis with [Array(spacing X 50)]: the collection becomes
        /// [Array, Gap(50), Array], and the new array copies both spacings of the first. On an
        /// empty collection only an array with default values is added.
        /// </summary>
        private void mAddArrayButton_Click(object sender, EventArgs e)
        {
            double lastGapOrArrayDistance = -1d;
            HoleArrayGap newHoleGap = null;
            if (mHoleGroup.ComponentsCollection.Count != 0)
            { 
                bool isXAxis = (mHoleGroup.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis);

                HoleArrayComponent lastComponent = mHoleGroup.ComponentsCollection[mHoleGroup.ComponentsCollection.Count - 1];
                // The distance follows the ordering axis: the spacing along that axis for an
                // array, or the distance for a gap. Any other component type leaves -1, so the gap
                // keeps its default distance.
                if (lastComponent is HoleArray)
                    lastGapOrArrayDistance = (double)(isXAxis ? (lastComponent as HoleArray).HoleSpacingX : (lastComponent as HoleArray).HoleSpacingY);
                else if (lastComponent is HoleArrayGap)
                    lastGapOrArrayDistance = (double)(lastComponent as HoleArrayGap).Distance;
                
                newHoleGap = AddGapAndFocus(lastGapOrArrayDistance);
            }
            // Searched after the gap was added, so the backwards scan skips the new gap and finds
            // the last real array.
            HoleArray previousArray = FindLastHoleArrayInGrid();
            AddArrayAndFocus(previousArray);

            if (newHoleGap != null)
            {
                // The new array sits at Count-1, so Count-2 is the new gap; it is expanded without
                // collapsing the array just expanded.
                ExpandHoleArrayItemAndSelectFirstChild(mHoleGroup.ComponentsCollection.Count - 2, false);
            }

            RefreshPropertyGrid();
            // Null event arguments make the handler recreate the holes while skipping its
            // hole-type branch.
            PropertyValueChangedHandler(sender, null);

            mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
        }

        /// <summary>
        /// Public entry point that clears the arrays, makes sure the collection's change handler is
        /// attached, then leaves a single default array.
        /// </summary>
        public void ResetArrayDefaults()
        {
            if (mHoleGroup != null)
            {
                mHoleGroup.ResetArrays();
                SetupPropertyGridArrayEvents();

                // add default array computed from HoleViewGroup defaults
                this.AddArrayAndFocus();
            }
        }

        /// <summary>
        /// The array is added before its spacings are copied, so any item-change handling on Add
        /// sees the default spacings first. It is then expanded and its first property selected,
        /// with the other components collapsed.
        /// </summary>
        private HoleArray AddArrayAndFocus(HoleArray previousArray = null)
        {
            HoleArray newHoleArray = new HoleArray();
            newHoleArray.Units = this.mCamControl.Units;
            newHoleArray.ImperialPrecision = this.mCamControl.ImperialPrecision;
            mHoleGroup.ComponentsCollection.Add(newHoleArray);

            // Only spacings are inherited; hole counts keep the HoleArray defaults.
            if (previousArray != null)
            {
                newHoleArray.HoleSpacingX = previousArray.HoleSpacingX;
                newHoleArray.HoleSpacingY = previousArray.HoleSpacingY;
            }

            this.FocusPropertyGrid();
            RefreshPropertyGrid();
            ExpandHoleArrayItemAndSelectFirstChild(mHoleGroup.ComponentsCollection.Count - 1, true);

            return newHoleArray;
        }

        /// <summary>
        /// -1 is the sentinel for keeping the HoleArrayGap's default distance; any other value,
        /// zero included, is applied.
        /// </summary>
        private HoleArrayGap AddGapAndFocus(double distance = -1d)
        {
            HoleArrayGap newHoleGap = new HoleArrayGap();
            newHoleGap.Units = this.mCamControl.Units;
            newHoleGap.ImperialPrecision = this.mCamControl.ImperialPrecision;
            if (distance != -1d)
                newHoleGap.Distance = (Length)distance;

            mHoleGroup.ComponentsCollection.Add(newHoleGap);

            this.FocusPropertyGrid();
            RefreshPropertyGrid();
            ExpandHoleArrayItemAndSelectFirstChild(mHoleGroup.ComponentsCollection.Count - 1, true);

            return newHoleGap;
        }

        /// <summary>
        /// Collapses every component item, expands the properties and arrays captions and the
        /// target component, then selects that component's first child, which in turn updates
        /// mSelectedArrayIndex through SelectedGridItemChanged.
        /// </summary>
        private void ExpandHoleArrayItemAndSelectFirstChild(int arrayIndex, bool unExpandAllOtherArrayItems = true)
        {
            GridItem gridItem;
            int i;
            string label;

            if (unExpandAllOtherArrayItems)
            {
                for (i = 0; i < mHoleGroup.ComponentsCollection.Count; i++)
                {
                    // Component labels use a three-digit index, so index 7 is looked up as the
                    // caption followed by [007]; SelectedGridItemChanged parses the same format.
                    label = StruCadSystemStrings.HoleArrayComponentItemCaption + "[" + i.ToString("D3") + "]";
                    gridItem = FindPropertyGridItemByLabel(label);
                    if (gridItem != null && gridItem.Expandable)
                        gridItem.Expanded = false;
                }
            }

            // now expand the int selected array thing
            string holeArrayPropertiesCaption = StruCadSystemStrings.HoleArrayPropertiesCaption;
            string holeArraysCaption = StruCadSystemStrings.HoleArraysCaption;
            string newSelectedArrayItemCaption = StruCadSystemStrings.HoleArrayComponentItemCaption + "[" + arrayIndex.ToString("D3") + "]";

            gridItem = FindPropertyGridItemByLabel(holeArrayPropertiesCaption);
            if (gridItem != null && gridItem.Expandable)
                gridItem.Expanded = true;

            gridItem = FindPropertyGridItemByLabel(holeArraysCaption);
            if (gridItem != null && gridItem.Expandable)
                gridItem.Expanded = true;
            

            gridItem = FindPropertyGridItemByLabel(newSelectedArrayItemCaption);
            if (gridItem != null && gridItem.Expandable)
                gridItem.Expanded = true;

            // An index with no matching label leaves the selection unchanged.
            if (gridItem != null)
            {
                gridItem = gridItem.GridItems[0];

                if (gridItem != null)
                    gridItem.Select();
            }
        }

        /// <summary>
        /// Turns the layout a quarter turn: swaps the ordering axis, remaps both alignments and
        /// swaps X and Y spacing and counts of each array. Gaps keep their distances.
        /// </summary>
        private void mRotateArraysButton_Click(object sender, EventArgs e)
        {
            if (mHoleGroup != null)
            {
                mHoleGroup.ArrayOrderingAxis = mHoleGroup.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis ? HoleViewGroup.ArrayOrderAxis.YAxis : HoleViewGroup.ArrayOrderAxis.XAxis;
                // Both old alignments are captured before either is reassigned, so the second
                // assignment still reads the original value.
                HoleViewGroup.HorizontalAlignment previousHorizontalAlignment = mHoleGroup.ArrayHorizontalAlignment;
                HoleViewGroup.VerticalAlignment previousVerticalAlignment = mHoleGroup.ArrayVerticalAlignment;                

                
                // Traced from X with Left/Top: the axis becomes Y, horizontal becomes Right (old
                // vertical Top) and vertical becomes Top (old horizontal Left). Rotating again
                // from Y with Right/Top gives Left/Top.
                if (mHoleGroup.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis)
                {
                    mHoleGroup.ArrayVerticalAlignment = previousHorizontalAlignment == HoleViewGroup.HorizontalAlignment.Left ? HoleViewGroup.VerticalAlignment.Bot : HoleViewGroup.VerticalAlignment.Top;
                    mHoleGroup.ArrayHorizontalAlignment = previousVerticalAlignment == HoleViewGroup.VerticalAlignment.Top ? HoleViewGroup.HorizontalAlignment.Left : HoleViewGroup.HorizontalAlignment.Right;
                }
                else // mHoleGroup.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.YAxis
                {
                    mHoleGroup.ArrayHorizontalAlignment = previousVerticalAlignment == HoleViewGroup.VerticalAlignment.Top ? HoleViewGroup.HorizontalAlignment.Right : HoleViewGroup.HorizontalAlignment.Left;
                    mHoleGroup.ArrayVerticalAlignment = previousHorizontalAlignment == HoleViewGroup.HorizontalAlignment.Left ? HoleViewGroup.VerticalAlignment.Top : HoleViewGroup.VerticalAlignment.Bot;
                }

                // array spacing
                foreach (HoleArrayComponent component in mHoleGroup.ComponentsCollection)
                {
                    if (component is HoleArray)
                    {
                        HoleArray holeArray = component as HoleArray;

                        // The old X values are held in temporaries because the X properties are
                        // overwritten before Y is set.
                        double tempspacingx = (double)holeArray.HoleSpacingX;
                        int tempNumx = holeArray.NumHolesX;

                        holeArray.HoleSpacingX = holeArray.HoleSpacingY;
                        holeArray.NumHolesX = holeArray.NumHolesY;

                        holeArray.HoleSpacingY = (Length)(double)tempspacingx;
                        holeArray.NumHolesY =  tempNumx;


                    }
                }

                RefreshPropertyGrid();
                RecreateHoles();                
                this.mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
                this.FocusPropertyGrid();
            }
            
        }
        
        /// <summary>
        /// Toggles the horizontal alignment between Left and Right; when arrays are ordered along
        /// X, also reverses the component order so the sequence mirrors too.
        /// </summary>
        private void mXFlipArraysButton_Click(object sender, EventArgs e)
        {
            if (mHoleGroup != null)
            {
                mHoleGroup.ArrayHorizontalAlignment = mHoleGroup.ArrayHorizontalAlignment == HoleViewGroup.HorizontalAlignment.Left ? HoleViewGroup.HorizontalAlignment.Right : HoleViewGroup.HorizontalAlignment.Left;

                // Example: [A1, Gap, A2] becomes [A2, Gap, A1]; when ordering is on Y only the
                // alignment changes.
                if (mHoleGroup.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis)
                {
                    // Components are copied out first because Clear empties the collection they
                    // are read back from.
                    List<HoleArrayComponent> tempList = new List<HoleArrayComponent>();
                    foreach (HoleArrayComponent comp in mHoleGroup.ComponentsCollection)
                    {
                        tempList.Add(comp);
                    }

                    mHoleGroup.ComponentsCollection.Clear();
                    for (int i = tempList.Count - 1; i >= 0; i--)
                    {
                        mHoleGroup.ComponentsCollection.Add(tempList[i]);
                    }
                }
                
                RefreshPropertyGrid();
                RecreateHoles();
                this.mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
                // Expands the component now last, which after a reversal is the one that was
                // first.
                this.ExpandHoleArrayItemAndSelectFirstChild(mHoleGroup.ComponentsCollection.Count - 1, true);
                this.FocusPropertyGrid();
            }
        }

        /// <summary>
        /// Y counterpart of the X flip: toggles Top and Bot, and reverses the component order only
        /// when arrays are ordered along Y.
        /// </summary>
        private void mYFlipArraysButton_Click(object sender, EventArgs e)
        {
            if (mHoleGroup != null)
            {
                mHoleGroup.ArrayVerticalAlignment = mHoleGroup.ArrayVerticalAlignment == HoleViewGroup.VerticalAlignment.Top ? HoleViewGroup.VerticalAlignment.Bot : HoleViewGroup.VerticalAlignment.Top;
                if (mHoleGroup.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.YAxis)
                {
                    List<HoleArrayComponent> tempList = new List<HoleArrayComponent>();
                    foreach (HoleArrayComponent comp in mHoleGroup.ComponentsCollection)
                    {
                        tempList.Add(comp);
                    }

                    mHoleGroup.ComponentsCollection.Clear();
                    for (int i = tempList.Count - 1; i >= 0; i--)
                    {
                        mHoleGroup.ComponentsCollection.Add(tempList[i]);
                    }
                }

                RefreshPropertyGrid();
                RecreateHoles();
                this.mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
                this.ExpandHoleArrayItemAndSelectFirstChild(mHoleGroup.ComponentsCollection.Count - 1, true);
                this.FocusPropertyGrid();
            }
        }

        /// <summary>
        /// Commits the holes being edited unless they clash. On a clash an error box is shown and
        /// false is returned, so callers keep the edit open.
        /// </summary>
        private bool PlaceHoles()
        {
            bool success = false;
            if (ClashesWithExistingHoles())
            {
                MessageBox.Show(StruCadSystemStrings.HoleArraysClashCaption, StruCadSystemStrings.ClashWithErrorsCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (mCamControl != null)
                    mCamControl.DeselectEverything();

                mCamControl.OnHoleCreated(true);
                // The snapshot is taken after the holes are committed, which is the state Clone
                // copies.
                mPreviousHoleGroup = mHoleGroup.Clone();              
                success = true;
            }
            

            return success;
        }

        /// <summary>
        /// Commits the current group and, on success, starts a new group from the snapshot with the
        /// same hole settings and cloned components. Focus returns to the grid even when placement
        /// fails.
        /// </summary>
        private void mCloneButton_Click(object sender, EventArgs e)
        {
            if (PlaceHoles())
            {
                CreateNewHoleGroup(mPreviousHoleGroup, mPreviousHoleGroup.ComponentsCollection);

                // CreateNewHoleGroup itself sets neither alignment nor ordering axis, so they are
                // copied here from the snapshot.
                this.mHoleGroup.ArrayHorizontalAlignment = this.mPreviousHoleGroup.ArrayHorizontalAlignment;
                this.mHoleGroup.ArrayVerticalAlignment = this.mPreviousHoleGroup.ArrayVerticalAlignment;
                this.mHoleGroup.ArrayOrderingAxis = this.mPreviousHoleGroup.ArrayOrderingAxis;

                RefreshPropertyGrid();
                RecreateHoles();
                this.mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
            }
            this.FocusPropertyGrid();
            
        }

        /// <summary>
        /// After a successful placement the control either ends the edit or returns to location
        /// picking for the next group, and records the group's diameter and first-array spacings as
        /// static defaults for later groups.
        /// </summary>
        private void ClickOKButton(object sender, EventArgs e)
        {
            if (PlaceHoles())
            {
                // Editing existing holes ends by switching to the SelectionTool; creating new
                // holes goes back to choosing a location.
                if (mMode == HoleEditMode.EDITSELECTEDHOLEPROPERTIES)
                    mCamControl.SelectUserTool(new SelectionTool());
                else
                    SelectHoleLocatioMode();

                // Read after the mode switch; mHoleGroup is still the group that was just placed.
                HoleViewGroup._defaultHoleDiameter = (double)mHoleGroup.Diameter;

                // Setup default values for next use (if there are 2 arrays then
                // pick the first array)
                if (mHoleGroup.ComponentsCollection.Count > 0)
                {
                    HoleArray holeArray = mHoleGroup.ComponentsCollection[0] as HoleArray;

                    if (holeArray != null)
                    {
                        var spacingX = (double) holeArray.HoleSpacingX;
                        // Zero spacings are skipped so a default is never reset to 0; if the first
                        // component is a gap, no spacing default is stored.
                        if (spacingX != 0)
                            HoleViewGroup._defaultHoleSpacingX = spacingX;
                        var spacingY = (double) holeArray.HoleSpacingY;
                        if (spacingY != 0)
                            HoleViewGroup._defaultHoleSpacingY = spacingY;
                    }
                }
            }
        }

        private void ClickCancelButton(object sender, EventArgs e)
        {
            // Editing existing holes rolls the piece back to the saved state; otherwise the holes
            // being created, which are the selected ones, are deleted and the control returns to
            // location picking.
            if (mMode == HoleEditMode.EDITSELECTEDHOLEPROPERTIES)
            {
                if (mPreHoleEditState != null)
                {
                    mPreHoleEditState.RestorePieceState(mCamControl.PieceView);
                    mCamControl.DeselectEverything();
                }

                mCamControl.SelectUserTool(new SelectionTool());
            }
            else
            {

                // if not the first time deal with holes
                DeleteCreatedHoles();
                // Redraw is needed because the holes were removed from the piece.
                mCamControl.Invalidate2DAndFlagSolidsForRegeneration();

                SelectHoleLocatioMode();
            }
        }

        /// <summary>
        /// Must be called before an edit in EDITSELECTEDHOLEPROPERTIES mode for Cancel to be able
        /// to undo it.
        /// </summary>
        public void SavePieceStateForCancelWhenEditingExistingHoleProperties()
        {
            mPreHoleEditState = PieceState.SavePieceState(mCamControl.PieceView);
        }
        
        /// <summary>
        /// Selected holes are taken as the ones being placed and unselected holes as those already
        /// on the piece. A clash needs the same face and intersecting bounding rectangles.
        /// </summary>
        private bool ClashesWithExistingHoles()
        {
            bool bClash = false;

            // Rectangle and face lists are built from the same hole lists, so index i in each
            // refers to the same hole.
            var selectedHoles = mCamControl.PieceView.Holes.Where(x => x.Selected == true).ToList<HoleView>();
            var placedHoles = mCamControl.PieceView.Holes.Where(x => x.Selected == false).ToList<HoleView>();

            var selectedHoleRects = selectedHoles.Select(x => x.GetBoundingRectangleNew()).ToList<RectangleF>();
            var placedHoleRects = placedHoles.Select(x => x.GetBoundingRectangleNew()).ToList<RectangleF>();
            var selectedHoleFaces = selectedHoles.Select(x => x.Face).ToList<FaceType>();
            var placedHoleFaces = placedHoles.Select(x => x.Face).ToList<FaceType>();

            for (int i = 0; i < selectedHoleRects.Count(); i++)
            {
                RectangleF selectedRect = selectedHoleRects[i];
                FaceType selectedHoleFace = selectedHoleFaces[i];
                
                for (int j = 0; j < placedHoleRects.Count(); j++)
                {
                    RectangleF placedRect = placedHoleRects[j];
                    FaceType placedHoleFace = placedHoleFaces[j];

                    // IntersectsWith needs a real overlap, so holes whose rectangles only touch
                    // (0..10 and 10..20) do not clash. The search stops at the first clash.
                    if (selectedHoleFace == placedHoleFace && selectedRect.IntersectsWith(placedRect))
                    {
                        bClash = true;
                        break;
                    }
                }
                if (bClash)
                    break;
            }

            return bClash;
        }

        /// <summary>
        /// Removes every selected hole from the piece, so any hole selected for another reason is
        /// removed as well.
        /// </summary>
        public void DeleteCreatedHoles()
        {
            if (mCamControl != null)             
                mCamControl.PieceView.Holes.RemoveAll(x => { return x.Selected; });
        }

        /// <summary>
        /// Recreates the holes on each grid edit while a HoleEditTool is active. A change to the
        /// hole type also re-filters the visible properties.
        /// </summary>
        private void PropertyValueChangedHandler(object sender, PropertyValueChangedEventArgs e)
        {
            if (mCamControl != null)
            {
                HoleEditTool holeEditTool = this.mCamControl.ActiveUserTool as HoleEditTool;
                if (holeEditTool != null)
                {
                    RecreateHoles();

                    // RefreshVisibleProperties leaves an array child selected, so the hole type
                    // item is reselected to keep the cursor on the edited field.
                    if (e != null && e.ChangedItem != null && e.ChangedItem.Label != null && e.ChangedItem.Label.StartsWith(StruCadSystemStrings.HoleTypeCaption))
                    {   
                        RefreshVisibleProperties();
                        SelectPropertyGridItemByLabel(StruCadSystemStrings.HoleTypeCaption);                                               
                    }
                                        
                }
            }
        }

        /// <summary>
        /// Walks from the new selection up through its parents until a component label parses, e.g.
        /// a child of the item ending [002] gives 2; outside any component the index is -1. The
        /// tool is told either way and the view redraws.
        /// </summary>
        private void SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
           
            GridItem gridItem = e.NewSelection;
            string arrayComponentItemName = StruCadSystemStrings.HoleArrayComponentItemCaption + "[";
            int arrIndex = -1;

            while (gridItem != null)
            {
                if (gridItem != null && gridItem.Label.StartsWith(arrayComponentItemName))
                {
                    // Reads exactly the three characters after the bracket, matching the D3 format
                    // used when labels are looked up.
                    string strIndex = gridItem.Label.Substring(arrayComponentItemName.Length, 3);
                    if (int.TryParse(strIndex, out arrIndex))
                        break;
                }

                gridItem = gridItem.Parent;
            }

            this.mSelectedArrayIndex = arrIndex;

            HoleEditTool holeEditTool = this.mCamControl.ActiveUserTool as HoleEditTool;
            if (holeEditTool != null)
                holeEditTool.OnSelectedHoleArrayChanged();

            this.mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
        }

        /// <summary>
        /// Sets the grid's BrowsableAttributes so only properties tagged for the current hole type
        /// are shown, then re-expands the last component.
        /// </summary>
        private void RefreshVisibleProperties()
        {
            if (this.mHoleGroup != null)
            {
                HoleType holeType = this.mHoleGroup.HoleType;
                                
                bool bIsSlotted = holeType == HoleType.Slot || holeType == HoleType.SquareSlot;
                bool bIsCountersunk = holeType == HoleType.CounterSunk;
                bool bIsBlind = holeType == HoleType.BlindHole;

                // Checked in order countersunk, blind, slotted (Slot or SquareSlot); every other
                // type falls to the standard hole attribute.
                if (bIsCountersunk)
                {
                    mPropertyGrid.BrowsableAttributes = new AttributeCollection(new CountersunkHoleAttribute(true));
                }
                else if (bIsBlind)
                {
                    mPropertyGrid.BrowsableAttributes = new AttributeCollection(new BlindHoleAttribute(true));
                }
                else if (bIsSlotted)
                {
                    mPropertyGrid.BrowsableAttributes = new AttributeCollection(new SlotAttribute(true));
                }
                else
                {
                    mPropertyGrid.BrowsableAttributes = new AttributeCollection(new StandardHoleAttribute(true));
                }

                ExpandHoleArrayItemAndSelectFirstChild(mHoleGroup.ComponentsCollection.Count - 1, true);
            }
        }

        /// <summary>
        /// Builds a fresh group on the piece from a clone of the given hole, shows it in the grid
        /// and fills its components.
        /// </summary>
        public void CreateNewHoleGroup(HoleView defaultHole, HoleArrayCollection defaultArray = null) 
        {
            mHoleGroup = new HoleViewGroup(mCamControl.PieceView, defaultHole.Clone());            
            this.HoleGroupProperties = mHoleGroup;

            // With no components given, the group starts with one default array.
            if (defaultArray == null)
                mHoleGroup.ComponentsCollection.Add(new HoleArray());
            else
            {
                // Each component is added as its Clone rather than the source instance.
                foreach (HoleArrayComponent component in defaultArray)
                {
                    mHoleGroup.ComponentsCollection.Add(component.Clone());
                }
            }
            SetupPropertyGridArrayEvents();

            this.RefreshPropertyGrid();
            this.FocusPropertyGrid();
            this.RefreshVisibleProperties();
            this.ExpandHoleArrayItemAndSelectFirstChild(mHoleGroup.ComponentsCollection.Count - 1, true);
        }

        /// <summary>
        /// Shows only the location prompt, hiding the grid and every button, and sets the status
        /// prompt. The keyboard shortcuts stop working in this mode.
        /// </summary>
        public void SelectHoleLocatioMode()
        {
            mMode = HoleEditMode.SELECTLOCATION;
            this.SetPropertyGridVisible(false);
         
            mSelectLocationTextBox.Visible = true;

            mOKButton.Visible = false;
            mCancelButton.Visible = false;
            mFlipXInPieceButton.Visible = false;
            mFlipYInPieceButton.Visible = false;
            mCloneButton.Visible = false;

            this.mResetArraysButton.Visible = false;
            this.mAddArrayButton.Visible = false;
            this.mRotateArraysButton.Visible = false;
            this.mXFlipArraysButton.Visible = false;
            this.mYFlipArraysButton.Visible = false;

            mCamControl.SetStatusText(CamViewerStrings.HolesSelectLocationPrompt);
        }

        /// <summary>
        /// Same layout as location mode, but leaves the status text unchanged.
        /// </summary>
        public void SelectUpdatingReferencePointMode()
        {
            mMode = HoleEditMode.UPDATINGREFERENCEPOINT;
            this.SetPropertyGridVisible(false);
         
            mSelectLocationTextBox.Visible = true;

            mOKButton.Visible = false;
            mCancelButton.Visible = false;
            mFlipXInPieceButton.Visible = false;
            mFlipYInPieceButton.Visible = false;
            mCloneButton.Visible = false;

            this.mResetArraysButton.Visible = false;
            this.mAddArrayButton.Visible = false;
            this.mRotateArraysButton.Visible = false;
            this.mXFlipArraysButton.Visible = false;
            this.mYFlipArraysButton.Visible = false;
        }

        /// <summary>
        /// Shows the grid and every button. mHoleGroup must already be set, since its component
        /// count is read at the end.
        /// </summary>
        public void EditPlacedHoleMode()
        {
            mMode = HoleEditMode.EDITPLACEDHOLE;
            this.SetPropertyGridVisible(true);
         
            mSelectLocationTextBox.Visible = false;

            mOKButton.Visible = true;
            mCancelButton.Visible = true;
            mFlipXInPieceButton.Visible = true;
            mFlipYInPieceButton.Visible = true;
            mCloneButton.Visible = true;

            this.mResetArraysButton.Visible = true;
            this.mAddArrayButton.Visible = true;
            this.mRotateArraysButton.Visible = true;
            this.mXFlipArraysButton.Visible = true;
            this.mYFlipArraysButton.Visible = true;

            mCamControl.SetStatusText(CamViewerStrings.HolePropertyEditCaption);

            this.mPropertyGrid.Focus();

            this.ExpandHoleArrayItemAndSelectFirstChild(mHoleGroup.ComponentsCollection.Count - 1, true);
        }

        /// <summary>
        /// Same as EditPlacedHoleMode, but also applies the hole-type property filter before
        /// expanding the last component.
        /// </summary>
        public void EditSelectedHolePropertiesMode()
        {
            mMode = HoleEditMode.EDITSELECTEDHOLEPROPERTIES;
            this.SetPropertyGridVisible(true);
         
            mSelectLocationTextBox.Visible = false;

            mOKButton.Visible = true;
            mCancelButton.Visible = true;
            mFlipXInPieceButton.Visible = true;
            mFlipYInPieceButton.Visible = true;
            mCloneButton.Visible = true;

            this.mResetArraysButton.Visible = true;
            this.mAddArrayButton.Visible = true;
            this.mRotateArraysButton.Visible = true;
            this.mXFlipArraysButton.Visible = true;
            this.mYFlipArraysButton.Visible = true;

            mCamControl.SetStatusText(CamViewerStrings.HolePropertyEditCaption);

            this.mPropertyGrid.Focus();

            RefreshVisibleProperties();

            this.ExpandHoleArrayItemAndSelectFirstChild(mHoleGroup.ComponentsCollection.Count - 1, true);
        }

        /// <summary>
        /// Returns true for a handled Ctrl+Shift shortcut (A add array, X and Y flip in piece, C
        /// clone), and only in the two edit modes; any other key returns false.
        /// </summary>
        private bool ProcessCommandKeyFromPropertyGrid(ref Message msg, Keys keyData)
        {
            if (this.mMode == HoleEditMode.EDITPLACEDHOLE || this.mMode == HoleEditMode.EDITSELECTEDHOLEPROPERTIES)
            {
                // The modifiers must be exactly Ctrl+Shift, so Ctrl+Shift+Alt+A is not handled.
                if ((keyData & Keys.Modifiers) == (Keys.Shift | Keys.Control))
                {                    
                    if ((keyData & Keys.KeyCode) == Keys.A)
                    {
                        mAddArrayButton_Click(null, null);
                        return (true);
                    }
                    else
                    {
                        if ((keyData & Keys.KeyCode) == Keys.X)
                        {
                            mFlipXInPieceButton_Click(null, null);
                            return (true);
                        }
                        else
                        {
                            if ((keyData & Keys.KeyCode) == Keys.Y)
                            {
                                mFlipYInPieceButton_Click(null, null);
                                return (true);
                            }
                            else
                            {
                                if ((keyData & Keys.KeyCode) == Keys.C)
                                {
                                    mCloneButton_Click(null, null);
                                    return (true);
                                }
                            }
                        }
                    }
                }
                
            }
            return (false);
        }

        #endregion
    }
}

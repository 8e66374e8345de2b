/*
 * Shows one ViewPoint as a single card in an Infragistics grid and reports the user's edits and
 * image clicks to whoever hosts the control. The constructor wraps the viewpoint in a one-item
 * list and binds it to the grid, replacing the designer's data source. It then sets captions,
 * makes the modified column read-only and formats its dates. Grid events turn the end of any edit
 * into ViewPointEditMadeEvent and a click on the image into ViewPointViewEvent. ExitEditing and
 * RefreshData act on row 0 only, since the list never holds more than one row.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using TALLENEX.Applications.StruWalker.Controls.ViewPoints;
using TALLENEX.Shared.StruCad;
using System.Collections.Generic;
using System.Drawing;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class ViewPointDataControl : UserControl
    {
        #region Keys
        /// <summary>
        /// These keys must match the column keys built in InitializeComponent, or the indexer
        /// lookups below fail.
        /// </summary>
        private static readonly String ViewPointImageColumnKey = "ViewPointImage";
        private static readonly String ViewPointModifiedColumnKey = "ModifiedDateTime";
        private static readonly String ViewPointNotesColumnKey = "Notes";
        #endregion

        private ViewPoint mViewPoint;

        public ViewPointDataControl(ViewPoint viewPoint)
        {
            // Must run first, because it creates the grid, bands and columns that the following
            // lines look up by key.
            InitializeComponent();

            // Get the detailed data for the sheet to be displayed
            var viewPoints = new List<ViewPoint>();
            viewPoints.Add(viewPoint);
            // Kept so the ViewPoint property returns the same object the grid row is bound to.
            mViewPoint = viewPoint;

            // Bind the grid to the data
            mViewPointGrid.DataSource = viewPoints;

            // Set up ViewPoint band display
            // Set up the Column Appearances and formatting
            mViewPointGrid.DisplayLayout.Bands[0].Columns[ViewPointModifiedColumnKey].Header.Caption = StruCadSystemStrings.ModifiedCaption;
            // ActivateOnly lets the cell take focus but blocks editing of the timestamp.
            mViewPointGrid.DisplayLayout.Bands[0].Columns[ViewPointModifiedColumnKey].CellActivation = Activation.ActivateOnly;
            // Joins the current culture's patterns; under en-US this gives "M/d/yyyy h:mm:ss tt".
            mViewPointGrid.DisplayLayout.Bands[0].Columns[ViewPointModifiedColumnKey].Format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

            // Guards the Rows[0] access in case binding produced no row.
            if (mViewPointGrid.DisplayLayout.Rows.Count > 0)
            {
                // Set View Point Image Alignment
                mViewPointGrid.DisplayLayout.Rows[0].Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            }

            // Set Group Headers
            foreach (Infragistics.Win.UltraWinGrid.UltraGridGroup group in mViewPointGrid.DisplayLayout.Bands[0].Groups)
                group.Header.Caption = SystemStringHandler.GetString(group.Key + "Caption");
        }

        #region Events
        public event ViewPointEditMadeEventHandler ViewPointEditMadeEvent;
        public event ViewPointViewEventHandler ViewPointViewEvent;
        /// <summary>
        /// Raises the event only when there are subscribers.
        /// </summary>
        public void OnViewPointEditEvent(EventArgs e)
        {
            if (ViewPointEditMadeEvent != null)
                ViewPointEditMadeEvent(this, e);
        }
        public void OnViewPointViewEvent(EventArgs e)
        {
            if (ViewPointViewEvent != null)
                ViewPointViewEvent(this, e);
        }

        #endregion

        #region Properties
        public ViewPoint ViewPoint
        {
            get { return mViewPoint; }
        }

        public bool IsEditing
        {
            // Active only while a cell holds an open editor, not merely when a cell is selected.
            get { return mViewPointGrid.ActiveCell != null && mViewPointGrid.ActiveCell.IsInEditMode;  }
        }
        #endregion

        #region Methods
        public void ExitEditing()
        {
            if (mViewPointGrid.ActiveCell != null && mViewPointGrid.ActiveCell.IsInEditMode)            
            {
                // Leaving edit mode commits the editor text into the cell value.
                mViewPointGrid.PerformAction(UltraGridAction.ExitEditMode);
                // Pushes the committed row values to the bound ViewPoint.
                mViewPointGrid.DisplayLayout.Rows[0].Update();
            }
        }

        public void RefreshData()
        {
            if (mViewPointGrid.DisplayLayout.Rows.Count > 0)
                mViewPointGrid.DisplayLayout.Rows[0].Refresh(RefreshRow.ReloadData);
        }

        #endregion

        #region Event Handlers
        private void ViewPointGrid_AfterExitEditMode(object sender, EventArgs e)
        {
            // Fires on every exit from edit mode, even when the value did not change.
            OnViewPointEditEvent(new EventArgs());
        }
        private void ViewPointGrid_MouseLeaveElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            // The element left may sit inside a cell, such as an editor part, so the code walks up
            // to the enclosing cell element; the result is null when there is none.
            CellUIElement aCellUIElement = (CellUIElement)(e.Element.GetAncestor(typeof(CellUIElement)));
            UltraGridCell aCell = null;

            if (aCellUIElement != null)
            {
                aCell = (UltraGridCell)aCellUIElement.GetContext(typeof(UltraGridCell));

                // Closes the editor only when the pointer leaves the cell that is being edited.
                if (aCell != null && mViewPointGrid.ActiveCell != null && mViewPointGrid.ActiveCell.IsInEditMode && aCell == mViewPointGrid.ActiveCell)
                    mViewPointGrid.PerformAction(UltraGridAction.ExitEditMode);
            }
        }
        private void ViewPointGrid_CellChange(object sender, CellEventArgs e)
        {
            // Once the text is cleared, an empty string is stored explicitly as the cell value.
            if (e.Cell.Text == string.Empty)
            {
                e.Cell.Value = string.Empty;
            }
        }
        private void ViewPointGrid_ClickCell(object sender, ClickCellEventArgs e)
        {
            // Only clicks on the image cell request viewing the viewpoint.
            if (e.Cell.Column.Key == ViewPointImageColumnKey)
                OnViewPointViewEvent(new EventArgs());
        }
        private void ViewPointGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Keeps the image cell's background white while it is selected or active.
            e.Row.Cells[ViewPointImageColumnKey].SelectedAppearance.BackColor = System.Drawing.Color.White;
            e.Row.Cells[ViewPointImageColumnKey].ActiveAppearance.BackColor = System.Drawing.Color.White;
        }
        #endregion
    }
}

/*
 * Drives the clash results panel: it hides and shows clash results in the grid and 3D view, ties
 * results to saved viewpoints, and sets which toolbar buttons are enabled. When no result is
 * passed in, most actions fall back to the results marked Selected in active jobs of mClashJobs.
 * SaveClashViewpoint writes each result's ViewpointIdentifier, and RestoreClashResultViewpoint
 * reads it back. MissingViewPoint clears identifiers whose viewpoint can no longer be found. After
 * changing result state, the grid is refreshed and the 3D view invalidated so both redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.Misc;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Shared.Controls;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker.Controls.ViewPoints;
using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinTree;
using TALLENEX.Applications.StruWalker.Properties;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Infragistics.Win;

namespace TALLENEX.Applications.StruWalker.Controls
{
  public partial class ClashToolControl : BaseToolControl
  {
    /// <summary>
    /// Sets Visible on the given results, or on the Selected results of active jobs when null is
    /// passed, then redraws the grid and the 3D view.
    /// </summary>
    private void ToggleClashResultVisibility(IEnumerable<ClashResult> selectedResults, bool visibie)
    {
      if (selectedResults == null)
      {
        // Flattens active jobs into their results and keeps only those whose Selected flag is set.
        selectedResults = from a in 
                            from job in mClashJobs where job.Active 
                            from result in job.Results select new { job, result } where a.result.Selected 
                            select a.result;
      }

      // ToList runs the query once, so every match gets the new value before any redraw.
      selectedResults.ToList().ForEach(result => result.Visible = visibie);
      mClashResultsGrid.Refresh();
      StruWalkerControl.View3DControl.Invalidate();
    }

    private void ShowAllClashResults()
    {
      // Unlike the toggle, this uses the document's ClashJobs and ignores both the Active and
      // Selected flags.
      StruWalkerControl.StruWalkerDocument.ClashJobs.SelectMany(job => job.Results).ToList().ForEach(result => result.Visible = true);
      mClashResultsGrid.Refresh();
      StruWalkerControl.View3DControl.Invalidate();
    }

    /// <summary>
    /// Draws a 16x16 swatch in the current job's colour for the given status, so mCurrentClashJob
    /// must already be set.
    /// </summary>
    private void AssignColourPickerDropDownImage(ClashResult.ResultStatus selectedValue)
    {
      Bitmap bitmap = new Bitmap(16, 16);

      using (Graphics g = Graphics.FromImage(bitmap))
      {
        g.FillRectangle(new SolidBrush(mCurrentClashJob.ClashStatusColours[selectedValue]), 2, 2, 12, 12);
        // DrawRectangle covers width plus one pixel, so 11 gives an outline over pixels 2 to 13,
        // the same span as the 12-pixel fill.
        g.DrawRectangle(new Pen(Color.Black), 2, 2, 11, 11);
        // The same bitmap is used for the normal and pressed states, so the swatch stays the same
        // when the button is pressed.
        mColourPickerDropDownButton.Appearance.Image = bitmap;
        mColourPickerDropDownButton.PressedAppearance.Image = bitmap;
      }
    }

    /// <summary>
    /// Returns a one-item list for the first data row the grid flags with
    /// IsEnumeratedForDataScroll, or null when no row qualifies.
    /// </summary>
    private IEnumerable<ClashResult> GetPickedClashResult()
    {
      UltraGridRow pickedRow = mClashResultsGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null).Cast<UltraGridRow>().Where(row => row.IsEnumeratedForDataScroll).FirstOrDefault();

      if (pickedRow != null)
      {
        return new List<ClashResult>() { pickedRow.ListObject as ClashResult };
      }

      return null;
    }

    /// <summary>
    /// Either updates a result's existing viewpoint or attaches it to a viewpoint built from the
    /// current camera, then activates the viewpoint in the main form. For example, with three
    /// results where A has a valid viewpoint and B and C have none, A's viewpoint is overwritten
    /// and one new viewpoint named after B is shared by B and C.
    /// </summary>
    private void SaveClashViewpoint(ClashResult pickedResult)
    {
      IEnumerable<ClashResult> selectedResults = null;

      if (pickedResult == null)
      {
        // The query is deferred, so Count, the loop and RefreshSelectGridRows each evaluate it
        // again against the current Selected flags.
        selectedResults = from a in
                            from job in mClashJobs where job.Active
                            from result in job.Results select new { job, result }
                          where a.result.Selected
                          select a.result;
      }
      else
      {
        selectedResults = new List<ClashResult>() { pickedResult }.AsEnumerable();
      }

      if (selectedResults.Count() > 0)
      {
        ViewPoint newViewpoint = null;
        ViewPoint existingViewpoint = null;
        List<StruWalkerModel> currentModels = StruWalkerControl.StruWalkerDocument.Models.ToList();

        foreach (ClashResult result in selectedResults)
        {
          bool addedViewpoint = false;

          if (!string.IsNullOrEmpty(result.ViewpointIdentifier))
          {
            ViewPoint clashViewpoint = StruWalkerControl.StruWalkerDocument.ViewPoints.Find(viewpoint => viewpoint.Identifier == result.ViewpointIdentifier);

            if (clashViewpoint != null)
            {
              // A viewpoint with no camera value is treated as absent, and the result falls
              // through to the new shared viewpoint.
              if (clashViewpoint.Viewpoint.HasValue)
              {
                clashViewpoint.Viewpoint = StruWalkerControl.View3DControl.Camera.CameraSetup;
                clashViewpoint.ViewPointImage = StruWalkerControl.View3DControl.GetScreenshotThumbnail(256, 256, true);
                clashViewpoint.HiddenEntities = StruWalkerControl.StruWalkerDocument.HiddenEntities;
                clashViewpoint.EnabledClipPlanes = StruWalkerControl.StruWalkerDocument.EnabledClipPlanes;

                if (IsolateClashResultActive)
                {
                  clashViewpoint.IsolatedClashEntities = new Pair<Entity, Entity>(result.ObjectA, result.ObjectB);
                }

                clashViewpoint.ModifiedDateTime = DateTime.Now;

                // Notes are copied only into an empty field, so text already on the viewpoint is
                // kept.
                if (string.IsNullOrEmpty(clashViewpoint.Notes) && !string.IsNullOrEmpty(result.Notes))
                {
                  clashViewpoint.Notes = result.Notes;
                }

                // When several results have valid viewpoints, the last one updated is the one
                // activated, unless a new viewpoint was also created.
                existingViewpoint = clashViewpoint;
                addedViewpoint = true;
                clashViewpoint.SetEntityVisualSettings(StruWalkerControl.StruWalkerDocument);
              }
            }
          }

          if (!addedViewpoint)
          {
            // Only the first result without a usable viewpoint builds the new viewpoint; later
            // ones reuse it.
            if (newViewpoint == null)
            {
              newViewpoint = new ViewPoint();
              newViewpoint.ModifiedDateTime = DateTime.Now;
              newViewpoint.Name = result.ReferenceText;
              newViewpoint.Notes = result.Notes;
              newViewpoint.Viewpoint = StruWalkerControl.View3DControl.Camera.CameraSetup;

              if (result.ObjectA != null)
              {
                newViewpoint.ParentModelIdentifiers.Add(result.ObjectA.ParentModel.Identifier);
              }
              if (result.ObjectB != null)
              {
                newViewpoint.ParentModelIdentifiers.Add(result.ObjectB.ParentModel.Identifier);
              }

              newViewpoint.ViewPointImage = StruWalkerControl.View3DControl.GetScreenshotThumbnail(256, 256, true);
              
              // If neither clash object gives a parent model, the viewpoint is tied to every model
              // in the document.
              if (newViewpoint.ParentModelIdentifiers.Count == 0)
              {
                newViewpoint.ParentModelIdentifiers = currentModels.Select(model => model.Identifier).ToList();
              }

              newViewpoint.HiddenEntities = StruWalkerControl.StruWalkerDocument.HiddenEntities;
              newViewpoint.EnabledClipPlanes = StruWalkerControl.StruWalkerDocument.EnabledClipPlanes;

              if (IsolateClashResultActive)
              {
                newViewpoint.IsolatedClashEntities = new Pair<Entity, Entity>(result.ObjectA, result.ObjectB);
              }

              newViewpoint.SetEntityVisualSettings(StruWalkerControl.StruWalkerDocument);

              newViewpoint.SetEntityVisualSettings(StruWalkerControl.StruWalkerDocument);
              StruWalkerControl.StruWalkerDocument.ViewPoints.Add(newViewpoint);
            }

            result.ViewpointIdentifier = newViewpoint.Identifier;
          }
        }

        RefreshSelectGridRows(selectedResults);
        IStruWalkerFormInterface mainForm = StruWalkerForm;

        if (mainForm != null)
        {
          mainForm.EnableViewPointTool(true);
          // The new viewpoint takes priority, and the flag passed is true only when one was
          // created.
          mainForm.ActivateViewPoint(newViewpoint != null ? newViewpoint : existingViewpoint, newViewpoint != null ? true : false);
        }
      }
      else
      {
        MessageBox.Show(StruCadSystemStrings.ClashSelectResultWarningCaption, StruCadSystemStrings.ClashCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// Shows the viewpoint linked to the given result, or to the first Selected result in active
    /// jobs, and does nothing when that result has no identifier.
    /// </summary>
    private void RestoreClashResultViewpoint(ClashResult selected)
    {
      ViewPoint viewpoint = null;

      if (selected == null)
      {
        selected = (from a in
                       from job in mClashJobs where job.Active
                       from result in job.Results select new { job, result }
                     where a.result.Selected
                     select a.result).FirstOrDefault();
      }

      if (selected != null && !string.IsNullOrEmpty(selected.ViewpointIdentifier))
      {
        viewpoint = StruWalkerControl.StruWalkerDocument.ViewPoints.Find(item => item.Identifier == selected.ViewpointIdentifier);

        if (viewpoint != null)
        {
          if (viewpoint.Viewpoint.HasValue)
          {
            IStruWalkerFormInterface mainForm = StruWalkerForm;

            if (mainForm != null)
            {
              mainForm.ViewViewPoint(viewpoint);
            }
          }
          else
          {
            // The identifier is treated as stale whether its viewpoint is gone or has no camera
            // value.
            MissingViewPoint(selected.ViewpointIdentifier, true);
          }
        }
        else
        {
          MissingViewPoint(selected.ViewpointIdentifier, true);
        }
      }
    }

    /// <summary>
    /// Optionally warns, then clears the identifier on every grid data row whose result refers to
    /// it and repaints only those rows.
    /// </summary>
    public void MissingViewPoint(string identifier, bool bDisplayWarning)
    {
      if (bDisplayWarning)
      {
        MessageBox.Show(StruCadSystemStrings.ClashMissingViewPointWarningCaption, StruCadSystemStrings.ClashCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      foreach (UltraGridRow row in mClashResultsGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null).Cast<UltraGridRow>())
      {
        ClashResult result = row.ListObject as ClashResult;

        if (result != null && result.ViewpointIdentifier == identifier)
        {
          result.ViewpointIdentifier = null;
          row.Refresh(RefreshRow.RefreshDisplay);
        }
      }
    }

    private void UpdateJobToolEnable(List<ClashJob> jobs)
    {
      ButtonTool removeTool = mClashToolbarsManager.Tools["RemoveClashJob"] as ButtonTool;
      ButtonTool startTool = mClashToolbarsManager.Tools["StartClashJob"] as ButtonTool;
      ButtonTool stopTool = mClashToolbarsManager.Tools["StopClashJob"] as ButtonTool;

      // If any of the three tools is missing, none of their states change.
      if (removeTool != null && startTool != null && stopTool != null)
      {
        // With an empty list, every Any check is false and all three buttons are disabled.
        removeTool.SharedProps.Enabled = jobs.Any(job => job.Active);
        // Start requires an active job that is not processing, not in error, and has at least one
        // selection group.
        startTool.SharedProps.Enabled = jobs.Any(job => job.Active && job.Status != ClashJob.ClashStatus.Processing && job.Status != ClashJob.ClashStatus.Error && job.SelectionGroups.Count > 0);
        stopTool.SharedProps.Enabled = jobs.Any(job => job.Active && job.Status == ClashJob.ClashStatus.Processing);
      }
    }

    private void UpdateGroupAddRemoveToolEnable()
    {
      bool enable = false;

      // Stops at the first selected row whose tagged group belongs to the current job.
      foreach (UltraGridRow row in mSelectionGroupsGrid.Selected.Rows)
      {
        ClashGroup group = row.Tag as ClashGroup;
        if (group != null && mCurrentClashJob != null && mCurrentClashJob.SelectionGroups.Contains(group))
        {
          enable = true;
          break;
        }
      }

      ButtonTool removeTool = mClashToolbarsManager.Tools["RemoveClashGroup"] as ButtonTool;
      if (removeTool != null)
      {
        removeTool.SharedProps.Enabled = enable && mCurrentClashJob != null && !mCurrentClashJob.Locked;
      }

      ButtonTool addTool = mClashToolbarsManager.Tools["AddClashGroup"] as ButtonTool;
      if (addTool != null)
      {
        // Adding groups ignores the grid selection and depends only on the current job being
        // unlocked and not processing.
        addTool.SharedProps.Enabled = mCurrentClashJob != null && !mCurrentClashJob.Locked && mCurrentClashJob.Status != ClashJob.ClashStatus.Processing;
      }
    }

    private void UpdateSetToolEnable(ClashSelection clashSelection)
    {
      ButtonTool removeTool = mClashToolbarsManager.Tools["RemoveSelectionSet"] as ButtonTool;
      ButtonTool addTool = mClashToolbarsManager.Tools["AddFromView"] as ButtonTool;
      ButtonTool removeFromTool = mClashToolbarsManager.Tools["RemoveFromSelectionSet"] as ButtonTool;
      ButtonTool viewTool = mClashToolbarsManager.Tools["ViewSelected"] as ButtonTool;

      if (removeTool != null && addTool != null && removeFromTool != null && viewTool != null)
      {
        removeTool.SharedProps.Enabled = StruWalkerControl.StruWalkerDocument.ClashSelectionSets.Count > 0;
        addTool.SharedProps.Enabled = clashSelection != null && StruWalkerControl.GetSelectedEntities().Count() > 0;
        // ContainsKey is checked before the indexer so a selection set with no tree data disables
        // the button instead of throwing.
        removeFromTool.SharedProps.Enabled = clashSelection != null && clashSelection.EntityIndexes.Count > 0 && mSelectionSetData.ContainsKey(clashSelection) && mSelectionSetData[clashSelection].SelectedNodes.Count > 0;
        viewTool.SharedProps.Enabled = clashSelection != null && clashSelection.EntityIndexes.Count > 0;
      }
    }

    private void UpdateResultToolEnable(List<ClashResult> selectedResults)
    {
      UltraToolbar toolBar = mClashToolbarsManager.Toolbars["ClashResultsToolbar"];

      if (toolBar != null)
      {
        // This tool comes from the results toolbar as a ToolBase, while the rest come from the
        // manager's shared collection as ButtonTool, so a missing or differently typed tool there
        // gives null.
        ToolBase hideSymbolTool = toolBar.Tools["HideClashSymbol"];
        ButtonTool showSymbolTool = mClashToolbarsManager.Tools["ShowClashSymbol"] as ButtonTool;
        ButtonTool showAllSymbolsTool = mClashToolbarsManager.Tools["ShowAllClashSymbols"] as ButtonTool;
        ButtonTool fitClashesTool = mClashToolbarsManager.Tools["FitClashes"] as ButtonTool; 
        ButtonTool isolateClashTool = mClashToolbarsManager.Tools["IsolateClash"] as ButtonTool;
        ButtonTool saveViewpointTool = mClashToolbarsManager.Tools["SaveClashViewpoint"] as ButtonTool;
        ButtonTool flyToTool = mClashToolbarsManager.Tools["FlyToClash"] as ButtonTool;
        ButtonTool restoreViewpointTool = mClashToolbarsManager.Tools["RestoreViewpoint"] as ButtonTool;
      }
    }
  }
}

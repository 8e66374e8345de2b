/*
 * Keeps the current clash job's filters in step with the omit-welds and omit-bolts checkboxes,
 * refreshes the filter add/remove tools when the filter grid selection changes, and disposes the
 * control's components. Each checkbox handler does nothing without a current clash job. Otherwise
 * it marks the job as having changed filters and collects the identifiers of existing matching
 * filters. It then removes those filters when the box is cleared, or asks ClashBusinessLogic to
 * create one when the box is checked and none exists. The job's filter list is repopulated only
 * when something actually changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using TALLENEX.Shared.Controls;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Imports;

namespace TALLENEX.Applications.StruWalker.Controls
{
    using Clash;
    using Body = StruWalkerModel.Body;

    public partial class ClashToolControl : BaseToolControl
    {
        private void OmitWeldsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (mCurrentClashJob != null)
            {
                // The tracker is only overwritten when it already holds a value, so a null tracker
                // stays null and no change is recorded.
                if (mFiltersChanged.HasValue)
                {
                    mFiltersChanged = new Pair<ClashJob, bool>(mCurrentClashJob, true);
                }

                bool lFiltersChanged;
                List<string> lFilterIdentities = HasBodyTypeFilter(mCurrentClashJob, Body.BodyType.Weld);
                if (lFilterIdentities.Count > 0)
                {
                    // If matching filters already exist and the box is checked, welds are already
                    // omitted and nothing changes. Clearing the box removes every matching filter
                    // in one pass.
                    if (mOmitWeldsCheckBox.Checked == false)
                    {
                        mCurrentClashJob.Filters.RemoveAll((filter) => lFilterIdentities.Contains(filter.Identifier));
                        lFiltersChanged = true;
                    }
                    else
                    {
                        lFiltersChanged = false;
                    }
                }
                else
                {
                    if (mOmitWeldsCheckBox.Checked == true)
                    {
                        // The creator's result decides whether the grid is repopulated, so a weld
                        // filter that was not created leaves the display untouched.
                        lFiltersChanged = ClashBusinessLogic.CreateWeldFilter(StruWalkerControl.StruWalkerDocument.Models,
                                                                              mCurrentClashJob);
                    }
                    else
                    {
                        lFiltersChanged = false;
                    }
                }

                if (lFiltersChanged == true)
                {
                    PopulateClashJobFilters(mCurrentClashJob, true);
                }
            }
        }

        private void OmitBoltsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (mCurrentClashJob != null)
            {
                if (mFiltersChanged.HasValue)
                {
                    mFiltersChanged = new Pair<ClashJob, bool>(mCurrentClashJob, true);
                }
                // Bolt filters are recognised three ways: a bolt body-type filter, an
                // object-source "Body Type" attribute starting with the bolt caption, and a
                // PXX-source "Family" attribute starting with it.
                List<string> lFilterIdentities = HasBodyTypeFilter(mCurrentClashJob, Body.BodyType.Bolt);
                {
                    List<string> lObjectBoltTypeFilters = HasAttributeStartsWithFilter(mCurrentClashJob, StruWalkerModel.ModelSource.INI_Object, "Body Type", StruCadSystemStrings.BoltCaption);
                    foreach (string lIdentifier in lObjectBoltTypeFilters)
                    {
                        // Skipping identifiers already collected keeps each filter listed once,
                        // e.g. a filter matched by both the body-type and family checks is added
                        // only once.
                        if (!lFilterIdentities.Contains(lIdentifier))
                        {
                            lFilterIdentities.Add(lIdentifier);
                        }
                    }

                    List<string> lObjectBoltFamilyFilters = HasAttributeStartsWithFilter(mCurrentClashJob, StruWalkerModel.ModelSource.PXX, "Family", StruCadSystemStrings.BoltCaption);
                    foreach (string lIdentifier in lObjectBoltFamilyFilters)
                    {
                        if (!lFilterIdentities.Contains(lIdentifier))
                        {
                            lFilterIdentities.Add(lIdentifier);
                        }
                    }
                }

                bool lFiltersChanged;
                // This follows the same decision as the weld handler: remove all collected filters
                // when the box is cleared, create one when it is checked and none was found.
                if (lFilterIdentities.Count > 0)
                {
                    if (mOmitBoltsCheckBox.Checked == false)
                    {
                        mCurrentClashJob.Filters.RemoveAll((filter) => lFilterIdentities.Contains(filter.Identifier));
                        lFiltersChanged = true;
                    }
                    else
                    {
                        lFiltersChanged = false;
                    }
                }
                else
                {
                    if (mOmitBoltsCheckBox.Checked == true)
                    {
                        lFiltersChanged = ClashBusinessLogic.CreateBoltFilter(StruWalkerControl.StruWalkerDocument.Models,
                                                                              mCurrentClashJob);
                    }
                    else
                    {
                        lFiltersChanged = false;
                    }
                }

                if (lFiltersChanged == true)
                {
                    PopulateClashJobFilters(mCurrentClashJob, true);
                }
            }
        }

        private void FiltersGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // A selection change can change which filters are available to remove, so the
            // add/remove tool states are recalculated.
            UpdateFilterAddRemoveToolEnable();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, while the base class
            // is always given the call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

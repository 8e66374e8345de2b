/*
 * Builds the entity context menu for the 3D view each time it is about to drop down, and handles
 * two related events and the similar-entity menu clicks. The dropdown handler stops early in some
 * cases: when Shift is held or certain modes are active, or when the cursor is over a visible
 * clash result, in which case the clash menu is shown instead. Otherwise it sets the display-state
 * checks, enables or disables items from the current selection, and fills the fixed-size assembly
 * and similar-entity submenus. Each submenu slot stores its target in the tool Tag, which the
 * click handlers read back. SimilarSelect_ToolClick then adds every entity whose configured
 * attributes equal those of a selected entity to the selection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Applications.StruWalker.Forms;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.Imports;
using TALLENEX.Shared.Utility;
using static TALLENEX.Applications.StruWalker.Controls.LicenseChecker;

namespace TALLENEX.Applications.StruWalker
{
    public partial class MainStruWalkerForm : BaseRibbonForm, IStruWalkerFormInterface
    {
        /// <summary>
        /// Handles the AlternateModelImportCompleted event of the StruWalkerControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TALLENEX.Applications.StruWalker.Controls.ModelImportCompleteEventArgs"/> instance containing the event data.</param>
        private void StruWalkerControl_AlternateModelImportCompleted(object sender, ModelImportCompleteEventArgs e)
        {
            // The Contains check keeps a document from being listed twice when its import
            // completes again, and ComparisonToolCounter is only advanced when a row is actually
            // added, so it is the index the next new row gets.
            if (!mComparisonDocumentList.Contains(e.ImportedDocument))
            {
                mComparisonDocumentList.Add(e.ImportedDocument);
                mComparisonModeControl.AddToListView(ComparisonToolCounter, e.ImportedDocument);
                ComparisonToolCounter++;
            }
        }

        /// <summary>
        /// Handles the ApplyClicked event of the ColourByAttributeTemplateForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ApplyTemplateEventArgs"/> instance containing the event data.</param>
        private void ColourByAttributeTemplateForm_ApplyClicked(object sender, ApplyTemplateEventArgs e)
        {
            ApplyTemplate(e.AttributeTemplate);
        }

        /// <summary>
        /// Handles the BeforeToolDropdown event of the EntityPopupMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelableToolEventArgs"/> instance containing the event data.</param>
        private void EntityPopupMenu_BeforeToolDropdown(object sender, CancelableToolEventArgs e)
        {
            // If the shift key is pressed cancel the drop down and display the default mouse controls popup menu.
            if (User32_DLL.GetKeyState(User32_DLL.VK_SHIFT) < 0 || mStruWalkerControl.FullScreen ||
                ((StateButtonTool) mToolbarsManager.Tools["MarkUp"]).Checked || mStruWalkerControl.StruWalkerDocument.Models.Count == 0 ||
                ((PopupGalleryTool) mToolbarsManager.Tools["Measure"]).Checked)
            {
                // GetKeyState returns a negative value while the key is down, so a held Shift or
                // any of the listed modes cancels the dropdown before any menu item is touched.
                e.Cancel = true;
                return;
            }

            // MousePosition is in screen coordinates; converting it to this form's client
            // coordinates gives the point that is tested against each clash result rectangle
            // below.
            var currentPoint = PointToClient(MousePosition);
            // Flattens the visible results of every active clash job in job order, so when
            // rectangles overlap the first matching result wins.
            var clashResults = from job in mStruWalkerControl.StruWalkerDocument.ClashJobs
                               where job.Active
                               from result in job.Results
                               where result.Visible
                               select result;

            foreach (var clashResult in clashResults)
            {
                var clashRectangle = clashResult.GetClashResultRectangle(mStruWalkerControl.View3DControl);
                if (clashRectangle.Contains(currentPoint))
                {
                    // The clash tool is created once, on the first hit, and reused for later hits
                    // with the same clash job collection it was built with.
                    if (mClashTool == null)
                    {
                        mClashTool = new ClashToolControl(mStruWalkerControl.StruWalkerDocument.ClashJobs);
                        mClashTool.SetStruWalkerControl(StruWalkerControl);
                    }
                    mClashTool.DisplayClashResultMenu();
                    e.Cancel = true;
                    return;
                }
            }

            var displayState = mStruWalkerControl.GetSelectedDisplayState();

            // With no display states there is nothing to configure, so the menu is left to drop
            // down after its appearance is switched by passing false.
            if (displayState.Count == 0)
            {
                UpdateStruWalkerControlContextMenuAppearance(false);
                return;
            }
            UpdateStruWalkerControlContextMenuAppearance(true);

            var hidden = (StateButtonTool) mToolbarsManager.Tools["SelectionHidden"];
            var edged = (StateButtonTool) mToolbarsManager.Tools["SelectionEdges"];
            var faced = (StateButtonTool) mToolbarsManager.Tools["SelectionFaces"];
            var edgedAndFaced = (StateButtonTool) mToolbarsManager.Tools["SelectionEdgesandFaces"];

            // Detaching the handler keeps the programmatic Checked changes below from reaching
            // ToolbarsManager_ToolClick as if the user had clicked; it is reattached once the
            // checks are set.
            mToolbarsManager.ToolClick -= ToolbarsManager_ToolClick;
            // All four checks are cleared first and then set per state, so a selection mixing,
            // say, hidden and edged entities ends with both of those items checked.
            hidden.Checked = false;
            edged.Checked = false;
            faced.Checked = false;
            edgedAndFaced.Checked = false;

            foreach (var ds in displayState)
            {
                switch (ds)
                {
                    case StruWalkerControl.DisplayState.Hidden:
                        hidden.Checked = true;
                        break;
                    case StruWalkerControl.DisplayState.Edged:
                        edged.Checked = true;
                        break;
                    case StruWalkerControl.DisplayState.Faced:
                        faced.Checked = true;
                        break;
                    case StruWalkerControl.DisplayState.EdgedAndFaced:
                        edgedAndFaced.Checked = true;
                        break;
                }
            }
            mToolbarsManager.ToolClick += ToolbarsManager_ToolClick;

            var showDrawings = (ButtonTool) mToolbarsManager.Tools["ShowDrawings"];
            var showShaftDrawings = (ButtonTool) mToolbarsManager.Tools["ShowShaftDrawings"];
            var showFittingDrawings = (ButtonTool) mToolbarsManager.Tools["ShowFittingDrawings"];
            var showAssemblyDrawings = (ButtonTool) mToolbarsManager.Tools["ShowAssemblyDrawings"];
            var showCentreOfGravities = (ButtonTool) mToolbarsManager.Tools["ShowCentresOfGravity"];
            var showAssemblyCentreOfGravity = (ButtonTool) mToolbarsManager.Tools["DisplayAssemblyCentreofGravity"];
            var showCamFiles = (ButtonTool) mToolbarsManager.Tools["ShowCamFile"];
            var highlightShopFittings = (ButtonTool) mToolbarsManager.Tools["HighlightShopFittings"];
            var printDrawing = (ButtonTool) mToolbarsManager.Tools["PrintDrawing"];
            var printAssembly = (ButtonTool) mToolbarsManager.Tools["PrintAssembly"];

            var fileAttachmentsControl = (PopupControlContainerTool) mToolbarsManager.Tools["FileAttachments"];
            if (mFileAttributeControl == null)
            {
                mFileAttributeControl = new FileAttributeControl();
                mFileAttributeControl.FilesChanged += FileAttributeControl_FilesChanged;
                fileAttachmentsControl.Control = mFileAttributeControl;
            }

            var linkAttachmentsControl = (PopupControlContainerTool) mToolbarsManager.Tools["LinkAttachments"];
            if (mLinkAttributeControl == null)
            {
                mLinkAttributeControl = new LinkAttributeControl();
                mLinkAttributeControl.LinksChanged += LinkAttributeControl_LinksChanged;
                linkAttachmentsControl.Control = mLinkAttributeControl;
            }

            // Configure the drawing menu items.
            var drawings = mStruWalkerControl.GetSelectionDrawings();
            // Each item is enabled by one drawing type: ShowDrawings by Assembly,
            // ShowShaftDrawings by Shaft, ShowFittingDrawings by Bolt and ShowAssemblyDrawings by
            // Plan.
            showDrawings.SharedProps.Enabled = drawings.Contains(StruWalkerControl.DrawingType.Assembly);
            showShaftDrawings.SharedProps.Enabled = drawings.Contains(StruWalkerControl.DrawingType.Shaft);
            showFittingDrawings.SharedProps.Enabled = drawings.Contains(StruWalkerControl.DrawingType.Bolt);
            showAssemblyDrawings.SharedProps.Enabled = drawings.Contains(StruWalkerControl.DrawingType.Plan);

            // Under the Daemon license the two print items are not updated here and keep whatever
            // enabled state they already had.
            if (mLicenseState != LicenseState.Daemon)
            {
                printDrawing.SharedProps.Enabled = drawings.Contains(StruWalkerControl.DrawingType.Assembly);
                printAssembly.SharedProps.Enabled = drawings.Contains(StruWalkerControl.DrawingType.Plan);
            }
            // Configure the select assembly items.
            var selectAssembly = (PopupMenuTool) mToolbarsManager.Tools["SelectAssembly"];
            var selected = mStruWalkerControl.GetSelectedEntities().Where(entity => entity.ParentAssembly != null);
            // Only entities that have a parent assembly count; if none do, the submenu is disabled
            // and its slots are left as they were.
            bool canSelectAssembly = selected.Count() > 0;
            selectAssembly.SharedProps.Enabled = canSelectAssembly;
            if (selectAssembly.SharedProps.Enabled)
            {
                var assemblies = new List<Assembly>();
                foreach (Entity entity in mStruWalkerControl.GetSelectedEntities())
                {
                    if (entity.ParentAssembly != null)
                    {
                        assemblies.Add(entity.ParentAssembly);
                    }
                }
                // Duplicates are removed both before and after AssemblyIteration, so the list
                // holds each assembly once whatever that call returns.
                assemblies = assemblies.Distinct().ToList();
                assemblies = StruWalkerControl.AssemblyIteration(assemblies);
                assemblies = assemblies.Distinct().ToList();
                // The submenu has MaxSubMenuItems fixed slots: assemblies beyond that count get no
                // slot, and unused slots are hidden with their Tag cleared. The handler is
                // detached from every slot first so a slot is never subscribed twice across
                // repeated dropdowns.
                for (int i = 0; i < MaxSubMenuItems; i++)
                {
                    selectAssembly.Tools[i].ToolClick -= AssemblySelect_ToolClick;
                    if (i < assemblies.Count)
                    {
                        string caption = selectAssembly.Tools[i].SharedProps.Caption;
                        var assembly = assemblies[i];

                        StruWalkerModel model = assembly.ParentModel;

                        SetModelSource(model.Source);

                        AttributeDefinition markDefinition = model.GetAttributeDefinition(MarkAttributeKey);
                        string mark = string.Empty;
                        
                        // If the mark attribute cannot be read, the slot keeps the caption it
                        // already had.
                        if (assembly.GetAttribute(markDefinition, out mark))
                        {
                            if (assembly.ParentAssembly == null)
                            {
                                caption = mark + " (Top Assembly)";
                            }
                            else
                            {
                                // Walks up the parent chain counting levels; an assembly whose
                                // parent has no parent gets "Rank: -1", and one two levels below
                                // the top gets "Rank: -2".
                                bool iterative = true;
                                int rank = 0;

                                while (iterative)
                                {
                                    assembly = assembly.ParentAssembly;
                                    rank++;
                                    if (assembly.ParentAssembly == null)
                                    {
                                        iterative = false;
                                        caption = mark + " Rank: -" + rank;
                                    }
                                }
                            }
                            
                        }

                        selectAssembly.Tools[i].SharedProps.Caption = caption;

                        // The loop above reassigned assembly while walking up the chain, so the
                        // Tag uses assemblies[i] to keep the assembly that was actually listed,
                        // held through the weak reference wrapper.
                        selectAssembly.Tools[i].Tag = new TALLENEX.Shared.Utility.WeakReference<Assembly>(assemblies[i]);
                        selectAssembly.Tools[i].SharedProps.Visible = true;
                        selectAssembly.Tools[i].ToolClick += AssemblySelect_ToolClick;
                    }
                    else
                    {
                        selectAssembly.Tools[i].Tag = null;
                        selectAssembly.Tools[i].SharedProps.Visible = false;
                    }
                }
            }

            //Configure the selection similar items
            var selectSimilar = (PopupMenuTool)mToolbarsManager.Tools["SelectSimilar"];
            // Models.Count is at least one here because an empty document cancelled the dropdown
            // earlier, so the else branch covers two or more models.
            if (mStruWalkerControl.StruWalkerDocument.Models.Count == 1)
            {
                var program = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var configs = Path.Combine(program, @"BrivoRix Ltd\BIMReview\SimilarEntityConfigs\User");
                // With one model only the user configuration folder is read; if it is missing,
                // nothing is created and the similar-entity slots keep their previous contents.
                if (Directory.Exists(configs))
                {
                List<string> configurations = Directory.GetFiles(configs).ToList();
                for (int i = 0; i < MaxSubMenuItems; i++)
                {
                    selectSimilar.Tools[i].ToolClick -= SimilarSelect_ToolClick;
                    // Each slot takes one configuration file in GetFiles order, showing the
                    // configuration's name and keeping the file path in the Tag for the click
                    // handler.
                    if (i < configurations.Count)
                    {
                        var config = new SimilarEntityConfiguration();
                        config.Read(configurations[i]);
                        selectSimilar.Tools[i].SharedProps.Caption = config.ConfigurationName;
                        selectSimilar.Tools[i].Tag = configurations[i];
                        selectSimilar.Tools[i].SharedProps.Visible = true;
                        selectSimilar.Tools[i].ToolClick += SimilarSelect_ToolClick;
                    }
                    else
                    {
                        selectSimilar.Tools[i].Tag = null;
                        selectSimilar.Tools[i].SharedProps.Visible = false;
                    }
                }
                }
            }
            else //if theres is more than one document open to select similar
            {
                var program = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var basePath = Path.Combine(program, @"BrivoRix Ltd\BIMReview\SimilarEntityConfigs\");
                // The HashSet gives one folder per distinct model source, however many selected
                // entities share that source.
                HashSet<string> directoryPaths = new HashSet<string>();
                foreach (Entity entity in mStruWalkerControl.StruWalkerDocument.SelectedEntities)
                {
                     Type type = typeof(StruWalkerModel.ModelSource);
                     // The folder name for a source is the Description attribute on the matching
                     // ModelSource enum member, looked up by the member's name through reflection.
                     System.Reflection.MemberInfo[] memInfo = type.GetMember(entity.ParentModel.Source.ToString());
                     object[] attributes = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                     // basePath ends with a separator, so plain concatenation yields a subfolder
                     // of the configuration folder.
                     var folderPath = basePath + ((DescriptionAttribute)attributes[0]).Description;
                     directoryPaths.Add(folderPath);
                }
                var userDirectory = basePath + "User";
                // The user folder is always added, so user configurations are listed alongside the
                // source-specific ones.
                directoryPaths.Add(userDirectory);
                List<string> configurations = new List<string>();
                foreach (var configs in directoryPaths)
                {
                    if (!Directory.Exists(configs))
                    {
                        // Missing folders are created, so in this branch every listed folder
                        // exists before GetFiles reads it.
                        Directory.CreateDirectory(configs);
                    }
                    configurations.AddRange(Directory.GetFiles(configs));
                }
                    // The files of every folder fill the slots in turn, starting from index zero.
                    for (int i=0; i<MaxSubMenuItems;i++)
                    {
                        selectSimilar.Tools[i].ToolClick -= SimilarSelect_ToolClick;
                        if (i < configurations.Count)
                        {
                            var config = new SimilarEntityConfiguration();
                            config.Read(configurations[i]);
                            selectSimilar.Tools[i].SharedProps.Caption = config.ConfigurationName;
                            selectSimilar.Tools[i].Tag = configurations[i];
                            selectSimilar.Tools[i].SharedProps.Visible = true;
                            selectSimilar.Tools[i].ToolClick += SimilarSelect_ToolClick;
                        }
                        else
                        {
                            selectSimilar.Tools[i].Tag = null;
                            selectSimilar.Tools[i].SharedProps.Visible = false;
                        }
                    }
            }

            // Configure the assembly CofG options.
            bool showCofGs = (mStruWalkerControl.SelectionHasAttribute("CentreOfGravity") || mStruWalkerControl.SelectionHasAttribute("Centre Of Gravity"));
            showCentreOfGravities.SharedProps.Enabled = showCofGs && mLicenseState != LicenseState.Daemon;
            // The assembly item also needs at least one selected assembly, and both items stay
            // disabled under the Daemon license.
            showAssemblyCentreOfGravity.SharedProps.Enabled = showCofGs && mStruWalkerControl.GetSelectedAssemblies().Count() > 0 && mLicenseState != LicenseState.Daemon;

            // Configure the Cam file items.
            showCamFiles.SharedProps.Enabled = mStruWalkerControl.SelectionContainsCamFiles() && mLicenseState != LicenseState.Daemon;

            // Configure the shop fittings
            highlightShopFittings.SharedProps.Enabled = mStruWalkerControl.SelectionHasShoppedFittings() && mLicenseState != LicenseState.Daemon;

            var assemblyWelding = (ButtonTool) mToolbarsManager.Tools["Assembly Welding"];

            var activeAssemblies = new List<Assembly>();

            // Collects each distinct top-level assembly of the selection, skipping entities that
            // have none.
            foreach (var selectedEntity in mStruWalkerControl.GetSelectedEntities())
            {
                var enititysTopLevelAssembly = selectedEntity.TopLevelAssembly;
                if (enititysTopLevelAssembly != null && !activeAssemblies.Contains(enititysTopLevelAssembly))
                    activeAssemblies.Add(enititysTopLevelAssembly);
            }

            // Assembly welding is only offered for exactly one top-level assembly: two entities
            // under the same top assembly give a count of one and enable it, while entities from
            // two top assemblies, or none, leave it disabled.
            assemblyWelding.SharedProps.Enabled = activeAssemblies.Count == 1;

            // e.Tool is the popup menu that is dropping down; its "Delete Selected" item is shown
            // only while mAssemblyWelding exists.
            var weldingCTM = e.Tool as PopupMenuTool;
            if (weldingCTM.Tools.Exists("Delete Selected"))
                weldingCTM.Tools["Delete Selected"].InstanceProps.Visible = (mAssemblyWelding == null) ? Infragistics.Win.DefaultableBoolean.False : Infragistics.Win.DefaultableBoolean.True;
        }
        /// <summary>
        /// Handles the Click event of the SimilarSelect control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinToolbars.ToolClickEventArgs"/> instance containing the event data.</param>
        private void SimilarSelect_ToolClick(object sender, ToolClickEventArgs e)
        {
            var config = new SimilarEntityConfiguration();
            var program = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var configs = Path.Combine(program, @"BrivoRix Ltd\BIMReview\SimilarEntityConfigs\User");
            // The file path is the one stored in the tag when the menu was built.
            string fileName = e.Tool.Tag as string;
            // A missing Tag and a file that has gone since the menu was built are handled alike by
            // the else branch.
            if(fileName != null && File.Exists(fileName))
            {
                config.Read(fileName);
                // Each selected entity is compared against every entity in the document, so the
                // work grows with the selection size times the entity count times the number of
                // attributes.
                foreach (Entity selectedEntity in mStruWalkerControl.StruWalkerDocument.SelectedEntities)
                {
                    foreach (Entity entity in mStruWalkerControl.GetAllEntities())
                    {
                        int counter = 0;
                        // An attribute counts as matching only if both entities have it and their
                        // values are equal by Equals; an attribute missing on either side never
                        // matches.
                        foreach (AttributeDefinition attribute in config.ListOfAttributes)
                        {
                            object value;
                            object SelectedValue;
                            if (entity.GetAttribute(attribute, out value) &&
                                selectedEntity.GetAttribute(attribute, out SelectedValue) &&
                                value.Equals(SelectedValue))
                            {
                                    counter++;
                            }
                        }
                        // An entity is selected only when every configured attribute matched: with
                        // attributes A and B, an entity matching A alone reaches 1 of 2 and is
                        // skipped. An empty attribute list gives 0 of 0, so every entity is
                        // selected.
                        if (counter == config.ListOfAttributes.Count)
                        {
                            // Matches are only added; entities that were already selected stay
                            // selected.
                            entity.Selected = true;
                        }
                    }
                }
                // The view is redrawn and selection change raised once, after all matches are
                // applied, rather than per entity.
                mStruWalkerControl.View3DControl.Invalidate();
                mStruWalkerControl.OnSelectionChanged();
            }
            else
            {
                MessageBox.Show("Configuration no longer exists. Please select another.");
                // A rule whose file has gone is hidden in the menu as well.
                e.Tool.SharedProps.Visible = false;
            }
        }
    }
}

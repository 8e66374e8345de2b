/*
 * Manages the clash tool's job editing and selection sets: it stores option and filter edits into
 * a ClashJob, switches toolbars, captions and editing state when the clash tab changes, and
 * maintains selection sets in the document. ClashTabChanged sets mCurrentClashJob and the
 * mOptionsChanged/mFiltersChanged pairs that later edits rely on. Each ClashSelection is paired
 * with its own tree in mSelectionSetData; creating a set adds that entry and removing one disposes
 * the tree and drops it. Most selection-set actions start from FindActiveSelectionSet, which finds
 * the set shown in the single displayed tile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using UtilityTypes = TALLENEX.Shared.Utility;
using StruCadStrings = TALLENEX.Shared.StruCad.StruCadSystemStrings;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.StruWalker.Forms;
using TALLENEX.Applications.StruWalker.Controls.Clash;

namespace TALLENEX.Applications.StruWalker.Controls
{
	public partial class ClashToolControl : TALLENEX.Applications.StruWalker.Controls.BaseToolControl
	{
		/// <summary>
		/// FindAvailableFilterAttributes
		/// </summary>
		/// <param name="attributeMap"></param>
		/// <returns></returns>
		private Dictionary<string,KeyValuePair<AttributeDefinition,StruWalkerModel>> FindAvailableFilterAttributes(Dictionary<string,KeyValuePair<AttributeDefinition,StruWalkerModel>> attributeMap) {
			// The caller's dictionary is cleared and refilled in place and the same instance is
			// returned, so a null map comes back as null and nothing is scanned.
			if (attributeMap != null) {
				attributeMap.Clear();
				foreach (var model in this.StruWalkerControl.StruWalkerDocument.Models) {
					foreach (var attribute in model.AttributeDefinitions) {
						// Only attributes of bool, int, string, enum or double type, or types
						// implementing an interface named IUnit, are offered as filter attributes.
						if (attribute.DataType == typeof(bool) || attribute.DataType == typeof(int) || attribute.DataType == typeof(string) || attribute.DataType.IsEnum || attribute.DataType == typeof(double) || attribute.DataType.GetInterface("IUnit") != null) {
							var key = ClashToolControl.GetAttributeKeyPlusType(model.Source, attribute.Name);
							// When two models yield the same key, the first model in document
							// order keeps the entry and later ones are ignored.
							if (!attributeMap.ContainsKey(key)) {
								attributeMap.Add(key, new KeyValuePair<AttributeDefinition,StruWalkerModel>(attribute, model));
							}
						}
					}
				}
			}
			return attributeMap;
		}

		/// <summary>
		/// Check box states and the cleared omit flags are written as soon as the job is non-null.
		/// The tolerance is stored only when its text parses, and the distance and both unit values
		/// only when both texts parse. Only that full success returns true and sets ChangesMade.
		/// </summary>
		private bool StoreClashJobOptions(ClashJob clashJob) {
			bool undone = false;
			if (clashJob != null) {
				clashJob.CheckOverlap = mOverlapTolCheckBox.Checked;
				clashJob.CheckMinimumDistance = mMinimumDistanceCheckBox.Checked;
				clashJob.OmitObjectFlags = ClashBusinessLogic.OmitFlags.None;
				// Initial zeros only satisfy definite assignment; the parsed values are used only
				// when TryParse succeeds.
				Length overlapTolerance = 0;
				Length minimumDistance = 0;
				if (Length.TryParse(mOverlapTolTextBox.Text, (UnitsOfMeasurement)mOverlapTolUnitsComboEditor.Value, out overlapTolerance)) {
					clashJob.OverlapTolerance = overlapTolerance;
					if (Length.TryParse(mMinDistanceTextBox.Text, (UnitsOfMeasurement)mMinDistanceUnitsComboEditor.Value, out minimumDistance)) {
						clashJob.MinimumDistance = minimumDistance;
						clashJob.OverlapUnits = (UnitsOfMeasurement)mOverlapTolUnitsComboEditor.Value;
						clashJob.MinimumDistanceUnits = (UnitsOfMeasurement)mMinDistanceUnitsComboEditor.Value;
						undone = true;
						this.StruWalkerControl.ChangesMade = true;
					}
				}
			}
			return undone;
		}

		/// <summary>
		/// Returns true for any non-null job unless exclude files are enabled, in which case the
		/// result of ReadClashExcludeFiles decides.
		/// </summary>
		private bool StoreClashFilters(ClashJob clashJob) {
			bool undone = false;
			if (clashJob != null) {
				undone = true;
				clashJob.OmitObjectFlags = ClashBusinessLogic.OmitFlags.None;
				clashJob.ExclusionFilesFolderPath = mExclusionFolderTextBox.Text;
				clashJob.UseStruCadExcludeFiles = mUseExcludeFilesCheckBox.Checked;
				if (clashJob.UseStruCadExcludeFiles) {
					undone = ClashBusinessLogic.ReadClashExcludeFiles(clashJob);
				}
			}
			return undone;
		}

		private void ClashTabChanged(SelectedTabChangedEventArgs e) {
		
			// determine which toolbars should be visible based on the selected tab
			mClashToolbarsManager.Toolbars["ClashJobsToolbar"].Visible = false;
			// All four toolbars are hidden first so that the switch below shows at most the one
			// that matches the new tab.
			mClashToolbarsManager.Toolbars["ClashSelectionsToolbar"].Visible = false;
			mClashToolbarsManager.Toolbars["ClashResultsToolbar"].Visible = false;
			mClashToolbarsManager.Toolbars["ClashFiltersToolbar"].Visible = false;
			bool enableControls = true;

			List<ClashJob> selectedClashJobs = SelectedClashJobs;

			// change caption to either the singular selected clash job or "multiple jobs selected"
			var dockableWindow = this.Parent as Infragistics.Win.UltraWinDock.DockableWindow;
			// Per-job tabs use the selection count: more than one job disables editing and clears
			// mCurrentClashJob, one job becomes current and is read-only when locked or already
			// holding results. With no selected jobs, neither branch runs and mCurrentClashJob
			// keeps its earlier value.
			if (dockableWindow != null && (e.Tab.Key == "ClashOptions" || e.Tab.Key == "ClashSelections" || e.Tab.Key == "ClashFilters" || e.Tab.Key == "ClashResults")) {
				if (selectedClashJobs.Count > 1) {
					dockableWindow.Pane.Text = StruCadStrings.ClashCaption + " - " + StruCadStrings.ClashMultipleJobsSelectedCaption;
					enableControls = false;
					mCurrentClashJob = null;
				} else if (selectedClashJobs.Count == 1) {
					dockableWindow.Pane.Text = StruCadStrings.ClashCaption + " - " + selectedClashJobs[0].Name;
					mCurrentClashJob = selectedClashJobs[0];
					if (mCurrentClashJob.Locked || mCurrentClashJob.Status == ClashJob.ClashStatus.Results) {
						enableControls = false;
					}
				}
			} else {
				// Reached on the ClashJobs tab or when the control is not hosted in a dockable
				// window; no job is current and editing is disabled.
				mCurrentClashJob = null;
				enableControls = false;
			}

			// Enabling runs before the populate calls, which receive the same flag so the loaded
			// values match the enabled state.
			EnableOptions(enableControls);
			EnableSelections(enableControls);
			EnableFilters(enableControls);

			switch (e.Tab.Key) {
				case "ClashJobs":
					mClashToolbarsManager.Toolbars["ClashJobsToolbar"].Visible = true;
					if (dockableWindow != null) {
						dockableWindow.Pane.Text = StruCadStrings.ClashCaption;
						// Leaving for the jobs list clears both change-tracking pairs, but only
						// when a dockable window is present.
						mOptionsChanged = null;
						mFiltersChanged = null;
					}
					UpdateJobToolEnable(SelectedClashJobs);
					break;

				case "ClashOptions":
					if (mCurrentClashJob != null) {
						PopulateClashJobOptions(mCurrentClashJob, enableControls);
						// A fresh pair with its flag set to false records which job the options
						// tab is editing; the filters pair is cleared so that only this tab is
						// tracked.
						mOptionsChanged = new Pair<ClashJob,bool>(mCurrentClashJob, false);
						mFiltersChanged = null;
					}
					break;

				case "ClashSelections":
					mClashToolbarsManager.Toolbars["ClashSelectionsToolbar"].Visible = true;
					mOptionsChanged = null;
					mFiltersChanged = null;
					if (mCurrentClashJob != null) {
						PopulateSelectionGroups();
						PopulateSelectionSets(null);
					} else {
						UpdateGroupAddRemoveToolEnable();
					}
					break;

				case "ClashFilters":
					if (mCurrentClashJob != null) {
						mClashToolbarsManager.Toolbars["ClashFiltersToolbar"].Visible = true;
						PopulateClashJobFilters(mCurrentClashJob, enableControls);
						mFiltersChanged = new Pair<ClashJob,bool>(mCurrentClashJob, false);
						mOptionsChanged = null;
					}
					else {
						UpdateFilterAddRemoveToolEnable();
					}
					break;

				case "ClashResults":
					mClashToolbarsManager.Toolbars["ClashResultsToolbar"].Visible = true;
					mOptionsChanged = null;
					mFiltersChanged = null;
					// The results tab shows every selected job, not only mCurrentClashJob, so it
					// still works when several jobs are selected.
					if (selectedClashJobs.Count > 0) {
						PopulateClashResults(selectedClashJobs);
					}
					break;
			}
		}

		private void CreateNewSelectionSet(ClashGroup clashGroup) {
			// Names of the existing selection sets are passed as invalid names, so the dialog can
			// reject a duplicate name.
			using (var nameForm = new NameForm()) {
				nameForm.TitleCaption = StruCadStrings.SelectNewSelectionSetNameCaption;
				nameForm.InvalidNameWarning = StruCadStrings.SelectNewSelectionSetAlreadyExistsCaption;
				nameForm.TitleIcon = SystemImageHandler.GetIcon("SELECTION");
				nameForm.Name = string.Empty;
				nameForm.InvalidNames = StruWalkerControl.StruWalkerDocument.ClashSelectionSets.Select<ClashSelection, string>(selection => selection.Name).ToList();

				if (nameForm.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					var newSelectionSet = new ClashSelection();
					newSelectionSet.Name = nameForm.Name;

					// add the new selection to the model clash job
					StruWalkerControl.StruWalkerDocument.ClashSelectionSets.Add(newSelectionSet);

					// add the selection set tree
					mSelectionSetData.Add(newSelectionSet, CreateSelectionSetTree());

					// if the the specified ClashGroup is null, assume the user is creating a new selection set
					// from the selection sets screen
					if (clashGroup == null && mSelectionGroupsGrid.ActiveCell != null) {
						// With no group passed in, the group comes from the Tag of the active row
						// in the selection groups grid.
						clashGroup = mSelectionGroupsGrid.ActiveCell.Row.Tag as ClashGroup;
					}
					if (clashGroup != null && mCurrentClashJob != null) {
						// make sure we specify that the group is of "selection set" type, and store the
						// name of the selection set for which this group represents
						clashGroup.GroupType = ClashGroup.SelectionGroupType.SelectionSet;
						// The group refers to the set by its name, so SelectionKey must equal the
						// ClashSelection.Name given here.
						clashGroup.SelectionKey = nameForm.Name;
					}

					// repopulate the list of selection sets
					PopulateSelectionSets(newSelectionSet);
				}
			}
		}

		private ACUltraTree CreateSelectionSetTree() {
			// Each selection set gets its own single-select tree with handlers attached;
			// RemoveSelectionSet detaches handlers and disposes the tree.
			var tree = new ACUltraTree();
			tree.Override.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
			tree.MouseEnterElement += SelectionSetTree_MouseEnterElement;
			tree.MouseLeaveElement += SelectionSetTree_MouseLeaveElement;
			tree.Click += SelectionSetTree_Click;
			tree.AfterSelect += SelectionSetTree_AfterSelect;
			return tree;
		}

		/// <summary>
		/// Selected nodes are first sorted into entity and assembly nodes. Entities leave
		/// EntityIndexes by their index in model.Entities, and an entity not found in the model
		/// keeps its node. Assembly nodes are processed first so that the entity pass can tell when
		/// a parent assembly has already been handled.
		/// </summary>
		private void RemoveFromSelectionSet() {
			var selectionSet = FindActiveSelectionSet();
			if (selectionSet != null && mSelectionSetData.ContainsKey(selectionSet)) {
				var model = ModelFromIdentifier(selectionSet.ModelIdentifier);
				var tree = mSelectionSetData[selectionSet];
				if (model != null && tree != null && tree.Nodes.Count > 0 && tree.SelectedNodes.Count > 0) {
					var entityNodesToRemove = new List<UltraTreeNode>();
					var assemblyNodesToRemove = new List<UltraTreeNode>();
					foreach (UltraTreeNode node in tree.SelectedNodes) {
						var entity = node.Tag as Entity;
						var assembly = node.Tag as Assembly;
						if (entity != null) {
							int entityIndex = model.Entities.IndexOf(entity);
							if (entityIndex >= 0) {
								selectionSet.EntityIndexes.Remove(entityIndex);
								entityNodesToRemove.Add(node);
							}
						} else if (assembly != null) {
							assemblyNodesToRemove.Add(node);
						}
					}

					// remove assemblies and their children from the selection. Keep track of removed assemblies
					// so we can check to see if any parent assembly children have been removed
					var removedAssemblies = new List<Assembly>();
					foreach (var assemblyNode in assemblyNodesToRemove) {
						RemoveChildSelections(selectionSet, assemblyNode);

						// keep track of the removed assembly so we can later check to see if entities associated
						// with this assembly have already been removed
						removedAssemblies.Add(assemblyNode.Tag as Assembly);

						// The Tag is cleared before the node is removed so the detached node no
						// longer holds the assembly.
						assemblyNode.Tag = null;
						assemblyNode.Remove();
					}

					// remove entity nodes (children of parent assemblies will be removed by default, so check list of
					// removedAssemblies to see if a parent has already been removed
					foreach (var entityNode in entityNodesToRemove) {
						var currentEntity = entityNode.Tag as Entity;
						// When the entity's parent assembly was removed in the pass above, its
						// child selections have already been handled, so RemoveChildSelections is
						// skipped for it.
						bool parentRemoved = currentEntity != null && currentEntity.ParentAssembly != null && removedAssemblies.Contains(currentEntity.ParentAssembly);
						if (!parentRemoved) {
							RemoveChildSelections(selectionSet, entityNode);
						}
						entityNode.Tag = null;
						entityNode.Remove();
					}

					// clean up removed assembly references
					while (removedAssemblies.Count > 0) {
						removedAssemblies.RemoveAt(0);
					}
				}

				// Toolbar state is refreshed even when nothing was removed, for example when no
				// node was selected.
				UpdateSetToolEnable(selectionSet);
			}
		}

		/// <summary>
		/// Collects descendants depth first, with each parent before its children, and excludes the
		/// node itself. For A with children B (which has child C) and D, the result is B, C, D.
		/// </summary>
		private List<UltraTreeNode> GetAllDescendants(UltraTreeNode node) {
			var descendants = new List<UltraTreeNode>();
			GetAllDescendants(node.Nodes, descendants);
			return descendants;
		}

		private void GetAllDescendants(TreeNodesCollection nodes, List<UltraTreeNode> descendants) {
			foreach (var childNode in nodes) {
				descendants.Add(childNode);
				if (childNode.HasNodes) {
					GetAllDescendants(childNode.Nodes, descendants);
				}
			}
		}

		private ClashSelection FindActiveSelectionSet() {
			// A set counts as active only when exactly one large tile or exactly one tile is
			// shown; the large tile wins when both conditions hold.
			if (mSelectionSetTilePanel.LargeTiles.Count == 1 || mSelectionSetTilePanel.Tiles.Count == 1) {
				Infragistics.Win.Misc.UltraTile currentTile = mSelectionSetTilePanel.Tiles[0];
				if (mSelectionSetTilePanel.LargeTiles.Count == 1) {
					currentTile = mSelectionSetTilePanel.LargeTiles[0];
				}
				return currentTile.Tag as ClashSelection;
			}
			return null;
		}

		private void RemoveSelectionSet() {
			var selectionSet = FindActiveSelectionSet();
			if (selectionSet != null) {

				// remove the selection set from the model
				StruWalkerControl.StruWalkerDocument.ClashSelectionSets.Remove(selectionSet);

				// The indexer expects every set in the document to have a tree in
				// mSelectionSetData, as CreateNewSelectionSet ensures.
				var selectionSetTree = mSelectionSetData[selectionSet];

				// remove event bindings
				selectionSetTree.MouseEnterElement -= SelectionSetTree_MouseEnterElement;
				selectionSetTree.MouseLeaveElement -= SelectionSetTree_MouseLeaveElement;
				selectionSetTree.Click -= SelectionSetTree_Click;
				selectionSetTree.Dispose();

				// remove the selection set tree
				mSelectionSetData.Remove(selectionSet);

				// repopulate the list of selection sets
				PopulateSelectionSets(null);
			}
		}

		private void ViewClashSelectionSet() {
			var selectionSet = FindActiveSelectionSet();
			if (selectionSet != null && !string.IsNullOrEmpty(selectionSet.ModelIdentifier) && selectionSet.EntityIndexes.Count > 0) {
				var model = ModelFromIdentifier(selectionSet.ModelIdentifier);
				if (model != null) {
					// Entities are matched by their position in model.Entities against the stored
					// indexes. The query is lazy, so it is evaluated again when passed to
					// IsolateEntities.
					var selectionEntities = model.Entities.Where(entity => selectionSet.EntityIndexes.Contains(model.Entities.IndexOf(entity)));
					Box boundingBox = new Box();
					foreach (var entity in selectionEntities) {
						boundingBox.Expand(entity.BoundingBox);
					}
					// When no entity contributed a box, the box stays undefined and the camera,
					// isolation and view are left unchanged.
					if (boundingBox.IsDefined) {
						StruWalkerControl.View3DControl.Camera.FitBox(boundingBox, StruWalkerControl.AnimateViews);

						StruWalkerControl.IsolateEntities(selectionEntities, true);

						this.StruWalkerControl.View3DControl.Invalidate();
					}
				}
			}
		}

		public void SetStruWalkerControl(StruWalkerControl struWalkerControl) {
			mStruWalkerControl = struWalkerControl;
		}

		public void ResetClashView(bool bFitModel) {
			// Isolation is always reset; fitting the camera to the whole document and redrawing
			// happen only when bFitModel is true.
			this.StruWalkerControl.ResetIsolate(true);
			if (bFitModel) {
				this.StruWalkerControl.View3DControl.Camera.FitBox(this.StruWalkerControl.StruWalkerDocument.BoundingBox, StruWalkerControl.AnimateViews);
				this.StruWalkerControl.View3DControl.Invalidate();
			}
			this.IsolateClashResultActive = false;
		}

		private void AddToCurrentSelectionSetFromView() {
			// The tile is chosen by the same rule as FindActiveSelectionSet, but the tile itself
			// is kept because PopulateSelectionSet needs it.
			if (mSelectionSetTilePanel.LargeTiles.Count == 1 || mSelectionSetTilePanel.Tiles.Count == 1) {
				Infragistics.Win.Misc.UltraTile currentTile = mSelectionSetTilePanel.Tiles[0];
				if (mSelectionSetTilePanel.LargeTiles.Count == 1) {
					currentTile = mSelectionSetTilePanel.LargeTiles[0];
				}
				var selectionSet = currentTile.Tag as ClashSelection;
				if (selectionSet != null) {
					var selectedEntities = this.StruWalkerControl.GetSelectedEntities();
					if (selectedEntities.Count() > 0) {
						PopulateSelectionSet(currentTile, selectionSet, selectedEntities, true);
						// The thumbnail is taken only after entities are added, so it reflects the
						// view at the time of the addition.
						selectionSet.SelectionImage = StruWalkerControl.View3DControl.GetScreenshotThumbnail(96, 96, true);
					}
					UpdateSetToolEnable(selectionSet);
				}
			}
		}

		private List<UltraTreeNode> FindSelectedSelectionSetNodes() {
			// Returns an empty list when no single selection set is active.
			var selectedNodes = new List<UltraTreeNode>();
			var selectionSet = FindActiveSelectionSet();
			if (selectionSet != null) {
				var tree = mSelectionSetData[selectionSet];
				foreach (UltraTreeNode node in tree.SelectedNodes) {
					selectedNodes.Add(node);
				}
			}
			return selectedNodes;
		}

		private List<Entity> FindSelectedSelectionSetEntities() {
			var selectedEntities = new List<Entity>();
			var selectedNodes = FindSelectedSelectionSetNodes();
			if (selectedNodes.Count > 0) {
				Entity entity;
				foreach (UltraTreeNode node in selectedNodes) {
					entity = node.Tag as Entity;
					// Only leaf nodes tagged with an Entity count, and each one also brings in the
					// results of GetChildEntities(true); nodes with children are skipped.
					if (entity != null && !node.HasNodes) {
						selectedEntities.Add(entity);
						selectedEntities.AddRange(entity.GetChildEntities(true));
					}
				}
			}
			return selectedEntities;
		}
	}
}

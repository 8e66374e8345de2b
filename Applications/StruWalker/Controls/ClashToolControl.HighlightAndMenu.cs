/*
 * Builds and prunes the selection-set trees from picked entities, highlights entities as grid rows
 * or tree nodes are entered and left, and frames or isolates clash results in the 3D view.
 * PopulateSelectionSet rebuilds a set's tree by walking each entity's ancestor chain. It takes
 * fresh numeric node keys from FindMaxKey and WalkTreeNodes, keeps the ClashSelection's
 * EntityIndexes in step, and calls RemoveChildSelections when a parent makes its children implied.
 * The highlight methods only toggle each entity's Highlighted flag and then invalidate
 * View3DControl to redraw. The two FitIsolate overloads reset isolation, grow one Box from the
 * entities or results, optionally isolate them, and fit the camera to the box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
using TALLENEX.Shared.Controls;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class ClashToolControl : BaseToolControl
    {
        #region ----------------- Selection Set Handling ------------------

        /// <summary>
        /// When bAddToSelectionSet is false the tree is rebuilt for display only and EntityIndexes
        /// is left untouched. While the set holds no indexes, each incoming entity sets
        /// ModelIdentifier to its own model and may tag the tile caption.
        /// </summary>
        private void PopulateSelectionSet(UltraTile tile, ClashSelection selectionSet, IEnumerable<Entity> selectedEntities, bool bAddToSelectionSet)
        {
            bool multipleModelsWarning = false;
            var selectionSetTree = mSelectionSetData[selectionSet];
            // The existing top-level nodes are copied out before the tree is cleared, so new
            // branches can be merged into them and the whole list re-attached with one AddRange at
            // the end.
            var nodes = new List<UltraTreeNode>();
            foreach (UltraTreeNode node in selectionSetTree.Nodes)
            {
                nodes.Add(node);
            }
            // Keys are numeric strings, so new keys continue past the largest one in use; existing
            // keys "1", "4" and "7" give a first new key of "8". The local keeps the m prefix but
            // lives only for this call.
            int mNextNodeKey = FindMaxKey(selectionSetTree) + 1;
            selectionSetTree.Nodes.Clear();
            foreach (var selectedEntity in selectedEntities)
            {
                if (selectionSet.EntityIndexes.Count == 0)
                {
                    selectionSet.ModelIdentifier = selectedEntity.ParentModel.Identifier;
                    // The model name is appended only once, so a tile captioned "Set A" for model
                    // "Hull" becomes "Set A [Hull]" and stays that way on later calls.
                    if (!tile.Caption.EndsWith(" [" + selectedEntity.ParentModel.Name + "]"))
                    {
                        tile.Caption = tile.Caption + " [" + selectedEntity.ParentModel.Name + "]";
                    }

                    ////need to update selection set membership of the selection group panel since
                    ////we might be adding entities from a model that was declared to be in the
                    ////results collection by default by a detection
                    if (bAddToSelectionSet)
                    {
                        // Each data row of the selection groups grid has its type cell refreshed,
                        // because the set may now take entities from a model that a detection had
                        // placed in the results collection by default.
                        foreach (UltraGridRow row in mSelectionGroupsGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
                        {
                            ClashGroup selectionGroup = row.Tag as ClashGroup;
                            if (selectionGroup != null)
                            {
                                PopulateSelectionGroupTypeCell(row, selectionGroup);
                            }
                        }
                    }
                }

                // Entities from a model other than the set's own are skipped. The flag limits the
                // warning to one box per call, and it is set even when the other model can't be
                // found and no box is shown.
                if (selectedEntity.ParentModel.Identifier != selectionSet.ModelIdentifier)
                {
                    if (!multipleModelsWarning)
                    {
                        StruWalkerModel otherModel = ModelFromIdentifier(selectionSet.ModelIdentifier);
                        if (otherModel != null)
                        {
                            MessageBox.Show(string.Format(StruCadSystemStrings.ClashSetMixedSelectionWarning,
                                                          otherModel.Name), StruCadSystemStrings.ClashCaption,
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                    multipleModelsWarning = true;
                    continue;
                }

                // The chain is read from the top-level ancestor down; the last element is treated
                // as the leaf, and that is where the selected entity's index is recorded.
                List<object> ancestors = Entity.FindAncestors(selectedEntity, new List<object>());
                // The search starts among the top-level nodes and narrows to the children of each
                // matched node. Once a node has to be created, the list is emptied, so every
                // deeper ancestor gets a new node.
                List<UltraTreeNode> nextSearchNodes = new List<UltraTreeNode>();
                nextSearchNodes.AddRange(nodes);
                UltraTreeNode previousNode = null;
                int ancestorIndex = 0;
                foreach (object ancestor in ancestors)
                {
                    //see if there's a node for this ancestor already
                    Assembly ancestorAssembly = ancestor as Assembly;
                    Entity ancestorEntity = ancestor as Entity;
                    UltraTreeNode foundNode = null;
                    if (ancestorEntity != null)
                    {
                        // Tag is typed as object, so this compares references and only matches the
                        // very same Entity instance. An Assembly ancestor is tried next with the
                        // same rule.
                        foundNode = nextSearchNodes.Find(node => node.Tag == ancestorEntity);
                    }
                    if (foundNode == null && ancestorAssembly != null)
                    {
                        foundNode = nextSearchNodes.Find(node => node.Tag == ancestorAssembly);
                    }

                    if (foundNode == null)
                    {
                        //add a node
                        string nodeText = string.Empty;
                        if (ancestorEntity != null)
                        {
                            nodeText = ClashBusinessLogic.FindEntityLabelText(ancestorEntity);
                        }
                        else
                        {
                            nodeText = ClashBusinessLogic.FindAssemblyLabelText(ancestorAssembly);
                        }
                        // Keys are handed out in visiting order, so the nodes of a three-level
                        // chain that is all new get three consecutive keys.
                        UltraTreeNode childNode = new UltraTreeNode((mNextNodeKey++).ToString(), nodeText);
                        // A null previousNode means this is the first ancestor in the chain, so
                        // the new node becomes a top-level node in the pending list.
                        if (previousNode == null)
                        {
                            nodes.Add(childNode);
                        }
                        else
                        {
                            previousNode.Nodes.Add(childNode);
                        }
                        // The tag holds the ancestor itself. Later searches and the highlight code
                        // use it to find the entity behind a node.
                        childNode.Tag = ancestorEntity == null ? ancestorAssembly as object : ancestorEntity;
                        // Only a newly created leaf adds its index. Intermediate ancestors get
                        // nodes for display but are not counted as selected.
                        if (ancestorIndex == ancestors.Count - 1 && ancestorEntity != null)
                        {
                            //tag on the index of the entity selected if this is a leaf node
                            if (bAddToSelectionSet)
                            {
                                // The index is the entity's position in its model's Entities list,
                                // and selection sets are stored and matched by that position.
                                selectionSet.EntityIndexes.Add(selectedEntity.ParentModel.Entities.IndexOf(ancestorEntity));
                            }
                        }

                        nextSearchNodes.Clear();
                        previousNode = childNode;
                    }
                    else
                    {
                        // When a node is matched, the search for the next ancestor continues among
                        // that node's children.
                        nextSearchNodes.Clear();
                        foreach (UltraTreeNode childNode in foundNode.Nodes)
                        {
                            nextSearchNodes.Add(childNode);
                        }

                        previousNode = foundNode;

                        // If an ancestor above the leaf is already in the set, the rest of the
                        // chain is skipped. Picking a child of a selected parent then changes
                        // neither the tree nor the indexes.
                        if (ancestorIndex < ancestors.Count - 1)
                        {
                            if (ancestorEntity != null && bAddToSelectionSet &&
                                selectionSet.EntityIndexes.Contains(selectedEntity.ParentModel.Entities.IndexOf(ancestorEntity)))
                            {
                                //an ancestor is already in the selection set, so the selected entity is implied
                                break;
                            }
                        }
                        else if (ancestorIndex == ancestors.Count - 1)
                        {
                            // When the leaf node already exists, its index is added if it is
                            // missing. Its child nodes are then removed along with their indexes,
                            // so the tree collapses to the node that now stands for its whole
                            // subtree.
                            if (ancestorEntity != null && bAddToSelectionSet)
                            {
                                if (!selectionSet.EntityIndexes.Contains(selectedEntity.ParentModel.Entities.IndexOf(ancestorEntity)))
                                {
                                    selectionSet.EntityIndexes.Add(selectedEntity.ParentModel.Entities.IndexOf(ancestorEntity));
                                }

                                ////if we are selected an entity in the middle of the parent chain, remove any entities that are children
                                ////because it is implied that the parent is already in
                                RemoveChildSelections(selectionSet, foundNode);
                            }
                        }
                    }

                    ancestorIndex++;
                }
            }

            // The merged list goes back into the tree here, including the original nodes that were
            // detached by the Clear above.
            selectionSetTree.Nodes.AddRange(nodes.ToArray());
        }

        /// <summary>
        /// Recursive method to remove any entityassembles that are children of the passed in entity assembly
        /// </summary>
        /// <param name="selectionSet"></param>
        /// <param name="entityAssemblyNode"></param>
        private void RemoveChildSelections(ClashSelection selectionSet, UltraTreeNode entityAssemblyNode)
        {
            // The walk is depth-first. Only entity nodes without children lose their index, so an
            // entity node that still has child nodes keeps its own index. Tags are cleared after
            // each subtree has been visited.
            foreach (UltraTreeNode childNode in entityAssemblyNode.Nodes)
            {
                Entity childEntity = childNode.Tag as Entity;
                if (childEntity != null)
                {
                    //if it it an entity and there aren't any children
                    if (childNode.Nodes.Count == 0)
                    {
                        //aren't any children, so this doesn't look like a null container, so
                        //remove it
                        if (selectionSet.EntityIndexes.Contains(childEntity.ParentModel.Entities.IndexOf(childEntity)))
                        {
                            selectionSet.EntityIndexes.Remove(childEntity.ParentModel.Entities.IndexOf(childEntity));
                        }
                    }
                }

                RemoveChildSelections(selectionSet, childNode);
                childNode.Tag = null;
            }
            // The children are cleared only after the loop, so the collection is not changed while
            // it is being enumerated.
            entityAssemblyNode.Nodes.Clear();
        }

        /// <summary>
        /// Returns 0 for an empty tree or one whose keys are all non-numeric, so the first new key
        /// is then 1. Keys that don't parse as integers are ignored.
        /// </summary>
        private int FindMaxKey(ACUltraTree tree)
        {
            int maxKey = 0;
            foreach (UltraTreeNode node in tree.Nodes)
            {
                int val = 0;
                if (int.TryParse(node.Key, out val))
                {
                    if (val > maxKey)
                    {
                        maxKey = val;
                    }
                }
                if (node.Nodes.Count > 0)
                {
                    WalkTreeNodes(node, ref maxKey);
                }
            }
            return maxKey;
        }

        /// <summary>
        /// Same scan as FindMaxKey one level lower, passing the running maximum by ref down every
        /// branch of the tree.
        /// </summary>
        private void WalkTreeNodes(UltraTreeNode parentNode, ref int maxKey)
        {
            foreach (UltraTreeNode node in parentNode.Nodes)
            {
                int val = 0;
                if (int.TryParse(node.Key, out val))
                {
                    if (val > maxKey)
                    {
                        maxKey = val;
                    }
                }
                if (node.Nodes.Count > 0)
                {
                    WalkTreeNodes(node, ref maxKey);
                }
            }
        }
        
        #endregion

        #region -------------------- Misc Methods -------------------------

        /// <summary>
        /// Returns null when the identifier is null or empty, or when no loaded document model has
        /// a matching Identifier.
        /// </summary>
        private StruWalkerModel ModelFromIdentifier(string identifier)
        {
            StruWalkerModel foundModel = null;
            if (!string.IsNullOrEmpty(identifier))
            {
                foundModel = StruWalkerControl.StruWalkerDocument.Models.FirstOrDefault(modelsearch => modelsearch.Identifier == identifier);
            }

            return foundModel;
        }
        #endregion

        #region ---------------- Highlight management ---------------------

        /// <summary>
        /// bEnter is true when the pointer enters the row and false when it leaves, so the same
        /// call both sets and clears the highlight on either clashing object.
        /// </summary>
        private void EnterExitClashResult(UltraGridRow row, bool bEnter)
        {
            ClashResult result = row.ListObject as ClashResult;
            if (result != null)
            {
                if (result.ObjectA != null)
                {
                    result.ObjectA.Highlighted = bEnter;
                }
                if (result.ObjectB != null)
                {
                    result.ObjectB.Highlighted = bEnter;
                }

                StruWalkerControl.View3DControl.Invalidate();
            }
        }

        /// <summary>
        /// Nothing happens unless the group names a model that is currently loaded. A GroupType not
        /// handled by the switch highlights nothing but still invalidates the view.
        /// </summary>
        private void EnterExitSelectionGroup(UltraGridRow row, bool bEnter)
        {
            ClashGroup selectionGroup = row.Tag as ClashGroup;
            if (selectionGroup != null && !string.IsNullOrEmpty(selectionGroup.ModelIdentifier))
            {
                StruWalkerModel model = ModelFromIdentifier(selectionGroup.ModelIdentifier);
                if (model != null)
                {
                    switch (selectionGroup.GroupType)
                    {
                        case ClashGroup.SelectionGroupType.All:
                            {
                                foreach (var entity in model.Entities)
                                {
                                    entity.Highlighted = bEnter;
                                }
                            }
                            break;
                        case ClashGroup.SelectionGroupType.Visible:
                            {
                                foreach (var entity in model.Entities)
                                {
                                    if (!entity.Hidden)
                                    {
                                        entity.Highlighted = bEnter;
                                    }
                                }
                            }
                            break;
                        case ClashGroup.SelectionGroupType.Attribute:
                            {
                                // The attribute definition is found by matching its Name to
                                // SelectionKey. An entity is highlighted when either its own
                                // attributes or its body's attributes hold SelectionValue under
                                // that definition.
                                var definition = model.AttributeDefinitions.FirstOrDefault(attribute => attribute.Name == selectionGroup.SelectionKey);
                                if (definition != null)
                                {
                                    foreach (var entity in model.Entities)
                                    {
                                        if (entity.Attributes.HasStringValue(definition, selectionGroup.SelectionValue) ||
                                            entity.Body.Attributes.HasStringValue(definition, selectionGroup.SelectionValue))
                                        {
                                            entity.Highlighted = bEnter;
                                        }
                                    }
                                }
                            }
                            break;

                        case ClashGroup.SelectionGroupType.SelectionSet:
                            {
                                // The set is found by name through SelectionKey. An empty or
                                // missing set highlights nothing.
                                var selectionSet = StruWalkerControl.StruWalkerDocument.ClashSelectionSets.Find(@set => @set.Name ==
                                    selectionGroup.SelectionKey);

                                if (selectionSet != null && selectionSet.EntityIndexes.Count > 0)
                                {
                                    // Membership is tested by list position, so each entity costs
                                    // an IndexOf scan plus a Contains check on the index list, and
                                    // the work grows roughly with the square of the model size.
                                    IEnumerable<Entity> items = model.Entities.Where(entity => selectionSet.EntityIndexes.Contains(
                                        model.Entities.IndexOf(entity)));
                                    foreach (var item in items)
                                    {
                                        // Descendants are highlighted as well, since a stored
                                        // parent index stands for its whole subtree.
                                        IEnumerable<Entity> children = item.GetChildEntities(true);
                                        foreach (var child in children)
                                        {
                                            child.Highlighted = bEnter;
                                        }

                                        item.Highlighted = bEnter;
                                    }
                                }
                            }
                            break;
                    }

                    StruWalkerControl.View3DControl.Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns true only for a leaf node tagged with an Entity; assembly nodes and entity nodes
        /// that still have children are left for the caller to handle.
        /// </summary>
        private static bool EnterExitSelectionSetItem(UltraTreeNode node, bool bEnter)
        {
            bool handled = false;
            
            var entity = node.Tag as Entity;
            if (entity != null && !node.HasNodes)
            {
                IEnumerable<Entity> children = entity.GetChildEntities(true);
                foreach (var child in children)
                {
                    child.Highlighted = bEnter;
                }

                entity.Highlighted = bEnter;

                handled = true;
            }

            return handled;
        }

        #endregion

        #region --------------------- Mouse And Menu ----------------------

        internal void DisplayClashResultMenu()
        {
            this.mClashToolbarsManager.ShowPopup("ClashResultPopupMenu");
            // The cursor position is captured right after the popup is requested, so later menu
            // handling can refer to where it was opened.
            this.mMousePosition = new Point?(Control.MousePosition);
        }



        /// <summary>
        /// Passing null means fitting every visible, selected result of the active jobs. Union
        /// merges their ObjectA and ObjectB lists and drops duplicates, so an entity shared by two
        /// clashes is counted once.
        /// </summary>
        private void FitIsolate(IEnumerable<Entity> clashingEntities, bool bIsolate)
        {
            // Clearing the earlier isolation first means the view shows only this call's entities
            // instead of adding to a previous isolation.
            StruWalkerControl.ResetIsolate(true);

            Box box = new Box();
            if (clashingEntities == null)
            {
                var jobs = mClashJobs.Where(job => job.Active);
                clashingEntities = jobs.SelectMany(job => job.Results, (job, result) => new { job, result })
                                .Where(a => a.result.Visible && a.result.Selected)
                                .Select(a => a.result.ObjectA)
                                .Union(jobs.SelectMany(job => job.Results, (job, result) => new { job, result })
                                .Where(a => a.result.Visible && a.result.Selected)
                                .Select(a => a.result.ObjectB));
            }

            foreach (Entity entity in clashingEntities)
            {
                if (entity != null)
                {
                    // Each bounding box is first taken into world space through its model's
                    // transform, so entities from models placed at different positions share one
                    // framing box.
                    box.Expand(entity.BoundingBox.GetTransformedBox(entity.ParentModel.ModelTransform));
                }
            }

            // Count enumerates the sequence again, which re-runs the query when it came from the
            // null branch.
            if (bIsolate && clashingEntities.Count() > 0)
            {
                StruWalkerControl.IsolateEntities(clashingEntities, true);
            }

            // A box that was never expanded is not defined, so the camera is left where it is when
            // there are no non-null entities.
            if (box.IsDefined)
            {
                StruWalkerControl.View3DControl.Camera.FitBox(box, StruWalkerControl.AnimateViews);
                StruWalkerControl.View3DControl.Invalidate();
            }

        }

        /// <summary>
        /// This method fits to the given clash results and optionally isolates their entities
        /// </summary>
        /// <param name="selectedResults"></param>
        /// <param name="bIsolate"></param>
        /// <param name="fitToClash"></param>
        private void FitIsolate(IEnumerable<ClashResult> selectedResults, bool bIsolate, bool fitToClash)
        {
            // Same reset as in the entity overload, so a previous isolation never carries over
            // into this one.
            StruWalkerControl.ResetIsolate(true);

            Box box = new Box();
            if (selectedResults == null)
            {
                var jobs = mClashJobs.Where(job => job.Active);
                // A null argument again stands for all visible, selected results of the active
                // jobs.
                selectedResults = jobs.SelectMany(job => job.Results, (job, result) => new { job, result })
                                     .Where(a => a.result.Visible && a.result.Selected)
                                     .Select(a => a.result);
            }

            if (selectedResults.Count() > 0)
            {
                foreach (ClashResult result in selectedResults)
                {
                    if (result.ObjectA != null)
                    {
                        Box aBox = result.ObjectA.BoundingBox;
                        var aTransformedBox = aBox.GetTransformedBox(result.ObjectA.ParentModel.ModelTransform);
                        if (result.ObjectB != null)
                        {
                            Box bBox = result.ObjectB.BoundingBox;
                            var bTransformedBox = bBox.GetTransformedBox(result.ObjectB.ParentModel.ModelTransform);
                            // With fitToClash the box takes only the smaller object of the pair,
                            // compared by box diagonal: if A's diagonal is 10 and B's is 2,
                            // clashingComponent is true and only B's box is used, so the camera
                            // frames the clash point and not a long member.
                            if (fitToClash)
                            {
                                Vector3 sizeA = aTransformedBox.Size;
                                bool clashingComponent = sizeA.Length() > bTransformedBox.Size.Length();
                                box.Expand(clashingComponent ? bTransformedBox : aTransformedBox);
                            }
                            else
                            {
                                box.Expand(aTransformedBox);
                                box.Expand(bTransformedBox);
                            }
                        }
                        else
                        {
                            box.Expand(aTransformedBox);
                        }
                    }
                    else
                    {
                        //clash location only structural review, add a bounding box of size relative to the overall model size
                        Box resultBox = new Box();
                        resultBox.Expand(result.Location);
                        double modelSize = StruWalkerControl.StruWalkerDocument.BoundingBox.Size.Length();
                        double tolerance = modelSize * ClashResultBoxScaleFactor;
                        resultBox.Inflate(tolerance);
                        box.Expand(resultBox);
                    }
                }

                if (bIsolate)
                {
                    // Isolation uses only results still flagged Visible, even when the caller
                    // passed the results in, while the framing box above used all of them. Union
                    // removes the duplicate objects.
                    IEnumerable<Entity> entities = selectedResults.Where(result => result.Visible).Select(result => result.ObjectA)
                        .Union(selectedResults.Where(result => result.Visible).Select(result => result.ObjectB));
                    StruWalkerControl.IsolateEntities(entities, true);
                    // The flag records that a clash-result isolation is now in force.
                    IsolateClashResultActive = true;
                }

                if (box.IsDefined)
                {
                    StruWalkerControl.View3DControl.Camera.FitBox(box, StruWalkerControl.AnimateViews);
                    StruWalkerControl.View3DControl.Invalidate();
                }
            }
            else
            {
                // With no results to show, the user gets a notice and the camera and isolation
                // stay as reset above.
                MessageBox.Show(StruCadSystemStrings.ClashNoVisibleResultSelectedWarningCaption, StruCadSystemStrings.ClashCaption,  MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion
    }
}

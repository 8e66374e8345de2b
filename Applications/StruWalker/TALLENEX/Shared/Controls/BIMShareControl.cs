/*
 * Shows a BIM Share project's sync state as a tree with status icons and change counts, and offers
 * toolbar buttons to save or reload the project. The constructor or the Document setter stores the
 * document and subscribes to the project's ChangeDetected event. Each notification goes through
 * BIMShareItemChange, which marshals to the UI thread and calls RefreshGridView, which calls
 * PopulateTreeView. PopulateTreeView saves the expansion state by node key, clears and rebuilds
 * the whole tree, then restores that state. The document field is the shared state read by every
 * rebuild, toolbar click and double-click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using System.ComponentModel;

using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Controls.BaseControls;
using TALLENEX.Applications.StruWalker.Controls.BIMShare;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.BIMShare.Models;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// UserControl showing the state of the BIM Share project: the models with their annotations
    /// and measurements, the markups, clashes and viewpoints, and their pending changes
    /// </summary>
    public class BIMShareControl : BaseControl
    {
        #region Membervariables
        /// <summary>
        /// Read and written only through Title. It starts as an empty string, not null, so reading
        /// Title before any assignment returns "".
        /// </summary>
        private string mTitle = string.Empty;
        /// <summary>
        /// Bold copy of the control font, made once in each constructor. Later changes to Font do
        /// not update it.
        /// </summary>
        private Font mTitleFont;

        //document holding the BIM Share project
        private StruWalkerDocument document;
        #endregion

        /// <summary>
        /// Takes no parameters, so its signature matches RefreshGridView and it can be handed to
        /// Control.Invoke without arguments.
        /// </summary>
        private delegate void RefreshGridDelegate();

        /// <summary>
        /// Set by both constructors. BIMShareItemChange passes it to
        /// Invoke.
        /// </summary>
        private RefreshGridDelegate RefreshGrid;


        #region Constructors, Destructors
        /// <summary>
        /// The tree is filled before subscribing to ChangeDetected, so the first display reflects
        /// the project as loaded.
        /// </summary>
        public BIMShareControl(StruWalkerDocument document)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Builds the bold font from the font the control has right after InitializeComponent.
            mTitleFont = new Font(Font, FontStyle.Bold);
            // Must be assigned before PopulateTreeView runs, because the rebuild reads this field
            // and returns early when it is null.
            this.document = document;

            // Runs on the constructing thread, so no Invoke is needed for this first fill.
            PopulateTreeView();
            // A document without a BIM Share project gets no subscription, so the tree is not
            // rebuilt later by project notifications. It keeps showing the "not a BIM Share
            // project" node until RefreshGridView is called.
            if (this.document.BIMShareProject != null)
            {
                // The event now holds a delegate that references this control, so the project
                // keeps the control reachable for as long as it keeps the handler.
                this.document.BIMShareProject.ChangeDetected += new BIMShareProject.ChangeDetectedDelegate(BIMShareItemChange);
            }

            // Kept in a field so every change notification reuses the same delegate instance.
            RefreshGrid = new RefreshGridDelegate(RefreshGridView);
        }

        /// <summary>
        /// Designer constructor: with no document, PopulateTreeView leaves the tree empty.
        /// </summary>
        public BIMShareControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Same bold font setup as the other constructor.
            mTitleFont = new Font(Font, FontStyle.Bold);
            // With a null document PopulateTreeView clears the tree and returns, so the designer
            // sees an empty tree.
            document = null;
            PopulateTreeView();

            // The delegate is still created so that a document assigned later through Document can
            // trigger refreshes via BIMShareItemChange.
            RefreshGrid = new RefreshGridDelegate(RefreshGridView);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Title of the user control
        /// </summary>
        public string Title
        {
            // Title only stores the string. Reading or setting it does not repaint the control.
            get { return mTitle; }
            // Any value is accepted, including null.
            set { mTitle = value; }
        }

        /// <summary>
        /// Set the document holding the BIM Share project
        /// </summary>
        public StruWalkerDocument Document
        {
            // Setting the document does not rebuild the tree. The new project appears only on the
            // next refresh. Each assignment adds another ChangeDetected handler.
            set 
            { 
                // The value must not be null, because the next line reads its BIMShareProject.
                document = value;
                // Same rule as in the constructor: without a project there is nothing to subscribe
                // to.
                if (document.BIMShareProject != null)
                {
                    // A second assignment of the same document adds a second handler, so one
                    // change would then cause two full rebuilds.
                    document.BIMShareProject.ChangeDetected += new BIMShareProject.ChangeDetectedDelegate(BIMShareItemChange);
                }
            }
        }
        #endregion

        /// <summary>
        /// The argument is ignored. Every notification rebuilds the whole tree rather than the
        /// affected node, which keeps the display consistent at the cost of a full rebuild.
        /// </summary>
        public void BIMShareItemChange(object o)
        {
            // ChangeDetected may be raised off the UI thread, and Invoke runs the refresh on the
            // thread that owns the control. Invoke blocks the caller until the refresh has run,
            // and it throws if the control's handle has not been created yet.
            Invoke(RefreshGrid);
        }


        #region Methods
        private void UpdateScrollMinSize()
        {
            // empty
        }


        /// <summary>
        /// Repaints the whole control after scrolling so drawn content follows the new scroll
        /// position.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs se)
        {
            // The base call raises the Scroll event before the repaint is requested.
            base.OnScroll(se);
            // Invalidate only marks the control for repainting. The paint happens later, when the
            // window processes its paint message.
            this.Invalidate();
        }


        /// <summary>
        /// Refresh the tree from the current state of the BIM Share project
        /// </summary>
        public void RefreshGridView()
        {
            // It touches sharetree directly, so it must run on the UI thread. Callers on other
            // threads go through BIMShareItemChange, which uses Invoke.
            PopulateTreeView();
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// The tree sits inside the fill panel, so Location (0, 0) is relative to that panel, while
        /// the width and height are taken from the whole control.
        /// </summary>
        private void AttributeLabelLegend_Resize(object sender, EventArgs e)
        {
            sharetree.Width = Width;
            sharetree.Height = Height;
            sharetree.Location = new Point(0, 0);
        }

        #endregion


        /// <summary>
        /// Records the Expanded flag of every node below the given one that has children. Leaves
        /// are skipped because they have nothing to expand. The starting node is not recorded, so
        /// the root is always expanded again on rebuild. Dictionary.Add throws on a repeated key,
        /// so keys of parent nodes must be unique across the whole tree.
        /// </summary>
        private void CreateNodeExpansionList(Dictionary<string, bool> values, UltraTreeNode node)
        {
            // Recursion depth follows the tree depth: root, Models, model node, category node. For
            // one model "A1" with markups present, the saved keys are Models, Models:A1,
            // A1¬Annotations, A1¬Measurements and Markups. Count leaves such as A1¬Annotations¬New
            // are not saved.
            foreach (UltraTreeNode childNode in node.Nodes)
            {
                // A header with no children is skipped. The Markups node when Markups is null is
                // one such header, so no state is saved for it.
                if (childNode.Nodes.Count > 0)
                {
                    // The value saved is the node's current Expanded flag, whether the user set it
                    // or the previous restore did.
                    values.Add(childNode.Key, childNode.Expanded);
                    CreateNodeExpansionList(values, childNode);
                }
            }
        }

        /// <summary>
        /// A node whose key was not saved, for example a model added since the last refresh, opens
        /// expanded. Only nodes with children are visited, which matches what
        /// CreateNodeExpansionList records.
        /// </summary>
        private void ExpandTreeFromNodeList(Dictionary<string, bool> nodelist, UltraTreeNode node)
        {
            // The "root" key is never saved, so this lookup misses for the root and it falls to
            // the expand branch.
            if (nodelist.ContainsKey(node.Key))
            {
                node.Expanded = nodelist[node.Key];                
            }
            else
            {
                // This default also covers a header that gained children since the last pass. For
                // example, Markups becoming non-null was not saved because it had no children, so
                // it opens expanded.
                node.Expanded = true;
            }


            // Leaves are not visited, because an Expanded flag on a node without children changes
            // nothing visible.
            foreach (UltraTreeNode childNode in node.Nodes)
            {
                if (childNode.Nodes.Count > 0)
                {
                    ExpandTreeFromNodeList(nodelist, childNode);
                }
            }
        }

        private void PopulateTreeView()
        {
            // Expansion state is captured before the tree is cleared, because Clear discards the
            // nodes and their Expanded flags. Node keys are rebuilt the same way on every pass, so
            // the saved state can be matched to the new nodes by key.
            Dictionary<string, bool> nodeExpansions = new Dictionary<string, bool>();

            // On the first call from a constructor the tree is empty, and Nodes[0] would throw, so
            // capture is skipped.
            if (sharetree.Nodes.Count > 0)
            {
                // Nodes[0] is the root, or the keyless "not a BIM Share project" node, which has
                // no children, so in that case nothing is saved.
                CreateNodeExpansionList(nodeExpansions, sharetree.Nodes[0]);
            }

            // Removes every node, including any selection, so the selected node is not kept across
            // a refresh.
            sharetree.Nodes.Clear();

            // With no document the tree stays empty and the captured expansion state is dropped,
            // so the restore step below is never reached.
            if (document == null)
            {
                return;
            }

            // The key "root" lets every later line look the root up by key instead of by position.
            sharetree.Nodes.Add("root", "Share Project");
            if (document.BIMShareProject != null)
            {
                // The header is created before the model loop because the loop adds each model
                // node beneath it.
                sharetree.Nodes["root"].Nodes.Add("Models", "Models");
                sharetree.Nodes["root"].Nodes["Models"].Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

                // Icon precedence: unchanged shows a check, changed with a failed update shows the
                // forbidden sign, and changed otherwise shows refresh. A failed update is only
                // shown while there are changes.
                if (!document.BIMShareProject.ProjectFileMonitor.Changed)
                {
                    sharetree.Nodes["root"].Nodes["Models"].Override.NodeAppearance.Image = StruCadImages.CHECK16;
                }
                else if (document.BIMShareProject.ProjectFileMonitor.FailedUpdate)
                {
                    sharetree.Nodes["root"].Nodes["Models"].Override.NodeAppearance.Image = StruCadImages.FORBIDDEN24;
                }
                else
                {

                    sharetree.Nodes["root"].Nodes["Models"].Override.NodeAppearance.Image = StruCadImages.REFRESH16;
                }

                // Only models listed in the document get a node. A project model with no matching
                // document model does not appear.
                foreach (StruWalkerModel m in this.document.Models)
                {
                    // Document models are matched to project models by ID against Identifier. The
                    // lines below dereference the result, so every document model is expected to
                    // have a project entry.
                    BIMShare_ModelController bimModel = this.document.BIMShareProject.Models.Where(mod => mod.ID == m.Identifier).FirstOrDefault();

                    // Model nodes use the key "Models:" plus the identifier, and their children
                    // use the identifier joined with "¬" parts. For identifier "A1" this gives
                    // "Models:A1", "A1¬Annotations" and "A1¬Annotations¬New". The model identifier
                    // in every key keeps the keys unique when several models are shown.
                    sharetree.Nodes["root"].Nodes["Models"].Nodes.Add("Models:" + m.Identifier, m.Name);
                    // Each step looks the node up again through the full key path rather than
                    // keeping a reference to the node just added.
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

                    // The model icon comes from the model's own Changed and UpdateFailed flags,
                    // not from its category counts. So a model can show a check while its
                    // Annotations node shows refresh.
                    if (!bimModel.Model.Changed)
                    {
                        sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Override.NodeAppearance.Image = StruCadImages.CHECK16;
                    }
                    else if (bimModel.Model.UpdateFailed)
                    {
                        sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Override.NodeAppearance.Image = StruCadImages.FORBIDDEN24;
                    }
                    else
                    {

                        sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Override.NodeAppearance.Image = StruCadImages.REFRESH16;
                    }

                    // The category node hangs under the model node and is found again by its
                    // "identifier¬Annotations" key.
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes.Add(m.Identifier + "¬Annotations", "Annotations");
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

                    // A category counts as in sync only when new, edited and deleted are all zero.
                    // The total plays no part in the icon.
                    if (bimModel.Annotations.ChangedItemsCount == 0 && bimModel.Annotations.NewItemsCount == 0 && bimModel.Annotations.DeletedItemsCount == 0)
                    {
                        sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Override.NodeAppearance.Image = StruCadImages.CHECK16;
                    }
                    else if (bimModel.Annotations.FailedUpdate)
                    {
                        sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Override.NodeAppearance.Image = StruCadImages.FORBIDDEN24;
                    }
                    else
                    {
                        sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Override.NodeAppearance.Image = StruCadImages.REFRESH16;
                    }

                    // Each count node is highlighted only when its count is above zero, so only
                    // pending changes stand out.
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Nodes.Add(m.Identifier + "¬Annotations¬New", "New: " + bimModel.Annotations.NewItemsCount);
                    // For a new count of 3 the node reads "New: 3" and is highlighted. For a count
                    // of 0 it reads "New: 0" in the default style.
                    if (bimModel.Annotations.NewItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Nodes[m.Identifier + "¬Annotations¬New"]);
                    }

                    // Same rule for edited items, which use ChangedItemsCount and the label "Edit:
                    // ".
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Nodes.Add(m.Identifier + "¬Annotations¬Edit", "Edit: " + bimModel.Annotations.ChangedItemsCount);
                    if (bimModel.Annotations.ChangedItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Nodes[m.Identifier + "¬Annotations¬Edit"]);
                    }

                    // Same rule for deleted items, with the label "Delete: ".
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Nodes.Add(m.Identifier + "¬Annotations¬Delete", "Delete: " + bimModel.Annotations.DeletedItemsCount);
                    if (bimModel.Annotations.DeletedItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Nodes[m.Identifier + "¬Annotations¬Delete"]);
                    }

                    // The total is informational and never highlighted.
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Annotations"].Nodes.Add(m.Identifier + "¬Annotations¬Total", "Total: " + bimModel.Annotations.TotalItemsCount);

                    // Measurements repeat the Annotations layout exactly: the same icon rule, the
                    // same four count children, and keys built with "¬Measurements".
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes.Add(m.Identifier + "¬Measurements", "Measurements");
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

                    // Same three-count test as for annotations. TotalItemsCount is not part of it.
                    if (bimModel.Measurements.ChangedItemsCount == 0 && bimModel.Measurements.NewItemsCount == 0 && bimModel.Measurements.DeletedItemsCount == 0)
                    {
                        sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Override.NodeAppearance.Image = StruCadImages.CHECK16;
                    }
                    else if (bimModel.Measurements.FailedUpdate)
                    {
                        sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Override.NodeAppearance.Image = StruCadImages.FORBIDDEN24;
                    }
                    else
                    {
                        sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Override.NodeAppearance.Image = StruCadImages.REFRESH16;
                    }

                    // The count labels here use the short form "New: ", while the project-level
                    // categories below use "New Items: ".
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Nodes.Add(m.Identifier + "¬Measurements¬New", "New: " + bimModel.Measurements.NewItemsCount);
                    // Highlighted only for a count above zero, as with annotations.
                    if (bimModel.Measurements.NewItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Nodes[m.Identifier + "¬Measurements¬New"]);
                    }

                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Nodes.Add(m.Identifier + "¬Measurements¬Edit", "Edit: " + bimModel.Measurements.ChangedItemsCount);
                    if (bimModel.Measurements.ChangedItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Nodes[m.Identifier + "¬Measurements¬Edit"]);
                    }

                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Nodes.Add(m.Identifier + "¬Measurements¬Delete", "Delete: " + bimModel.Measurements.DeletedItemsCount);
                    if (bimModel.Measurements.DeletedItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Nodes[m.Identifier + "¬Measurements¬Delete"]);
                    }

                    // Added last, so the total is the fourth child under the measurement counts.
                    sharetree.Nodes["root"].Nodes["Models"].Nodes["Models:" + m.Identifier].Nodes[m.Identifier + "¬Measurements"].Nodes.Add(m.Identifier + "¬Measurements¬Total", "Total: " + bimModel.Measurements.TotalItemsCount);
                }

                // The Markups header is added whether or not the project has markups, so the tree
                // layout keeps the same four top-level groups.
                sharetree.Nodes["root"].Nodes.Add("Markups", "Markups");
                sharetree.Nodes["root"].Nodes["Markups"].Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

                // When the project has no markups, the header node is still shown, but without an
                // icon or count children.
                if (document.BIMShareProject.Markups != null)
                {
                    // Same icon rule as the model categories: all three counts zero gives the
                    // check, and only then is FailedUpdate ignored.
                    if (document.BIMShareProject.Markups.ChangedItemsCount == 0 && document.BIMShareProject.Markups.NewItemsCount == 0 && document.BIMShareProject.Markups.DeletedItemsCount == 0)
                    {
                        sharetree.Nodes["root"].Nodes["Markups"].Override.NodeAppearance.Image = StruCadImages.CHECK16;
                    }
                    else if (document.BIMShareProject.Markups.FailedUpdate)
                    {
                        sharetree.Nodes["root"].Nodes["Markups"].Override.NodeAppearance.Image = StruCadImages.FORBIDDEN24;
                    }
                    else
                    {
                        sharetree.Nodes["root"].Nodes["Markups"].Override.NodeAppearance.Image = StruCadImages.REFRESH16;
                    }

                    // Markups, clashes and viewpoints exist once per project, so fixed keys are
                    // enough to keep them unique.
                    sharetree.Nodes["root"].Nodes["Markups"].Nodes.Add("markupsnew", "New Items: " + document.BIMShareProject.Markups.NewItemsCount);
                    if (document.BIMShareProject.Markups.NewItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Markups"].Nodes["markupsnew"]);
                    }

                    // The "Edited Items" label shows ChangedItemsCount, the same count the Edit
                    // nodes show for model categories.
                    sharetree.Nodes["root"].Nodes["Markups"].Nodes.Add("markupschanged", "Edited Items: " + document.BIMShareProject.Markups.ChangedItemsCount);
                    if (document.BIMShareProject.Markups.ChangedItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Markups"].Nodes["markupschanged"]);
                    }

                    sharetree.Nodes["root"].Nodes["Markups"].Nodes.Add("markupsdeleted", "Deleted Items: " + document.BIMShareProject.Markups.DeletedItemsCount);
                    if (document.BIMShareProject.Markups.DeletedItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Markups"].Nodes["markupsdeleted"]);
                    }

                    // The total is never highlighted, whatever its value.
                    sharetree.Nodes["root"].Nodes["Markups"].Nodes.Add("markupstotal", "Total Items: " + document.BIMShareProject.Markups.TotalItemsCount);
                }

                // Clashes follow the markup pattern: the header always exists, and the icon and
                // counts exist only when Clashes is non-null.
                sharetree.Nodes["root"].Nodes.Add("Clashes", "Clashes");
                sharetree.Nodes["root"].Nodes["Clashes"].Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

                if (document.BIMShareProject.Clashes != null)
                {
                    // Example: new 1, edited 0, deleted 0, with no failed update, gives the
                    // refresh icon.
                    if (document.BIMShareProject.Clashes.ChangedItemsCount == 0 && document.BIMShareProject.Clashes.NewItemsCount == 0 && document.BIMShareProject.Clashes.DeletedItemsCount == 0)
                    {
                        sharetree.Nodes["root"].Nodes["Clashes"].Override.NodeAppearance.Image = StruCadImages.CHECK16;
                    }
                    else if (document.BIMShareProject.Clashes.FailedUpdate)
                    {
                        sharetree.Nodes["root"].Nodes["Clashes"].Override.NodeAppearance.Image = StruCadImages.FORBIDDEN24;
                    }
                    else
                    {
                        sharetree.Nodes["root"].Nodes["Clashes"].Override.NodeAppearance.Image = StruCadImages.REFRESH16;
                    }

                    // The keys "clashesnew", "clasheschanged", "clashesdeleted" and "clashestotal"
                    // are fixed.
                    sharetree.Nodes["root"].Nodes["Clashes"].Nodes.Add("clashesnew", "New Items: " + document.BIMShareProject.Clashes.NewItemsCount);
                    if (document.BIMShareProject.Clashes.NewItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Clashes"].Nodes["clashesnew"]);
                    }

                    sharetree.Nodes["root"].Nodes["Clashes"].Nodes.Add("clasheschanged", "Edited Items: " + document.BIMShareProject.Clashes.ChangedItemsCount);
                    if (document.BIMShareProject.Clashes.ChangedItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Clashes"].Nodes["clasheschanged"]);
                    }

                    sharetree.Nodes["root"].Nodes["Clashes"].Nodes.Add("clashesdeleted", "Deleted Items: " + document.BIMShareProject.Clashes.DeletedItemsCount);
                    if (document.BIMShareProject.Clashes.DeletedItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Clashes"].Nodes["clashesdeleted"]);
                    }

                    sharetree.Nodes["root"].Nodes["Clashes"].Nodes.Add("clashestotal", "Total Items: " + document.BIMShareProject.Clashes.TotalItemsCount);
                }

                // Viewpoints repeat the same pattern a third time, with the fixed "viewpoints…"
                // keys.
                sharetree.Nodes["root"].Nodes.Add("Viewpoints", "Viewpoints");
                sharetree.Nodes["root"].Nodes["Viewpoints"].Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

                // A null Viewpoints leaves a bold header with no icon and no children.
                if (document.BIMShareProject.Viewpoints != null)
                {
                    if (document.BIMShareProject.Viewpoints.ChangedItemsCount == 0 && document.BIMShareProject.Viewpoints.NewItemsCount == 0 && document.BIMShareProject.Viewpoints.DeletedItemsCount == 0)
                    {
                        sharetree.Nodes["root"].Nodes["Viewpoints"].Override.NodeAppearance.Image = StruCadImages.CHECK16;
                    }
                    else if (document.BIMShareProject.Viewpoints.FailedUpdate)
                    {
                        sharetree.Nodes["root"].Nodes["Viewpoints"].Override.NodeAppearance.Image = StruCadImages.FORBIDDEN24;
                    }
                    else
                    {
                        sharetree.Nodes["root"].Nodes["Viewpoints"].Override.NodeAppearance.Image = StruCadImages.REFRESH16;
                    }

                    sharetree.Nodes["root"].Nodes["Viewpoints"].Nodes.Add("viewpointsnew", "New Items: " + document.BIMShareProject.Viewpoints.NewItemsCount);
                    if (document.BIMShareProject.Viewpoints.NewItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Viewpoints"].Nodes["viewpointsnew"]);
                    }

                    sharetree.Nodes["root"].Nodes["Viewpoints"].Nodes.Add("viewpointschanged", "Edited Items: " + document.BIMShareProject.Viewpoints.ChangedItemsCount);
                    if (document.BIMShareProject.Viewpoints.ChangedItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Viewpoints"].Nodes["viewpointschanged"]);
                    }

                    sharetree.Nodes["root"].Nodes["Viewpoints"].Nodes.Add("viewpointsdeleted", "Deleted Items: " + document.BIMShareProject.Viewpoints.DeletedItemsCount);
                    if (document.BIMShareProject.Viewpoints.DeletedItemsCount > 0)
                    {
                        HighlightTreeNode(sharetree.Nodes["root"].Nodes["Viewpoints"].Nodes["viewpointsdeleted"]);
                    }

                    sharetree.Nodes["root"].Nodes["Viewpoints"].Nodes.Add("viewpointstotal", "Total Items: " + document.BIMShareProject.Viewpoints.TotalItemsCount);
                }
            }
            else
            {
                // This node is added without a key. It becomes Nodes[0] and is expanded by the
                // restore step.
                sharetree.Nodes.Add("This is not a BIM Share project");
            }

            // The tree font is reset from the control after every rebuild, so it follows the
            // control's current font.
            this.sharetree.Font = Font;
            // Nodes[0] is either the project root or the single "not a BIM Share project" node.
            // Both exist at this point, because the document was checked for null above.
            this.ExpandTreeFromNodeList(nodeExpansions, sharetree.Nodes[0]);
        }

        /// <summary>
        /// Marks a node as a pending change: red underlined text on a horizontal pink-to-white
        /// background, with no border. ForegroundAlpha uses AlphaLevel 96 of 255, about 38%
        /// opacity.
        /// </summary>
        private void HighlightTreeNode(UltraTreeNode node)
        {
            // AlphaLevel only takes effect for parts whose alpha is set to UseAlphaLevel. Here
            // that is only ForegroundAlpha, so the background gradient stays opaque. The values go
            // on the node's own Override, so other nodes keep their look.
            node.Override.NodeAppearance.AlphaLevel = 96;
            node.Override.NodeAppearance.BackGradientStyle = GradientStyle.Horizontal;
            // Red 255, green 181, blue 181 with full opacity is the left end of the gradient. It
            // fades to BackColor2 on the right.
            node.Override.NodeAppearance.BackColor = Color.FromArgb(255, 181, 181);
            node.Override.NodeAppearance.BackColor2 = Color.White;
            // Transparent border alpha hides the node border, so only the gradient and text stand
            // out.
            node.Override.NodeAppearance.BorderAlpha = Alpha.Transparent;
            node.Override.NodeAppearance.FontData.Underline = DefaultableBoolean.True;
            node.Override.NodeAppearance.ForeColor = Color.Red;
            node.Override.NodeAppearance.ForegroundAlpha = Alpha.UseAlphaLevel;
        }

        /// <summary>
        /// Runs with the new selection. Count is checked because a selection change can leave
        /// nothing selected.
        /// </summary>
        private void TreeView_AfterSelect(object sender, SelectEventArgs e)
        {
            if (e.NewSelections.Count > 0)
            {
                // For "Models:A1" the split gives "Models" and "A1". For keys without a colon,
                // such as "markupsnew", it gives one element holding the whole key.
                string[] text = e.NewSelections[0].Key.Split(':');
            }
        }

        private void sharetree_DoubleClick(object sender, EventArgs e)
        {
            // The cast assumes the sender is an UltraTree. InitializeComponent wires this handler
            // to sharetree only.
            UltraTree t = (UltraTree)sender;
            // LastElementEntered is the UI element the mouse entered most recently. It is null
            // when the pointer has not entered any element.
            UIElement uiElement = t.UIElement.LastElementEntered;
            if (uiElement == null)
                return;

            // GetContext returns null when the double-click lands outside a node, for example on
            // empty space, so the handler returns.
            UltraTreeNode node = uiElement.GetContext(typeof(UltraTreeNode)) as UltraTreeNode;
            if (node == null)
                return;

            // Only these keys trigger an action on double-click. Any other node is ignored.
            switch (node.Key)
            {
                case "markupsrefresh":
                    // This needs a document with a non-null project and Markups. Otherwise the
                    // call throws.
                    this.document.BIMShareProject.Markups.ImplementChangesToFile();
                    break;
                case "viewpointsrefresh":
                    // Same requirement for Viewpoints: a non-null document, project and Viewpoints
                    // collection.
                    this.document.BIMShareProject.Viewpoints.ImplementChangesToFile();
                    break;
                default:
                    break;
            }

        }

        private void ToolsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The cases match the ButtonTool keys "ShareSave" and "ImportChanges" registered in
            // InitializeComponent. Any other tool does nothing.
            switch (e.Tool.Key)
            {
                // The confirmation appears only after Save returns. If Save throws, no message is
                // shown.
                case "ShareSave":
                    // The toolbar also exists on the designer path, where document is null. There,
                    // or without a project, this line throws before any message.
                    this.document.BIMShareProject.Save();
                    MessageBox.Show(StruCadSystemStrings.BIMShare_SaveSuccessful, StruCadSystemStrings.BIMShare_SaveSuccessfulTitle, MessageBoxButtons.OK);
                    break;
                case "ImportChanges":
                    // Reload pulls in changes made by others. The confirmation follows only when
                    // it returns without throwing.
                    this.document.BIMShareProject.Reload();
                    // This handler does not rebuild the tree itself. The display changes only if
                    // the project raises ChangeDetected or RefreshGridView is called.
                    MessageBox.Show(StruCadSystemStrings.BIMShare_ImportSuccessful, StruCadSystemStrings.BIMShare_ImportSuccessfulTitle, MessageBoxButtons.OK);
                    break;
                default:
                    break;
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only components in the container are disposed here. The base class handles the rest.
            if (disposing && components != null)
            {
                // The container holds the toolbars manager, which is created with it in
                // InitializeComponent, so disposing the container also disposes the manager.
                components.Dispose();
            }
            // Called even when disposing is false, so the base class can still release its own
            // resources.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override ovrrd = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance ap1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ShareTools_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ShareTools");
            Infragistics.Win.UltraWinToolbars.ButtonTool ShareSave_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShareSave");
            Infragistics.Win.UltraWinToolbars.ButtonTool ImportChanges_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportChanges");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShareSave");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BIMShareControl));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportChanges");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.sharetree = new ACUltraTree();
            this.ToolsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.BaseControl_Fill_Panel = new System.Windows.Forms.Panel();
            this.labeDescription = new System.Windows.Forms.Label();
            this._BaseControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.sharetree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolsManager)).BeginInit();
            this.BaseControl_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // sharetree
            // 
            this.sharetree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sharetree.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sharetree.HideSelection = false;
            this.sharetree.Location = new System.Drawing.Point(12, 39);
            this.sharetree.Name = "sharetree";
            ap1.BackColor = System.Drawing.SystemColors.Highlight;
            ovrrd.SelectedNodeAppearance = ap1;
            this.sharetree.Override = ovrrd;
            scrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.sharetree.ScrollBarLook = scrollBarLook;
            this.sharetree.Size = new System.Drawing.Size(221, 377);
            this.sharetree.TabIndex = 1;
            this.sharetree.DoubleClick += new System.EventHandler(this.sharetree_DoubleClick);
            // 
            // ToolsManager
            // 
            this.ToolsManager.DesignerFlags = 1;
            this.ToolsManager.DockWithinContainer = this;
            ShareTools_Toolbar.DockedColumn = 0;
            ShareTools_Toolbar.DockedRow = 0;
            ShareTools_Toolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ShareSave_ButtonTool,
            ImportChanges_ButtonTool});
            ShareTools_Toolbar.Text = "ShareTools";
            this.ToolsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ShareTools_Toolbar});
            this.ToolsManager.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            buttonTool1.SharedPropsInternal.AppearancesLarge.Appearance = appearance2;
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            buttonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool1.SharedPropsInternal.Caption = "Publish BIM Data";
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            buttonTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance4;
            appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool2.SharedPropsInternal.Caption = "Import Changes";
            this.ToolsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2});
            this.ToolsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolsManager_ToolClick);
            // 
            // BaseControl_Fill_Panel
            // 
            this.BaseControl_Fill_Panel.Controls.Add(this.labeDescription);
            this.BaseControl_Fill_Panel.Controls.Add(this.sharetree);
            this.BaseControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.BaseControl_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseControl_Fill_Panel.Location = new System.Drawing.Point(0, 52);
            this.BaseControl_Fill_Panel.Name = "BaseControl_Fill_Panel";
            this.BaseControl_Fill_Panel.Size = new System.Drawing.Size(246, 429);
            this.BaseControl_Fill_Panel.TabIndex = 0;
            // 
            // labeDescription
            // 
            this.labeDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labeDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labeDescription.Location = new System.Drawing.Point(12, 10);
            this.labeDescription.Name = "labeDescription";
            this.labeDescription.Size = new System.Drawing.Size(220, 29);
            this.labeDescription.TabIndex = 2;
            this.labeDescription.Text = "Project Details";
            this.labeDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _BaseControl_Toolbars_Dock_Area_Left
            // 
            this._BaseControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BaseControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BaseControl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 52);
            this._BaseControl_Toolbars_Dock_Area_Left.Name = "_BaseControl_Toolbars_Dock_Area_Left";
            this._BaseControl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 429);
            this._BaseControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Right
            // 
            this._BaseControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BaseControl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(246, 52);
            this._BaseControl_Toolbars_Dock_Area_Right.Name = "_BaseControl_Toolbars_Dock_Area_Right";
            this._BaseControl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 429);
            this._BaseControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Top
            // 
            this._BaseControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BaseControl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._BaseControl_Toolbars_Dock_Area_Top.Name = "_BaseControl_Toolbars_Dock_Area_Top";
            this._BaseControl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(246, 52);
            this._BaseControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Bottom
            // 
            this._BaseControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BaseControl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 481);
            this._BaseControl_Toolbars_Dock_Area_Bottom.Name = "_BaseControl_Toolbars_Dock_Area_Bottom";
            this._BaseControl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(246, 0);
            this._BaseControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolsManager;
            // 
            // BIMShareControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BaseControl_Fill_Panel);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Top);
            this.Name = "BIMShareControl";
            this.Size = new System.Drawing.Size(246, 481);
            ((System.ComponentModel.ISupportInitialize)(this.sharetree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolsManager)).EndInit();
            this.BaseControl_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Created first in InitializeComponent and passed to the toolbars manager's constructor,
        /// which ties the manager's lifetime to Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The tree is filled only by PopulateTreeView. Its node keys are the structure that
        /// expansion save and restore and double-click dispatch depend on.
        /// </summary>
        private ACUltraTree sharetree;
        /// <summary>
        /// Docks its toolbar inside this control, and its ToolClick event goes to
        /// ToolsManager_ToolClick.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolsManager;
        /// <summary>
        /// Docked to fill the space left by the dock areas. It holds the description label and the
        /// tree, so the tree's position is relative to this panel.
        /// </summary>
        private System.Windows.Forms.Panel BaseControl_Fill_Panel;
        /// <summary>
        /// The left, right and bottom dock areas are created with zero width or height. Only the
        /// top area, 52 pixels high, holds the toolbar.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Top;
        /// <summary>
        /// Shows the fixed text "Project Details" above the tree. Nothing in this control changes
        /// it after setup.
        /// </summary>
        private System.Windows.Forms.Label labeDescription;
    }
}

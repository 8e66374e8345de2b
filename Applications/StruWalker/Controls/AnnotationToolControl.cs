/*
 * Shows the document's annotations in a tree grouped by category and keeps that tree in step with
 * StruWalkerControl events. Tree and toolbar actions become changes on the Annotation objects:
 * visibility through checkboxes, text and category renames through label edits, recolouring,
 * deletion, translation, and moves between categories by drag and drop. PopulateAnnotationsTree
 * rebuilds the whole tree and is where most handlers end. Node kind is told apart only by the type
 * of the node's tag. The drag path shares mLastMouseDown and mDropNode across MouseDown,
 * MouseMove, DragOver, QueryContinueDrag and DragDrop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Language = TALLENEX.Shared.Utility.Translator.Language;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;


namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class AnnotationToolControl : BaseToolControl
    {
        /// <summary>
        /// Point of the last left-button press, which arms a drag. MouseMove starts a drag only
        /// while it has a value. Right or other presses, Escape, a started drag and a finished drop
        /// all clear it.
        /// </summary>
        private Point? mLastMouseDown = null;
        /// <summary>
        /// True while PopulateAnnotationsTree sets check states programmatically. AfterCheck and
        /// AfterLabelEdit then return early instead of writing those changes back to annotations.
        /// </summary>
        private bool mPopulatingList;
        /// <summary>
        /// Node under the pointer at the last DragOver. DragDrop reads it as the target category,
        /// and both Escape and the end of a drop clear it.
        /// </summary>
        private UltraTreeNode mDropNode;

        
        public AnnotationToolControl()
        {
            // InitializeComponent must run first, because every subscription below reads tools and
            // controls that it creates.
            InitializeComponent();

            // Populate the combos.

            PopulateComboEditors();

            // Hook into the colour picker tool.

            (mToolbarsManager.Tools["CategoryColour"] as PopupColorPickerTool).ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);
            // The toolbar list dropdown is always cancelled in its handler. AfterToolCloseup
            // re-enables the colour picker that the context menu may have disabled.
            mToolbarsManager.BeforeToolbarListDropdown += new BeforeToolbarListDropdownEventHandler(ToolbarsManager_BeforeToolbarListDropdown);
            mToolbarsManager.AfterToolCloseup += new ToolDropdownEventHandler(ToolbarsManager_AfterToolCloseup);

            // Hook into the UltraTree control events.

            mAnnotationsTree.AfterCheck += new AfterNodeChangedEventHandler(AnnotationsTree_AfterCheck);
            // Label edits are bracketed: BeforeLabelEdit swaps in the editable text, and
            // AfterLabelEdit writes the result back to the annotation or category.
            mAnnotationsTree.AfterLabelEdit += new AfterNodeChangedEventHandler(AnnotationsTree_AfterLabelEdit);
            mAnnotationsTree.DoubleClick += new EventHandler(AnnotationsTree_DoubleClick);
            mAnnotationsTree.BeforeLabelEdit += new BeforeNodeChangedEventHandler(AnnotationsTree_BeforeLabelEdit);
            // MouseDown, MouseMove, DragOver, QueryContinueDrag and DragDrop together move
            // annotations between categories by dragging.
            mAnnotationsTree.MouseDown += new MouseEventHandler(AnnotationsTree_MouseDown);
            mAnnotationsTree.MouseMove += new MouseEventHandler(AnnotationsTree_MouseMove);
            mAnnotationsTree.DragOver += new DragEventHandler(AnnotationsTree_DragOver);
            mAnnotationsTree.QueryContinueDrag += new QueryContinueDragEventHandler(AnnotationsTree_QueryContinueDrag);
            mAnnotationsTree.DragDrop += new DragEventHandler(AnnotationsTree_DragDrop);
        }


        #region Properties

        /// <summary>
        /// Reads the source combo's value cast to Language, and writes it back the same way. The
        /// Translate tool passes it as the language to translate from.
        /// </summary>
        public Language SourceLanguage
        {
            get
            {
                return (Language)mSourceLanguageComboEditor.Value;
            }

            set
            {
                mSourceLanguageComboEditor.Value = value;
            }
        }

        /// <summary>
        /// Destination counterpart of SourceLanguage. This combo is filled without
        /// LanguageAutoDetect, so only a concrete language can be chosen here.
        /// </summary>
        public Language DestinationLanguage
        {
            get
            {
                return (Language)mDestinationLanguageComboEditor.Value;
            }

            set
            {
                mDestinationLanguageComboEditor.Value = value;
            }
        }

        #endregion


        #region OnLoad

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // When hosted in the designer, the subscriptions and population are skipped, because
            // both use StruWalkerControl and its document directly.
            if (!DesignMode)
            {
                // Each of these StruWalkerControl events only rebuilds the whole tree, so outside
                // changes to annotations or to the model show up here.
                StruWalkerControl.AnnotationAdded += (AnnotationAdded_Handler);
                StruWalkerControl.AnnotationChanged += (AnnotationChanged_Handler);
                StruWalkerControl.AnnotationRemoved += (AnnotationRemoved_Handler);
                StruWalkerControl.AnnotationTranslationsChanged += (AnnotationTranslationsChanged_Handler);
                StruWalkerControl.ModelChanged += (ModelChanged_Handler);

                // Hook up event handlers.

                PopupMenuTool contextMenu = (mToolbarsManager.Tools["ContextSensitiveMenu"] as PopupMenuTool);
                // The context menu is checked before it opens. It is suppressed when nothing is
                // selected, and the category colour picker is disabled for annotation nodes.
                contextMenu.BeforeToolDropdown += new BeforeToolDropdownEventHandler(ContextMenu_BeforeToolDropdown);

                // Update.

                PopulateAnnotationsTree();
            }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Every Language value goes into the source combo, with LanguageAutoDetect shown under the
        /// auto-detect caption. The destination combo receives every value except
        /// LanguageAutoDetect.
        /// </summary>
        public void PopulateComboEditors()
        {
            // Clearing first means a repeated call does not duplicate items.
            mSourceLanguageComboEditor.Items.Clear();
            mDestinationLanguageComboEditor.Items.Clear();

            // Populate combos.

            string localisedLanguage;

            foreach (Language language in Enum.GetValues(typeof(Language)))
            {
                localisedLanguage = SystemStringHandler.GetLocalisedEnumValue(language);

                if (language == Language.LanguageAutoDetect)
                {
                    mSourceLanguageComboEditor.Items.Add(language, StruCadSystemStrings.AutoDetectCaption);
                }
                else
                {
                    mSourceLanguageComboEditor.Items.Add(language, localisedLanguage);
                    mDestinationLanguageComboEditor.Items.Add(language, localisedLanguage);
                }
            }

            // Select initial item/ensure combo is populated.

            SourceLanguage = Language.LanguageAutoDetect;
            // The defaults are set after filling, so both combos have a selection: auto-detect for
            // source and English for destination. The property getters cast that selection to
            // Language.
            DestinationLanguage = Language.English;
        }

        /// <summary>
        /// Rebuilds the tree in three passes. First come category nodes sorted by name, then one
        /// child per annotation in document order, then category check states derived from their
        /// children. Category expansion state is carried over by node key.
        /// </summary>
        public void PopulateAnnotationsTree()
        {
            int childNodeLevelIndex = 0;

            mPopulatingList = true;
            // Write-back from handlers and redrawing are both held off until the tree is complete.
            // Both are undone at the end of the method.
            mAnnotationsTree.BeginUpdate();

            // Record the nodes expansions.

            Dictionary<string, bool> treeNodesExpansions = new Dictionary<string, bool>();

            // Only top-level nodes are recorded, keyed by category name. An expanded category
            // stays expanded after a rebuild, while a renamed one gets the tree's default
            // expansion.
            foreach (UltraTreeNode node in mAnnotationsTree.Nodes)
            {
                treeNodesExpansions.Add(node.Key, node.Expanded);
            }

            mAnnotationsTree.Nodes.Clear();

            // Top level nodes (categories).
            
            Dictionary<string, UltraTreeNode> topLevelNodes = new Dictionary<string, UltraTreeNode>();

            // Distinct and OrderBy give one node per category name, sorted with the default string
            // comparer. For example, annotations in "Welds", "Bolts" and "Welds" produce nodes
            // "Bolts" and "Welds".
            foreach (string category in (from x in StruWalkerControl.StruWalkerDocument.Annotations select x.Category).Distinct().OrderBy(y => y))
            {
                UltraTreeNode topLevelNode = mAnnotationsTree.Nodes.Add(category);
                // The swatch colour is the DrawColor of the first annotation of this category in
                // document order. Other annotations in the same category may have different
                // colours.
                Color color = (from x in StruWalkerControl.StruWalkerDocument.Annotations where x.Category == category select x.DrawColor).First();

                // Create image and assign to tree annotation.

                Bitmap bitmap = new Bitmap(16, 16);

                // A new 16 by 16 bitmap with an 8-pixel-high bar across rows 4 to 11 serves as the
                // category colour swatch.
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    using (Brush brush = new SolidBrush(color))
                    {
                        g.FillRectangle(brush, new Rectangle(0, 4, 16, 8));
                    }
                }

                topLevelNode.Override.NodeAppearance.Image = bitmap;
                topLevelNode.Override.NodeStyle = NodeStyle.CheckBox;

                // Set the previous state.

                bool status = false;

                // Categories that were not in the previous tree keep the control's default
                // expansion.
                if (treeNodesExpansions.TryGetValue(category, out status))
                {
                    topLevelNode.Expanded = status;
                }

                // Assign tag.

                topLevelNode.Tag = new WeakReference<string>(category);
                // The WeakReference<string> tag set above is what GetCategoryFromNode uses to
                // recognise a category node. Child nodes carry a WeakReference<Annotation>
                // instead.
                topLevelNode.Override.NodeAppearance.BorderColor = color;
                topLevelNodes.Add(category, topLevelNode);

                // Add to StruWalkerControl categories list.

                if (!StruWalkerControl.Categories.ContainsKey(category))
                {
                    // Existing entries are left untouched, so a category already in Categories
                    // keeps its stored colour even if its first annotation's colour now differs.
                    StruWalkerControl.Categories.Add(category, color);
                }
            }

            // Child nodes (annotations).

            foreach (Annotation annotation in StruWalkerControl.StruWalkerDocument.Annotations)
            {
                // Child keys are a running count across all categories, not per category, so they
                // stay unique in the whole tree. For example, three annotations spread over two
                // categories get keys "1", "2" and "3".
                childNodeLevelIndex++;

                // This lookup always finds a node, because every annotation's category produced a
                // top-level node in the loop above.
                UltraTreeNode node = topLevelNodes[annotation.Category].Nodes.Add(childNodeLevelIndex.ToString(), annotation.DisplayText);

                node.Override.NodeStyle = NodeStyle.CheckBox;
                
                // Checked means visible and unchecked means hidden. AfterCheck maps the same rule
                // in the other direction.
                if (annotation.Hidden)
                {
                    node.CheckedState = CheckState.Unchecked;
                }
                else
                {
                    node.CheckedState = CheckState.Checked;
                }

                node.Tag = new WeakReference<Annotation>(annotation);
            }

            // Check/uncheck category checkbox as required.

            foreach (UltraTreeNode node in mAnnotationsTree.Nodes)
            {
                // The first child's state is taken. Any later child with a different state makes
                // the category Indeterminate and stops the scan. For example, Checked, Checked,
                // Unchecked gives Indeterminate, and all Unchecked gives Unchecked. The counter is
                // reused here only to tell whether a child has been seen yet.
                CheckState checkedState = CheckState.Unchecked;
                childNodeLevelIndex = 0;

                foreach (UltraTreeNode childNode in node.Nodes)
                {
                    if (childNodeLevelIndex > 0)
                    {
                        if (checkedState != childNode.CheckedState)
                        {
                            checkedState = CheckState.Indeterminate;
                            break;
                        }
                        else
                        {
                            childNodeLevelIndex++;
                            continue;
                        }
                    }

                    checkedState = childNode.CheckedState;
                    childNodeLevelIndex++;
                }

                // Because mPopulatingList is still true, AfterCheck does not push this category
                // state down onto its annotations.
                node.CheckedState = checkedState;
            }

            mAnnotationsTree.EndUpdate();
            mPopulatingList = false;
        }

        /// <summary>
        /// Returns the category name for a category node. It returns null for a null node, an
        /// annotation node or a node with any other tag. Callers treat a null or empty result as
        /// "not a category".
        /// </summary>
        private string GetCategoryFromNode(UltraTreeNode node)
        {
            if (node != null)
            {
                WeakReference<string> categoryReference = (node.Tag as WeakReference<string>);

                if (categoryReference != null)
                {
                    return categoryReference.Target;
                }
            }

            return null;
        }

        /// <summary>
        /// Counterpart of GetCategoryFromNode for annotation nodes. Unlike that method it reads
        /// node.Tag directly, so callers pass a non-null node.
        /// </summary>
        private Annotation GetAnnotationFromNode(UltraTreeNode node)
        {
            WeakReference<Annotation> annotationReference = (node.Tag as WeakReference<Annotation>);

            if (annotationReference != null)
            {
                return annotationReference.Target;
            }

            return null;
        }

        /// <summary>
        /// Zooms the camera onto the first selected node only. An annotation adds its start and end
        /// points to the box, and a category adds those of all its children. With nothing selected
        /// the box stays undefined and the view is unchanged.
        /// </summary>
        public void FitViewToSelectedAnnotations()
        {
            Box box = new Box();

            if (mAnnotationsTree.SelectedNodes.Count > 0)
            {
                Annotation annotation = this.GetAnnotationFromNode(mAnnotationsTree.SelectedNodes[0]);

                if (annotation != null)
                {
                    box.Expand(annotation.StartPosition);
                    box.Expand(annotation.EndPosition);
                }
                else
                {
                    string category = this.GetCategoryFromNode(mAnnotationsTree.SelectedNodes[0]);

                    if (!String.IsNullOrEmpty(category))
                    {
                        // Nodes[category] finds the node because PopulateAnnotationsTree keys
                        // category nodes by their name.
                        foreach (UltraTreeNode node in mAnnotationsTree.Nodes[category].Nodes)
                        {
                            annotation = this.GetAnnotationFromNode(node);

                            if (annotation != null)
                            {
                                box.Expand(annotation.StartPosition);
                                box.Expand(annotation.EndPosition);
                            }
                        }
                    }
                }
            }

            if (box.IsDefined)
            {
                // The margin is a tenth of the box diagonal. A box from (0,0,0) to (6,8,0) has a
                // diagonal of 10, so Inflate receives 1.
                box.Inflate(0.1 * box.Size.Length());
                // AnimateViews decides whether the camera move is animated, and Invalidate redraws
                // the 3D view afterwards.
                StruWalkerControl.View3DControl.Camera.FitBox(box, StruWalkerControl.AnimateViews);
                StruWalkerControl.View3DControl.Invalidate();
            }
        }

        #endregion


        #region Private Methods - Event Handlers

        // Toolbar events.

        private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Dispatches on the tool key, so toolbar buttons and context menu items with the same
            // key share one case. After the switch, ChangesMade is set for every click, including
            // view-only tools such as FitView and EditText.
            switch (e.Tool.Key)
            {
                case "Translate":
                    {
                        #region

                        // If the Google key is not set, prompt for it.

                        if (String.IsNullOrEmpty(Translator.GoogleTranslateAPIKey))
                        {
                            using (TranslateApiKeyForm form = new TranslateApiKeyForm())
                            {
                                DialogResult result = form.ShowDialog();

                                if (result == DialogResult.Cancel)
                                {
                                    break;
                                }
                            }
                        }

                        Language sourceLanguage = this.SourceLanguage;
                        Language destinationLanguage = this.DestinationLanguage;

                        // Translate annotations in selected nodes and return the list of annotations.

                        IEnumerable<Annotation> annotationSelectedNodes =
                            from UltraTreeNode node in mAnnotationsTree.SelectedNodes.All
                            let annotation = this.GetAnnotationFromNode(node)
                            where annotation != null
                            select annotation;

                        // Selected annotation nodes are translated. If only category nodes or
                        // nothing is selected, the query is empty and every annotation in the
                        // document is translated instead.
                        if (annotationSelectedNodes.Count() > 0)
                        {
                            foreach (Annotation annotation in annotationSelectedNodes)
                            {
                                if (annotation != null)
                                {
                                    annotation.TranslateText(sourceLanguage, destinationLanguage);
                                }
                            }
                        }
                        else
                        {
                            foreach (Annotation annotation in StruWalkerControl.StruWalkerDocument.Annotations)
                            {
                                annotation.TranslateText(sourceLanguage, destinationLanguage);
                            }
                        }

                        // Raising this event makes subscribers, including this control's own
                        // handler, rebuild the tree with the new display text.
                        StruWalkerControl.OnAnnotationTranslationsChanged();

                        StruWalkerControl.View3DControl.Invalidate();

                        break;
                        #endregion
                    }
                // Opens the key form whenever chosen, and the dialog result is ignored.
                case "ModifyKey":
                    {
                        using (TranslateApiKeyForm form = new TranslateApiKeyForm())
                        {
                            form.ShowDialog();
                        }

                        break;
                    }
                case "RestoreOriginal":
                    {
                        IEnumerable<Annotation> annotationSelectedNodes =
                            from UltraTreeNode node in mAnnotationsTree.SelectedNodes.All
                            let annotation = this.GetAnnotationFromNode(node)
                            where annotation != null
                            select annotation;

                        // Uses the same selection rule as Translate: ClearTranslation runs on the
                        // selected annotations, or on every annotation when no annotation node is
                        // selected.
                        if (annotationSelectedNodes.Count() > 0)
                        {
                            foreach (Annotation annotation in annotationSelectedNodes)
                            {
                                if (annotation != null)
                                {
                                    annotation.ClearTranslation();
                                }
                            }
                        }
                        else
                        {
                            foreach (Annotation annotation in StruWalkerControl.StruWalkerDocument.Annotations)
                            {
                                annotation.ClearTranslation();
                            }
                        }

                        StruWalkerControl.OnAnnotationTranslationsChanged();

                        StruWalkerControl.View3DControl.Invalidate();

                        break;
                    }
                case "FitView":
                    {
                        this.FitViewToSelectedAnnotations();

                        break;
                    }
                case "HideAll":
                    {
                        // Only the Hidden flags change here, so the tree is rebuilt explicitly to
                        // bring the checkboxes in line.
                        foreach (Annotation annotation in StruWalkerControl.StruWalkerDocument.Annotations)
                        {
                            annotation.Hidden = true;
                        }

                        PopulateAnnotationsTree();
                        StruWalkerControl.View3DControl.Invalidate();

                        break;
                    }
                case "ShowAll":
                    {
                        foreach (Annotation annotation in StruWalkerControl.StruWalkerDocument.Annotations)
                        {
                            annotation.Hidden = false;
                        }

                        PopulateAnnotationsTree();
                        StruWalkerControl.View3DControl.Invalidate();

                        break;
                    }
                case "EditText":
                    {
                        if (mAnnotationsTree.ActiveNode != null)
                        {
                            // BeginEdit raises BeforeLabelEdit, which swaps the node text to the
                            // editable value first.
                            mAnnotationsTree.ActiveNode.BeginEdit();
                        }

                        break;
                    }
                case "Delete":
                    {
                        // Only the first selected node is used. An annotation node removes that
                        // annotation, and a category node removes all the annotations under it.
                        if (mAnnotationsTree.SelectedNodes.Count > 0)
                        {
                            Annotation annotation = this.GetAnnotationFromNode(mAnnotationsTree.SelectedNodes[0]);

                            if (annotation != null)
                            {
                                StruWalkerModel model = annotation.Entity.ParentModel;
                                model.Annotations.Remove(annotation);
                            }
                            else
                            {
                                string category = this.GetCategoryFromNode(mAnnotationsTree.SelectedNodes[0]);

                                if (!String.IsNullOrEmpty(category))
                                {
                                    // The loop walks the tree's child nodes rather than the
                                    // model's collection, so removing from model.Annotations does
                                    // not change the sequence being enumerated.
                                    foreach (UltraTreeNode node in mAnnotationsTree.Nodes[category].Nodes)
                                    {
                                        annotation = this.GetAnnotationFromNode(node);

                                        if (annotation != null)
                                        {
                                            StruWalkerModel model = annotation.Entity.ParentModel;
                                            model.Annotations.Remove(annotation);
                                        }
                                    }
                                }
                            }
                        }

                        // The tree is rebuilt even when nothing was selected or removed.
                        PopulateAnnotationsTree();
                        StruWalkerControl.View3DControl.Invalidate();

                        break;
                    }
                case "ChangeColor":
                    {
                        // Unlike the CategoryColour picker, this applies the chosen colour to
                        // every selected annotation node and skips selected category nodes.
                        using (ColorDialog dialog = new ColorDialog())
                        {
                            if (dialog.ShowDialog(this) == DialogResult.OK)
                            {
                                foreach (UltraTreeNode node in mAnnotationsTree.SelectedNodes)
                                {
                                    Annotation annotation = this.GetAnnotationFromNode(node);

                                    if (annotation != null)
                                    {
                                        annotation.DrawColor = dialog.Color;
                                    }
                                }

                                PopulateAnnotationsTree();
                                StruWalkerControl.View3DControl.Invalidate();
                            }
                        }
                        break;
                    }
            }

            // Reached after every case, including a Translate click whose key dialog was
            // cancelled.
            this.StruWalkerControl.ChangesMade = true;
        }

        // TALLENEX.Applications.StruWalker.Control events

        private void AnnotationAdded_Handler(object sender, AnnotationEventArgs e)
        {
            // Each of the five StruWalkerControl handlers rebuilds the full tree, whichever
            // annotation the event names.
            PopulateAnnotationsTree();
        }

        private void AnnotationChanged_Handler(object sender, AnnotationEventArgs e)
        {
            PopulateAnnotationsTree();
        }

        private void AnnotationRemoved_Handler(object sender, AnnotationEventArgs e)
        {
            PopulateAnnotationsTree();
        }

        private void AnnotationTranslationsChanged_Handler(object sender, EventArgs e)
        {
            PopulateAnnotationsTree();
        }

        private void ModelChanged_Handler(object sender, EventArgs e)
        {
            PopulateAnnotationsTree();
        }

        // Toolbar manager events.

        private void ToolbarsManager_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            // Cancelling keeps the toolbars manager from ever showing its toolbar list menu.
            e.Cancel = true;
        }

        private void ContextMenu_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            // With no active node or no selection, the context menu does not open at all.
            if (mAnnotationsTree.ActiveNode == null || mAnnotationsTree.SelectedNodes.Count == 0)
            {
                e.Cancel = true;
                return;
            }

            string category = this.GetCategoryFromNode(mAnnotationsTree.SelectedNodes[0]);

            // The category colour picker is disabled when the first selected node is not a
            // category. AfterToolCloseup turns it back on.
            if (String.IsNullOrEmpty(category))
            {
                mToolbarsManager.Tools["CategoryColour"].SharedProps.Enabled = false;
            }
        }

        private void ToolbarsManager_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            // Re-enabling after every close of the context menu means the next opening starts with
            // the picker enabled.
            if (e.Tool.Key == "ContextSensitiveMenu")
            {
                mToolbarsManager.Tools["CategoryColour"].SharedProps.Enabled = true;
            }
        }

        // Tree events.

        /// <summary>
        /// Handler for the node checked state changed event.
        /// </summary>
        private void AnnotationsTree_AfterCheck(object sender, NodeEventArgs e)
        {
            // Ignores check changes made during a rebuild, so PopulateAnnotationsTree's own state
            // settings are not written back onto the annotations it reads.
            if (mPopulatingList)
            {
                return;
            }

            Annotation annotation = this.GetAnnotationFromNode(e.TreeNode);

            if (annotation != null)
            {
                // Unchecked hides the annotation, while Checked or Indeterminate shows it.
                annotation.Hidden = (e.TreeNode.CheckedState == CheckState.Unchecked);
                e.TreeNode.Tag = new WeakReference<Annotation>(annotation);
                StruWalkerControl.View3DControl.Invalidate(true);
            }
            else
            {
                // A category click applies its new state to every child. Unchecked hides them all,
                // any other state shows them, and each child's checkbox is set to match.
                string category = this.GetCategoryFromNode(e.TreeNode);

                if (!String.IsNullOrEmpty(category))
                {
                    foreach (UltraTreeNode node in mAnnotationsTree.Nodes[category].Nodes)
                    {
                        annotation = this.GetAnnotationFromNode(node);
                        annotation.Hidden = (e.TreeNode.CheckedState == CheckState.Unchecked);
                        node.CheckedState = annotation.Hidden ? CheckState.Unchecked : CheckState.Checked;
                    }

                    StruWalkerControl.View3DControl.Invalidate(true);
                }
            }

            this.StruWalkerControl.ChangesMade = true;
        }

        /// <summary>
        /// Handler for the node label text changed event.
        /// </summary>
        private void AnnotationsTree_AfterLabelEdit(object sender, NodeEventArgs e)
        {
            if (mPopulatingList)
            {
                return;
            }

            Annotation annotation = this.GetAnnotationFromNode(e.TreeNode);

            if (annotation != null)
            {
                // The edited text becomes the annotation's OriginalText. BeforeLabelEdit put
                // OriginalText into the node first, so any translated display text is not what
                // gets saved.
                annotation.OriginalText = e.TreeNode.Text;
                e.TreeNode.Tag = new WeakReference<Annotation>(annotation);
                StruWalkerControl.View3DControl.Invalidate(true);
            }
            else
            {
                string category = this.GetCategoryFromNode(e.TreeNode);

                if (!String.IsNullOrEmpty(category))
                {
                    // The tag takes the new name, while category still holds the old name, which
                    // is used to find the node's children.
                    e.TreeNode.Tag = new WeakReference<string>(e.TreeNode.Text);

                    foreach (UltraTreeNode node in mAnnotationsTree.Nodes[category].Nodes)
                    {
                        annotation = this.GetAnnotationFromNode(node);
                        // Every annotation under the node moves to the new category name.
                        annotation.Category = e.TreeNode.Text;
                    }

                    StruWalkerControl.View3DControl.Invalidate(true);
                }
            }

            this.StruWalkerControl.ChangesMade = true;
        }

        private void AnnotationsTree_DoubleClick(object sender, EventArgs e)
        {
            if (mAnnotationsTree.SelectedNodes.Count > 0)
            {
                // A double-click starts editing the first selected node, whether it is a category
                // or an annotation.
                mAnnotationsTree.SelectedNodes[0].BeginEdit();
            }
        }

        /// <summary>
        /// Handler for Before Label Edit event.
        /// </summary>
        private void AnnotationsTree_BeforeLabelEdit(object sender, CancelableNodeEventArgs e)
        {
            Annotation annotation = this.GetAnnotationFromNode(e.TreeNode);

            if (annotation != null)
            {
                // Editing starts from OriginalText rather than the translated display text.
                e.TreeNode.Text = annotation.OriginalText;
            }
            else
            {
                string category = this.GetCategoryFromNode(e.TreeNode);

                if (!String.IsNullOrEmpty(category))
                {
                    // For a category, the node text is reset to the name stored in its tag.
                    e.TreeNode.Text = category;
                }
            }
        }

        private void AnnotationsTree_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Recorded so MouseMove can tell a drag from a click.
                mLastMouseDown = e.Location;
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right-click marks the node under the pointer as selected, so the context menu
                // acts on it.
                UltraTreeNode node = mAnnotationsTree.GetNodeFromPoint(e.Location);

                if (node != null)
                {
                    node.Selected = true;
                }

                mLastMouseDown = null;
            }
            else
            {
                mLastMouseDown = null;
            }
        }

        private void AnnotationsTree_MouseMove(object sender, MouseEventArgs e)
        {
            UltraTree tree = (sender as UltraTree);

            // A drag starts only once the left button moves outside a drag-size rectangle around
            // the press point. For a 4 by 4 drag size and a press at (100, 50), the rectangle
            // covers x 98 to 101 and y 48 to 51, so a move to (103, 50) starts the drag.
            if (mLastMouseDown.HasValue && e.Button == MouseButtons.Left)
            {
                Size dragSize = SystemInformation.DragSize;

                Rectangle rectangle = new Rectangle(mLastMouseDown.Value, dragSize);
                rectangle.X -= (dragSize.Width / 2);
                rectangle.Y -= (dragSize.Width / 2);

                if (!rectangle.Contains(e.Location))
                {
                    UltraTreeNode node = tree.GetNodeFromPoint(e.Location);

                    if (node != null)
                    {
                        // Cleared before DoDragDrop, which blocks until the drop ends, so moves
                        // during the drag do not start another one.
                        mLastMouseDown = null;
                        // The node under the pointer is passed as drag data, but DragDrop acts on
                        // the selected nodes and not on this data.
                        tree.DoDragDrop(node, DragDropEffects.Move);
                    }
                }
            }
        }

        private void AnnotationsTree_DragOver(object sender, DragEventArgs e)
        {
            UltraTree tree = (sender as UltraTree);
            // DragEventArgs gives screen coordinates, which must be converted to client
            // coordinates for GetNodeFromPoint.
            Point p = tree.PointToClient(new Point(e.X, e.Y));
            mDropNode = tree.GetNodeFromPoint(p);
            string category = this.GetCategoryFromNode(mDropNode);

            // Only category nodes accept the drop. Annotation nodes and empty space show the
            // no-drop effect.
            if (!String.IsNullOrEmpty(category))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

            // Whilst over the treeview, scroll the tree appropriately.

            int scrollTopBottomHeight = 8;
            // A pointer within 8 pixels of the top or bottom of the display area asks the tree to
            // scroll during the drag.
            Rectangle displayRectangle = tree.DisplayRectangle;

            Rectangle topRegion = displayRectangle;
            topRegion.Height = scrollTopBottomHeight;

            Rectangle bottomRegion = displayRectangle;
            bottomRegion.Y = bottomRegion.Bottom - scrollTopBottomHeight;
            bottomRegion.Height = scrollTopBottomHeight;

            ISelectionManager ism = (tree as ISelectionManager);

            if (topRegion.Contains(p) || bottomRegion.Contains(p))
            {
                ism.DoDragScrollVertical(0);
            }
            
            return;
        }

        private void AnnotationsTree_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Escape cancels the drag and clears both drag fields, so a later move or drop does
            // not reuse them.
            if (e.EscapePressed)
            {
                mDropNode = null;
                mLastMouseDown = null;
                e.Action = DragAction.Cancel;
            }
        }

        /// <summary>
        /// Moves every selected annotation node into the target category, then recolours
        /// annotations by category and rebuilds the tree.
        /// </summary>
        private void AnnotationsTree_DragDrop(object sender, DragEventArgs e)
        {
            if (mDropNode != null)
            {
                mAnnotationsTree.BeginUpdate();

                string category = this.GetCategoryFromNode(mDropNode);

                if (!String.IsNullOrEmpty(category))
                {
                    // Selected category nodes give no annotation and are skipped.
                    foreach(UltraTreeNode node in mAnnotationsTree.SelectedNodes)
                    {
                        Annotation annotation = this.GetAnnotationFromNode(node);
                        
                        if (annotation != null)
                        {
                            annotation.Category = category;
                        }
                    }
                }

                mAnnotationsTree.EndUpdate();

                // Colours are reassigned from the Categories map before the rebuild, so moved
                // annotations take their new category's colour.
                StruWalkerControl.AssignAnnotationColorsByCategory();
                PopulateAnnotationsTree();
            }

            // Set even when no target node was recorded.
            this.StruWalkerControl.ChangesMade = true;

            mDropNode = null;
            mLastMouseDown = null;
        }

        // Other events.
        
        private void ColorPicker_ToolValueChanged(object sender, ToolEventArgs e)
        {
            PopupColorPickerTool tool = (e.Tool as PopupColorPickerTool);

            if (tool != null)
            {
                // Only the CategoryColour picker is handled here.
                if (tool.Key == "CategoryColour")
                {
                    if (mAnnotationsTree.SelectedNodes.Count > 0)
                    {
                        // Only the first selected node is used. An annotation node just gets its
                        // DrawColor changed, with no rebuild or redraw. A category node recolours
                        // all its children, stores the colour in Categories, rebuilds, reassigns
                        // colours by category and redraws.
                        Annotation annotation = this.GetAnnotationFromNode(mAnnotationsTree.SelectedNodes[0]);
                                        
                        if (annotation != null)
                        {
                            annotation.DrawColor = tool.SelectedColor;
                        }
                        else
                        {
                            string category = this.GetCategoryFromNode(mAnnotationsTree.SelectedNodes[0]);
                        
                            if (!String.IsNullOrEmpty(category))
                            {
                                foreach (UltraTreeNode node in mAnnotationsTree.Nodes[category].Nodes)
                                {
                                    annotation = this.GetAnnotationFromNode(node);

                                    if (annotation != null)
                                    {
                                        annotation.DrawColor = tool.SelectedColor;
                                    }
                                }
                                
                                // Set the category colors in StruWalker control as well.
                                
                                StruWalkerControl.Categories[category] = tool.SelectedColor;
                                
                                // Categories was updated just before this rebuild.
                                // PopulateAnnotationsTree adds only missing entries, so it keeps
                                // the new colour.
                                PopulateAnnotationsTree();
                                StruWalkerControl.AssignAnnotationColorsByCategory();
                                StruWalkerControl.View3DControl.Invalidate(true);

                                StruWalkerControl.ChangesMade = true;
                            }
                        }
                    }
                }
            }
        }

        #endregion


        #region Private Methods UI events

        private void GoogleTranslatePictureBox_Click(object sender, EventArgs e)
        {
            // Opens the translation service's web page with the system's default handler.
            Process.Start("http://translate.google.com");
        }

        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components such as the toolbars manager. It is
            // disposed only on explicit disposal, not during finalization.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }
    }
}

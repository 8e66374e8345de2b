/*
 * Shows measurement groups and their measurements as a two-level tree and reports the selected
 * node through OnItemSelect. PopulateTreeView rebuilds the tree from the document's models. It
 * runs at construction, on RefreshGrid, and whenever an attached MeasureTool raises
 * MeasureGroupsChanged. Group nodes are keyed by the group's IDAsString, and child nodes by that
 * ID, a colon and the measurement's position; TreeView_AfterSelect splits the key back apart.
 * Setting Document does not repopulate the tree, so call RefreshGrid afterwards to show the new
 * document's groups.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using TALLENEX.Shared.Controls.BaseControls;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Measurements;
using Infragistics.Win.UltraWinTree;
using System.Linq;

namespace TALLENEX.Shared.Controls
{
    public class MeasurementLegend : BaseControl
    {
        #region Definitions
        public delegate void OnClickDelegate(string groupid, int measurementid);
        #endregion
        #region Fields
        private Font mTitleFont;
        private string mTitle = string.Empty;
        private StruWalkerDocument document;
        private List<Color> keyscolours;
        private MeasureTool measuretool;
        private System.ComponentModel.IContainer components;
        private ACUltraTree TreeView;
        #endregion
        #region Constructor
        public MeasurementLegend(StruWalkerDocument document)
		{
			InitializeComponent();
			mTitleFont = new Font(Font, FontStyle.Bold);
            this.document = document;
            this.keyscolours = new List<Color>();
            this.PopulateTreeView();
		}
        /// <summary>
        /// With no document, PopulateTreeView only clears the tree. The tree stays empty until
        /// Document is set and RefreshGrid is called.
        /// </summary>
        public MeasurementLegend()
        {
            InitializeComponent();
            this.mTitleFont = new Font(Font, FontStyle.Bold);
            this.document = null;
            this.keyscolours = new List<Color>();
            this.PopulateTreeView();
        }
        #endregion
        #region Public Properties
        public string Title
        {
            get
            {
                return mTitle;
            }
            set
            {
                mTitle = value;
            }
        }
        public List<Color> KeyColours
        {
            get
            {
                return keyscolours;
            }
        }
        public StruWalkerDocument Document
        {
            set
            {
                document = value;
            }
        }
        /// <summary>
        /// Subscribes to the tool's group changes so the tree rebuilds when they change. A null
        /// value only clears the stored reference.
        /// </summary>
        public MeasureTool MeasureTool
        {
            set
            {
                measuretool = value;
                if (measuretool != null)
                {
                    measuretool.MeasureGroupsChanged += MeasureTool_Changed;
                }
            }
        }
        #endregion
        #region Event
        public event OnClickDelegate OnItemSelect;
        #endregion

        #region Methods
        private void UpdateScrollMinSize()
        {
        }

        /// <summary>
        /// Repaints after every scroll so the surface is redrawn at the new position.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);

            Invalidate();
        }

        public void RefreshGrid()
        {
            PopulateTreeView();
        }
        #endregion

        #region EventHandling
        /// <summary>
        /// Makes the tree fill the whole control, replacing the 3,3 offset and the fixed size set
        /// in InitializeComponent.
        /// </summary>
        private void AttributeLabelLegend_Resize(object sender, EventArgs e)
        {
            this.TreeView.Width = this.Width;
            this.TreeView.Height = this.Height;
            this.TreeView.Location = new Point(0, 0);
        }

        private void MeasureTool_Changed(object o)
        {
            this.RefreshGrid();
        }
        #endregion

        private void PopulateTreeView()
        {
            // Clearing first means a rebuild never duplicates nodes. It also leaves the tree empty
            // when no document is set.
            this.TreeView.Nodes.Clear();
            if (this.document == null) return;
            // Groups from all models are flattened into one sequence, and Distinct collapses
            // repeats under the group type's default equality. A group reached through several
            // models therefore gets one node.
            foreach (Measurement_Group mg in document.Models.SelectMany(model => model.MeasurementGroups).Distinct())
            {
                this.TreeView.Nodes.Add(new UltraTreeNode(mg.IDAsString, mg.GroupName));
                // c is the measurement's index within the group. It counts every measurement, even
                // one whose type matches no case, so the child key "id:2" always refers to the
                // third measurement.
                int c = 0;
                foreach (Measurement_Base pg in mg.Measurements)
                {
                    switch (pg.MeasureType)
                    {
                        case Measurement_Base.MeasurementType.PointToPoint: this.TreeView.Nodes[mg.IDAsString].Nodes.Add(mg.IDAsString + ":" + c.ToString(), "Line Measurement"); break;
                        case Measurement_Base.MeasurementType.Accumulative: this.TreeView.Nodes[mg.IDAsString].Nodes.Add(mg.IDAsString + ":" + c.ToString(), "Accumulative Measurement"); break;
                        case Measurement_Base.MeasurementType.MultipleLine: this.TreeView.Nodes[mg.IDAsString].Nodes.Add(mg.IDAsString + ":" + c.ToString(), "Polygon Measurement"); break;
                        case Measurement_Base.MeasurementType.Angle: this.TreeView.Nodes[mg.IDAsString].Nodes.Add(mg.IDAsString + ":" + c.ToString(), "Angle Measurement"); break;
                        case Measurement_Base.MeasurementType.MultiPoint: this.TreeView.Nodes[mg.IDAsString].Nodes.Add(mg.IDAsString + ":" + c.ToString(), "Multipoint Measurement"); break;
                    }
                    c++;
                }
            }
            // The tree takes the control's current font, overriding the Segoe UI font set in
            // InitializeComponent.
            this.TreeView.Font = this.Font;
        }

        /// <summary>
        /// Parses key as an index into KeyColours. An out-of-range index gives Black: key "3" with
        /// two colours returns Black. A non-numeric key makes Convert.ToInt32 throw.
        /// </summary>
        public Color GetColourForKey( string key )
        {
            int i = Convert.ToInt32(key);
            if ( i >= 0 && i < keyscolours.Count)
                return keyscolours[i];

            return Color.Black;
        }

        private void TreeView_AfterSelect(object sender, SelectEventArgs e)
        {
            if (e.NewSelections.Count > 0)
            {
                // A key with no colon is a group node and is reported with measurement id -1. The
                // key "id:2" reports group "id" and index 2, and keys of any other shape report
                // nothing.
                string[] splitstring = e.NewSelections[0].Key.Split(new char[] { ':' });
                // Copying the delegate to a local means a subscriber detaching between the null
                // check and the call cannot cause a null invocation.
                OnClickDelegate handler = OnItemSelect;
                if (handler != null)
                {
                    switch (splitstring.Count())
                    {
                        case 1:
                            {
                                handler.Invoke(splitstring[0], -1); 
                                break;
                            }
                        case 2: 
                            {
                                handler.Invoke(splitstring[0], Convert.ToInt32(splitstring[1])); 
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the tree with a highlighted selection appearance and wires up AfterSelect and
        /// Resize. Both constructors call this first, because PopulateTreeView needs TreeView to
        /// exist.
        /// </summary>
        private void InitializeComponent()
        {
			Infragistics.Win.UltraWinTree.Override ultraTreeOverride = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook ultraTreeScrollBarLook = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            this.TreeView = new TALLENEX.Shared.Controls.ACUltraTree();
            ((System.ComponentModel.ISupportInitialize)(this.TreeView)).BeginInit();
            this.SuspendLayout();
            // 
            // TreeView
            // 
            this.TreeView.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TreeView.HideSelection = false;
            this.TreeView.Location = new System.Drawing.Point(3, 3);
            this.TreeView.Name = "TreeView";
            appearance9.BackColor = System.Drawing.SystemColors.Highlight;
            ultraTreeOverride.SelectedNodeAppearance = appearance9;
            this.TreeView.Override = ultraTreeOverride;
            ultraTreeScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.TreeView.ScrollBarLook = ultraTreeScrollBarLook;
            this.TreeView.Size = new System.Drawing.Size(114, 125);
            this.TreeView.TabIndex = 0;
            this.TreeView.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.TreeView_AfterSelect);
            // 
            // MeasurementLegend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TreeView);
            this.Name = "MeasurementLegend";
            this.Resize += new System.EventHandler(this.AttributeLabelLegend_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.TreeView)).EndInit();
            this.ResumeLayout(false);

        }
	}
}

/*
 * A three-tab wizard (template selection, validation, final step) that walks a BIMConnection
 * through choosing a connection template. StartDefinition stores the connection, sets up the
 * secondary-beam options and shows the control. Every tab change or selection change then goes
 * through UpdateStep, which refreshes the tab's content, the prompt text and the buttons. The
 * shared state is mConnection: choosing a tree node writes its Template, and validation sets its
 * Status. The finish and cancel paths raise EndDefinitionEvent, and the handler is expected to
 * call EndDefinition, which returns the connection only if validation passes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using TALLENEX.Applications.StruWalker.Controls.UserTools;
using BIMConnect;



namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class BIMConnectDefinitionToolControl : BaseToolControl
    {
        #region Events

      
        // Define the event handler delegate.
        public delegate void  BIMConnectEndDefinitionEventHandler(object sender);

        // Declare the event using the delegate.
        public event BIMConnectEndDefinitionEventHandler EndDefinitionEvent;


        #endregion //Events
        #region Fields

        /// <summary>
        /// The connection being defined. StartDefinition sets it, and Cancel and EndDefinition
        /// clear it; most helpers return early, or disable the buttons, while it is null.
        /// </summary>
        private BIMConnection mConnection;
        /// <summary>
        /// StartDefinition checks this field directly, so if it is null that method returns false,
        /// even though the BIMConnectManager property could create one lazily.
        /// </summary>
        private BIMConnectManager mBIMConnectManager;

        #endregion //Fields
        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        public BIMConnectDefinitionToolControl(BIMConnectManager manager)
        {
            InitializeComponent();

            // The manager may be null here; the BIMConnectManager property then builds one from
            // GetSelectedModel() on first use.
            this.mBIMConnectManager = manager;
        }

        #endregion //Constructor

        #region Event Handlers

        /// <summary>
        /// Event handler attached to the Loaded event.
        /// </summary>
        private void BIMConnectDefinitionToolControl_Load(object sender, EventArgs e)
        {
            // Outside the designer the control starts hidden and reacts to model selection
            // changes; StartDefinition later sets the beam panel's visibility by template type.
            if (!DesignMode)
            {
                Hide();
                StruWalkerControl.SelectionChangedEvent +=StruWalkerControl_SelectionChanged;
				this.ultraPanelSecondaryBeams.Visible = true;
            }
        }

        #endregion //Event Handlers
        #region Misc methods

        //*************************************************************************
        private void UpdatePrompt()
        {
            // Returns without writing txtPrompt, so the previous prompt text stays.
            if (mConnection == null)
                return;

            string strPrompt = "";

            switch (this.mUltraTabControl.ActiveTab.Key)
            {
                case "SelectionTab":
                     {
                        // This prefix is kept by each listed type case, because they append with
                        // +=. The default case overwrites it. Example: type T2 with templates in
                        // the tree gives the prefix, a line break, then the beam sentence.
                        if (this.ulvTemplatesTree.Nodes.Count > 0)
                        {
                            strPrompt = "Select template from the list below to continue or \r\n";
                        }
                        // Any type not listed here, T0 included, falls to the default message.
                        switch (this.mConnection.ConnectionTemplateType)
                        {
                            default:
                                strPrompt = "Unknown type of connection!!! Can not be defined...";
                                break;

                            case BIMConnection.CON_TEMPLATE_TYPE.T3:
                                strPrompt += "Select column entity to define connection template.";
                                break;

                            case BIMConnection.CON_TEMPLATE_TYPE.T2:
                                strPrompt += "Select beam entities to define connection template.";
                                break;

                            case BIMConnection.CON_TEMPLATE_TYPE.T1:
                                strPrompt += "Select column entities to define connection template.";
                                break;
                            case BIMConnection.CON_TEMPLATE_TYPE.T4:
                                strPrompt += "Select primary column entity and secondary beam entities to define connection template.";
                                break;
                            case BIMConnection.CON_TEMPLATE_TYPE.T5:
                                strPrompt += "Select primary beam entity and secondary beam entities to define connection template.";
                                break;



                       }
                    }
                    break;
                case "ValidationTab":
					// Any status other than Error counts as passed.
					if(this.mConnection.Status != BIMConnectionTopology.ConnectionStatus.Error)
						strPrompt = "All checks OK...continue with connection definition!";
                    else
                        strPrompt = "Connection can not be defined!\r\nSolve problems below to continue or select another template.";    
                    break;
                case "FinalStep":
					strPrompt = "Finish connection definition to start BIMConnect application!";
					break;
            }
            txtPrompt.Text = strPrompt;
        }
        //*************************************************************************
        private void UpdateButtonState()
        {
            //update button states.
            this.btnCancel.Enabled = true;
            // The Next button is labelled Finish on every tab.
            this.btnNext.Text = "Finish";

            // The BIMConnectManager property can create the manager as a side effect of this
            // check. If there is no BIMConnectionTool, no connection, or the type is T0, only
            // Cancel stays usable.
            if (UserTool == null || this.BIMConnectManager == null || this.mConnection == null || this.mConnection.ConnectionTemplateType == BIMConnection.CON_TEMPLATE_TYPE.T0 )  
            {
				this.btnNext.Enabled = this.btnPrevious.Enabled = false;
                this.btnPrevious.Visible = false;
				return;
            }

            // The Selection tab is at index 0, so Previous is hidden and disabled there.
            this.btnPrevious.Enabled = (this.mUltraTabControl.ActiveTab.Index  > 0);
            this.btnPrevious.Visible = (this.mUltraTabControl.ActiveTab.Index > 0);

            switch (this.mUltraTabControl.ActiveTab.Key)
            {
                case "SelectionTab":
                    // SelectedTemplate maps a selected member node to its parent template, so any
                    // node in the tree enables Next.
                    this.btnNext.Enabled = (SelectedTemplate != null);
                    break;
                case "ValidationTab":
                    this.btnNext.Enabled = (this.mConnection.Status != BIMConnectionTopology.ConnectionStatus.Error);
                    break;
                case "FinalStep":
                    this.btnNext.Enabled = true;
                    break;
            }
        }
        //*************************************************************************
        private void UpdateStep()
        {
            //Update active tab fisrt
            switch (this.mUltraTabControl.ActiveTab.Key)
            {
                case "SelectionTab":
                    PopulateTemplatesTree();
                    break;
                case "ValidationTab":
                    // The return value is not used; the prompt and buttons read mConnection.Status
                    // directly.
                    CheckReport();
                    break;
            }

            //update prompt message
            UpdatePrompt();

            //update buttons states
            UpdateButtonState();


        }

        //*************************************************************************
        private void PopulateTemplatesTree()
        {
            // Cleared before the null check, so the tree is empty when there is no connection.
            this.ulvTemplatesTree.Nodes.Clear();

            if (mConnection == null)
                return;

            // Reset to None, and only the radio buttons of an enabled group (T4/T5 per
            // StartDefinition) change it. It is set before the connection is passed to
            // ExtractTemplatesFromSelected.
            this.mConnection.SecondaryBeams = BIMConnection.SECONDARY_BEAMS.None;
            if (this.grpBoxNumberOfBeams.Enabled)
            {
                if (this.rbtnTwoBeams.Checked)
                    this.mConnection.SecondaryBeams = BIMConnection.SECONDARY_BEAMS.TwoBeams;
                else if (this.rbtnLeftBeam.Checked)
                    this.mConnection.SecondaryBeams = BIMConnection.SECONDARY_BEAMS.LeftBeam;
                else if (rbtnRightBeam.Checked)
                    this.mConnection.SecondaryBeams = BIMConnection.SECONDARY_BEAMS.RightBeam;
            }

            
            List<BIMConnectionTopology> templates = this.BIMConnectManager.ExtractTemplatesFromSelected(mConnection);

            if (templates == null || templates.Count == 0)
                return;

            // One counter is shared by template and member nodes so every key is unique. Example:
            // two templates of two members each give Node1 (Template 1), Node2, Node3, Node4
            // (Template 2), Node5 and Node6.
            int id = 1;//cound for id for nodes
            for (int i = 0; i < templates.Count; i++)
            {
                BIMConnectionTopology template = templates[i];
                string strTemlplateText = "Template " + (i + 1).ToString();
                var tempNode = this.ulvTemplatesTree.Nodes.Add("Node" + id++.ToString(), strTemlplateText);
                // SelectedTemplate reads this Tag back when a template node, or one of its
                // members, is selected.
                tempNode.Tag = template;

                foreach (BIMConnectionMember member in template)
                {
                    string nodeText = "";
                    switch (member.Type)
                    {
                        case BIMConnectionMember.MemberType.Column:
                            nodeText = BIMConnectionStrings.BIMConnectionColumnProp;
                            break;
                        case BIMConnectionMember.MemberType.ColAbove:
                            nodeText = BIMConnectionStrings.BIMConnectionColAboveProp;
                            break;
                        case BIMConnectionMember.MemberType.ColBelow:
                            nodeText = BIMConnectionStrings.BIMConnectionColBelowProp;
                            break;
                        case BIMConnectionMember.MemberType.Beam:
                            nodeText = BIMConnectionStrings.BIMConnectionPrimaryBeamProp;
                            break;
                        case BIMConnectionMember.MemberType.BeamLeft:
                            nodeText = BIMConnectionStrings.BIMConnectionLeftBeamProp;
                            break;
                        case BIMConnectionMember.MemberType.BeamRight:
                            nodeText = BIMConnectionStrings.BIMConnectionRightBeamProp;
                            break;
                        // Members of any other type get no node and use up no id, since the
                        // counter only advances inside Add.
                        default:
                            continue;
                    }

                    // The resource string is a format pattern; it receives the section, grade,
                    // angle and Y offset as arguments 0 to 3.
                    nodeText = string.Format(nodeText,
                                                member.OriginalSection,
                                                member.Grade,
                                                member.Angle,
                                                member.YOffset);
                    var node = tempNode.Nodes.Add("Node" + id++.ToString(), nodeText);
                    node.Tag = member;

                }

                tempNode.ExpandAll();

            }

            // Focuses the tree and moves to its first node, so the user can pick a template
            // straight away.
            if (this.ulvTemplatesTree.Nodes.Count > 0)
            {
                this.ulvTemplatesTree.Focus();
                ulvTemplatesTree.PerformAction(UltraTreeAction.FirstNode, false, false);
            }

        }

        //*************************************************************************
        private bool CheckReport()
        {
            // The manager validates the connection; the outcome is then read back from
            // mConnection.Status.
            this.BIMConnectManager.ConnectionValidationReport(this.mConnection);

            // False when there is no connection, so after Cancel, EndDefinition yields null.
            return mConnection != null && this.mConnection.Status != BIMConnectionTopology.ConnectionStatus.Error;
        }

        #endregion Misc methods
        #region Control Event Handlers

        //*************************************************************************
        private void rbtnSecondaryBeams_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both for the radio button being cleared and for the one being
            // checked; skipping the cleared one rebuilds the templates once per switch.
            if (sender is RadioButton && !(sender as RadioButton).Checked)
                return;

            UpdateStep();
        }

        //*************************************************************************
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            this.mUltraTabControl.PerformAction(UltraTabControlAction.SelectPreviousTab);
            UpdateStep();
        }

        //*************************************************************************
        private void btnNext_Click(object sender, EventArgs e)
        {
            // On the last tab, Next finishes by raising the event.
            if (this.mUltraTabControl.ActiveTab.Key == "FinalStep")
            {
                if (this.EndDefinitionEvent != null)
                    this.EndDefinitionEvent(this);
                return;

            }

            switch (this.mUltraTabControl.ActiveTab.Key)
            {
                // On the selection tab, Next also raises EndDefinitionEvent instead of moving to
                // the next tab.
                case "SelectionTab":
                    if (this.EndDefinitionEvent != null)
                        this.EndDefinitionEvent(this);
                    break;


                default:
                    // On other tabs (validation), Next moves forward and refreshes that step.
                    this.mUltraTabControl.PerformAction(UltraTabControlAction.SelectNextTab);
                    UpdateStep();
                break;
            }
        }

        //*************************************************************************
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cleared before the event is raised, so a handler that calls EndDefinition receives
            // null.
            this.mConnection = null;
            if (this.EndDefinitionEvent != null)
                this.EndDefinitionEvent(this);
        }

        //*************************************************************************
        private void StruWalkerControl_SelectionChanged(object sender, EventArgs e)
        {
            // Selection changes are ignored while hidden or away from the selection tab; otherwise
            // the templates are rebuilt for the new selection.
            if (!Visible)
                return;
            if (this.mUltraTabControl.ActiveTab.Key == "SelectionTab")
                UpdateStep();
        }

        //*************************************************************************
		public void DrawAfter(object sender, EventArgs e)
		{
        }

        //*************************************************************************
        private void ulvTemplatesTree_AfterSelect(object sender, SelectEventArgs e)
        {
            //node selectin changed - change connection template in struwalker
            this.mConnection.Template = SelectedTemplate;

            //update button states
            this.btnNext.Enabled = (this.SelectedTemplate != null);
        }

		#endregion //Control Event Handlers


        #region Public Methods

        //*************************************************************************
        public bool StartDefinition(BIMConnection conn)
        {
            // Stored before the checks, so the field holds conn even when this returns false.
            this.mConnection = conn;

            if (this.mBIMConnectManager == null || this.mConnection == null)
                return false;


            // Only T4 and T5, whose prompts ask for secondary beams, enable the beam-count
            // options.
            bool bMultipleBeams =  (this.mConnection.ConnectionTemplateType == BIMConnection.CON_TEMPLATE_TYPE.T4) || (this.mConnection.ConnectionTemplateType == BIMConnection.CON_TEMPLATE_TYPE.T5);

            this.grpBoxNumberOfBeams.Enabled = 
            this.rbtnTwoBeams.Enabled = 
            this.rbtnLeftBeam.Enabled =
            this.rbtnRightBeam.Enabled = bMultipleBeams;

            // Changing Checked can fire rbtnSecondaryBeams_CheckedChanged and run UpdateStep on
            // whichever tab is active; the explicit UpdateStep below runs after the first tab is
            // selected.
            this.rbtnTwoBeams.Checked = bMultipleBeams;
            this.rbtnLeftBeam.Checked = this.rbtnRightBeam.Checked = false;

            this.ultraPanelSecondaryBeams.Visible = bMultipleBeams;

            //select first tab
            //initial step
            this.mUltraTabControl.PerformAction(UltraTabControlAction.FirstTab);

            UpdateStep();

            Show();
            BringToFront();

            return true;
        }


        //*************************************************************************
        public BIMConnection EndDefinition()
        {
            // Returns the connection only if validation passes, otherwise null; in both cases the
            // control drops its reference.
            BIMConnection bimConnection = this.mConnection;

            if (!CheckReport())
                bimConnection = null;

            this.mConnection = null;
            // Hiding and passing focus to the parent only happen when the control is hosted.
            if (this.Parent != null)
            {
                Hide();
                this.Parent.BringToFront();
            }

            return bimConnection;
        }

        #endregion Public Methods
        #region Private Properties

        //*************************************************************************
        private BIMConnectionTool UserTool
        {
			get
			{
				// Null unless the 3D view's current tool is a BIMConnectionTool; UpdateButtonState
				// disables navigation in that case.
				return StruWalkerControl.View3DControl.CurrentUserTool as BIMConnectionTool;
			}
		}

        //*************************************************************************
        private BIMConnectManager BIMConnectManager
		{
			get
			{
				// Created lazily from the selected model when no manager was supplied to the
				// constructor.
				if (this.mBIMConnectManager == null)
				{
					this.mBIMConnectManager = new BIMConnectManager(GetSelectedModel());
				}
				return this.mBIMConnectManager;
			}
		}

        //*************************************************************************
        private BIMConnectionTopology SelectedTemplate
        {
            get
            {
                // On the selection tab the template comes from the tree; on later tabs it comes
                // from mConnection.Template, which AfterSelect set, so mConnection must be
                // non-null there.
                if (this.mUltraTabControl.ActiveTab.Key == "SelectionTab")
                {
                    //no template is selected
                    if (this.ulvTemplatesTree.SelectedNodes.Count <= 0)
                        return null;

                    // A root node is a template and carries its own Tag; a member node defers to
                    // its parent. Example: selecting Node3 returns Node1's template.
                    return this.ulvTemplatesTree.SelectedNodes[0].Parent == null ? (this.ulvTemplatesTree.SelectedNodes[0].Tag as BIMConnectionTopology) : 
                                                                                    (this.ulvTemplatesTree.SelectedNodes[0].Parent.Tag as BIMConnectionTopology);
                }
                else
                    return mConnection.Template;
            }
        }
        #endregion Private Properties

    }
}

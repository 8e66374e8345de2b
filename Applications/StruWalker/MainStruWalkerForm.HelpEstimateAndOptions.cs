/*
 * Handles help lookup, ribbon tool visibility and enabling, an estimate XML export, product
 * branding, the About and Options dialogs, submenu placeholders and the choice of mark attribute
 * key for the main form. F1 goes through OnHelpRequested, which maps the active ribbon tool's key
 * through HelpPageLookups to a topic id that ShowHelp opens. CheckCurrentMode and
 * CheckCurrentLicenseState set which ribbon tools are visible, and CheckCurrentMode can call
 * InitialiseProductSpecificAppearance, which may hide more tools. EnableRibbonTools then sets
 * their enabled state. Every method reaches ribbon tools by string key through the shared
 * mToolbarsManager, so those keys must match the ribbon definition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Applications.StruWalker.Controls.Properties;
using TALLENEX.Shared.Graphics3D;
using Ionic.Zip;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinExplorerBar;
using Microsoft.Win32;
using System.Xml;
using Infragistics.Win.UltraWinGanttView;
using Infragistics.Win.Misc;

namespace TALLENEX.Applications.StruWalker
{
    public partial class MainStruWalkerForm : BaseRibbonForm, IStruWalkerFormInterface
    {
        #region <Overrides>

        /// <summary>
        /// With a ribbon tool active, its key is looked up in HelpPageLookups and the mapped topic
        /// opens. With no active tool, topic 0 opens instead.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            if (mToolbarsManager.ActiveTool != null)
            {
                string toolkey = mToolbarsManager.ActiveTool.Key;

                int toolid;
                // A key missing from HelpPageLookups opens no help at all, yet the event is still
                // marked handled below.
                if (HelpPageLookups.TryGetValue(toolkey, out toolid))
                {
                    ShowHelp(toolid);
                }

                // This is set only in the active-tool branch. The no-tool branch leaves Handled
                // unchanged after showing topic 0.
                hevent.Handled = true;
            }
            else
            {
                ShowHelp(0);
            }
        }

        public void ShowHelp(int topicId)
        {
            // If the fixed help file sits next to the executable, it wins outright: it opens at
            // its default page and topicId is ignored.
            var cpmHelpFile = Path.Combine(Application.StartupPath, "BIMReview_Help.chm");

            if (File.Exists(cpmHelpFile))
            {
                Help.ShowHelp(this, cpmHelpFile);
                return;
            }

            // Otherwise the file name comes from the UI culture's two-letter code. For example, a
            // fr-FR UI gives "StruWalker_fr.chm" in the startup folder.
            string cultureexact = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            string helpfile = $"StruWalker_{cultureexact}.chm";
            var helpFileName = Path.Combine(Application.StartupPath, helpfile);

            //file not available default to english
            if (!File.Exists(helpFileName))
            {
                // There is only one fallback, to the English file, and its existence is not
                // checked before it is passed to Help.
                helpFileName = Path.Combine(Application.StartupPath, "StruWalker_en.chm");
            }

            // Topic id 90001 opens the help index instead of a topic. Every other id, including
            // the 0 used for general help, is passed as a TopicId string.
            if (topicId == 90001)
            {
                Help.ShowHelpIndex(this, helpFileName);
            }
            else
            {
                Help.ShowHelp(this, helpFileName, HelpNavigator.TopicId, topicId.ToString());
            }

        }
        #endregion </Overrides>

        #region IStruWalkerFormInterface

        /// <summary>
        /// Returns true exactly when the document holds zero models. Any count of one or more gives
        /// false.
        /// </summary>
        public bool HasNoModelLoaded()
        {
            if (mStruWalkerControl.StruWalkerDocument.Models.Count == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The control's recent list is reloaded first, so the form's most-recent menu is rebuilt
        /// after the reload.
        /// </summary>
        public void UpdateMRU()
        {
            mStruWalkerControl.LoadRecentList();
            UpdateMostRecentList();
        }

        /// <summary>
        /// Caches the checker's state in LicenseState. Weld tools show only with a valid license
        /// plus the welding feature, and the Marking tab only with a valid license plus the marking
        /// feature. Any other license state hides all three.
        /// </summary>
        public void CheckCurrentLicenseState()
        {
            LicenseState = LicenseChecker.CurrentLicenseState;

            mToolbarsManager.Tools["ShowWeldPanel"].SharedProps.Visible = LicenseChecker.CurrentLicenseState == LicenseChecker.LicenseState.Valid && LicenseChecker.AssemblyWeldingEnabled;
            mToolbarsManager.Tools["Assembly Welding"].SharedProps.Visible = LicenseChecker.CurrentLicenseState == LicenseChecker.LicenseState.Valid && LicenseChecker.AssemblyWeldingEnabled;
            mToolbarsManager.Ribbon.Tabs["Marking"].Visible = LicenseChecker.CurrentLicenseState == LicenseChecker.LicenseState.Valid && LicenseChecker.WeldAndLayoutMarkingEnabled;
        }

        /// <summary>
        /// Sets menu visibility per mode. Viewer and PlateWorkAssessor share the hiding steps.
        /// Modes not listed change nothing here, but still reach the model data rebind at the end.
        /// </summary>
        void CheckCurrentMode(StruWalkerControl.StruWalkerMode mode)
        {
            switch (mode)
            {
                case StruWalkerControl.StruWalkerMode.Viewer:
                case StruWalkerControl.StruWalkerMode.PlateWorkAssessor:
                    // StruWalker Menu Item
                    mToolbarsManager.Tools["LoadStruWalkerModel"].SharedProps.Visible = false;
                    mToolbarsManager.Tools["About"].SharedProps.Visible = false;
                    mToolbarsManager.Tools["Options"].SharedProps.Visible = false;
                    mToolbarsManager.Tools["Exit"].SharedProps.Visible = false;
                    mToolbarsManager.Tools["Help"].SharedProps.Visible = false;
                    mToolbarsManager.Tools["RFIMenu"].SharedProps.Visible = false;
                    mToolbarsManager.Tools["Send RFI StruWalker"].SharedProps.Visible = false;
                    mToolbarsManager.Tools["Send RFI Screenshot"].SharedProps.Visible = false;

                    // This runs after the shared hiding, so the About and Options tools re-shown
                    // here override the hiding just above for this mode only.
                    if (mode == StruWalkerControl.StruWalkerMode.PlateWorkAssessor)
                    {
                        mToolbarsManager.Tools["SafeMode"].SharedProps.Visible = true;
                        mToolbarsManager.Ribbon.Tabs["Welding"].Visible = false;
                        mToolbarsManager.Tools["About"].SharedProps.Visible = true;
                        mToolbarsManager.Tools["Options"].SharedProps.Visible = true;
                        // Viewer is the one handled mode that does not subscribe to settings
                        // changes. The other three modes add the handler in their own branch.
                        StruWalkerSettings.Default.PropertyChanged += StruWalkerSettings_PropertyChanged;
                    }
                    break;
                case StruWalkerControl.StruWalkerMode.ApplicationManager:
                    // Branding is applied before the visibility changes below. For one product
                    // name it also hides a fixed list of tools.
                    InitialiseProductSpecificAppearance();
                    // StruWalker Menu Item
                    bool show = ShellForm == null;
                    mToolbarsManager.Tools["LoadStruWalkerModel"].SharedProps.Visible = show;
                    mToolbarsManager.Tools["About"].SharedProps.Visible = show;
                    mToolbarsManager.Tools["Options"].SharedProps.Visible = show;
                    mToolbarsManager.Tools["Exit"].SharedProps.Visible = show;
                    mToolbarsManager.Tools["Help"].SharedProps.Visible = show;
                    StruWalkerSettings.Default.PropertyChanged += StruWalkerSettings_PropertyChanged;
                    break;
                case StruWalkerControl.StruWalkerMode.ImageProcessor:
                    // The 3D view is created before anything else in this mode. After that, the
                    // branding and menu steps match ApplicationManager.
                    mStruWalkerControl.CreateView3DControl();

                    InitialiseProductSpecificAppearance();
                    // StruWalker Menu Item
                    show = ShellForm == null;
                    mToolbarsManager.Tools["LoadStruWalkerModel"].SharedProps.Visible = show;
                    mToolbarsManager.Tools["About"].SharedProps.Visible = show;
                    mToolbarsManager.Tools["Options"].SharedProps.Visible = show;
                    mToolbarsManager.Tools["Exit"].SharedProps.Visible = show;
                    mToolbarsManager.Tools["Help"].SharedProps.Visible = show;
                    // Unlike ApplicationManager, this mode hides the whole ribbon and leaves the
                    // Measure gallery tool checked.
                    mToolbarsManager.Ribbon.Visible = false;
                    PopupGalleryTool measureGalleryTool = ((PopupGalleryTool)this.mToolbarsManager.Tools["Measure"]);
                    measureGalleryTool.Checked = true;
                    StruWalkerSettings.Default.PropertyChanged += StruWalkerSettings_PropertyChanged;
                    break;
            }
            // mModelDataControl may not exist yet. When it does, it is re-bound after every mode
            // change.
            if (mModelDataControl != null)
                mModelDataControl.SetStruWalkerControl();
        }


        #endregion IStruWalkerFormInterface

        #region Ribbon Handling

        #region AttributeAnimation

        public void StopAttributeSequenceAnimation()
        {
            // Stopping works purely by unchecking the gallery tool, so the ribbon's checked state
            // follows the stop.
            PopupGalleryTool attribGalleryTool = ((PopupGalleryTool)this.mToolbarsManager.Tools["SequenceAttribute"]);
            attribGalleryTool.Checked = false;
        }


        #endregion

        #region BESpokeApplicationData

        public UltraDataSource RetrieveModelDataSource(StruWalkerModel model)
        {
            throw new NotImplementedException("Redundant functionality was removed from BIMReview, speak to JDo)");
        }

        #endregion

        /// <summary>
        /// Sets every tool's enabled state, except the two most-recent tools, which keep theirs.
        /// When enabling, a few tools then get a condition instead of a plain true.
        /// </summary>
        public void EnableRibbonTools(bool enable)
        {
            // BeginUpdate and EndUpdate bracket the whole loop so the ribbon updates once. The
            // pair must stay matched on every path.
            mToolbarsManager.BeginUpdate();
            foreach (ToolBase tool in mToolbarsManager.Tools)
            {
                if (tool.Key != "MostRecent" &&
                    tool.Key != "MostRecentList")
                {
                    tool.SharedProps.Enabled = enable;
                }

                // Handle special cases
                if (enable)
                {
                    // This is a separate if, not part of the else-if chain below. Import needs at
                    // least one model, while Remove needs at least two, so one model alone leaves
                    // Remove disabled.
                    if (tool.Key == "ImportStruWalkerModel")
                    {
                        tool.SharedProps.Enabled = (mStruWalkerControl.StruWalkerDocument.Models.Count > 0);
                    }
                    if (tool.Key == "RemoveSelectedModel")
                    {
                        tool.SharedProps.Enabled = (mStruWalkerControl.StruWalkerDocument.Models.Count > 1);
                    }
                    else if (tool.Key == "EmailScreenshot")
                    {
                        tool.SharedProps.Enabled = EmailHelper.OutlookInstalled;
                    }
                    else if (tool.Key == "Compare")
                    {
                        tool.SharedProps.Enabled = (mComparisonDocumentList != null);
                    }
                }
            }

            // Limited-version changes run after the loop so they override its blanket enable, and
            // only when a model is loaded.
            if (enable && (!HasNoModelLoaded()))
            {
                ApplyLimitedVersionChanges();
            }

            mToolbarsManager.EndUpdate();
        }

        private bool CheckForDefaultMailClient()
        {
            bool mailClientInstalled = true;

            // Returns false only when the mail clients key exists and has no default value. A
            // missing key, or any default value, yields true.
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Clients\\Mail\\", false);
            if (key != null)
            {
                object val = key.GetValue(String.Empty);
                if (val == null)
                {
                    mailClientInstalled = false;
                }
                key.Close();
            }

            return mailClientInstalled;
        }

        public void ClashJobsChanged()
        {
            // Results are flattened across all clash jobs. For example, jobs with 0 and 3 results
            // give a count of 3, which enables DisplayClashes.
            if (mStruWalkerControl.StruWalkerDocument.ClashJobs.SelectMany(job => job.Results).Count() > 0)
            {
                mToolbarsManager.Tools["DisplayClashes"].SharedProps.Enabled = true;
            }
            else
            {
                mToolbarsManager.Tools["DisplayClashes"].SharedProps.Enabled = false;
            }
        }

        public void ShowClashes()
        {
            // Only ever checks the state button. Without results it leaves the button as it was
            // rather than unchecking it.
            if (mStruWalkerControl.StruWalkerDocument.ClashJobs.SelectMany(job => job.Results).Count() > 0)
            {
                (mToolbarsManager.Tools["DisplayClashes"] as StateButtonTool).Checked = true;
            }
        }
        #endregion

        #region <overrides>

        /// <summary>
        /// Mirrors the form's Enabled state onto the toolbars. When the manager is merged into an
        /// MDI parent, the parent's manager gets the state instead.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (mToolbarsManager.MdiParentManager != null)
            {
                mToolbarsManager.MdiParentManager.Enabled = this.Enabled;
            }
            else
            {
                mToolbarsManager.Enabled = this.Enabled;
            }
        }

        #endregion

        #region Context Menu

        /// <summary>
        /// The entity popup shows one of two tool sets. With entities selected, the listed view
        /// tools are hidden and all others shown. With none selected, only the listed view tools
        /// show. InstanceProps limits the change to this menu's instances.
        /// </summary>
        private void UpdateStruWalkerControlContextMenuAppearance(bool entitiesSelected)
        {
            PopupMenuTool contextMenu = this.mToolbarsManager.Tools["EntityPopupMenu"] as PopupMenuTool;
            if (contextMenu != null)
            {
                List<string> viewEntityTools = new List<string>()
                {
                    "AttributeDisplay",
                    "ShowAll",
                    "Transparency",
                    "EdgeTransparency",
                    "ResetView",
                    "HighlightColour",
                    "SelectionMode",
                };

                foreach (ToolBase tool in contextMenu.Tools)
                {
                    if (entitiesSelected)
                    {
                        tool.InstanceProps.Visible = !viewEntityTools.Contains(tool.Key) ? DefaultableBoolean.True : DefaultableBoolean.False;
                    }
                    else
                    {
                        tool.InstanceProps.Visible = viewEntityTools.Contains(tool.Key) ? DefaultableBoolean.True : DefaultableBoolean.False;
                    }
                }
            }
        }
        #endregion

        #region Estimate
        /// <summary>
        /// Writes the estimate to one fixed file in a temp "Estimate" folder, creating the folder
        /// if needed. The file is overwritten on each call. The path is returned, or null if
        /// anything throws, so callers must handle null.
        /// </summary>
        private string GenerateEstimateXML()
        {
            try
            {
                string tempPath = Path.GetTempPath();
                string estimatePath = Path.Combine(tempPath, "Estimate");
                if (!Directory.Exists(estimatePath))
                {
                    Directory.CreateDirectory(estimatePath);
                }
                string xmlFilePath = Path.Combine(estimatePath, "StruWalkerEstimate.xml");

                // Create the XmlTextWriter object.
                using (XmlTextWriter xmlWriter = new XmlTextWriter(xmlFilePath, Encoding.Unicode))
                {
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("model");
                    xmlWriter.WriteAttributeString("strucadversion", "16.0");
                    xmlWriter.WriteAttributeString("xmlschemaversion", "1.0");
                    WriteEstimateXMLHeader(xmlWriter);
                    // Items come from the current selection. An empty selection still writes an
                    // empty estimatelisting element.
                    WriteEstimateXMLListing(xmlWriter, mStruWalkerControl.GetSelectedEntities());
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndDocument();
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }

                return xmlFilePath;
            }
            catch
            {
                return null;
            }
        }

        private void WriteEstimateXMLHeader(XmlTextWriter xmlWriter)
        {
            // Every header field is fixed text except the date, which is today in the current
            // culture's short date format.
            xmlWriter.WriteStartElement("header");
            xmlWriter.WriteElementString("contract", "Contract");
            xmlWriter.WriteElementString("operator", "Operator");
            xmlWriter.WriteElementString("site", "Site");
            xmlWriter.WriteElementString("description", "Description");
            xmlWriter.WriteElementString("client", "Client");
            xmlWriter.WriteElementString("company", "Company");
            xmlWriter.WriteElementString("date", DateTime.Today.ToShortDateString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes one item per entity. Size, grade, mark, width and thickness elements appear only
        /// when their attribute exists. Length, quantity, area and kg-per-metre are always written,
        /// with defaults of 1000, 1, 1 and 1.
        /// </summary>
        private void WriteEstimateXMLListing(XmlTextWriter xmlWriter, IEnumerable<Entity> selectedEntities)
        {
            xmlWriter.WriteStartElement("estimatelisting");
            foreach (Entity entity in selectedEntities)
            {
                xmlWriter.WriteStartElement("item");

                string strValue = null;
                if (entity.GetAttribute("Profile", out strValue))
                {
                    // The same Profile string goes into both the section size and section code
                    // elements.
                    xmlWriter.WriteElementString("sectionsize", strValue);
                    xmlWriter.WriteElementString("sectioncode", strValue);
                }
                if (entity.GetAttribute("Material", out strValue))
                {
                    // The grade element carries the Material value read.
                    xmlWriter.WriteElementString("grade", strValue);
                }
                if (entity.GetAttribute("Mark", out strValue))
                {
                    // As with grade, the mark element carries the Mark value whenever a Mark
                    // attribute exists.
                    xmlWriter.WriteElementString("mark", strValue);
                }

                Length lengthValue = new Length();
                if (entity.GetAttribute("Length", out lengthValue))
                {
                    // Millimetres are written with default ToString, so the decimal separator
                    // follows the current culture.
                    xmlWriter.WriteElementString("length", lengthValue.Millimeters.ToString());
                }
                else
                {
                    xmlWriter.WriteElementString("length", "1000");
                }

                // Width and Height reuse lengthValue, which is why Length is read again below.
                if (entity.GetAttribute("Width", out lengthValue))
                {
                    xmlWriter.WriteElementString("width", lengthValue.Millimeters.ToString());
                }
                if (entity.GetAttribute("Height", out lengthValue))
                {
                    xmlWriter.WriteElementString("thickess", lengthValue.Millimeters.ToString());
                }

                xmlWriter.WriteElementString("quantity", "1");

                Area areaValue = new Area();
                if (entity.GetAttribute("Area", out areaValue))
                {
                    xmlWriter.WriteElementString("aream", areaValue.MetersSquared.ToString());
                }
                else
                {
                    xmlWriter.WriteElementString("aream", "1");
                }

                Mass massValue = new Mass();
                // Kilograms per metre is weight divided by length in metres. For example, 450 kg
                // over 6000 mm gives 450 / 6 = 75. If either attribute is missing, 1 is written.
                if (entity.GetAttribute("Length", out lengthValue) &&
                    entity.GetAttribute("Weight", out massValue))
                {
                    double kilosMetre = massValue.Kilograms / (lengthValue.Millimeters / 1000.0);
                    xmlWriter.WriteElementString("kgm", kilosMetre.ToString());
                }
                else
                {
                    xmlWriter.WriteElementString("kgm", "1");
                }

                // These three elements carry the same fixed text for every item.
                xmlWriter.WriteElementString("linear", "linear");
                xmlWriter.WriteElementString("region", "all");
                xmlWriter.WriteElementString("rolltype", "hot");
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }

        #endregion

        #region Product Specific Appearance

        /// <summary>
        /// Branding comes from a ProductData folder beside the executing assembly. If the folder is
        /// missing, the defaults stay untouched. If it exists, the icon and menu image files inside
        /// it are loaded without further checks.
        /// </summary>
        private void InitialiseProductSpecificAppearance()
        {
            var location = System.Reflection.Assembly.GetExecutingAssembly().Location;
            var directory = Path.GetDirectoryName(location);
            var productDataDirectory = Path.Combine(directory, "ProductData");
            if (!Directory.Exists(productDataDirectory))
                return;

            this.Icon = new Icon(Path.Combine(productDataDirectory, "Icon.ico"));
            Text = ProductData.ProductName;

            mToolbarsManager.Ribbon.ApplicationMenuButtonImage = Image.FromFile(Path.Combine(productDataDirectory, "AppMenu2010Icon.png"));
            mToolbarsManager.Ribbon.FileMenuButtonAppearance.BackColor = ProductData.ColourOne;
            mToolbarsManager.Ribbon.FileMenuButtonAppearance.BackColor2 = ProductData.ColourTwo;
            mToolbarsManager.Ribbon.FileMenuButtonAppearance.BorderColor = ProductData.ColourOne;
            mToolbarsManager.Ribbon.FileMenuButtonAppearance.BorderColor2 = ProductData.ColourTwo;

            // For this one product name, a fixed list of ribbon tools is hidden along with three
            // grid options. The null-conditional call skips the grid step when the data control
            // does not exist.
            if(ProductData.ProductName == "MBSBIM")
            {
                // Hide options not available in MBSBIM
                var toolsToHide = new List<string>
                {
                    "Extract",
                    "Annotate",
                    "Viewpoints",
                    "Clash",
                    "ShowGanttChartPanel",
                    "Screenshots",
                    "DisplayCoG",
                    "ShowCentresOfGravity",
                    "DisplayAssemblyCentreofGravity",
                    "DisplayClashes",
                    "HighlightShopFittings",
                    "ShowDrawings",
                    "ShowShaftDrawings",
                    "ShowFittingDrawings",
                    "ShowAssemblyDrawings",
                    "ShowCamFile",
                    "PrintDrawing",
                    "PrintAssembly",
                    "FileAttachments",
                    "LinkAttachments"
                };

                foreach (var toolid in toolsToHide)
                {
                    this.mToolbarsManager.Tools[toolid].SharedProps.Visible = false;
                }

                // Hide Export, CopyToClipboard and PrintPreview grid options
                mModelDataControl?.HideGridOptionsTools(new List<string>
                {
                    "Export", "CopyToClipboard", "PrintPreview"
                });
            }
        }

        #endregion

        #region OnClick Events

        /// <summary>
        /// Builds the About dialog from the executing assembly's version, the graphics details for
        /// the configured render API, and a title in which the product name replaces the default
        /// one. The contact block is built as HTML from ProductData.
        /// </summary>
        private void ShowAbout()
        {
            using (var aboutForm = new AboutForm(this))
            {
                Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                aboutForm.AddDetailsData(StruCadSystemStrings.StruWalkerVersionCaption, version.ToString());

                // Render API Details
                var data = View3DControl.GetGraphicsCardDetailsStatic(StruWalkerSettings.Default.RenderAPI);
                data.ForEach(x => aboutForm.AddDetailsData(x.First, x.Second));

                var aboutText = StruCadSystemStrings.AboutStruWalkerEvolutionCaption;
                if (ProductData.Initialised)
                {
                    // The replacement ignores case and happens only once ProductData is
                    // initialised. Otherwise the caption stays as given.
                    aboutText = aboutText.Replace("bim-review", ProductData.ProductName, StringComparison.InvariantCultureIgnoreCase);
                }
                aboutForm.TitleText = aboutText;

                var additiontinalText = $"<span style=\"font-family:Segoe UI;\">&edsp;&edsp;&edsp;{ProductData.Address}" +
                    $"<br/>&edsp;&edsp;&edsp;{ProductData.Phone}" +
                    $"<br/>&edsp;&edsp;&edsp;<a title=\"{ProductData.CompanyName}\" href=\"{ProductData.Website}\">{ProductData.Website}</a><br/></span>";
                // The last argument is false only for that one product name compared above.
                aboutForm.InitialiseProductSpecificAppearance(additiontinalText, ProductData.CopyrightNotice, ProductData.ProductName != "MBSBIM");
                aboutForm.ShowDialog();
            }
        }

        #region Options

        /// <summary>
        /// The three overloads differ only in what they pass to the options form constructor:
        /// nothing, a group index or a group name. Each shows the form modally, owned by this form,
        /// and disposes it on close.
        /// </summary>
        public void ShowOptionsForm()
        {
            using (StruWalkerOptionsForm frmOptions = new StruWalkerOptionsForm())
            {
                frmOptions.ShowDialog(this);
            }
        }
        public void ShowOptionsForm(int groupIndex)
        {
            using (StruWalkerOptionsForm frmOptions = new StruWalkerOptionsForm(groupIndex))
            {
                frmOptions.ShowDialog(this);
            }
        }
        public void ShowOptionsForm(string groupName)
        {
            using (StruWalkerOptionsForm frmOptions = new StruWalkerOptionsForm(groupName))
            {
                frmOptions.ShowDialog(this);
            }
        }

        #endregion

        #endregion

        #region Sub Menu items

        private void InitialiseSelectAssemblySubMenuItems()
        {
            // Creates MaxSubMenuItems hidden placeholder buttons keyed "Assembly 0", "Assembly 1"
            // and so on. Each is added to the manager before its popup, so the key exists there
            // first.
            PopupMenuTool tool = (PopupMenuTool)this.mToolbarsManager.Tools["SelectAssembly"];

            for (int i = 0; i < MaxSubMenuItems; ++i)
            {
                string itemId = string.Format("Assembly {0}", i);
                ButtonTool subTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(itemId);
                subTool.SharedProps.Caption = itemId;
                subTool.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
                subTool.SharedProps.Visible = false;

                this.mToolbarsManager.Tools.Add(subTool);
                tool.Tools.Add(subTool);
            }
        }

        private void InitialiseSelectSimilarSubMenuItems()
        {
            // Placeholders are keyed "Select Similar 0" upward and start hidden.
            PopupMenuTool tool = (PopupMenuTool)this.mToolbarsManager.Tools["SelectSimilar"];

            for (int i = 0; i < MaxSubMenuItems; i++)
            {
                string itemId = string.Format("Select Similar {0}", i);
                ButtonTool subTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(itemId);
                subTool.SharedProps.Caption = itemId;
                subTool.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
                subTool.SharedProps.Visible = false;

                this.mToolbarsManager.Tools.Add(subTool);
                // Inserting at index i puts the placeholders first, in order, ahead of any tools
                // already in the SelectSimilar menu.
                tool.Tools.InsertTool(i, subTool.Key);
            }
        }

        #endregion
        /// <summary>
        /// Picks the attribute key used for marks from the model source. Any source other than
        /// Project or FabTrol falls back to "Mark".
        /// </summary>
        private void SetModelSource(StruWalkerModel.ModelSource modelSource)
        {
            switch (modelSource)
            {
                case StruWalkerModel.ModelSource.Project:
                    this.MarkAttributeKey = "Part markSystem.String";
                    break;
                case StruWalkerModel.ModelSource.FabTrol:
                    this.MarkAttributeKey = "Piecemark";
                    break;
                default:
                    this.MarkAttributeKey = "Mark";
                    break;
            }
        }
    }
}

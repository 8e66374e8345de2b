/*
 * Implements the form's document-loading entry points, screenshot capture, the closing sequence,
 * colour-by-attribute shading, the selected-model combo and attribute galleries, licence-driven
 * tool enabling and the tooltip attribute list. Loading builds a multi-select file dialog and
 * passes every chosen file to mStruWalkerControl, which owns the document, its models and the 3D
 * view. Closing saves grid layouts, lets the control unload the model and possibly cancel, then
 * saves panel toggles and dock positions. Changing the selected model through
 * PopulateSelectedModelCombo leads to OnSelectedModelChanged, which rebuilds the attribute
 * galleries that SetColorByAttribute and the tool enable-state methods read back by their tool
 * keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Shared.Controls;
using Infragistics.Win.UltraWinDock;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.StruCad;
using Infragistics.Win.UltraWinDataSource;
using Ionic.Zip;
using TALLENEX.Shared.Controls.Forms;
using System.Reflection;

using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Applications.StruWalker.Controls.Properties;
using TALLENEX.Applications.StruWalker.Properties;

namespace TALLENEX.Applications.StruWalker
{
	public partial class MainStruWalkerForm : BaseRibbonForm, IStruWalkerFormInterface
	{
        #region IStruWalkerFormInterface

        /// <summary>
        /// Shows a file dialog and passes every selected file, with the caller's flags, to
        /// LoadDocuments in one call. If the dialog is cancelled nothing is loaded.
        /// </summary>
        public void LoadDocument(bool importToExistingDocument, bool waitUntilFinished, string rootfolder = "", bool useAlternateImportHandling = false)
        {
            String caption = StruCadSystemStrings.StruWalkerFileCaption;
            // The replacement ignores case, so any casing of the placeholder text in the caption
            // is swapped for the configured product name.
            if ( ProductData.Initialised )
            {
                caption = caption.Replace( "bim-review", ProductData.ProductName, StringComparison.InvariantCultureIgnoreCase );
            }

            OpenFileDialog openFile = new OpenFileDialog();
            // The filter string is a run of description|pattern pairs joined by '|'. This first
            // pair joins the supported patterns, and because the dialog starts on the first
            // filter, all of them are shown by default.
            String filters = StruCadSystemStrings.AllFilesCaption + " (*.bswx;*.bsw;*.stp;*.step;*.igs;*.iges;*.ifc;*.ifcZip;*.xml;*.gtcx;*.asproj;*.i.dgn)|*.bswx;*.bsw;*.stp;*.step;*.igs;*.iges;*.ifc;*.ifcZip;*.xml;*.gtcx;*.smlx;*.asproj;*.i.dgn;*.dwg;*.dxf|";
            // Both the last two entries use *.xml, so choosing either one lists the same files.
            // The dialog's filter choice is not read back, so the file type is decided later from
            // the file itself.
            openFile.Filter = filters + caption + " (*.bswx)|*.bswx|" +
                                        caption + " (*.bsw)|*.bsw|" +
                                        StruCadSystemStrings.StepFileCaption + " (*.stp;*.step)|*.stp;*.step|" +
                                        StruCadSystemStrings.IgesFileCaption + " (*.igs;*.iges)|*.igs;*.iges|" +
                                        StruCadSystemStrings.IFCFileCaption + " (*.ifc)|*.ifc|" +
                                        StruCadSystemStrings.IFCFileZipCaption + " (*.ifcZip)|*.ifcZip|" +
                                        StruCadSystemStrings.IModelFileCaption + "(*.i.dgn)|*.i.dgn|" +
                                        StruCadSystemStrings.SDSTwoXmlFileCaption + " (*.xml)|*.xml|" +
                                        StruCadSystemStrings.BocadFileCaption + " (*.xml)|*.xml";
            // Starts with '|' because the string built above ends on a pattern with no trailing
            // separator, and an extra or missing '|' makes the Filter setter reject the string.
            openFile.Filter += "|" + StruCadSystemStrings.LorviViaSharedFileCaption + " (*.asproj)|*.asproj";
            // The export entry is added unless product data is initialised and names the one
            // product this line excludes.
            if ( !ProductData.Initialised || (ProductData.Initialised && ProductData.ProductName != "MBSBIM") )
            {
                openFile.Filter += "|" + StruCadSystemStrings.AdvanceExportFileCaption + " (*.gtcx;*.smlx)|*.gtcx;*.smlx";
            }
            openFile.Multiselect = true;
            // The default empty rootfolder leaves InitialDirectory unset, so the dialog chooses
            // its own starting folder.
            if ( rootfolder != string.Empty )
            {
                openFile.InitialDirectory = rootfolder;
            }
            if ( openFile.ShowDialog( this ) == DialogResult.OK )
            {
                // Because Multiselect is on, FileNames holds every chosen path, so several files
                // are loaded or imported together.
                this.mStruWalkerControl.LoadDocuments( openFile.FileNames, importToExistingDocument, waitUntilFinished, useAlternateImportHandling );
            }
        }

        /// <summary>
        /// Passes the XML text straight to the control and always gives false as the final
        /// argument.
        /// </summary>
        public void LoadMBSTextXml( String textXml, bool importToExistingDocument, bool waitUntilFinished )
        {
            this.mStruWalkerControl.LoadDocumentFromMbsTextXml( textXml, importToExistingDocument, waitUntilFinished, false );
        }

        /// <summary>
        /// Same as LoadMBSTextXml, but the source is a stream. The stream is passed on as it is and
        /// is not disposed here.
        /// </summary>
        public void LoadMBSMemoryStream( MemoryStream stream, bool importToExistingDocument, bool waitUntilFinished )
        {
            this.mStruWalkerControl.LoadDocumentFromMbsMemoryStream( stream, importToExistingDocument, waitUntilFinished, false );
        }

        #endregion IStruWalkerFormInterface
        #region Screenshot

        /// <summary>
        /// The screenshot form is built over the 3D view and disposed by the using block. The image
        /// is captured only when the user confirms the dialog.
        /// </summary>
        private void TakeScreenshot()
        {
            using ( SaveScreenShotForm screeshotForm = new SaveScreenShotForm( mStruWalkerControl.View3DControl ) )
            {
                if ( screeshotForm.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK )
                {
                    screeshotForm.TakeScreenshot();
                }
            }
        }

        /// <summary>
        /// Presets a temporary .png file name before the dialog opens, so the path of the captured
        /// image is known afterwards and can be handed to the email helper as the attachment.
        /// </summary>
        private void EmailScreenshot()
        {
            using ( SaveScreenShotForm screeshotForm = new SaveScreenShotForm( mStruWalkerControl.View3DControl ) )
            {
                screeshotForm.FileName = ApplicationFolders.GetTemporaryFilename( "screenshot", "png" );
                if ( screeshotForm.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK )
                {
                    screeshotForm.TakeScreenshot();
                    // Runs only after TakeScreenshot has written the file, so the attachment
                    // exists when the message is built.
                    EmailHelper.SendMessageLocal(string.Empty, screeshotForm.FileName, EmailHelper.EmailParameterPriority.Default);
                }
            }
        }

        #endregion Screenshot

        #region Closing

        /// <summary>
        /// The order matters: grid layouts are saved first, welding is closed before the model
        /// unloads, and focusing the form forces pending LostFocus edits to be committed before
        /// UnloadModel runs.
        /// </summary>
        protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
        {
            bool cancel = false;

            // Save the layout for next time
            if ( mModelDataControl != null )
            {
                mModelDataControl.SaveGridLayout();
            }

            if ( mAssemblyWeldGridControl != null )
            {
                mAssemblyWeldGridControl.SaveGridLayout();
            }

            //Close the active weld environment before all else
            if ( AssemblyWelding._Active )
            {
                CloseWeldingEnvironment();
            }

            // Focus on this to apply any LostFocus events to keep all data updated
            this.Focus();
            // UnloadModel can set cancel through the ref argument, for example when the user
            // declines to close. That value then decides whether this close goes ahead.
            mStruWalkerControl.UnloadModel( ref cancel );
            e.Cancel = cancel;

            // If we are a child of the shell form then we only want to potentially cancel the actual close
            if (this.MdiParent is IStruWalkerShellInterface)
            {
                (this.MdiParent as IStruWalkerShellInterface).PreventClose = cancel;
            }
            else
            {
                // We are shutting down so set the flag to allow closing the form
                this.ClosePermitted = !cancel;
            }

            // These settings and the clash dock location are saved even when the close was
            // cancelled above. Each cast assumes the tool with that key is a StateButtonTool.
            FormSettings.Default.ShowGridPanel = ((Infragistics.Win.UltraWinToolbars.StateButtonTool)mToolbarsManager.Tools["ShowGridPanel"]).Checked;
            FormSettings.Default.ShowGanttChartPanel = ((Infragistics.Win.UltraWinToolbars.StateButtonTool)mToolbarsManager.Tools["ShowGanttChartPanel"]).Checked;
            FormSettings.Default.Save();

            SaveClashToolLocation();
        }

        /// <summary>
        /// Stores dock location (as an int), size and floating position for the clash panel and the
        /// viewpoints panel. Both are checked only when mClashTool exists, and settings are saved
        /// only when at least one pane was found.
        /// </summary>
        private void SaveClashToolLocation()
        {
            if ( mClashTool != null )
            {
                DockableControlPane pane = mDockManager.PaneFromControl( mClashTool );
                if ( pane != null )
                {
                    StruWalkerSettings.Default.ClashDockLocationEnum = (int)pane.DockAreaPane.DockedLocation;
                    StruWalkerSettings.Default.ClashDockSize = pane.DockAreaPane.Size;
                    StruWalkerSettings.Default.ClashDockPosition = pane.DockAreaPane.FloatingLocation;
                }

                DockableControlPane VPpane = mDockManager.PaneFromControl( mViewPointTool );
                if ( VPpane != null )
                {
                    StruWalkerSettings.Default.ViewPointsDockLocation = (int)VPpane.DockAreaPane.DockedLocation;
                    StruWalkerSettings.Default.ViewPointsDockSize = VPpane.DockAreaPane.Size;
                    StruWalkerSettings.Default.ViewPointsDockPosition = VPpane.DockAreaPane.FloatingLocation;
                }

                if ( pane != null || VPpane != null )
                {
                    StruWalkerSettings.Default.Save();
                }
            }
        }

        #endregion Closing

        #region Color/Attribute

        /// <summary>
        /// Colours every entity by the attribute chosen in the gallery. A gradient is tried first
        /// when the gradient toggle is on. Otherwise, or if the gradient fails, it falls back to
        /// one colour per distinct value. Nothing happens when no gallery item is selected or its
        /// Tag is not an AttributeDefinition.
        /// </summary>
        private void SetColorByAttribute()
        {
            var attributeGallery = ((PopupGalleryTool)this.mToolbarsManager.Tools["ColorByAttribute"]);
            var gradientTool = ((StateButtonTool)this.mToolbarsManager.Tools["ColorGradient"]);
            if ( attributeGallery.SelectedItem != null )
            {
                AttributeDefinition attribute = attributeGallery.SelectedItem.Tag as AttributeDefinition;

                bool success = false;
                if ( attribute != null )
                {
                    // The legend is created once, docked left and then closed straight away, so it
                    // exists hidden and can be reopened later. Subscribing to CheckChanged only
                    // here means the handler is attached once.
                    if ( mAttributeColorLegend == null )
                    {
                        mAttributeColorLegend = new AttributeColorLegendList();
                        mAttributeColorLegend.Units = StruWalkerControl.Units;
                        mAttributeColorLegend.UnitsOfMass = StruWalkerControl.UnitsOfMass;
                        mAttributeColorLegend.ImperialPrecision = StruWalkerControl.ImperialPrecision;
                        DockToolPanel( mAttributeColorLegend, DockedLocation.DockedLeft, "ColourLegend", StruCadSystemStrings.ColorLegendCaption );
                        mDockManager.PaneFromControl( mAttributeColorLegend ).Close();
                        mAttributeColorLegend.CheckChanged += new System.EventHandler( AttributeColorLegend_CheckChanged );
                    }

                    // Keys that start with "EUA" use the attribute Name. Other keys longer than
                    // three characters look up "<Key>Caption", for example key "Weight" looks up
                    // "WeightCaption", and fall back to Name when that string is missing.
                    if ( attribute.Key != null && attribute.Key.Length > 3 )
                    {
                        if ( attribute.Key.Substring( 0, 3 ) == "EUA" )
                        {
                            mAttributeColorLegend.Title = attribute.Name;
                        }
                        else
                        {
                            mAttributeColorLegend.Title = SystemStringHandler.StringExists( attribute.Key + "Caption" ) ? SystemStringHandler.GetString( attribute.Key + "Caption" ) : attribute.Name;
                        }
                    }
                    else
                    {
                        mAttributeColorLegend.Title = attribute.Name;
                    }

                    // Any exception from the gradient path is swallowed and leaves success false,
                    // so the keyed-colour branch below runs instead.
                    if ( gradientTool.Checked )
                    {
                        try
                        {
                            Pair<double, double> minMax = mStruWalkerControl.StruWalkerDocument.SetGradientColorFromAttribute( attribute );
                            mStruWalkerControl.View3DControl.Invalidate();
                            mAttributeColorLegend.SetColorGradient( minMax.First, minMax.Second , attribute.DataType );
                            success = true;
                        }
                        catch ( Exception )
                        {
                            success = false;
                        }
                    }
                    // The fallback colours entities from every model, not just the selected one.
                    // It unchecks the gradient toggle so the button matches what is drawn.
                    if ( !success )
                    {
                        List<Pair<object, Color>> colorList = mStruWalkerControl.StruWalkerDocument.SetKeyedColorFromAttribute( attribute, mStruWalkerControl.StruWalkerDocument.Models.SelectMany( model => model.Entities ) );
                        mStruWalkerControl.View3DControl.Invalidate();
                        mAttributeColorLegend.SetColors( colorList );
                        gradientTool.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes attribute colouring: it clears the gallery selection, empties and hides the
        /// legend, restores each entity's InitialColor and reapplies transparency. The enable
        /// states are refreshed only after the selection is cleared, so the palette tools get
        /// hidden.
        /// </summary>
        private void RestoreColors()
        {
            var attributeGallery = ((PopupGalleryTool)this.mToolbarsManager.Tools["ColorByAttribute"]);
            attributeGallery.SelectedItem = null;

            if ( mAttributeColorLegend != null )
            {
                mAttributeColorLegend.Clear();
                mDockManager.PaneFromControl( mAttributeColorLegend ).Close();
            }

            foreach ( Entity e in mStruWalkerControl.GetAllEntities() )
            {
                e.DisplayColor = e.InitialColor;
            }
            StruWalkerControl.SetAllEntityTransparency();

            UpdateColorByAttributeEnableStates();
            mStruWalkerControl.View3DControl.Invalidate();
        }

        /// <summary>
        /// The legend and gradient tools are visible when a gallery item is selected or the gallery
        /// is checked. The template tool is always shown.
        /// </summary>
        private void UpdateColorByAttributeEnableStates()
        {
            var attributeGallery = ((PopupGalleryTool)this.mToolbarsManager.Tools["ColorByAttribute"]);
            bool paletteAndGradientEnabled = attributeGallery.SelectedItem != null;
            if ( !paletteAndGradientEnabled )
            {
                if ( attributeGallery.Checked )
                {
                    paletteAndGradientEnabled = true;
                }
            }
            mToolbarsManager.Tools["ColorLegend"].SharedProps.Visible = paletteAndGradientEnabled;
            mToolbarsManager.Tools["ColorGradient"].SharedProps.Visible = paletteAndGradientEnabled;
            mToolbarsManager.Tools["Create Colour By Attribute Template"].SharedProps.Visible = true;
        }

        private void UpdateLabelByAttributeEnableStates()
        {
            var attributeGallery = ((PopupGalleryTool)this.mToolbarsManager.Tools["Label by Attribute"]);
            bool labelSizeArrowsEnabled = attributeGallery.SelectedItem != null;
            labelSizeArrowsEnabled = true;
            mToolbarsManager.Tools["LabelAttribArrowLength"].SharedProps.Visible = labelSizeArrowsEnabled;
            mToolbarsManager.Tools["FontSize"].SharedProps.Visible = labelSizeArrowsEnabled;
        }

        /// <summary>
        /// Speed and pause controls for the sequence are shown only while a sequence attribute is
        /// selected.
        /// </summary>
        private void UpdateAnimationSequenceEnableStates()
        {
            var attributeGallery = ((PopupGalleryTool)this.mToolbarsManager.Tools["SequenceAttribute"]);
            bool playEnabled = attributeGallery.SelectedItem != null;
            mToolbarsManager.Tools["AnimationSpeed"].SharedProps.Visible = playEnabled;
            mToolbarsManager.Tools["PauseErectionSequence"].SharedProps.Visible = playEnabled;
        }

        /// <summary>
        /// Returns true for any type implementing IConvertible. That covers the numeric primitives
        /// but also string, bool and DateTime, so typeof(string) returns true. A null type returns
        /// false.
        /// </summary>
        public static bool CanConvertToNumeric( Type type )
        {
            return typeof( IConvertible ).IsAssignableFrom( type );
        }

        #endregion Color/Attribute
        #region Models

        /// <summary>
        /// Rebuilds the model combo with new weak-reference wrappers, one per model, checked when
        /// the model is visible. It then reselects the previously selected model by comparing
        /// targets, since the old wrapper objects are gone.
        /// </summary>
        private void PopulateSelectedModelCombo()
        {
            var combo = mToolbarsManager.Ribbon.QuickAccessToolbar.Tools["SelectedModel"] as ComboBoxTool;
            if ( combo != null )
            {
                // The model is captured before Clear, because clearing the items discards the
                // wrapper that combo.Value held.
                StruWalkerModel selectedModel = null;
                if ( combo.Value != null )
                {
                    selectedModel = ((TALLENEX.Shared.Utility.WeakReference<StruWalkerModel>)combo.Value).Target;
                }

                combo.ValueList.ValueListItems.Clear();
                combo.Value = null;
                foreach ( StruWalkerModel model in mStruWalkerControl.StruWalkerDocument.Models )
                {
                    ValueListItem listItem = combo.ValueList.ValueListItems.Add( new TALLENEX.Shared.Utility.WeakReference<StruWalkerModel>( model ), model.Name );
                    listItem.CheckState = model.Visible ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
                }
                // Compares each rebuilt wrapper's target with the saved model; if none matches,
                // combo.Value stays null here and the first item is selected below.
                foreach ( ValueListItem item in combo.ValueList.ValueListItems )
                {
                    var itemRef = item.DataValue as TALLENEX.Shared.Utility.WeakReference<StruWalkerModel>;
                    if ( itemRef != null && itemRef.Target == selectedModel )
                    {
                        combo.Value = item.DataValue;
                        break;
                    }
                }
                // When the previous model is no longer present, the first item is selected with
                // the value-changed handler detached, so the handler does not run.
                // OnSelectedModelChanged is then called directly, once. It is also called when
                // there are no models, leaving the selection empty. When the previous model is
                // found again, no change notification is raised.
                if ( combo.Value == null )
                {
                    if ( combo.ValueList.ValueListItems.Count > 0 )
                    {
                        ((ComboBoxTool)this.mToolbarsManager.Tools["SelectedModel"]).ToolValueChanged -= new ToolEventHandler(SelectedModelCombo_ToolValueChanged);

                        combo.SelectedIndex = 0;

                        ((ComboBoxTool)this.mToolbarsManager.Tools["SelectedModel"]).ToolValueChanged += new ToolEventHandler(SelectedModelCombo_ToolValueChanged);
                    }
                    OnSelectedModelChanged();
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is selected. Otherwise it returns the Target of the wrapper
        /// stored as the combo value.
        /// </summary>
        public StruWalkerModel GetSelectedModel()
        {
            var combo = ((ComboBoxTool)this.mToolbarsManager.Tools["SelectedModel"]);
            if (combo.SelectedItem != null)
            {
                var weakRef = (TALLENEX.Shared.Utility.WeakReference<StruWalkerModel>)combo.Value;
                return weakRef.Target;
            }
            return null;
        }

        /// <summary>
        /// Refreshes everything that depends on the selected model: grid levels, the three
        /// attribute galleries and the tool visibility. The user-attribute popup control is created
        /// and wired once, inside a toolbar BeginUpdate/EndUpdate pair, and is repopulated on every
        /// call.
        /// </summary>
        private void OnSelectedModelChanged()
        {
            PopulateGridLevels();
            PopulateAttributeGalleries();
            UpdateColorByAttributeEnableStates();
            UpdateAnimationSequenceEnableStates();

            mToolbarsManager.BeginUpdate();
            if ( mUserAttributeControl == null )
            {
                mUserAttributeControl = new UserAttributeControl();
                this.Controls.Add( mUserAttributeControl );
                PopupControlContainerTool userAttributesTool = ((PopupControlContainerTool)this.mToolbarsManager.Tools["UserAttributes"]);
                mUserAttributeControl.AttributeChangedEvent += new EventHandler( UserAttributeControl_AttributeChangedEvent );
                userAttributesTool.Control = mUserAttributeControl;
            }
            mToolbarsManager.EndUpdate();

            mUserAttributeControl.PopulateUserAttributes();
            if ( mModelDataControl != null )
            {
                mModelDataControl.RefreshGrid();
            }
            if ( mGanttChartControl != null )
            {
                mGanttChartControl.SelectedModelChanged( GetSelectedModel() );
            }
            // Notifies any subscriber to SelectedModelChanged after the panels have been
            // refreshed for the new model.
            if ( SelectedModelChanged != null )
            {
                SelectedModelChanged( this, new EventArgs() );
            }
        }

        /// <summary>
        /// Each gallery is rebuilt from the attributes of all models, not only the selected one.
        /// </summary>
        protected void PopulateAttributeGalleries()
        {
            PopulateGalleryWithAttributes( "SequenceAttribute" );
            PopulateGalleryWithAttributes( "ColorByAttribute" );
            PopulateGalleryWithAttributes( "Label by Attribute" );
        }

        /// <summary>
        /// Shows the recent-file list newest first, assuming the newest entry is at the end of
        /// RecentFileList. For example, [a, b, c] becomes items "0"=c, "1"=b, "2"=a. When the list
        /// is empty the existing items are left untouched.
        /// </summary>
        private void UpdateMostRecentList()
        {
            var mruListTool = this.mToolbarsManager.Tools["MostRecentList"] as ListTool;
            int mruCount = mStruWalkerControl.RecentFileList.Count;
            if (mruCount > 0)
            {
                mruListTool.ListToolItems.Clear();
                for (int i = 0; i < mruCount; i++)
                {
                    mruListTool.ListToolItems.Add(i.ToString(), mStruWalkerControl.RecentFileList[mruCount - 1 - i]);
                }
            }
        }

        /// <summary>
        /// Fills a gallery with the distinct attribute definitions across all models, deduplicated
        /// by AttributeEqualityComparer and limited to IConvertible types, then sorted by title.
        /// Item keys are numbered in the order found, before sorting, so they do not follow the
        /// alphabetical order.
        /// </summary>
        private void PopulateGalleryWithAttributes( String galleryToolKey )
        {
            var gallery = ((PopupGalleryTool)this.mToolbarsManager.Tools[galleryToolKey]);
            gallery.Items.Clear();
            int value = 0;
            IEnumerable<AttributeDefinition> commonAttributesForAllModels = mStruWalkerControl.StruWalkerDocument.Models.SelectMany( model => model.AttributeDefinitions ).Distinct<AttributeDefinition>( new AttributeEqualityComparer() );

            if ( commonAttributesForAllModels != null )
            {
                List<GalleryToolItem> tools = new List<GalleryToolItem>();

                foreach ( AttributeDefinition attribute in commonAttributesForAllModels )
                {
                    if ( CanConvertToNumeric( attribute.DataType ) )
                    {
                        GalleryToolItem tool = new GalleryToolItem( (value++).ToString() );
                        string toolCaption = string.Empty;
                        // Keys longer than two characters that do not start with "EUA" look up
                        // "<Key>Caption". For example, "Length" looks up "LengthCaption".
                        // Everything else, or a missing string, shows the attribute Name.
                        if ( attribute.Key != null && attribute.Key.Length > 2 && attribute.Key.Substring( 0, 3 ) != "EUA" )
                        {
                            toolCaption = SystemStringHandler.StringExists( attribute.Key + "Caption" ) ? SystemStringHandler.GetString( attribute.Key + "Caption" ) : attribute.Name;
                        }
                        tool.Title = ( toolCaption != string.Empty ) ? toolCaption : attribute.Name;
                        tool.Tag = attribute;
                        tools.Add( tool );
                    }
                }

                // OrderBy is stable, so attributes with the same title keep their order of
                // discovery.
                var sortedTools = tools.OrderBy( x => x.Title ).ToList();

                for ( int i = 0; i < tools.Count; i++ )
                {
                    gallery.Items.Add( sortedTools[i] );
                }
                tools.Clear();
                sortedTools.Clear();
            }
        }

        #endregion Models

        /// <summary>
        /// Enables each tool by licence state. Outside Licensed2, a tool is disabled only in lite
        /// mode when its key is in LiteToolKeys. Under Licensed2, only tools in FreeToolKeys stay
        /// enabled, and every tool gets the unavailable tooltip. The model import tool also needs
        /// at least one loaded model.
        /// </summary>
        private void  ApplyLimitedVersionChanges()
        {
            foreach ( ToolBase tool in mToolbarsManager.Tools )
            {
                if ( mLicenseState != LicenseChecker.LicenseState.Licensed2 )
                {
                    tool.SharedProps.Enabled = !mStruWalkerControl.LiteMode || !LiteToolKeys.Contains( tool.Key );
                }
                else
                {
                    tool.SharedProps.Enabled = FreeToolKeys.Contains( tool.Key );
                }

                if ( tool.Key == "ImportStruWalkerModel" && tool.SharedProps.Enabled )
                {
                    // This runs after the licence check, so it can only turn the import tool off,
                    // never on.
                    tool.SharedProps.Enabled = StruWalkerControl.StruWalkerDocument.Models.Count > 0;
                }
                if ( mLicenseState == LicenseChecker.LicenseState.Licensed2 )
                {
                    string toolTipText = StruCadSystemStrings.BIMReviewUnavailableTooltipCaption;
                    if ( ProductData.Initialised )
                    {
                        toolTipText = toolTipText.Replace( "bim-review", ProductData.ProductName, StringComparison.InvariantCultureIgnoreCase );
                    }
                    tool.SharedProps.ToolTipText = toolTipText;
                }
                else
                {
                    tool.SharedProps.ToolTipText = string.Empty;
                }
            }

            // Under Licensed2 the data grid and Gantt panes are closed as well, since their tools
            // are now disabled.
            if ( mLicenseState == LicenseChecker.LicenseState.Licensed2 )
            {
                if ( mModelDataControl != null )
                {
                    mDockManager.PaneFromControl( mModelDataControl ).Close();
                }
                if ( mGanttChartControl != null )
                {
                    mDockManager.PaneFromControl( mGanttChartControl ).Close();
                }
            }

            if ( mStruWalkerControl.View3DControl != null )
            {
                mStruWalkerControl.View3DControl.SelectMultiPurposeSelectTool();
            }
        }

        /// <summary>
        /// Rebuilds the checklist of attributes for the selected model, checked where
        /// VisibleInToolTip is set. The check-state handler is detached during the rebuild so
        /// setting CheckState does not fire it, and it is reattached even when no model is
        /// selected.
        /// </summary>
        private void PopulateToolTipAttributesContainer()
        {
            StruWalkerModel model = GetSelectedModel();

            mEnquireAttributesListView.ItemCheckStateChanged -= new ItemCheckStateChangedEventHandler( EnquireAttributesListView_ItemCheckStateChanged );
            mEnquireAttributesListView.Items.Clear();
            if ( model != null )
            {
                foreach ( AttributeDefinition attribute in model.AttributeDefinitions )
                {
                    string toolCaption = string.Empty;
                    // Unlike the galleries, the caption here is looked up from the attribute Name
                    // rather than its Key. An empty lookup result falls back to the Name.
                    if ( attribute.Name.Length > 2 && attribute.Name.Substring( 0, 3 ) != "EUA" && attribute.Key != null )
                    {
                        toolCaption = SystemStringHandler.GetString( attribute.Name + "Caption" );
                    }
                    if ( toolCaption == string.Empty )
                    {
                        toolCaption = attribute.Name;
                    }
                    // Items are keyed by the attribute Key, and the definition itself is kept in
                    // Tag for the check-state handler.
                    var item = mEnquireAttributesListView.Items.Add( attribute.Key, toolCaption );
                    item.Tag = attribute;
                    if ( attribute.VisibleInToolTip )
                    {
                        item.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        item.CheckState = CheckState.Unchecked;
                    }
                }
            }
            mEnquireAttributesListView.ItemCheckStateChanged += new ItemCheckStateChangedEventHandler( EnquireAttributesListView_ItemCheckStateChanged );
        }

        /// <summary>
        /// Gives both combos the same width, so they line up: the wider caption measured in the
        /// form's font plus Constants.UserInterface.DefaultComboBoxSize. For example, captions of
        /// 60.7 and 45.2 pixels give 60 plus that constant, since the cast truncates. The Graphics
        /// object is disposed by the using block.
        /// </summary>
        private void AdjustComboPairSizes( ComboBoxTool firstCombo, ComboBoxTool secondCombo )
        {
            using ( var graphics = this.CreateGraphics() )
            {
                List<SizeF> sizes = new List<SizeF>();
                sizes.Add( graphics.MeasureString( firstCombo.SharedProps.Caption, this.Font ) );
                sizes.Add( graphics.MeasureString( secondCombo.SharedProps.Caption, this.Font ) );

                int comboBoxTextSize = (int)sizes.Select(x => x.Width).Max();
                int width = comboBoxTextSize + Constants.UserInterface.DefaultComboBoxSize;
                
                firstCombo.InstanceProps.Width = width;
                secondCombo.InstanceProps.Width = width;
            }
        }
    }
}

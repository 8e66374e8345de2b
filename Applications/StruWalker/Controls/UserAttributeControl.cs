/*
 * Shows the user-created attribute definitions of all loaded models in an editable grid and writes
 * grid edits back to every model. PopulateUserAttributes fills the data source while mPopulating
 * is set, so the data-source event handlers ignore those programmatic rows. When the user edits,
 * CellDataUpdating rejects a name that is already taken and sets mCancelUpdate. RowEndEdit reads
 * that flag and then creates, renames, drops or reverts the row, while RowDeleted removes
 * definitions. Type cells hold caption keys that mDataTypes maps to types, and
 * AttributeChangedEvent is raised after each change that reaches the models.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;

#endregion // Using Directives

namespace TALLENEX.Applications.StruWalker.Controls
{
    #region UserAttributesControl

    public partial class UserAttributeControl : BaseToolControl
    {
        #region Private Members

        /**********************************************************************
         * Private Members
         **********************************************************************/

        /// <summary>
        /// Index of the attribute name column.
        /// </summary>
        private const int AttributeNameColumnIndex = 0;

        /// <summary>
        /// Index of the attribute type column.
        /// </summary>
        private const int AttributeTypeColumnIndex = 1;

        /// <summary>
        /// Flag indicating the control has been initialized to avoid event 
        /// propagation.
        /// </summary>
        private bool mPopulating;

        /// <summary>
        /// Flag for when attribute definition name is already in use
        /// </summary>
        private bool mCancelUpdate;

        /// <summary>
        /// Available data types by their caption.
        /// </summary>
        private Dictionary<string, Type> mDataTypes = new Dictionary<string, Type>();

        #endregion //Private Members

        #region Constructor

        /**********************************************************************
         * Constructor
         **********************************************************************/

        public UserAttributeControl()
        {
            // InitializeComponent must run first because PopulateTypes adds items to
            // mAttributeTypeComboEditor, which only exists once InitializeComponent has created
            // it.
            InitializeComponent();
            PopulateTypes();
        }

        #endregion //Constructor

        #region Events

        /**********************************************************************
         * Public Events
         **********************************************************************/

        public event EventHandler AttributeChangedEvent;

        #endregion //Events

        #region Private Functions

        /**********************************************************************
         * Private Functions
         **********************************************************************/

        /// <summary>
        /// Populate possible data types in combobox
        /// </summary>
        private void PopulateTypes()
        {
            // Keys are captions, and the same strings are stored in the grid's AttributeType
            // cells. Indexer assignment means a repeated caption replaces the earlier type instead
            // of throwing.
            mDataTypes[StruCadSystemStrings.StringCaption] = typeof(string);
            mDataTypes[StruCadSystemStrings.BooleanCaption] = typeof(bool);
            mDataTypes[StruCadSystemStrings.IntegerCaption] = typeof(int);
            mDataTypes[StruCadSystemStrings.LengthCaption] = typeof(Length);
            mDataTypes[StruCadSystemStrings.AreaCaption] = typeof(Area);
            mDataTypes[StruCadSystemStrings.VolumeCaption] = typeof(Volume);
            mDataTypes[StruCadSystemStrings.WeightCaption] = typeof(Mass);
            mDataTypes[StruCadSystemStrings.DateTimeCaption] = typeof(DateTime);
            mDataTypes[StruCadSystemStrings.FloatCaption] = typeof(float);

            // Each key becomes the item's data value, so the cell stores the key that
            // GetTypeFromString resolves. The display text comes from looking up the key with
            // "Caption" appended, except that the "DateTime" key uses DateCaption.
            foreach(string typeName in mDataTypes.Keys)
            {
                string buttonDisplay = string.Empty;
                if(typeName == "DateTime")
                    buttonDisplay = StruCadSystemStrings.DateCaption;
                else
                    buttonDisplay = SystemStringHandler.GetString(typeName + "Caption");
                mAttributeTypeComboEditor.Items.Add(typeName, buttonDisplay);
            }
        }

        #endregion //Private Functions

        #region Public Functions

        /**********************************************************************
         * Public Functions
         **********************************************************************/

        public void PopulateUserAttributes()
        {
            // Set so that RowAdded, RowEndEdit, RowDeleted and CellDataUpdating return early while
            // the rows below are cleared and re-added.
            mPopulating = true;

            // Flattens the definitions of every model and collapses those the comparer treats as
            // equal, so a definition present in several models yields one row.
            IEnumerable<AttributeDefinition> attributeDefinitions =
                StruWalkerForm.StruWalkerControl.StruWalkerDocument.Models
                                    .SelectMany(model => model.AttributeDefinitions).Distinct(new AttributeEqualityComparer());

            // Clearing first keeps repeated calls from duplicating rows.
            mUserAttributesDataSource.Rows.Clear();

            if(attributeDefinitions != null)
            {
                foreach(AttributeDefinition attributeDef in attributeDefinitions)
                {
                    // only display if i really created this attribute definition
                    string attKey = string.Empty;
                    // Only keys longer than three characters are prefix-checked. For example,
                    // "EUAWidth" gives "EUA" and is shown, while a key of exactly "EUA" leaves
                    // attKey empty and is skipped.
                    if(!string.IsNullOrEmpty(attributeDef.Key) && attributeDef.Key.Length > 3 )
                        attKey = attributeDef.Key.Substring(0, 3);

                    // A definition with a null key is shown as well. RowEndEdit gives new
                    // definitions the "EUA" prefix, so they pass this test after a reload.
                    if(attributeDef.Key == null ||
                        attKey == "EUA")
                    {
                        var dataRow = mUserAttributesDataSource.Rows.Add(new object[] { attributeDef.Name,
                                                GetStringFromType(attributeDef.DataType) });
                        // The definition in Tag is how RowEndEdit tells committed rows from new
                        // ones and finds the old name, and how RowDeleted knows what to delete.
                        dataRow.Tag = attributeDef;
                    }
                }

                // lock type for already created ones
                foreach(UltraGridRow row in mUserAttributesGrid.Rows)
                    row.Cells[AttributeTypeColumnIndex].Activation = Activation.Disabled;


            }

            // Cleared only after the type cells are locked, so the handlers stay quiet for the
            // whole refill.
            mPopulating = false;
        }

        // using the type's name get the type. Takes into account 
        // internal definitions as well as .net types
        private Type GetTypeFromString(string typeName)
        {
            Type type;

            // Captions are checked first. Otherwise Type.GetType is used, which returns null for
            // an unknown name, and RowEndEdit treats that null as invalid input.
            if(mDataTypes.TryGetValue(typeName, out type))
                return type;

            return Type.GetType(typeName);
        }

        // get the type's name. Takes into account internal definitions
        // as well as .net types
        private string GetStringFromType( Type type )
        {
            // Linear search by value, and the first caption mapped to the type wins.
            foreach (KeyValuePair<string, Type> definition in mDataTypes)
            {
                if(definition.Value == type)
                    return definition.Key;
            }

            // Unmapped types fall back to their full name, which GetTypeFromString passes to
            // Type.GetType.
            return type.ToString();
        }

        #endregion //Public Functions

        #region Event Handlers

        /**********************************************************************
         * Event Functions
         **********************************************************************/

        /// <summary>
        /// Sets the default values when adding a new row.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserAttributesDataSource_RowAdded(object sender, RowAddedEventArgs e)
        {
            if(mPopulating)
                return;

            // Fills the template row's defaults. The type defaults to StringCaption, a key of
            // mDataTypes, so it resolves in RowEndEdit.
            e.Row[AttributeNameColumnIndex] = StruCadSystemStrings.DefaultAttributeName;
            e.Row[AttributeTypeColumnIndex] = StruCadSystemStrings.StringCaption;

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Creates or renames the attribute definition in all models once a row is committed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserAttributesDataSource_RowEndEdit( object sender, RowEndEditEventArgs e )
        {
            // A null Tag means the user added the row and it has not yet been written to any
            // model.
            bool newType = (e.Row.Tag == null);
            List<StruWalkerModel> models = StruWalkerControl.StruWalkerDocument.Models.ToList();

            // With no models there is nowhere to store the definition, so the row is left as is.
            if(mPopulating || models.Count == 0)
                return;

            // An existing row whose name did not change needs no work. The flag is still reset so
            // a stale rejection does not affect the next edit.
            if(!newType && (string)e.Row[AttributeNameColumnIndex] == ((AttributeDefinition)e.Row.Tag).Name)
            {
                mCancelUpdate = false;
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            string attributeName = (string)e.Row[AttributeNameColumnIndex];
            // Resolved from the caption stored in the cell. A null result sends the row to the
            // drop-or-revert branch.
            Type attributeType = GetTypeFromString((string)e.Row[AttributeTypeColumnIndex]);
            
            // mCancelUpdate was set by CellDataUpdating when the typed name was already in use.
            if( !string.IsNullOrEmpty( attributeName ) &&
                attributeType != null && 
                !mCancelUpdate )
            {
                bool performUpdate = false;
                if ( newType)
                {
                    foreach(StruWalkerModel model in models)
                    {
                        // Every model gets its own definition, so Tag ends up holding the last
                        // model's one. The "EUA" prefix, for example "EUAWidth" for name "Width",
                        // lets PopulateUserAttributes list it later.
                        e.Row.Tag = model.AddUserAttributeDefinition( attributeName, attributeType );
                        ((AttributeDefinition)e.Row.Tag).Key = "EUA" + attributeName;
                    }

                    // The grid row is found by the data row's list index so its type cell can be
                    // locked, matching rows loaded by PopulateUserAttributes.
                    UltraGridRow row = mUserAttributesGrid.Rows.GetRowWithListIndex( e.Row.Index );
                    row.Cells[AttributeTypeColumnIndex].Activation = Activation.Disabled;
                    performUpdate = true;
                }
                else
                {
                    // rename att def
                    AttributeDefinition renamedAtt = (AttributeDefinition)e.Row.Tag;
                    if(renamedAtt.Name != attributeName)
                    {
                        foreach(StruWalkerModel model in models)
                        {
                            // Each model is searched by the old name, and models without that
                            // definition are skipped.
                            AttributeDefinition att = model.GetAttributeDefinitionByName(renamedAtt.Name);
                            if(att != null)
                                att.Name = attributeName;
                        }

                        performUpdate = true;
                    }
                }

                // Raised only when a definition was created or renamed.
                if(performUpdate && AttributeChangedEvent != null)
                    AttributeChangedEvent(this, new EventArgs());
            }
            else
            {
                // The flag is cleared here so the next edit is checked afresh. A rejected or
                // incomplete new row is dropped, and an existing row gets its name back.
                mCancelUpdate = false;
                // A rejected or incomplete new row would otherwise stay in the grid without any
                // model definition behind it.
                if(newType)
                    mUserAttributesDataSource.Rows.Remove(e.Row);
                else
                {
                    // The flag keeps the restoring assignment from running the handlers again.
                    mPopulating = true;
                    e.Row[AttributeNameColumnIndex] = ((AttributeDefinition)e.Row.Tag).Name;
                    mPopulating = false;
                }
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Prevents adding rows while no model is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserAttributesDataSource_RowAdding(object sender, RowAddingEventArgs e)
        {
            if(mPopulating)
                return;

            // Cancelling here stops the user from entering a row that RowEndEdit could not save.
            if(StruWalkerControl.StruWalkerDocument.Models.Count == 0)
                e.Cancel = true;
            
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Removes the deleted attribute definition from all models.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserAttributesDataSource_RowDeleted( object sender, Infragistics.Win.UltraWinDataSource.RowDeletedEventArgs e )
        {
            List<StruWalkerModel> models = StruWalkerControl.StruWalkerDocument.Models.ToList();

            if(mPopulating || models.Count == 0)
                return;

            // Rows without a definition were never committed, so they vanish without touching the
            // models or raising the event.
            AttributeDefinition def = e.Row.Tag as AttributeDefinition;

            if( def  != null )
            {
                // The definition object from Tag is passed to every model's delete.
                models.ForEach( model =>
                {
                    model.DeleteAttributeDefinition( def );
                });

                if(AttributeChangedEvent != null)
                    AttributeChangedEvent(this, new EventArgs());
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Rejects attribute names that are already in use.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserAttributesDataSource_CellDataUpdating( object sender, CellDataUpdatingEventArgs e )
        {
            List<StruWalkerModel> models = this.StruWalkerControl.StruWalkerDocument.Models.ToList();

            if(mPopulating || models.Count == 0)
                return;

            // make sure it is starting as a new attribute
            foreach(StruWalkerModel model in models)
            {
                // Only the name column is checked, and a match in any model is enough to reject
                // the value.
                if(e.Column.Index == AttributeNameColumnIndex &&
                    model.GetAttributeDefinitionByName(e.NewValue.ToString()) != null )
                {
                    mCancelUpdate = true;
                    break;
                }
            }
            
            if(mCancelUpdate)
            {
                // mCancelUpdate is left set here and is cleared later in RowEndEdit, which then
                // drops or reverts the row.
                ErrorHandler.Instance.ReportErrorMessageBoxNoLog(StruCadSystemStrings.NameSpecifiedinUseCaption, null, ErrorHandler.ErrorLevel.Medium);
                e.Cancel = true;
            }
        }

        #endregion //Event Handlers
    }

    #endregion //UserAttributesControl
}

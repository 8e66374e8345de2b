/*
 * Lets the user pair each fixed Advance Steel attribute with one of the given BIMReview attribute
 * names, then reads the pairs back as a dictionary. The list-taking constructor fills the combo
 * box column's choices. When the form loads, PopulateGrid adds a bold heading row with a hidden
 * dropdown for each group, followed by that group's attribute rows, each starting with an empty
 * choice. When shown with ShowDialog, the Continue button closes the form with OK, and the caller
 * then reads AsBrAttributeMap, which puts the fixed ID pairing first and then walks the grid rows
 * in order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BIMReviewAdvanceSteelAddin
{
    public partial class AttributeMapForm : Form
    {
        /// <summary>
        /// Builds the designer controls only, so the BIMReview combo column starts with no choices.
        /// </summary>
        public AttributeMapForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for AttributeMapForm when a list of unique attributeNames across all objects are given.
        /// </summary>
        /// <param name="uniqueAttributeNames"></param>
        public AttributeMapForm(List<String> uniqueAttributeNames) : this()
        {
            //populate the combobox options for BIMReview attributes.
            uniqueAttributeNames.ForEach((attribute) => 
            {
                // Chaining to this() runs InitializeComponent first, so the column exists here;
                // each name becomes one dropdown choice in every row's BIMReview cell.
                mBRAttributeColumn.Items.Add(attribute);
            });
        }

        /// <summary>
        /// The Attribute map field used to map attributes between models and summaries
        /// </summary>
        public Dictionary<String, String> AsBrAttributeMap
        {
            // A new dictionary is built on each read, so grid edits show up on the next read and
            // leave earlier results unchanged.
            get
            {
                // The ID pair goes in first; no grid row uses the text "Advance Steel ID", so it
                // cannot collide with a row key.
                Dictionary<String, String> attributeMap = new Dictionary<String, String>();
                // Mapping for the ID field between models and summaries is fixed.
                attributeMap.Add("Advance Steel ID", "ID");

                //Iterate over table, gathring mapping.
                foreach (DataGridViewRow row in mAttributeGridView.Rows)
                {
                    // Keys are column 0 texts and values are column 1 values, and the two heading
                    // rows are included too; with the 23 rows PopulateGrid adds, the map holds 24
                    // entries. Dictionary.Add throws ArgumentException on a duplicate key, so row
                    // texts must stay distinct from each other and from the ID key.
                    attributeMap.Add(row.Cells[0].Value.ToString(), row.Cells[1].Value.ToString());
                }
                return attributeMap;
            }
        }

        /// <summary>
        /// Populates the rows of the attribute grid
        /// </summary>
        private void PopulateGrid()
        {
            // Control.Invoke runs the delegate synchronously, so this heading row is added and
            // styled before the rows below it, keeping it at index 0.
            mAttributeGridView.Invoke((MethodInvoker)delegate ()
            {
                int categoryRowIndex =
                    mAttributeGridView.Rows.Add(new object[] { "Fabrication data", String.Empty });

                // The bold font marks the row as a group heading, and the DisplayStyle of Nothing
                // hides its dropdown.
                mAttributeGridView.Rows[categoryRowIndex].Cells[0].Style.Font =
                    new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

                ((DataGridViewComboBoxCell)mAttributeGridView.Rows[categoryRowIndex].Cells[1]).DisplayStyle =
                    DataGridViewComboBoxDisplayStyle.Nothing;
            });

            // These eleven fabrication rows take indices 1 to 11, each starting with String.Empty
            // in the BIMReview column until the user picks a name.
            mAttributeGridView.Rows.Add(new object[] { "Approval status code", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "Approval comment", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "Load number", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "Carrier", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "Shipped date", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "Delivery date", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "Fabrication station", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "Supplier", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "PO number", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "Requisition number", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "Heat number", String.Empty });

            mAttributeGridView.Invoke((MethodInvoker)delegate ()
            {
                // After the twelve rows above, this second heading lands at index 12 and is styled
                // the same way.
                int categoryRowIndex = mAttributeGridView.Rows.Add(new object[] { "User attributes", String.Empty });

                mAttributeGridView.Rows[categoryRowIndex].Cells[0].Style.Font =
                    new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

                ((DataGridViewComboBoxCell)mAttributeGridView.Rows[categoryRowIndex].Cells[1]).DisplayStyle =
                    DataGridViewComboBoxDisplayStyle.Nothing;
            });

            // The ten user attribute rows take indices 13 to 22.
            mAttributeGridView.Rows.Add(new object[] { "User attribute 1", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "User attribute 2", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "User attribute 3", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "User attribute 4", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "User attribute 5", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "User attribute 6", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "User attribute 7", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "User attribute 8", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "User attribute 9", String.Empty });
            mAttributeGridView.Rows.Add(new object[] { "User attribute 10", String.Empty });
        }

        /// <summary>
        /// base.OnLoad raises the Load event before the rows are added, so Load handlers see an
        /// empty grid.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.PopulateGrid();
        }
    }
}

/*
 * Shows a small dialog where the user names a new colour-by-attribute template and picks one
 * attribute from a list the caller supplies through AttributeList. OK checks both inputs, finds
 * the chosen attribute's data type in that list, raises CreateNewEvent with the trimmed name, the
 * attribute text and the type, then closes. Cancel raises CancelEvent instead. Cancelled stays
 * true unless OK gets through validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TALLENEX.Applications.StruWalker.Controls;

namespace TALLENEX.Applications.StruWalker.Forms
{
    public class NewColorAttributeSettingsForm : Form
    {
        private List<TALLENEX.Applications.StruWalker.Controls.AttributeDefinition> attributelist;
        /// <summary>
        /// Starts true, so closing the window by any route other than a valid OK leaves Cancelled
        /// true.
        /// </summary>
        private bool cancelled;

        private IContainer components;
        private TextBox TextName;
        private Label NameLabel;
        private Label label2;
        private ComboBox AttributeSelectionBox;
        private Button okbutton;
        private Button cancelbutton;
        private Label label1;
        private Label label3;
        private Label label4;
        private Label label5;

        public delegate void SaveDelegate(string name, string attribute, Type dataType);
        public event SaveDelegate CreateNewEvent;

        public delegate void CancelDelagate();
        public event CancelDelagate CancelEvent;        

        public NewColorAttributeSettingsForm()
        {
            InitializeComponent();
            this.cancelled = true;
        }

        /// <summary>
        /// Write-only. It replaces the combo items with each definition's Name, and duplicate names
        /// show twice. The value must not be null, since it is enumerated at once and later
        /// searched by OK.
        /// </summary>
        public List<TALLENEX.Applications.StruWalker.Controls.AttributeDefinition> AttributeList
        {
            set
            {
                this.attributelist = value;
                this.AttributeSelectionBox.Items.Clear();

                foreach (TALLENEX.Applications.StruWalker.Controls.AttributeDefinition definition in this.attributelist)
                {
                    this.AttributeSelectionBox.Items.Add(definition.Name);
                }

                this.AttributeSelectionBox.Sorted = true;
            }
        }

        public string TemplateName
        {
            get { return this.TextName.Text.Trim(); }
        }

        public string AttributeName
        {
            get { return this.AttributeSelectionBox.Text; }
        }

        public bool Cancelled
        {
            get { return cancelled; }
        } 

        private void okbutton_Click(object sender, EventArgs e)
        {
            // The trimmed length is checked, so "  ab " fails at 2 characters and "abc" passes.
            if (this.TextName.Text.Trim().Length < 3)
            {
                MessageBox.Show("Please enter a name longer than 3 characters long", "Invalid Name!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // This checks the combo's text rather than its selection, so a typed name not in the
            // list gets through and its lookup below finds nothing.
            if (this.AttributeSelectionBox.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please select an attribute", "Invalid Attribute", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }

            if (this.CreateNewEvent != null)
            {
                // Takes the first definition whose Name matches exactly; with no match, the data
                // type passed on is null.
                AttributeDefinition attribute = this.attributelist.Where(definition => definition.Name == this.AttributeSelectionBox.Text).FirstOrDefault();
                Type TDataType = attribute != null ? attribute.DataType : null;

                CreateNewEvent(this.TextName.Text.Trim(), this.AttributeSelectionBox.Text, TDataType);
            }

            this.cancelled = false;
            this.Close();
        }

        private void cancelbutton_Click(object sender, EventArgs e)
        {
            this.cancelled = true;
            if (this.CancelEvent != null)
            {
                this.CancelEvent();
            }

            this.Close();
        }

        private void AttributeSelectionBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fills in a default only while the name box is empty, so picking "Height" gives
            // "Height Template" without overwriting a typed name.
            if (this.TextName.Text == String.Empty)
            {
                this.TextName.Text = this.AttributeSelectionBox.Text + " Template";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TextName = new TextBox();
            this.NameLabel = new Label();
            this.label2 = new Label();
            this.AttributeSelectionBox = new ComboBox();
            this.okbutton = new Button();
            this.cancelbutton = new Button();
            this.label1 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.SuspendLayout();

            // TextName
            this.TextName.BorderStyle = BorderStyle.None;
            this.TextName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.TextName.Location = new Point(129, 30);
            this.TextName.MinimumSize = new Size(0, 20);
            this.TextName.Multiline = true;
            this.TextName.Name = "TextName";
            this.TextName.Size = new Size(232, 20);
            this.TextName.TabIndex = 15;

            // NameLabel
            this.NameLabel.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.NameLabel.Location = new Point(18, 32);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Padding = new Padding(10, 0, 0, 0);
            this.NameLabel.Size = new Size(102, 23);
            this.NameLabel.TabIndex = 14;
            this.NameLabel.Text = "Template Name";

            // label2
            this.label2.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(18, 68);
            this.label2.Name = "label2";
            this.label2.Padding = new Padding(10, 0, 0, 0);
            this.label2.Size = new Size(93, 23);
            this.label2.TabIndex = 13;
            this.label2.Text = "Attribute";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;

            // AttributeSelectionBox
            this.AttributeSelectionBox.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.AttributeSelectionBox.FormattingEnabled = true;
            this.AttributeSelectionBox.Location = new Point(129, 68);
            this.AttributeSelectionBox.Name = "AttributeSelectionBox";
            this.AttributeSelectionBox.Size = new Size(232, 23);
            this.AttributeSelectionBox.TabIndex = 12;
            this.AttributeSelectionBox.SelectedIndexChanged += new EventHandler(this.AttributeSelectionBox_SelectedIndexChanged);

            // okbutton
            this.okbutton.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.okbutton.Location = new Point(219, 116);
            this.okbutton.Name = "okbutton";
            this.okbutton.Size = new Size(75, 23);
            this.okbutton.TabIndex = 17;
            this.okbutton.Text = "OK";
            this.okbutton.UseVisualStyleBackColor = true;
            this.okbutton.Click += new EventHandler(this.okbutton_Click);

            // cancelbutton
            this.cancelbutton.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cancelbutton.Location = new Point(300, 116);
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Size = new Size(75, 23);
            this.cancelbutton.TabIndex = 18;
            this.cancelbutton.Text = "Cancel";
            this.cancelbutton.UseVisualStyleBackColor = true;
            this.cancelbutton.Click += new EventHandler(this.cancelbutton_Click);

            // label1
            this.label1.BorderStyle = BorderStyle.FixedSingle;
            this.label1.Location = new Point(12, 21);
            this.label1.Name = "label1";
            this.label1.Size = new Size(363, 40);
            this.label1.TabIndex = 19;

            // label3
            this.label3.BorderStyle = BorderStyle.FixedSingle;
            this.label3.Location = new Point(12, 60);
            this.label3.Name = "label3";
            this.label3.Size = new Size(363, 40);
            this.label3.TabIndex = 20;

            // label4
            this.label4.BorderStyle = BorderStyle.FixedSingle;
            this.label4.Location = new Point(12, 21);
            this.label4.Name = "label4";
            this.label4.Size = new Size(111, 40);
            this.label4.TabIndex = 21;

            // label5
            this.label5.BorderStyle = BorderStyle.FixedSingle;
            this.label5.Location = new Point(12, 60);
            this.label5.Name = "label5";
            this.label5.Size = new Size(111, 40);
            this.label5.TabIndex = 22;

            // NewColorAttributeSettingsForm
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(191, 219, 255);
            this.ClientSize = new Size(382, 142);
            this.Controls.Add(this.cancelbutton);
            this.Controls.Add(this.okbutton);
            this.Controls.Add(this.TextName);
            this.Controls.Add(this.AttributeSelectionBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewColorAttributeSettingsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Colour By Attribute Template";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Shows two WinForms legends for attribute display. The colour legend lists values, each with a
 * colour swatch and a tick box, and FindValue returns the colour and tick state of a value, so
 * drawing code can colour or hide items by their attribute. A gradient is shown as two entries,
 * blue for its minimum and red for its maximum. The label legend reports the value clicked in its
 * list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// The legend of colour by attribute: the attribute as title, then either its values with
    /// their colours (ticked by default) or the gradient's range.
    /// </summary>
    public class AttributeColorLegendList : UserControl
    {
        private readonly Label mTitle = new Label { Dock = DockStyle.Top, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        /// <summary>
        /// The image list holds one swatch per item, and each item points to its swatch by index.
        /// </summary>
        private readonly ListView mList = new ListView { Dock = DockStyle.Fill, View = View.List, CheckBoxes = true, SmallImageList = new ImageList() };
        /// <summary>
        /// Set only while Fill runs, so ItemChecked events raised while items are added are not
        /// reported as user changes.
        /// </summary>
        private bool mFilling;

        public AttributeColorLegendList()
        {
            // The Fill-docked list is added before the Top-docked title, so the title keeps the
            // top strip and the list fills the rest.
            Controls.Add(mList);
            Controls.Add(mTitle);
            mList.ItemChecked += (sender, e) =>
            {
                if (!mFilling)
                {
                    CheckChanged?.Invoke(this, EventArgs.Empty);
                }
            };
        }

        /// <summary>Raised when a value is ticked or unticked.</summary>
        public event EventHandler CheckChanged;

        public UnitsOfMeasurement Units { get; set; }

        public UnitsOfMass UnitsOfMass { get; set; }

        public int ImperialPrecision { get; set; }

        public string Title
        {
            get { return mTitle.Text; }
            set { mTitle.Text = value; }
        }

        public void Clear()
        {
            mList.Items.Clear();
            mList.SmallImageList.Images.Clear();
        }

        /// <summary>Shows the gradient's ends: blue for the minimum, red for the maximum.</summary>
        public void SetColorGradient(double min, double max, Type dataType)
        {
            // The raw min and max become Length or Mass values when dataType names those types, so
            // they are shown in the legend's units.
            Fill(new List<Pair<object, Color>>
            {
                new Pair<object, Color>(Format(min, dataType), Color.Blue),
                new Pair<object, Color>(Format(max, dataType), Color.Red)
            });
        }

        public void SetColors(List<Pair<object, Color>> colors)
        {
            Fill(colors);
        }

        private void Fill(List<Pair<object, Color>> colors)
        {
            mFilling = true;
            Clear();
            foreach (Pair<object, Color> pair in colors)
            {
                var swatch = new Bitmap(16, 16);
                using (Graphics graphics = Graphics.FromImage(swatch))
                {
                    graphics.Clear(pair.Second);
                }
                mList.SmallImageList.Images.Add(swatch);
                // Length and Mass values use the set units and precision; any other value uses
                // Convert.ToString.
                string text = pair.First is Length ? ((Length)pair.First).ToString(Units, ImperialPrecision)
                    : pair.First is Mass ? ((Mass)pair.First).ToString(UnitsOfMass) : Convert.ToString(pair.First);
                // Each item is ticked by default, and its Tag keeps the pair so FindValue can
                // compare the raw value.
                mList.Items.Add(new ListViewItem(text, mList.SmallImageList.Images.Count - 1) { Checked = true, Tag = pair });
            }
            mFilling = false;
        }

        /// <summary>Finds a listed value: its colour and whether it is ticked; false for a value not listed.</summary>
        public bool FindValue(object value, out Color color, out bool isChecked)
        {
            foreach (ListViewItem item in mList.Items)
            {
                var pair = (Pair<object, Color>)item.Tag;
                // The match uses Equals on the raw value, so a gradient matches only values equal
                // to its exact ends.
                if (Equals(pair.First, value))
                {
                    color = pair.Second;
                    isChecked = item.Checked;
                    return true;
                }
            }
            color = Color.Empty;
            isChecked = false;
            return false;
        }

        private object Format(double value, Type dataType)
        {
            if (dataType == typeof(Length))
            {
                return (Length)value;
            }
            if (dataType == typeof(Mass))
            {
                return (Mass)value;
            }
            return value;
        }
    }

    /// <summary>The legend of label by attribute: clicking a value reports it.</summary>
    public class AttributeLabelLegend : UserControl
    {
        private readonly ListBox mList = new ListBox { Dock = DockStyle.Fill };

        public delegate void AttributeLegendClickDelegate(object key);

        public AttributeLabelLegend()
        {
            Controls.Add(mList);
            mList.SelectedIndexChanged += (sender, e) =>
            {
                // A cleared selection gives null and is not reported.
                if (mList.SelectedItem != null)
                {
                    KeySelected?.Invoke(mList.SelectedItem);
                }
            };
        }

        public event AttributeLegendClickDelegate KeySelected;
    }
}

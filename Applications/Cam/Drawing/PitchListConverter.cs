/*
 * Lets a property grid show and edit a PitchList as text. The converter parses a string with the
 * PitchList constructor, passing the descriptor context. It writes a string with
 * PitchList.ToString, using the edited object as the units provider. The editor puts a text box,
 * filled through the converter, in the grid's drop-down and parses whatever the box holds once the
 * drop-down closes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Shows a <see cref="PitchList"/> in a property grid as "count@spacing" text in the units of
    /// the object being edited, and reads such text back.
    /// </summary>
    public class PitchListConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                return new PitchList(text, context);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            PitchList pitches = value as PitchList;
            if (destinationType == typeof(string) && pitches != null)
            {
                // The units provider is null when there is no context or when the edited object is
                // not an IUnitsProvider.
                return pitches.ToString(context == null ? null : context.Instance as IUnitsProvider);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Drop-down text editor for a <see cref="PitchList"/>: the list is typed as "count@spacing" items.
    /// </summary>
    public class PitchListEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            System.Windows.Forms.Design.IWindowsFormsEditorService service = provider == null ? null
                : (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
            if (service == null)
            {
                // Without the editor service, as happens outside a property grid, the value is
                // left as it was.
                return value;
            }
            PitchListConverter converter = new PitchListConverter();
            TextBox box = new TextBox { Text = (string)converter.ConvertTo(context, CultureInfo.CurrentCulture, value, typeof(string)) ?? string.Empty };
            box.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    service.CloseDropDown();
                }
            };
            // DropDownControl returns only when the drop-down closes, by Enter here or by the
            // grid, so the text is read after editing ends.
            service.DropDownControl(box);
            // The box text is parsed on every close, so even an unchanged text yields a new
            // PitchList.
            return converter.ConvertFrom(context, CultureInfo.CurrentCulture, box.Text);
        }
    }
}

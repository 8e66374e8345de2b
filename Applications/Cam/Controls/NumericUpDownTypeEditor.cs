using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace TALLENEX.Applications.Cam.Controls
{
	/// <summary>
	/// Drop-down spinner editor for properties that carry a MinMaxAttribute; without that attribute
	/// the value comes back untouched.
	/// </summary>
	public class NumericUpDownTypeEditor : UITypeEditor
	{
		/// <summary>
		/// Indicates whether the UITypeEditor provides a form-based (modal) dialog, 
		/// drop down dialog, or no UI dialog.
		/// </summary>
		/// <param name="context">A ITypeDescriptorContext that can be used to gain 
		/// additional context information.</param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context == null || context.Instance == null)
			{
				return base.GetEditStyle(context);
			}

			// Read-only properties get no drop-down, so the value cannot be changed through this
			// editor.
			return (context.PropertyDescriptor.IsReadOnly ? 
				UITypeEditorEditStyle.None : UITypeEditorEditStyle.DropDown);
		}

		/// <summary>
		/// Edits the specified object's value using the editor style indicated by the GetEditStyle method.
		/// </summary>
		/// <param name="context">A ITypeDescriptorContext that can be used to gain additional context information.</param>
		/// <param name="provider">An IServiceProvider that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Any failure, including a value Convert cannot handle, ends in returning the original
			// value, so the grid never sees an exception from this editor.
			try
			{
				if (context == null || context.Instance == null || provider == null)
				{
					return value;
				}

				IWindowsFormsEditorService edSvc = 
					(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (edSvc == null)
				{
					return value;
				}

				// The lookup on the descriptor returns null when the property has no
				// MinMaxAttribute, which skips editing.
				MinMaxAttribute attrMinMax = 
					(MinMaxAttribute)context.PropertyDescriptor.Attributes[typeof(MinMaxAttribute)];

				if (attrMinMax != null)
				{
					NumericUpDown ctlValueTaker = new NumericUpDown 
					{
						Size = new System.Drawing.Size(60, 120),
						Minimum = attrMinMax.Min,
						Maximum = attrMinMax.Max,
						Increment = attrMinMax.Increment,
						DecimalPlaces = attrMinMax.DecimalPlaces,
						Value = attrMinMax.PutInRange(value)
					};

					// Blocks until the drop-down closes, so the spinner's value read below is the
					// user's final choice.
					edSvc.DropDownControl(ctlValueTaker);
					context.OnComponentChanged();
					// The spinner holds a decimal; converting back to the property's own type lets
					// an int property receive an int.
					return (Convert.ChangeType(ctlValueTaker.Value, context.PropertyDescriptor.PropertyType));
				}
			}
			catch
			{//ignore error just return original value
			}

			return value;
		}
	}
}

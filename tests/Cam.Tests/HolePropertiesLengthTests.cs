/*
 * Builds the container on a bare form, loads the sample beam, selects its first hole and, with
 * imperial units already set, opens the hole properties through the view's private toolbar
 * handler. It then replays what the property grid does when a foot-and-inch text is typed into the
 * Position X row, confirms with OK, and expects a hole at 304.8. Get and Invoke reach private
 * fields and methods by name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.Cam;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Shared.Utility;
using Xunit;

namespace Cam.Tests
{
	/// <summary>A length typed into the hole properties panel (C10), below the licence-checked form.</summary>
	public class HolePropertiesLengthTests
	{
		[Fact]
		public void C10_HolePropertiesTakeATypedLengthInTheShownUnits()
		{
			using (var host = new Form { Size = new Size(1200, 800) })
			{
				var container = new CamContainerControl { Dock = DockStyle.Fill };
				host.Controls.Add(container);
				host.Show();
				CamControl view = container.CamControl;
				view.LoadCamFile(CamJobTests.Sample);
				HoleView hole = view.PieceView.Holes.First();
				hole.Selected = true;
				container.Units = UnitsOfMeasurement.Imperial; // already on when the properties open
				var manager = Get<UltraToolbarsManager>(view, "mToolbarsManager");
				Invoke(view, "ToolbarsManager_ToolClick", manager, new ToolClickEventArgs(manager.Tools["HoleProperties"], null));

				// What the property grid does with the text typed into the Position X row.
				var grid = Get<PropertyGrid>(view.HoleEditControl, "mPropertyGrid");
				GridItem row = grid.EnumerateAllItems().First(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == "PositionX");
				var context = (ITypeDescriptorContext)row;
				object old = row.Value;
				// The row's converter parses the text with the current culture, as the grid would,
				// and the descriptor stores the result on the edited object.
				row.PropertyDescriptor.SetValue(context.Instance, row.PropertyDescriptor.Converter.ConvertFrom(context, CultureInfo.CurrentCulture, "1'-0\""));
				// The change event is raised by hand with the old value, as the grid does after an
				// edit.
				Invoke(grid, "OnPropertyValueChanged", new PropertyValueChangedEventArgs(row, old));
				Invoke(view.HoleEditControl, "ClickOKButton", null, EventArgs.Empty);

				// 1'-0" is 12 inches x 25.4 = 304.8 mm; any hole at that X within 0.01 passes.
				Assert.Contains(view.PieceView.Holes, h => Math.Abs(h.Position.X - 304.8) < 0.01);
			}
		}

		private static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static void Invoke(object owner, string name, params object[] args)
		{
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
		}
	}
}

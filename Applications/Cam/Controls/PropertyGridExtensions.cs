/*
 * Lists every row of a property grid. It first climbs from the selected row up to the root, then
 * walks each row's children depth first, yielding a parent before its children. When nothing is
 * selected, nothing is yielded.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace TALLENEX.Applications.Cam.Controls
{
	public static class PropertyGridExtensions
	{
		public static IEnumerable<GridItem> EnumerateAllItems(this PropertyGrid grid)
		{
			if (grid != null)
			{
				var item = grid.SelectedGridItem;
				while (item != null && item.Parent != null)
					item = item.Parent;
				foreach (var childItem in item.EnumerateAllItems())
					yield return childItem;
			}
		}

		public static IEnumerable<GridItem> EnumerateAllItems(this GridItem item)
		{
			if (item != null)
			{
				yield return item;
				foreach (GridItem g in item.GridItems)
					foreach (var i in g.EnumerateAllItems())
						yield return i;
			}
		}
	}
}

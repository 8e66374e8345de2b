using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinDock;
using System.Collections.Generic;
using System.Linq;

namespace TALLENEX.Applications.StruWalker.Common
{
	/// <summary>
	/// This class contains a collection of methods to perform complex operations requested by the StruWalker object model.
	/// </summary>
	public class StruWalkerBusinessLogic
	{
		/// <summary>
		/// Defaults used only when the docked control has no minimum size of its own.
		/// </summary>
		static readonly int DockPaneMinimumWidth = 300;
		static readonly int DockPaneMinimumHeight = 250;

		/// <summary>
		/// This method ensures that a control is attached to a dock area if the area already exists. If the area exists, it will dock the pane to that area, otherwise it will create
		/// the new area and set the properties likewise. This method will also make sure that the minimum size constraints are respected as to ensure that contents of created controls
		/// will have a consistent initial state regardless of the consumer.
		/// </summary>
		/// <param name="control">The control that will be docked in the area</param>
		/// <param name="dockArea">The DockAreaPane object that will represent the visual indicator of the screen space used by the docked control</param>
		/// <param name="paneKey">The unique identifier for the dock area pane</param>
		/// <param name="paneCaption">The user-visible text that appears in the screen space used by the docked control</param>
		/// <param name="iconKey">The tab image associated with the control that is returned for quick identification of the user content</param>
		public static void DockRuntimeControl(Control control, DockAreaPane dockArea, string paneKey, string paneCaption, string iconKey)
		{
			// A null control or dock area is ignored silently, so nothing is docked and no pane is
			// created.
			if (control == null || dockArea == null)
			{
				return;
			}
			//See if the pane already exists in this dock area
			if (!dockArea.Panes.Exists(paneKey))
			{
				// A new pane is built only when paneKey is absent from this area, so caption and
				// sizes are set only once per key.
				DockableControlPane pane = new DockableControlPane(paneKey, paneCaption, control);
				control.Dock = DockStyle.Fill;
				//Setting the minimum size on the control pane is dependent on whether the attached control has a minimum size or not
				if (control.MinimumSize.IsEmpty)
				{
					//This means that the attached control does not have a set minimum size, so set to 300x250
					pane.MinimumSize = new Size(DockPaneMinimumWidth, DockPaneMinimumHeight);
					// The whole dock area is resized to the pane minimum every time a new pane is
					// added, even when it already holds other panes.
					dockArea.Size = new Size(DockPaneMinimumWidth, DockPaneMinimumHeight);
					control.Size = new Size(DockPaneMinimumWidth, DockPaneMinimumHeight);
				}
				else
				{
					//This control has a minimum size that is set, use that as the basis for the control pane and dock area
					pane.MinimumSize = control.MinimumSize;
					dockArea.Size = control.MinimumSize;
					control.Size = control.MinimumSize;
				}
				dockArea.Panes.Add(pane);
			}
			else
			{
				//If the existing pane has no control, glue the contents to it
				DockableControlPane pane = dockArea.Panes[paneKey] as DockableControlPane;
				// If the existing pane already holds a control, or is not a DockableControlPane,
				// the passed control is not docked anywhere.
				if (pane != null && pane.Control == null)
				{
					pane.Control = control;
				}
			}
		}

		/// <summary>
		/// This method will remove the specified control pane from the docked area identified by the dockArea parameter
		/// </summary>
		/// <param name="dockArea">The DockAreaPane object that will represent the visual indicator of the screen space used by the docked control</param>
		/// <param name="paneKey">The unique identifier for the dock area pane</param>
		public static void UndockRuntimeControl(ref DockAreaPane dockArea, string paneKey)
		{
			// There is no null guard here, unlike DockRuntimeControl. The pane is removed through
			// the manager's collection, but only when its key belongs to this area.
			if (dockArea.Panes.Exists(paneKey))
			{
				dockArea.Manager.ControlPanes.Remove(paneKey);
			}
		}
		
		/// <summary>
		/// This method will perform a lookup of an existing dock area and create it if it does not exist yet
		/// </summary>
		/// <param name="dockManager">The dock manager that owns the dock areas</param>
		/// <param name="areaKey">The unique identifier for the dock area</param>
		/// <param name="dockLocation">The location of a newly created dock area</param>
		/// <param name="size">The size of a newly created dock area</param>
		/// <param name="location">The floating location of a newly created floating dock area</param>
		/// <returns>The existing or newly created dock area</returns>
		public static DockAreaPane CreateDockAreaPane(UltraDockManager dockManager, string areaKey, DockedLocation dockLocation, Size size, Point location)
		{
			//Lookup
			if (!dockManager.DockAreas.Exists(areaKey))
			{
				//Create the new dock area
				DockAreaPane newDockArea = new DockAreaPane(dockLocation, areaKey);
				// Size, docked location and floating location apply only to a new area. An
				// existing area under areaKey is returned unchanged.
				newDockArea.Size = size;
				// The location parameter is ignored for every docked location except Floating.
				if (dockLocation == DockedLocation.Floating)
				{
					newDockArea.FloatingLocation = location;
				}
				// Tab groups let several panes that share this area show as tabs.
				newDockArea.ChildPaneStyle = ChildPaneStyle.TabGroup;
				dockManager.DockAreas.Add(newDockArea);
				return newDockArea;
			}
			else
			{
				//Return it
				return dockManager.DockAreas[areaKey];
			}
		}

		/// <summary>
		/// This method will return the first dock area at the given docked location, or null if there is none
		/// </summary>
		/// <param name="dockManager">The dock manager that owns the dock areas</param>
		/// <param name="dockLocation">The docked location to look for</param>
		/// <returns>The matching dock area, or null</returns>
		public static DockAreaPane FindExistingDockArea(UltraDockManager dockManager, DockedLocation dockLocation)
		{
			// Several areas can share a docked location; the first in DockAreas order wins.
			foreach (DockAreaPane pane in dockManager.DockAreas)
			{
				if (pane.DockedLocation == dockLocation)
				{
					return pane;
				}
			}
			return null;
		}
	}
}

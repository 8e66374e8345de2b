/*
 * Declares, in one part of ClashToolControl, the fixed string keys for its clash-job,
 * selection-group, clash-result and filter columns, plus a property-grid tool key, a filter file
 * version byte and a two-value display-mode enum. All keys are static readonly strings, so every
 * instance shares one copy and a key changes in one place. Their values are all distinct from one
 * another.
 */
#region Using directives

using System;

using System.Xml.XPath;
using System.Xml.Serialization;

using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;

using TALLENEX.Applications.StruWalker.Controls.Clash;

#endregion // Using directives

namespace TALLENEX.Applications.StruWalker.Controls
{
	public partial class ClashToolControl : BaseToolControl
	{
		#region Referenced key constants for subcontrols (quashes the magic string hell for this class)

		#region Tiles

		/// <summary>
		/// Clash-job columns; the values are the literal keys, so code that looks up a column must
		/// use these exact strings.
		/// </summary>
		static private readonly string ClashJobNameColumnKey = "ClashJobName";
		static private readonly string ClashJobTotalColumnKey = "ClashJobTotal";
		/// <summary>
		/// The key's value is "ClashJobWarning", not the field name, so match on the value when
		/// searching for it.
		/// </summary>
		static private readonly string ClashJobResultWarningColumnKey = "ClashJobWarning";
		static private readonly string ClashJobStatusColumnKey = "ClashJobStatus";
		static private readonly string ClashJobIdentifierColumnKey = "ClashJobIdentifier";

		/// <summary>
		/// Selection-group columns; each value here differs from every other key in this class, so
		/// no two columns resolve to the same key.
		/// </summary>
		static private readonly string SelectionGroupModelColumnKey = "SelectionGroupModel";
		static private readonly string SelectionGroupSelectionColumnKey = "SelectionGroupSelection";
		static private readonly string SelectionGroupValueColumnKey = "SelectionGroupValue";
		static private readonly string SelectionGroupIdentifierColumnKey = "SelectionGroupIdentifier";
		static private readonly string SelectionGroupSelfClashColumnKey = "SelectionGroupSelfClash";

		/// <summary>
		/// Clash-result text columns; most values end in "Text" while the fields add a
		/// "ClashResult" prefix, so the field name is not the key.
		/// </summary>
		static private readonly string ClashResultReferenceTextColumnKey = "ReferenceText";
		static private readonly string ClashResultParentJobTextColumnKey = "ParentJobText";		
		static private readonly string ClashResultObjectATextColumnKey = "ObjectAText";
		static private readonly string ClashResultObjectBTextColumnKey = "ObjectBText";
		static private readonly string ClashResultTypeTextColumnKey = "TypeText";
		static private readonly string ClashResultStatusTextColumnKey = "StatusText";
		static private readonly string ClashResultAssignedToColumnKey = "AssignedTo";
		static private readonly string ClashResultVisibleTextColumnKey = "VisibleText";
		static private readonly string ClashResultViewpointTextColumnKey = "ViewpointText";
		static private readonly string ClashResultLocationTextColumnKey = "LocationText";
		static private readonly string ClashResultNotesColumnKey = "Notes";

		#endregion // Tiles

		// Keys for property grids
		static private readonly string StatusToolKey = "StatusKey";

		// This key is used to store identifiers in a 
		// datatable behind the scenes to make it easy to
		// reference objects, without storing them as rows in a table
		static private readonly string ClashResultReferenceColumnKey = "Reference";
		/// <summary>
		/// Unlike "ViewpointText" above, this key holds an identifier rather than display text, so
		/// the two must stay separate.
		/// </summary>
		static private readonly string ClashResultViewpointIdentifierColumnKey = "ViewpointIdentifier";

		/// <summary>
		/// Filter columns use short values such as "Value" and "Attribute", which are distinct from
		/// every other key here.
		/// </summary>
		static private readonly string FilterAttributeColumnKey = "Attribute";
		static private readonly string FilterConditionColumnKey = "Condition";
		static private readonly string FilterValueColumnKey = "Value";

		static private readonly string FilterIdentifierColumnKey = "FilterIdentifier";

		#endregion // Referenced key constants for subcontrols (quashes the magic string hell for this class)

		#region Keys for settings objects

		/// <summary>
		/// Held as a byte, so the version number can only range from 0 to 255.
		/// </summary>
		static private readonly byte CurrentFilterFileVersion = (byte)1;

		#endregion // Keys for settings objects

		#region public enum TileControlMode

		/// <summary>
		/// Explicit values fix the underlying integers, so reordering the members doesn't change
		/// what Panel (0) and Tree (1) convert to.
		/// </summary>
		public enum TileControlMode
		{
			Panel = 0,
			Tree = 1
		}

		#endregion // public enum TileControlMode
    }
}

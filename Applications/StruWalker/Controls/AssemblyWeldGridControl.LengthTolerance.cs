/*
 * Holds the shared length tolerance that the weld path filter uses when deciding whether a typed
 * length equals a cell length.
 */
using TALLENEX.Shared.StruCad;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using System.Windows.Forms;


using Infragistics.Win.UltraWinTree;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls
{
	public partial class AssemblyWeldGridControl : ACGridOptionsControl
	{
		/// <summary>
		/// Read by the LengthComparer instances built for the Equals and DoesNotEqual length
		/// filters.
		/// </summary>
		internal readonly static Length LengthEqualityTolerance = 0.01;
	}
}

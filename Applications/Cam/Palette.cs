/*
 * Holds the colours used to draw pieces and their features, each as a Color for pens paired with a
 * Brush of the same colour for fills. Every getter returns a shared system colour or system brush,
 * so callers should not dispose the brushes.
 */
using System.Drawing;

namespace TALLENEX.Applications.Cam
{
	public class Palette
	{
		/// <summary>
		/// Black is used by Selectable, Scribe and PieceEdge alike; each is a separate pair, so
		/// changing one leaves the others as they are.
		/// </summary>
		static internal Color Selectable
		{
			get
			{
				return Color.Black;
			}
		}
		/// <summary>
		/// Keep each Brush the same colour as its Color so outlines and fills match.
		/// </summary>
		static internal Brush SelectableBrush
		{
			get
			{
				return Brushes.Black;
			}
		}
		static internal Color SelectableCopeLabel
		{
			get
			{
				return Color.DarkBlue;
			}
		}
		static internal Brush SelectableBrushCopeLabel
		{
			get
			{
				return Brushes.DarkBlue;
			}
		}
		static internal Color SelectableRearFace
		{
			get
			{
				return Color.Gray;
			}
		}
		static internal Brush SelectableRearFaceBrush
		{
			get
			{
				return Brushes.Gray;
			}
		}
		/// <summary>
		/// LightGray is lighter than the Gray used for the rear face, so unselectable items fade
		/// further back.
		/// </summary>
		static internal Color NotSelectable
		{
			get
			{
				return Color.LightGray;
			}
		}
		static internal Brush NotSelectableBrush
		{
			get
			{
				return Brushes.LightGray;
			}
		}
		static internal Color Selected
		{
			get
			{
				return Color.Blue;
			}
		}
		static internal Brush SelectedBrush
		{
			get
			{
				return Brushes.Blue;
			}
		}
		/// <summary>
		/// DodgerBlue is lighter than the Blue used for Selected, so partial and full selection
		/// stay apart.
		/// </summary>
		static internal Color PartialSelected
		{
			get
			{
				return Color.DodgerBlue;
			}
		}
		static internal Brush PartialSelectedBrush
		{
			get
			{
				return Brushes.DodgerBlue;
			}
		}
		/// <summary>
		/// Crimson stands apart from all the blues used for selection.
		/// </summary>
		static internal Color HiLighted
		{
			get
			{
				return Color.Crimson;
			}
		}
		static internal Brush HiLightedBrush
		{
			get
			{
				return Brushes.Crimson;
			}
		}
		static internal Color Scribe
		{
			get
			{
				return Color.Black;
			}
		}
		static internal Brush ScribeBrush
		{
			get
			{
				return Brushes.Black;
			}
		}
		/// <summary>
		/// Fill and edge of removed material are separate pairs, so the fill can change without
		/// changing the outline.
		/// </summary>
		static internal Color RemovedMaterialFill
		{
			get
			{
				return Color.MintCream;
			}
		}
		static internal Brush RemovedMaterialFillBrush
		{
			get
			{
				return Brushes.MintCream;
			}
		}
		static internal Color RemovedMaterialEdges
		{
			get
			{
				return Color.Aquamarine;
			}
		}
		static internal Brush RemovedMaterialEdgesBrush
		{
			get
			{
				return Brushes.Aquamarine;
			}
		}
		static internal Color PieceFill
		{
			get
			{
				return Color.WhiteSmoke;
			}
		}
		static internal Brush PieceFillBrush
		{
			get
			{
				return Brushes.WhiteSmoke;
			}
		}
		static internal Color PieceEdge
		{
			get
			{
				return Color.Black;
			}
		}
		static internal Brush PieceEdgeBrush
		{
			get
			{
				return Brushes.Black;
			}
		}
		/// <summary>
		/// Bevelled edges use RoyalBlue instead of the black PieceEdge; the bevel itself uses
		/// PowderBlue.
		/// </summary>
		static internal Color PieceEdgeBevelled
		{
			get
			{
				return Color.RoyalBlue;
			}
		}
		static internal Brush PieceEdgeBevelledBrush
		{
			get
			{
				return Brushes.RoyalBlue;
			}
		}
		static internal Color Bevel
		{
			get
			{
				return Color.PowderBlue;
			}
		}
		static internal Brush BevelBrush
		{
			get
			{
				return Brushes.PowderBlue;
			}
		}
	}
}

/*
 * Hole kinds with explicit codes 0 to 9, so each code keeps its value if members are reordered.
 */
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Applications.Cam.Controls;
using System.ComponentModel;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
	/// The possible hole types.
	/// </summary>
	public enum HoleType
   {
      /// <summary>
      /// Unknown (0) carries Browsable(false), which marks it as not for display.
      /// </summary>
      [Browsable(false)]
      Unknown      = 0,
      Regular      = 1,
	  CounterSunk  = 2,
	  PopMark      = 3,
	  Slot         = 4,
	  SquareSlot  = 5,
	  Square      = 6,
	  LeftThreaded = 7,
	  RightThreaded = 8,
	  BlindHole     = 9
   }
}

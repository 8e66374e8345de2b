/*
 * Declares BuildDeprecatedLibrary on the partial CopeLibrary with an empty body, so calling it
 * registers nothing.
 */
using TALLENEX.Shared;
using TALLENEX.Shared.Controls;
using System.Windows.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using System.Drawing.Drawing2D;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        private void BuildDeprecatedLibrary()
        {
        }
    }
}

/*
 * Maps a cope side to the one-letter side code used in a macro; any side other than left, right or
 * bottom gets no code.
 */
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam
{
    public class FeniceUtil
    {
        public static string GetMacroSideCode(CopeSide copeSide)
        {
            // Stays empty for unmatched sides, so callers get an empty string, not an exception.
            string macroSide = string.Empty;
            switch (copeSide)
            {
                case  CopeSide.Left:
                    macroSide = "I";
                    break;
                case CopeSide.Right:
                    macroSide = "F";
                    break;
                case CopeSide.Bot:
                    macroSide = "M";
                    break;
                default:
                    break;
            }
            return macroSide;
        }
    } // FeniceUtil
}

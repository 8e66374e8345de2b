using System;
using System.Collections.Generic;
using System.Globalization;

namespace TALLENEX.Applications.Cam
{

    /// <summary>
    /// Container for a cope comment line. A collection of which are written to the dstv header comment block
    /// This records the variables/name for the cope.
    /// This prevents the cope from being re-edited should the cope library change
    /// </summary>
    public class CopeCommentLine
    {
        /// <summary>
        /// Set by the constructors. It is false when the side is unknown, the pattern ID is not in
        /// the library, or the text did not parse.
        /// </summary>
        internal bool Valid { get; set; }

        /// <summary>
        /// Format version of the comment block. (The version for the whole comment block)
        /// (The version before version numbering was introduced is zero)
        /// </summary>
        internal int Version { get; set; }

        /// <summary>
        /// CopeSide for the cope being commented
        /// </summary>
        internal CopeSide CopeSide { get; set; }

        /// <summary>
        /// CopePatternID for the cope being commented
        /// </summary>
        internal string CopePatternID { get; set; }

        /// <summary>
        /// A list of variable name-value pairs for the cope being commented
        /// </summary>
        internal List<Tuple<string, double>> CopeVariables { get; set; }

        /// <summary>
        /// Creates a comment lind from a dstv comment block line
        /// </summary>
        /// <param name="commentLine"></param>
        public CopeCommentLine(int commentBlockVersion, string commentLine)
        {
            Version = commentBlockVersion;
            // Side, pattern and variables stay unset when parsing fails.
            Valid = FromCommentString(commentLine);
        }

        /// <summary>
        /// Creates a comment line from the passed cope parameters
        /// </summary>
        /// <param name="side"></param>
        /// <param name="copePatternID"></param>
        /// <param name="copeVars"></param>
        public CopeCommentLine(int commentBlockVersion, CopeSide copeSide, string copePatternID, List<Tuple<string, double>> copeVars)
        {
            Version = commentBlockVersion;
            CopeSide = copeSide;
            CopePatternID = copePatternID;
            CopeVariables = copeVars;
            // Both the side and the pattern ID must be valid. The variables are not checked on
            // this path.
            Valid = (CopeSide != CopeSide.Unknown);
            Valid &= CopeLibrary.IsValidCopePatternID(CopePatternID);
        }

        /// <summary>
        /// Parses the comment-line string, returns true if it was successful
        /// (copeSide, copePatternID and copeVars will be overwritten to contain the values read from the string - much like TryParse)
        /// </summary>
        /// <param name="line"></param>
        /// <param name="copeSide"></param>
        /// <param name="copePatternID"></param>
        /// <param name="copeVars"></param>
        /// <returns></returns>
        private bool FromCommentString(string commentLine)
        {
            bool gotCommentLine = false;
            // Only version 0 has a reader. Any other version returns false and leaves the fields
            // unset.
            if (Version == 0)
            {
                gotCommentLine = FromCommentString_Version0(commentLine);
            }
            return gotCommentLine;
        }

        /// <summary>
        /// Writes the component values into a comment-line string
        /// </summary>
        /// <param name="side"></param>
        /// <param name="copePatternID"></param>
        /// <param name="copeVars"></param>
        /// <returns></returns>
        internal string ToCommentString()
        {
            string commentLine = "";
            // Only version 0 has a writer. Any other version produces an empty string.
            if (Version == 0)
            {
                commentLine = ToCommentString_Version0();
            }
            return commentLine;

        }



        private bool FromCommentString_Version0(string commentLine)
        {
            bool gotCommentLine = false;
            // Gotta have at least 'C|%s|x' where x is at least one char name, then 1 letter variable name and at least one numerical character
            if ((commentLine != null) && (commentLine.Length > 4))
            {
                // Skip over the c| on the front
                commentLine = commentLine.Remove(0, 3);
                // A trailing '|' gives an empty last element. For "Left|P1|a=2|" the parts are
                // "Left", "P1", "a=2" and "". The empty part has no '=', so it is skipped below.
                string[] dividedComponents = commentLine.Split('|');
                if (dividedComponents.Length >= 2)
                {
                    CopeSide commandSide;
                    string copePatternID;
                    List<Tuple<string, double>> copeVars = new List<Tuple<string, double>>();
                    // Get values which we want to assign directly
                    copePatternID = dividedComponents[1];
                    gotCommentLine = CopeLibrary.IsValidCopePatternID(copePatternID);
                    // Enum.TryParse also accepts the numeric form of a side.
                    gotCommentLine &= Enum.TryParse(dividedComponents[0], out commandSide);
                    for (int i = 2; i < dividedComponents.Length; ++i)
                    {
                        string[] copeVarBits = dividedComponents[i].Split('=');
                        // A part without exactly one '=' is skipped silently and does not make the
                        // line invalid.
                        if (copeVarBits.Length == 2)
                        {
                            string copeVarName = copeVarBits[0];
                            // Validate variable name is a-zA-Z (and is therefore safe for script use)
                            gotCommentLine &= CopeLibrary.IsValidVarName(copeVarName);
                            double copeValue;
                            // Values are written with the invariant culture. Lines written with
                            // the current culture are still read by the second attempt.
                            gotCommentLine &= Double.TryParse(copeVarBits[1], NumberStyles.Float, CultureInfo.InvariantCulture, out copeValue)
                                || Double.TryParse(copeVarBits[1], out copeValue);
                            // After the first failure no more variables are added, and the whole
                            // line is rejected.
                            if (gotCommentLine)
                            {
                                copeVars.Add(new Tuple<string, double>(copeVarName, copeValue));
                            }
                        }
                    }
                    // We only assign to the passed values if we were successful 
                    // We don't want to risk a partial/corrupt parsing messing up the cope we are writing comment lines for
                    if (gotCommentLine)
                    {
                        CopeSide = commandSide;
                        CopePatternID = copePatternID;
                        CopeVariables = copeVars;
                    }
                }
            }
            return gotCommentLine;
        }

        internal string ToCommentString_Version0()
        {
            // The side is written by enum name, which Enum.TryParse reads back.
            string commentLine = CopeSide + "|";
            commentLine += CopePatternID + "|";
            // A null variable list throws here. The list-based constructor stores whatever it is
            // given.
            foreach (Tuple<string, double> copeVar in CopeVariables)
            {
                // Each pair ends with '|', which gives the trailing empty part the reader skips.
                commentLine += copeVar.Item1 + "=" + copeVar.Item2.ToString(CultureInfo.InvariantCulture) + "|";
            }
            return commentLine;
        }
    }
}

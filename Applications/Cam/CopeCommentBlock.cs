using System;
using System.Collections.Generic;
using System.Linq;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Container for the comment block section of the dstv text file
    /// This block stores the names/variables of the cope as they were when the cope was machined.
    /// This prevents the cope from being re-edited should the cope library change
    /// The block contains a collection of parsed comment lines
    /// </summary>
    public class CopeCommentBlock
    {
        /// <summary>
        /// Version 0 means the block has no version number. The write path below always emits the
        /// version 0 begin and end markers.
        /// </summary>
        static public int ms_CurrentVersion = 0;
        static private string ms_BeginTokenPreVersionNumbers = "STRUMIS_BEGIN_CUTS";
        static private string ms_EndTokenPreVersionNumbers = "STRUMIS_END_CUTS";
        static private string ms_BeginToken = "STRUMIS_BEGIN_CUT_TYPES";
        static private string ms_EndToken = "STRUMIS_END_CUT_TYPES";

        /// <summary>
        /// Stays false unless a begin token is found, so a header with no cut block reports
        /// invalid.
        /// </summary>
        private bool mValid;
        /// <summary>
        /// The header constructor only overwrites this when it meets a begin token.
        /// </summary>
        private int mVersion = ms_CurrentVersion;
        private List<CopeCommentLine> mParsedCommentLines;

        /// <summary>
        /// Constructor builds comment block from a single cope of specified version
        /// (The constructor could just take a cope and version but we need to leave the constructor taking a newer
        ///  comment block version to parse and decide on what version to process)
        /// </summary>
        public CopeCommentBlock(int version, Cope cope)
        {
            mValid = true;
            mVersion = version;
            mParsedCommentLines = new List<CopeCommentLine>() ;

            // Version 0 records only the left and right sides. Later versions walk every side.
            CopeSide[] sides = (mVersion == 0) ? Cope.LeftRightSides : Cope.AllSides;
            foreach (CopeSide side in sides)
            {
                List<CopeParameters> sideCopeList = cope.GetSideParameters(side).CopeParameters;
                foreach (CopeParameters copeParams in sideCopeList)
                {
                    // We don't write read only cope comments
                    if (!copeParams.Pattern.HasFlag(CopePattern.Flags.ReadOnly))
                    {
                        // Names and values are copied into tuples so the line keeps the values as
                        // they are now, even if the cope changes later.
                        List<Tuple<string, double>> copeVars = new List<Tuple<string, double>>();
                        foreach (CopeVariable copeVar in copeParams.Variables.Values)
                        {
                            copeVars.Add(new Tuple<string, double>(copeVar.Name, copeVar.Value));
                        }

                        CopeCommentLine commentLine = new CopeCommentLine(mVersion, side, copeParams.Pattern.ID, copeVars);
                        // Carry through valid state from the cope line comment itself (could fail on unknown side)
                        mValid &= commentLine.Valid;
                        // Add the comment line regardless of whether we sucessfully parsed it
                        mParsedCommentLines.Add(commentLine);
                    }
                }
            }
        }

        /// <summary>
        /// Constructor builds parsed comment lines from a collection of comment header lines.
        /// </summary>
        /// <param name="headerComments"></param>
        public CopeCommentBlock(List<string> headerComments)
        {
            // Comment block needs to be created even if parsing fails. (invalid flag indicates the comment block contains issues)
            mParsedCommentLines = new List<CopeCommentLine>();

            // A null list leaves an empty, invalid block rather than throwing.
            if (headerComments != null)
            {
                bool gotCommentBlock = false;
                // This works as a small state machine. Lines are skipped until a begin token, then
                // parsed until the end token that matches the version.
                foreach (string headerCommentLine in headerComments)
                {
                    if (!gotCommentBlock)
                    {
                        // The pre-version token is tested first. It is not a substring of the
                        // versioned token, so the order only matters for a line holding both.
                        if (headerCommentLine.Contains(ms_BeginTokenPreVersionNumbers))
                        {
                            // Pre version checking always uses version 0
                            mVersion = 0;
                            gotCommentBlock = true;
                            // Assume valid so we don't fail when reading the block start indicator (or there are no other comment lines)
                            mValid = true;
                        }
                        else if (headerCommentLine.Contains(ms_BeginToken))
                        {
                            // Returns -1 when no number follows "V". Such a line is not treated as
                            // a block start, and scanning goes on.
                            mVersion = ParseBeginLineToReadVersionNumber(headerCommentLine);
                            if (mVersion != -1)
                            {
                                gotCommentBlock = true;
                                // Assume valid so we don't fail when reading the block start indicator (or there are no other comment lines)
                                mValid = true;
                            }
                        }
                    }
                    else
                    {
                        // Each end token is accepted only for its own version. A version 0 block
                        // ends only on the pre-version end token.
                        if ( (mVersion == 0 && headerCommentLine.Contains(ms_EndTokenPreVersionNumbers))
                          || (mVersion == 1 && headerCommentLine.Contains(ms_EndToken)) )
                        {
                            // Only the first block in the header is read. Any lines after its end
                            // token are ignored.
                            break;
                        }
                        else
                        {
                            // Parse line and add regardless of its validity
                            CopeCommentLine commentLine = new CopeCommentLine(mVersion, headerCommentLine);
                            // Invalid lines are kept so the caller can still see what was read.
                            mParsedCommentLines.Add(commentLine);
                            // Carry through valid state from the cope line comment itself 
                            mValid &= commentLine.Valid;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flags whether the comment block was filled in correctly
        /// </summary>
        internal bool Valid
        {
            // True only if a begin token was found and every parsed or built line was valid.
            get { return mValid; }
        }

        /// <summary>
        /// Access the file format version for the current comment block.
        /// (0 is the version before version numbering was introduced)
        /// </summary>
        internal int Version
        {
            get { return mVersion; }
        }

        /// <summary>
        /// Accesses the collection of parsed cope comment lines
        /// </summary>
        internal List<CopeCommentLine> ParsedCommentLines
        {
            get { return mParsedCommentLines; }
        }

        /// <summary>
        /// Returns the comment block as a list of strings that can be written out to the dstv header comment block
        /// </summary>
        internal List<string> CommentLineStrings
        {
            get
            {
                List<string> commentLines = new List<string>();
                // The begin marker is padded with asterisks. The reader matches with Contains, so
                // the padding does not affect parsing.
                commentLines.Add(ms_BeginTokenPreVersionNumbers + "***************************************************");

                foreach (CopeCommentLine parsedCommentLine in mParsedCommentLines)
                {
                    // A line whose version has no writer becomes an empty string but still takes
                    // up a header line.
                    commentLines.Add(parsedCommentLine.ToCommentString());
                }
                // The end marker must match the begin marker written above, or the reader runs to
                // the end of the header.
                commentLines.Add(ms_EndTokenPreVersionNumbers + "****************************************************");

                return commentLines;
            }
        }





        /// <summary>
        /// Parses a begin line to indicate the cope comment block version whose format we are using to parse
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private int ParseBeginLineToReadVersionNumber(string line)
        {
            // -1 means "no version found". The caller uses it to reject the begin line.
            int version = -1;
            int i = line.IndexOf(ms_BeginToken);
            if (i >= 0)
            {
                // Skip begin token and look for version number after it.
                string lineAfterVersionTag = line.Substring(i + ms_BeginToken.Length);
                // The first "V" after the begin token is used, wherever it falls in the rest of
                // the line.
                int versionIndex = lineAfterVersionTag.IndexOf("V");
                if (versionIndex >= 0 && (versionIndex+1) < lineAfterVersionTag.Length)
                {
                    // Skip the V and convert the number(non negative integer) after it to an int
                    lineAfterVersionTag = lineAfterVersionTag.Substring(versionIndex + 1);
                    int substringCount = 0;
                    int substringLen = 1;
                    int tryVersion = -1;
                    // This grows the substring one character at a time and keeps the last value
                    // that parsed. For "V12 x" it tries "1" then "12", and stops at "12 " because
                    // of the space. The number must start right after the V.
                    while ( substringCount + substringLen <= lineAfterVersionTag.Length
                        && Int32.TryParse(lineAfterVersionTag.Substring(substringCount, substringLen), out tryVersion))
                    {
                        version = tryVersion;
                        ++substringLen;
                    }
                }
            }
            return version;
        }

    }


}

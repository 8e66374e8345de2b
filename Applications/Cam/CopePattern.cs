/*
 * Describes one cope library entry and recognises it among a piece's edges. A pattern is built by
 * the constructor and then Add/Map calls: face profile patterns keyed by face, edge component
 * name/expression pairs, named variables, and delegates for extra matching, get/set, bounds and
 * resolving the edited face. The predicates classify the cut type and compare which spans are cut
 * on each face. MatchAndAddMissingOptionalEdges runs each face's profile pattern against the free
 * edges and then every delegate test. Only when all of them pass does it change the caller's edge
 * lists and add the parameters to the cope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// One entry of the cope library: the edge patterns it cuts on each face, the edge components
    /// and variables that size it, and the delegates that match, read and write it.
    /// </summary>
    public class CopePattern
    {
        /// <summary>
        /// HasFlag is true only when every bit of the given flag is set, so HasFlag(None) is always
        /// true.
        /// </summary>
        [Flags]
        public enum Flags
        {
            None = 0,
            ReadOnly = 1
        }

        private readonly string mId;
        private readonly CutTypeFlags mCutType;
        private readonly DSTVShapeType mProfilesMask;
        private readonly CopeSide mSidesMask;
        /// <summary>
        /// Copied in the constructor, so later changes to the caller's list do not affect the
        /// pattern.
        /// </summary>
        private readonly List<FaceType> mCopingAxes;
        private readonly Flags mFlags;
        /// <summary>
        /// One profile pattern per face: a second AddProfilePattern for the same face replaces the
        /// first.
        /// </summary>
        private readonly Dictionary<FaceType, ProfilePattern> mProfilePatterns = new Dictionary<FaceType, ProfilePattern>();
        /// <summary>
        /// Keyed by variable name: mapping a name again replaces its earlier pattern.
        /// </summary>
        private readonly Dictionary<string, CopeVariablePattern> mVariablePatterns = new Dictionary<string, CopeVariablePattern>();
        private readonly List<KeyValuePair<string, string>> mEdgeComponentExpressions = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Extra matching tests, run in the order they were added. Each is paired with an optional
        /// parameter list that is handed back to it when it runs.
        /// </summary>
        private readonly List<KeyValuePair<DelegateCopeMatch, List<ValueType>>> mDelegateMatches = new List<KeyValuePair<DelegateCopeMatch, List<ValueType>>>();
        private readonly List<DelegateVariableGet> mGetters = new List<DelegateVariableGet>();
        private readonly List<DelegateVariableSet> mSetters = new List<DelegateVariableSet>();

        public CopePattern(string id, CutTypeFlags cutType, DSTVShapeType profilesMask, CopeSide sidesMask, List<FaceType> copingAxes, Flags flags = Flags.None)
        {
            mId = id;
            mCutType = cutType;
            mProfilesMask = profilesMask;
            mSidesMask = sidesMask;
            mCopingAxes = new List<FaceType>(copingAxes);
            mFlags = flags;
        }

        public CopePattern(string id, CutTypeFlags cutType, DSTVShapeType profilesMask, CopeSide sidesMask, FaceType copingAxis, Flags flags = Flags.None)
            : this(id, cutType, profilesMask, sidesMask, new List<FaceType> { copingAxis }, flags)
        {
        }

        public string ID
        {
            get { return mId; }
        }

        public string DisplayName
        {
            get { return mId; }
        }

        public CutTypeFlags CutType
        {
            get { return mCutType; }
        }

        /// <summary>
        /// Returns the pattern's own list, and the properties below return its own collections too,
        /// so changes made through them change the pattern.
        /// </summary>
        public List<FaceType> CopingAxes
        {
            get { return mCopingAxes; }
        }

        public Dictionary<FaceType, ProfilePattern> ProfilePatterns
        {
            get { return mProfilePatterns; }
        }

        public Dictionary<string, CopeVariablePattern> VariablePatterns
        {
            get { return mVariablePatterns; }
        }

        public IEnumerable<KeyValuePair<string, string>> EdgeComponentExpressions
        {
            get { return mEdgeComponentExpressions; }
        }

        public List<DelegateVariableGet> DelegateVariableGetters
        {
            get { return mGetters; }
        }

        public List<DelegateVariableSet> DelegateVariableSetters
        {
            get { return mSetters; }
        }

        public DelegateVariableBounds DelegateVariableBounds { get; private set; }

        public DelegateResolveEditedFace DelegateResolveEditedFace { get; private set; }

        public ProfilePattern ProfilePattern(FaceType faceType)
        {
            ProfilePattern pattern;
            // Null when no profile pattern is set on that face.
            return mProfilePatterns.TryGetValue(faceType, out pattern) ? pattern : null;
        }

        public bool HasFlag(Flags flag)
        {
            return (mFlags & flag) == flag;
        }

        #region Building

        public void AddProfilePattern(ProfilePattern profilePattern)
        {
            mProfilePatterns[profilePattern.FaceType] = profilePattern;
        }

        /// <summary>
        /// Each entry is "name=expression", e.g. "nl_bfx1=bf1.x".
        /// </summary>
        public void AddEdgeComponents(params string[] components)
        {
            foreach (string component in components)
            {
                // Splits at the first '=' only, so any later '=' stays in the expression.
                // "nl_bfx1=bf1.x" gives the name nl_bfx1 and the expression bf1.x, and text
                // without '=' becomes both name and expression.
                int split = component.IndexOf('=');
                string name = split < 0 ? component : component.Substring(0, split);
                string expression = split < 0 ? component : component.Substring(split + 1);
                mEdgeComponentExpressions.Add(new KeyValuePair<string, string>(name.Trim(), expression.Trim()));
            }
        }

        public void MapVariable(string name, double defaultValue, string component, int labelStaggerIndex = 0, bool hidden = false)
        {
            MapVariable(name, defaultValue, new[] { component }, null, labelStaggerIndex, hidden);
        }

        public void MapVariable(string name, double defaultValue, string[] components, int labelStaggerIndex = 0, bool hidden = false)
        {
            MapVariable(name, defaultValue, components, null, labelStaggerIndex, hidden);
        }

        /// <summary>
        /// <paramref name="components"/> are the components drawn for the variable, the first its
        /// primary one; <paramref name="diagramComponents"/>, when given, are the bounds components
        /// (boundsEdge...) that bound its label.
        /// </summary>
        public void MapVariable(string name, double defaultValue, string[] components, string[] diagramComponents, int labelStaggerIndex = 0, bool hidden = false)
        {
            // The drawn components are stored as the variable's DiagramComponents, and the
            // diagramComponents argument is stored as its BoundsComponents.
            mVariablePatterns[name] = new CopeVariablePattern(this, name, defaultValue, components, diagramComponents, labelStaggerIndex, hidden);
        }

        public void AddDelegateMatch(DelegateCopeMatch match, List<ValueType> delegateParams = null)
        {
            mDelegateMatches.Add(new KeyValuePair<DelegateCopeMatch, List<ValueType>>(match, delegateParams));
        }

        public void AddDelegateGetAndSet(DelegateVariableGet getter, DelegateVariableSet setter)
        {
            // Null delegates are skipped, so a getter or a setter may be added alone.
            if (getter != null)
            {
                mGetters.Add(getter);
            }
            if (setter != null)
            {
                mSetters.Add(setter);
            }
        }

        public void AddDelegateVariableBounds(DelegateVariableBounds bounds)
        {
            // Only one bounds delegate is kept; a later call replaces it.
            DelegateVariableBounds = bounds;
        }

        public void AddDelegateDelegateResolveEditedFace(DelegateResolveEditedFace resolve)
        {
            // Likewise, only the last resolve delegate is kept.
            DelegateResolveEditedFace = resolve;
        }

        #endregion

        #region Predicates

        public bool IsNoneCutPattern()
        {
            return mCutType == CutTypeFlags.None;
        }

        public bool IsUnknownCutPattern()
        {
            return mCutType == CutTypeFlags.Unknown;
        }

        public bool IsMitreCutPattern()
        {
            return mCutType == CutTypeFlags.Mitre || mCutType == CutTypeFlags.MitreWithBevels;
        }

        public bool IsNotchSquarePattern()
        {
            // Cut types are grouped by the text of their enum names. Any name containing
            // NotchSquare but not Rathole counts here; the Rathole ones count in
            // IsNotchSquareRatholePattern.
            string name = mCutType.ToString();
            return name.Contains("NotchSquare") && !name.Contains("Rathole");
        }

        public bool IsNotchSquareRatholePattern()
        {
            return mCutType.ToString().Contains("NotchSquareRathole");
        }

        public bool IsNotchChamferedPattern()
        {
            return mCutType.ToString().Contains("NotchChamfered");
        }

        public bool IsHangingVShapePattern()
        {
            return mCutType == CutTypeFlags.HangingVShape;
        }

        public bool IsAllMidSpans()
        {
            // The count test makes a pattern with no faces false, since All alone would be true on
            // an empty set.
            return mProfilePatterns.Count > 0 && mProfilePatterns.Values.All(p => p.Span == CopeSpan.Mid);
        }

        public bool SupportsShapeType(ShapeType shapeType)
        {
            DSTVShapeType dstv;
            // A shape type with no DSTV mapping is unsupported. Otherwise any bit shared between
            // the mask and the mapped DSTV type is enough.
            return Cope.ShapeTypeToDSTV.TryGetValue(shapeType, out dstv) && ((int)mProfilesMask & (int)dstv) != 0;
        }

        public bool SupportsCopeSide(CopeSide side)
        {
            // Any bit shared with the sides mask counts.
            return (mSidesMask & side) != 0;
        }

        public bool ImplementsFace(FaceType faceType)
        {
            return mProfilePatterns.ContainsKey(faceType);
        }

        /// <summary>
        /// With <paramref name="exactSpan"/> the face's span must be the one asked for; without it
        /// a Full span also covers Top and Bot.
        /// </summary>
        public bool ImplementsFaceAndSpan(FaceType faceType, CopeSpan span, bool exactSpan = true)
        {
            ProfilePattern pattern = ProfilePattern(faceType);
            if (pattern == null)
            {
                return false;
            }
            if (pattern.Span == span)
            {
                return true;
            }
            // Example: for a face cut on a Full span, asking for Top gives true with exactSpan
            // false and false with exactSpan true. Mid is never covered by Full.
            return !exactSpan && pattern.Span == CopeSpan.Full && (span == CopeSpan.Top || span == CopeSpan.Bot);
        }

        /// <summary>
        /// Two patterns conflict when they cut a common face on overlapping spans (mid copes may
        /// stand side by side).
        /// </summary>
        public bool ConflictsWith(CopePattern other)
        {
            // A null pattern conflicts with nothing.
            if (other == null)
            {
                return false;
            }
            foreach (KeyValuePair<FaceType, ProfilePattern> pair in mProfilePatterns)
            {
                ProfilePattern theirs = other.ProfilePattern(pair.Key);
                if (theirs == null)
                {
                    continue;
                }
                // Only faces that both patterns cut are compared. Mid with Mid never conflicts,
                // equal spans do, and Full conflicts with any span. So Top with Bot, or Top with
                // Mid, can stand together.
                CopeSpan a = pair.Value.Span;
                CopeSpan b = theirs.Span;
                if (a == CopeSpan.Mid && b == CopeSpan.Mid)
                {
                    continue;
                }
                if (a == b || a == CopeSpan.Full || b == CopeSpan.Full)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Matches every face pattern against the cope edges still free on that face. On success
        /// the missing optional edges are put into the original edge lists, the matched edges are
        /// taken out of the working lists and the new parameters are added to the cope.
        /// </summary>
        public bool MatchAndAddMissingOptionalEdges(Dictionary<FaceType, int> matchCounts,
            Dictionary<FaceType, List<Edge2D>> originalEdges,
            Dictionary<FaceType, List<Edge2D>> edgesForProfile,
            Dictionary<FaceType, List<Edge2D>> originalEdgesForProfile,
            Cope cope, CopeSide copeSide)
        {
            // A pattern with no faces never matches.
            if (mProfilePatterns.Count == 0)
            {
                return false;
            }

            // Collects the parameters of each face; it is handed to the cope only if every test
            // below passes.
            CopeParameters copeParams = new CopeParameters(cope, this, copeSide, Vector2.Zero);
            Dictionary<FaceType, List<Edge2D>> matched = new Dictionary<FaceType, List<Edge2D>>();
            Dictionary<FaceType, Dictionary<int, Edge2D>> missing = new Dictionary<FaceType, Dictionary<int, Edge2D>>();

            foreach (KeyValuePair<FaceType, ProfilePattern> pair in mProfilePatterns)
            {
                List<Edge2D> edges;
                // Every face of the pattern needs at least one free edge. If any face fails, the
                // whole pattern is rejected before the caller's lists are touched.
                if (!edgesForProfile.TryGetValue(pair.Key, out edges) || edges.Count == 0)
                {
                    return false;
                }
                ProfileSide profileSide = Cope.CopeSideToProfileSide(pair.Key, copeSide);
                Dictionary<int, Edge2D> missingEdges;
                List<Edge2D> matchedEdges;
                // Match returns null on failure. Otherwise its outs give the optional edges that
                // were absent, keyed by position, and the edges it used.
                ProfileParameters profileParams = pair.Value.Match(profileSide, edges, copeParams, out missingEdges, out matchedEdges);
                if (profileParams == null)
                {
                    return false;
                }
                copeParams.ProfileParameters[pair.Key] = profileParams;
                matched[pair.Key] = matchedEdges;
                missing[pair.Key] = missingEdges;
            }

            // The delegate tests run only once every face has matched, and they see the matched
            // edges of all faces; any false rejects the pattern. Up to this point the caller's
            // edge lists are unchanged.
            foreach (KeyValuePair<DelegateCopeMatch, List<ValueType>> match in mDelegateMatches)
            {
                if (!match.Key(matched, this, cope, copeSide, match.Value))
                {
                    return false;
                }
            }

            foreach (FaceType faceType in matched.Keys)
            {
                // A missing edge's key is its place in the working edge list with the missing edges
                // put in; it goes into the original list before the working edge that follows it.
                List<Edge2D> original = originalEdges[faceType];
                List<Edge2D> working = edgesForProfile[faceType];
                // inserted counts the missing edges placed so far, which turns a key back into a
                // working-list index. previousKey and previousAt catch runs of consecutive keys.
                int inserted = 0;
                int previousKey = int.MinValue;
                int previousAt = -1;
                foreach (KeyValuePair<int, Edge2D> missingEdge in missing[faceType].OrderBy(p => p.Key))
                {
                    int following = missingEdge.Key - inserted;
                    // Example: working edges W0, W1, W2 and missing keys 1, 2, 4. Key 1 goes
                    // before W1. Key 2 follows key 1, so it goes right after it, still before W1.
                    // Key 4 becomes 4 - 2 = 2 in the working list, so it goes before W2. A key
                    // past the end of the working list goes after its last edge.
                    int at = missingEdge.Key == previousKey + 1 ? previousAt + 1
                        : following < working.Count ? original.IndexOf(working[following])
                        : original.IndexOf(working[working.Count - 1]) + 1;
                    // A working edge that is not found in the original list sends the missing edge
                    // to the end.
                    at = at < 0 ? original.Count : at;
                    original.Insert(at, missingEdge.Value);
                    previousKey = missingEdge.Key;
                    previousAt = at;
                    inserted++;
                }
                // Matched edges leave the working lists so that later patterns cannot claim them
                // again.
                edgesForProfile[faceType].RemoveAll(e => matched[faceType].Contains(e));
                if (originalEdgesForProfile.ContainsKey(faceType))
                {
                    originalEdgesForProfile[faceType].RemoveAll(e => matched[faceType].Contains(e));
                }
            }

            // Variable values are read from the piece only after the parameters have been added to
            // the cope.
            cope.AddMatchedParameters(copeParams, matchCounts, originalEdges, false);
            copeParams.ExtractVariablesValuesFromPiece();
            return true;
        }

        public override string ToString()
        {
            return mId;
        }
    }

    /// <summary>
    /// A named cope dimension: its default and the edge components it is drawn and bounded by.
    /// </summary>
    public class CopeVariablePattern
    {
        /// <summary>
        /// All values are fixed at construction, since the properties have private setters.
        /// </summary>
        public CopeVariablePattern(CopePattern copePattern, string name, double defaultValue, string[] diagramComponents, string[] boundsComponents, int labelStaggerIndex, bool hidden)
        {
            CopePattern = copePattern;
            Name = name;
            DefaultValue = defaultValue;
            DiagramComponents = diagramComponents;
            BoundsComponents = boundsComponents;
            LabelStaggerIndex = labelStaggerIndex;
            Hidden = hidden;
        }

        public CopePattern CopePattern { get; private set; }

        public string Name { get; private set; }

        public double DefaultValue { get; private set; }

        public string[] DiagramComponents { get; private set; }

        public string[] BoundsComponents { get; private set; }

        public int LabelStaggerIndex { get; private set; }

        public bool Hidden { get; private set; }
    }
}

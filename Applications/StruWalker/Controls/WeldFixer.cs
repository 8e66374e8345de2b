/*
 * Repairs the welds of assemblies according to the options chosen when the fixer is built.
 * FixAssemblies first deletes welds with no part contact, clashing welds and duplicates on a part
 * pair. It then fills in weld types and sizes and clears warnings on the rest, and finally may
 * insert fillet welds for touching parts that lack one. Every change goes through the inherited
 * Apply, which executes it at once, so later steps see earlier changes. Sizes come from the
 * thickness table through SizeForThickness.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinDataSource;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// Repairs the welds of assemblies as chosen in the fix dialog. Every change is applied at
    /// once and kept as one command so it can be undone.
    /// </summary>
    public class WeldFixer : WeldCommandBatch
    {
        private const string Caption = "Fix welds";
        private readonly bool mClearWarnings;
        private readonly bool mInsertMissing;
        private readonly bool mOverlapping;
        private readonly bool mMergeMultiple;
        private readonly bool mFilletEdge;
        private readonly bool mTrimClash;
        private readonly bool mNoPartContact;
        private readonly bool mIncompleteWelds;
        private readonly bool mFlangeWebSize;
        private readonly UltraDataSource mThicknessData;

        public WeldFixer(bool clearWarnings, bool insertMissing, bool overlapping, bool mergeMultiple, bool filletEdge, bool trimClash,
            bool noPartContact, bool incompleteWelds, bool flangeWebSize, UltraDataSource thicknessData)
            : base(Caption)
        {
            mClearWarnings = clearWarnings;
            mInsertMissing = insertMissing;
            mOverlapping = overlapping;
            mMergeMultiple = mergeMultiple;
            mFilletEdge = filletEdge;
            mTrimClash = trimClash;
            mNoPartContact = noPartContact;
            mIncompleteWelds = incompleteWelds;
            mFlangeWebSize = flangeWebSize;
            mThicknessData = thicknessData;
        }

        public void FixAssemblies(List<Assembly> assemblies)
        {
            foreach (Assembly assembly in assemblies)
            {
                AssemblyWelding welding = new AssemblyWelding(assembly);
                List<Entity> parts = welding.GetAssemblyParts(assembly);
                List<Weld> welds = AssemblyWelding.GetWelds(assembly);
                // Iterates a copy because deleted welds are removed from welds during the loop.
                foreach (Weld weld in welds.ToList())
                {
                    // No contact when a part is missing, the secondary part is outside the
                    // assembly, or the boxes are more than a fixed 1.0 apart (infinite when there
                    // is no geometry).
                    bool noContact = weld.MainPart == null || weld.SecondaryPart == null || !parts.Contains(weld.SecondaryPart)
                        || WeldChecker.Gap(weld.MainPart, weld.SecondaryPart) > 1.0;
                    // Clashing only when both weld ends lie inside the box of a part the weld does
                    // not join.
                    bool clashing = parts.Any(part => part != weld.MainPart && part != weld.SecondaryPart && part.BoundingBox.IsDefined
                        && part.BoundingBox.Contains(weld.Start) && part.BoundingBox.Contains(weld.End));
                    // With mMergeMultiple, any other weld on the same main part and secondary part
                    // is a duplicate. With only mOverlapping, it must also overlap.
                    Weld duplicate = welds.FirstOrDefault(other => other != weld && other.MainPart == weld.MainPart && other.SecondaryPart == weld.SecondaryPart
                        && (mMergeMultiple || (mOverlapping && WeldChecker.Overlaps(weld, other))));
                    if ((mNoPartContact && noContact) || (mTrimClash && clashing) || duplicate != null)
                    {
                        // Removing the deleted weld from welds means its partner finds no
                        // duplicate later and survives. Of welds A and B on one pair, A is deleted
                        // and B kept.
                        welds.Remove(weld);
                        Apply(assembly, new DeleteWeldCommand(Caption, weld));
                        continue;
                    }
                    foreach (Weld.WeldLinePositionEnum side in Sides(weld))
                    {
                        Weld.WeldLine line = weld.GetLines(side)[0];
                        if (mFilletEdge && line.WeldType == Weld.WeldTypeEnum.NotSpecified)
                        {
                            Apply(assembly, new WeldPropertyCommand(Caption, weld, side, "WeldType", Weld.WeldTypeEnum.Fillet));
                        }
                        // 0 when there is no secondary part. The table then looks up a thickness
                        // of 0, and the size limit below is skipped.
                        double thickness = weld.SecondaryPart == null ? 0 : Math.Min(welding.GetPartThickness(weld.MainPart).Millimeters, welding.GetPartThickness(weld.SecondaryPart).Millimeters);
                        // Only an empty size is filled. A table result of 0 means no row matched,
                        // and nothing is applied.
                        if (mIncompleteWelds && line.Size.Millimeters <= 0)
                        {
                            Length size = SizeForThickness(thickness, line.WeldType);
                            if (size.Millimeters > 0)
                            {
                                Apply(assembly, new WeldPropertyCommand(Caption, weld, side, "Size", size));
                            }
                        }
                        // Example: an 8 mm weld between 6 mm and 10 mm plates is cut to 6 mm.
                        if (mFlangeWebSize && thickness > 0 && line.Size.Millimeters > thickness)
                        {
                            Apply(assembly, new WeldPropertyCommand(Caption, weld, side, "Size", new Length(thickness)));
                        }
                    }
                    // OK and attribute-specified statuses are left alone.
                    if (mClearWarnings && weld.Status != Weld.WeldStatusEnum.OK && weld.Status != Weld.WeldStatusEnum.StatusSpecifiedByAttription)
                    {
                        Apply(assembly, new WeldPropertyCommand(Caption, weld, null, "Status", Weld.WeldStatusEnum.OK));
                    }
                }
                if (mInsertMissing)
                {
                    // Runs after the loop on the remaining welds. So a main-part pair whose weld
                    // was deleted above can get a new fillet weld if the parts touch.
                    InsertMissing(welding, assembly, parts, welds);
                }
            }
        }

        /// <summary>A fillet weld between the main part and every touching part that has no weld to it.</summary>
        private void InsertMissing(AssemblyWelding welding, Assembly assembly, List<Entity> parts, List<Weld> welds)
        {
            Entity main = welding.GetMainPart(assembly);
            // With no main part, nothing is inserted.
            foreach (Entity part in parts.Where(part => part != main && main != null))
            {
                // A weld in either direction counts, and parts more than 1.0 apart get none.
                if (welds.Any(weld => (weld.MainPart == main && weld.SecondaryPart == part) || (weld.MainPart == part && weld.SecondaryPart == main))
                    || WeldChecker.Gap(main, part) > 1.0)
                {
                    continue;
                }
                Weld weld = new Weld(assembly.ParentModel, main, part) { History = Weld.WeldHistoryEnum.Fixed };
                weld.Above.WeldType = Weld.WeldTypeEnum.Fillet;
                double thickness = Math.Min(welding.GetPartThickness(main).Millimeters, welding.GetPartThickness(part).Millimeters);
                weld.Above.Size = SizeForThickness(thickness, Weld.WeldTypeEnum.Fillet);
                if (part.BoundingBox.IsDefined)
                {
                    // The new weld runs between the corners of the part's box. Without a box,
                    // Start and End stay as the constructor set them.
                    weld.Start = part.BoundingBox.MinPoint;
                    weld.End = part.BoundingBox.MaxPoint;
                }
                welds.Add(weld);
                Apply(assembly, new AddWeldCommand(Caption, weld, assembly));
            }
        }

        /// <summary>The size the thickness table gives the thinner part's thickness (rows of another weld type are skipped).</summary>
        private Length SizeForThickness(double thickness, Weld.WeldTypeEnum type)
        {
            if (mThicknessData != null)
            {
                foreach (UltraDataRow row in mThicknessData.Rows)
                {
                    // Rows are tried in order. The first row whose type matches (NotSpecified
                    // matches any) and whose inclusive range holds the thickness wins. Example: a
                    // Fillet row from 0 to 10 with SetSize 4 gives 4 for an 8 mm fillet.
                    Weld.WeldTypeEnum rowType = (Weld.WeldTypeEnum)row.GetCellValue("Type");
                    if ((rowType == Weld.WeldTypeEnum.NotSpecified || rowType == type)
                        && thickness >= ((Length)row.GetCellValue("FromThickness")).Millimeters
                        && thickness <= ((Length)row.GetCellValue("ToThickness")).Millimeters)
                    {
                        return (Length)row.GetCellValue("SetSize");
                    }
                }
            }
            // Zero when there is no table or no row matches, which callers treat as no size.
            return Length.Zero;
        }

        private static IEnumerable<Weld.WeldLinePositionEnum> Sides(Weld weld)
        {
            // Both expands to Above, then Below; any other value is the only side.
            return weld.Sides == Weld.WeldLinePositionEnum.Both ? new[] { Weld.WeldLinePositionEnum.Above, Weld.WeldLinePositionEnum.Below } : new[] { weld.Sides };
        }
    }
}

/*
 * Sets status flags on the welds of assemblies, using the checks chosen when the checker is built.
 * CheckAssemblies walks each assembly's welds and Check combines the flags for one weld. Only a
 * changed status is applied, through the inherited Apply, which executes it and keeps it for
 * CreateCommand. Geometry tests use axis-aligned boxes: PathBox for a weld, Gap between two parts,
 * and Overlaps for two welds on one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// Checks the welds of assemblies and sets their status flags; the change is kept as one
    /// command (already applied) so it can be undone. Geometry is judged by the parts' boxes.
    /// </summary>
    public class WeldChecker : WeldCommandBatch
    {
        private readonly bool mOverlap;
        private readonly bool mClash;
        private readonly bool mOpening;
        private readonly bool mMissingSecondary;
        private readonly bool mIncomplete;
        private readonly bool mFlangeWebSize;

        public WeldChecker(bool overlap, bool clash, bool opening, bool missingSecondary, bool incomplete, bool flangeWebSize)
            : base("Check welds")
        {
            mOverlap = overlap;
            mClash = clash;
            mOpening = opening;
            mMissingSecondary = missingSecondary;
            mIncomplete = incomplete;
            mFlangeWebSize = flangeWebSize;
            // The default is 1.0, so a gap of up to 1 mm is not reported as an opening.
            MaximumOpening = new Length(1.0);
        }

        /// <summary>The largest gap between the welded parts that is not reported.</summary>
        public Length MaximumOpening { get; set; }

        public void CheckAssemblies(List<Assembly> assemblies)
        {
            foreach (Assembly assembly in assemblies)
            {
                AssemblyWelding welding = new AssemblyWelding(assembly);
                List<Weld> welds = AssemblyWelding.GetWelds(assembly);
                List<Entity> parts = welding.GetAssemblyParts(assembly);
                foreach (Weld weld in welds)
                {
                    Weld.WeldStatusEnum status = Check(welding, weld, welds, parts);
                    // A weld whose status is StatusSpecifiedByAttription keeps it, and an
                    // unchanged status adds no command.
                    if (status != weld.Status && weld.Status != Weld.WeldStatusEnum.StatusSpecifiedByAttription)
                    {
                        Apply(assembly, new WeldPropertyCommand("Check welds", weld, null, "Status", status));
                    }
                }
            }
        }

        private Weld.WeldStatusEnum Check(AssemblyWelding welding, Weld weld, List<Weld> welds, List<Entity> parts)
        {
            // Flags are added with |=, so one weld can carry several findings at once.
            Weld.WeldStatusEnum status = Weld.WeldStatusEnum.OK;
            // A secondary part counts only when it is among the assembly's parts. The opening and
            // size checks need it.
            bool hasSecondary = weld.SecondaryPart != null && parts.Contains(weld.SecondaryPart);
            if (mMissingSecondary && !hasSecondary)
            {
                status |= Weld.WeldStatusEnum.MissingSecondaryPart;
            }
            // Incomplete when no line on the weld's sides has both a specified type and a size
            // above 0.
            if (mIncomplete && !weld.GetLines(weld.Sides).Any(line => line.WeldType != Weld.WeldTypeEnum.NotSpecified && line.Size.Millimeters > 0))
            {
                status |= Weld.WeldStatusEnum.Incomplete;
            }
            // Only welds joining the same main part and secondary part are compared.
            if (mOverlap && welds.Any(other => other != weld && other.MainPart == weld.MainPart && other.SecondaryPart == weld.SecondaryPart && Overlaps(weld, other)))
            {
                status |= Weld.WeldStatusEnum.Overlapping;
            }
            if (mClash)
            {
                Box box = PathBox(weld);
                // The weld's path box is tested against the box of every other part. Parts without
                // a defined box are skipped.
                if (parts.Any(part => part != weld.MainPart && part != weld.SecondaryPart && part.BoundingBox.IsDefined && part.BoundingBox.Intersects(box)))
                {
                    status |= Weld.WeldStatusEnum.Clash;
                }
            }
            // Gap returns infinity when either box is undefined, so such a pair is flagged as an
            // opening.
            if (mOpening && hasSecondary && weld.MainPart != null && Gap(weld.MainPart, weld.SecondaryPart) > MaximumOpening.Millimeters)
            {
                status |= Weld.WeldStatusEnum.Opening;
            }
            if (mFlangeWebSize && hasSecondary && weld.MainPart != null)
            {
                double thickness = Math.Min(welding.GetPartThickness(weld.MainPart).Millimeters, welding.GetPartThickness(weld.SecondaryPart).Millimeters);
                // Any line larger than the thinner part's thickness sets the flag. A thickness of
                // 0 skips the test.
                if (thickness > 0 && weld.GetLines(weld.Sides).Any(line => line.Size.Millimeters > thickness))
                {
                    status |= Weld.WeldStatusEnum.FlangeWebSize;
                }
            }
            return status;
        }

        /// <summary>The box around a weld's path, in model space.</summary>
        internal static Box PathBox(Weld weld)
        {
            return new Box(
                new Vector3(Math.Min(weld.Start.X, weld.End.X), Math.Min(weld.Start.Y, weld.End.Y), Math.Min(weld.Start.Z, weld.End.Z)),
                new Vector3(Math.Max(weld.Start.X, weld.End.X), Math.Max(weld.Start.Y, weld.End.Y), Math.Max(weld.Start.Z, weld.End.Z)));
        }

        /// <summary>True when two welds' paths share more than a point.</summary>
        internal static bool Overlaps(Weld a, Weld b)
        {
            // Measures b's ends along a's line from a.Start (s1 and s2), and b.Start's distance
            // from that line.
            Vector3 direction = a.End - a.Start;
            double length = direction.Length();
            if (length == 0)
            {
                return false;
            }
            Vector3 unit = direction / length;
            double s1 = (b.Start - a.Start) % unit;
            double s2 = (b.End - a.Start) % unit;
            double distance = ((b.Start - a.Start) - unit * s1).Length();
            // True when b.Start lies within 1.0 of a's line, b's span along a overlaps 0 to length
            // by more than a point, and b is not zero length. Example: a from (0,0,0) to (10,0,0)
            // and b from (8,0,0) to (15,0,0) give s1 8 and s2 15, so true. With b starting at
            // (10,0,0) the minimum is 10, which is not below 10, so false. A zero-length a is
            // never overlapped.
            return distance < 1.0 && Math.Max(s1, s2) > 0 && Math.Min(s1, s2) < length && Math.Abs(s2 - s1) > 0;
        }

        /// <summary>The distance between two parts' boxes (0 when they touch or overlap; infinite without geometry).</summary>
        internal static double Gap(Entity a, Entity b)
        {
            Box boxA = a.BoundingBox;
            Box boxB = b.BoundingBox;
            if (!boxA.IsDefined || !boxB.IsDefined)
            {
                return double.PositiveInfinity;
            }
            double sum = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                // Per axis, this is the separation of the two intervals, or 0 when they overlap.
                // The three values are combined as a Euclidean length. Example: 3 apart in X, 4
                // apart in Y and overlapping in Z gives 5.
                double gap = Math.Max(0, Math.Max(boxA.MinPoint[axis] - boxB.MaxPoint[axis], boxB.MinPoint[axis] - boxA.MaxPoint[axis]));
                sum += gap * gap;
            }
            return Math.Sqrt(sum);
        }
    }
}

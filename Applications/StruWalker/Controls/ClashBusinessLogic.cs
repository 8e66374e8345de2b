/*
 * Builds display labels for entities, assemblies and result statuses, finds and reads exclude
 * files into a job's excluded id set, and adds omit filters to a job. Each filter helper adds one
 * ClashFilter for each model source that one of the given models has. It reports whether any
 * filter was added, so a caller can tell whether an omit option had any effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.StruWalker.Controls.Clash
{
    /// <summary>Clash rules shared by the clash panel and the clash jobs.</summary>
    public static class ClashBusinessLogic
    {
        /// <summary>
        /// Bit values so options combine; for example, Dummies | Bolts is 5, which tests true for
        /// both of those flags but not for Welds.
        /// </summary>
        [Flags]
        public enum OmitFlags
        {
            None = 0,
            Dummies = 1,
            Welds = 2,
            Bolts = 4
        }

        /// <summary>Exclude files: text files of entity instance ids (one a line) that a clash job leaves out.</summary>
        public const string ClashExcludeFilePattern = "*.exclude";

        /// <summary>
        /// Attribute names that the dummy, weld and bolt filters look up on geometry and
        /// connectivity models.
        /// </summary>
        private const string DummyAttributeKey = "IsDummy";
        private const string BodyTypeAttributeKey = "BodyType";

        public static string FindResultStatusText(ClashResult.ResultStatus status)
        {
            return SystemStringHandler.GetLocalisedEnumValue(status);
        }

        public static string FindEntityLabelText(Entity entity)
        {
            // Falls back to the entity's type name followed by its instance id when the entity has
            // no usable Mark or Name.
            return LabelText(entity, entity.Type.ToString());
        }

        public static string FindAssemblyLabelText(Assembly assembly)
        {
            return LabelText(assembly, "Assembly");
        }

        /// <summary>The folder itself or the nearest folder above it that holds exclude files; else the folder.</summary>
        public static string CheckForModelCatalogFolder(string folder)
        {
            // Walks from the folder up through its parents to the root, and a null or empty folder
            // skips the loop. Example: with exclude files only two levels up, the third pass
            // returns that grandparent's full path.
            for (var directory = string.IsNullOrEmpty(folder) ? null : new DirectoryInfo(folder); directory != null; directory = directory.Parent)
            {
                if (FindClashExcludeFiles(directory.FullName))
                {
                    return directory.FullName;
                }
            }
            // Reached when no folder on the way up holds exclude files, so the input comes back
            // unchanged and null stays null.
            return folder;
        }

        public static bool FindClashExcludeFiles(string folder)
        {
            // Short-circuits so that a missing folder never reaches Directory.GetFiles, which
            // would throw.
            return !string.IsNullOrEmpty(folder) && Directory.Exists(folder) && Directory.GetFiles(folder, ClashExcludeFilePattern).Length > 0;
        }

        /// <summary>Reads the job's exclude files into <see cref="ClashJob.ExcludedInstanceIds"/>; false when none can be read.</summary>
        public static bool ReadClashExcludeFiles(ClashJob job)
        {
            // Cleared first, so a false return from the check below leaves the set empty.
            job.ExcludedInstanceIds.Clear();
            if (!FindClashExcludeFiles(job.ExclusionFilesFolderPath))
            {
                return false;
            }
            try
            {
                foreach (string file in Directory.GetFiles(job.ExclusionFilesFolderPath, ClashExcludeFilePattern))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        // Blank and whitespace-only lines are skipped, and ids are stored trimmed.
                        // The same id in several files is held once by the HashSet.
                        if (line.Trim().Length > 0)
                        {
                            job.ExcludedInstanceIds.Add(line.Trim());
                        }
                    }
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Adds a filter leaving out dummy objects of the geometry and connectivity models; false when no model has them.</summary>
        public static bool CreateDummyFilter(IEnumerable<StruWalkerModel> models, ClashJob job)
        {
            // Under Equal, the value true is compared as invariant text ignoring case, so it
            // matches a stored IsDummy that converts to "True".
            return AddFilters(models, job, DummyAttributeKey, ClashFilter.SimpleType.Boolean, ClashFilter.FilterOperator.Equal, true);
        }

        public static bool CreateWeldFilter(IEnumerable<StruWalkerModel> models, ClashJob job)
        {
            return AddFilters(models, job, BodyTypeAttributeKey, ClashFilter.SimpleType.Enumeration, ClashFilter.FilterOperator.Equal, StruWalkerModel.Body.BodyType.Weld);
        }

        /// <summary>Bolts are a body type in geometry models, a "Body Type" in object models and a "Family" in PXX models.</summary>
        public static bool CreateBoltFilter(IEnumerable<StruWalkerModel> models, ClashJob job)
        {
            // Each `|=` evaluates its call, so all four sources are tried even after one has added
            // a filter. The result is true if any filter was added.
            bool added = AddFilters(models, job, BodyTypeAttributeKey, ClashFilter.SimpleType.Enumeration, ClashFilter.FilterOperator.Equal, StruWalkerModel.Body.BodyType.Bolt);
            // Object and PXX models carry the bolt kind as text, so these filters match values
            // that begin with the bolt caption, ignoring case.
            added |= AddFilter(models, job, StruWalkerModel.ModelSource.INI_Object, "Body Type", ClashFilter.SimpleType.String, ClashFilter.FilterOperator.StartsWith, StruCadSystemStrings.BoltCaption);
            added |= AddFilter(models, job, StruWalkerModel.ModelSource.PXX, "Family", ClashFilter.SimpleType.String, ClashFilter.FilterOperator.StartsWith, StruCadSystemStrings.BoltCaption);
            return added;
        }

        private static bool AddFilters(IEnumerable<StruWalkerModel> models, ClashJob job, string key, ClashFilter.SimpleType type, ClashFilter.FilterOperator filterOperator, object value)
        {
            // The non-short-circuit `|=` makes sure the Connectivity call runs even when the
            // Geometry call already returned true.
            bool added = AddFilter(models, job, StruWalkerModel.ModelSource.Geometry, key, type, filterOperator, value);
            added |= AddFilter(models, job, StruWalkerModel.ModelSource.Connectivity, key, type, filterOperator, value);
            return added;
        }

        private static bool AddFilter(IEnumerable<StruWalkerModel> models, ClashJob job, StruWalkerModel.ModelSource source, string key, ClashFilter.SimpleType type, ClashFilter.FilterOperator filterOperator, object value)
        {
            // A source with no given model gets no filter, so the job's filter list holds only
            // sources that can match.
            if (!models.Any(model => model.Source == source))
            {
                return false;
            }
            job.Filters.Add(new ClashFilter { AttributeKey = key, Source = source, AttributeType = type, Operator = filterOperator, FilterValue = value });
            return true;
        }

        private static string LabelText(ModelObject item, string kind)
        {
            string mark;
            // Mark is tried before Name. A Mark that is present but empty ends the test without
            // trying Name.
            if ((item.GetAttribute("Mark", out mark) || item.GetAttribute("Name", out mark)) && !string.IsNullOrEmpty(mark))
            {
                return mark;
            }
            // Gives the kind alone when there is no instance id, else the kind, a space and the
            // id.
            return string.IsNullOrEmpty(item.InstanceID) ? kind : kind + " " + item.InstanceID;
        }
    }
}

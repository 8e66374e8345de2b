using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>Licence, shop fittings, drawings and the erection sequence animation.</summary>
    public partial class StruWalkerControl
    {
        private const string BodyTypeKey = "BodyType";

        private ErectionSequenceAnimator mSequenceAnimator = new ErectionSequenceAnimator(Enumerable.Empty<Entity>(), null);
        private int mSequenceSpeed = 5;

        /// <summary>The erection sequence last prepared (empty until one is).</summary>
        public ErectionSequenceAnimator SequenceAnimator
        {
            get { return mSequenceAnimator; }
        }

        /// <summary>Asks the licence server to unlock the key; the state it answers becomes this control's.</summary>
        public LicenseChecker.LicenseState UnlockStruWalker(string licenseKey)
        {
            LicenseState = LicenseChecker.Unlock(licenseKey);
            return LicenseState;
        }

        /// <summary>Tells the panels that the models changed in place and redraws.</summary>
        public void UpdateModel()
        {
            mSolids.Clear();
            ChangesMade = true;
            Invalidate(true);
            ModelChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Shop fittings

        /// <summary>True when an assembly of the selection holds bolts or welds.</summary>
        public bool SelectionHasShoppedFittings()
        {
            return ShopFittingsOfSelection().Any();
        }

        /// <summary>Selects, besides the selection, the bolts and welds of its assemblies.</summary>
        public void HighlightSelectedShopFittings()
        {
            foreach (Entity fitting in ShopFittingsOfSelection().ToList())
            {
                fitting.Selected = true;
            }
            OnSelectionChanged();
        }

        private IEnumerable<Entity> ShopFittingsOfSelection()
        {
            return GetSelectedEntities().Select(entity => entity.ParentAssembly).Where(assembly => assembly != null).Distinct()
                .SelectMany(EntitiesOf).Where(IsShopFitting).Distinct();
        }

        private static bool IsShopFitting(Entity entity)
        {
            if (entity.Type == Entity.ElementType.Weld)
            {
                return true;
            }
            object bodyType;
            return entity.Body != null && entity.Body.GetAttribute(BodyTypeKey, out bodyType) && bodyType != null
                && (bodyType.Equals(StruWalkerModel.Body.BodyType.Bolt) || bodyType.Equals(StruWalkerModel.Body.BodyType.Weld));
        }

        #endregion

        #region Drawings and CAM files

        /// <summary>The attribute naming each kind of drawing (a DWG or DGN file), read from the entity, then its assemblies.</summary>
        private static readonly Dictionary<DrawingType, string> DrawingAttributes = new Dictionary<DrawingType, string>
        {
            { DrawingType.Fabrication, "Drawing" },
            { DrawingType.Shaft, "ShaftDrawing" },
            { DrawingType.Fittings, "FittingDrawing" },
            { DrawingType.Assembly, "AssemblyDrawing" }
        };

        /// <summary>The kind the form's menu checks for each kind of drawing it shows.</summary>
        private static readonly Dictionary<DrawingType, DrawingType> MenuDrawingTypes = new Dictionary<DrawingType, DrawingType>
        {
            { DrawingType.Fabrication, DrawingType.Assembly },
            { DrawingType.Shaft, DrawingType.Shaft },
            { DrawingType.Fittings, DrawingType.Bolt },
            { DrawingType.Assembly, DrawingType.Plan }
        };

        private const string CamFileAttribute = "CamFile";

        /// <summary>The kinds of drawing the selection names, in the vocabulary of the form's menu.</summary>
        public List<DrawingType> GetSelectionDrawings()
        {
            List<Entity> selected = GetSelectedEntities();
            return DrawingAttributes.Where(pair => FilesOf(selected, pair.Value).Any()).Select(pair => MenuDrawingTypes[pair.Key]).ToList();
        }

        public bool SelectionContainsCamFiles()
        {
            return FilesOf(GetSelectedEntities(), CamFileAttribute).Any();
        }

        /// <summary>Opens each drawing of the kind named by the selection in a drawing viewer window.</summary>
        public void ShowSelectedDrawings(DrawingType type)
        {
            foreach (string file in ExistingFiles(FilesOf(GetSelectedEntities(), DrawingAttributes[type])))
            {
                DrawingsControl.ShowDrawing(this, file);
            }
        }

        public void PrintSelectedDrawings(DrawingType type)
        {
            foreach (string file in ExistingFiles(FilesOf(GetSelectedEntities(), DrawingAttributes[type])))
            {
                DrawingsControl.ShowDrawing(this, file).Print(file);
            }
        }

        /// <summary>Opens each CAM file named by the selection in a Cam viewer window.</summary>
        public void ShowSelectedCamFiles()
        {
            foreach (string file in ExistingFiles(FilesOf(GetSelectedEntities(), CamFileAttribute)))
            {
                ShowCamFile(file);
            }
        }

        /// <summary>Shows a CAM file in the Cam program's window, without a licence key (viewing only).</summary>
        public TALLENEX.Applications.Cam.Forms.CamForm ShowCamFile(string fileName)
        {
            var camForm = new TALLENEX.Applications.Cam.Forms.CamForm(null, null);
            camForm.Show(FindForm());
            camForm.LoadCamFile(fileName);
            return camForm;
        }

        public void ExtractAllDrawingsToZip()
        {
            ExtractToZip(DrawingAttributes.Values.SelectMany(key => FilesOf(GetAllEntities(), key)).Distinct(StringComparer.OrdinalIgnoreCase), "Drawings");
        }

        public void ExtractAllCamFilesToZip()
        {
            ExtractToZip(FilesOf(GetAllEntities(), CamFileAttribute), "CamFiles");
        }

        public void ExportDocumentToKMZ()
        {
            new KmzExport(this).ExportDocument();
        }

        /// <summary>Asks for a file of the filter's kind and writes the document to it.</summary>
        internal void ExportDocument(string filter, Action<StruWalkerDocument, string> write)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = filter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    write(mDocument, dialog.FileName);
                }
            }
        }

        /// <summary>Asks for a zip file and stores the files in it, side by side.</summary>
        private void ExtractToZip(IEnumerable<string> files, string name)
        {
            List<string> existing = ExistingFiles(files);
            if (existing.Count == 0)
            {
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Zip file (*.zip)|*.zip", FileName = name + ".zip" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                {
                    foreach (string file in existing.GroupBy(Path.GetFileName, StringComparer.OrdinalIgnoreCase).Select(group => group.First()))
                    {
                        zip.AddFile(file, string.Empty);
                    }
                    zip.Save(dialog.FileName);
                }
            }
        }

        /// <summary>The distinct files the entities (or their assemblies) name by the attribute; relative names are taken from the document's folder.</summary>
        private IEnumerable<string> FilesOf(IEnumerable<Entity> entities, string key)
        {
            string folder = string.IsNullOrEmpty(mDocument.DocumentPath) ? string.Empty : Path.GetDirectoryName(mDocument.DocumentPath);
            return entities.Select(entity => FileAttributeOf(entity, key)).Where(name => !string.IsNullOrWhiteSpace(name))
                .Select(name => Path.GetFullPath(Path.Combine(folder, name.Trim()))).Distinct(StringComparer.OrdinalIgnoreCase);
        }

        private static string FileAttributeOf(Entity entity, string key)
        {
            object value;
            if (entity.GetAttribute(key, out value) && value != null)
            {
                return value.ToString();
            }
            for (Assembly assembly = entity.ParentAssembly; assembly != null; assembly = assembly.ParentAssembly)
            {
                if (assembly.GetAttribute(key, out value) && value != null)
                {
                    return value.ToString();
                }
            }
            return null;
        }

        /// <summary>The files that exist; the others are reported, and when none is named that is reported.</summary>
        private List<string> ExistingFiles(IEnumerable<string> files)
        {
            List<string> all = files.ToList();
            List<string> missing = all.Where(file => !File.Exists(file)).ToList();
            if (all.Count == 0)
            {
                MessageBox.Show(this, "No files are named by the model.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (missing.Count > 0)
            {
                MessageBox.Show(this, "These files were not found:\n" + string.Join("\n", missing), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return all.Except(missing).ToList();
        }

        #endregion

        #region Erection sequence

        public event EventHandler<TaskEventArgs> TaskUpdated;

        /// <summary>Prepares the sequence by the attribute: the entities appear in steps, one step per value of the attribute.</summary>
        public void SetErectionSequenceAttribute(AttributeDefinition attribute)
        {
            SetSequenceAnimator(new ErectionSequenceAnimator(GetAllEntities(), attribute));
        }

        /// <summary>Prepares the sequence by the tasks of the chart, in start order.</summary>
        public void GenerateErectionSequenceFromGanttChart(GanttChartDocument chart, UltraCalendarInfo calendarInfo)
        {
            SetSequenceAnimator(new ErectionSequenceAnimator(chart, calendarInfo));
        }

        public void StartErectionSequenceAnimation()
        {
            mSequenceAnimator.Start();
        }

        public void PauseErectionSequenceAnimation()
        {
            mSequenceAnimator.Pause();
        }

        /// <summary>Stops the sequence and shows its entities again.</summary>
        public void StopErectionSequenceAnimation()
        {
            mSequenceAnimator.Stop();
            Invalidate(true);
        }

        /// <summary>Steps per ten seconds (1 to 100).</summary>
        public void SetErectionSequenceSpeed(double speed)
        {
            mSequenceAnimator.Speed = (int)speed;
            mSequenceSpeed = (int)speed;
        }

        private void SetSequenceAnimator(ErectionSequenceAnimator animator)
        {
            mSequenceAnimator.Stop();
            mSequenceAnimator = animator;
            mSequenceAnimator.Speed = mSequenceSpeed;
            mSequenceAnimator.TaskUpdated += (sender, e) =>
            {
                Invalidate(true);
                TaskUpdated?.Invoke(this, e);
            };
        }

        #endregion
    }
}

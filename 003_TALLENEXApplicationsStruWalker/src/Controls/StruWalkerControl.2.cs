using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>Licence, shop fittings, drawings and the erection sequence animation.</summary>
    public partial class StruWalkerControl
    {
        private const string BodyTypeKey = "BodyType";

        private ErectionSequenceAnimator _sequenceAnimator = new ErectionSequenceAnimator(Enumerable.Empty<Entity>(), null);
        private int _sequenceSpeed = 5;

        /// <summary>The erection sequence last prepared (empty until one is).</summary>
        public ErectionSequenceAnimator SequenceAnimator
        {
            get { return _sequenceAnimator; }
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
            _solids.Clear();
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

        /// <summary>The kinds of drawing the selection has; the model files read here carry no drawings.</summary>
        public List<DrawingType> GetSelectionDrawings()
        {
            return new List<DrawingType>();
        }

        public bool SelectionContainsCamFiles()
        {
            return false;
        }

        public void ShowSelectedDrawings(DrawingType type)
        {
            ReportNoDrawings();
        }

        public void PrintSelectedDrawings(DrawingType type)
        {
            ReportNoDrawings();
        }

        public void ShowSelectedCamFiles()
        {
            ReportNoDrawings();
        }

        public void ExtractAllDrawingsToZip()
        {
            ReportNoDrawings();
        }

        public void ExtractAllCamFilesToZip()
        {
            ReportNoDrawings();
        }

        public void ExportDocumentToKMZ()
        {
            MessageBox.Show(this, "This version has no KMZ writer.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ReportNoDrawings()
        {
            MessageBox.Show(this, "The model holds no drawings or CAM files.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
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
            _sequenceAnimator.Start();
        }

        public void PauseErectionSequenceAnimation()
        {
            _sequenceAnimator.Pause();
        }

        /// <summary>Stops the sequence and shows its entities again.</summary>
        public void StopErectionSequenceAnimation()
        {
            _sequenceAnimator.Stop();
            Invalidate(true);
        }

        /// <summary>Steps per ten seconds (1 to 100).</summary>
        public void SetErectionSequenceSpeed(double speed)
        {
            _sequenceAnimator.Speed = (int)speed;
            _sequenceSpeed = (int)speed;
        }

        private void SetSequenceAnimator(ErectionSequenceAnimator animator)
        {
            _sequenceAnimator.Stop();
            _sequenceAnimator = animator;
            _sequenceAnimator.Speed = _sequenceSpeed;
            _sequenceAnimator.TaskUpdated += (sender, e) =>
            {
                Invalidate(true);
                TaskUpdated?.Invoke(this, e);
            };
        }

        #endregion
    }
}

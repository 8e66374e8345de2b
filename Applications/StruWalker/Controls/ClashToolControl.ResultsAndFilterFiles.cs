using TALLENEX.Applications.StruWalker.Controls.Clash;
using Body = TALLENEX.Applications.StruWalker.Controls.StruWalkerModel.Body;
using TALLENEX.Applications.StruWalker.Controls.ViewPoints;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TALLENEX.Applications.StruWalker.Controls
{
#if STRUWALKER

    public partial class ClashToolControl : BaseToolControl
    {

        #region Public & Protected Methods - Clash Results

        private void FindRestoreClashViewpoint(Clash.ClashResult result)
        {
            IStruWalkerFormInterface struwalkerForm = StruWalkerForm;
            if (struwalkerForm != null && !string.IsNullOrEmpty(result.ViewpointIdentifier))
            {
                struwalkerForm.EnableViewPointTool(true); // this tool must be visible for the result viewpoint to actually work
                ViewPoint viewpoint = this.StruWalkerControl.StruWalkerDocument.ViewPoints.Find(viewpoint_ => viewpoint_.Identifier == result.ViewpointIdentifier);
                if (viewpoint != null && viewpoint.Viewpoint != null)
                {
                    struwalkerForm.ActivateViewPoint(viewpoint, false);
                }
                else
                {
                    this.MissingViewPoint(result.ViewpointIdentifier, true);
                }
            }

            // restore even when no viewpoint was activated - without it, none of the colours will be restored in the case of grid selections etc
            if (result.ViewpointIdentifier != null)
            {
                this.RestoreClashResultViewpoint(result);
            }
        }

        private void SelectClashResultInGrid(Clash.ClashResult pickedResult)
        {
            if (pickedResult != null)
            {
                mClashResultsGrid.Selected.Rows.Clear();
                pickedResult.Selected = true;

                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in mClashResultsGrid.Rows.GetRowEnumerator(Infragistics.Win.UltraWinGrid.GridRowType.DataRow, null, null))
                {
                    Clash.ClashResult result = row.ListObject as Clash.ClashResult;
                    if (result == pickedResult)
                    {
                        row.Selected = true;
                        mClashResultsGrid.ActiveRowScrollRegion.ScrollRowIntoView(row);
                    }
                }
            }
        }
        public void RefreshSelectGridRows(IEnumerable<Clash.ClashResult> selectedResults)
        {
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in mClashResultsGrid.Rows.GetRowEnumerator(Infragistics.Win.UltraWinGrid.GridRowType.DataRow, null, null))
            {
                Clash.ClashResult result = row.ListObject as Clash.ClashResult;
                if (result != null && selectedResults.Contains(result))
                {
                    row.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.FireInitializeRow);
                }
            }

            mClashResultsGrid.Refresh();
        }

        public void SwitchToResultsTab()
        {
            if (mClashToolTabControl.SelectedTab == null || mClashToolTabControl.SelectedTab.Key != "ClashResults")
            {
                mClashToolTabControl.SelectedTab = mClashToolTabControl.Tabs["ClashResults"];
            }
        }

        public void SwitchToJobsTab()
        {
            if (mClashToolTabControl.SelectedTab.Key != "ClashJobs")
            {
                mClashToolTabControl.SelectedTab = mClashToolTabControl.Tabs["ClashJobs"];
            }
        }
        #endregion
        #region Private Methods
        private void PopulateFilterConditionCell(Infragistics.Win.UltraWinGrid.UltraGridRow row)
        {
            if (row != null)
            {
                Clash.ClashFilter clashFilter = row.Tag as Clash.ClashFilter;
                if (clashFilter != null)
                {
                    KeyValuePair<AttributeDefinition, StruWalkerModel>? definitionPair = null;
                    Infragistics.Win.UltraWinGrid.UltraGridCell conditionCell = row.Cells[FilterConditionColumnKey];
                    conditionCell.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.PlainText;

                    if (!string.IsNullOrEmpty(clashFilter.AttributeKey))
                    {
                        string attributeKey = GetAttributeKeyPlusType(clashFilter.Source, clashFilter.AttributeKey);
                        if (mFilterAttributeMap.ContainsKey(attributeKey))
                        {
                            definitionPair = mFilterAttributeMap[attributeKey];
                        }
                    }

                    Infragistics.Win.ValueList operatorValueList = new Infragistics.Win.ValueList();
                    operatorValueList.ValueListItems.Add(Clash.ClashFilter.FilterOperator.Equal, Clash.ClashFilter.GetOperatorString(Clash.ClashFilter.FilterOperator.Equal));

                    if (definitionPair != null)
                    {
                        if (definitionPair.Value.Key.DataType == typeof(string))
                        {
                            operatorValueList.ValueListItems.Add(Clash.ClashFilter.FilterOperator.StartsWith, Clash.ClashFilter.GetOperatorString(Clash.ClashFilter.FilterOperator.StartsWith));
                            operatorValueList.ValueListItems.Add(Clash.ClashFilter.FilterOperator.Contains, Clash.ClashFilter.GetOperatorString(Clash.ClashFilter.FilterOperator.Contains));
                            operatorValueList.ValueListItems.Add(Clash.ClashFilter.FilterOperator.EndsWith, Clash.ClashFilter.GetOperatorString(Clash.ClashFilter.FilterOperator.EndsWith));
                        }
                        else if (definitionPair.Value.Key.DataType != typeof(bool))
                        {
                            if (!definitionPair.Value.Key.DataType.IsEnum)
                            {
                                operatorValueList.ValueListItems.Add(Clash.ClashFilter.FilterOperator.GreaterThan, Clash.ClashFilter.GetOperatorString(Clash.ClashFilter.FilterOperator.GreaterThan));
                                operatorValueList.ValueListItems.Add(Clash.ClashFilter.FilterOperator.LessThan, Clash.ClashFilter.GetOperatorString(Clash.ClashFilter.FilterOperator.LessThan));
                            }
                        }

                        conditionCell.ValueList = operatorValueList;
                        conditionCell.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;

                        conditionCell.Value = Clash.ClashFilter.GetOperatorString(clashFilter.Operator);
                    }
                }
            }
        }

        private void PopulateFilterValueCell(Infragistics.Win.UltraWinGrid.UltraGridRow row, Clash.ClashJob clashJob)
        {
            if (row != null)
            {
                Clash.ClashFilter clashFilter = row.Tag as Clash.ClashFilter;
                if (clashFilter != null)
                {
                    KeyValuePair<AttributeDefinition, StruWalkerModel>? definitionPair = null;

                    Infragistics.Win.UltraWinGrid.UltraGridCell valueCell = row.Cells[FilterValueColumnKey];
                    valueCell.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.PlainText;

                    if (!string.IsNullOrEmpty(clashFilter.AttributeKey))
                    {
                        string attributeKey = GetAttributeKeyPlusType(clashFilter.Source, clashFilter.AttributeKey);
                        if (mFilterAttributeMap.ContainsKey(attributeKey))
                        {
                            definitionPair = mFilterAttributeMap[attributeKey];
                        }
                    }

                    Infragistics.Win.ValueList valueValueList = new Infragistics.Win.ValueList();

                    if (definitionPair != null)
                    {
                        // Add possible values to list in filter value cell
                        IEnumerable<string> jobModelIdentifiers = (clashJob.SelectionGroups.Select(group => group.ModelIdentifier)).Distinct();
                        IEnumerable<StruWalkerModel> jobModels = this.StruWalkerControl.StruWalkerDocument.Models.Where(model => jobModelIdentifiers.Contains(model.Identifier) && model.Source == definitionPair.Value.Value.Source);
                        IEnumerable<Entity> defEntities = jobModels.SelectMany(model => model.Entities);
                        IEnumerable<Entity> matchingEntities = defEntities.Where(entity => entity.Attributes.ContainsKey(definitionPair.Value.Key));
                        IEnumerable<Entity> matchingBodyEntities = defEntities.Where(entity => entity.Body.Attributes.ContainsKey(definitionPair.Value.Key));
                        IEnumerable<object> existingValues = matchingEntities.Select(defEntities_ => defEntities_.Attributes[definitionPair.Value.Key]).Union(matchingBodyEntities.Select(defBodyEntities_ => defBodyEntities_.Body.Attributes[definitionPair.Value.Key])).Distinct();

                        if (existingValues.Count() > 0)
                        {
                            foreach (object existingValue in existingValues)
                            {
                                string localisedString = existingValue.ToString();
                                if (this.StruWalkerControl != null)
                                {
                                    if (existingValue is Length)
                                    {
                                        Length length = (Length)existingValue;
                                        localisedString = length.ToString(mStruWalkerControl.Units, mStruWalkerControl.ImperialPrecision);
                                    }
                                    else if (existingValue is Area)
                                    {
                                        Area area = (Area)existingValue;
                                        localisedString = area.ToString(mStruWalkerControl.Units, mStruWalkerControl.UnitsOfArea);
                                    }
                                    else if (existingValue is Volume)
                                    {
                                        Volume volume = (Volume)existingValue;
                                        localisedString = volume.ToString(mStruWalkerControl.Units, mStruWalkerControl.UnitsOfVolume);
                                    }
                                    else if (existingValue is Mass)
                                    {
                                        Mass mass = (Mass)existingValue;
                                        localisedString = mass.ToString(mStruWalkerControl.UnitsOfMass);
                                    }
                                    else if (existingValue is Enum)
                                    {
                                        localisedString = SystemStringHandler.GetLocalisedEnumValue(existingValue);
                                    }
                                    else if (existingValue is Boolean)
                                    {
                                        localisedString = (bool)existingValue ? StruCadSystemStrings.TrueCaption : StruCadSystemStrings.FalseCaption;
                                    }
                                }
                                if (!string.IsNullOrEmpty(localisedString))
                                {
                                    valueValueList.ValueListItems.Add(existingValue, localisedString);
                                }
                            }

                        }

                        valueCell.ValueList = valueValueList;
                        valueCell.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDown;
                    }

                    if (clashFilter.FilterValue != null)
                    {
                        string localisedString = clashFilter.FilterValue.ToString();
                        if (this.StruWalkerControl != null)
                        {
                            if (clashFilter.FilterValue is Length)
                            {
                                localisedString = ((Length)clashFilter.FilterValue).ToString(mStruWalkerControl.Units, mStruWalkerControl.ImperialPrecision);
                            }
                            else if (clashFilter.FilterValue is Area)
                            {
                                localisedString = ((Area)clashFilter.FilterValue).ToString(mStruWalkerControl.Units, mStruWalkerControl.UnitsOfArea);
                            }
                            else if (clashFilter.FilterValue is Volume)
                            {
                                localisedString = ((Volume)clashFilter.FilterValue).ToString(mStruWalkerControl.Units, mStruWalkerControl.UnitsOfVolume);
                            }
                            else if (clashFilter.FilterValue is Mass)
                            {
                                localisedString = ((Mass)clashFilter.FilterValue).ToString(mStruWalkerControl.UnitsOfMass);
                            }
                            else if (clashFilter.FilterValue is Enum)
                            {
                                localisedString = SystemStringHandler.GetLocalisedEnumValue(clashFilter.FilterValue);
                            }
                            else if (clashFilter.FilterValue is Boolean)
                            {
                                localisedString = (bool)clashFilter.FilterValue ? StruCadSystemStrings.TrueCaption : StruCadSystemStrings.FalseCaption;
                            }
                        }

                        valueCell.Value = localisedString;
                    }
                }
            }
        }

        private ClashFilter.SimpleType FindSimpleDataType(Type type)
        {
            ClashFilter.SimpleType returnValue = ClashFilter.SimpleType.String;
            if (type == typeof(Boolean))
            {
                returnValue = ClashFilter.SimpleType.Boolean;
            }
            else if (type == typeof(int))
            {
                returnValue = ClashFilter.SimpleType.Integer;
            }
            else if (type.IsEnum)
            {
                returnValue = ClashFilter.SimpleType.Enumeration;
            }
            else if ((type == typeof(Double)) || (type.GetInterface("IUnit") != null))
            {
                returnValue = ClashFilter.SimpleType.Numeric;
            }
            return returnValue;
        }

        private object FindFilterValue(string cellText, Clash.ClashFilter clashFilter)
        {
            if (!string.IsNullOrEmpty(cellText) && clashFilter != null)
            {
                if (clashFilter.AttributeType == ClashFilter.SimpleType.String)
                {
                    return cellText;
                }
                else if (clashFilter.AttributeType == ClashFilter.SimpleType.Boolean)
                {
                    bool result = false;
                    if (Boolean.TryParse(cellText, out result))
                    {
                        return result;
                    }
                }
                else if (clashFilter.AttributeType == ClashFilter.SimpleType.Numeric)
                {
                    double result = 0.0;
                    if (Double.TryParse(cellText, out result))
                    {
                        return result;
                    }
                }
                else if (clashFilter.AttributeType == ClashFilter.SimpleType.Integer)
                {
                    int result = 0;
                    if (int.TryParse(cellText, out result))
                    {
                        return result;
                    }
                }
                else if (clashFilter.AttributeType == ClashFilter.SimpleType.Enumeration)
                {
                    Type enumType = typeof(Body.BodyType);
                    if (!string.IsNullOrEmpty(clashFilter.AttributeKey))
                    {
                        string attributeKey = GetAttributeKeyPlusType(clashFilter.Source, clashFilter.AttributeKey);
                        if (mFilterAttributeMap.ContainsKey(attributeKey) && mFilterAttributeMap[attributeKey].Key.DataType.IsEnum)
                        {
                            enumType = mFilterAttributeMap[attributeKey].Key.DataType;
                        }
                    }
                    return SystemStringHandler.ParseLocalisedEnumValue(enumType, cellText);
                }
            }
            return null;
        }

        private List<string> HasDummyFilter(Clash.ClashJob job)
        {
            List<string> result = new List<string>();
            try
            {
                List<Clash.ClashFilter> found = job.Filters.FindAll(filter =>
                {
                    if (filter.AttributeKey == "IsDummy")
                    {
                        if (filter.Source == StruWalkerModel.ModelSource.Geometry || filter.Source == StruWalkerModel.ModelSource.Connectivity)
                        {
                            if (filter.Operator == Clash.ClashFilter.FilterOperator.Equal)
                            {
                                return filter.AttributeType == ClashFilter.SimpleType.Boolean;
                            }
                        }
                    }
                    return false;
                });

                foreach (Clash.ClashFilter filter in found)
                {
                    if ((bool)filter.FilterValue)
                    {
                        result.Add(filter.Identifier);
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        private List<string> HasBodyTypeFilter(Clash.ClashJob job, Body.BodyType bodyType)
        {
            List<string> result = new List<string>();
            try
            {
                List<Clash.ClashFilter> found = job.Filters.FindAll(filter =>
                {
                    if (filter.AttributeKey == "BodyType")
                    {
                        if (filter.Source == StruWalkerModel.ModelSource.Geometry || filter.Source == StruWalkerModel.ModelSource.Connectivity)
                        {
                            if (filter.Operator == Clash.ClashFilter.FilterOperator.Equal)
                            {
                                return filter.AttributeType == ClashFilter.SimpleType.Enumeration;
                            }
                        }
                    }
                    return false;
                });


                foreach (Clash.ClashFilter filter in found)
                {
                    if ((Body.BodyType)filter.FilterValue == bodyType)
                    {
                        result.Add(filter.Identifier);
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        private List<string> HasAttributeStartsWithFilter(Clash.ClashJob job, StruWalkerModel.ModelSource source, string attributeKey, string value)
        {
            List<string> result = new List<string>();

            if (this.StruWalkerControl.StruWalkerDocument.Models.Where(model => model.Source == source).Count() > 0)
            {
                List<Clash.ClashFilter> found = job.Filters.FindAll(filter =>
                {
                    if (filter.AttributeKey == attributeKey && filter.Source == source)
                    {
                        if (filter.Operator == Clash.ClashFilter.FilterOperator.StartsWith || filter.Operator == Clash.ClashFilter.FilterOperator.Equal)
                        {
                            if (filter.AttributeType == ClashFilter.SimpleType.String)
                            {
                                return filter.FilterValue != null && (filter.FilterValue.ToString() == value || filter.FilterValue.ToString().StartsWith(value));
                            }
                        }
                    }
                    return false;
                });
                foreach (Clash.ClashFilter filter in found)
                {
                    if (!result.Contains(filter.Identifier))
                    {
                        result.Add(filter.Identifier);
                    }
                }
            }
            return result;
        }

        private bool SaveClashFiltersFile(Clash.ClashJob job, List<Clash.ClashFilter> filters, byte version)
        {
            bool success = false;
            if (job != null && filters != null)
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Filter = StruCadSystemStrings.ClashFilterFilesCaption + " (*" + Constants.Files.ClashFiltersExtension + ")|*" + Constants.Files.ClashFiltersExtension + "|" + StruCadSystemStrings.AllFilesCaption + " (*.*)|*.*";
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.FileName = job.Name + Constants.Files.ClashFiltersExtension;
                    saveFileDialog.Title = StruCadSystemStrings.SelectNameClashFilterCaption;
                    saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        success = true;

                        Stream outputStream = null;
                        try
                        {
                            outputStream = new FileStream(saveFileDialog.FileName, FileMode.Create);
                            outputStream.WriteByte(version); // ie. serialization version here for backwards compatible deserialization later

                            using (BinaryWriter writer = new BinaryWriter(outputStream))
                            {
                                writer.Write(filters.Count);

                                filters.ForEach(filter =>
                                {
                                    filter.Serialize(writer);
                                });

                                writer.Flush();
                                writer.Close();
                            }
                        }
                        catch
                        {
                            success = false;
                            if (File.Exists(saveFileDialog.FileName))
                            {
                                File.Delete(saveFileDialog.FileName);
                            }
                        }
                        finally
                        {
                            if (outputStream != null)
                            {
                                outputStream.Close();
                            }
                        }
                    }
                }
            }
            return success;
        }

        private bool LoadClashFilterFile(Clash.ClashJob job)
        {
            bool success = false;
            Stream inputStream = null;

            if (job != null)
            {
                if (job.Filters.Count > 0)
                {
                    if (DialogResult.No == MessageBox.Show(StruCadSystemStrings.FiltersOverwrittenWarningCaption, StruCadSystemStrings.ClashCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                    {
                        return false;
                    }
                }

                try
                {
                    using (OpenFileDialog openFileDialog = new OpenFileDialog())
                    {
                        openFileDialog.Filter = StruCadSystemStrings.ClashFilterFilesCaption + " (*" + Constants.Files.ClashFiltersExtension + ")|*" + Constants.Files.ClashFiltersExtension + "|" + StruCadSystemStrings.AllFilesCaption + " (*.*)|*.*";
                        openFileDialog.CheckFileExists = true;

                        if (openFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (File.Exists(openFileDialog.FileName))
                            {
                                inputStream = new FileStream(openFileDialog.FileName, FileMode.Open);

                                byte version = (byte)inputStream.ReadByte(); // ie. serialization version here for backwards compatible deserialization

                                using (BinaryReader reader = new BinaryReader(inputStream))
                                {
                                    job.Filters.Clear();
                                    int filterCount = reader.ReadInt32();

                                    for (int index = 0; index < filterCount; index++)
                                    {
                                        Clash.ClashFilter filter = new Clash.ClashFilter();
                                        filter.Deserialize(reader);
                                        job.Filters.Add(filter);
                                    }
                                }
                                success = true;
                                PopulateClashJobFilters(job, true);
                            }
                        }
                    }
                }
                catch
                {
                    job.Filters.Clear();
                    success = false;
                }
                finally
                {
                    if (inputStream != null)
                    {
                        inputStream.Close();
                    }
                }
            }

            return success;
        }

        private void UpdateFilterAddRemoveToolEnable()
        {
            bool removeEnable = false;

            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in mFiltersGrid.Selected.Rows)
            {
                Clash.ClashFilter filter = row.Tag as Clash.ClashFilter;
                if (filter != null && mCurrentClashJob != null && mCurrentClashJob.Filters.Contains(filter))
                {
                    removeEnable = true;
                    break;
                }
            }

            Infragistics.Win.UltraWinToolbars.ButtonTool removeToolButton = mClashToolbarsManager.Tools["RemoveClashFilter"] as Infragistics.Win.UltraWinToolbars.ButtonTool;
            if (removeToolButton != null)
            {
                removeToolButton.SharedProps.Enabled = removeEnable && mCurrentClashJob != null && mCurrentClashJob.Locked == false;
            }

            Infragistics.Win.UltraWinToolbars.ButtonTool saveToolButton = mClashToolbarsManager.Tools["SaveClashFilters"] as Infragistics.Win.UltraWinToolbars.ButtonTool;
            if (saveToolButton != null)
            {
                saveToolButton.SharedProps.Enabled = mCurrentClashJob != null && mCurrentClashJob.Locked == false && mCurrentClashJob.Filters.Count > 0;
            }
        }
        #endregion
        #region Event Handlers

        private void ClashToolTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            ClashTabChanged(e);
        }
        #endregion

    }

#endif
}

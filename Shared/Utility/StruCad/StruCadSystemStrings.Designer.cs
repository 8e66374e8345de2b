// Strongly typed access to StruCadSystemStrings.resx.
using System.Globalization;
using System.Resources;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Captions and messages shared by the applications; also read by key (SystemStringHandler, the Localized attributes).
	/// </summary>
	public static class StruCadSystemStrings
	{
		private static ResourceManager mResourceManager;

		public static ResourceManager ResourceManager
		{
			get
			{
				if (mResourceManager == null)
				{
					mResourceManager = new ResourceManager("TALLENEX.Shared.StruCad.StruCadSystemStrings", typeof(StruCadSystemStrings).Assembly);
				}
				return mResourceManager;
			}
		}

		public static CultureInfo Culture { get; set; }

		public static string AboutStruWalkerEvolutionCaption { get { return ResourceManager.GetString("AboutStruWalkerEvolutionCaption", Culture); } }
		public static string AddLogoCaption { get { return ResourceManager.GetString("AddLogoCaption", Culture); } }
		public static string AddLogoWarningCaption { get { return ResourceManager.GetString("AddLogoWarningCaption", Culture); } }
		public static string AdvanceExportFileCaption { get { return ResourceManager.GetString("AdvanceExportFileCaption", Culture); } }
		public static string AllCaption { get { return ResourceManager.GetString("AllCaption", Culture); } }
		public static string AllFilesCaption { get { return ResourceManager.GetString("AllFilesCaption", Culture); } }
		public static string AllMaterialsCaption { get { return ResourceManager.GetString("AllMaterialsCaption", Culture); } }
		public static string AllSupportedImagesCaption { get { return ResourceManager.GetString("AllSupportedImagesCaption", Culture); } }
		public static string AllTexturesCaption { get { return ResourceManager.GetString("AllTexturesCaption", Culture); } }
		public static string AnnotateCaption { get { return ResourceManager.GetString("AnnotateCaption", Culture); } }
		public static string AreaCaption { get { return ResourceManager.GetString("AreaCaption", Culture); } }
		public static string ArrayCaption { get { return ResourceManager.GetString("ArrayCaption", Culture); } }
		public static string AssembliesCaption { get { return ResourceManager.GetString("AssembliesCaption", Culture); } }
		public static string AttributeValueCaption { get { return ResourceManager.GetString("AttributeValueCaption", Culture); } }
		public static string AutoDetectCaption { get { return ResourceManager.GetString("AutoDetectCaption", Culture); } }
		public static string AviCaption { get { return ResourceManager.GetString("AviCaption", Culture); } }
		public static string BIMReviewUnavailableTooltipCaption { get { return ResourceManager.GetString("BIMReviewUnavailableTooltipCaption", Culture); } }
		public static string BIMShare_ImportSuccessful { get { return ResourceManager.GetString("BIMShare_ImportSuccessful", Culture); } }
		public static string BIMShare_ImportSuccessfulTitle { get { return ResourceManager.GetString("BIMShare_ImportSuccessfulTitle", Culture); } }
		public static string BIMShare_SaveSuccessful { get { return ResourceManager.GetString("BIMShare_SaveSuccessful", Culture); } }
		public static string BIMShare_SaveSuccessfulTitle { get { return ResourceManager.GetString("BIMShare_SaveSuccessfulTitle", Culture); } }
		public static string BocadFileCaption { get { return ResourceManager.GetString("BocadFileCaption", Culture); } }
		public static string BoltCaption { get { return ResourceManager.GetString("BoltCaption", Culture); } }
		public static string BooleanCaption { get { return ResourceManager.GetString("BooleanCaption", Culture); } }
		public static string CalculatePartOrderCaption { get { return ResourceManager.GetString("CalculatePartOrderCaption", Culture); } }
		public static string CalculatingObjectsCaption { get { return ResourceManager.GetString("CalculatingObjectsCaption", Culture); } }
		public static string CameraPathCaption { get { return ResourceManager.GetString("CameraPathCaption", Culture); } }
		public static string ClashCaption { get { return ResourceManager.GetString("ClashCaption", Culture); } }
		public static string ClashFilterFilesCaption { get { return ResourceManager.GetString("ClashFilterFilesCaption", Culture); } }
		public static string ClashFiltersInvalidCaption { get { return ResourceManager.GetString("ClashFiltersInvalidCaption", Culture); } }
		public static string ClashMissingViewPointWarningCaption { get { return ResourceManager.GetString("ClashMissingViewPointWarningCaption", Culture); } }
		public static string ClashMultipleJobsSelectedCaption { get { return ResourceManager.GetString("ClashMultipleJobsSelectedCaption", Culture); } }
		public static string ClashNoClashJobSelectedCaption { get { return ResourceManager.GetString("ClashNoClashJobSelectedCaption", Culture); } }
		public static string ClashNoClashSelectionsCaption { get { return ResourceManager.GetString("ClashNoClashSelectionsCaption", Culture); } }
		public static string ClashNoVisibleResultSelectedWarningCaption { get { return ResourceManager.GetString("ClashNoVisibleResultSelectedWarningCaption", Culture); } }
		public static string ClashOptionsInvalidCaption { get { return ResourceManager.GetString("ClashOptionsInvalidCaption", Culture); } }
		public static string ClashSelectResultWarningCaption { get { return ResourceManager.GetString("ClashSelectResultWarningCaption", Culture); } }
		public static string ClashSetMixedSelectionWarning { get { return ResourceManager.GetString("ClashSetMixedSelectionWarning", Culture); } }
		public static string ClashWithErrorsCaption { get { return ResourceManager.GetString("ClashWithErrorsCaption", Culture); } }
		public static string ClipCaption { get { return ResourceManager.GetString("ClipCaption", Culture); } }
		public static string ColorLegendCaption { get { return ResourceManager.GetString("ColorLegendCaption", Culture); } }
		public static string CompareCaption { get { return ResourceManager.GetString("CompareCaption", Culture); } }
		public static string ConfirmSaveAsCaption { get { return ResourceManager.GetString("ConfirmSaveAsCaption", Culture); } }
		public static string ConfirmUpdateCaption { get { return ResourceManager.GetString("ConfirmUpdateCaption", Culture); } }
		public static string ConfirmViewpointUpdateCaption { get { return ResourceManager.GetString("ConfirmViewpointUpdateCaption", Culture); } }
		public static string CreatedByCaption { get { return ResourceManager.GetString("CreatedByCaption", Culture); } }
		public static string CustomGapCaption { get { return ResourceManager.GetString("CustomGapCaption", Culture); } }
		public static string DXCaption { get { return ResourceManager.GetString("DXCaption", Culture); } }
		public static string DYCaption { get { return ResourceManager.GetString("DYCaption", Culture); } }
		public static string DZCaption { get { return ResourceManager.GetString("DZCaption", Culture); } }
		public static string DataValidityUncertainCaption { get { return ResourceManager.GetString("DataValidityUncertainCaption", Culture); } }
		public static string DateCaption { get { return ResourceManager.GetString("DateCaption", Culture); } }
		public static string DateTimeCaption { get { return ResourceManager.GetString("DateTimeCaption", Culture); } }
		public static string DefaultAttributeName { get { return ResourceManager.GetString("DefaultAttributeName", Culture); } }
		public static string DefaultScreenshotFilename { get { return ResourceManager.GetString("DefaultScreenshotFilename", Culture); } }
		public static string DeleteGanttChartCaption { get { return ResourceManager.GetString("DeleteGanttChartCaption", Culture); } }
		public static string DeleteGanttChartPromptCaption { get { return ResourceManager.GetString("DeleteGanttChartPromptCaption", Culture); } }
		public static string DirectionalCaption { get { return ResourceManager.GetString("DirectionalCaption", Culture); } }
		public static string DrawingsCaption { get { return ResourceManager.GetString("DrawingsCaption", Culture); } }
		public static string ErrorCaption { get { return ResourceManager.GetString("ErrorCaption", Culture); } }
		public static string FalseCaption { get { return ResourceManager.GetString("FalseCaption", Culture); } }
		public static string FiltersOverwrittenWarningCaption { get { return ResourceManager.GetString("FiltersOverwrittenWarningCaption", Culture); } }
		public static string FixMissingWeldThicknessCaption { get { return ResourceManager.GetString("FixMissingWeldThicknessCaption", Culture); } }
		public static string FloatCaption { get { return ResourceManager.GetString("FloatCaption", Culture); } }
		public static string GanttChartCaption { get { return ResourceManager.GetString("GanttChartCaption", Culture); } }
		public static string GanttChartExistsCaption { get { return ResourceManager.GetString("GanttChartExistsCaption", Culture); } }
		public static string GanttChartSummaryCaption { get { return ResourceManager.GetString("GanttChartSummaryCaption", Culture); } }
		public static string HoleAddArrayCaption { get { return ResourceManager.GetString("HoleAddArrayCaption", Culture); } }
		public static string HoleAddXFlipArraysCaption { get { return ResourceManager.GetString("HoleAddXFlipArraysCaption", Culture); } }
		public static string HoleAddYFlipArraysCaption { get { return ResourceManager.GetString("HoleAddYFlipArraysCaption", Culture); } }
		public static string HoleArrayComponentItemCaption { get { return ResourceManager.GetString("HoleArrayComponentItemCaption", Culture); } }
		public static string HoleArrayPropertiesCaption { get { return ResourceManager.GetString("HoleArrayPropertiesCaption", Culture); } }
		public static string HoleArraysCaption { get { return ResourceManager.GetString("HoleArraysCaption", Culture); } }
		public static string HoleArraysClashCaption { get { return ResourceManager.GetString("HoleArraysClashCaption", Culture); } }
		public static string HoleCloneCaption { get { return ResourceManager.GetString("HoleCloneCaption", Culture); } }
		public static string HoleCreationFormCaption { get { return ResourceManager.GetString("HoleCreationFormCaption", Culture); } }
		public static string HoleDrillOkCaption { get { return ResourceManager.GetString("HoleDrillOkCaption", Culture); } }
		public static string HolePropertiesFormCaption { get { return ResourceManager.GetString("HolePropertiesFormCaption", Culture); } }
		public static string HoleResetArraysCaption { get { return ResourceManager.GetString("HoleResetArraysCaption", Culture); } }
		public static string HoleRotateArraysCaption { get { return ResourceManager.GetString("HoleRotateArraysCaption", Culture); } }
		public static string HoleTypeCaption { get { return ResourceManager.GetString("HoleTypeCaption", Culture); } }
		public static string IFCFileCaption { get { return ResourceManager.GetString("IFCFileCaption", Culture); } }
		public static string IFCFileZipCaption { get { return ResourceManager.GetString("IFCFileZipCaption", Culture); } }
		public static string IModelFileCaption { get { return ResourceManager.GetString("IModelFileCaption", Culture); } }
		public static string IgesFileCaption { get { return ResourceManager.GetString("IgesFileCaption", Culture); } }
		public static string ImperialCaption { get { return ResourceManager.GetString("ImperialCaption", Culture); } }
		public static string InconsistentPartsBriefCaption { get { return ResourceManager.GetString("InconsistentPartsBriefCaption", Culture); } }
		public static string InconsistentPartsCaption { get { return ResourceManager.GetString("InconsistentPartsCaption", Culture); } }
		public static string InconsistentWeldingBriefCaption { get { return ResourceManager.GetString("InconsistentWeldingBriefCaption", Culture); } }
		public static string InconsistentWeldingCaption { get { return ResourceManager.GetString("InconsistentWeldingCaption", Culture); } }
		public static string InformationCaption { get { return ResourceManager.GetString("InformationCaption", Culture); } }
		public static string InitialisingCaption { get { return ResourceManager.GetString("InitialisingCaption", Culture); } }
		public static string IntegerCaption { get { return ResourceManager.GetString("IntegerCaption", Culture); } }
		public static string ItemCaption { get { return ResourceManager.GetString("ItemCaption", Culture); } }
		public static string ItemsCaption { get { return ResourceManager.GetString("ItemsCaption", Culture); } }
		public static string KeyFrameCaption { get { return ResourceManager.GetString("KeyFrameCaption", Culture); } }
		public static string KilogramsCaption { get { return ResourceManager.GetString("KilogramsCaption", Culture); } }
		public static string LeaveAssemblyWeldingCaption { get { return ResourceManager.GetString("LeaveAssemblyWeldingCaption", Culture); } }
		public static string LeaveComparisonModeCaption { get { return ResourceManager.GetString("LeaveComparisonModeCaption", Culture); } }
		public static string LengthCaption { get { return ResourceManager.GetString("LengthCaption", Culture); } }
		public static string LightCaption { get { return ResourceManager.GetString("LightCaption", Culture); } }
		public static string LightsCaption { get { return ResourceManager.GetString("LightsCaption", Culture); } }
		public static string LongTonsCaption { get { return ResourceManager.GetString("LongTonsCaption", Culture); } }
		public static string LorviViaSharedFileCaption { get { return ResourceManager.GetString("LorviViaSharedFileCaption", Culture); } }
		public static string MarkUpCaption { get { return ResourceManager.GetString("MarkUpCaption", Culture); } }
		public static string MaterialCollectionDisplayNameCaption { get { return ResourceManager.GetString("MaterialCollectionDisplayNameCaption", Culture); } }
		public static string MaterialsCaption { get { return ResourceManager.GetString("MaterialsCaption", Culture); } }
		public static string MeasureCaption { get { return ResourceManager.GetString("MeasureCaption", Culture); } }
		public static string MetricCaption { get { return ResourceManager.GetString("MetricCaption", Culture); } }
		public static string MetricTonsCaption { get { return ResourceManager.GetString("MetricTonsCaption", Culture); } }
		public static string MinimumDistanceCalculatingCaption { get { return ResourceManager.GetString("MinimumDistanceCalculatingCaption", Culture); } }
		public static string ModelDataCaption { get { return ResourceManager.GetString("ModelDataCaption", Culture); } }
		public static string ModifiedCaption { get { return ResourceManager.GetString("ModifiedCaption", Culture); } }
		public static string MoveCaption { get { return ResourceManager.GetString("MoveCaption", Culture); } }
		public static string NameCaption { get { return ResourceManager.GetString("NameCaption", Culture); } }
		public static string NameSpecifiedinUseCaption { get { return ResourceManager.GetString("NameSpecifiedinUseCaption", Culture); } }
		public static string NeedsReviewCaption { get { return ResourceManager.GetString("NeedsReviewCaption", Culture); } }
		public static string NewGanttChartCaption { get { return ResourceManager.GetString("NewGanttChartCaption", Culture); } }
		public static string NewSelectionSetCaption { get { return ResourceManager.GetString("NewSelectionSetCaption", Culture); } }
		public static string NoCaption { get { return ResourceManager.GetString("NoCaption", Culture); } }
		public static string NotOKCaption { get { return ResourceManager.GetString("NotOKCaption", Culture); } }
		public static string NotesCaption { get { return ResourceManager.GetString("NotesCaption", Culture); } }
		public static string NullLabelCaption { get { return ResourceManager.GetString("NullLabelCaption", Culture); } }
		public static string OKCaption { get { return ResourceManager.GetString("OKCaption", Culture); } }
		public static string OverviewCaption { get { return ResourceManager.GetString("OverviewCaption", Culture); } }
		public static string OverwriteExistingChartCaption { get { return ResourceManager.GetString("OverwriteExistingChartCaption", Culture); } }
		public static string OverwritePromptCaption { get { return ResourceManager.GetString("OverwritePromptCaption", Culture); } }
		public static string PartOrderCaption { get { return ResourceManager.GetString("PartOrderCaption", Culture); } }
		public static string PointCaption { get { return ResourceManager.GetString("PointCaption", Culture); } }
		public static string PositionXCaption { get { return ResourceManager.GetString("PositionXCaption", Culture); } }
		public static string PoundsCaption { get { return ResourceManager.GetString("PoundsCaption", Culture); } }
		public static string SDSTwoXmlFileCaption { get { return ResourceManager.GetString("SDSTwoXmlFileCaption", Culture); } }
		public static string ScribeGroupPropertiesFormCaption { get { return ResourceManager.GetString("ScribeGroupPropertiesFormCaption", Culture); } }
		public static string ScribeTextPropertiesFormCaption { get { return ResourceManager.GetString("ScribeTextPropertiesFormCaption", Culture); } }
		public static string SearchCommandsCaption { get { return ResourceManager.GetString("SearchCommandsCaption", Culture); } }
		public static string SectioningCaption { get { return ResourceManager.GetString("SectioningCaption", Culture); } }
		public static string SelectNameClashFilterCaption { get { return ResourceManager.GetString("SelectNameClashFilterCaption", Culture); } }
		public static string SelectNewSelectionSetAlreadyExistsCaption { get { return ResourceManager.GetString("SelectNewSelectionSetAlreadyExistsCaption", Culture); } }
		public static string SelectNewSelectionSetNameCaption { get { return ResourceManager.GetString("SelectNewSelectionSetNameCaption", Culture); } }
		public static string SelectionSetCaption { get { return ResourceManager.GetString("SelectionSetCaption", Culture); } }
		public static string ShortTonsCaption { get { return ResourceManager.GetString("ShortTonsCaption", Culture); } }
		public static string SkyBoxesCaption { get { return ResourceManager.GetString("SkyBoxesCaption", Culture); } }
		public static string SpotCaption { get { return ResourceManager.GetString("SpotCaption", Culture); } }
		public static string StaticTexturesCaption { get { return ResourceManager.GetString("StaticTexturesCaption", Culture); } }
		public static string StatusCaption { get { return ResourceManager.GetString("StatusCaption", Culture); } }
		public static string StepFileCaption { get { return ResourceManager.GetString("StepFileCaption", Culture); } }
		public static string StringCaption { get { return ResourceManager.GetString("StringCaption", Culture); } }
		public static string StruCadClashesCaption { get { return ResourceManager.GetString("StruCadClashesCaption", Culture); } }
		public static string StruWalkerEvolutionApplicationCaption { get { return ResourceManager.GetString("StruWalkerEvolutionApplicationCaption", Culture); } }
		public static string StruWalkerFileCaption { get { return ResourceManager.GetString("StruWalkerFileCaption", Culture); } }
		public static string StruWalkerGanttChartFileCaption { get { return ResourceManager.GetString("StruWalkerGanttChartFileCaption", Culture); } }
		public static string StruWalkerVersionCaption { get { return ResourceManager.GetString("StruWalkerVersionCaption", Culture); } }
		public static string TrueCaption { get { return ResourceManager.GetString("TrueCaption", Culture); } }
		public static string UIToolDeselectAllCaption { get { return ResourceManager.GetString("UIToolDeselectAllCaption", Culture); } }
		public static string UIToolHierarchicalViewCaption { get { return ResourceManager.GetString("UIToolHierarchicalViewCaption", Culture); } }
		public static string UnsupportedExtensionCaption { get { return ResourceManager.GetString("UnsupportedExtensionCaption", Culture); } }
		public static string UserAttributesCaption { get { return ResourceManager.GetString("UserAttributesCaption", Culture); } }
		public static string VideoExtensionNotSupportedCaption { get { return ResourceManager.GetString("VideoExtensionNotSupportedCaption", Culture); } }
		public static string ViewPointsCaption { get { return ResourceManager.GetString("ViewPointsCaption", Culture); } }
		public static string VisibleCaption { get { return ResourceManager.GetString("VisibleCaption", Culture); } }
		public static string VolumeCaption { get { return ResourceManager.GetString("VolumeCaption", Culture); } }
		public static string WarningCaption { get { return ResourceManager.GetString("WarningCaption", Culture); } }
		public static string WeightCaption { get { return ResourceManager.GetString("WeightCaption", Culture); } }
		public static string WeldBatchEditCaption { get { return ResourceManager.GetString("WeldBatchEditCaption", Culture); } }
		public static string WeldCaption { get { return ResourceManager.GetString("WeldCaption", Culture); } }
		public static string WeldCheckFixToolsInformationCaption { get { return ResourceManager.GetString("WeldCheckFixToolsInformationCaption", Culture); } }
		public static string WeldSizeReducedCaption { get { return ResourceManager.GetString("WeldSizeReducedCaption", Culture); } }
		public static string WeldsCaption { get { return ResourceManager.GetString("WeldsCaption", Culture); } }
		public static string WeldsGridTitle { get { return ResourceManager.GetString("WeldsGridTitle", Culture); } }
		public static string WmvCaption { get { return ResourceManager.GetString("WmvCaption", Culture); } }
		public static string YesCaption { get { return ResourceManager.GetString("YesCaption", Culture); } }
	}
}

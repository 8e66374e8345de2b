using TALLENEX.Shared.Utility;

namespace TALLENEX.SharedLogic.LinkedFiles.Cam
{
	/// <summary>
	/// What a Cam viewer window offers the shell that hosts it.
	/// </summary>
	public interface ICamViewerInterface
	{
		void SetStatusText(string status);
	}

	/// <summary>
	/// An MDI shell hosting Cam viewers: the display settings the viewers copy, and the veto of
	/// closing when a viewer cancels.
	/// </summary>
	public interface IStruCNCShellInterface
	{
		bool DisplayAllFaces { get; }
		bool DisplayLimits { get; }
		bool DisplaySectionLines { get; }
		bool FirstAngleProjection { get; }
		UnitsOfMeasurement Units { get; }
		int ImperialPrecision { get; }
		bool PreventClose { set; }
	}
}

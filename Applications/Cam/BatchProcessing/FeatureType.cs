/*
 * Feature categories a batch rule can target: dimensions, holes, scribes and cuts.
 */
namespace TALLENEX.Applications.Cam.BatchProcessing
{
	public enum FeatureType
	{
		PieceDimensions,
		Hole,		
		Scribe,
		Cuts
	}
}

/*
 * The four cut properties that a batch filter can test.
 */
namespace TALLENEX.Applications.Cam.BatchProcessing
{
	public enum CutsFilters
	{
		CutType,
		PrimaryCutFace,
		PrimaryCutFaceSide,
		PrimaryCutFaceSpan
	}
}

/*
 * Three scribe text settings for batch processing: size, rotation and content.
 */
namespace TALLENEX.Applications.Cam.BatchProcessing
{
	public enum ScribeParameters
	{
		TextSizeBatch,
		TextRotationBatch,
		TextContentBatch
	}
}

/*
 * The single parameter of the batch length actions: piece length.
 */
namespace TALLENEX.Applications.Cam.BatchProcessing
{
	public enum ExtendLengthParameters
	{
		PieceLength
	}
}

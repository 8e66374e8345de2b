/*
 * Callback that receives a cope and the face and side that were edited.
 */
namespace TALLENEX.Applications.Cam
{
	public delegate void DelegateResolveEditedFace(Cope cope, FaceType editedFaceType, CopeSide editedCopeSide);
}

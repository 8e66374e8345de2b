/*
 * Declares the cope match test signature. It takes extracted edges per face, a pattern, a cope, a
 * side and extra values, and returns a bool.
 */
using System;
using System.Collections.Generic;
using TALLENEX.Applications.Cam.Geometry;


namespace TALLENEX.Applications.Cam
{
	public delegate bool DelegateCopeMatch(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, 
		CopeSide copeSide, List<ValueType> delegateParams);
}

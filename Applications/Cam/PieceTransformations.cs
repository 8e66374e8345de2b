/*
 * Builds a quarter-turn rotation about X on first use and returns the stored matrix after that.
 */
using System;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
	static internal class PieceTransformations
	{
		static Matrix4 standardPieceRotation = Matrix4.Identity;
		static bool standardPieceRotationInitialised = false;
		
		static internal Matrix4 StandardPieceRotation
		{
			get
			{
				if(! standardPieceRotationInitialised)
				{
					standardPieceRotation = Matrix4.Identity;
					// Euler angles π/2, 0, 0: a 90° turn about X, no translation.
					standardPieceRotation.Matrix3 *= Matrix3.EulerAnglesXYZ( Math.PI / 2.0, 0.0, 0.0 );
					standardPieceRotationInitialised = true;
				}
				return standardPieceRotation;
			}
		}
	}
}

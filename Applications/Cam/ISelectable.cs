using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Provides the functionality that the New Cope Dialog requires to render and move shapes. 
    /// This interface is implemented by the View Classes for the New Cope dialog.
    /// </summary>
	public interface ISelectable
	{
        /// <summary>
        /// Gets or sets a value indicating whether the view is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
		bool Selected { get; set; }

        /// <summary>
        /// Gets the FaceType of the feature.  Each feature is attached to a particular flange/part of the profile.
        /// </summary>
        /// <value>The type of the face.</value>
		FaceType Face { get; }

        /// <summary>
        /// Returns a value indicating whether the feature can be movied by the user with the mouse.
        /// Holes are movable, features such as the piece dimensions are not.
        /// This property allows some proctection against the component being moved.
        /// </summary>
        /// <value><c>true</c> if this instance is movable; otherwise, <c>false</c>.</value>
        bool IsMovable { get; }

        /// <summary>
        /// Gets or sets the position of the hole relative to its parent.  
        /// e.g. the relative position with respect to the bottom flange of a hole on the top flange would be (2, -20).
        /// </summary>
        /// <value>The position.</value>
		Vector2 Position { get; set; }

        /// <summary>
        /// Gets the global position of the feature with respect to the component coordinate system.
        /// </summary>
        /// <returns>The feature's global position.</returns>
		Vector2 GetGlobalPosition();
	}
}

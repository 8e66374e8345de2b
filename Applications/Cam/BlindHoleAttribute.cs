using System;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Represents a blind hole to be attached to an property in the properties dialog.
    /// </summary>
    /// <remarks><para>This attribute simply contains a Boolean value set when the
    /// object member is applied, if this value is false the member will not be
    /// visible to the user in the properties dialog.</para></remarks>
    public sealed class BlindHoleAttribute : Attribute
    {
        /// <summary>
        /// Set only in the constructor, so each applied attribute carries one fixed value.
        /// </summary>
        private bool mIsBlindHole;

        /// <summary>
        /// Initializes a new instance of the <see cref="BlindHoleAttribute"/> class.
        /// </summary>
        /// <param name="isBlindHole">if set to <c>true</c> [is blind hole].</param>
        public BlindHoleAttribute(bool isBlindHole)
        {
           // False hides the decorated property in the properties dialog when a blind hole is
           // being edited.
           mIsBlindHole = isBlindHole;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is blind hole.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is blind hole; otherwise, <c>false</c>.
        /// </value>
        public bool IsBlindHole
        {
            get
            {
                return mIsBlindHole;
            }
        }
    }
}

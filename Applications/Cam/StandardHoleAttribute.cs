using System;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Represents a hole to be attached to an property in the properties dialog.
    /// </summary>
    /// <remarks><para>This attribute simply contains a Boolean value set when the
    /// object member is applied, if this value is false the member will not be
    /// visible to the user in the properties dialog.</para></remarks>
    public sealed class StandardHoleAttribute : Attribute
    {
        /// <summary>
        /// Set only in the constructor, so the value is fixed for each use of the attribute.
        /// </summary>
        private bool mIsStandardHole;

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardHoleAttribute"/> class.
        /// </summary>
        /// <param name="isHole">if set to <c>true</c> [is hole].</param>
        public StandardHoleAttribute(bool isHole)
        {
            // False hides the decorated property in the properties dialog when a standard hole is
            // being edited.
            mIsStandardHole = isHole;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is standard hole.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is standard hole; otherwise, <c>false</c>.
        /// </value>
        public bool IsStandardHole
        {
            get
            {
                return mIsStandardHole;
            }
        }
    }
}

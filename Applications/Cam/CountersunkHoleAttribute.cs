using System;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Represents a countersunk or counterbored hole to be attached to an property in the properties dialog.
    /// </summary>
    /// <remarks><para>This attribute simply contains a Boolean value set when the
    /// object member is applied, if this value is false the member will not be
    /// visible to the user in the properties dialog.</para></remarks>
    public sealed class CountersunkHoleAttribute : Attribute
    {
        /// <summary>
        /// Covers both countersunk and counterbored holes, and is set only in the constructor.
        /// </summary>
        private bool mIsCountersunkHole;

        /// <summary>
        /// Initializes a new instance of the <see cref="CountersunkHoleAttribute"/> class.
        /// </summary>
        /// <param name="isCountersunkHole">if set to <c>true</c> [is countersunk hole].</param>
        public CountersunkHoleAttribute(bool isCountersunkHole)
        {
            // False hides the decorated property in the properties dialog when a countersunk or
            // counterbored hole is being edited.
            mIsCountersunkHole = isCountersunkHole;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is countersunk hole.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is countersunk hole; otherwise, <c>false</c>.
        /// </value>
        public bool IsCountersunkHole
        {
            get
            {
                return mIsCountersunkHole;
            }
        }
    }
}

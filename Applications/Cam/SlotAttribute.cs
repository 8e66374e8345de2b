using System;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Represents a slot type hole to be attached to an property in the properties dialog.
    /// </summary>
    /// <remarks><para>This attribute simply contains a Boolean value set when the
    /// object member is applied, if this value is false the member will not be
    /// visible to the user in the properties dialog.</para></remarks>
    public sealed class SlotAttribute : Attribute
    {
        /// <summary>
        /// Set only in the constructor, so the flag cannot change after the attribute is applied.
        /// </summary>
        private bool mIsSlot;

        /// <summary>
        /// Initializes a new instance of the <see cref="SlotAttribute"/> class.
        /// </summary>
        /// <param name="isSlot">if set to <c>true</c> [is slot].</param>
        public SlotAttribute(bool isSlot)
        {
            // False hides the decorated property in the properties dialog when a slot is being
            // edited.
            mIsSlot = isSlot;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is slot.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is slot; otherwise, <c>false</c>.
        /// </value>
        public bool IsSlot
        {
            get
            {
                return mIsSlot;
            }
        }
    }
}

using TALLENEX.Applications.Cam.Controls;
using System;
using System.Linq;
using System.ComponentModel;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// base scribe meta data class
    /// </summary>
    public abstract class ScribeData
    {
        /// <summary>
        /// To copy the values from one scribe data to another.
        /// Used by the undo tool
        /// </summary>
        /// <returns></returns>
        public abstract ScribeData Clone();
    }

    [TypeConverter(typeof(PropertySorter))]
    public class ScribeWWeldMarkingData : ScribeData
    {
        /// <summary>
        /// Each id stays Guid.Empty until the constructor sets it, and no setter exists afterwards.
        /// </summary>
        private Guid mWeldGuid = Guid.Empty;
        private Guid mPrimaryGuid = Guid.Empty;
        private Guid mSecondaryGuid = Guid.Empty;

        /// <summary>
        /// contruct to mark a weld from other scribe data markings
        /// </summary>
        /// <param name="weldGuid"></param>
        /// <param name="primaryGuid">first part of the weld</param>
        /// <param name="secondaryGuid">second part of the weld</param>
        public ScribeWWeldMarkingData(Guid weldGuid, Guid primaryGuid, Guid secondaryGuid)
        {
            this.mWeldGuid = weldGuid;
            this.mPrimaryGuid = primaryGuid;
            this.mSecondaryGuid = secondaryGuid;
        }

        [PropertyOrder(0)]
        public Scribe.GroupType GroupType
        {
            get { return Scribe.GroupType.WeldMarking; }
        }

        [PropertyOrder(1)]
        public Guid WeldGuid
        {
            get { return mWeldGuid; }
        }

        [PropertyOrder(2)]
        public Guid PrimaryGuid
        {
            get { return mPrimaryGuid; }
        }

        [PropertyOrder(3)]
        public Guid SecondaryGuid
        {
            get { return mSecondaryGuid; }
        }

        /// <summary>
        /// To copy the values from one scribe data to another.
        /// Used by the undo tool
        /// </summary>
        /// <returns></returns>
        public override ScribeData Clone()
        {
            // structure of identical classes means a simple implementation
            ScribeWWeldMarkingData copy = new ScribeWWeldMarkingData(this.WeldGuid, this.PrimaryGuid, this.SecondaryGuid);
            return copy;
        }
    }

    [TypeConverter(typeof(PropertySorter))]
    public class ScribeLayoutMarkingData : ScribeData
    {
        private Guid mPrimaryGuid = Guid.Empty;
        private Guid mSecondaryGuid = Guid.Empty;

        public ScribeLayoutMarkingData(Guid primaryGuid, Guid secondaryGuid)
        {
            this.mPrimaryGuid = primaryGuid;
            this.mSecondaryGuid = secondaryGuid;
        }

        [PropertyOrder(0)]
        public Scribe.GroupType GroupType
        {
            get { return Scribe.GroupType.LayoutMarking; }
        }

        [PropertyOrder(1)]
        public Guid PrimaryGuid
        {
            get { return this.mPrimaryGuid; }
        }

        [PropertyOrder(2)]
        public Guid SecondaryGuid
        {
            get { return this.mSecondaryGuid; }
        }

        /// <summary>
        /// To copy the values from one scribe data to another.
        /// Used by the undo tool
        /// </summary>
        /// <returns></returns>
        public override ScribeData Clone()
        {
            // structure of identical classes means a simple implementation
            ScribeLayoutMarkingData copy = new ScribeLayoutMarkingData(this.PrimaryGuid, this.SecondaryGuid);
            return copy;
        }
    }
}

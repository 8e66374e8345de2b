using System;
using System.Collections.Generic;
using System.Linq;

using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.Cam.BatchProcessing
{
    [Serializable]
    public class BatchFilter
    {
        #region Attriubutes

        private Enum mFilterBy;
        private FilterOperation mOperation;
        private Object mValue;

        #endregion Attriubutes

        #region Properties

        public Enum FilterBy
        {
            get
            {
                return mFilterBy;
            }

            set
            {
                mFilterBy = value;
            }
        }

        public FilterOperation Operation
        {
            get
            {
                return mOperation;
            }

            set
            {
                mOperation = value;
            }
        }

        public Object Value
        {
            get
            {
                return mValue;
            }

            set
            {
                mValue = value;
            }
        }

        #endregion Properties

        #region Methods

        public override string ToString()
        {
            // The value can hold anything e.g. DIN55028 and allows us to use the enum name
            // instead of a meaningless number from the enum value.  We can try to parse the value as a number - if it
            // works we just show it and assume it is a double, otherwise we use it to get 
            // a localised enum value.

            double tryValueDummy = 0.0;            
            // mValue must not be null, because ToString is called on it before the value is
            // formatted.
            bool success = double.TryParse(mValue.ToString(), out tryValueDummy);
                        
            string value = string.Empty;
            if(success)
            {
                value = mValue.ToString();
            }
            else
            {
                value = mValue.GetLocalisedEnumValue();
            }

            return String.Format("{0} {1} {2}", this.mFilterBy.GetLocalisedEnumValue(), this.mOperation.GetLocalisedEnumValue(), value);
        }

        /// <summary>
        /// applyFilter applies the criteria to the iterator of features e.g. a list of holes to discover how many features match the 
        /// filter and return hose features to apply the BatchAction()
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public IEnumerable<Object> ApplyFilter(IEnumerable<Object> features, FeatureType featureType)
        {
            List<Object> filteredFeatures = new List<object>();
                       
            foreach (Object feature in features)
            {                
                // Check if the feature can use the criteria to match against - different FeatureTypes (Holes, Scribes) and each
                // FeatureType has a limited subset of possible criteria that we can evaulate - this lookup
                // discard those features that cannot be checked with this criteria.
                Object featureValue = BatchProcessor.GetValue(featureType, this.mFilterBy, feature);
                if (featureValue != null)
                {
                    // Determine if the feature value matches the criteria (filter)
                    bool matchesCriteria = false;
                    switch(mOperation)
                    {
                        case FilterOperation.EqualTo:
                            // Equality uses Equals on the boxed values, so a stored int and a
                            // double with the same number do not count as equal.
                            matchesCriteria = featureValue.Equals(mValue);
                            break;

                        case FilterOperation.NotEqualTo:
                            matchesCriteria = !(featureValue.Equals(mValue));
                            break;

                        case FilterOperation.GreaterThan:
                            // Ordered comparisons convert both sides to double. A value that
                            // cannot be converted throws instead of failing to match.
                            matchesCriteria = Convert.ToDouble(featureValue) > Convert.ToDouble(mValue);
                            break;

                        case FilterOperation.GreaterThanOrEqualTo:
                            matchesCriteria = Convert.ToDouble(featureValue) >= Convert.ToDouble(mValue);
                            break;

                        case FilterOperation.LessThan:
                            matchesCriteria = Convert.ToDouble(featureValue) < Convert.ToDouble(mValue);
                            break;

                        case FilterOperation.LessThanOrEqualTo:
                            matchesCriteria = Convert.ToDouble(featureValue) <= Convert.ToDouble(mValue);
                            break;
                    }

                    // Add the feature that matches the criteria
                    if(matchesCriteria)
                    {
                        filteredFeatures.Add(feature);
                    }
                }
            }
            
            return filteredFeatures;
        }

        #endregion Methods
    }
}

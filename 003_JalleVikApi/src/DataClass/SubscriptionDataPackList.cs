/*
 * Wraps a list of SubscriptionDataPack entries together with a LastUpdated string. The list is
 * kept by reference and reads null until assigned.
 */
namespace JalleVik.Api.DataClass
{
    using System.Collections.Generic;

    public class SubscriptionDataPackList : ModelBase
    {
        private List<SubscriptionDataPack> _dataItems;

        /// <summary>
        /// A string here, while MyJourney and SingleItemData type their LastUpdated as object.
        /// </summary>
        private string _lastUpdated;

        public List<SubscriptionDataPack> DataItems
        {
            get
            {
                return this._dataItems;
            }

            set
            {
                this._dataItems = value;
            }
        }

        public string LastUpdated
        {
            get
            {
                return this._lastUpdated;
            }

            set
            {
                this._lastUpdated = value;
            }
        }
    }
}

/*
 * Wraps one list of id strings. The list is kept by reference and reads null until assigned, so
 * check it before enumerating.
 */
namespace JalleVik.Api.DataClass
{
    using System.Collections.Generic;

    public class RentedIdData : ModelBase
    {
        private List<string> _rentedIds;

        public List<string> RentedIds
        {
            get
            {
                return this._rentedIds;
            }

            set
            {
                this._rentedIds = value;
            }
        }
    }
}

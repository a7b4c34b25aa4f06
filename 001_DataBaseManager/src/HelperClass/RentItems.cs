using System;
using System.Collections.Generic;

namespace DataBaseManager.HelperClass
{
    /// <summary>
    /// The rented song ids of one collection, stored by RentIds under the key "id-type".
    /// </summary>
    public class RentItems
    {
        public string Key { get; set; }
        public List<string> Items { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}

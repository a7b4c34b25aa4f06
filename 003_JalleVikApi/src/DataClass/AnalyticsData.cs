/*
 * Carries a timestamp, an id and an events list that starts empty instead of null.
 */
using JalleVik.Api.Anylytics;

namespace JalleVik.Api.DataClass
{
    using System.Collections.Generic;

    public class AnalyticsData
    {
        public long timestamp { get; set; }

        public string id { get; set; }

        public List<AnylyticsEventData> events = new List<AnylyticsEventData>();
    }
}

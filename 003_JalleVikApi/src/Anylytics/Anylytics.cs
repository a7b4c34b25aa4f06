/*
 * Turns an AnylyticsEventData into an analytics JSON string. Its tick-based timestamp is rewritten
 * as whole seconds since 1 January 1970, an empty language becomes "en", and null members are left
 * out of the output.
 */
using Newtonsoft.Json;
using System;

namespace JalleVik.Api.Anylytics
{
    public class Anylytics
    {
        /// <summary>
        /// Gives the current UTC time as whole seconds since 1970, with the fraction cut off.
        /// </summary>
        private Int64 getCurrentTimeStamp()
        {
            TimeSpan baseTime = new TimeSpan(new DateTime(1970, 1, 1).Ticks);
            TimeSpan current = new TimeSpan(DateTime.UtcNow.Ticks);
            TimeSpan finalTimespan = current - baseTime;
            return (Int64)finalTimespan.TotalSeconds;
        }

        public static string AnylyticsJsonInString(AnylyticsEventData aed)
        {
            // The timestamp is read as DateTime ticks and then overwritten in the caller's object
            // with seconds. For example, 621355968000000000 plus 50,000,000 ticks becomes 5. A
            // negative value makes the DateTime constructor throw.
            TimeSpan baseTime = new TimeSpan(new DateTime(aed.timestamp).Ticks);
            TimeSpan base1970 = new TimeSpan(new DateTime(1970, 1, 1).Ticks);
            TimeSpan finaltimespan = baseTime - base1970;

            if (string.IsNullOrEmpty(aed.lang))
            {
                aed.lang = "en";
            }
            aed.timestamp = (Int64)finaltimespan.TotalSeconds;
            JsonSerializerSettings jsonSetting = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            return JsonConvert.SerializeObject(aed, jsonSetting);
        }
    }
}

/*
 * Shapes the analytics event that Anylytics.AnylyticsJsonInString serializes: an outer record with
 * timestamp, language, event type and priority, plus a MetaData object of optional details.
 * Newtonsoft writes each property under its name exactly as spelled, so renaming a property
 * changes its JSON key.
 */
using System;
using System.Collections.Generic;

namespace JalleVik.Api.Anylytics
{
    public class AnylyticsEventData
    {
        /// <summary>
        /// Holds DateTime ticks when passed to AnylyticsJsonInString, which replaces the value with
        /// seconds since 1970. As a non-nullable Int64 it is always written, 0 included.
        /// </summary>
        public Int64 timestamp { get; set; }
        public string lang { get; set; }
        public string event_type { get; set; }
        /// <summary>
        /// Nullable members left null are dropped by the serializer settings in
        /// AnylyticsJsonInString, so only values that were set reach the JSON.
        /// </summary>
        public int? priority { get; set; }
        public MetaData meta { get; set; }
    }

    /// <summary>
    /// Every member is a reference or nullable type, so an event sends only the details its code
    /// fills in.
    /// </summary>
    public class MetaData
    {
        public string id { get; set; }
        public bool? cast { get; set; }
        public string status { get; set; }
        public List<string> items { get; set; }
        public List<string> ids { get; set; }
        public int? visibility { get; set; }
        public string type { get; set; }
        public string module_id { get; set; }
        public string screen_id { get; set; }
        public string url { get; set; }
        public int? method { get; set; }
        public string title { get; set; }
        public string keyword { get; set; }
        public string channel { get; set; }
        public int? cache { get; set; }
        public int? requested { get; set; }
        public bool? autoRecovered { get; set; }
        public bool? autoCreated { get; set; }
        public int? duration { get; set; }
        public int? error_code { get; set; }
        public bool? stream { get; set; }
        public int? fileSize { get; set; }
        public string reason { get; set; }
        public string referrer { get; set; }
        public bool? offline { get; set; }
        public bool? radio { get; set; }
        public string sq { get; set; }
        public float? cachePercent { get; set; }
        public string action { get; set; }
        /// <summary>
        /// Separate from the outer event_type. When both are set, both keys are written, at
        /// different nesting levels.
        /// </summary>
        public string event_type { get; set; }
        public string source { get; set; }
        public int? item_rank { get; set; }
        public string player_status { get; set; }
        public string player_song_id { get; set; }
        public string repeat_status { get; set; }
        public string shuffle_status { get; set; }
        public string played_duration { get; set; }
        public string number_modified { get; set; }
        public string column { get; set; }
        public string row { get; set; }
        public string devicekey { get; set; }
        public string error { get; set; }
        public string urban_airship_channel { get; set; }
        public string osname { get; set; }
        public string Appversion { get; set; }
        public string buildNumber { get; set; }
        public string osversion { get; set; }
        public bool? queued { get; set; }
    }
}

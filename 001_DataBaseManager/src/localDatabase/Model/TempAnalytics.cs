using System;
using SQLite;

namespace JalleVik.localDatabase.Model
{
    /// <summary>
    /// One analytics event (its JSON) waiting in the local database to be posted.
    /// </summary>
    public class TempAnalytics
    {
        public TempAnalytics()
        {
        }

        public TempAnalytics(string data)
        {
            Data = data;
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Data { get; set; }

        /// <summary>
        /// Set when the row is handed over for pushing; null while it waits for the next push.
        /// </summary>
        public DateTime? ProcessingTime { get; set; }
    }
}

using System.Collections.Generic;

namespace DataBaseManager.HelperClass
{
    /// <summary>
    /// The play queue and the song to play or drop, as the app sends them to the background task
    /// (as JSON).
    /// </summary>
    public class PlayAllHelper
    {
        public List<string> tracks;
        public string current;
    }
}

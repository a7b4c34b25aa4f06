namespace JalleVik.localDatabase.Model
{
    /// <summary>
    /// A row of the play queue; the table keeps the queue in insertion order.
    /// </summary>
    public class dbTracksHelper
    {
        public string SongId { get; set; }
    }
}

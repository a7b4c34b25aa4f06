namespace JalleVik.Utility
{
    /// <summary>
    /// The stages a download reports through Downloader.DownloadAction.
    /// </summary>
    public enum DownloadResponseType
    {
        STARTED,
        DOWNLOADING,
        COMPLETED,
        CANCELLED,
        ERROR
    }

    /// <summary>
    /// What a download event is about: DownladType is "rented" or "download"; DownloadValue is the
    /// song id, or "id|bytes received|bytes total" while downloading.
    /// </summary>
    public class DownloadPrameter
    {
        public string DownladType { get; set; }
        public string DownloadValue { get; set; }
    }

    /// <summary>
    /// Holds one Downloader in a static field, so every DownloadManager returns the same
    /// downloader and its queue.
    /// </summary>
    public sealed class DownloadManager
    {
        static Downloader instance;

        public Downloader Current
        {
            get
            {
                if (instance == null)
                {
                    instance = new Downloader();
                }
                return instance;
            }
        }
    }
}

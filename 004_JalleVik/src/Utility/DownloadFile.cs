/*
 * Plain data holder for a download: songid, RentUrl, title, album and the local flag, with no
 * logic.
 */
namespace JalleVik.Utility
{
    public class DownloadFile
    {
        public string songid { get; set; }
        public string RentUrl { get; set; }
        public string title { get; set; }
        public string album { get; set; }
        public bool local { get; set; }
    }
}

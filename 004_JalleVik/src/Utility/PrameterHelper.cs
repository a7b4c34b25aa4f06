using JalleVik.Api.DataClass;

namespace JalleVik.Utility
{
    /// <summary>
    /// What the web view page opens: URL, its Title, a Tag naming the flow ("SUBSCRIPTION", "Buy",
    /// "Download", ...) and the SongId a purchase is for.
    /// </summary>
    public class PrameterHelperWebView
    {
        public string URL { get; set; }
        public string Title { get; set; }
        public string Tag { get; set; }
        public string SongId { get; set; }
    }

    /// <summary>
    /// The song list or collection a page opens; Total and lastmodified tell a cached collection
    /// whether it is still current.
    /// </summary>
    public struct PrameterHelperGoSongList
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
        public int Total { get; set; }
        public string lastmodified { get; set; }
    }

    public struct PrameterHelperGoAlbumList
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
        public string Image { get; set; }
    }

    /// <summary>
    /// The playlists the playlist popup lists. Visibility "false" offers a new playlist (adding
    /// to one), "true" lists the collections too (queueing from one).
    /// </summary>
    public struct PrameterHelperPlaylist
    {
        public string Title { get; set; }
        public string Visibility { get; set; }
        public ItemData Data { get; set; }
    }

    public struct PrameterHelperDialogPopup
    {
        public string Message { get; set; }
        public string LeftCommandText { get; set; }
        public string rightCommandText { get; set; }
    }

    public struct PrameterHelperHelloTunePopup
    {
        public string Title { get; set; }
        public string Price { get; set; }
        public string data { get; set; }
    }
}

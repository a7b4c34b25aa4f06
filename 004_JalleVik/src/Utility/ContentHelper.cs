/*
 * Serves the app's content and play-queue logic. Paged collections (songs, trending artists,
 * moods, the user's rentals, downloads and favorites, playlists) are read from the local database
 * first, and a page is fetched from the Account or UserContent API only when it is missing or
 * stale; the fetched page is then written back. Single songs are looked up in a static in-memory
 * list, then in a per-song file, then through the API. Play, queue and playlist actions that
 * exceed 200 songs ask the user to confirm and then use at most 200 songs. Queued song ids live in
 * the dbTracksHelper SQLite table, capped at 499 rows. Download requests pass registration,
 * subscription, network-mode and free-space checks before reaching DownloadManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Api.ApiHelper;
using JalleVik.localDatabase.Helpers;
using JalleVik.localDatabase.Model;
using Windows.UI.Xaml.Controls;
using Windows.UI.ViewManagement;
using DataBaseManager.HelperClass;
using JalleVik.Controls;
using Windows.ApplicationModel.Resources;
using JalleVik.Api;
using DataBaseManager.Model;
using Windows.UI.Xaml;
using System.Net.NetworkInformation;
using Windows.Storage;
using System.Threading.Tasks;

namespace JalleVik.Utility
{
    /// <summary>
    /// Apart from the record field, instances hold no state; the shared song cache is static, so
    /// the many new ContentHelper() calls in this class all see the same cached songs.
    /// </summary>
    public class ContentHelper
    {
        public static int sTotalSong;
        public static int sCurrentTotalSong;
        public static string sAlbumID;
        public static string sAlbumType;
        /// <summary>
        /// Holds the latest rentals, downloads or favorites response inside
        /// getRentalOrDownloadOrFavorites; each switch there assigns it, and the lines right after
        /// the switch read it.
        /// </summary>
        private ItemData record;

        /// <summary>
        /// Song cache shared by every instance and created by the first call that needs it. Lookups
        /// match on Id. Methods here replace entries in place or re-add them, and none of them
        /// evicts an entry.
        /// </summary>
        static List<ItemData> CacheSongs;

        public static List<ItemData> SLItemData { get; set; }

        /// <summary>
        /// Makes one API request for the item's Type and Id, asking for data.Total items, and
        /// returns the response unchanged; the database and the song cache are not touched.
        /// </summary>
        public async Task<ItemData> getRadioSongs(ItemData data)
        {
            ItemData response = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                AppSetting.UserLanguage, data.Total, 0, 0, data.Type, data.Id, new System.Threading.CancellationTokenSource());
            return response;
        }

        /// <summary>
        /// Returns one page of a collection, database first. ReadCollection gives null when the
        /// collection was never stored; the API page is then fetched and inserted as a new
        /// collection. A stored record with an empty Items list means this page is not cached yet,
        /// so only that page is fetched, passing the known Total, and then appended. Returns null
        /// when the API reports an error or a Total of zero.
        /// </summary>
        public async Task<ItemData> getSonglist(string collectionid, string songtype, int pageIndex, int pageCount)
        {
            DatabaseHelperClass dbHelper = new DatabaseHelperClass();
            ItemData response = dbHelper.ReadCollection(collectionid, pageIndex, pageCount);
            if (response == null)
            {
                response = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                    AppSetting.UserLanguage, pageCount, pageIndex, 0, songtype.ToLower(), collectionid, new System.Threading.CancellationTokenSource());

                // A Total of zero is handled like an error, so an empty collection is never
                // written to the database and the next call asks the API again.
                if (!response.hasError && response.Total > 0)
                {
                    dbHelper.InsertCollecton(response);
                    return response;
                }
                else
                {
                    return null;
                }
            }
            // The page is already stored locally, so it is returned without any network call.
            if (response.Items.Count > 0)
            {
                return response;
            }
            // The collection record already exists, so the new page is added with AppendCollecton
            // instead of InsertCollecton. The stored Total is passed to the API request.
            ItemData response1 = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                AppSetting.UserLanguage, pageCount, pageIndex, response.Total, songtype, collectionid, new System.Threading.CancellationTokenSource());
            if (!response1.hasError && response1.Total > 0)
            {
                dbHelper.AppendCollecton(response1);
                return response1;
            }
            return null;
        }
        /// <summary>
        /// Builds the list of songs to play, capped at 200, in three cases. If 200 or more are
        /// already loaded, a confirm dialog lets the user play the first 200. If fewer are loaded
        /// but TotalSongs is at least 200, the dialog leads to a fetch that fills the list up to
        /// 200. If TotalSongs is under 200, the rest is fetched without asking. Cancel returns
        /// null. The caller's SongIdCollection grows in place and is returned, so the caller sees
        /// the appended songs.
        /// </summary>
        public async Task<List<ItemData>> GetRemainingSong(List<ItemData> SongIdCollection, int LoadedSongCount, int TotalSongs, string ParamType, string ParamId)
        {

            string dialogResult;
            List<ItemData> ItemList = new List<ItemData>();
           DatabaseHelperClass dbHelper = new DatabaseHelperClass();
            // Example: 250 loaded out of 400. Choosing play returns a new list holding the first
            // 200 loaded songs, and no request is made.
            if (LoadedSongCount >= 200)
            {
                // The '#' in the message is replaced with the full TotalSongs, not with the 200
                // cap. The dialog result is compared as text: "0" for cancel and "1" for play.
                dialogResult = (await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("PlayTitle"),
                    ResourceLoader.GetForCurrentView("Resources").GetString("Play200AboveSongMsg").Replace("#", TotalSongs.ToString()), ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"),
                     ResourceLoader.GetForCurrentView("Resources").GetString("PlayButtonText"), 0)).ToString();

                // A result other than "0" or "1" leaves the switch, and the empty list created
                // above is returned.
                switch (dialogResult)
                {
                    case "0":
                        return ItemList = null;
                    case "1":
                        return ItemList = SongIdCollection.Take(200).ToList();
                }
            }
            else
            {
                if (TotalSongs >= 200)
                {
                    dialogResult = (await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("PlayTitle"),
                      ResourceLoader.GetForCurrentView("Resources").GetString("Play200AboveSongMsg").Replace("#", TotalSongs.ToString()), ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"),
                        ResourceLoader.GetForCurrentView("Resources").GetString("PlayButtonText"), 0)).ToString();

                    switch (dialogResult)
                    {
                        case "0":
                        return ItemList = null;
                        case "1":

                            // Asks for 200 − LoadedSongCount more songs after the loaded ones. For
                            // example, 50 loaded out of 350 asks for 150, so the combined list
                            // reaches 200 if the API returns them all.
                            ItemData Response = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                            AppSetting.UserLanguage, LoadedSongCount, 200 - LoadedSongCount, ParamType, ParamId, new System.Threading.CancellationTokenSource());
                            // If the request fails, the songs already loaded are still returned,
                            // so playback goes ahead with what is on hand.
                            if (Response.ResponseStatus)
                            {


                                // The fetched songs are appended to the stored collection, so
                                // later reads of this collection find them locally.
                                dbHelper.AppendCollecton(Response);
                                ItemList = Response.Items;
                                // The fetched songs follow the loaded ones, in order.
                                SongIdCollection.AddRange(ItemList);
                                ItemList = SongIdCollection;
                            }
                            else
                            {
                                ItemList = SongIdCollection;
                            }

                            break;
                    }

                }
                else
                {
                    // TotalSongs is under 200, so the remainder is fetched without a dialog; for
                    // example, 30 loaded out of 80 asks for 50. When everything is already loaded,
                    // no request is made.
                    if (LoadedSongCount != TotalSongs)
                    {
                        ItemData Response = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                        AppSetting.UserLanguage, LoadedSongCount, TotalSongs - LoadedSongCount, ParamType, ParamId, new System.Threading.CancellationTokenSource());
                        if (Response.ResponseStatus)
                        {
                            dbHelper.AppendCollecton(Response);
                            ItemList = Response.Items;
                            SongIdCollection.AddRange(ItemList);
                            ItemList = SongIdCollection;
                        }
                        else
                        {
                            ItemList = SongIdCollection;
                        }
                    }
                    else
                    {
                        ItemList = SongIdCollection;
                    }
                }
            }
            return ItemList;
        }

        /// <summary>
        /// Follows the same three-way logic and 200-song cap as GetRemainingSong, using the
        /// add-to-queue texts. It returns null on cancel, an empty list for any other unmatched
        /// dialog result, and otherwise the caller's list extended in place.
        /// </summary>
        public async Task<List<ItemData>> GetRemainingAddToQueueu(List<ItemData> SongIdCollection, int LoadedSongCount, int TotalSongs, string ParamType, string ParamId)
        {

            string dialogResult;
            List<ItemData> ItemList = new List<ItemData>();
            DatabaseHelperClass dbHelper = new DatabaseHelperClass();
            if (LoadedSongCount >= 200)
            {
                // The dialog uses AppBarAddtoQueueButton as its title and AddTitle as its confirm
                // button. Its message is AddToQueue200AboveSongMsg with '#' set to TotalSongs.
                dialogResult = (await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("AppBarAddtoQueueButton"),
                    ResourceLoader.GetForCurrentView("Resources").GetString("AddToQueue200AboveSongMsg").Replace("#", TotalSongs.ToString()), ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"),
                     ResourceLoader.GetForCurrentView("Resources").GetString("AddTitle"), 0)).ToString();

                switch (dialogResult)
                {
                    case "0":
                        return ItemList = null;
                    case "1":
                        return ItemList = SongIdCollection.Take(200).ToList();
                }
            }
            else
            {
                if (TotalSongs >= 200)
                {
                    dialogResult = (await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("AppBarAddtoQueueButton"),
                      ResourceLoader.GetForCurrentView("Resources").GetString("AddToQueue200AboveSongMsg").Replace("#", TotalSongs.ToString()), ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"),
                        ResourceLoader.GetForCurrentView("Resources").GetString("AddTitle"), 0)).ToString();

                    switch (dialogResult)
                    {
                        case "0":
                            return ItemList = null;
                        case "1":

                            // Example: 120 loaded out of 600 asks for 80 more, so the songs added
                            // to the queue stop at 200.
                            ItemData Response = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                            AppSetting.UserLanguage, LoadedSongCount, 200 - LoadedSongCount, ParamType, ParamId, new System.Threading.CancellationTokenSource());
                            if (Response.ResponseStatus)
                            {


                                dbHelper.AppendCollecton(Response);
                                ItemList = Response.Items;
                                SongIdCollection.AddRange(ItemList);
                                ItemList = SongIdCollection;
                            }
                            else
                            {
                                ItemList = SongIdCollection;
                            }

                            break;
                    }

                }
                else
                {
                    // With everything already loaded, the list is returned as is and no request is
                    // made.
                    if (LoadedSongCount != TotalSongs)
                    {
                        ItemData Response = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                            AppSetting.UserLanguage, LoadedSongCount, TotalSongs - LoadedSongCount, ParamType, ParamId, new System.Threading.CancellationTokenSource());
                        if (Response.ResponseStatus)
                        {
                            dbHelper.AppendCollecton(Response);
                            ItemList = Response.Items;
                            SongIdCollection.AddRange(ItemList);
                            ItemList = SongIdCollection;
                        }
                        else
                        {
                            ItemList = SongIdCollection;
                        }
                    }
                    else
                    {
                        ItemList = SongIdCollection;
                    }
                }
            }
            return ItemList;


        }

        /// <summary>
        /// Saves changed song data. If the static cache holds a song with the same Id, that entry
        /// is removed and the new object is added at the end of the list. The song file is
        /// rewritten in every case. The database row is not touched here.
        /// </summary>
        public void UpdateSong(ItemData item)
        {
            if (CacheSongs == null)
            {
                CacheSongs = new List<ItemData>();
            }

            ItemData song = CacheSongs.Find(x => x.Id == item.Id);

            if (song != null)
            {
                CacheSongs.Remove(song);
                CacheSongs.Add(item);
                song = item;
            }
            new ItemDataHelper().WriteToFile(item);
        }

        /// <summary>
        /// Stores songs handed to the player as a list the way getSong stores one: the song file
        /// the background task plays from, and the database the queue is shown from.
        /// </summary>
        public void StoreSongs(List<ItemData> songs)
        {
            foreach (ItemData song in songs)
                new ItemDataHelper().WriteToFile(song);
            new DatabaseHelperClass().InsertSongIfNotExsist(songs);
        }

        /// <summary>
        /// Looks up a song in three tiers: the static cache, then the per-song file through
        /// ItemDataHelper, then the API with type "SONG". A file hit is added to the cache. An API
        /// hit is written to its file, cached and inserted into the database. Returns null only
        /// when the API reports an error.
        /// </summary>
        public async Task<ItemData> getSong(string id)
        {
            if (CacheSongs == null)
            {
                CacheSongs = new List<ItemData>();
            }

            ItemData song = CacheSongs.Find(x => x.Id == id);

            if (song != null)
            {
                return song;
            }

            DatabaseHelperClass dbHelper = new DatabaseHelperClass();
            // The file is read before any network call, so a song stored earlier by StoreSongs or
            // UpdateSong is served without a request.
            ItemData response = await new ItemDataHelper().ReadFromFile(id);

            if (response != null)
            {
                CacheSongs.Add(response);
                return response;
            }
			
            response = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                    AppSetting.UserLanguage, 0, 0, 0, "SONG", id, new System.Threading.CancellationTokenSource());

            if (!response.hasError)
            {
                new ItemDataHelper().WriteToFile(response);
                CacheSongs.Add(response);
                bool result = dbHelper.InsertSong(response);

                // A failed insert is retried up to three more times, four attempts in all. The
                // response is returned whether or not any attempt succeeds, because the file and
                // the cache already hold it.
                int iCounter = 3;
                while (!result && iCounter > 0)
                {
                    iCounter--;
                    result = dbHelper.InsertSong(response);
                }

                return response;
            }
            return null;
        }

        /// <summary>
        /// Refreshes a song from the API, skipping the cache and the file for the lookup. The
        /// song's cache position is found first. On success the entry at that index is overwritten,
        /// which keeps the list order; a song that was not cached is appended. On an API error the
        /// cache and the file stay as they were and null is returned.
        /// </summary>
        public async Task<ItemData> getSong(string id, bool forcecheck)
        {
            if (CacheSongs == null)
            {
                CacheSongs = new List<ItemData>();
            }

            int index = CacheSongs.FindIndex(x => x.Id == id);

            DatabaseHelperClass dbHelper = new DatabaseHelperClass();

            ItemData response = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                        AppSetting.UserLanguage, 0, 0, 0, "SONG", id, new System.Threading.CancellationTokenSource());

            if (!response.hasError)
            {
                new ItemDataHelper().WriteToFile(response);
                if (index < 0)
                {
                    CacheSongs.Add(response);
                }
                else
                {
                    CacheSongs[index] = response;
                }
                return (response);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Uses the same database-first paging as getSonglist, with the fixed collection id
        /// bsb_artists and the trending-artists endpoint.
        /// </summary>
        public async Task<ItemData> getTrendingArtists(int pageIndex, int pageCount)
        {
            string collectionid = "bsb_artists";
            DatabaseHelperClass dbHelper = new DatabaseHelperClass();
            ItemData response = dbHelper.ReadCollection(collectionid, pageIndex, pageCount);
            if (response == null)
            {
                response = await new Account().getTrendingArtists(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                    AppSetting.UserLanguage, pageCount, pageIndex, 0, new System.Threading.CancellationTokenSource());

                // An error or a Total of zero stores nothing and returns null, so the next call
                // asks the API again.
                if (!response.hasError && response.Total >0)
                {
                    dbHelper.InsertCollecton(response);
                    return response;
                }
                else
                {
                    return null;
                }
            }
            if (response.Items.Count > 0)
            {
                return response;
            }

            // The page is not stored yet, so it is requested with the stored Total and appended to
            // the existing collection.
            ItemData response1 = await new Account().getTrendingArtists(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                AppSetting.UserLanguage, pageCount, pageIndex, response.Total, new System.Threading.CancellationTokenSource());
            if (!response1.hasError && response1.Total>0)
            {
                dbHelper.AppendCollecton(response1);
                return response1;
            }
            return null;
        }
        
        /// <summary>
        /// Mirrors getTrendingArtists for the bsb_moods collection and the moods endpoint. It
        /// returns null on an API error or a Total of zero.
        /// </summary>
        public async Task<ItemData> getMoods(int pageIndex, int pageCount)
        {
            string collectionid = "bsb_moods";
            DatabaseHelperClass dbHelper = new DatabaseHelperClass();
            ItemData response = dbHelper.ReadCollection(collectionid, pageIndex, pageCount);
            if (response == null)
            {
                response = await new Account().getMoods(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                    AppSetting.UserLanguage, pageCount, pageIndex, 0, new System.Threading.CancellationTokenSource());

                if (!response.hasError && response.Total >0)
                {
                    dbHelper.InsertCollecton(response);
                    return response;
                }
                else
                {
                    return null;
                }
            }
            if (response.Items.Count > 0)
            {
                return response;
            }

            ItemData response1 = await new Account().getMoods(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                AppSetting.UserLanguage, pageCount, pageIndex, response.Total, new System.Threading.CancellationTokenSource());
            
            if (!response1.hasError && response1.Total > 0)
            {
                dbHelper.AppendCollecton(response1);
                return response1;
            }
            return null;
        }

        /// <summary>
        /// Database-first paging for the user's own sections; section is both the collection id and
        /// the endpoint choice. A stored collection whose Total differs from the caller's total is
        /// deleted and read again, which gives null. The requested page is then fetched and stored
        /// as a new collection. For example, a favorites count that grew from 12 to 13 drops the
        /// cached favorites.
        /// </summary>
        public async Task<ItemData> getRentalOrDownloadOrFavorites(string section, int pageIndex, int pageCount, int total)
        {

            string collectionid = section;
            DatabaseHelperClass dbHelper = new DatabaseHelperClass();
            ItemData response = dbHelper.ReadCollection(collectionid, pageIndex, pageCount);
            if (response != null && total != response.Total)
            {
                dbHelper.DeleteCollection(collectionid);
                response = dbHelper.ReadCollection(collectionid, pageIndex, pageCount);
            }
            if (response == null)
            {
                // Only "rentals", "downloads" and "favorites" map to an endpoint. The response is
                // stored in the record field, which the check below reads.
                switch (section)
                {
                    case "rentals":
                        record = await new UserContent().getRentals(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                        AppSetting.UserLanguage, pageCount, pageIndex, 0, new System.Threading.CancellationTokenSource());
                        break;
                    case "downloads":
                        record = await new UserContent().getDownloads(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                        AppSetting.UserLanguage, pageCount, pageIndex, 0, new System.Threading.CancellationTokenSource());
                        break;
                    case "favorites":
                        record = await new UserContent().getFavorites(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                        AppSetting.UserLanguage, pageCount, pageIndex, 0, new System.Threading.CancellationTokenSource());
                        break;
                }
                if (!record.hasError && record.Total > 0)
                {
                    dbHelper.InsertCollecton(record);
                    return record;
                }
                else
                {
                    return null;
                }
            }
            // A stored record with no Items for this page triggers a fetch of just that page,
            // which is then appended to the stored collection.
            if (response.Items.Count > 0)
            {
                return response;
            }

            switch (section)
            {
                case "rentals":
                    record = await new UserContent().getRentals(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                    AppSetting.UserLanguage, pageCount, pageIndex, response.Total, new System.Threading.CancellationTokenSource());
                    break;
                case "downloads":
                    record = await new UserContent().getDownloads(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                    AppSetting.UserLanguage, pageCount, pageIndex, response.Total, new System.Threading.CancellationTokenSource());
                    break;
                case "favorites":
                    record = await new UserContent().getFavorites(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                   AppSetting.UserLanguage, pageCount, pageIndex, response.Total, new System.Threading.CancellationTokenSource());
                    break;

            }
            if (!record.hasError && record.Total > 0)
            {
                dbHelper.AppendCollecton(record);
                return record;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same paging as the other collection readers, keyed by the playlist id.
        /// Staleness is compared as text: when lastupdated does not equal the stored LastUpdated
        /// converted with ToString, the stored playlist is deleted and fetched again. Callers must
        /// therefore pass the value in the exact string form that ToString produces.
        /// </summary>
        public async Task<ItemData> getPlaylist(string id, int pageIndex, int pageCount, string lastupdated)
        {
            string collectionid = id;
            DatabaseHelperClass dbHelper = new DatabaseHelperClass();
            ItemData response = dbHelper.ReadCollection(collectionid, pageIndex, pageCount);
            // Any difference, including one in format alone, counts as stale and costs a full
            // refetch of the page.
            if (response != null && lastupdated != response.LastUpdated.ToString())
            {
                dbHelper.DeleteCollection(collectionid);
                response = dbHelper.ReadCollection(collectionid, pageIndex, pageCount);
            }
            if (response == null)
            {
                response = await new UserContent().getPlaylists(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                              AppSetting.UserLanguage, pageCount, pageIndex, 0, id, new System.Threading.CancellationTokenSource());

                if (!response.hasError && response.Total > 0)
                {
                    dbHelper.InsertCollecton(response);
                    return response;
                }
                else
                {
                    return null;
                }
            }
            // A stored record with no items on this page means the page is not cached yet.
            if (response.Items.Count > 0)
            {
                return response;
            }

            ItemData response1 = await new UserContent().getPlaylists(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
             AppSetting.UserLanguage, pageCount, pageIndex, response.Total, id, new System.Threading.CancellationTokenSource());
            if (!response1.hasError && response1.Total > 0)
            {
                dbHelper.AppendCollecton(response1);
                return response1;
            }
            return null;
        }

        /// <summary>
        /// Refreshes the featured dashboard saved by AppSetting. The API is called only when
        /// nothing is saved or forceUpdate is set. Each API row becomes a FeaturedSection, and its
        /// items are mapped to FeaturedItem. Songs found in any section are inserted into the
        /// database, and the result is saved with LastModified set to the current time. Every path,
        /// including errors, returns true.
        /// </summary>
        public async Task<bool> setDashboardData(bool forceUpdate = false)
        {
            try
            {
                FeatureData response = null;
                Featured data = await new AppSetting().GetFeatured();
                if (data == null || forceUpdate)
                {
                    // Sends the first selected content language, or an empty string when none is
                    // selected.
                    response = await new Account().getFeatured(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                    AppSetting.UserLanguage, AppSetting.UserProfile.SelectedContentLangs.Count > 0 ? AppSetting.UserProfile.SelectedContentLangs[0] : "", new System.Threading.CancellationTokenSource());

                    if (response.ResponseStatus)
                    {
                        Featured f = new Featured();
                        f.Sections = new List<FeaturedSection>();
                        List<ItemData> SongList = new List<ItemData>();
                        foreach (ItemData row in response.Items)
                        {
                            List<FeaturedItem> fi = new List<FeaturedItem>();
                            // Index numbers the items of each section from 0, in API order.
                            int index = 0;
                            if (row.Items != null)
                            {
                                foreach (var item in row.Items)
                                {
                                    // Rows whose subtype is "featured", in any case, use the
                                    // item's large image. Other rows use the cropped image made
                                    // square.
                                    if (row.Subtype.ToLower() == "featured")
                                        fi.Add(new FeaturedItem { Index = index, Id = item.Id, Title = item.Title, Image = item.LargeImage, Type = item.Type, SubType = item.Type, Album = item.Album, Total = item.Total });
                                    else
                                        fi.Add(new FeaturedItem { Index = index, Id = item.Id, Title = item.Title, Image = ImageHelper.ConvertToSquare(item.CropedImage), Type = item.Type, SubType = item.Type, Album = item.Album, Total = item.Total });
                                    index++;

                                    // Song items get a square medium image and are collected so
                                    // that one database insert can cover them after the loop.
                                    if (item.Type == "SONG")
                                    {
                                        item.MediumImage = ImageHelper.ConvertToSquare(item.CropedImage);
                                        SongList.Add(item);
                                    }
                                }
                            }

                            // Only the section titled "top albums", in any case, shows a hero
                            // image. The hero is made from its cropped image by
                            // ImageHelper.Convert with 210, and the section gets a 200-pixel top
                            // margin. Other sections hide the hero and carry the default asset
                            // path. All section titles are stored in lower case.
                            if(row.Title.ToLower() == "top albums")
                            {
                                var image = ImageHelper.Convert(row.CropedImage, 210);
                                f.Sections.Add(new FeaturedSection { Id = row.Id, Title = row.Title.ToLower(), Image = row.MediumImage, Items = fi, ItemTypes = row.ItemTypes, Type = row.Type, SubType = row.Subtype, ShowHeroImage = Visibility.Visible, HeroImage = image, HeroMargin = new Windows.UI.Xaml.Thickness(0, 200, 0, 0) });
                            }
                            else
                            {
                                var image = "ms-appx:///Assets/Icons/DefaultImage.png"; 
                                f.Sections.Add(new FeaturedSection { Id = row.Id, Title = row.Title.ToLower(), Image = row.MediumImage, Items = fi, ItemTypes = row.ItemTypes, Type = row.Type, SubType = row.Subtype, ShowHeroImage = Visibility.Collapsed, HeroImage = image, HeroMargin = new Windows.UI.Xaml.Thickness(0) });
                            }
                           
                        }

                        DatabaseHelperClass dbHelper = new DatabaseHelperClass();
                        // InsertSongIfNotExsist receives the songs of every section at once.
                        dbHelper.InsertSongIfNotExsist(SongList);
                        f.LastModified = (DateTime.Now).ToString();
                        var CachedData = await new AppSetting().SaveFeatured(f);
                        return true;
                    }
                    else
                    {
                        // When the API call fails, the error is shown and the method waits two
                        // seconds; it then returns true without saving anything.
                        new AlertPop(response.Error, AlertType.Info, 0);
                        await Task.Delay(2000);
                    }

                }
                return true;
            }
            catch (Exception)
            {
                // Any exception from the fetch, the mapping or the save also ends in true.
                return true;
            }

        }

        /// <summary>
        /// Removes keyboard focus from a control and leaves its settings as they were. IsTabStop is
        /// turned off and IsEnabled is toggled false then true, which drops focus; the original
        /// IsTabStop value is then restored. sender must be a Control: for any other object the
        /// cast gives null and the first property read throws.
        /// </summary>
        public static void LoseFocus(object sender)
        {
            var control = sender as Windows.UI.Xaml.Controls.Control;
            var tabstop = control.IsTabStop;
            control.IsTabStop = false;
            control.IsEnabled = false;
            control.IsEnabled = true;
            control.IsTabStop = tabstop;
        }

        /// <summary>
        /// Empties the stored play-queue table first, then sends the player a Clear action with no
        /// payload.
        /// </summary>
        public void ResetApp()
        {
            new ContentHelper().Clear();
            App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.Clear, null));
        }

        /// <summary>
        /// Runs the checks in front of DownloadSongs. A user without an Msisdn gets a registration
        /// prompt. For other users the subscription status is refreshed and acted on. Returns 1
        /// when the user is sent to registration or a purchase page, 0 on cancel, on a failed
        /// download or on an exception, and 2 in the other cases, including after a download
        /// request is queued.
        /// </summary>
        public async Task<int> GetSubscriptionAndDownload(List<ItemData> Items, string songid, bool local, string screenid, string type, string collectionid, string moduleid = "DOWNLOAD")
        {
            try
            {
                if (AppSetting.UserProfile.Msisdn == null)
                {
                    switch ((await new CustomDialogs().RegistrationRequest()).ToString())
                    {
                        case "1":
                            App.CurrentNavigationHelper.GoRegister();
                            return 1;
                        case "0":
                            return 0;
                    }
                }
                else
                {
                    // When the status request fails, the SubscriptionData stored earlier is kept
                    // and decides the outcome. If nothing was stored, no case runs and 2 is
                    // returned.
                    SubscriptionData subscription = await new Account().getMusicSubscriptionStatus(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, new System.Threading.CancellationTokenSource());
                    if (subscription.ResponseStatus)
                    {
                        AppSetting.SubscriptionData = subscription;
                    }

                    if (AppSetting.SubscriptionData != null)
                    {
                        // Only the status strings listed below are handled. Any other value
                        // returns 2 without starting a download.
                        switch (AppSetting.SubscriptionData.Status)
                        {
                            // With an active subscription, downloads start directly on wifi. On
                            // mobile data the wifi-only setting decides.
                            case "SUBSCRIBED_IN_REMINDER":
                            case "SUBSCRIBED_PRE_REMINDER":
                                switch (new TracksHelper().Network)
                                {
                                    case NetworkMode.Wifi:
                                        if (await this.DownloadSongs(Items, songid, local, screenid, type, collectionid, moduleid) == false)
                                            return 0;
                                        break;
                                    case NetworkMode.Mobile:
                                        // The setting is stored as bool text ("False" from the app
                                        // settings page, "false" by default); any other value counts
                                        // as wifi-only.
                                        if (AppSetting.DownloadOverWifiOnly.ToLower() == "false")
                                        {
                                            if (await this.DownloadSongs(Items, songid, local, screenid, type, collectionid, moduleid) == false)
                                                return 0;
                                        }
                                        else
                                        {
                                            switch ((await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("DownloadTitle"), ResourceLoader.GetForCurrentView("Resources").GetString("DownloadOverWifi"),
                                                ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"), ResourceLoader.GetForCurrentView("Resources").GetString("SettingsTitle"))).ToString())
                                            {
                                                case "0":
                                                    return 0;
                                                case "1":
                                                    // Opens the system wifi settings page. The launch
                                                    // result is not checked, and 0 is returned either
                                                    // way.
                                                    bool success = await Windows.System.Launcher.LaunchUriAsync(new Uri("ms-settings-wifi:"));
                                                    return 0;
                                            }

                                        }
                                        break;
                                }
                                break;
                            // A user who is not subscribed is sent to the purchase page when a URL
                            // is set. The method returns 1 even when no URL is set.
                            case "SUSPENDED":
                            case "NEVER_SUBSCRIBED":
                                if(!string.IsNullOrEmpty(AppSetting.SubscriptionData.PurchaseUrl))
                                {
                                    App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView() { URL = AppSetting.SubscriptionData.PurchaseUrl, Title = "Subscription",  Tag="Subscription"});
                                }
                                return 1;
                            // In a grace period, only users with auto-renewal off are prompted.
                            // Choosing OK opens the purchase page when a URL exists.
                            case "SUBSCRIBED_IN_GRACE":
                                if (AppSetting.SubscriptionData.AutoRenewalOn == false)
                                {
                                    switch ((await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"),
                                         ResourceLoader.GetForCurrentView("Resources").GetString("SubscriptionGraceAutorenewalMessage"), ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"), ResourceLoader.GetForCurrentView("Resources").GetString("OkTilte"))).ToString())
                                    {
                                        case "0":
                                            return 0;
                                        case "1":
                                            if (!string.IsNullOrEmpty(AppSetting.SubscriptionData.PurchaseUrl))
                                            {
                                                App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView() { URL = AppSetting.SubscriptionData.PurchaseUrl, Title = "Subscription", Tag = "Subscription" });
                                            }
                                            return 1;
                                    }
                                }
                                break;
                            case "SUBSCRIBED_GRACE_EXCEEDED":
                                if (AppSetting.SubscriptionData.AutoRenewalOn == false)
                                {
                                    switch ((await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"),
                                        ResourceLoader.GetForCurrentView("Resources").GetString("SubscriptionGraceExceededAutorenewalMessage"), ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"), ResourceLoader.GetForCurrentView("Resources").GetString("OkTilte"))).ToString())
                                    {
                                        case "0":
                                            return 0;
                                        case "1":
                                            if (!string.IsNullOrEmpty(AppSetting.SubscriptionData.PurchaseUrl))
                                            {
                                                App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView() { URL = AppSetting.SubscriptionData.PurchaseUrl, Title = "Subscription", Tag = "Subscription" });

                                            }
                                            return 1;
                                    }
                                }
                                break;
                        }
                    }
                }
                return 2;
            }
            catch (Exception ex)
            {
                // On an exception, any progress text on the status bar is cleared and the bar is
                // hidden, so a pending progress message does not stay on screen.
                StatusBar statusBar = StatusBar.GetForCurrentView();
                if (!string.IsNullOrEmpty(statusBar.ProgressIndicator.Text))
                {
                    statusBar.ProgressIndicator.Text = string.Empty;
                    statusBar.HideAsync();
                }
            }
            return 0;
        }

        /// <summary>
        /// DownloadSongs runs its free-space check against the volume that holds this install
        /// folder.
        /// </summary>
        public StorageFolder getAppInstalledLocation()
        {
            return global::Windows.ApplicationModel.Package.Current.InstalledLocation;
        }

        /// <summary>
        /// Reads the shell property System.FreeSpace for the folder's volume. The value is unboxed
        /// straight to ulong, so the property must be present for that folder.
        /// </summary>
        public async Task<ulong> GetFreeSpace(StorageFolder folder)
        {
            const string propertyKeyName = "System.FreeSpace";
            IDictionary<string, object> retrievedProperties = await folder.Properties.RetrievePropertiesAsync(new[] { propertyKeyName });
            return (ulong)retrievedProperties[propertyKeyName];
        }

        /// <summary>
        /// Formats a byte count with binary units, picking the largest unit the size reaches and
        /// rounding to at most two decimals. Examples: 1536 gives "1.5 KB", 5368709120 gives "5 GB"
        /// and 900 gives "900 Bytes". The number is formatted with the current culture.
        /// </summary>
        public static String ToFileSize(double source)
        {
            var size = source;

            if (size >= Math.Pow(1024, 3)) // 1 GB
                return Math.Round(size / Math.Pow(1024, 3), 2) + " GB";
            if (size >= Math.Pow(1024, 2)) // 1 MB
                return Math.Round(size / Math.Pow(1024, 2), 2) + " MB";
            if (size >= 1024)
                return Math.Round(size / 1024, 2) + " KB";

            return size + " Bytes";
        }

        /// <summary>
        /// Logs the click for analytics, checks free space, then hands the songs to
        /// DownloadManager. The check parses the text returned by ToFileSize: any GB value passes,
        /// an MB value passes when its whole part is at least 20, and KB or Bytes values fail.
        /// Without a songid the whole Items list is requested; with one, only that song is
        /// requested, resolved through getSong. Returns true once a request is made.
        /// </summary>
        public async Task<bool> DownloadSongs(List<ItemData> Items, string songid, bool local, string screenid, string type, string collectionid, string moduleid = "DOWNLOAD")
        {
            AnalyticHelper.SetDownloadItemClicked(screenid, type, moduleid, collectionid);
            try
            {
                StorageFolder folder = getAppInstalledLocation();
                var freeSpace = await GetFreeSpace(folder);
                String fileFormat = ContentHelper.ToFileSize(Convert.ToDouble(freeSpace));
                var checkIfValid = fileFormat.Split(' ')[1];
                if (checkIfValid == "GB" || checkIfValid == "MB" || checkIfValid == "KB" || checkIfValid == "Bytes")
                {
                    // Example: "25.5 MB" has whole part 25 and is allowed, while "19.99 MB" has 19
                    // and leads to the space dialog.
                    if (fileFormat.Split(' ')[1] == "GB" || (fileFormat.Split(' ')[1] == "MB" && Convert.ToInt32(fileFormat.Split(' ')[0].Split('.')[0]) >= 20))
                    {
                        if (string.IsNullOrEmpty(songid))
                        {
                            // With no songid and an empty Items list, nothing is requested and
                            // false is returned.
                            if (Items.Count == 0)
                            {
                                return false;
                            }
                            new DownloadManager().Current.Request(Items, local);
                            return true;
                        }
                        ItemData track = await this.getSong(songid) as ItemData;
                        new DownloadManager().Current.Request(track, local);
                        return true;
                    }
                    else
                    {
                        // When space is low, OK opens the downloaded rentals collection so the
                        // user can free space. False is returned either way.
                        object dialogResult = await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("SpaceTitle"), ResourceLoader.GetForCurrentView("Resources").GetString("SpaceMsg"),
                                            ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"), ResourceLoader.GetForCurrentView("Resources").GetString("OkTilte"));
                        if (dialogResult.ToString() == "1")
                        {
                            App.CurrentNavigationHelper.GotoMyMuiscCollection("rentals", "PACKAGE", "All Downloaded", "", 0);
                        }
                        return false;
                    }
                }
            }
            catch (Exception ex)
            { }
            // Exceptions from the space check or the download request are caught and dropped, and
            // the method returns false.
            return false;
        }

        /// <summary>
        /// Reports only whether any network interface is up, not whether the service can be
        /// reached. An exception counts as no network.
        /// </summary>
        public static bool IsNetworkAvailable()
        {
            try
            {
                if (NetworkInterface.GetIsNetworkAvailable()) // No point in doing anything else if there is no network available.
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one song to a user playlist through the playlist picker popup. Returns 1 when an
        /// unregistered user goes to registration and 0 when registration is declined. Otherwise it
        /// returns 2 after the picker, whatever the outcome. Choosing "create" asks for a name and
        /// creates a new playlist holding the song; choosing an existing playlist inserts the song
        /// into it.
        /// </summary>
        public async Task<int> AddToPlaylist(ItemData songdata)
        {
            if (AppSetting.UserProfile.Msisdn == null)
            {
                switch ((await new CustomDialogs().RegistrationRequest()).ToString())
                {
                    case "1":
                        App.CurrentNavigationHelper.GoRegister();
                        return 1;
                    case "0":
                        return 0;
                }
            }
            else
            {
                // The picker receives the user's playlists with Visibility set to the text
                // "false"; QueueFromPlaylist opens the same popup with "true".
                PrameterHelperPlaylist by = default(PrameterHelperPlaylist);
                by.Visibility = "false";
                by.Data =await new MyMusicHelper().GetMyPlaylist();
                by.Title = ResourceLoader.GetForCurrentView("Resources").GetString("AddToPlayListTitle");
                PopupHelper helper = new PopupHelper(PopUpTypes.AddSelectPlayList,
                                                               by);
                IPopupResult result = await helper.ShowAsync();
                if (result.Type == IPopupResultType.Selected)
                {
                    // The popup's Data is either a command string ("create" or "Cancel") or the
                    // chosen playlist as ItemData. The two are told apart by the ToString text.
                    string ty = result.Data.ToString();
                    if (ty == "create")
                    {
                        PopupHelper helper1 = new PopupHelper(PopUpTypes.InputPopup, new PrameterHelperDialogPopup()
                        {
                            Message = null,
                            LeftCommandText = ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"),
                            rightCommandText = ResourceLoader.GetForCurrentView("Resources").GetString("AddTitle")
                        }, ResourceLoader.GetForCurrentView("Resources").GetString("CrateNewPlaylistTitle"));
                        result = await helper1.ShowAsync();
                        if (result.Type == IPopupResultType.Selected)
                        {
                            ty = result.Data.ToString();
                            if (ty == "Cancel")
                            {
                                return 2;
                            }

                            // A new playlist id is the user's Uid, an underscore and a fresh Guid,
                            // so each new id is distinct.
                            string _id = AppSetting.UserProfile.Uid + "_" + Guid.NewGuid();
                            if (await new MyMusicHelper().CreatePlayList(new List<ItemData>() { songdata }, result.Data.ToString(), _id))
                            {
                                AnalyticHelper.SetCreatePlayList(_id, result.Data.ToString(), "userplaylist", false,
                                    new List<string>() { songdata.Id }, "PLAYER");

                                // The '@' in the message is replaced with the new playlist's name.
                                // This alert appears only when creation succeeds.
                                new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("PlaylistCreateMsg").Replace("@", result.Data.ToString()),
                                         AlertType.Info, 0);
                            }
                        }
                    }
                    else if (ty == "Cancel")
                    {
                        return 2;
                    }
                    else
                    {
                        ItemData data = result.Data as ItemData;
                        if (await new MyMusicHelper().InsertPlayList(new List<ItemData>() { songdata }, data))
                        {
                            AnalyticHelper.SetAddSongsInPlaylist(data.Id, data.Title, "userplaylist",
                                new List<string>() { songdata.Id }, "PLAYER");

                            new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("SongAddedMsg") + " " + data.Title,
                                         AlertType.Info, 0);
                        }
                    }
                }
            }
            return 2;
        }
        /// <summary>
        /// Adds a list of songs to a playlist after the registration check. For lists over 200
        /// songs the user must confirm, and then only the first 200 are added. AddToPlayList is
        /// async void, so this method returns 2 without waiting for the playlist step to finish.
        /// </summary>
        public async Task<int> AddQueueToPlaylist(List<ItemData> songdata)
        {
            if (AppSetting.UserProfile.Msisdn == null)
            {
                switch ((await new CustomDialogs().RegistrationRequest()).ToString())
                {
                    case "1":
                        App.CurrentNavigationHelper.GoRegister();
                        return 1;
                    case "0":
                        return 0;
                }
            }
            else
            {
                // Exactly 200 songs go straight through, while 201 brings up the dialog.
                if (songdata.Count > 200)
                {
                    string dialogResult;
                    dialogResult = (await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("AddToPlayListTitle"),
                    ResourceLoader.GetForCurrentView("Resources").GetString("AddToQueue200AboveSongMsg").Replace("#", songdata.Count.ToString()), ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"),
                     ResourceLoader.GetForCurrentView("Resources").GetString("AddTitle"), 0)).ToString();

                    switch (dialogResult)
                    {
                        case "1":
                            AddToPlayList(songdata.Take(200).ToList());
                            break;
                        case "0":
                            break;

                    }
                }
                else
                {
                    AddToPlayList(songdata);
                }
            }
            return 2;
        }
        /// <summary>
        /// Runs the playlist-picker flow for many songs; it is the list counterpart of
        /// AddToPlaylist. Song ids are collected for analytics before the branches. Because the
        /// method is async void, its outcome reaches the user only through the alerts it shows, and
        /// any exception inside is caught and dropped.
        /// </summary>
        public async void AddToPlayList(List<ItemData> songdata)
        {
            try
            {
                new DatabaseHelperClass();
                var by = default(PrameterHelperPlaylist);
                by.Visibility = "false";
                by.Data = await new MyMusicHelper().GetMyPlaylist();
                by.Title = ResourceLoader.GetForCurrentView("Resources").GetString("AddToPlayListTitle");
                object by1 = by;
                PopupHelper helper = new PopupHelper(PopUpTypes.AddSelectPlayList, by1);
                IPopupResult result = await helper.ShowAsync();
                if (result.Type == IPopupResultType.Selected)
                {
                    
                    // The ids are taken from a copy of the list, so analytics gets the ids as they
                    // stood when the picker closed.
                    List<ItemData> testsongs = songdata.ToList();
                    List<string> songdatalist = testsongs.Select(s => s.Id).ToList<string>();
                    string ty = result.Data.ToString();
                    if (ty == "create")
                    {
                        PopupHelper helper1 = new PopupHelper(PopUpTypes.InputPopup, new PrameterHelperDialogPopup()
                        {
                            Message = null,
                            LeftCommandText = ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"),
                            rightCommandText = ResourceLoader.GetForCurrentView("Resources").GetString("AddTitle")
                        }, ResourceLoader.GetForCurrentView("Resources").GetString("CrateNewPlaylistTitle"));
                        result = await helper1.ShowAsync();
                        if (result.Type == IPopupResultType.Selected)
                        {
                            ty = result.Data.ToString();
                            if (ty == "Cancel")
                            {
                                return;
                            }

                            string _id = AppSetting.UserProfile.Uid + "_" + Guid.NewGuid();
                            if (await new MyMusicHelper().CreatePlayList(songdata, result.Data.ToString(), _id))
                            {
                                AnalyticHelper.SetCreatePlayList(_id, result.Data.ToString(), "userplaylist", false,
                                    songdatalist, "PLAYER");
                            }
                            // In this message '@' takes the playlist name and '#' takes the song
                            // count.
                            new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("PlaylistCreateMsgWithCount").Replace("@", result.Data.ToString())
                                .Replace("#", songdata.Count.ToString()),
                                         AlertType.Info, 0);
                        }
                    }
                    else if (ty == "Cancel")
                    {
                        return;
                    }
                    else
                    {
                        ItemData data = result.Data as ItemData;
                        if (await new MyMusicHelper().InsertPlayList(songdata, data))
                        {
                            AnalyticHelper.SetAddSongsInPlaylist(data.Id, data.Title, "userplaylist", songdatalist, "PLAYER");
                        }
                        // In this message '@' takes the song count, and the playlist title is
                        // appended after it.
                        new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("SongAddedMsgWithCount").Replace("@", songdata.Count.ToString()) + " " + data.Title,
                                         AlertType.Info, 0);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
               
            }
            return;
        }
        /// <summary>
        /// Lets the user pick a playlist and appends its songs to the play queue. Playlists of 200
        /// or more songs need confirmation, and the fetch asks for 200 songs in either case. On
        /// success the songs are stored, their ids are added through Insert, and the player
        /// receives the new queue. Returns the fetched items, or null on cancel or when the picker
        /// closes without a selection.
        /// </summary>
        public async Task<List<ItemData>> QueueFromPlaylist()
        {
            try
            {
                PrameterHelperPlaylist by = default(PrameterHelperPlaylist);
                by.Visibility = "true";
                by.Data = await new MyMusicHelper().GetMyPlaylist();
                by.Title = ResourceLoader.GetForCurrentView("Resources").GetString("QueueFromPlayListTitle");
                object by1 = by;
                PopupHelper helper = new PopupHelper(PopUpTypes.AddSelectPlayList,
                                                               by1);
                IPopupResult result = await helper.ShowAsync();
                if (result.Type == IPopupResultType.Selected)
                {
                    string ty = result.Data.ToString();
                    if (ty == "Cancel")
                    {
                        return null;
                    }
                    else
                    {
                        ItemData data = result.Data as ItemData;
                        if (data.Total >= 200)
                        {
                            string dialogResult;
                            dialogResult = (await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("AppBarQueueFromPlaylistsButton"),
                            ResourceLoader.GetForCurrentView("Resources").GetString("AddToQueue200AboveSongMsg").Replace("#", data.Total.ToString()), ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"),
                             ResourceLoader.GetForCurrentView("Resources").GetString("AddTitle"), 0)).ToString();

                            switch (dialogResult)
                            {
                                case "1":
                                    ItemData Response = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                                AppSetting.UserLanguage, 200, 0, data.Total, data.Type, data.Id, new System.Threading.CancellationTokenSource());
                                    // The current queue is read before Insert, so the new ids land
                                    // after the existing ones. Insert trims the oldest ids so the
                                    // table keeps at most 499.
                                    List<string> CurrentPlayLists = this.GetAllList();
                                    if (!Response.hasError && Response.Total > 0)
                                    {
                                        // The songs are stored first, so the player can resolve
                                        // every new id from its file and from the database.
                                        this.StoreSongs(Response.Items);
                                        CurrentPlayLists = this.Insert(Response.Items.Select(x => x.Id).ToList(), CurrentPlayLists);
                                        // The whole queue list goes to the player as an
                                        // UpdateTrack action with an empty current value.
                                        App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack, new PlayAllHelper { tracks = CurrentPlayLists, current = "" }));
                                        new AlertPop(Response.Items.Count + " " + ResourceLoader.GetForCurrentView("Resources").GetString("SongAddedToQueueMsg"),
                                                    AlertType.Info, 0);
                                    }
                                    // The fetched items are returned even when the response had an
                                    // error and nothing was queued.
                                    return Response.Items;

                                case "0":
                                    return null;
                            }
                        }
                        else
                        {
                            ItemData Response = await new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                            AppSetting.UserLanguage, 200, 0, data.Total, data.Type, data.Id, new System.Threading.CancellationTokenSource());
                            List<string> CurrentPlayLists = this.GetAllList();
                            if (!Response.hasError && Response.Total > 0)
                            {
                                this.StoreSongs(Response.Items);
                                CurrentPlayLists = this.Insert(Response.Items.Select(x => x.Id).ToList(), CurrentPlayLists);
                                // The player and the background task get the grown queue, as when a song is
                                // removed from it.
                                App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack, new PlayAllHelper { tracks = CurrentPlayLists, current = "" }));
                                new AlertPop(Response.Items.Count + " " + ResourceLoader.GetForCurrentView("Resources").GetString("SongAddedToQueueMsg"),
                                                    AlertType.Info, 0);
                            }
                            return Response.Items;
                        }

                    }

                }
            }
            catch (Exception)
            {
                // Exceptions are rethrown unchanged to the caller.
                throw;
            }
            // Reached when the popup does not end in Selected, or when the confirm dialog returns
            // neither "0" nor "1".
            return null;
        }

        /// <summary>
        /// Sets or clears a song's liked flag from the tapped button text, logs the change and
        /// shows an alert. It then saves the song through UpdateSong, so the cache and the song
        /// file hold the new state. Unregistered users only get the registration prompt, and
        /// nothing changes.
        /// </summary>
        public async Task SongsLike(string value, ItemData song)
        {
            if (AppSetting.UserProfile.Msisdn == null)
            {
                switch ((await new CustomDialogs().RegistrationRequest()).ToString())
                {
                    case "1":
                        App.CurrentNavigationHelper.GoRegister();
                        break;
                    case "0":
                        break;
                }
            }
            else
            {
                
                // The button text is matched in English, ignoring case, or in Hindi. Any other
                // text changes nothing, but the song is still saved.
                switch (value.ToLower())
                {
                    case "like":
                    case "पसंद":
                        song.Liked = true;
                        AnalyticHelper.SetLike(song.Id, song.Type, "PLAYER");
                        new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("Liked"), AlertType.Info, 0);
                        break;
                    case "unlike":
                    case "नापसंद":
                        song.Liked = false;
                        AnalyticHelper.SetUnLike(song.Id, song.Type, "PLAYER");
                        new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("Unliked"), AlertType.Info, 0);
                        break;
                }
                new ContentHelper().UpdateSong(song);
            }
        }

        /// <summary>
        /// Checks that the song's local file, named by ApiUtility.getFileFormat, exists and opens
        /// for reading; the stream is closed at once. Only FileNotFoundException maps to false, so
        /// other errors such as access failures reach the caller.
        /// </summary>
        public async Task<bool> isSongDownloaded(string songid)
        {
            try
            {
                StorageFile file = await ApplicationData.Current.LocalFolder.GetFileAsync(ApiUtility.getFileFormat(songid));
                var stream = await file.OpenStreamForReadAsync();
                new SongStremData().Url = file.Path;
                stream.Dispose();
                return true;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }

        #region PlayerTracks
        /// <summary>
        /// Appends new song ids to the play queue, both in the dbTracksHelper table and in the
        /// given list, which is changed in place. The oldest ids are dropped first so the queue
        /// ends with at most 499 ids. A new id that is already queued is removed and re-added at
        /// the end instead of being duplicated. With shuffle on, the returned list is shuffled,
        /// while the table rows are left as inserted.
        /// </summary>
        public List<string> Insert(List<string> newTracks, List<string> items)
        {
            // Every queued id is reported to analytics under the current screen id, before any
            // trimming.
            AnalyticHelper.SetItemQueued(AppSetting.ScreenId, newTracks);
            SongShuffleMode type = new TracksHelper().SongShuffle;
            using (var tracks = new SQLite.SQLiteConnection(App.DB_PATH, false))
            {
                var tracksToRemove = "";
                var removeArgs = new List<object>();
                // Example: 495 queued and 10 new gives a limit of 489. The 6 oldest ids are
                // removed, then the 10 new ones are added, so the queue holds 499, or fewer if
                // some new ids were already queued.
                while (items.Count > 499 - newTracks.Count)
                {
                    // The placeholders are built as "?,?,..." with their values in removeArgs, so
                    // ids are passed as SQL parameters and not pasted into the SQL text.
                    if (tracksToRemove.Length > 0)
                    {
                        tracksToRemove += ",?";
                    }
                    else
                    {
                        tracksToRemove = "?";
                    }
                    removeArgs.Add(items[0]);
                    items.RemoveAt(0);
                }
                foreach (string s in newTracks)
                {
                    if (tracksToRemove.Length > 0)
                    {
                        tracksToRemove += ",?";
                    }
                    else
                    {
                        tracksToRemove = "?";
                    }
                    removeArgs.Add(s);
                    // RemoveAll drops every earlier copy of the id from the list. The delete below
                    // removes the same ids from the table.
                    items.RemoveAll(x => x == s);
                }
                if (!string.IsNullOrEmpty(tracksToRemove))
                {
                    // One parameterised delete covers both the trimmed oldest ids and the re-added
                    // ones.
                    tracks.Query<dbTracksHelper>("delete from dbTracksHelper where SongId IN (" + tracksToRemove + ")", removeArgs.ToArray());
                }
                var insertValue = "";
                var insertArgs = new List<object>();
                foreach (var newTrack in newTracks)
                {
                    if (insertValue.Length > 0)
                    {
                        insertValue += ",(?)";
                    }
                    else
                    {
                        insertValue = "(?)";
                    }
                    insertArgs.Add(newTrack);
                    items.Add(newTrack);
                }
                // One multi-row insert of the form "values (?),(?),..." adds all the new ids in
                // their given order.
                tracks.Query<dbTracksHelper>("insert into dbTracksHelper (SongId) values " + insertValue, insertArgs.ToArray());
                if (type == SongShuffleMode.On)
                    return ShuffleList(items);
                else
                    return items;
            }
        }
        /// <summary>
        /// Reads every queued id from the table and returns them shuffled when shuffle is on.
        /// Errors are caught and dropped, and the list built so far is returned.
        /// </summary>
        public List<string> GetAllList()
        {
            SongShuffleMode type = new TracksHelper().SongShuffle;
            List<string> items = new List<string>();
            try
            {
                using (var tracks = new SQLite.SQLiteConnection(App.DB_PATH, false))
                {

                    List<dbTracksHelper> dbItems = tracks.Query<dbTracksHelper>("select * from dbTracksHelper");
                    if (dbItems != null && dbItems.Count > 0)
                    {
                        foreach (dbTracksHelper row in dbItems)
                        {
                            items.Add(row.SongId);
                        }
                    }
                    if (type == SongShuffleMode.On)
                        return ShuffleList(items);
                }
            }
            catch (Exception)
            {
            }

            return items;
        }
        
        /// <summary>
        /// Deletes every row with this song id, then returns the remaining queue through
        /// GetAllList, which opens its own connection and applies shuffle. On an error an empty
        /// list is returned.
        /// </summary>
        public List<string> RemoveSong(string songid)
        {
            SongShuffleMode type = new TracksHelper().SongShuffle;
            List<string> items = new List<string>();
            try
            {
                using (var tracks = new SQLite.SQLiteConnection(App.DB_PATH, false))
                {
                    tracks.Query<dbTracksHelper>("delete from dbTracksHelper where SongId = ?", songid);
                    return GetAllList();
                }
            }
            catch (Exception)
            {
            }
            return items;
        }

        /// <summary>
        /// Empties the queue table. Returns true on success and false if the database call throws.
        /// </summary>
        public bool Clear()
        {
            try
            {
                using (var tracks = new SQLite.SQLiteConnection(App.DB_PATH, false))
                {
                    tracks.Query<dbTracksHelper>("delete from dbTracksHelper");
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Shuffles the list in place with Fisher–Yates. Walking n down from the end, each slot
        /// swaps with a random index from 0 to n. Example with 3 ids: at n=2, slot 2 swaps with an
        /// index from 0 to 2; at n=1, slot 1 swaps with 0 or 1. The same list object is returned.
        /// </summary>
        private List<string> ShuffleList(List<string> list)
        {
            Random rng = new Random();
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = rng.Next(n + 1);
                string value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
            return list;
        }
        #endregion
    }
}

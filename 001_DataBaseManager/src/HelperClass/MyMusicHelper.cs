/*
 * Stores a push-notification record and the user's music data (a root category and one playlist
 * tree) through SettingHelper under fixed keys, with a new SettingHelper made for each call. Each
 * playlist operation loads the whole tree with GetMyPlaylist, changes it in memory, and writes it
 * back with SaveMyPlaylist. Most methods catch every exception and report failure as null or
 * false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalleVik.Api.DataClass;

namespace DataBaseManager.HelperClass
{
    public class MyMusicHelper
    {
        /// <summary>
        /// Storage keys; each one names a single stored value.
        /// </summary>
        private const string SettingPushNotification = "SettingPushNotification";


        private const string SettingMyMusicRootCategory = "SettingMyMusicRootCategory";
        private const string SettingMyMusicMyPlaylist = "SettingMyMusicMyPlaylist";
        private const string SettingMyMusicMyPlaylistContent = "SettingMyMusicMyPlaylistContent";

        public async Task<NotificationData> GetPushNotification()
        {
            try
            {
                return await new SettingHelper<NotificationData>().LoadAsync(SettingPushNotification);
            }
            catch { }
            return null;
        }
        public async Task<bool> SavePushNotification(NotificationData item)
        {
            try
            {
                // A null item clears the stored notification instead of saving a null value.
                if (item == null)
                {
                    await new SettingHelper<NotificationData>().DeleteAsync(SettingPushNotification);
                }
                else
                {
                    await new SettingHelper<NotificationData>().SaveAsync(SettingPushNotification, item);
                }
                return true;
            }
            catch { }
            return false;
        }


        public async Task<ItemData> GetRootCategory()
        {
            try
            {
                return await new SettingHelper<ItemData>().LoadAsync(SettingMyMusicRootCategory);
            }
            catch { }
            return null;
        }

        public async Task<bool> SaveRootCategory(ItemData item)
        {

            try
            {
                await new SettingHelper<ItemData>().SaveAsync(SettingMyMusicRootCategory, item);
                return true;
            }
            catch { }
            return false;
        }

        public async Task<ItemData> GetMyPlaylist()
        {
            try
            {

                return await new SettingHelper<ItemData>().LoadAsync(SettingMyMusicMyPlaylist);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Finds the playlist in the tree by Id. Songs go to the front of the list, and a song
        /// whose Id is already present is skipped. Total goes up by one for each song added. The
        /// cover image is taken from the first incoming song. Example: a playlist with A and B and
        /// Total 2, given [C, A], becomes C, A, B with Total 3. An empty song list or an unknown
        /// playlist Id throws, so the method returns false.
        /// </summary>
        public async Task<bool> InsertPlayList(List<ItemData> CurrentSong, ItemData PlaylistItem)
        {
            try
            {
                var playlist = await this.GetMyPlaylist();
                var data = playlist.Items.Find(x => x.Id == PlaylistItem.Id);
                data.MediumImage = CurrentSong[0].MediumImage;
                foreach (var item in CurrentSong)
                {
                    var tmp = data.Items.FindAll(x => x.Id == item.Id);
                    if (tmp.Count == 0)
                    {
                        data.Total++;
                        data.Items.Insert(0, item);
                    }
                }

                await this.SaveMyPlaylist(playlist);

                return true;
            }
            catch (Exception ex)
            {
                
            }
            return false;
        }

        /// <summary>
        /// The new playlist goes to the front, and its Total is the song count. This method has no
        /// try block, so a failed load or an empty song list (indexed at CurrentSong[0]) throws to
        /// the caller.
        /// </summary>
        public async Task<bool> CreatePlayList(List<ItemData> CurrentSong, string Title, string id)
        {
            var playlist = await this.GetMyPlaylist();
            playlist.Items.Insert(0, new ItemData { Id = id, Title = Title, Total = CurrentSong.Count, Items = CurrentSong, MediumImage = CurrentSong[0].MediumImage });
            return await this.SaveMyPlaylist(playlist);
        }

        /// <summary>
        /// Removes the first playlist whose Id matches. If none matches, the tree is saved again
        /// unchanged.
        /// </summary>
        public async Task<bool> DeletePlayList(ItemData PlaylistItem)
        {
            var playlist = await this.GetMyPlaylist();
            var data = playlist.Items.Find(x => x.Id == PlaylistItem.Id);
            playlist.Items.Remove(data);
            return await this.SaveMyPlaylist(playlist);
        }

        /// <summary>
        /// Removes each playlist whose Id appears among item.Items. Ids with no match are skipped.
        /// </summary>
        public async Task<bool> DeleteAllPlayList(ItemData item)
        {
            try
            {
                var playlist = await this.GetMyPlaylist();
                foreach (var tmp in item.Items)
                {
                    var a = playlist.Items.Find(x => x.Id == tmp.Id);
                    if (a != null)
                        playlist.Items.Remove(a);
                }
                await this.SaveMyPlaylist(playlist);
                return true;
            }
            catch { }
            return false;
        }

        public async Task<bool> SaveMyPlaylist(ItemData item)
        {
            try
            {
                await new SettingHelper<ItemData>().SaveAsync(SettingMyMusicMyPlaylist, item);
                return true;
            }
            catch { }

            return false;
        }

    }
}

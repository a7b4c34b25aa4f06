/*
 * Keeps a list of rented song ids for each collection key of the form "id-type", and stores it
 * through SettingHelper under one settings key. It also keeps a lazily built list of the file
 * names in the local "cyvilio" folder. GetRentsid loads items and falls back to an empty list.
 * Rents, removesongfromrent, InsertIfNotExsist and GetExistedRent use items directly, so LoadRents
 * or getIdList must finish first. Changes to items start a save that is not awaited, and the
 * saving semaphore runs saves one at a time. The download list is read from disk once and
 * afterwards changes only in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;

namespace DataBaseManager.HelperClass
{
    public class RentIds
    {

        /// <summary>
        /// Awaiting this leaves the rents and the download list loaded, so Rents,
        /// InsertIfNotExsist and removesongfromrent can be called right after.
        /// </summary>
        public async Task LoadRents()
        {
            await GetRentsid();
            await getSongDownloadList();
        }

        /// <summary>
        /// Deletes the file named by id inside "cyvilio", but only when that name is in the
        /// download list. The id is removed from the list only after the delete succeeds, so a
        /// failed lookup or delete leaves the list as it was and the exception reaches the caller.
        /// </summary>
        public async Task removeSong(string id)
        {
            // On first use this builds the list from the folder; later calls reuse the cached
            // list.
            await getSongDownloadList();

            if (SongDownloadList != null && SongDownloadList.Count > 0)
            {
                if (SongDownloadList.Contains(id))
                {
                    var folder = await ApplicationData.Current.LocalFolder.GetFolderAsync("cyvilio");
                    var file1 = await folder.GetFileAsync(id);
                    await file1.DeleteAsync(StorageDeleteOption.PermanentDelete);
                    SongDownloadList.Remove(id);
                }
            }
        }

        const string settingRentids = "settingRentids";
        List<RentItems> items;
        List<string> SongDownloadList;
        /// <summary>
        /// The single permit means only one SaveAsync writes the settings at a time.
        /// </summary>
        readonly SemaphoreSlim saving = new SemaphoreSlim(1);
        /// <summary>
        /// The key is "collectionid-collectiontype", so collection "12" with type "album" looks up
        /// "12-album". The profile is saved even when neither the key nor the song id matched.
        /// </summary>
        public void removesongfromrent(string collectionid, string collectiontype, string songid)
        {
            var rent = items.Find(x => x.Key == collectionid + "-" + collectiontype);
            if (rent != null)
            {
                if (rent.Items != null)
                {
                    rent.Items.Remove(songid);
                }
            }
            SaveUserProfile();
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so a caller's edits change the rent data
        /// without saving it. An unknown key gets a new empty list.
        /// </summary>
        public List<string> Rents(string id, string type)
        {
            var rents = items.Find(x => x.Key == id + "-" + type);
            if (rents != null)
            {
                return rents.Items;
            }
            else
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// The rented ids stored under the key ("id-type"), loading the store first if needed.
        /// </summary>
        public async Task<List<string>> getIdList(string Key)
        {
            if (items == null)
            {
                await GetRentsid();
            }
            var rents = items.Find(x => x.Key == Key);
            if (rents != null)
            {
                return rents.Items;
            }
            return new List<string>();
        }

        /// <summary>
        /// Any exception from loading is swallowed, and finally makes sure items is never null
        /// afterwards.
        /// </summary>
        private async Task GetRentsid()
        {
            try
            {
                var SaveProfile = new SettingHelper<List<RentItems>>();
                var _profile = await SaveProfile.LoadAsync(settingRentids);
                items = _profile;

            }
            catch { }
            finally
            {
                if (items == null)
                {
                    items = new List<RentItems>();
                }
            }
        }

        /// <summary>
        /// For an existing key, the whole list is replaced, not merged. A null or empty rents list
        /// returns false and saves nothing.
        /// </summary>
        public bool InsertIfNotExsist(string Key, List<string> rents)
        {
            if (rents == null || rents.Count <= 0)
            {
                return false;
            }
            var rent = items.Find(x => x.Key == Key);
            if (rent != null)
            {
                rent.Items = rents;
                rent.LastUpdated = DateTime.Now;
                SaveUserProfile();
            }
            else
            {
                RentItems rentitem = new RentItems();
                rentitem.Key = Key;
                rentitem.Items = rents;
                rentitem.LastUpdated = DateTime.Now;
                items.Add(rentitem);
                SaveUserProfile();
            }
            return true;
        }


        /// <summary>
        /// Appends without a duplicate check, so the same id can appear twice under one key.
        /// Returns the stored list for a known key and a separate one-element list for a new key.
        /// </summary>
        public List<string> InsertIfNotExsist(string Key, string rentid)
        {

            var rent = items.Find(x => x.Key == Key);
            if (rent != null)
            {
                rent.Items.Add(rentid);
                SaveUserProfile();
                return rent.Items;
            }
            else
            {
                items.Add(new RentItems() { Key = Key, Items = new List<string>() { rentid } });
                SaveUserProfile();
                return new List<string>() { rentid };
            }
        }



        /// <summary>
        /// Only reads. An unknown key returns a one-element list holding rentid, and nothing is
        /// stored.
        /// </summary>
        public List<string> GetExistedRent(string Key, string rentid)
        {
            var rent = items.Find(x => x.Key == Key);
            if (rent != null)
            {
                return rent.Items;
            }
            else
            {
                return new List<string> { rentid };
            }
        }

        
        /// <summary>
        /// Not awaited by callers, so a save may still be running when the next change starts;
        /// the next save waits for it, then writes the rents as they are then.
        /// </summary>
        private async void SaveUserProfile()
        {
            await saving.WaitAsync();
            try
            {
                await new SettingHelper<List<RentItems>>().SaveAsync(settingRentids, items);
            }
            finally
            {
                saving.Release();
            }
        }

        /// <summary>
        /// The awaited check loads the folder list first. The name is added only if absent, and
        /// only the in-memory list changes.
        /// </summary>
        public async void InsertDownload(string filename)
        {
            var isdownload = await CheckDownload(filename);
            if (!isdownload)
            {
                SongDownloadList.Add(filename);
            }
        }

        /// <summary>
        /// Once set, the list is no longer null and is never re-read from disk, even after files
        /// change.
        /// </summary>
        private async Task<List<string>> getSongDownloadList()
        {
            if (SongDownloadList == null)
            {
                try
                {
                    var songFolder = await ApplicationData.Current.LocalFolder.GetFolderAsync("cyvilio");
                    var files = await songFolder.GetFilesAsync();
                    var names = new List<string>();
                    foreach (var file in files)
                    {
                        names.Add(file.Name);
                    }
                    SongDownloadList = names;
                }
                catch { SongDownloadList = new List<string>(); return SongDownloadList; }
            }

            return SongDownloadList;
        }

        public async Task<bool> CheckDownload(string id)
        {
            var downloads = await getSongDownloadList();
            if (downloads != null)
            {
                return downloads.Contains(id);
            }
            return false;
        }

        /// <summary>
        /// Returns the downloaded names that also appear in songs, in download-list order. For
        /// example, downloads [a,b,c] with songs [c,a] gives [a,c]. Returns null when any exception
        /// is thrown, such as when songs is null.
        /// </summary>
        public async Task<List<string>> CheckDownload(List<string> songs)
        {
            try
            {
                var downloads = await getSongDownloadList();
                if (downloads != null)
                {
                    return downloads.FindAll(x => songs.Contains(x));
                }
                return null;
            }
            catch { return null; }
        }


    }
}

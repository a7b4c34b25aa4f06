using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalleVik.Api.DataClass;
using JalleVik.localDatabase.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using Windows.Storage;

namespace JalleVik.localDatabase.Helpers
{
    /// <summary>
    /// The app's local database (JalleVik.sqlite in the local folder): songs, collection pages,
    /// the play queue table and analytics waiting to be posted. Creating an instance creates the
    /// tables that are missing.
    /// </summary>
    public class DatabaseHelperClass
    {
        static readonly JsonSerializerSettings jsonSetting = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

        public DatabaseHelperClass()
        {
            using (var db = Open())
            {
                db.CreateTable<dbSongs>();
                db.CreateTable<dbCollections>();
                db.CreateTable<dbCollectionItems>();
                db.CreateTable<dbTracksHelper>();
                db.CreateTable<TempAnalytics>();
            }
        }

        SQLiteConnection Open()
        {
            return new SQLiteConnection(Path.Combine(ApplicationData.Current.LocalFolder.Path, "JalleVik.sqlite"), false);
        }

        #region Songs
        /// <summary>
        /// Stores the song, replacing any stored copy; false when the write failed.
        /// </summary>
        public bool InsertSong(ItemData song)
        {
            try
            {
                using (var db = Open())
                {
                    db.InsertOrReplace(new dbSongs { Id = song.Id, Json = JsonConvert.SerializeObject(song, jsonSetting) });
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void InsertSongIfNotExsist(List<ItemData> songs)
        {
            using (var db = Open())
            {
                db.RunInTransaction(() =>
                {
                    foreach (var song in songs)
                    {
                        db.Insert(new dbSongs { Id = song.Id, Json = JsonConvert.SerializeObject(song, jsonSetting) }, "OR IGNORE");
                    }
                });
            }
        }

        public void UpdateSong(ItemData song)
        {
            InsertSong(song);
        }

        public List<ItemData> ReadSong(List<string> ids)
        {
            if (ids == null || ids.Count == 0)
            {
                return new List<ItemData>();
            }
            using (var db = Open())
            {
                var rows = db.Query<dbSongs>("select * from dbSongs where Id in (" + string.Join(",", ids.Select(x => "?")) + ")", ids.Cast<object>().ToArray());
                return rows.Select(x => JsonConvert.DeserializeObject<ItemData>(x.Json)).ToList();
            }
        }
        #endregion

        #region Collections
        /// <summary>
        /// The stored collection with the items of one page (pageIndex from 0); null when the
        /// collection is not stored, Items empty when that page is not.
        /// </summary>
        public ItemData ReadCollection(string id, int pageIndex, int pageCount)
        {
            using (var db = Open())
            {
                var collection = db.Find<dbCollections>(id);
                if (collection == null)
                {
                    return null;
                }
                var data = JsonConvert.DeserializeObject<ItemData>(collection.Json);
                data.Items = db.Query<dbCollectionItems>("select * from dbCollectionItems where CollectionId = ? and Position >= ? and Position < ? order by Position",
                    id, pageIndex * pageCount, (pageIndex + 1) * pageCount)
                    .Select(x => JsonConvert.DeserializeObject<ItemData>(x.Json)).ToList();
                return data;
            }
        }

        /// <summary>
        /// Stores a collection anew: what was stored under its id is dropped first.
        /// </summary>
        public void InsertCollecton(ItemData collection)
        {
            DeleteCollection(collection.Id);
            AppendCollecton(collection);
        }

        /// <summary>
        /// Adds a page of the collection: its items go at their offset, and the collection's own
        /// data (total, last update) is taken from this page.
        /// </summary>
        public void AppendCollecton(ItemData collection)
        {
            var header = JObject.FromObject(collection, JsonSerializer.Create(jsonSetting));
            header.Remove("Items");
            using (var db = Open())
            {
                db.RunInTransaction(() =>
                {
                    db.InsertOrReplace(new dbCollections { Id = collection.Id, Json = header.ToString(Formatting.None) });
                    if (collection.Items != null)
                    {
                        for (int i = 0; i < collection.Items.Count; i++)
                        {
                            db.InsertOrReplace(new dbCollectionItems { CollectionId = collection.Id, Position = collection.Offset + i, ItemId = collection.Items[i].Id, Json = JsonConvert.SerializeObject(collection.Items[i], jsonSetting) });
                        }
                    }
                });
            }
        }

        public void DeleteCollection(string id)
        {
            using (var db = Open())
            {
                db.Execute("delete from dbCollectionItems where CollectionId = ?", id);
                db.Execute("delete from dbCollections where Id = ?", id);
            }
        }

        public void removeItemFromCollection(string collectionId, string itemId)
        {
            using (var db = Open())
            {
                db.Execute("delete from dbCollectionItems where CollectionId = ? and ItemId = ?", collectionId, itemId);
            }
        }
        #endregion

        #region Analytics
        public void InsertTempAnalytics(TempAnalytics row)
        {
            using (var db = Open())
            {
                db.Insert(row);
            }
        }

        /// <summary>
        /// Hands every waiting row over for pushing, stamped with the given time; rows inserted
        /// later wait for the next push.
        /// </summary>
        public void PushTempAnalyticsForProcessing(DateTime time)
        {
            using (var db = Open())
            {
                db.Execute("update TempAnalytics set ProcessingTime = ? where ProcessingTime is null", time);
            }
        }

        public List<TempAnalytics> GetAnalyticToPush()
        {
            using (var db = Open())
            {
                return db.Query<TempAnalytics>("select * from TempAnalytics where ProcessingTime is not null order by Id");
            }
        }

        public void RemovedAnalyticToPushed(TempAnalytics row)
        {
            using (var db = Open())
            {
                db.Delete<TempAnalytics>(row.Id);
            }
        }
        #endregion

        public void DeleteAllData()
        {
            using (var db = Open())
            {
                db.DeleteAll<dbSongs>();
                db.DeleteAll<dbCollections>();
                db.DeleteAll<dbCollectionItems>();
                db.DeleteAll<dbTracksHelper>();
                db.DeleteAll<TempAnalytics>();
            }
        }
    }
}

/*
 * Keeps a recently played track list, and a second playback copy of it, in stored settings, along
 * with the repeat, shuffle and network modes. Each change to the main list (single insert, list
 * insert, removal) saves it under one key and then passes it to RandomizedAndSave.
 * RandomizedAndSave writes the playback copy under a second key, shuffled when shuffle mode is on.
 * GetAllList and GetRandomized read the two lists back and fall back to an empty list. The modes
 * are stored as integers through a separate settings call and read back with a default when unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DataBaseManager.HelperClass
{
   public class TracksHelper
    {
       /// <summary>
       /// Storage key for the list in play order, oldest track at index 0.
       /// </summary>
       private const string TableName = "dbTracksHelper";
       /// <summary>
       /// Storage key for the playback copy written by RandomizedAndSave.
       /// </summary>
       const string TableNameRandomized = "dbTracksHelperRandomized";
       const string SettingRepeat = "SettingRepeat";
       const string SettingShuffle = "SettingShuffle";
       const string NetworkSetting = "NetworkSetting";
       

       #region Insert New Song async
       /// <summary>
       /// Insert New Song async 
       /// </summary>
       /// <param name="newTrack"></param>
       /// <param name="items"></param>
       /// <returns></returns>
       public async Task<List<string>> Insert(string newTrack, List<string> items)
       {
           try
           {
               // Trims the oldest entries from the front, leaving at most 300 before the add, so
               // the saved list can reach 301. For example, 305 items become 300, then 301 after
               // appending a new track.
               while (items.Count > 300)
               {
                   items.RemoveAt(0);  
               }

               int index = items.FindIndex(x => x == newTrack);
               // A track that is already last returns the list unchanged, with nothing saved or
               // reshuffled. The Count check matters because on an empty list FindIndex gives -1,
               // which equals Count - 1.
               if (items.Count > 0 && (index == items.Count - 1))
               {
                   return items;
               }
               // An earlier occurrence is removed so the track moves to the end instead of
               // appearing twice.
               if (index >= 0)
               {
                   items.RemoveAt(index);
               }

               items.Add(newTrack);

               await new SettingHelper<List<string>>().SaveAsync(TableName, items);

               // With shuffle on, the returned list is the same instance as items, now in shuffled
               // order rather than play order.
               List<string> mm =await RandomizedAndSave(items);
               return mm;

           }
           catch
           {
               // Any exception, including a null items argument, yields null rather than a list.
               return null;
           }
       }
       #endregion

       #region Clear async
       /// <summary>
       /// Clear async 
       /// </summary>
       /// <returns></returns>

       public async Task<bool> Clear()
       {
           try
           {
               await new SettingHelper<List<string>>().DeleteAsync(TableName);
               await new SettingHelper<List<string>>().DeleteAsync(TableNameRandomized);
               return true;
           }
           catch
           {
               return false;
           }
       }
       #endregion

       #region Remove Song By songid async
       /// <summary>
       /// Remove Song By songid async 
       /// </summary>
       /// <param name="songid"></param>
       /// <returns></returns>

       public async Task<List<string>> RemoveSong(string songid)
       {
           try
           {
               List<string> mm = await GetAllList();
               // Find returns null when the id is absent, so nothing is removed in that case. Only
               // the first match is removed.
               mm.Remove(mm.Find(x => x == songid));
               // When the list becomes empty, both keys are deleted. RandomizedAndSave below still
               // runs and writes an empty playback copy.
               if (mm.Count == 0)
               {
                   await new SettingHelper<List<string>>().DeleteAsync(TableName);
                   await new SettingHelper<List<string>>().DeleteAsync(TableNameRandomized);
               }
               else
               {
                   await new SettingHelper<List<string>>().SaveAsync(TableName, mm);
               }
               List<string> mm1 = await RandomizedAndSave(mm);
               return mm1;
           }
           catch
           {
               return null;
           }
       }
       #endregion

       #region Insert List async
       /// <summary>
       /// Insert List async 
       /// </summary>
       /// <param name="newTracks"></param>
       /// <param name="items"></param>
       /// <returns></returns>
       public async Task<List<string>> Insert(List<string> newTracks, List<string> items)
       {
           // The cap leaves room for the incoming tracks. For example, 460 items and 50 new tracks
           // trim the list to 449, so it holds at most 499 after the adds. This overload has no
           // try/catch, so errors reach the caller.
           while (items.Count > 499 - newTracks.Count)
           {
               items.RemoveAt(0);
           }

           foreach (var i in newTracks)
           {
               // Every earlier copy of each incoming track is removed, so the tracks end up at the
               // end in their given order. Repeats within newTracks are each appended.
               items.RemoveAll(x => x == i);
           }

           foreach (var i in newTracks)
           {
               items.Add(i);
           }

           await new SettingHelper<List<string>>().SaveAsync(TableName, items);

           var mm = await RandomizedAndSave(items);
           return mm;

       }
       #endregion

       #region GetAllList async
       /// <summary>
       /// GetAllList async
       /// </summary>
       /// <returns></returns>

       public async Task<List<string>> GetAllList()
       {
           try
           {

               // A missing entry or any load failure gives an empty list, so callers never receive
               // null from here.
               List<string> item = await new SettingHelper<List<string>>().LoadAsync(TableName);

               if (item != null)
               {
                   return item;
               }
               else
               {
                   return new List<string>();
               }
           }
           catch
           {
           }
           return new List<string>();

       }
       #endregion

       #region ShuffleList
       /// <summary>
       /// In-place Fisher–Yates shuffle that returns the same list instance. With three items, one
       /// of indices 0–2 is swapped into slot 2, then one of 0–1 into slot 1.
       /// </summary>
       private List<string> ShuffleList(List<string> list)
       {
           var provider = new Random();
           int n = list.Count;
           while (n > 1)
           {
               n--;
               int k = provider.Next(n + 1);
               var value = list[k];
               list[k] = list[n];
               list[n] = value;
           }
           return list;
       }
       #endregion

       #region RandomizedAndSave async
       /// <summary>
       /// RandomizedAndSave async
       /// </summary>
       /// <param name="data"></param>
       /// <returns></returns>

       public async Task<List<string>> RandomizedAndSave(List<string> data = null)
       {

           List<string> lists = new List<string>();


           // With no argument, the stored play-order list is loaded and reshuffled.
           if (data == null)
           {
               lists = await GetAllList();
           }
           else
           {
               lists = data;
           }

           if (lists == null)
           {
               return null;
           }

           if (SongShuffle == SongShuffleMode.On)
           {
               // The caller's list is shuffled in place, then stored as the randomized copy.
               await new SettingHelper<List<string>>().SaveAsync(TableNameRandomized, ShuffleList(lists));
               return lists;
           }

           // With shuffle off, the playback copy is stored in play order.
           await new SettingHelper<List<string>>().SaveAsync(TableNameRandomized, lists);

           return lists;
       }
       #endregion



       #region GetRandomized async
       /// <summary>
       /// GetRandomized async
       /// </summary>
       /// <returns></returns>

       public async Task<List<string>> GetRandomized()
       {

           try
           {

               // Like GetAllList, this falls back to an empty list when the entry is missing or
               // loading fails.
               List<string> item = await new SettingHelper<List<string>>().LoadAsync(TableNameRandomized);

               if (item != null)
               {

                   return item;
               }
               else
               {
                   return new List<string>(); ;
               }
           }
           catch
           {
           }
           return new List<string>();

       }
       #endregion

       #region SongRepeat

       public SongRepeatMode SongRepeat
       {
           get
           {
               // The value is stored as an int by the setter, and that boxed int is cast straight
               // to the enum.
               object messageTimeStamp = new SettingHelper().ReadSettingsValue(SettingRepeat);
               if (messageTimeStamp != null)
               {
                   return (SongRepeatMode)messageTimeStamp;
               }
               else
               {
                   // Repeat defaults to All until a value has been saved.
                   return SongRepeatMode.All;
               }

           }
           set
           {
               new SettingHelper().SaveSettingsValue(SettingRepeat, (int)value);
           }
       } 
       #endregion

       #region SongShuffle

       public SongShuffleMode SongShuffle
       {
           get
           {
               object messageTimeStamp = new SettingHelper().ReadSettingsValue(SettingShuffle);
               if (messageTimeStamp != null)
               {
                   return (SongShuffleMode)messageTimeStamp;
               }
               else
               {
                   // Shuffle defaults to Off until SetSongSuffle has stored a value.
                   return SongShuffleMode.Off;
               }
           }
       }

       /// <summary>
       /// SetSongSuffle async
       /// </summary>
       /// <param name="mode"></param>
       /// <returns></returns>

       public async Task<List<string>> SetSongSuffle(SongShuffleMode mode)
       {
           // Only the mode is stored, and the playback copy is not rewritten here. It takes the
           // new mode on the next list change or RandomizedAndSave call. The method always returns
           // null.
           new SettingHelper().SaveSettingsValue(SettingShuffle, (int)mode);
           return null;
       }
       #endregion

       #region network mode

       /// <summary>
       /// User Mobile or Wifi E.g(All,Mobile,Wifi)
       /// </summary>
       public NetworkMode Network
       {
           get
           {
               object messageTimeStamp = new SettingHelper().ReadSettingsValue(NetworkSetting);
               if (messageTimeStamp != null)
               {
                   return (NetworkMode)messageTimeStamp;
               }
               else
               {
                   // The network mode defaults to Mobile when no setting is stored.
                   return NetworkMode.Mobile;
               }
           }

       }

       /// <summary>
       /// SetNetworkMode true
       /// </summary>
       /// <param name="mode"></param>
       /// <returns></returns>

       public bool SetNetworkMode(NetworkMode mode)
       {
           // Stores the mode as an int, which the Network getter casts back, and always reports
           // true.
           new SettingHelper().SaveSettingsValue(NetworkSetting, (int)mode);
           return true;
       } 
       #endregion



    }
}

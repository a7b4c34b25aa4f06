/*
 * Forwards play commands from the app to the background audio task and reports that task's state
 * back to the UI through the PlaylistChanged event. Commands arrive through App.HandlePlayer and
 * go out as one-key ValueSet messages whose value is a JSON string. Activate must run first: it
 * loads the queue into tracks, hooks app lifecycle events, and starts the task. Several commands
 * check IsMyBackgroundTaskRunning first, and when it is false they only start the task. The
 * forgroundStatus flag gates both outgoing and incoming messages, and SererInitialized links the
 * background's "BackgroundTaskStarted" reply to the startup wait.
 */
using DataBaseManager.HelperClass;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JalleVik.Api.DataClass;
using JalleVik.Controls;
using JalleVik.localDatabase.Helpers;
using JalleVik.Utility;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Media.Playback;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace JalleVik
{

    public partial class Player
    {
        /// <summary>
        /// The payload depends on the action: a song id string, null, an empty string, or the value
        /// passed through from the incoming command.
        /// </summary>
        public event EventHandler<KeyValuePair<PlayActionType, object>> PlaylistChanged;
        /// <summary>
        /// tracks is the queue of song ids loaded in Activate and changed by the remove methods,
        /// and it stays null until Activate runs. trackrecord holds the list returned by
        /// ContentHelper.Insert, which is the list sent with "UpdateTracks" and
        /// "UpdateAndPlayback".
        /// </summary>
        private List<string> tracks, trackrecord;
        /// <summary>
        /// Auto-reset: each Set releases a single WaitOne and then clears, so every start waits for
        /// a fresh "BackgroundTaskStarted" message.
        /// </summary>
        private AutoResetEvent SererInitialized;
        private bool isMyBackgroundTaskRunning;
        private bool isActivated, forgroundStatus;
        public bool IsActivated { get { return isActivated; } }

        /// <summary>
        /// A cached true returns at once. Otherwise the stored "backgroundtaskstate" setting
        /// decides: a missing value gives false, and any string other than "BackgroundTaskRunning"
        /// also gives false. Only BackgroundTaskInitializationCompleted sets the cache back to
        /// false.
        /// </summary>
        private bool IsMyBackgroundTaskRunning
        {
            get
            {
                if (isMyBackgroundTaskRunning)
                    return true;
                else
                {
                    object value = new SettingHelper().ReadResetSettingsValue("backgroundtaskstate");
                    if (value == null)
                        return false;
                    else
                    {
                        isMyBackgroundTaskRunning = ((string)value).Equals("BackgroundTaskRunning");
                        return isMyBackgroundTaskRunning;
                    }
                }
            }
        }
        private string CurrentTrack
        {
            get
            {
                Object state = new SettingHelper().ReadResetSettingsValue("trackname");
                if (state == null)
                    return string.Empty;
                else
                    return ((string)state);
            }
        }
        public Player()
        {
            // Starts unsignalled, so the first WaitOne blocks until the background reports that it
            // started or the timeout passes.
            SererInitialized = new AutoResetEvent(false);
        }
        public async void Activate()
        {
            // Paired with ForegroundApp_Suspending, which writes "Suspended" to the same key.
            new SettingHelper().SaveSettingsValue("appstate", "Active");
            tracks = new ContentHelper().GetAllList();

            // A rebuilt shell activates the shared player again; detaching first keeps one of each.
            App.HandlePlayer -= App_HandlePlayer;
            App.HandlePlayer += App_HandlePlayer;
            Application.Current.Suspending -= ForegroundApp_Suspending;
            Application.Current.Suspending += ForegroundApp_Suspending;
            Application.Current.Resuming -= ForegroundApp_Resuming;
            Application.Current.Resuming += ForegroundApp_Resuming;

            // Set before StartBackgroundAudioTask, because its "Activate" message would be dropped
            // by MessageSender while this is false.
            forgroundStatus = true;
            StartBackgroundAudioTask();
        }
        void TriggerPlayListChanged(KeyValuePair<PlayActionType, object> o)
        {
            if (PlaylistChanged != null)
                PlaylistChanged(this, o);
        }
        #region Event Player
        /// <summary>
        /// Routes each command by its key, and keys not listed here are ignored. PlaySongs expects
        /// a List&lt;string&gt;, and the as cast yields null for anything else. PlayPause and
        /// RemoveSong call ToString on the value, so those two commands need a non-null payload.
        /// </summary>
        void App_HandlePlayer(object sender, KeyValuePair<PlayActionType, object> e)
        {
            switch (e.Key)
            {
                case PlayActionType.PlaySong:
                    PlaySong(e);
                    break;
                case PlayActionType.PlaySongs:
                    PlaySong(e.Value as List<string>);
                    break;
                case PlayActionType.PlaySongNow:
                    PlaySongNow(e);
                    break;
                case PlayActionType.ChangeSong:
                    ChangeSong(e);
                    break;
                case PlayActionType.PlayPause:
                    PlayPause(e.Value.ToString());
                    break;
                case PlayActionType.Next:
                    PlayNextSong();
                    break;
                case PlayActionType.Previous:
                    PlayPreviousSong();
                    break;
                case PlayActionType.UpdateSongList:
                    TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateSongList, e.Value));
                    break;
                case PlayActionType.Clear:
                    ResetApp();
                    break;
                case PlayActionType.RemoveSong:
                    RemoveSongFromQueue(e.Value.ToString());
                    break;
                case PlayActionType.RemoveAllSong:
                    RemoveAllSongFromQueue();
                    break;
                case PlayActionType.UpdateTrack:
                    // e.Value has the static type object, so the object overload of MessageSender
                    // serializes it.
                    MessageSender("UpdateTracks", e.Value);
                    break;
                case PlayActionType.PlayRadio:
                    // The shell prepares the radio's first song; the task plays the stored radio list.
                    TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateSongList, e.Value));
                    MessageSender("UpdateAndPlayRadio", e.Value);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Wipes the database, then every folder, then every local file except JalleVik.sqlite. Any
        /// exception is swallowed, so one failed delete silently skips the rest. The Clear event
        /// fires before the file deletes run.
        /// </summary>
        async void ResetApp()
        {
            try
            {
                new DatabaseHelperClass().DeleteAllData();
                TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.Clear, null));
                StorageFolder localFolder = ApplicationData.Current.LocalFolder;
                foreach (StorageFolder folder in await localFolder.GetFoldersAsync())
                    await folder.DeleteAsync(StorageDeleteOption.PermanentDelete);
                StorageFolder localFolder1 = ApplicationData.Current.LocalFolder;
                foreach (StorageFile file in await localFolder1.GetFilesAsync())
                {
                    if (file.Name != "JalleVik.sqlite")
                        await file.DeleteAsync(StorageDeleteOption.PermanentDelete);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Deletes only the subfolders of local storage and leaves its files in place. It then
        /// tells the UI, and sends "" to the background, which MessageSender turns into an empty
        /// JSON list.
        /// </summary>
        async void LanguageChanged()
        {
            StorageFolder localFolder = ApplicationData.Current.LocalFolder;
            foreach (StorageFolder folder in await localFolder.GetFoldersAsync())
                await folder.DeleteAsync(StorageDeleteOption.PermanentDelete);
            TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.LanguageChanged, null));
            MessageSender("LanguageChanged", "");
        }
        /// <summary>
        /// RemoveAll drops every copy of the id, duplicates included. The updated queue then goes
        /// to the task with the removed id as current. An exception at any step quietly ends the
        /// sequence, so the steps after it do not run.
        /// </summary>
        void RemoveSongFromQueue(string songid)
        {
            try
            {
                tracks.RemoveAll(x => x == songid);
                new ContentHelper().RemoveSong(songid);
                new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("SongRemoveMsg"), AlertType.Info);
                MessageSender("SongRemoved", new PlayAllHelper() { tracks = tracks, current = songid });
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Empties the in-memory queue and sends an empty list with an empty current id.
        /// </summary>
        void RemoveAllSongFromQueue()
        {
            try
            {
                tracks.Clear();
                MessageSender("SongRemoved", new PlayAllHelper() { tracks = new List<string>(), current = string.Empty });
            }
            catch (Exception) { }
        }
        void PlayPause(string e)
        {
            // The string is serialized as a JSON string; an empty string would go out as an empty
            // list instead.
            MessageSender("PlayPauseMusic", e);
        }
        #endregion
        #region Fore ground Event
        void ForegroundApp_Resuming(object sender, object e)
        {
            new SettingHelper().SaveSettingsValue("appstate", "Active");
            // MessageSender drops every message while forgroundStatus is false, so it is set
            // before "appresumed" and before any later play command starts the task.
            forgroundStatus = true;
            // Only a task that reported itself running is restarted. StartBackgroundAudioTask also
            // re-attaches the media handlers that suspension removed.
            if (IsMyBackgroundTaskRunning)
            {
                StartBackgroundAudioTask();
                MessageSender("appresumed", DateTime.Now.ToString());
            }
        }
        void ForegroundApp_Suspending(object sender, SuspendingEventArgs e)
        {
            // The deferral holds off suspension until Complete. "appsuspend" is sent before
            // forgroundStatus turns false, because MessageSender drops every message after that.
            var deferral = e.SuspendingOperation.GetDeferral();
            {
                MessageSender("appsuspend", DateTime.Now.ToString());
                forgroundStatus = false;
                // Detached while suspended; resuming re-adds them through
                // StartBackgroundAudioTask.
                RemoveMediaPlayerEventHandlers();
                new SettingHelper().SaveSettingsValue("appstate", "Suspended");

            }
            deferral.Complete();
        }
        /// <summary>
        /// Only Playing and Paused raise an event, as Play and Pause. Opening, Buffering, Stopped
        /// and Closed pass silently.
        /// </summary>
        void MediaPlayer_CurrentStateChanged(MediaPlayer sender, object args)
        {
            MediaPlayerState playerState = sender.CurrentState;
            switch (playerState)
            {
                case MediaPlayerState.Playing:
                    KeyValuePair<PlayActionType, object> o = new KeyValuePair<PlayActionType, object>(PlayActionType.Play, null);
                    TriggerPlayListChanged(o);
                    break;
                case MediaPlayerState.Paused:
                    KeyValuePair<PlayActionType, object> o1 = new KeyValuePair<PlayActionType, object>(PlayActionType.Pause, null);
                    TriggerPlayListChanged(o1);
                    break;
                default:
                    break;
            }
        }
        void Current_MediaOpened(MediaPlayer sender, object args)
        {
            // Both events carry the same stored track name, and ChangeSong is raised before
            // Prepare.
            string DisplaySongValue = new SettingHelper().ReadSettingsValue("trackname").ToString();
            TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.ChangeSong, DisplaySongValue));
            TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.Prepare, DisplaySongValue));
        }

        #endregion
        #region BackgroundMediaPlayer
        /// <summary>
        /// Everything is dropped while the app is suspended. A single message can hold several
        /// keys, and each known key raises its own event. The catch means that a failing key skips
        /// the keys after it in that same message.
        /// </summary>
        void BackgroundMediaPlayer_MessageReceivedFromBackground(object sender, MediaPlayerDataReceivedEventArgs e)
        {
            if (!forgroundStatus)
                return;
            try
            {
                foreach (string key in e.Data.Keys)
                {
                    switch (key)
                    {
                        case "next":
                            TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.Next, string.Empty));
                            break;
                        case "previous":
                            TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.Previous, string.Empty));
                            break;
                        case "songchanged":
                            TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.Prepare, e.Data[key].ToString()));
                            break;
                        case "BackgroundTaskStarted":
                            // Releases the WaitOne inside StartBackgroundAudioTask.
                            SererInitialized.Set();
                            break;
                        case "InternetError":
                            TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.InternetError, e.Data[key].ToString()));
                            break;
                        case "SongNotExist":
                            TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.SongNotExist, e.Data[key].ToString()));
                            break;
                    }
                }
            }
            catch (Exception) { }
        }
        #endregion
        void AddMediaPlayerEventHandlers()
        {
            // Removing first means repeated calls leave exactly one subscription of each handler;
            // removing a handler that was never added has no effect.
            RemoveMediaPlayerEventHandlers();
            // Touching BackgroundMediaPlayer.Current is what launches the background task, so the
            // handlers are in place before it can report back.
            BackgroundMediaPlayer.Current.CurrentStateChanged += MediaPlayer_CurrentStateChanged;
            BackgroundMediaPlayer.MessageReceivedFromBackground += BackgroundMediaPlayer_MessageReceivedFromBackground;
            BackgroundMediaPlayer.Current.MediaOpened += Current_MediaOpened;
        }
        void RemoveMediaPlayerEventHandlers()
        {
            BackgroundMediaPlayer.Current.CurrentStateChanged -= MediaPlayer_CurrentStateChanged;
            BackgroundMediaPlayer.MessageReceivedFromBackground -= BackgroundMediaPlayer_MessageReceivedFromBackground;
            BackgroundMediaPlayer.Current.MediaOpened -= Current_MediaOpened;
        }
        /// <summary>
        /// Runs on every Activate, each resume and each play command issued while the task is not
        /// running; the media handlers are detached before they are added, so they stay single.
        /// </summary>
        void StartBackgroundAudioTask()
        {
            AddMediaPlayerEventHandlers();

            // CoreWindow.GetForCurrentThread needs a UI thread. The dispatched callback waits up
            // to 2000 ms for the started signal. It sends "Activate" only if the signal arrived in
            // time; on a timeout it skips the send and leaves the decision to the completion
            // handler.
            var asyncAction = CoreWindow.GetForCurrentThread().Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                bool result = SererInitialized.WaitOne(2000);
                if (result == true)
                {
                    MessageSender("Activate", "");
                }
            });
            // Runs after the callback finishes, whether or not the wait timed out.
            asyncAction.Completed = new AsyncActionCompletedHandler(BackgroundTaskInitializationCompleted);
        }
        /// <summary>
        /// Acts only on the Completed status, and a missing state setting changes nothing. If the
        /// stored state is not "BackgroundTaskRunning", it sends "Activate" again, clears the cache
        /// and detaches the handlers, so the next command starts the task over. Otherwise it caches
        /// true and asks for the mini player if music is already playing, for example after a
        /// resume.
        /// </summary>
        void BackgroundTaskInitializationCompleted(IAsyncAction action, Windows.Foundation.AsyncStatus status)
        {
            if (status == Windows.Foundation.AsyncStatus.Completed)
            {
                object value = new SettingHelper().ReadSettingsValue("backgroundtaskstate");
                if (value != null)
                {
                    if (value.ToString() != "BackgroundTaskRunning")
                    {
                        MessageSender("Activate", "");
                        isMyBackgroundTaskRunning = false;
                        RemoveMediaPlayerEventHandlers();
                    }
                    else
                    {
                        isMyBackgroundTaskRunning = true;
                        if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
                            TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.ShowMiniPlayer, null));
                    }
                }
            }
        }
        /// <summary>
        /// Prepare goes out before the check, so the UI updates even when the task first has to be
        /// started. In that branch no "ChangeSong" message is sent.
        /// </summary>
        public void ChangeSong(KeyValuePair<PlayActionType, object> e)
        {
            var songId = e.Value.ToString();
            TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.Prepare, songId));
            if (IsMyBackgroundTaskRunning)
            {
                // A failing pause is ignored so that the change request still goes out.
                try { BackgroundMediaPlayer.Current.Pause(); }
                catch { }
                MessageSender("ChangeSong", songId);
            }
            else
                StartBackgroundAudioTask();
        }
        public async void PlaySong(KeyValuePair<PlayActionType, object> e)
        {
            // The cast requires an ItemData payload.
            var _song = (ItemData)e.Value;
            if (IsMyBackgroundTaskRunning)
            {
                var _Content = new ContentHelper();
                try
                {
                    // While playing in MUSIC mode, the song is queued instead of interrupting
                    // playback. For example, tapping song "42" during music inserts "42", shows
                    // the alert, sends "UpdateTracks" with current "42", and returns.
                    if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing && AppSetting.PlayerMode == "MUSIC")
                    {
                        trackrecord = _Content.Insert(new List<string>() { _song.Id }, tracks);
                        TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateSongList, null));
                        new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("SongAddedToQueueMsg"), AlertType.Info);
                        MessageSender("UpdateTracks", new PlayAllHelper() { tracks = trackrecord, current = _song.Id });
                        return;
                    }
                    // In every other case (radio mode, paused, stopped), current playback is
                    // paused before the song replaces it.
                    BackgroundMediaPlayer.Current.Pause();
                }
                catch { }

                await Task.Delay(10);
                if (AppSetting.PlayerMode == "MUSIC")
                {
                    object value = new SettingHelper().ReadSettingsValue("trackname");
                    // If the requested id equals the stored track name, that track restarts from
                    // zero and no queue is sent.
                    if (value != null && value.ToString() == _song.Id)
                    {
                        BackgroundMediaPlayer.Current.Position = new TimeSpan(0, 0, 0, 0);
                        BackgroundMediaPlayer.Current.Play();
                        return;
                    }
                }
                // Switching to MUSIC here covers coming from radio. The song is inserted and
                // "UpdateAndPlayback" makes it current.
                AppSetting.PlayerMode = "MUSIC";
                trackrecord = _Content.Insert(new List<string>() { _song.Id }, tracks);
                TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateSongList, null));
                MessageSender("UpdateAndPlayback", new PlayAllHelper() { tracks = trackrecord, current = _song.Id });
                _Content = null;
            }
            else
            {
                StartBackgroundAudioTask();
            }
        }
        /// <summary>
        /// The first id in the list becomes current, so the list needs at least one entry.
        /// </summary>
        public async void PlaySong(List<string> song)
        {
            if (IsMyBackgroundTaskRunning)
            {
                try { BackgroundMediaPlayer.Current.Pause(); }
                catch { }

                AppSetting.PlayerMode = "MUSIC";

                trackrecord = new ContentHelper().Insert(song, tracks);
                TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateSongList, null));
                MessageSender("UpdateAndPlayback", new PlayAllHelper() { tracks = trackrecord, current = song[0] });
            }
            else
            {
                StartBackgroundAudioTask();
            }
        }
        /// <summary>
        /// Unlike PlaySong, this never queues behind current playback. It always pauses, then
        /// either restarts the same track or replaces playback with the new song.
        /// </summary>
        public async void PlaySongNow(KeyValuePair<PlayActionType, object> e)
        {
            var _song = (ItemData)e.Value;
            if (IsMyBackgroundTaskRunning)
            {
                try { BackgroundMediaPlayer.Current.Pause(); }
                catch { }

                var _Content = new ContentHelper();

                object value = new SettingHelper().ReadSettingsValue("trackname");
                if (value != null && value.ToString() == _song.Id)
                {
                    BackgroundMediaPlayer.Current.Position = new TimeSpan(0, 0, 0, 0);
                    BackgroundMediaPlayer.Current.Play();
                }
                else
                {
                    AppSetting.PlayerMode = "MUSIC";

                    trackrecord = _Content.Insert(new List<string>() { _song.Id }, tracks);
                    // The id sent with UpdateSongList is the last entry of tracks, not of
                    // trackrecord, and tracks must not be empty here.
                    var songId = tracks[tracks.Count - 1];
                    TriggerPlayListChanged(new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateSongList, songId));
                    MessageSender("UpdateAndPlayback", new PlayAllHelper() { tracks = trackrecord, current = _song.Id });
                }
            }
            else
                StartBackgroundAudioTask();
        }
        public void PlayNextSong()
        {
            // Next and previous skip the running check and go straight to the task.
            MessageSender("skipnext", "");
        }
        public void PlayPreviousSong()
        {
            MessageSender("skipprevious", "");
        }

        /// <summary>
        /// An object whose ToString is empty is sent as "[]"; anything else is serialized. So
        /// MessageSender("skipnext", "") sends {"skipnext": "[]"}, while PlayPause("true") sends
        /// the quoted JSON string "\"true\"". A null obj fails at ToString.
        /// </summary>
        void MessageSender(string key, object obj)
        {
            if (forgroundStatus)
            {
                var valueset = new ValueSet();
                var json = !string.IsNullOrEmpty(obj.ToString()) ? JsonConvert.SerializeObject(obj) : JsonConvert.SerializeObject(new List<string>() { });
                valueset.Add(key, json);
                BackgroundMediaPlayer.SendMessageToBackground(valueset);
            }
        }
        /// <summary>
        /// Picked whenever the argument's static type is PlayAllHelper, which sends the queue and
        /// the current id together as one JSON object.
        /// </summary>
        void MessageSender(string key, PlayAllHelper obj)
        {
            if (forgroundStatus)
            {
                var valueset = new ValueSet();
                var json = JsonConvert.SerializeObject(obj);
                valueset.Add(key, json);
                BackgroundMediaPlayer.SendMessageToBackground(valueset);
            }
        }
        #region Remove
        /// <summary>
        /// The getter has a side effect: it starts the task when the task is not marked running.
        /// Any exception returns false, the same as not playing.
        /// </summary>
        public bool IsSongPlaying
        {
            get
            {
                try
                {
                    if (!IsMyBackgroundTaskRunning)
                        StartBackgroundAudioTask();
                    if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
                        return true;
                }
                catch { }
                return false;
            }
        }
        #endregion
    }
}

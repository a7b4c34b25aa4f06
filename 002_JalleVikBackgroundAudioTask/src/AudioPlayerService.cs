/*
 * Runs song playback inside a background audio task on top of BackgroundMediaPlayer. It keeps a
 * static queue of song ids, picks the next or previous id by the repeat mode, and loads each song
 * from a local file or else from a streaming URL. Queue setters such as UpdateTrack,
 * UpdateTrackAndPlay, SongRemoved and UpdateRadioTracksAndPlay replace the queue and call
 * StartTrackAt. StartTrackAt sets the source with AutoPlay off, MediaOpened applies any saved
 * position and starts play, and MediaEnded chooses what follows. Player actions are written as
 * analytics events, and the TrackChanged event reports state to its listener through short string
 * tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Windows.Foundation;
using DataBaseManager.HelperClass;
using JalleVik.Utility;
using DataBaseManager.Model;
using Windows.Media.Playback;
using JalleVik.Api.MethodClass;
using JalleVik.Api.ApiHelper;
using Windows.Storage;
using Windows.Storage.Streams;
using System.IO;
using Windows.Media;
using JalleVik.Api.DataClass;
using JalleVik.Api.Anylytics;
using Newtonsoft.Json;
using JalleVik.Api;
namespace JalleVik.BackgroundAudioTask
{
    #region interface defined

    internal sealed partial class AudioPlayerService
    {
        /// <summary>
        /// Hooks every player event before anything is loaded, then copies the stored user's
        /// identity and language into fields and into the ApiUtility statics used by the streaming
        /// request in StartTrackAt.
        /// </summary>
        internal AudioPlayerService()
        {
            startPosition = TimeSpan.FromSeconds(0);
            try
            {
                mediaPlayer = BackgroundMediaPlayer.Current;
                
                mediaPlayer.MediaOpened += MediaPlayer_MediaOpened;
                mediaPlayer.MediaEnded += MediaPlayer_MediaEnded;
                mediaPlayer.CurrentStateChanged += mediaPlayer_CurrentStateChanged;
                mediaPlayer.MediaFailed += mediaPlayer_MediaFailed;
                mediaPlayer.BufferingStarted += mediaPlayer_BufferingStarted;
                mediaPlayer.BufferingEnded += mediaPlayer_BufferingEnded;
                mediaPlayer.SeekCompleted += mediaPlayer_SeekCompleted;
                UserInformation user = new UserHelper().Get();
                // Each ApiUtility value is replaced only when the stored user has a non-empty one,
                // so the existing value stays when the user record lacks it.
                ApiUtility.userAgent = !string.IsNullOrEmpty(user.UserAgent) ? user.UserAgent : ApiUtility.userAgent;
                ApiUtility.appVersion = !string.IsNullOrEmpty(user.AppVersion) ? user.AppVersion : ApiUtility.appVersion;
                ApiUtility.buildVersion = !string.IsNullOrEmpty(user.BuildVersion) ? user.BuildVersion : ApiUtility.buildVersion;
                ApiUtility.DeviceID = !string.IsNullOrEmpty(user.DeviceID) ? user.DeviceID : ApiUtility.DeviceID;
                langaugaeID = user.LanguageID;
                UserID = user.UserID;
                ProfileToken = user.ProfileToken;
                    // The cache is static but is replaced with an empty dictionary each time a
                    // service is built.
                    ostreamCache = new Dictionary<string, string>();
            }
            catch (Exception ex)
            {
            }


        }
        /// <summary>
        /// Queue of song ids shared by every instance; null until a queue setter assigns it, and it
        /// may hold the same id more than once.
        /// </summary>
        private static List<string> tracks = null;
        /// <summary>
        /// Maps a song id to the first stream URL fetched for it in StartTrackAt; later URLs for
        /// the same id are not stored.
        /// </summary>
        private static Dictionary<string, string> ostreamCache = null;
        string langaugaeID = null;
        string UserID = null;
        string ProfileToken = null;
         /// <summary>
         /// The same object as BackgroundMediaPlayer.Current, captured in the constructor; the code
         /// uses both names for it.
         /// </summary>
         MediaPlayer mediaPlayer;
        /// <summary>
        /// Position to seek to when the next source opens; zero means play from the start, and
        /// MediaOpened resets it to zero after use.
        /// </summary>
        TimeSpan startPosition;


        /// <summary>
        /// Pauses only if playing, then clears the source and turns off the system transport
        /// controls, so nothing is left to resume.
        /// </summary>
        public void stop()
        {
            if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
                BackgroundMediaPlayer.Current.Pause();
            mediaPlayer.SetUriSource(null);
            SystemMediaTransportControls.GetForCurrentView().IsEnabled = false;
        }

        /// <summary>
        /// Chooses pause or play from the player's current state and logs a click with the matching
        /// status; the logged id is the current song, not the argument.
        /// </summary>
        public void PlayPause(string songid)
        {
            if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
            {
                SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_toggle", currentSongId, null, "PAUSED", null, null);
                BackgroundMediaPlayer.Current.Pause();
            }

            else
            {
                SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_toggle", currentSongId, null, "PLAYING", null, null);
                BackgroundMediaPlayer.Current.Play();
            }
            // A SongStream without a URL means the last load found no playable source, so the
            // toggle retries loading songid; with no SongStream at all nothing is retried.
            if (SongStream != null && SongStream.Url == null)
            {
                StartTrackAt(songid);
            }
        }

        private void mediaPlayer_SeekCompleted(MediaPlayer sender, object args)
        {
        }

        private void mediaPlayer_BufferingEnded(MediaPlayer sender, object args)
        {
            try
            {
            }
            catch (Exception ex)
            {
            }
        }

        private void mediaPlayer_BufferingStarted(MediaPlayer sender, object args)
        {
            try
            {
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Expects a List&lt;string&gt;; any other type makes tracks null and is reported as
        /// InternetError, while an empty list leaves an empty queue and plays nothing.
        /// </summary>
        public void UpdateTrack(object value)
        {
            tracks = value as List<string>;
            if (tracks == null)
            {
                TrackChanged("InternetError", "UpdateTrack playfirst");
                return;
            }
            if (tracks.Count == 0) return;
            // PlayAllTracks starts from the first song of the queue.
            PlayAllTracks();
        }



        /// <summary>
        /// The PlayAllHelper carries both the new queue and the id to start from, so the song
        /// played need not be the first in the queue.
        /// </summary>
        public void UpdateTrackAndPlay(object SongId)
        {
            PlayAllHelper songs = SongId as PlayAllHelper;
            tracks = songs.tracks;
            if (tracks == null)
            {
                TrackChanged("InternetError", "UpdateTrackAndPlay");
                return;
            }

            StartTrackAt(songs.current);
        }


        /// <summary>
        /// Replaces the queue but keeps the current song playing; only an empty queue stops
        /// playback, and UPDATEONLYUVC is raised so the controls reflect the new queue.
        /// </summary>
        public void UpdateTracks(object value)
        {
            if (value != null)
            {
                List<string> newtracks = (value as PlayAllHelper).tracks;
                tracks = newtracks;
                if (tracks == null)
                {
                    TrackChanged("InternetError", "UpdateTracks");
                    return;
                }
                if (tracks == null || tracks.Count <= 0)
                {
                    if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
                        BackgroundMediaPlayer.Current.Pause();
                    SystemMediaTransportControls.GetForCurrentView().IsEnabled = false;
                    mediaPlayer.SetUriSource(null);
                }
                TrackChanged("UPDATEONLYUVC", CurrentTrackID);
            }
        }



        /// <summary>
        /// songs.current is the removed id and songs.tracks the queue without it. The removed
        /// song's index is found in the old queue before the queue is replaced, so the same index
        /// in the new queue names the song that followed it.
        /// </summary>
        public void SongRemoved(object value)
        {
            try
            {
                PlayAllHelper songs = value as PlayAllHelper;
                if (tracks.Count != 0)
                {
                    int oldindex = tracks.FindIndex(x => x == songs.current);

                    List<string> newtracks = songs.tracks;
                    tracks = newtracks;

                    if (currentSongId == songs.current)
                    {
                        if (tracks != null && tracks.Count > 0)
                        {
                            // Example: old queue [a,b,c], b removed at index 1, new queue [a,c],
                            // so tracks[1] = c plays next.
                            if (oldindex != -1 && oldindex < tracks.Count)
                            {
                                StartTrackAt(tracks[oldindex]);
                            }
                            else
                            {
                                // The removed song was last. Example: old queue [a,b,c], c removed
                                // at index 2, new queue [a,b]; with no repeat tracks[1] = b plays,
                                // otherwise the queue wraps to a.
                                if (new TracksHelper().SongRepeat == SongRepeatMode.None)
                                {
                                    StartTrackAt(tracks[oldindex - 1]);
                                }
                                else
                                {
                                    StartTrackAt(tracks[0]);
                                }
                            }

                        }
                        else
                        {
                            // Playing, or paused before its natural end, means the song was cut
                            // short, so SONG_ENDED is logged before the player is emptied.
                            if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing ||
                          (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Paused &&
                          BackgroundMediaPlayer.Current.Position.TotalSeconds <
                          BackgroundMediaPlayer.Current.NaturalDuration.TotalSeconds))
                            {
                                //write song not complted
                                SetSongEnded(CurrentTrackID, "SONG", currentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO");
                            }

                            if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
                                BackgroundMediaPlayer.Current.Pause();
                            mediaPlayer.SetUriSource(null);
                            currentSong = null;
                            SystemMediaTransportControls.GetForCurrentView().IsEnabled = false;
                        }
                    }
                    // An empty queue with no removed id also stops playback, logging an unfinished
                    // song the same way.
                    if ((string.IsNullOrEmpty(songs.current)) && tracks != null && tracks.Count == 0)
                    {
                        {
                            if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing ||
                         (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Paused &&
                         BackgroundMediaPlayer.Current.Position.TotalSeconds <
                         BackgroundMediaPlayer.Current.NaturalDuration.TotalSeconds))
                            {
                                SetSongEnded(CurrentTrackID, "SONG", currentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO");

                            }
                            if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
                                BackgroundMediaPlayer.Current.Pause();
                            mediaPlayer.SetUriSource(null);
                            currentSong = null;
                            SystemMediaTransportControls.GetForCurrentView().IsEnabled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Loads the radio list and plays its first id; on an empty list FirstOrDefault passes null
        /// to StartTrackAt.
        /// </summary>
        public async void UpdateRadioTracksAndPlay()
        {
            tracks = await new RadioHelper().GetAllList();

            StartTrackAt(tracks.FirstOrDefault());
        }

        /// <summary>
        /// Parses a JSON array into loosely typed objects; nothing in this class stores the result.
        /// </summary>
        public IEnumerable<object> GetTracks(string data)
        {
            return JsonConvert.DeserializeObject<IEnumerable<object>>(data);
        }
        #endregion

        #region interface implementation
        /// <summary>
        /// Returns an empty string rather than null while no song has been loaded.
        /// </summary>
        public string CurrentTrackID
        {
            get { return (string.IsNullOrEmpty(currentSongId) ? string.Empty : currentSongId); }
        }
        string currentSongId = null;
        public string CurrentTrackTitle
        {
            get { return (string.IsNullOrEmpty(currentSongTitle) ? string.Empty : currentSongTitle); }
        }
        string currentSongTitle = null;
    

        /// <summary>
        /// The sender is a tag string: "songchanged", "next", "previous", "SongNotExist",
        /// "InternetError" or "UPDATEONLYUVC". The second value is a song id, an empty string or a
        /// label naming the caller.
        /// </summary>
        public event TypedEventHandler<string, object> TrackChanged;
        #endregion
    }
    // any logic related to player should be here
    internal sealed partial class AudioPlayerService
    {
        /// <summary>
        /// Result of the last load; StartTrackAt resets it to null first, and a null Url marks a
        /// song with no playable source.
        /// </summary>
        SongStremData SongStream = null;
        /// <summary>
        /// Details read from disk for the current id; its Downloadstatus supplies the offline flag
        /// in analytics events.
        /// </summary>
        ItemData currentSong = null;

        void mediaPlayer_CurrentStateChanged(Windows.Media.Playback.MediaPlayer sender, object args)
        {
        }

        /// <summary>
        /// Logs SONG_PLAYED with the offline flag taken from Downloadstatus == "Complete" and the
        /// radio flag from the player mode.
        /// </summary>
        void MediaPlayer_MediaOpened(Windows.Media.Playback.MediaPlayer sender, object args)
        {
            if (AppSetting.PlayerMode == "RADIO")
            {
                SetSongPlayed(CurrentTrackID, "song", currentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO");
            }
            else
                SetSongPlayed(CurrentTrackID, "song", currentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO");

            // A song restored with a saved position starts there, and the volume that
            // StartTrackAt(songid, position) turned down comes back.
            if (startPosition != TimeSpan.Zero)
            {
                sender.Position = startPosition;
                startPosition = TimeSpan.Zero;
            }
            sender.Volume = 1;
            // StartTrackAt turns AutoPlay off before setting the source, so play starts here, only
            // after any seek has been applied.
            sender.Play();
            TrackChanged("UPDATEONLYUVC", CurrentTrackID); // for updating of UVC
        }

        /// <summary>
        /// SONG_COMPLETED is logged for every ended song, before the repeat mode decides what to do
        /// next.
        /// </summary>
        private void MediaPlayer_MediaEnded(Windows.Media.Playback.MediaPlayer sender, object args)
        {
            //set song as complete
            SetSongComplted(currentSongId);
            switch (new TracksHelper().SongRepeat)
            {
                case SongRepeatMode.None:
                    // With no repeat, playback stops after the last song in the queue. The check
                    // compares ids, so a song that appears twice stops at whichever copy is last.
                    // A task restored from its saved track holds no queue, and stops too.
                    if (tracks != null && tracks.Count > 0 && tracks.Last() != currentSongId)
                    {
                        SkipToNext();
                    }
                    else
                    {
                        return;
                    }
                    break;
                case SongRepeatMode.All:
                    SkipToNext();
                    break;
                // Calls Play on the source already loaded, without reloading it or writing a new
                // SONG_PLAYED.
                case SongRepeatMode.One:
                    mediaPlayer.Play();
                    break;
                default:
                    break;
            }


        }

        void mediaPlayer_MediaFailed(Windows.Media.Playback.MediaPlayer sender, Windows.Media.Playback.MediaPlayerFailedEventArgs args)
        {
        }
        /// <summary>
        /// Loads songid and hands it to the player. Being async void, it returns to its caller at
        /// the first await, so callers go on before the song is loaded. Song details are read from
        /// disk only when the id differs from the current song, and a missing detail record returns
        /// with no event raised.
        /// </summary>
        public  async void StartTrackAt(string songid)
        {
            SongStream = null;
            // A song paused or playing short of its natural duration was interrupted, so
            // SONG_ENDED is logged; a song at its end was already logged as completed by
            // MediaEnded.
            if ((BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing ||
             BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Paused) &&
             BackgroundMediaPlayer.Current.Position.TotalSeconds <
             BackgroundMediaPlayer.Current.NaturalDuration.TotalSeconds)
            {
                if (currentSong != null)
                    SetSongEnded(CurrentTrackID, "SONG", currentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO");
            }
            
            if (currentSong == null || currentSong.Id != songid)
            {
                // Clearing the source before the await stops the old song while the new one's
                // details load.
                mediaPlayer.SetUriSource(null);
                
                var songDetail = await new ItemDataHelper().ReadFromFile(songid);
                currentSong = songDetail;

                if (currentSong != null)
                {
                    // The id saved as "trackname" is what the overload taking a position is used
                    // to restore.
                    new SettingHelper().SaveSettingsValue("trackname", songid);
                    currentSongId = songid;
                    currentSongTitle = currentSong.Title;
                }
                else
                    return;
            }
            
            //write song started
            SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_toggle", currentSongId, null, "PLAYING", null, null);
            TrackChanged("songchanged", songid);

            // Set true once the local file opens, in which case no stream request is made.
            bool PlayableFileNotExist = false;
            StorageFile file = null;
            Stream filestream = null;

            try
            {
                // Looks for an offline copy named by ApiUtility.getFileFormat(songid); only
                // FileNotFoundException is treated as a missing copy.
                file = await ApplicationData.Current.LocalFolder.GetFileAsync(ApiUtility.getFileFormat(songid));
                // The stream is opened only to show the file can be read, and is disposed at once;
                // the player is given the file path.
                filestream = await file.OpenStreamForReadAsync();
                PlayableFileNotExist = true;

                SongStream = new SongStremData();
                SongStream.Url = file.Path;
                filestream.Dispose();
            }
            catch (FileNotFoundException) {
                PlayableFileNotExist = false;
            }
            finally { if (filestream != null) filestream.Dispose(); }

            try
            {
                if (!PlayableFileNotExist)
                {
                    // No readable local copy, so the stream URL is requested with the user's
                    // token, id and language and the song's OstreamingUrl.
                    SongStream = await new SongStream().getSongById(ProfileToken, UserID, langaugaeID, currentSong.OstreamingUrl, new CancellationTokenSource());
                    if (SongStream.Url != null && !ostreamCache.ContainsKey(songid))
                        ostreamCache.Add(songid, SongStream.Url);
                }
                else
                {
                    // A local file counts as a successful response, so the checks below treat both
                    // sources alike.
                    SongStream.ResponseStatus = true;
                }

                // Success with a URL loads the source; success without one means the song does not
                // exist; any other failure is reported as InternetError.
                if (SongStream.ResponseStatus && SongStream.Url != null)
                {
                    mediaPlayer.AutoPlay = false;
                    mediaPlayer.SetUriSource(new Uri(SongStream.Url));
                }
                else if (SongStream.ResponseStatus && SongStream.Url == null)
                {
                    TrackChanged("SongNotExist", songid);
                }
                else if (SongStream.Url == null || SongStream.Error.Contains("required internet connection"))
                {
                    TrackChanged("InternetError", songid);
                }
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Loads the song muted; MediaOpened moves it to the given position before it is heard.
        /// </summary>
        public async void StartTrackAt(string songid, TimeSpan position)
        {
            // The position must be set before the source opens, because MediaOpened reads
            // startPosition and then restores the volume set to 0 here.
            new SettingHelper().SaveSettingsValue("trackname", songid);
            mediaPlayer.AutoPlay = false;
            mediaPlayer.Volume = 0;
            startPosition = position;
            StartTrackAt(songid);
        }

        /// <summary>
        /// Starts the first queued id; an empty queue passes null to StartTrackAt.
        /// </summary>
        public void PlayAllTracks()
        {
            StartTrackAt(tracks.FirstOrDefault());
        }

        /// <summary>
        /// Pauses, logs the whole seconds played so far, and advances. With repeat One the current
        /// song restarts; with None or All the queue wraps. Example: queue [a,b,c] and current c at
        /// index 2 gives a; an id not in the queue gives index -1, so tracks[0] plays.
        /// </summary>
        public void SkipToNext()
        {
            Pause();
            SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_next", currentSongId, mediaPlayer.Position.TotalSeconds.ToString(), null, null, null);

            var repeatMode = new TracksHelper().SongRepeat;
            if (tracks != null && tracks.Count > 0)
            {
                TrackChanged("next", "");
                switch (repeatMode)
                {
                    case SongRepeatMode.None:
                        break;
                    case SongRepeatMode.All:
                        break;
                    case SongRepeatMode.One:

                        StartTrackAt(currentSongId);
                        return;
                    default:
                        return;
                }
                // No repeat still wraps here, because CanSkipNext is what reports that the last
                // song has no next.
                var oldindex = tracks.FindIndex(x => x == currentSongId);
                if (oldindex == tracks.Count - 1)
                {
                    StartTrackAt(tracks[0]);
                }
                else
                    StartTrackAt(tracks[oldindex + 1]);
            }
        }
        private void Pause()
        {
            try
            {
                if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
                    BackgroundMediaPlayer.Current.Pause();
            }
            catch
            { 
            
            }
            
        }

        /// <summary>
        /// Moves back one place; an index of 0 or -1 wraps to the last song. Example: queue [a,b,c]
        /// and current a gives c. Repeat One restarts the current song instead.
        /// </summary>
        public void SkipToPrevious()
        {
            Pause();
            SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_previous", currentSongId, mediaPlayer.Position.TotalSeconds.ToString(), null, null, null);

            var repeatMode = new TracksHelper().SongRepeat;
            if (tracks != null && tracks.Count > 0)
            {
                TrackChanged("previous", "");
                switch (repeatMode)
                {
                    case SongRepeatMode.None:
                        break;
                    case SongRepeatMode.All:
                        break;
                    case SongRepeatMode.One:
                        StartTrackAt(currentSongId);
                        return;
                    default:
                        return;
                }
                var oldindex = tracks.FindIndex(x => x == currentSongId);
                if (oldindex <= 0)
                {
                    StartTrackAt(tracks[tracks.Count - 1]);
                }
                else
                    StartTrackAt(tracks[oldindex - 1]);
            }
        }

        #region writing logic for setting analytics data in file
        /// <summary>
        /// Builds a SONG_PLAYED event stamped with DateTime.Now.Ticks, local time in 100-nanosecond
        /// units, and the user's language. The radio flag is set only when true, so a non-radio
        /// event leaves it at its default.
        /// </summary>
        public static void SetSongPlayed([In] string id, [In]string type, [In] bool isOffline, [In] bool isRadio)
        {

            AnylyticsEventData data = new AnylyticsEventData()
            {
                timestamp = DateTime.Now.Ticks,
                lang = AppSetting.UserLanguage,
                event_type = "SONG_PLAYED",
                priority = 0,
                meta = new MetaData()
                {
                    id = id,
                    type = type,
                    offline = isOffline
                }
            };
            if (isRadio)
                data.meta.radio = isRadio;

            new ItemDataHelper().WriteToFile(data);
        }

        /// <summary>
        /// Carries only the song id, with no type, offline or radio flag.
        /// </summary>
        public static void SetSongComplted([In] string SongId)
        {

            AnylyticsEventData data = new AnylyticsEventData()
            {
                timestamp = DateTime.Now.Ticks,
                lang = AppSetting.UserLanguage,
                event_type = "SONG_COMPLETED",
                priority = 0,
                meta = new MetaData()
                {
                    id = SongId,
                }
            };
            new ItemDataHelper().WriteToFile(data);
        }

        /// <summary>
        /// Like SetSongPlayed, but cache and requested are always written as 0.
        /// </summary>
        public static void SetSongEnded([In] string id, [In] string type, [In] bool isOffline, [In] bool isRadio)
        {
            AnylyticsEventData data = new AnylyticsEventData()
            {
                timestamp = DateTime.Now.Ticks,
                lang = AppSetting.UserLanguage,
                event_type = "SONG_ENDED",
                priority = 0,
                meta = new MetaData()
                {
                    id = id,
                    type = type,
                    offline = isOffline,
                    cache=0,
                    requested=0
                }
            };

            if (isRadio)
                data.meta.radio = isRadio;

            new ItemDataHelper().WriteToFile(data);
        }

        /// <summary>
        /// Records a player button press. player_song_id is filled only when a status or a played
        /// duration is given, and each optional field is set only when its argument is non-empty.
        /// </summary>
        public static void SetMusicPlayerItemClicked([In] string screenid, [In] string moduleid, [In] string id, [In] string songid, [In] string songduration, [In] string playerstatus, [In] string shufflestatus, [In] string repeatstatus)
        {
            AnylyticsEventData data = new AnylyticsEventData()
            {
                timestamp = DateTime.Now.Ticks,
                lang = AppSetting.UserLanguage,
                event_type = "CLICK",
                priority = 0,
                meta = new MetaData()
                {
                    id = id,
                    module_id = moduleid,
                    screen_id = screenid
                }
            };


            if (!string.IsNullOrEmpty(playerstatus))
            {
                data.meta.player_status = playerstatus;
                data.meta.player_song_id = songid;
            }
            if (!string.IsNullOrEmpty(songduration))
            {
                // Keeps the text before the first '.', so a duration of "93.57" is stored as "93".
                data.meta.played_duration = songduration.Split('.')[0];
                data.meta.player_song_id = songid;
            }

            if (!string.IsNullOrEmpty(repeatstatus))
            {
                data.meta.repeat_status = repeatstatus;
            }
            if (!string.IsNullOrEmpty(shufflestatus))
            {
                data.meta.shuffle_status = shufflestatus;
            }

            new ItemDataHelper().WriteToFile(data);
        }

        #endregion

        /// <summary>
        /// With no repeat, next is blocked only at the last index. Example: queue [a,b,c] and
        /// current c at index 2 gives false; an id not in the queue (index -1) gives true. A null
        /// or empty queue gives false, and repeat All or One always gives true.
        /// </summary>
        public bool CanSkipNext()
        {
            var repeatMode = new TracksHelper().SongRepeat;
            switch (repeatMode)
            {
                case SongRepeatMode.None:
                    if (tracks != null && tracks.Count > 0)
                    {
                        var oldindex = tracks.FindIndex(x => x == currentSongId);
                        if(oldindex >= tracks.Count()-1)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    break;
                case SongRepeatMode.All:
                    return true;
                case SongRepeatMode.One:
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Radio mode, read from the "PlayerType" setting, blocks previous; CanSkipNext makes no
        /// such check.
        /// </summary>
        public bool CanSkipPrevious()
        {
            if (new SettingHelper().ReadSettingsValue("PlayerType") != null && new SettingHelper().ReadSettingsValue("PlayerType").ToString() == "RADIO")
            {
                return false;
            }
            var repeatMode = new TracksHelper().SongRepeat;
            switch (repeatMode)
            {
                case SongRepeatMode.None:
                    if (tracks != null && tracks.Count > 0)
                    {
                        var oldindex = tracks.FindIndex(x => x == currentSongId);
                        // With no repeat, previous is blocked for the first song and for an id not
                        // in the queue, both of which give an index of 0 or less.
                        if (oldindex <= 0)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    break;
                case SongRepeatMode.All:
                    return true;
                case SongRepeatMode.One:
                    return true;
                default:
                    break;
            }
            return false;
        }
    }





}

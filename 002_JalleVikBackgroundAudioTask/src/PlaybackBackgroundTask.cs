/*
 * Runs as the background audio task behind the system media transport controls. Run wires up the
 * controls' buttons, the task's cancel and completion events, player state changes, playlist track
 * changes and messages from the foreground app. It restores the foreground state saved in
 * settings, then takes a deferral that keeps the task alive until Task_Completed or OnCanceled
 * completes it. Button presses and foreground messages are routed to the one AudioPlayerService
 * reached through mPlaylist. Track changes refresh the controls and, while the foreground is
 * Active, are passed on to it. On cancel the current track and position go to settings, where
 * StartPlayback looks for them when no track is current.
 */
using System;
using System.Collections.Generic;
using Windows.Media.Playback;
using Windows.ApplicationModel.Background;
using Windows.Foundation.Collections;
using System.Threading;
using Windows.Foundation;
using Windows.Media;
using DataBaseManager.HelperClass;
using Newtonsoft.Json;




namespace JalleVik.BackgroundAudioTask
{
   public sealed partial class PlaybackBackgroundTask : IBackgroundTask
    {
        /// <summary>
        /// Set at the end of Run; a Play press that arrives before backgroundtaskrunning is true
        /// waits on it for at most 2000 ms.
        /// </summary>
        private AutoResetEvent BackgroundTaskStarted = new AutoResetEvent(false);
        bool backgroundtaskrunning = false;
        /// <summary>
        /// Decides whether mPlaylist_TrackChanged forwards changes to the foreground; it is loaded
        /// in Run, changed by the "appsuspend" and "appresumed" messages, and saved again in
        /// OnCanceled.
        /// </summary>
        private ForegroundAppStatus foregroundAppState = ForegroundAppStatus.Unknown;

       SystemMediaTransportControls systemmediatransportcontrol;

       PlaylistHolder playlistManager;

        /// <summary>
        /// Creates the PlaylistHolder on first use; because the holder keeps its service in a
        /// static field, every read returns the same AudioPlayerService until ClearPlaylist drops
        /// it.
        /// </summary>
        private AudioPlayerService mPlaylist
        {
            get
            {
                if (playlistManager == null)
                {
                    playlistManager = new PlaylistHolder();
                }
                return playlistManager.Current;
            }
        }

        private BackgroundTaskDeferral deferral;
        // The Run method is the entry point of a background task.
        public void Run(IBackgroundTaskInstance taskInstance)
        {

            // All buttons start enabled here; UpdateUVCOnNewTrack later narrows Next and Previous
            // to what the current track allows.
            systemmediatransportcontrol = SystemMediaTransportControls.GetForCurrentView();
            systemmediatransportcontrol.ButtonPressed += systemmediatransportcontrol_ButtonPressed;
            systemmediatransportcontrol.PropertyChanged += systemmediatransportcontrol_PropertyChanged;

            systemmediatransportcontrol.IsEnabled = true;
            systemmediatransportcontrol.IsPauseEnabled = true;
            systemmediatransportcontrol.IsPlayEnabled = true;
            systemmediatransportcontrol.IsNextEnabled = true;
            systemmediatransportcontrol.IsPreviousEnabled = true;

            taskInstance.Task.Completed += Task_Completed;
            taskInstance.Canceled += OnCanceled;
            // A null result means no saved state, giving Unknown; any other value must be a
            // ForegroundAppStatus name, or Enum.Parse throws out of Run.
            object result = new SettingHelper().ReadResetSettingsValue("appstate");

            if (result == null)
                foregroundAppState = ForegroundAppStatus.Unknown;
            else
                foregroundAppState = (ForegroundAppStatus)Enum.Parse(typeof(ForegroundAppStatus),
                    result.ToString());


            BackgroundMediaPlayer.Current.CurrentStateChanged += Current_CurrentStateChanged;
            
            // This is the first read of mPlaylist in Run, so the shared AudioPlayerService is
            // created here if it does not exist yet.
            mPlaylist.TrackChanged += mPlaylist_TrackChanged;


            BackgroundMediaPlayer.MessageReceivedFromForeground += BackgroundMediaPlayer_MessageReceivedFromForeground;


            


            // While the foreground is suspended it gets no start notice.
            if(foregroundAppState != ForegroundAppStatus.Suspended)
            {
                var message = new ValueSet();
                message.Add("BackgroundTaskStarted", "");
                BackgroundMediaPlayer.SendMessageToForeground(message);
            }

                
            // Releases any Play press that is blocked in systemmediatransportcontrol_ButtonPressed
            // waiting for startup.
            BackgroundTaskStarted.Set();
            backgroundtaskrunning = true;
            
            
            new SettingHelper().SaveSettingsValue("backgroundtaskstate", "BackgroundTaskRunning");

            //
            // Get the deferral object from the task instance, and take a reference to the taskInstance;
            //
            deferral = taskInstance.GetDeferral();

        }

        /// <summary>
        /// Completes the deferral taken at the end of Run, which lets the task end.
        /// </summary>
        private void Task_Completed(BackgroundTaskRegistration sender, BackgroundTaskCompletedEventArgs args)
        {
            deferral.Complete();
        }

        /// <summary>
        /// The OS is taking the task's resources back. The current track, its position and the app's
        /// state are saved for Run and StartPlayback to read on the next start, the handlers come
        /// off, the player is shut down and the task completes.
        /// </summary>
        private void OnCanceled(IBackgroundTaskInstance sender, BackgroundTaskCancellationReason reason)
        {
            try
            {
                SettingHelper setting = new SettingHelper();
                // Track and position are saved only when a track is current; the position is
                // stored as TimeSpan text, which StartPlayback reads back with TimeSpan.Parse.
                if (mPlaylist.CurrentTrackID != string.Empty)
                {
                    setting.SaveSettingsValue("trackname", mPlaylist.CurrentTrackID);
                    setting.SaveSettingsValue("position", BackgroundMediaPlayer.Current.Position.ToString());
                }
                setting.SaveSettingsValue("appstate", foregroundAppState.ToString());
                setting.SaveSettingsValue("backgroundtaskstate", "BackgroundTaskCancelled");
                backgroundtaskrunning = false;

                systemmediatransportcontrol.ButtonPressed -= systemmediatransportcontrol_ButtonPressed;
                systemmediatransportcontrol.PropertyChanged -= systemmediatransportcontrol_PropertyChanged;
                BackgroundMediaPlayer.Current.CurrentStateChanged -= Current_CurrentStateChanged;
                BackgroundMediaPlayer.MessageReceivedFromForeground -= BackgroundMediaPlayer_MessageReceivedFromForeground;
                mPlaylist.TrackChanged -= mPlaylist_TrackChanged;
                sender.Task.Completed -= Task_Completed;

                // Runs after the unsubscribe on mPlaylist; clearing first would make mPlaylist
                // build a new service and remove the handler from that one instead.
                playlistManager.ClearPlaylist();
                BackgroundMediaPlayer.Shutdown();
            }
            catch (Exception)
            {
            }
            // Kept outside the try so the task still completes when saving, unsubscribing or
            // shutdown throws.
            deferral.Complete();
        }

        /// <summary>
        /// Called on every TrackChanged from the playlist, including "UPDATEONLYUVC", to match the
        /// controls to the new track.
        /// </summary>
        private void UpdateUVCOnNewTrack()
        {
            if (mPlaylist.CanSkipNext())
                systemmediatransportcontrol.IsNextEnabled = true;
            else
                systemmediatransportcontrol.IsNextEnabled = false;

            if (mPlaylist.CanSkipPrevious())
                systemmediatransportcontrol.IsPreviousEnabled = true;
            else
                systemmediatransportcontrol.IsPreviousEnabled = false;

            // In RADIO mode Previous is turned off even when the playlist could skip back.
            if (AppSetting.PlayerMode == "RADIO")
                systemmediatransportcontrol.IsPreviousEnabled = false;
            systemmediatransportcontrol.IsEnabled = true;

            // Play and Pause are both switched on again if either one was off.
            if (!systemmediatransportcontrol.IsPauseEnabled || !systemmediatransportcontrol.IsPlayEnabled)
            {

                systemmediatransportcontrol.IsPauseEnabled = true;
                systemmediatransportcontrol.IsPlayEnabled = true;
            }
            systemmediatransportcontrol.PlaybackStatus = MediaPlaybackStatus.Playing;
            systemmediatransportcontrol.DisplayUpdater.Type = MediaPlaybackType.Music;
            // Music metadata; the display is updated when the title changes.
            if (systemmediatransportcontrol.DisplayUpdater.MusicProperties.Title != mPlaylist.CurrentTrackTitle)
            {
                systemmediatransportcontrol.DisplayUpdater.MusicProperties.Title = mPlaylist.CurrentTrackTitle;
                systemmediatransportcontrol.DisplayUpdater.Update();
            }

        }
       

        void systemmediatransportcontrol_PropertyChanged(SystemMediaTransportControls sender, SystemMediaTransportControlsPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Play and Previous go through helper methods; Next calls the playlist directly, so its
        /// path does not set the Changing status that SkipToNext sets.
        /// </summary>
        void systemmediatransportcontrol_ButtonPressed(SystemMediaTransportControls sender, SystemMediaTransportControlsButtonPressedEventArgs args)
        {
            switch (args.Button)
            {
                case SystemMediaTransportControlsButton.Play:
                    // Play can arrive before Run has finished; the press waits up to 2 seconds for
                    // the start signal and then plays whether or not it came.
                    if (!backgroundtaskrunning)
                        BackgroundTaskStarted.WaitOne(2000);
                    StartPlayback();
                    break;
                case SystemMediaTransportControlsButton.Pause:
                    try
                    {

                        // The pause is reported to AudioPlayerService before the player is paused;
                        // if either call throws, the player may stay unpaused.
                        AudioPlayerService.SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_toggle",
                            mPlaylist.CurrentTrackID, null, "PAUSED", null, null);

                        BackgroundMediaPlayer.Current.Pause();
                    }
                    catch (Exception)
                    {
                    }

                    break;
                case SystemMediaTransportControlsButton.Next:
                    mPlaylist.SkipToNext();
                    break;
                case SystemMediaTransportControlsButton.Previous:
                    SkipToPrevious();
                    break;
            }
        }

        /// <summary>
        /// With a current track it resumes the player. Without one it restores the track saved by
        /// OnCanceled or "appsuspend", at the saved position when one exists, and with no saved
        /// track it plays all tracks.
        /// </summary>
        private void StartPlayback()
        {
            try
            {




                if (mPlaylist.CurrentTrackID == string.Empty)
                {

                    object resultid = new SettingHelper().ReadResetSettingsValue("trackname");
                    object currentplayingposition =
                        new SettingHelper().ReadResetSettingsValue("position");

                    if (resultid != null)
                    {
                        try
                        {
                            // Any current output is paused before the saved track starts, and an
                            // error from Pause is ignored so the restore still goes on.
                            BackgroundMediaPlayer.Current.Pause();
                        }
                        catch (Exception)
                        {
                        }
                        if (currentplayingposition == null)
                            mPlaylist.StartTrackAt((string)resultid);
                        else
                            mPlaylist.StartTrackAt((string)resultid, TimeSpan.Parse((string)currentplayingposition));
                    }
                    else
                    {
                        mPlaylist.PlayAllTracks();

                    }
                }
                else
                {
                    BackgroundMediaPlayer.Current.Play();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// With key "UPDATEONLYUVC" only the controls are refreshed; other keys reach the
        /// foreground only while it is Active and are dropped when it is Unknown or Suspended.
        /// </summary>
        private void mPlaylist_TrackChanged(string key, object args)
        {
            UpdateUVCOnNewTrack();
            if (key == "UPDATEONLYUVC")
                return;

            switch (foregroundAppState)
            {
                case ForegroundAppStatus.Unknown:
                    break;

                case ForegroundAppStatus.Active:
                    // args is turned into text with ToString, so the foreground receives a string
                    // value under the same key.
                    SendMessageToforeground(key, args.ToString());
                    break;

                case ForegroundAppStatus.Suspended:
                    break;
            }

        }
        /// <summary>
        /// Wraps one key and value in a ValueSet, the form BackgroundMediaPlayer sends to the
        /// foreground.
        /// </summary>
        private void SendMessageToforeground(string key, string value)
        {
            ValueSet message = new ValueSet();
            message.Add(key, value);
            BackgroundMediaPlayer.SendMessageToForeground(message);
        }
        private void SkipToPrevious()
        {
            // Changing is shown until Current_CurrentStateChanged reports Playing or Paused.
            systemmediatransportcontrol.PlaybackStatus = MediaPlaybackStatus.Changing;
            mPlaylist.SkipToPrevious();
        }


        private void SkipToNext()
        {
            systemmediatransportcontrol.PlaybackStatus = MediaPlaybackStatus.Changing;
            mPlaylist.SkipToNext();
        }

        /// <summary>
        /// States other than Playing and Paused leave the controls' status as it was.
        /// </summary>
        private void Current_CurrentStateChanged(MediaPlayer sender, object args)
        {
            if (sender.CurrentState == MediaPlayerState.Playing) systemmediatransportcontrol.PlaybackStatus = MediaPlaybackStatus.Playing;
            else if (sender.CurrentState == MediaPlayerState.Paused)
            {
                systemmediatransportcontrol.PlaybackStatus = MediaPlaybackStatus.Paused;
            }
        }
        /// <summary>
        /// Each entry of the message is handled in turn by its key; since the try wraps the whole
        /// loop, an exception in one entry skips all entries after it.
        /// </summary>
        void BackgroundMediaPlayer_MessageReceivedFromForeground(object sender, MediaPlayerDataReceivedEventArgs e)
        {
            try
            {
                foreach (var pair in e.Data)
                {
                    switch (pair.Key)
                    {
                        case "appsuspend":
                            {
                                foregroundAppState = ForegroundAppStatus.Suspended;


                                SettingHelper setting = new SettingHelper();

                                // Saving the track on suspend lets StartPlayback find it later if
                                // the playlist has no current track.
                                setting.SaveSettingsValue("trackname", mPlaylist.CurrentTrackID);


                                break;
                            }
                        case "appresumed":
                            foregroundAppState = ForegroundAppStatus.Active;
                            break;
                        case "startplayback":
                            // The value must be JSON text for a list of strings; a non-string
                            // value becomes null before it is deserialized.
                            mPlaylist.UpdateTrack(JsonConvert.DeserializeObject<List<string>>(pair.Value as string));
                            break;
                        case "skipnext":
                            SkipToNext();
                            break;
                        case "skipprevious":
                            SkipToPrevious();
                            break;
                        case "ChangeSong":
                            mPlaylist.StartTrackAt(JsonConvert.DeserializeObject<string>(pair.Value as string));
                            break;
                        case "UpdateAndPlayback":
                            // "UpdateAndPlayback", "UpdateTracks" and "SongRemoved" all carry JSON
                            // for a PlayAllHelper, while "ChangeSong" and "PlayPauseMusic" carry a
                            // single JSON string.
                            mPlaylist.UpdateTrackAndPlay(JsonConvert.DeserializeObject<PlayAllHelper>(pair.Value as string));
                            break;
                        case "UpdateTracks":
                            mPlaylist.UpdateTracks(JsonConvert.DeserializeObject<PlayAllHelper>(pair.Value as string));
                            break;
                        case "UpdateAndPlayRadio":
                            mPlaylist.UpdateRadioTracksAndPlay();
                            break;
                        case "SongRemoved":
                            mPlaylist.SongRemoved(JsonConvert.DeserializeObject<PlayAllHelper>(pair.Value as string));

                            break;
                        case "PlayPauseMusic":
                            mPlaylist.PlayPause(JsonConvert.DeserializeObject<string>(pair.Value as string));
                            break;
                        case "LanguageChanged":
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

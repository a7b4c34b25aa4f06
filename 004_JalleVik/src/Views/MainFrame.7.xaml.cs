/*
 * Keeps the main page's view model and mini player in step with playback events from the player's
 * PlaylistChanged event. Current_PlaylistChanged switches on the PlayActionType key, treats the
 * event value as a song id where one is needed, and marshals view-model and control changes onto
 * the main view's dispatcher. In radio mode the queue is hidden and the hub locked. Otherwise the
 * queue is rebuilt from stored ids and database rows, the current row is flagged and the up-next
 * title is chosen. Several cases re-enter the handler directly with a Prepare event to load the
 * current song.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using DataBaseManager.HelperClass;
using JalleVik.Api.DataClass;
using JalleVik.Controls;
using JalleVik.Utility;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Media.Playback;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using System.Windows.Input;
using Windows.ApplicationModel.Core;
using JalleVik.localDatabase.Helpers;
using Windows.UI.Core;

namespace JalleVik.Views
{
    public sealed partial class mainFrame : Page
    {
        /// <summary>
        /// Async void event handler: the raiser never waits for it, and an exception from any case,
        /// including one thrown after an await, is caught and dropped by the outer catch.
        /// </summary>
        private async void Current_PlaylistChanged(object sender, KeyValuePair<PlayActionType, object> e)
        {
            try
            {
                switch (e.Key)
                {
                    // These three start requests leave the page as it is.
                    case PlayActionType.PlaySong:
                    case PlayActionType.PlaySongs:
                    case PlayActionType.PlaySongNow:
                        break;
                    case PlayActionType.ChangeSong:
                        // A song change restarts the shown playback position at zero.
                        _viewModel.MediaLongTime = 0;
                        break;
                    case PlayActionType.Pause:
                        // SetPlayImage is passed as the dispatched handler itself, so the play
                        // icon is switched on the UI thread.
                        await Windows.ApplicationModel.Core.CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, _viewModel.SetPlayImage);
                        break;
                    case PlayActionType.Play:
                        await Windows.ApplicationModel.Core.CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
                        {
                            _viewModel.MediaLongTime = 0;
                            _viewModel.SetPauseImage();
                            // The duration is read from BackgroundMediaPlayer once playback is
                            // reported, and its display text is derived from the same seconds
                            // value.
                            _viewModel.TotalDuration = BackgroundMediaPlayer.Current.NaturalDuration.TotalSeconds;
                            _viewModel.TotalDurationDisplay = calculateTotalduration(_viewModel.TotalDuration);
                        }));
                        // RunAsync is awaited, so the timer starts only after the duration and
                        // image updates above have run.
                        StartTimer();
                        break;
                    case PlayActionType.UpdateSongList:
                        await Windows.ApplicationModel.Core.CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, new DispatchedHandler(async () =>
                        {
                            try
                            {
                                // Radio mode has no visible queue: data is hidden, hub sections
                                // locked and Next always enabled with its localized label.
                                if (DataBaseManager.HelperClass.AppSetting.PlayerMode == "RADIO")
                                {
                                    hidedata();
                                    Hub.IsLocked = true;
                                    _viewModel.IsNextEnable = true;
                                    _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                                    if (e.Value != null)
                                    {
                                        // Re-enters this handler with Prepare and the event's id,
                                        // unawaited, so loading the current song runs alongside
                                        // the rest of this block.
                                        Current_PlaylistChanged(null,
                                            new KeyValuePair<PlayActionType, object>(PlayActionType.Prepare, e.Value.ToString()));
                                    }
                                }
                                else
                                {
                                    Hub.IsLocked = false;
                                    showdata();
                                    var AddList = new List<string>();
                                    // The stored queue ids are copied into AddList so ReadSong can
                                    // fetch all matching rows in one call.
                                    var playlists = new ContentHelper().GetAllList();
                                    if (playlists != null && playlists.Count > 0)
                                    {
                                        foreach (var item in playlists)
                                        {
                                            var sitem = item;
                                            AddList.Add(sitem);
                                        }
                                        var AlreadyExistInPlayList = new DatabaseHelperClass().ReadSong(AddList);
                                        var getsonglist = new List<ItemData>();
                                        foreach (var item in playlists)
                                        {
                                            var sitem = item;
                                            var findsong = AlreadyExistInPlayList.Find(x => x.Id == sitem);
                                            // A row is kept only when ReadSong returned one for
                                            // this id, its Count is zero and no row with that Id
                                            // was added yet; iterating the stored ids keeps the
                                            // queue in stored order.
                                            if (findsong != null && findsong.Count == 0 &&
                                                getsonglist.FindAll(x => x.Id == findsong.Id).Count == 0)
                                            {
                                                getsonglist.Add(findsong);
                                            }
                                        }
                                        // The list is wrapped in a new ObservableCollection, so
                                        // the bound queue is replaced rather than edited in place.
                                        _viewModel.PlayList = new ObservableCollection<ItemData>(getsonglist.Distinct());
                                        if (e.Value != null)
                                        {
                                            // The Prepare request is issued before the current-row
                                            // marking below; since it is not awaited, CurrentSong
                                            // may still hold the previous song at that point.
                                            Current_PlaylistChanged(null,
                                                new KeyValuePair<PlayActionType, object>(PlayActionType.Prepare, e.Value.ToString()));
                                        }
                                        // This marks the current song in the rebuilt list. The "up
                                        // next" lookup is only reached when a current song exists
                                        // and the list is not empty, so an empty queue never
                                        // indexes PlayList[0] from here.
                                        if (_viewModel.CurrentSong != null && _viewModel.PlayList.Count > 0)
                                        {
                                            // Flags the row of the playing song and mirrors its
                                            // download status to the view model.
                                            var cursong = _viewModel.PlayList.Where(MatchesCurrentSong).FirstOrDefault();
                                            if (cursong != null)
                                            {
                                                cursong.CurrenPlayingSong = true;
                                                _viewModel.IsDownloaded = cursong.Downloadstatus;
                                            }
                                            // Clears the flag on a row still marked from the
                                            // previous song, so at most one row matched this way
                                            // stays highlighted.
                                            var restsong = _viewModel.PlayList.Where(WasPlayingSong).FirstOrDefault();
                                            if (restsong != null)
                                            {
                                                restsong.CurrenPlayingSong = false;
                                            }
                                            var nextsong = _viewModel.PlayList.FirstOrDefault(MatchesCurrentSong);
                                            int indexofnextsong = _viewModel.PlayList.IndexOf(nextsong);
                                            // Example with 3 rows: current at index 0 gives
                                            // PlayList[1]; at index 2, 2 is not below 2, so it
                                            // wraps to PlayList[0]; if the song is absent, IndexOf
                                            // gives -1 and PlayList[0] is used.
                                            if (indexofnextsong < _viewModel.PlayList.Count - 1)
                                            {
                                                _viewModel.UpNext = _viewModel.PlayList[indexofnextsong + 1].Title;
                                            }
                                            else
                                            {
                                                _viewModel.UpNext = _viewModel.PlayList[0].Title;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // No stored ids means no queue at all, which the check
                                        // below treats like an empty one.
                                        _viewModel.PlayList = null;
                                    }
                                    if (_viewModel.PlayList == null || _viewModel.PlayList.Count == 0)
                                    {
                                        // With nothing queued, the player panel slides by the
                                        // screen height.
                                        GoPlayerSliding(screenHeight);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }));
                        break;
                    case PlayActionType.Prepare:
                        // Both branches load the same song data; they differ only in hiding or
                        // showing the queue data.
                        if (AppSetting.PlayerMode == "RADIO")
                        {
                            hidedata();
                            // The event value must be a song id; a null value throws here and is
                            // absorbed by the outer catch.
                            var prepareitem =
                                await
                                    new ContentHelper().getSong(e.Value.ToString());
                            if (prepareitem != null)
                            {
                                var isdownloaded =
                                    await new RentIdsHelper().Current.CheckDownload(prepareitem.Id);
                                await Windows.ApplicationModel.Core.CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
                                {
                                    // The song and its download status are set on the UI thread,
                                    // and the player area is made visible only when the song was
                                    // found.
                                    _viewModel.CurrentSong = prepareitem;
                                    _viewModel.IsDownloaded = prepareitem.Downloadstatus;
                                    _viewModel.PlayerMargin = Visibility.Visible;
                                }));
                            }
                        }
                        else
                        {
                            // Outside radio mode the queue data is shown before the song loads.
                            showdata();
                            var prepareitem =
                                await
                                    new ContentHelper().getSong(e.Value.ToString());
                            if (prepareitem != null)
                            {
                                var isdownloaded =
                                    await new RentIdsHelper().Current.CheckDownload(prepareitem.Id);
                                await Windows.ApplicationModel.Core.CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
                                {
                                    _viewModel.CurrentSong = prepareitem;
                                    _viewModel.IsDownloaded = prepareitem.Downloadstatus;
                                    _viewModel.PlayerMargin = Visibility.Visible;
                                }));
                            }
                        }
                        break;
                    case PlayActionType.InternetError:
                        // Builds an AlertPop with the localized no_internet_msg text, Info type
                        // and 0.
                        await Windows.ApplicationModel.Core.CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("no_internet_msg"), AlertType.Info, 0));
                        break;
                    case PlayActionType.ShowMiniPlayer:
                        // A stored track name decides whether the mini player is restored; without
                        // one the app bar stays compact.
                        var trackname = new SettingHelper().ReadSettingsValue("trackname");
                        if (trackname != null && !string.IsNullOrEmpty(trackname.ToString()))
                        {
                            BottomAppBar.ClosedDisplayMode = AppBarClosedDisplayMode.Minimal;
                            _viewModel.SetPauseImage();
                            if (_viewModel.CurrentSong != null)
                            {
                                _viewModel.PlayerMargin = Visibility.Visible;
                            }
                            else
                            {
                                _viewModel.PlayerMargin = Visibility.Collapsed;
                            }
                            // Radio mode also hides the up-next text, since it has no queue to
                            // draw from.
                            if (AppSetting.PlayerMode == "RADIO")
                            {
                                Hub.IsLocked = true;
                                hidedata();
                                _viewModel.upnextvisible = "Collapsed";
                            }
                            // Reuses the Prepare path with the stored track name as the song id,
                            // then starts the timer without waiting for that load.
                            Current_PlaylistChanged(this,
                                new KeyValuePair<PlayActionType, object>(PlayActionType.Prepare, trackname.ToString()));
                            StartTimer();
                        }
                        else
                        {
                            BottomAppBar.ClosedDisplayMode = AppBarClosedDisplayMode.Compact;
                        }
                        break;
                    case PlayActionType.Clear:
                        // Unsubscribes first, so no further playlist events reach this page after
                        // a clear until it subscribes again.
                        player.Current.PlaylistChanged -= Current_PlaylistChanged;
                        if (_viewModel.PlayList != null)
                        {
                            // The shared queue is emptied only when this page had a queue loaded.
                            App.CurrentNavigationHelper.RemoveAllSongFromQueue();
                            _viewModel.PlayList = null;
                        }
                        if (_viewModel.PlayList == null || _viewModel.PlayList.Count == 0)
                        {
                            GoPlayerSliding(screenHeight);
                        }
                        _viewModel.PlayerMargin = Visibility.Collapsed;
                        // The slide runs here whatever the queue state, so the panel is moved out
                        // on every clear.
                        GoPlayerSliding(screenHeight);
                        StopTimer();
                        _viewModel.CurrentSong = null;
                        _viewModel.PlayerMargin = Visibility.Collapsed;
                        // Zero opacity plus disabled hit testing hides the mini player and keeps
                        // it from taking pointer input.
                        this.MiniPlayer.Opacity = 0;
                        this.MiniPlayer.IsHitTestVisible = false;
                        break;
                    case PlayActionType.Next:
                        _viewModel.MediaLongTime = 0;
                        break;
                    case PlayActionType.Previous:
                        _viewModel.MediaLongTime = 0;
                        break;
                    case PlayActionType.SongNotExist:
                        await Windows.ApplicationModel.Core.CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
                        {
                            // A missing song is skipped by sending a Next action through the app's
                            // player action channel on the UI thread.
                            App.ExecutePlayerAction(this, PlayerActionHelper.Next());
                        }));
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Queue rows against the song being played: its own row, and a row still flagged from the
        /// song before it.
        /// </summary>
        private bool MatchesCurrentSong(ItemData x)
        {
            // Reads CurrentSong.Id without a null check, so callers must ensure a current song
            // exists, as the queue rebuild does before using it.
            return x.Id == _viewModel.CurrentSong.Id;
        }

        private bool WasPlayingSong(ItemData x)
        {
            // True for a row still flagged as playing whose Id differs from the current song.
            return x.CurrenPlayingSong && x.Id != _viewModel.CurrentSong.Id;
        }
    }
}

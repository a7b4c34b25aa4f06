/*
 * Player commands for the mainFrame page: downloading, buying and queuing a track, stepping to the
 * previous or next track, and toggling shuffle. Every method reads and writes the page's shared
 * _viewModel, mainly CurrentSong, PlayList, the progress-ring and download flags, and the
 * next/previous button state. Menu handlers take the sender's Tag as a song id, and the player
 * images carry their action name in Tag. Each method is async void and awaits helpers such as
 * ContentHelper and TracksHelper before updating the view model. Playback itself is requested
 * through _viewModel.SongAction or App.ExecutePlayerAction.
 */
#pragma warning disable 1591

using System.Linq;

namespace JalleVik.Views
{
    #region Classes

    public sealed partial class mainFrame : global::Windows.UI.Xaml.Controls.Page
    {
        /// <summary>
        /// Downloads the song now playing and drives the progress ring around the call. Result 1
        /// calls GoPlayerSliding with screenHeight and clears the ring. Result 0 only clears the
        /// ring. Any other nonzero result leaves IsDownloaded and Progressring as they were set
        /// before the await.
        /// </summary>
        private async void DownloadCurrentSong()
        {
            // IsDownloaded is copied from CurrentSong.Downloadstatus before and after the await,
            // so the flag reflects whatever the helper has written to the song by then.
            _viewModel.IsDownloaded = _viewModel.CurrentSong.Downloadstatus;
            _viewModel.Progressring = true;
            // The current song's id is passed both as the content id and as the item id, with
            // fixed source and action labels.
            int result = await new global::JalleVik.Utility.ContentHelper().GetSubscriptionAndDownload(null, _viewModel.CurrentSong.Id, true, "PLAYER", "SONG", _viewModel.CurrentSong.Id, "DOWNLOAD");
            if (result != 0)
            {
                if (result == 1)
                {
                    GoPlayerSliding(screenHeight);
                    _viewModel.IsDownloaded = _viewModel.CurrentSong.Downloadstatus;
                    _viewModel.Progressring = false;
                }
            }
            else
            {
                _viewModel.IsDownloaded = _viewModel.CurrentSong.Downloadstatus;
                _viewModel.Progressring = false;
            }
        }

        /// <summary>
        /// The player's previous, play/pause and next images; their Tag names the action.
        /// </summary>
        private void PlayerButton_Tapped(object sender, global::Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            PlayNextOrPrevious(sender);
        }

        /// <summary>
        /// In MUSIC mode, works out the target playlist index from the repeat mode and updates the
        /// next/previous button state. It then checks whether that target track can play before
        /// forwarding the action. In any other mode, it forwards the tapped image's Tag to
        /// SongAction unchanged. The index is used only for the button state and the download
        /// check, because SongAction receives just the tag string.
        /// </summary>
        private async void PlayNextOrPrevious(object sender)
        {
            if (global::DataBaseManager.HelperClass.AppSetting.PlayerMode == "MUSIC")
            {
                try
                {
                    // The tag is expected to be "Next" or "Previous". Any other value matches no
                    // inner case, so the index stays on the current song.
                    string action = (sender as global::Windows.UI.Xaml.Controls.Image).Tag.ToString();
                    // Position of the current song in the playlist, matched by Id. It is the
                    // starting point for every repeat-mode rule below.
                    int index = _viewModel.PlayList.ToList().FindIndex(x => x.Id == _viewModel.CurrentSong.Id);
                    global::DataBaseManager.HelperClass.SongRepeatMode repeatMode = new global::DataBaseManager.HelperClass.TracksHelper().SongRepeat;
                    // This placeholder is always replaced by the playlist entry at the computed
                    // index before it is read.
                    global::JalleVik.Api.DataClass.ItemData song = new global::JalleVik.Api.DataClass.ItemData();
                    switch (repeatMode)
                    {
                        // Repeat All wraps in both directions. With 5 songs, Next from index 4
                        // goes to 0 and Previous from index 0 goes to 4. Afterwards both buttons
                        // are enabled and the up-next area is shown.
                        case global::DataBaseManager.HelperClass.SongRepeatMode.All:
                            switch (action)
                            {
                                case "Next":
                                    // Next steps forward while a later entry exists, otherwise it
                                    // wraps to the first.
                                    if ((_viewModel.PlayList.Count() - 1) > index)
                                    {
                                        index++;
                                    }
                                    else
                                    {
                                        index = 0;
                                    }

                                    break;
                                case "Previous":
                                    // Previous wraps to the last entry from the first one, or from
                                    // an index past the end. Otherwise it steps back.
                                    if ((_viewModel.PlayList.Count() - 1) < index || index == 0)
                                    {
                                        index = _viewModel.PlayList.Count() - 1;
                                    }
                                    else
                                    {
                                        index--;
                                    }

                                    break;
                            }

                            if (!_viewModel.IsNextEnable)
                            {
                                _viewModel.IsNextEnable = true;
                                _viewModel.NextButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                                _viewModel.upnextvisible = "Visible";
                            }

                            if (!_viewModel.IsPrevEnable)
                            {
                                _viewModel.IsPrevEnable = true;
                                _viewModel.PrevButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                            }

                            break;
                        // Repeat One leaves the index on the current song and only makes sure both
                        // buttons are enabled. Unlike Repeat All, it does not change
                        // upnextvisible.
                        case global::DataBaseManager.HelperClass.SongRepeatMode.One:
                            if (!_viewModel.IsNextEnable)
                            {
                                _viewModel.IsNextEnable = true;
                                _viewModel.NextButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                            }

                            if (!_viewModel.IsPrevEnable)
                            {
                                _viewModel.IsPrevEnable = true;
                                _viewModel.PrevButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                            }

                            break;
                        // Repeat None stops at the ends. The button at the boundary is disabled
                        // with its "Disabled" icon, and Next also collapses the up-next area.
                        case global::DataBaseManager.HelperClass.SongRepeatMode.None:
                            switch (action)
                            {
                                case "Next":
                                    // The index moves forward first and is then compared to the
                                    // last position. With 5 songs, Next from 2 reaches 3, which is
                                    // below 4, so both buttons stay enabled. Next from 3 reaches
                                    // 4, so Next is disabled and up-next is collapsed.
                                    index++;
                                    if (index == (_viewModel.PlayList.Count() - 1))
                                    {
                                        if (_viewModel.IsNextEnable)
                                        {
                                            _viewModel.IsNextEnable = false;
                                            _viewModel.NextButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("NextDisabled");
                                            _viewModel.upnextvisible = "Collapsed";
                                        }

                                        if (!_viewModel.IsPrevEnable)
                                        {
                                            _viewModel.PrevButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                                            _viewModel.IsPrevEnable = true;
                                        }
                                    }
                                    else if (index < (_viewModel.PlayList.Count() - 1))
                                    {
                                        if (!_viewModel.IsNextEnable)
                                        {
                                            _viewModel.IsNextEnable = true;
                                            _viewModel.NextButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                                            _viewModel.upnextvisible = "Visible";
                                        }

                                        if (!_viewModel.IsPrevEnable)
                                        {
                                            _viewModel.IsPrevEnable = true;
                                            _viewModel.PrevButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                                        }
                                    }

                                    break;
                                case "Previous":
                                    // Previous never goes below 0. From index 1 it reaches 0,
                                    // which disables Previous and re-enables Next. From index 3 it
                                    // reaches 2, which keeps both buttons enabled.
                                    if (index != 0)
                                    {
                                        index--;
                                    }

                                    // An index strictly between the first and last entries means
                                    // both directions are still possible.
                                    if (index < (_viewModel.PlayList.Count() - 1) && index != 0)
                                    {
                                        if (!_viewModel.IsNextEnable)
                                        {
                                            _viewModel.IsNextEnable = true;
                                            _viewModel.NextButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                                            _viewModel.upnextvisible = "Visible";
                                        }

                                        if (!_viewModel.IsPrevEnable)
                                        {
                                            _viewModel.IsPrevEnable = true;
                                            _viewModel.PrevButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                                        }
                                    }
                                    else if (index == 0)
                                    {
                                        if (_viewModel.IsPrevEnable)
                                        {
                                            _viewModel.PrevButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("PreviousDisabled");
                                            _viewModel.IsPrevEnable = false;
                                        }

                                        if (!_viewModel.IsNextEnable)
                                        {
                                            _viewModel.NextButtonIcon = global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                                            _viewModel.upnextvisible = "Visible";
                                            _viewModel.IsNextEnable = true;
                                        }
                                    }

                                    break;
                            }

                            break;
                    }

                    // The target track. Only its Id is used below, to decide whether the
                    // missing-network alert applies.
                    song = _viewModel.PlayList[index];
                    // While CurrentSeekingValue is positive, the action is sent at once. This
                    // skips the download check, the network check and the opening-state guard
                    // below.
                    if (_viewModel.CurrentSeekingValue > 0)
                    {
                        _viewModel.SongAction((sender as global::Windows.UI.Xaml.Controls.Image).Tag.ToString());
                        return;
                    }

                    // Checks whether the target track, not the current one, has a local copy.
                    bool isDownloaded = await new global::JalleVik.Utility.ContentHelper().isSongDownloaded(song.Id);
                    // The alert is shown only when the track has no local copy and there is no
                    // network. A downloaded track may play offline. Otherwise the action is sent,
                    // unless the player is still opening a track.
                    if (!isDownloaded && !global::JalleVik.Utility.ContentHelper.IsNetworkAvailable())
                    {
                        // Shows the localized no-internet message as an Info alert. The third
                        // argument is 0.
                        new global::JalleVik.Controls.AlertPop(global::Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("no_internet_msg"), global::JalleVik.Controls.AlertType.Info, 0);
                    }
                    else if (global::Windows.Media.Playback.BackgroundMediaPlayer.Current.CurrentState != global::Windows.Media.Playback.MediaPlayerState.Opening)
                    {
                        _viewModel.SongAction((sender as global::Windows.UI.Xaml.Controls.Image).Tag.ToString());
                    }
                }
                catch (global::System.Exception)
                {
                }
            }
            else
            {
                // Outside MUSIC mode there are no repeat rules or network checks here. The image
                // tag goes straight to SongAction.
                _viewModel.SongAction((sender as global::Windows.UI.Xaml.Controls.Image).Tag.ToString());
            }
        }

        /// <summary>
        /// Starts a purchase. A user whose profile has no Msisdn is first asked to register. Only a
        /// dialog result whose string form is "1" leads to the registration page, and any other
        /// answer does nothing. A registered user is sent to a web view for the track named by the
        /// menu item's Tag.
        /// </summary>
        private async void BuySong(object sender)
        {
            if (global::DataBaseManager.HelperClass.AppSetting.UserProfile.Msisdn == null)
            {
                object result = await new global::JalleVik.Controls.CustomDialogs().RegistrationRequest();
                switch (result.ToString())
                {
                    case "1":
                        // GoPlayerSliding with screenHeight is called before navigating, as on
                        // every other success path in these handlers.
                        GoPlayerSliding(screenHeight);
                        App.CurrentNavigationHelper.GoRegister();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                GoPlayerSliding(screenHeight);
                // The song is looked up in the current playlist by the Tag id. FirstOrDefault
                // yields null when no entry has that id.
                global::JalleVik.Api.DataClass.ItemData song = _viewModel.PlayList.FirstOrDefault(x => x.Id == (sender as global::Windows.UI.Xaml.Controls.MenuFlyoutItem).Tag.ToString());
                // The web view receives the song's DownloadUrl together with a "Purchasing" title,
                // a "Buy" tag and the song id.
                App.CurrentNavigationHelper.GotoWebView(new global::JalleVik.Utility.PrameterHelperWebView() { URL = song.DownloadUrl, Title = "Purchasing", Tag = "Buy", SongId = song.Id });
            }
        }

        /// <summary>
        /// Adds the song now playing to a playlist. Only a result of 1 triggers GoPlayerSliding,
        /// and other results change nothing on the page.
        /// </summary>
        private async void AddCurrentSongToPlaylist()
        {
            int result = await new global::JalleVik.Utility.ContentHelper().AddToPlaylist(_viewModel.CurrentSong);
            if (result == 1)
            {
                GoPlayerSliding(screenHeight);
            }
        }

        /// <summary>
        /// Same flow as DownloadCurrentSong, but for any song whose id is in the menu item's Tag.
        /// The progress ring and IsDownloaded are touched only when that id equals the current
        /// song's id, so downloading another track leaves the player's indicators alone.
        /// </summary>
        private async void DownloadSong(object sender)
        {
            string songId = (sender as global::Windows.UI.Xaml.Controls.MenuFlyoutItem).Tag.ToString();
            if (songId == _viewModel.CurrentSong.Id)
            {
                _viewModel.IsDownloaded = _viewModel.CurrentSong.Downloadstatus;
                _viewModel.Progressring = true;
            }

            // The tag id fills both id arguments, with the same labels used for the current-song
            // download.
            int result = await new global::JalleVik.Utility.ContentHelper().GetSubscriptionAndDownload(null, songId, true, "PLAYER", "SONG", songId, "DOWNLOAD");
            if (result != 0)
            {
                if (result == 1)
                {
                    GoPlayerSliding(screenHeight);
                    // The Tag is read and compared again after the await, because CurrentSong may
                    // have changed while the download request ran.
                    if ((sender as global::Windows.UI.Xaml.Controls.MenuFlyoutItem).Tag.ToString() == _viewModel.CurrentSong.Id)
                    {
                        _viewModel.IsDownloaded = _viewModel.CurrentSong.Downloadstatus;
                        _viewModel.Progressring = false;
                    }
                }
            }
            else if ((sender as global::Windows.UI.Xaml.Controls.MenuFlyoutItem).Tag.ToString() == _viewModel.CurrentSong.Id)
            {
                _viewModel.IsDownloaded = _viewModel.CurrentSong.Downloadstatus;
                _viewModel.Progressring = false;
            }
        }

        /// <summary>
        /// Flips the stored shuffle mode between Off and On and logs the change to analytics as
        /// "true" or "false". It swaps the tapped image's icon, rebuilds the track list and sends
        /// it to the player as an UpdateTrack action. Modes other than Off and On do nothing.
        /// </summary>
        private async void ToggleShuffle(object sender)
        {
            global::DataBaseManager.HelperClass.SongShuffleMode shuffleMode = new global::DataBaseManager.HelperClass.TracksHelper().SongShuffle;
            if (shuffleMode == global::DataBaseManager.HelperClass.SongShuffleMode.Off)
            {
                // The new mode is awaited before the list is rebuilt, so GetAllList runs after the
                // setting is saved.
                await new global::DataBaseManager.HelperClass.TracksHelper().SetSongSuffle(global::DataBaseManager.HelperClass.SongShuffleMode.On);
                global::JalleVik.Utility.AnalyticHelper.SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_shuffle", null, null, null, "true", null);
                // With shuffle on, up-next is shown only when a repeat mode is active. Turning
                // shuffle off always collapses it.
                if (new global::DataBaseManager.HelperClass.TracksHelper().SongRepeat != global::DataBaseManager.HelperClass.SongRepeatMode.None)
                {
                    _viewModel.upnextvisible = "Visible";
                }

                (sender as global::Windows.UI.Xaml.Controls.Image).Source = new global::Windows.UI.Xaml.Media.Imaging.BitmapImage(new global::System.Uri("ms-appx:///Assets/fullplayer/shuffleOff.png", global::System.UriKind.RelativeOrAbsolute));
                // The rebuilt list is kept in updatedata and passed as tracks with an empty
                // current value.
                _viewModel.updatedata = new global::JalleVik.Utility.ContentHelper().GetAllList();
                App.ExecutePlayerAction(null, new global::System.Collections.Generic.KeyValuePair<global::JalleVik.Utility.PlayActionType, object>(global::JalleVik.Utility.PlayActionType.UpdateTrack, new global::DataBaseManager.HelperClass.PlayAllHelper() { tracks = _viewModel.updatedata, current = "" }));
            }
            else if (shuffleMode == global::DataBaseManager.HelperClass.SongShuffleMode.On)
            {
                await new global::DataBaseManager.HelperClass.TracksHelper().SetSongSuffle(global::DataBaseManager.HelperClass.SongShuffleMode.Off);
                global::JalleVik.Utility.AnalyticHelper.SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_shuffle", null, null, null, "false", null);
                (sender as global::Windows.UI.Xaml.Controls.Image).Source = new global::Windows.UI.Xaml.Media.Imaging.BitmapImage(new global::System.Uri("ms-appx:///Assets/fullplayer/shuffleOn.png", global::System.UriKind.RelativeOrAbsolute));
                _viewModel.upnextvisible = "Collapsed";
                _viewModel.updatedata = new global::JalleVik.Utility.ContentHelper().GetAllList();
                App.ExecutePlayerAction(null, new global::System.Collections.Generic.KeyValuePair<global::JalleVik.Utility.PlayActionType, object>(global::JalleVik.Utility.PlayActionType.UpdateTrack, new global::DataBaseManager.HelperClass.PlayAllHelper() { tracks = _viewModel.updatedata, current = "" }));
            }
        }
    }

    #endregion
}

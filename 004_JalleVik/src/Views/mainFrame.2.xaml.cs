/*
 * Part of the mainFrame page that manages the player UI: it opens and closes the full-screen
 * player after its slide animation, and it updates the shell header and footer when the inner
 * frame navigates. When the player grid loads, it wires vertical swipe handling, picks the shuffle
 * and repeat icons, and sets the previous/next button state from the playlist position. Seeking
 * with the slider moves the background player and reports listening-time milestones to analytics.
 * State is shared through _viewModel (fullScreenPlayerOn, PlayList, CurrentSong, MediaLongTime)
 * and through AppSetting.PlayerMode. A back entry added when the player opens is removed when it
 * closes, so the two branches of sbPLayer_Completed must stay paired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Windows.Media;
using Windows.Media.Playback;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using Windows.Networking.BackgroundTransfer;
using JalleVik.Utility;
using JalleVik.ViewModel;
using Windows.Phone.UI.Input;
using Windows.UI.Popups;
using JalleVik.Api.DataClass;
using DataBaseManager.HelperClass;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Store;
using Windows.ApplicationModel.Resources;

namespace JalleVik.Views
{
    public sealed partial class mainFrame : Page
    {
        #region Methods
        /// <summary>
        /// Runs when the player slide storyboard finishes and reads the final vertical offset to
        /// decide the outcome. A positive TranslateY is treated as the closed position, and an
        /// offset of zero or less as the open position.
        /// </summary>
        void sbPLayer_Completed(object sender, object e)
        {
            // Closing branch. The work inside runs only if the player was marked open, so a
            // completion that is already closed just shows the mini player again.
            if (PlayerSlidingTransform.TranslateY > 0)
            {
                if (_viewModel.fullScreenPlayerOn)
                {
                    if (AppSetting.PlayerMode == "MUSIC")
                    {
                        // In music mode the hub goes back to its first section, and an empty or
                        // null playlist collapses the player area entirely.
                        Hub.SelectedIndex = 0;
                        if (_viewModel.PlayList == null || _viewModel.PlayList.Count == 0)
                        {
                            _viewModel.PlayerMargin = Visibility.Collapsed;
                        }
                    }
                    headerGrid.Visibility = Visibility.Visible;
                    // Undoes the AddBack below. Without it a stale back entry would keep calling
                    // mainFrame_Backs after the player closed.
                    BackManager.RemoveBack();
                    this.BottomAppBar = footerBarMain;
                    // Clearing the flag lets the next completion with zero offset take the opening
                    // branch again.
                    _viewModel.fullScreenPlayerOn = false;
                }
                MiniPlayer.Opacity = 1;
                MiniPlayer.IsHitTestVisible = true;
                // Returning early keeps the mini player visible; the lines at the end of the
                // method would hide it again.
                return;
            }
            // Guarded by the flag so a second completion while open does not add another back
            // entry and subscribe mainFrame_Backs a second time.
            if (!_viewModel.fullScreenPlayerOn)
            {
                AppSetting.ScreenId = "HOME";
                AnalyticHelper.SetScreenOpen();
                BackManager.AddBack().Backs+=mainFrame_Backs;
                // Highlights the footer item that matches the inner page's Name. This needs
                // baseFrame.Content to be a Page.
                footerBarPlayer.ResetPlayerSelection((baseFrame.Content as Page).Name);
                this.BottomAppBar = footerBarPlayer;
                _viewModel.fullScreenPlayerOn = true;
                headerGrid.Visibility = Visibility.Collapsed;
                if (AppSetting.PlayerMode == "MUSIC")
                {
                    // Scrolls the full playlist to the current song. This assumes PlayList and
                    // CurrentSong are set in music mode. lvPlaylist stays null until
                    // fullPlayList_Loaded has run, so the scroll is then skipped.
                    var item = _viewModel.PlayList.FirstOrDefault(x => x.Id == _viewModel.CurrentSong.Id);
                    if (item != null && lvPlaylist != null)
                    {
                        lvPlaylist.ScrollIntoView(item);
                    }
                }
            }
            // Hides the mini player and stops it taking input while the full-screen player covers
            // the page.
            MiniPlayer.Opacity = 0;
            MiniPlayer.IsHitTestVisible = false;
        }

        /// <summary>
        /// Back while the player is open passes screenHeight to GoPlayerSliding, the same call the
        /// logo tap uses to leave the full-screen player.
        /// </summary>
        void mainFrame_Backs(object sender, object e)
        {
            GoPlayerSliding(screenHeight);
        }

        private void fullPlayList_Loaded(object sender, RoutedEventArgs e)
        {
            // Caches the playlist ListView so sbPLayer_Completed can scroll it. It cannot be
            // reached by name from the page.
            lvPlaylist = sender as ListView;
        }

        /// <summary>
        /// Sets up the full-player grid once it is loaded. Vertical drag with rails and inertia is
        /// routed to the same manipulation handlers the mini player uses.
        /// </summary>
        private void hubPlayerGrid_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Grid).ManipulationMode = ManipulationModes.System | ManipulationModes.TranslateY | ManipulationModes.TranslateRailsY | ManipulationModes.TranslateInertia;
            (sender as Grid).ManipulationCompleted += MiniPlayer_ManipulationCompleted;
            (sender as Grid).ManipulationDelta += MiniPlayer_ManipulationDelta;
            MiniPlayer.Loaded += MiniPlayer_Loaded;
            TracksHelper tracksHelper = new TracksHelper();
            // The shuffle image is found by child position: child 0, then child 2, then child 2,
            // then child 0. Child 1 of that last grid is the repeat image. Reordering those
            // elements in the XAML breaks the casts. Off shows shuffleOn.png and hides "up next";
            // On shows shuffleOff.png and shows it.
            switch (tracksHelper.SongShuffle)
            {
                case SongShuffleMode.Off: _viewModel.upnextvisible = "Collapsed";
                    (((((sender as Grid).Children[0] as Grid).Children[2] as Grid).Children[2] as Grid).Children[0] as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/shuffleOn.png"));
                    break;
                case SongShuffleMode.On: _viewModel.upnextvisible = "Visible";
                    (((((sender as Grid).Children[0] as Grid).Children[2] as Grid).Children[2] as Grid).Children[0] as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/shuffleOff.png"));
                    break;
            }
            // Button state is worked out only when a song is loaded. With no song, only the repeat
            // icon is set, in the else branch.
            if (_viewModel.CurrentSong != null)
            {
                switch (tracksHelper.SongRepeat)
                {
                    case SongRepeatMode.None: (((((sender as Grid).Children[0] as Grid).Children[2] as Grid).Children[2] as Grid).Children[1] as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatNone.png"));
                        // With repeat off, previous and next depend on where the current song sits
                        // in the list. Example with 5 songs: index 4 disables next, index 2
                        // enables both, index 0 disables previous. An index of -1 (song not in the
                        // list) matches no branch and leaves the state unchanged.
                        if (_viewModel.PlayList.Count() > 1)
                        {
                            int index = _viewModel.PlayList.ToList().FindIndex(x => x.Id == _viewModel.CurrentSong.Id);

                            if (index == _viewModel.PlayList.Count() - 1)
                            {
                                _viewModel.IsPrevEnable = true;
                                _viewModel.IsNextEnable = false;
                                _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("NextDisabled");
                                _viewModel.upnextvisible = "Collapsed";
                                _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                            }
                            else if (index < _viewModel.PlayList.Count() - 1 && index > 0)
                            {
                                // In the middle of the list, values are written only when a button
                                // is currently disabled. A button that is already enabled is left
                                // alone.
                                if (!_viewModel.IsNextEnable)
                                {
                                    _viewModel.IsNextEnable = true;
                                    _viewModel.upnextvisible = "Visible";
                                    _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                                }
                                if (!_viewModel.IsPrevEnable)
                                {
                                    _viewModel.IsPrevEnable = true;
                                    _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                                }
                            }
                            else if (index == 0)
                            {
                                _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                                _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("PreviousDisabled");
                                _viewModel.IsPrevEnable = false;
                                _viewModel.IsNextEnable = true;
                            }
                        }
                        else
                        {
                            // A playlist of one song or none disables both directions and hides
                            // "up next".
                            _viewModel.upnextvisible = "Collapsed";
                            _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("NextDisabled");
                            _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("PreviousDisabled");
                            _viewModel.IsPrevEnable = false;
                            _viewModel.IsNextEnable = false;
                        }
                        break;
                    // Repeat-one resets both icons to their enabled look, but leaves IsNextEnable
                    // and IsPrevEnable as they were.
                    case SongRepeatMode.One: (((((sender as Grid).Children[0] as Grid).Children[2] as Grid).Children[2] as Grid).Children[1] as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatOne.png"));
                        _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                        _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                        break;
                    // Repeat-all wraps around the list, so both directions are enabled. They are
                    // re-enabled only if they were off.
                    case SongRepeatMode.All: (((((sender as Grid).Children[0] as Grid).Children[2] as Grid).Children[2] as Grid).Children[1] as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatAll.png"));
                        if (_viewModel.IsNextEnable == false)
                        {
                            _viewModel.IsNextEnable = true;
                            _viewModel.upnextvisible = "Visible";
                            _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                        }
                        if (_viewModel.IsPrevEnable == false)
                        {
                            _viewModel.IsPrevEnable = true;
                            _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // No current song: only the repeat icon is chosen.
                switch (tracksHelper.SongRepeat)
                {
                    case SongRepeatMode.None: (((((sender as Grid).Children[0] as Grid).Children[2] as Grid).Children[2] as Grid).Children[1] as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatNone.png"));
                        break;
                    case SongRepeatMode.One: (((((sender as Grid).Children[0] as Grid).Children[2] as Grid).Children[2] as Grid).Children[1] as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatOne.png"));
                        break;
                    case SongRepeatMode.All: (((((sender as Grid).Children[0] as Grid).Children[2] as Grid).Children[2] as Grid).Children[1] as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatAll.png"));
                        break;
                    default:
                        break;
                }
            }
        }

        private async void DownloadCurrentSong_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // Delegates to DownloadCurrentSong.
            DownloadCurrentSong();
        }

        /// <summary>
        /// Runs after each inner-frame navigation and updates the shell from the new page's Tag.
        /// The tags "SongList", "MusicCollection" and "LikeCollection" show the app title and the
        /// song-list menu. Any other tag, for example "Settings", becomes the header text, and a
        /// page with no Tag shows the title.
        /// </summary>
        private void baseFrame_Navigated(object sender, NavigationEventArgs e)
        {
            if ((baseFrame.Content as Page).Tag != null)
            {
                string pageType = (baseFrame.Content as Page).Tag.ToString();
                if (pageType == "SongList" || pageType == "MusicCollection" || pageType == "LikeCollection")
                {
                    footerBarMain.ManageSongListMenuVisibility(true);
                    HeaderText.Text = "JalleVik";
                }
                else
                {
                    footerBarMain.ManageSongListMenuVisibility(false);
                    HeaderText.Text = (baseFrame.Content as Page).Tag.ToString();
                }
            }
            else
            {
                HeaderText.Text = "JalleVik";
                footerBarMain.ManageSongListMenuVisibility(false);
            }
            // The footer selection follows the page Name, not its Tag.
            footerBarMain.ResetSelection((baseFrame.Content as Page).Name);
        }

        private void CyvilioLogo_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The logo tap first leaves the full-screen player if it is open. Otherwise it clears
            // the navigation back stack.
            if (_viewModel.fullScreenPlayerOn)
                GoPlayerSliding(screenHeight);
            else
                App.CurrentNavigationHelper.clearBackStack();
        }

        private void MediaPlayerSlider_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            // Marks the slider as held by the user from the moment the pointer enters it.
            _viewModel.SliderPressed = true;
        }

        private void MediaPlayerSlider_PointerCaptureLost(object sender, PointerRoutedEventArgs e)
        {
            // Releasing the pointer ends the hold and seeks the background player to the slider
            // value, read as seconds.
            _viewModel.SliderPressed = false;
            BackgroundMediaPlayer.Current.Position = TimeSpan.FromSeconds((sender as Slider).Value);
            #region Analytics Code

            // The position is read back from the player after the seek and truncated to whole
            // seconds.
            int currentPosition = (int)BackgroundMediaPlayer.Current.Position.TotalSeconds;

            // MediaLongTime holds the highest listening milestone (0, 10, 30, 60, 90) already
            // reported for this song. Each branch reports every milestone between that value and
            // the bracket reached, in ascending order, then stores the new bracket. Example:
            // MediaLongTime 10 and a seek to 75 s reports 30 and then 60, and stores 60. Positions
            // under 10 s report nothing.
            if (currentPosition < 30 && currentPosition >= 10 && _viewModel.MediaLongTime == 0)
            {
                _viewModel.MediaLongTime = 10;
                AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 10);
            }
            else if (currentPosition < 60 && currentPosition >= 30)
            {
                if (_viewModel.MediaLongTime == 0)
                {
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 10);
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 30);
                    _viewModel.MediaLongTime = 30;
                }
                else if (_viewModel.MediaLongTime == 10)
                {
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 30);
                    _viewModel.MediaLongTime = 30;
                }
            }
            else if (currentPosition < 90 && currentPosition >= 60)
            {
                if (_viewModel.MediaLongTime == 0)
                {
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 10);
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 30);
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 60);
                    _viewModel.MediaLongTime = 60;
                }
                else if (_viewModel.MediaLongTime == 10)
                {
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 30);
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 60);
                    _viewModel.MediaLongTime = 60;
                }
                else if (_viewModel.MediaLongTime == 30)
                {
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 60);
                    _viewModel.MediaLongTime = 60;
                }
            }
            else if (currentPosition >= 90)
            {
                // At 90 s or more every missing milestone up to 90 is sent. Once MediaLongTime is
                // 90, no further reports come from this handler.
                if (_viewModel.MediaLongTime == 0)
                {
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 10);
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 30);
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 60);
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 90);
                    _viewModel.MediaLongTime = 90;
                }
                else if (_viewModel.MediaLongTime == 10)
                {
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 30);
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 60);
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 90);
                    _viewModel.MediaLongTime = 90;
                }
                else if (_viewModel.MediaLongTime == 30)
                {
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 60);
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 90);
                    _viewModel.MediaLongTime = 90;
                }
                else if (_viewModel.MediaLongTime == 60)
                {
                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete", AppSetting.PlayerMode == "RADIO", 90);
                    _viewModel.MediaLongTime = 90;
                }
            }
            #endregion

        }

        private void MediaPlayerSlider_Holding(object sender, HoldingRoutedEventArgs e)
        {
            // A press-and-hold also counts as holding the slider, like the pointer entering.
            _viewModel.SliderPressed = true;
        }

        #endregion


    }
}

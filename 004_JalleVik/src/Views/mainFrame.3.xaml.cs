/*
 * Handles the player queue's context menu, the repeat button, the shuffle button and the mini
 * player's load state for the main frame. Queue items pass the song in their menu item's Tag,
 * either as an Id string or as an ItemData object. The repeat mode is kept through
 * TracksHelper.SongRepeat. The next and previous buttons are set from that mode and from where the
 * current song sits in _viewModel.PlayList. After the queue or the repeat mode changes, the list
 * from ContentHelper.GetAllList is sent to the player as an UpdateTrack action with an empty
 * current id.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using JalleVik.Api;
using JalleVik.Api.DataClass;
using JalleVik.Utility;
using System.Net.NetworkInformation;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using System.Text;
using Windows.ApplicationModel.DataTransfer;

namespace JalleVik.Views
{
    public sealed partial class mainFrame
    {
        /// <summary>
        /// Tag holds the song Id string. The song leaves the navigation helper's queue first, then
        /// the view model list, and only then does ManageNextPrev recompute the buttons, so the
        /// buttons reflect the shortened list.
        /// </summary>
        private void RemoveSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            App.CurrentNavigationHelper.RemoveSongFromQueue((sender as MenuFlyoutItem).Tag.ToString());
            // Finds the view model entry whose Id matches the Tag, taking the first match if more
            // than one exists.
            _viewModel.PlayList.Remove(_viewModel.PlayList.Where(x => x.Id == (sender as MenuFlyoutItem).Tag.ToString()).FirstOrDefault());
            ManageNextPrev();
            // Reloads the stored list after the removal so that the player receives the shortened
            // queue.
            _viewModel.updatedata = new ContentHelper().GetAllList();
            App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack,
                new PlayAllHelper
                {
                    tracks = _viewModel.updatedata,
                    current = ""
                }));
            // UpNext is only recomputed when a song other than the current one was removed. It is
            // the song after the current one, wrapping to the first. For example, with three songs
            // and the current one at index 2, index equals Count - 1, so UpNext becomes
            // PlayList[0].
            if ((sender as MenuFlyoutItem).Tag.ToString() != _viewModel.CurrentSong.Id)
            {
                // FindIndex returns -1 when the current song is not in the list. Since -1 is below
                // Count - 1, UpNext then becomes PlayList[0].
                int index = _viewModel.PlayList.ToList().FindIndex(x => x.Id == _viewModel.CurrentSong.Id);
                if (index < _viewModel.PlayList.Count - 1)
                {
                    _viewModel.UpNext = _viewModel.PlayList[index + 1].Title;
                }
                else
                {
                    _viewModel.UpNext = _viewModel.PlayList[0].Title;
                }
            }

            // Once the queue is empty, the player panel slides away by the screen height.
            if (_viewModel.PlayList == null || _viewModel.PlayList.Count == 0)
            {
                GoPlayerSliding(screenHeight);
            }
        }
        /// <summary>
        /// BuySong receives the menu item itself and reads the song from it.
        /// </summary>
        private async void PurchaseSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            BuySong(sender);
        }
        /// <summary>
        /// Here the Tag carries the whole ItemData object rather than an Id string.
        /// </summary>
        private async void AddSongToPlaylist_Click(object sender, RoutedEventArgs e)
        {
            // Result 1 closes the player panel, as for the current song.
            if (await new ContentHelper().AddToPlaylist((sender as MenuFlyoutItem).Tag as ItemData) == 1)
                GoPlayerSliding(screenHeight);
        }

        /// <summary>
        /// DownloadSong receives the menu item itself, as BuySong does.
        /// </summary>
        private async void DownloadSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            DownloadSong(sender);
        }

        /// <summary>
        /// Cycles the repeat mode from All to One, from One to None and from None back to All. Each
        /// step stores the new mode, logs an analytics event, swaps the button image and resets the
        /// next and previous buttons.
        /// </summary>
        private void repeatImage_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // Refreshed before the switch so that every branch sends the current stored list to
            // the player.
            _viewModel.updatedata = new ContentHelper().GetAllList();
            // A new TracksHelper is created for each read and write, so the mode lives in whatever
            // storage SongRepeat uses, not in this helper instance.
            switch (new DataBaseManager.HelperClass.TracksHelper().SongRepeat)
            {
                case DataBaseManager.HelperClass.SongRepeatMode.All:
                    new DataBaseManager.HelperClass.TracksHelper().SongRepeat = DataBaseManager.HelperClass.SongRepeatMode.One;
                    AnalyticHelper.SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_repeat", null, null, null, null, "REPEAT_ONE");

                    (sender as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatOne.png",UriKind.RelativeOrAbsolute));
                    // In repeat-one mode next and previous are always enabled, and the up-next
                    // line is shown.
                    if (!_viewModel.IsNextEnable)
                    {
                        _viewModel.IsNextEnable = true;
                        _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                        _viewModel.upnextvisible = "Visible";
                    }
                    if (!_viewModel.IsPrevEnable)
                    {
                        _viewModel.IsPrevEnable = true;
                        _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                    }
                    // In this branch the player is updated after the new mode is stored.
                    App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack,
                        new PlayAllHelper
                        {
                            tracks = _viewModel.updatedata,
                            current = ""
                        }));
                    break;
                // Moving from One to None, the buttons now depend on the current position, because
                // playback no longer wraps.
                case DataBaseManager.HelperClass.SongRepeatMode.One:
                    new DataBaseManager.HelperClass.TracksHelper().SongRepeat = DataBaseManager.HelperClass.SongRepeatMode.None;
                    AnalyticHelper.SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_repeat", null, null, null, null, "REPEAT_NONE");
                    // In this branch the player is updated after the new mode is stored and before
                    // the image changes.
                    App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack,
                        new PlayAllHelper
                        {
                            tracks = _viewModel.updatedata,
                            current = ""
                        }));
                    (sender as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatNone.png", UriKind.RelativeOrAbsolute));

                    // With more than one song, the current index decides the state. At the last
                    // index, next is disabled and previous is enabled. At a middle index, both are
                    // enabled. At index 0, next is enabled and previous is disabled.
                    if (_viewModel.PlayList.Count() > 1)
                    {
                        var current = _viewModel.PlayList.ToList().FindIndex(x => x.Id == _viewModel.CurrentSong.Id);
                        // For example, with four songs and the current song at index 3, this
                        // branch disables next and hides the up-next line.
                        if (current == _viewModel.PlayList.Count() - 1)
                        {
                            if (!_viewModel.IsPrevEnable)
                            {
                                _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                                _viewModel.IsPrevEnable = true;
                            }
                            if (_viewModel.IsNextEnable)
                            {
                                _viewModel.IsNextEnable = false;
                                _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("NextDisabled");
                                _viewModel.upnextvisible = "Collapsed";
                            }
                        }
                        else if (current < _viewModel.PlayList.Count() - 1 && current != 0)
                        {
                            if (!_viewModel.IsNextEnable)
                            {
                                _viewModel.IsNextEnable = true;
                                _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                                _viewModel.upnextvisible = "Visible";
                            }
                            if (!_viewModel.IsPrevEnable)
                            {
                                _viewModel.IsPrevEnable = true;
                                _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                            }
                        }
                        else if (current == 0)
                        {
                            if (!_viewModel.IsNextEnable)
                            {
                                _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                                _viewModel.IsNextEnable = true;
                            }
                            if (_viewModel.IsPrevEnable)
                            {
                                _viewModel.IsPrevEnable = false;
                                _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("PreviousDisabled");
                            }
                        }
                    }
                    else
                    {
                        if (_viewModel.IsNextEnable)
                        {
                            _viewModel.IsNextEnable = false;
                            _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("NextDisabled");
                            _viewModel.upnextvisible = "Collapsed";
                        }
                        if (_viewModel.IsPrevEnable)
                        {
                            _viewModel.IsPrevEnable = false;
                            _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("PreviousDisabled");
                        }
                    }
                    break;
                // Moving from None to All, the player is updated before the new mode is stored.
                case DataBaseManager.HelperClass.SongRepeatMode.None:
                    App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack,
                                                                           new PlayAllHelper
                                                                           {
                                                                               tracks = _viewModel.updatedata,
                                                                               current = ""
                                                                           }));
                    new DataBaseManager.HelperClass.TracksHelper().SongRepeat = DataBaseManager.HelperClass.SongRepeatMode.All;
                    AnalyticHelper.SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_repeat", null, null, null, null, "REPEAT_ALL");
                    (sender as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatAll.png", UriKind.RelativeOrAbsolute));

                    // Repeat-all wraps in both directions, so both buttons are enabled whatever
                    // the position.
                    if (!_viewModel.IsNextEnable)
                    {
                        _viewModel.IsNextEnable = true;
                        _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                        _viewModel.upnextvisible = "Visible";
                    }
                    if (!_viewModel.IsPrevEnable)
                    {
                        _viewModel.IsPrevEnable = true;
                        _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                    }
                    break;
            }
        }
        /// <summary>
        /// The shuffle logic is delegated and receives the tapped element.
        /// </summary>
        private void Shuffle_Tapped(object sender, TappedRoutedEventArgs e)
        {
            ToggleShuffle(sender);
        }

        /// <summary>
        /// Sets the button state from the stored repeat mode without changing that mode. Nothing
        /// happens while PlayList is null.
        /// </summary>
        private void MiniPlayer_Loaded(object sender, RoutedEventArgs e)
        {
            if(_viewModel.PlayList!=null)
            switch (new DataBaseManager.HelperClass.TracksHelper().SongRepeat)
            {
                case DataBaseManager.HelperClass.SongRepeatMode.All:
                    if (!_viewModel.IsNextEnable)
                    {
                        _viewModel.IsNextEnable = true;
                        _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                        _viewModel.upnextvisible = "Visible";
                    }
                    if (!_viewModel.IsPrevEnable)
                    {
                        _viewModel.IsPrevEnable = true;
                        _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                    }
                    break;
                // Unlike the All case, this case leaves upnextvisible as it is.
                case DataBaseManager.HelperClass.SongRepeatMode.One:
                    if (!_viewModel.IsNextEnable)
                    {
                        _viewModel.IsNextEnable = true;
                        _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                    }
                    if (!_viewModel.IsPrevEnable)
                    {
                        _viewModel.IsPrevEnable = true;
                        _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                    }
                    break;
                case DataBaseManager.HelperClass.SongRepeatMode.None:
                    // With no repeat, both buttons are enabled only when there is more than one
                    // song and no current song. For example, a queue of one song, or any queue
                    // with a current song, disables both buttons.
                    if (_viewModel.PlayList.Count() > 1 && _viewModel.CurrentSong == null)
                    {
                        if (!_viewModel.IsNextEnable)
                        {
                            _viewModel.IsNextEnable = true;
                            _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                            _viewModel.upnextvisible = "Visible";
                        }
                        if (!_viewModel.IsPrevEnable)
                        {
                            _viewModel.IsPrevEnable = true;
                            _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                        }
                    }
                    else
                    {
                        if (_viewModel.IsPrevEnable)
                        {
                            _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("PreviousDisabled");
                            _viewModel.IsPrevEnable = false;
                        }
                        if (_viewModel.IsNextEnable)
                        {
                            _viewModel.IsNextEnable = false;
                            _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("NextDisabled");
                            _viewModel.upnextvisible = "Collapsed";
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Hides the subscription prompt when its text is tapped.
        /// </summary>
        private void TextBlock_Tapped(object sender, TappedRoutedEventArgs e)
        {
            _viewModel.SuscriptionVisibility = Windows.UI.Xaml.Visibility.Collapsed;
        }

        /// <summary>
        /// Shares the current song, not the song named in the Tag. The song is stored in
        /// ModelBase.SharingData before the system share UI opens.
        /// </summary>
        private void ShareSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            JalleVik.Api.ModelBase.SharingData = _viewModel.CurrentSong;
            DataTransferManager.ShowShareUI();
        }

        /// <summary>
        /// Slides the player panel away before navigating, so that the song info page appears in
        /// baseFrame.
        /// </summary>
        private void GetInfoSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            GoPlayerSliding(screenHeight);
            // Navigate returns false when navigation fails, and that case is raised as an
            // exception.
            if (!baseFrame.Navigate(typeof(SongInfo), (sender as MenuFlyoutItem).Tag as ItemData))
                throw new Exception("Failed to Song Info");
        }
        /// <summary>
        /// A press-and-hold opens the flyout attached to the held item in XAML.
        /// </summary>
        private void listViewItem_Holding(object sender, HoldingRoutedEventArgs e)
        {
            FrameworkElement senderElement = sender as FrameworkElement;
            FlyoutBase flyoutBase = FlyoutBase.GetAttachedFlyout(senderElement);
            flyoutBase.ShowAt(senderElement);
        }

    }
}

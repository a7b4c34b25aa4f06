/*
 * Handles a menu choice on the player page by switching on the chosen item's text, with Hindi like
 * and unlike labels grouped with the English ones. Song lists are shared through ContentHelper
 * static fields (SLItemData, sTotalSong, sCurrentTotalSong, sAlbumType, sAlbumID), which the queue
 * branches top up before storing and queuing or playing them. While the background player is
 * playing, song ids are merged with Insert and sent as UpdateTrack, and the view model's PlayList
 * gains only songs whose Id it lacks; otherwise playback starts from the list. Actions that need
 * an account ask for registration when the profile has no Msisdn.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Resources;
using Windows.Media.Playback;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using JalleVik.Api;
using JalleVik.Api.DataClass;
using JalleVik.Controls;
using JalleVik.Utility;

namespace JalleVik.Views
{
    public sealed partial class mainFrame : Page
    {
        /// <summary>
        /// Fires when a menu option is chosen
        /// </summary>
        private async void MenuOption_Selected(string menuItemName)
        {
            // Matching is on exact item text, so any label not listed here falls through to the
            // default navigation command.
            switch (menuItemName)
            {
                case "Add to queue":
                    // The progress bar stays visible across the awaited fetch and is collapsed
                    // after every path of this case.
                    pbDownload.Visibility = Visibility.Visible;
                    if (_viewModel.PlayList == null)
                        _viewModel.PlayList = new ObservableCollection<ItemData>();

                    // A fetch runs when fewer songs are loaded than the total, or whenever the
                    // total is 200 or more; total 250 with 250 loaded still fetches, while total
                    // 30 with 30 loaded does not.
                    if (ContentHelper.sTotalSong != ContentHelper.sCurrentTotalSong || ContentHelper.sTotalSong >= 200)
                    {
                        List<ItemData> litemdata = await new ContentHelper().GetRemainingAddToQueueu(ContentHelper.SLItemData,
                                                                    ContentHelper.sCurrentTotalSong,
                                                                    ContentHelper.sTotalSong,
                                                                    ContentHelper.sAlbumType,
                                                                    ContentHelper.sAlbumID);
                        // A null result leaves the static fields as they were, and nothing is
                        // queued or played in this branch.
                        if (litemdata != null)
                        {
                            // After this, sCurrentTotalSong equals the new count, so a later check
                            // at the top of this case skips fetching unless the total differs or
                            // reaches 200.
                            ContentHelper.SLItemData = litemdata.ToList();
                            ContentHelper.sCurrentTotalSong = ContentHelper.SLItemData.Count;

                            // Songs are only appended while the background player is playing;
                            // otherwise the fetched list starts playback, as below when nothing
                            // needs fetching.
                            if (Windows.Media.Playback.BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
                            {
                                // Songs are stored before their ids are sent to the player.
                                new ContentHelper().StoreSongs(litemdata);
                                // Insert receives the new ids first and the current queue ids
                                // second; its result becomes the full track list, with an empty
                                // current id.
                                var queue = new ContentHelper().Insert(litemdata.Select(
                                        (x) => x.Id).ToList(), _viewModel.PlayList.Select(
                                    (x) => x.Id).ToList());
                                // The player and the background task get the grown queue.
                                App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack, new PlayAllHelper { tracks = queue, current = "" }));

                                // A fresh ToList of PlayList is searched for each song, so a song
                                // whose Id is already queued is skipped.
                                foreach (var data in litemdata)
                                {
                                    if (_viewModel.PlayList.ToList().FindAll(x => x.Id == data.Id).Count == 0)
                                    {
                                        _viewModel.PlayList.Add(data);
                                    }
                                }
                            }
                            else
                            {
                                // The whole refreshed static list is stored and its ids start
                                // playback.
                                new ContentHelper().StoreSongs(ContentHelper.SLItemData);
                                App.CurrentNavigationHelper.PlaySongs(ContentHelper.SLItemData.Select(
                                        (x) => x.Id).ToList());
                            }
                        }
                    }
                    else if (Windows.Media.Playback.BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
                    {
                        if (_viewModel.PlayList == null)
                            _viewModel.PlayList = new ObservableCollection<ItemData>();

                        ContentHelper updateFav;
                        updateFav = new ContentHelper();

                        // Same merge as the fetched path, but using the static list already
                        // loaded, since nothing was missing.
                        updateFav.StoreSongs(ContentHelper.SLItemData);
                        var queue = updateFav.Insert(ContentHelper.SLItemData.Select(
                                (x) => x.Id).ToList(), _viewModel.PlayList.Select(
                            (x) => x.Id).ToList());
                        App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack, new PlayAllHelper { tracks = queue, current = "" }));

                        foreach (var data in ContentHelper.SLItemData)
                        {
                            if (_viewModel.PlayList.ToList().FindAll(x => x.Id == data.Id).Count == 0)
                            {
                                _viewModel.PlayList.Add(data);
                            }
                        }
                    }
                    else
                    {
                        // Nothing to fetch and nothing playing, so the loaded list starts playback
                        // from its ids.
                        new ContentHelper().StoreSongs(ContentHelper.SLItemData);
                        App.CurrentNavigationHelper.PlaySongs(ContentHelper.SLItemData.Select(
                                (x) => x.Id).ToList());
                    }
                    pbDownload.Visibility = Visibility.Collapsed;
                    break;

                case "Add to playlistBottomBar":
                    // Unlike "Add to queue", only a count mismatch triggers the fetch; there is no
                    // 200-song threshold.
                    if (ContentHelper.sTotalSong != ContentHelper.sCurrentTotalSong)
                    {
                        List<ItemData> litemdata = await new ContentHelper().GetRemainingAddToQueueu(ContentHelper.SLItemData,
                                                                    ContentHelper.sCurrentTotalSong,
                                                                    ContentHelper.sTotalSong,
                                                                    ContentHelper.sAlbumType,
                                                                    ContentHelper.sAlbumID);
                        if (litemdata != null)
                        {
                            ContentHelper.SLItemData = litemdata.ToList();
                            ContentHelper.sCurrentTotalSong = ContentHelper.SLItemData.Count;
                        }
                    }

                    // Only a result of 1 slides the player; any other value leaves the page as it
                    // is.
                    int resultvalue = await new ContentHelper().AddQueueToPlaylist(ContentHelper.SLItemData);
                    if (resultvalue == 1)
                    {
                        GoPlayerSliding(screenHeight);
                    }
                    break;

                case "Clear All":
                    // The navigation queue is emptied first; the local PlayList is dropped only
                    // when ContentHelper.Clear reports true.
                    App.CurrentNavigationHelper.RemoveAllSongFromQueue();
                    if (new ContentHelper().Clear())
                    {
                        _viewModel.PlayList = null;

                        if ((_viewModel.PlayList == null || _viewModel.PlayList.Count == 0))
                        {
                            GoPlayerSliding(screenHeight);
                        }
                    }
                    break;

                case "Add to Playlist":
                    pbDownload.Visibility = Visibility.Visible;
                    // This saves the view model's current queue, not the static list used by "Add
                    // to playlistBottomBar".
                    int resultPlaylist = await new ContentHelper().AddQueueToPlaylist(_viewModel.PlayList.ToList());
                    if (resultPlaylist == 1)
                    {
                        GoPlayerSliding(screenHeight);
                    }
                    pbDownload.Visibility = Visibility.Collapsed;
                    break;

                case "Queue From Playlists":
                    // A null Msisdn marks an unregistered user; the dialog result is compared as
                    // text, "1" leading to registration and "0" or any other value doing nothing.
                    if (AppSetting.UserProfile.Msisdn == null)
                    {
                        object result = await new CustomDialogs().RegistrationRequest();
                        switch (result.ToString())
                        {
                            case "1":
                                GoPlayerSliding(screenHeight);
                                App.CurrentNavigationHelper.GoRegister();
                                break;
                            case "0":
                                break;                      
                        }
                    }
                    else
                    {
                        pbDownload.Visibility = Visibility.Visible;
                        // A null list leaves the queue unchanged, though the progress bar is still
                        // collapsed afterwards.
                        List<ItemData> lst = await new ContentHelper().QueueFromPlaylist();
                        if (lst != null)
                        {

                            if (_viewModel.PlayList == null)
                                _viewModel.PlayList = new ObservableCollection<ItemData>();

                            // Playlist songs are appended only when their Id is not already
                            // queued, so repeated use adds no duplicates.
                            foreach (var item in lst)
                            {
                                if (_viewModel.PlayList.ToList().FindAll(x => x.Id == item.Id).Count == 0)
                                {
                                    _viewModel.PlayList.Add(item);
                                }
                            }
                        }
                        pbDownload.Visibility = Visibility.Collapsed;
                    }
                    break;
                // The Hindi labels share this branch with the English ones; the like/unlike choice
                // below checks both spellings.
                case "पसंद":
                case "नापसंद":
                case "Like":
                case "Unlike":
                    if (AppSetting.UserProfile.Msisdn == null)
                    {
                        object result = await new CustomDialogs().RegistrationRequest();
                        switch (result.ToString())
                        {
                            case "1":
                                // This branch uses PlayerSlideDown rather than GoPlayerSliding
                                // before opening registration.
                                _viewModel.PlayerSlideDown();
                                App.CurrentNavigationHelper.GoRegister();
                                break;
                            case "0":
                                break;
                        }
                    }
                    else
                    {
                        if (menuItemName == "Like" || menuItemName == "पसंद")
                        {
                            // The same visibility call runs for like and unlike; the current song
                            // is passed in both cases.
                            footerBarPlayer.manageLikeVisbility(_viewModel.CurrentSong);
                            // "PLAYER" tags the analytics event with where the like came from.
                            AnalyticHelper.SetLike(_viewModel.CurrentSong.Id, _viewModel.CurrentSong.Type, "PLAYER");
                            // The message text is loaded from the "Resources" resource map under
                            // the key "Liked".
                            new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("Liked"), AlertType.Info);
                        }
                        else
                        {
                            footerBarPlayer.manageLikeVisbility(_viewModel.CurrentSong);
                            AnalyticHelper.SetUnLike(_viewModel.CurrentSong.Id, _viewModel.CurrentSong.Type, "PLAYER");
                            new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("Unliked"), AlertType.Info);
                        }

                        // In RADIO mode the like state of queued items is not changed; only the
                        // analytics and footer bar update.
                        if (DataBaseManager.HelperClass.AppSetting.PlayerMode != "RADIO")
                        {
                            // When the current song is not queued, or the queue is null, no row
                            // is updated.
                            var likedsong = _viewModel.PlayList == null ? null : _viewModel.PlayList.Where(sn => sn.Id == _viewModel.CurrentSong.Id).FirstOrDefault();
                            if (likedsong != null)
                                likedsong.Liked = menuItemName == "Like" || menuItemName == "पसंद" ? true : false;
                        }
                    }
                    break;

                case "Share":
                    // The player slides down and SharingData is set to the current song before the
                    // share UI is opened.
                    _viewModel.PlayerSlideDown();
                    ModelBase.SharingData = _viewModel.CurrentSong;
                    DataTransferManager.ShowShareUI();
                    break;

                default:
                    // Any other item text is passed unchanged to the view model's navigation
                    // command.
                    _viewModel.NaviationCommand(menuItemName);
                    break;
            }
        }
    }
}

using DataBaseManager.HelperClass;
using Facebook;
using Facebook.Client;
using System;
using System.Collections.Generic;
using JalleVik.Api;
using JalleVik.Api.ApiResults;
using JalleVik.Api.DataClass;
using JalleVik.Utility;
using JalleVik.Xaml.Views;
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
using JalleVik.Api.Storage;
using System.Text;
using Windows.ApplicationModel.DataTransfer;

namespace JalleVik.Views
{
    public sealed partial class mainFrame
    {
        /// <summary>
        /// The menu item's Tag holds the song id. The song is removed from the navigation helper's
        /// queue first, then from the bound list, so both agree before the buttons are
        /// recalculated.
        /// </summary>
        private void RemoveSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            App.CurrentNavigationHelper.RemoveSongFromQueue((sender as MenuFlyoutItem).Tag.ToString());
            _viewModel.PlayList.Remove(_viewModel.PlayList.Where(x => x.Id == (sender as MenuFlyoutItem).Tag.ToString()).FirstOrDefault());
            ManageNextPrev();
            // The full list is re-read after the removal, and the player gets it with an empty
            // current id, so the playing track is not changed.
            _viewModel.updatedata = new ContentHelper().GetAllList();
            App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack,
                new PlayAllHelper
                {
                    tracks = _viewModel.updatedata,
                    current = ""
                }));
            // Up-next is recomputed only when the removed song was not the one playing. When the
            // current song is last, it wraps to the first title. For example, with 3 songs and the
            // current at index 2, index 0 is shown.
            if ((sender as MenuFlyoutItem).Tag.ToString() != _viewModel.CurrentSong.Id)
            {
                int index = _viewModel.PlayList.IndexOf(_viewModel.CurrentSong);
                if (index < _viewModel.PlayList.Count - 1)
                {
                    _viewModel.UpNext = _viewModel.PlayList[index + 1].Title;
                }
                else
                {
                    _viewModel.UpNext = _viewModel.PlayList[0].Title;
                }
            }

            // Once the queue is empty, the player panel slides away.
            if (_viewModel.PlayList == null || _viewModel.PlayList.Count == 0)
            {
                GoPlayerSliding(screenHeight);
            }
        }
        private async void PurchaseSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            await (sender as MenuFlyoutItem).PurchaseSong();
        }
        private async void AddSongToPlaylist_Click(object sender, RoutedEventArgs e)
        {
            await(sender as MenuFlyoutItem).AddSongToPlaylist();
        }

        private async void DownloadSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            await (sender as MenuFlyoutItem).DownloadSong();
        }

        /// <summary>
        /// Each tap cycles the repeat mode: RepeatAll to RepeatOnce, RepeatOnce to NoRepeat, and
        /// NoRepeat back to RepeatAll. The mode is read and written through a fresh TracksHelper
        /// each time, so the stored value is the only state.
        /// </summary>
        private void repeatImage_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The list is refreshed before the switch because every branch sends it to the player.
            _viewModel.updatedata = new ContentHelper().GetAllList();
            switch (new DataBaseManager.HelperClass.TracksHelper().SongRepeat)
            {
                case DataBaseManager.HelperClass.SongRepeatMode.All:
                    new DataBaseManager.HelperClass.TracksHelper().SongRepeat = DataBaseManager.HelperClass.SongRepeatMode.One;
                    AnalyticHelper.SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_repeat", null, null, null, null, "REPEAT_ONE");

                    (sender as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatOne.png",UriKind.RelativeOrAbsolute));
                    // In repeat modes, next and previous can always move, so both are enabled and
                    // up-next is shown.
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
                    App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack,
                        new PlayAllHelper
                        {
                            tracks = _viewModel.updatedata,
                            current = ""
                        }));
                    break;
                case DataBaseManager.HelperClass.SongRepeatMode.One:
                    new DataBaseManager.HelperClass.TracksHelper().SongRepeat = DataBaseManager.HelperClass.SongRepeatMode.None;
                    AnalyticHelper.SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_repeat", null, null, null, null, "REPEAT_NONE");
                    App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack,
                        new PlayAllHelper
                        {
                            tracks = _viewModel.updatedata,
                            current = ""
                        }));
                    (sender as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/repeatNone.png", UriKind.RelativeOrAbsolute));

                    // Without repeat, the buttons follow the current position. On the last song,
                    // next is disabled. On the first, previous is disabled. In between, both are
                    // enabled.
                    if (_viewModel.PlayList.Count() > 1)
                    {
                        var current = _viewModel.PlayList.ToList().FindIndex(x => x.Id == _viewModel.CurrentSong.Id);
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
                        // With one song or none, there is nowhere to move, so both buttons are
                        // disabled.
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
        /// Turning shuffle on disables next and previous. Turning it off recomputes them from the
        /// current position and repeat mode.
        /// </summary>
        private async void Shuffle_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (!new DataBaseManager.HelperClass.TracksHelper().ShufflePlay)
            {
                App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack,
                     new PlayAllHelper
                     {
                         tracks = _viewModel.updatedata,
                         current = ""
                     }));
                _viewModel.IsPrevEnable = false;
                _viewModel.IsNextEnable = false;
                _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("PreviousDisabled");
                _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("NextDisabled");
                new DataBaseManager.HelperClass.TracksHelper().ShufflePlay = true;
                AnalyticHelper.SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_shuffle", null, null, null, null, "SHUFFLE_ON");
                (sender as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/shuffle-on.png", UriKind.Absolute));
            }
            else
            {
                App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack,
                     new PlayAllHelper
                     {
                         tracks = _viewModel.updatedata,
                         current = ""
                     }));
                new DataBaseManager.HelperClass.TracksHelper().ShufflePlay = false;
                AnalyticHelper.SetMusicPlayerItemClicked("PLAYER", "NOW_PLAYING", "player_shuffle", null, null, null, null, "SHUFFLE_OFF");
                (sender as Image).Source = new BitmapImage(new Uri("ms-appx:///Assets/fullplayer/shuffle-off.png", UriKind.Absolute));
                if (_viewModel.PlayList.Count() > 1)
                {
                    int current = _viewModel.PlayList.ToList().FindIndex(x => x.Id == _viewModel.CurrentSong.Id);
                    if (current == _viewModel.PlayList.Count - 1)
                    {
                        // When shuffle is off and RepeatAll is set, next stays enabled on the last
                        // song because playback wraps to the start.
                        if (new DataBaseManager.HelperClass.TracksHelper().SongRepeat == DataBaseManager.HelperClass.SongRepeatMode.All)
                        {
                            if (!_viewModel.IsNextEnable)
                            {
                                _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
                                _viewModel.IsNextEnable = true;
                            }
                            if (!_viewModel.IsPrevEnable)
                            {
                                _viewModel.IsPrevEnable = true;
                                _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                            }
                        }
                        else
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
                            }
                        }
                    }
                    else if (current < _viewModel.PlayList.Count - 1 && current != 0)
                    {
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
            }
        }

        /// <summary>
        /// Sets the button state when the mini player loads, based only on the repeat mode. Nothing
        /// happens until a playlist exists.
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
                    // Without repeat, both buttons are enabled only when there are several songs
                    // and no current song yet. Otherwise both are disabled.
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
        /// Tapping the text hides the subscription banner.
        /// </summary>
        private void TextBlock_Tapped(object sender, TappedRoutedEventArgs e)
        {
            _viewModel.SuscriptionVisibility = Windows.UI.Xaml.Visibility.Collapsed;
        }

        /// <summary>
        /// Shows a pushed notification after a 500 ms wait. Actions 0, 1 and any unlisted number
        /// show a plain message. Action 2 offers a jump to a screen. Action 3 offers to open a web
        /// address.
        /// </summary>
        public async void DelayedNotificationAction(string actiontype, int actionno, string msg, string title, string oktext, string canceltext, int targetscreen, string url)
        {
            if (actionno == 0)
            {
                // The 500 ms pause comes before every dialog in this method.
                await System.Threading.Tasks.Task.Delay(500);
                await new Windows.UI.Popups.MessageDialog(msg, title).ShowAsync();
            }
            else if (actionno == 1)
            {
                await System.Threading.Tasks.Task.Delay(500);
                await new Windows.UI.Popups.MessageDialog(msg, title).ShowAsync();
            }
            else if (actionno == 2)
            {
                // A "normal" notification has only the OK button, and it jumps to the target
                // screen.
                if (actiontype == "normal")
                {
                    var m = new Windows.UI.Popups.MessageDialog(msg, title);
                    m.Commands.Add(new Windows.UI.Popups.UICommand(oktext, new Windows.UI.Popups.UICommandInvokedHandler((x) => { ScreenNavigationCode(targetscreen, "", ""); })));
                    await System.Threading.Tasks.Task.Delay(500);
                    await m.ShowAsync();
                }
                else
                {
                    var occ = new OutStreamHelper();

                    var cdd = occ.GetSingleUser();

                    // Only users whose notifier rights are "LVL2" get a cancel button that also
                    // navigates, with code 100 and the URL prefixed. For everyone else, cancel
                    // just closes the dialog.
                    if (cdd.NotifierRights == "LVL2")
                    {
                        var m = new Windows.UI.Popups.MessageDialog(msg, title);
                        m.Commands.Add(new Windows.UI.Popups.UICommand(oktext, new Windows.UI.Popups.UICommandInvokedHandler((x) => { ScreenNavigationCode(targetscreen, "", ""); })));
                        m.Commands.Add(new Windows.UI.Popups.UICommand(canceltext, new Windows.UI.Popups.UICommandInvokedHandler((x) => { ScreenNavigationCode(100, "", "Demise" + url); })));
                        await System.Threading.Tasks.Task.Delay(500);
                        await m.ShowAsync();
                    }
                    else
                    {
                        var m = new Windows.UI.Popups.MessageDialog(msg, title);
                        m.Commands.Add(new Windows.UI.Popups.UICommand(oktext, new Windows.UI.Popups.UICommandInvokedHandler((x) => { ScreenNavigationCode(targetscreen, "", ""); })));
                        m.Commands.Add(new Windows.UI.Popups.UICommand(canceltext, new Windows.UI.Popups.UICommandInvokedHandler((x) => { })));
                        await System.Threading.Tasks.Task.Delay(500);
                        await m.ShowAsync();
                    }
                }
            }
            else if (actionno == 3)
            {
                var m = new Windows.UI.Popups.MessageDialog(msg, title);
                m.Commands.Add(new Windows.UI.Popups.UICommand(oktext, new Windows.UI.Popups.UICommandInvokedHandler((x) => {
                    Uri uri;
                    // An empty URL, or one that is not http or https, makes OK close the dialog
                    // without launching anything.
                    if (url != "" && TryGetWebUri(url, out uri))
                    {
                        // The launch is not awaited, so the handler returns at once.
                        var ss = Windows.System.Launcher.LaunchUriAsync(uri);
                    }
                })));
                m.Commands.Add(new Windows.UI.Popups.UICommand(canceltext, new Windows.UI.Popups.UICommandInvokedHandler((x) => { })));
                await System.Threading.Tasks.Task.Delay(500);
                await m.ShowAsync();
            }
            else
            {
                await System.Threading.Tasks.Task.Delay(500);
                await new Windows.UI.Popups.MessageDialog(msg, title).ShowAsync();
            }
        }
        public async void NotificationManager(string jsonData, string mode)
        {
            var res = new Result.NotificationBase(jsonData);
            if (res.Parse())
            {
                // The content field carries several parts separated by '~': the message first,
                // then the OK label, then the cancel label. For "a~b~c" this gives ["a", "b",
                // "c"]. Branches that read json[1] and json[2] expect at least three parts.
                var json = res.RespData.Content.Split('~').ToList();
                if (res.RespData.NotificationType == "question")
                {
                    // Target screen 0 means there is no jump, so only a plain message is shown.
                    // Any other screen gets the two-button dialog, with the second URL entry
                    // passed through, or "" when that entry is null.
                    if (res.RespData.TargetInfo.TargetScreen == 0) DelayedNotificationAction("assisted", 0, json[0], res.RespData.Title, "", "", 0, "");
                    else DelayedNotificationAction("assisted", 2, json[0], res.RespData.Title, json[1], json[2], res.RespData.TargetInfo.TargetScreen, (res.RespData.TargetInfo.URL[1] == null) ? "" : res.RespData.TargetInfo.URL[1]);
                }
                else if (res.RespData.NotificationType == "trivia")
                {
                    // Trivia joins every part with a newline and adds none after the last one.
                    // "a~b~c" is shown as "a\nb\nc".
                    string messagebox = "";
                    for (int i = 0; i < json.Count; i++)
                    {
                        messagebox += json[i] + (((i + 1) == json.Count) ? "" : "\n");
                    }
                    if (messagebox != null) DelayedNotificationAction("assisted", 0, messagebox, "Notification", "", "", 0, "");
                }
                else if (res.RespData.NotificationType == "info")
                {
                    // The action is lower-cased first, so matching against the names below ignores
                    // case.
                    var action = res.RespData.TargetInfo.Action.ToLower();
                    if (action == "screen")
                    {
                        // In "install" mode the app jumps straight to the target screen with no
                        // dialog. Otherwise the user confirms first.
                        if (mode != "install")
                            DelayedNotificationAction("normal", 2, json[0], res.RespData.Title, json[1], json[2], res.RespData.TargetInfo.TargetScreen, "");
                        else
                            ScreenNavigationCode(res.RespData.TargetInfo.TargetScreen, "", res.RespData.Title);
                    }
                    else if (action == "screen_url")
                    {
                        // With screen_url, the OK button opens the second URL entry in the
                        // browser, not the target screen.
                        if (mode != "install")
                            DelayedNotificationAction("installm", 3, json[0], res.RespData.Title, json[1], json[2], res.RespData.TargetInfo.TargetScreen, res.RespData.TargetInfo.URL[1]);
                        else ScreenNavigationCode(res.RespData.TargetInfo.TargetScreen, "", res.RespData.Title);
                    }
                    else if (action == "url")
                    {
                        Uri uri;
                        // Only an absolute http or https address is launched. Anything else is
                        // silently ignored.
                        if (TryGetWebUri(res.RespData.TargetInfo.URL[1], out uri))
                        {
                            var ss = await Windows.System.Launcher.LaunchUriAsync(uri);
                        }
                    }
                    else if (action == "data")
                    {
                        SongInfo(res.RespData.TargetInfo.Data);
                    }
                    else if (action == "search_data")
                    {
                        SongInfo(res.RespData.TargetInfo.Data);
                    }
                    else if (action == "content")
                    {
                        // The second URL entry is looked up as a library item for the given
                        // provider. Its protocol, id, description and colour then drive the
                        // navigation.
                        var str = App.CurrentNavigationHelper.ContentHelper.GetSingleContentLibraryInfo(res.RespData.TargetInfo.URL[1], res.RespData.TargetInfo.ContentProviderName);
                        ContentNavigation(str.Protocol, str.Id, str.Description, str.ThemeColor);
                    }
                    else if (action == "url_cyvilio")
                    {
                        // Here the second URL entry is an app-specific address. It is parsed
                        // directly instead of being looked up.
                        var str = JalleVik.Utility.JalleVikUriParser.ParseJalleVikUri(res.RespData.TargetInfo.URL[1]);
                        ContentNavigation(str.Protocol, str.Id, str.Description, str.ThemeColor);
                    }
                    else
                    {
                        // An unknown info action falls back to a one-button dialog that uses the
                        // message and the OK label.
                        var m = new Windows.UI.Popups.MessageDialog(json[0], res.RespData.Title);
                        m.Commands.Add(new Windows.UI.Popups.UICommand(json[1]));
                        await m.ShowAsync();
                    }
                }
                else
                {
                    // Unknown notification types get the same one-button dialog.
                    var m = new Windows.UI.Popups.MessageDialog(json[0], res.RespData.Title);
                    m.Commands.Add(new Windows.UI.Popups.UICommand(json[1]));
                    await m.ShowAsync();
                }
            }
        }
        /// <summary>
        /// Accepts only absolute URIs whose scheme is http or https. Relative paths and other
        /// schemes return false.
        /// </summary>
        private static bool TryGetWebUri(string url, out Uri uri)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == "http" || uri.Scheme == "https");
        }
        /// <summary>
        /// Maps a numeric screen code to a destination. Codes 1, 2, 3, 5 and 6 switch hub sections
        /// at once. The others navigate the inner frame after 500 ms. Code 0 and any code not
        /// listed do nothing.
        /// </summary>
        private async void ScreenNavigationCode(int TargetScreenCode, string id, string title)
        {
            switch (TargetScreenCode)
            {
                case 0:
                    break;

                case 1:
                    Hub.SelectedItem = HomeHubSection;
                    break;

                case 2:
                    Hub.SelectedItem = ExploreHubSection;
                    break;

                case 3:
                    Hub.SelectedItem = DownloadsHubSection;
                    break;

                case 4:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Settings));
                    break;

                case 5:
                    Hub.SelectedItem = MusicHubSection;
                    break;

                case 6:
                    Hub.SelectedItem = MyMusicHubSection;
                    break;

                case 7:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Library));
                    break;

                case 8:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Friends));
                    break;

                case 11:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(NowPlaying));
                    break;

                case 20:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Trending));
                    break;

                case 21:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Radio));
                    break;

                case 22:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Genre));
                    break;

                case 23:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Latest));
                    break;

                case 24:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(SongRise));
                    break;

                case 25:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Favorite));
                    break;

                case 26:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Recent));
                    break;

                case 27:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Customised));
                    break;

                case 28:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(New));
                    break;

                case 29:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Charts));
                    break;

                case 30:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Artists));
                    break;

                case 31:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(Videos));
                    break;
                case 32:
                    await System.Threading.Tasks.Task.Delay(500);
                    // Codes 32 and 33 both open the same page.
                    baseFrame.Navigate(typeof(ListenNext));
                    break;
                case 33:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(ListenNext));
                    break;
                case 34:
                    await System.Threading.Tasks.Task.Delay(500);
                    baseFrame.Navigate(typeof(YouMayAlsoLike));
                    break;
            }
        }
        private async  void LikeSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The Tag must hold the song item itself, not only an id. Anything else is ignored.
            if ((sender as MenuFlyoutItem).Tag is ItemData)
            {
                var k = (sender as MenuFlyoutItem).Tag as ItemData;
                // A song that is already a favourite is unliked with is_like=0. Otherwise it is
                // liked with is_like=1. Both paths then update the local favourites services.
                if (App.CurrentNavigationHelper.ContentHelper.GetIfInFavorites(k.Id))
                {
                    #region likeDislike on MP api call
                    AnalyticHelper.SetMiniPlayerItemClicked("FAVOURITES", k.Title, "favourites_remove", null, null);
                    // The local favourites list changes only when the like call reports success.
                    if ((await k.Like()).ReturnResult)
                        App.CurrentNavigationHelper.MusicServicesManager.RemoveFromFavourites(k, true);
                    #endregion

                    #region unlike favourite call
                    // The service address is the base address + "share/like/song/" + song id +
                    // query. For id 42 this gives
                    // ".../share/like/song/42?access_token=...&response_format=json&is_like=0".
                    var str = new StringBuilder(ContentHelper.WebMusicApiBaseAddress);
                    str.Append("share/like/song/");
                    str.Append(k.Id);
                    str.Append(string.Format("?access_token={0}&response_format=json&is_like=0", ContentHelper.OAuthToken));
                    await ModelBase.GetDataFromServiceCallAsync<dynamic>(new Uri(str.ToString()));
                    #endregion

                    App.CurrentNavigationHelper
                        .MusicServicesManager
                        .CreateMusicServices(new MusicServicesRefrences
                        {
                            MusicContentType = Api.Enums.MusicContentType.Song,
                            MusicContentOperationAction = Api.Enums.MusicContentOperationAction.MarkasFavourite,
                            MusicServiceType = Api.Enums.MusicServiceType.Entity,
                            MusicContent = new System.Collections.Generic.List<string> { k.Id },
                            IsLikeDisLikeEx = false,
                            Mode = false
                        }, false);
                }
                else
                {
                    #region likeDislike on MP api call
                    AnalyticHelper.SetMiniPlayerItemClicked("FAVOURITES", k.Title, "favourites_remove", null, null);
                    if ((await k.Like()).ReturnResult)
                        App.CurrentNavigationHelper.MusicServicesManager.MakeItFavourites(k, true);
                    #endregion

                    #region like favourite call
                    var str = new StringBuilder(ContentHelper.WebMusicApiBaseAddress);
                    str.Append("share/like/song/");
                    str.Append(k.Id);
                    str.Append(string.Format("?access_token={0}&response_format=json&is_like=1", ContentHelper.OAuthToken));
                    await ModelBase.GetDataFromServiceCallAsync<dynamic>(new Uri(str.ToString()));
                    #endregion

                    App.CurrentNavigationHelper
                        .MusicServicesManager
                        .CreateMusicServices(new MusicServicesRefrences
                        {
                            MusicContentType = Api.Enums.MusicContentType.Song,
                            MusicContentOperationAction = Api.Enums.MusicContentOperationAction.MarkasFavourite,
                            MusicServiceType = Api.Enums.MusicServiceType.Entity,
                            MusicContent = new System.Collections.Generic.List<string> { k.Id },
                            IsLikeDisLikeEx = true,
                            Mode = true
                        }, false);
                }
            }

        }

        /// <summary>
        /// The share UI reads ModelBase.SharingData, so it must be set before the UI opens. The
        /// item shared is the current song.
        /// </summary>
        private void ShareSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            JalleVik.Api.ModelBase.SharingData = _viewModel.CurrentSong;
            DataTransferManager.ShowShareUI();
        }

        /// <summary>
        /// The player panel is slid away before the song info page opens. A failed navigation
        /// throws.
        /// </summary>
        private void GetInfoSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            GoPlayerSliding(screenHeight);
            if (!baseFrame.Navigate(typeof(SongInfo), (sender as MenuFlyoutItem).Tag as ItemData))
                throw new Exception("Failed to Song Info");
        }
        /// <summary>
        /// A long press opens the flyout attached to the pressed element. The element must have one
        /// attached.
        /// </summary>
        private void listViewItem_Holding(object sender, HoldingRoutedEventArgs e)
        {
            FrameworkElement senderElement = sender as FrameworkElement;
            FlyoutBase flyoutBase = FlyoutBase.GetAttachedFlyout(senderElement);
            flyoutBase.ShowAt(senderElement);
        }

        /// <summary>
        /// Screen code 4 finishes the main storyboard, and codes 5 and 26 finish the search
        /// storyboard, before the section change is handled.
        /// </summary>
        private async void Hub_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (screenCode == 4)
                Storyboard_Completed(mainFrameStoryboard, null);
            else if (screenCode == 5 || screenCode == 26)
                Storyboard_Completed(search_framboard, null);


            // Pivot index 3 opens the settings page after 500 ms. Index 0 updates the live tile
            // with a greeting.
            if ((sender as Pivot).SelectedIndex == 3)
            {
                await System.Threading.Tasks.Task.Delay(500);
                baseFrame.Navigate(typeof(Settings));

            }
            else if ((sender as Pivot).SelectedIndex == 0)
            {
                TilesAppendHelper.AppendLyricsTile("<Notification><![CDATA[" + "Hello! What would you like to listen to today!" + "]]></Notification>", null);
            }
        }
    }
}

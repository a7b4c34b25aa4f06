/*
 * Handles push and launch notifications for the app shell and turns them into page navigation.
 * There are three entry points: launch arguments through ShowLaunchNotification, raw pushes
 * through the channel handler, and a saved notification through ShowStoredNotification. The first
 * two parse JSON in ForceNotificationShowDialog and the third replays through ShowDialog. Either
 * path may prompt, save for later or navigate directly. All paths meet in ScreenNavigationCode,
 * which maps a numeric screen code onto baseFrame. The shared data field carries the current
 * notification, and several screen codes read Meta.Id, Meta.Url and Title from it, so data must be
 * set before navigating.
 */
using System;
using Windows.ApplicationModel.Background;
using Windows.ApplicationModel.Store;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Networking.PushNotifications;
using Windows.Storage;
using Windows.System;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using JalleVik.Utility;
using JalleVik.Api.DataClass;
using DataBaseManager;
using DataBaseManager.HelperClass;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using Windows.Media.Playback;
using Windows.ApplicationModel.Core;
using Windows.System.Profile;
using JalleVik.Api;
using System.Net.NetworkInformation;
using JalleVik.Controls;
using JalleVik.Views.MyMusic;
using JalleVik.Views.MySettings;

using Windows.Media.Core;
using System.Net.Http.Headers;

namespace JalleVik.Views
{
    public sealed partial class mainFrame : Page
    {
        /// <summary>
        /// Replays a saved notification. AO 5 and AC 3 show the prompt and navigate only on OK. AO
        /// 6 and AC 4 skip the prompt and open CommonWebView with url at once, so msg and the
        /// button texts go unused there. Any other action type or number does nothing.
        /// </summary>
        private async void ShowDialog(string msg, string title, string oktext, string canceltext, string actiontype, int actionno, string url)
        {
            // The notification this prompt is for, taken before it awaits: a launch or raw push
            // parsed while the prompt is open replaces (or nulls) the shared data field.
            NotificationClass shown = data;
            // The command ids 1 and 0 come back in res.Id. For example, OK gives 1 and reaches
            // case 1 to navigate, while cancel gives 0, matches no case, and simply closes the
            // prompt.
            var dialog = new MessageDialog(msg, title);
            dialog.Commands.Add(new UICommand(oktext, (command) =>
            {
                Debug.WriteLine("Selected AppMsg Button");
                return;
            }, 1));
            dialog.Commands.Add(new UICommand(canceltext, (command) =>
            {
                Debug.WriteLine("Selected AppMsg Cancel Button");
                return;
            }, 0));
            switch (actiontype)
            {
                case "AO":
                    switch (actionno)
                    {
                        case 5:
                            var res = await dialog.ShowAsync();
                            int Key = Convert.ToInt32(res.Id);
                            switch (Key)
                            {
                                case 1:
                                    // Navigation reads the shared data field, not the msg and
                                    // title parameters; ShowStoredNotification sets it from the
                                    // stored notification, and it is set back to that one here.
                                    data = shown;
                                    ScreenNavigationCode(data.Scr, data.Meta.Id, data.Title);
                                    break;
                            }
                            break;
                        case 6: //Launch Webview
                            // A false Navigate throws, and because this method is async void the
                            // exception is not handed back to ShowStoredNotification.
                            if (!baseFrame.Navigate(typeof(CommonWebView),
                                            new PrameterHelperWebView() { URL = url }))
                                throw new Exception("Failed to WebView");
                            break;
                    }
                    break;
                case "AC":
                    switch (actionno)
                    {
                        case 3:
                            var res = await dialog.ShowAsync();
                            int Key = Convert.ToInt32(res.Id);
                            switch (Key)
                            {
                                case 1:
                                    // This restores the captured notification, as in the AO 5
                                    // branch, before navigating. Cancel (id 0) falls through with
                                    // no navigation.
                                    data = shown;
                                    ScreenNavigationCode(data.Scr, data.Meta.Id, data.Title);
                                    break;
                            }
                            break;
                        case 4: // Destination with URL
                            if (!baseFrame.Navigate(typeof(CommonWebView),
                                           new PrameterHelperWebView() { URL = url }))
                                throw new Exception("Failed to WebView");

                            break;
                    }
                    break;
            }

        }

        /// <summary>
        /// The launch arguments the shell was navigated with: a toast tapped while the app was
        /// closed carries its payload there. Page_Loaded hands them on once the shell is ready.
        /// </summary>
        string launchArguments;

        /// <summary>
        /// A toast tapped while the app was closed ("AC"): Page_Loaded passes the cold-start
        /// arguments, App the arguments of a launch while the shell is already showing.
        /// </summary>
        public void ShowLaunchNotification(string arguments)
        {
            // A null or empty argument string is ignored, so a launch that carries no payload
            // shows nothing.
            if (!String.IsNullOrEmpty(arguments))
                ForceNotificationShowDialog(arguments, "AC");
        }

        /// <summary>
        /// A notification stored for later (AO 5/6, AC 3/4) is shown once when the shell loads,
        /// then dropped from the store. data is set from it, since ShowDialog's OK navigates by
        /// data.
        /// </summary>
        private async System.Threading.Tasks.Task ShowStoredNotification()
        {
            // A null result means no notification is waiting, and the method returns without
            // touching data.
            NotificationData stored = await new MyMusicHelper().GetPushNotification();
            if (stored == null) return;
            // The saved notification is cleared before it is shown, so a later load of the shell
            // does not show it again, whatever the user answers.
            await new MyMusicHelper().SavePushNotification(null);
            // The saved fields are copied into the shape ScreenNavigationCode reads: Meta.Id for
            // list screens, Meta.Url for code 27, and Title for list titles. Id is saved empty for
            // AO 6 and AC 4, and URL is saved empty for AO 5 and AC 3.
            data = new NotificationClass() { Scr = stored.TargetScreen, Title = stored.Title, Meta = new MetaDataClass() { Id = stored.Id, Url = stored.URL } };
            // This call is not awaited, because ShowDialog is async void, so this task completes
            // before the prompt is answered.
            ShowDialog(stored.Message, stored.Title, stored.OkText, stored.CancelText, stored.ActionType, stored.ActionNo, stored.URL);
        }

        /// <summary>
        /// A raw push received while the app is open ("AO") on the app's channel, which Dashboard
        /// registers; it is shown on the UI thread.
        /// </summary>
        private async void PushChannel_PushNotificationReceived(PushNotificationChannel sender, PushNotificationReceivedEventArgs args)
        {
            // Toast, tile and badge pushes are passed over, because only a raw push carries the
            // JSON payload parsed below.
            if (args.NotificationType != PushNotificationType.Raw) return;
            // The content is read here and captured by the lambda. The event arrives off the UI
            // thread, and dialogs and frame navigation must run on the UI dispatcher.
            string content = args.RawNotification.Content;
            await CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => ForceNotificationShowDialog(content, "AO"));
        }

        /// <summary>
        /// Parses a JSON payload into data and acts on the action number for the mode: Ao for "AO"
        /// and Ac for "AC". AO 2 prompts and navigates on OK, AO 4 navigates at once, and AO 5 and
        /// AO 6 save for later. AC 2 navigates at once, and AC 3 and AC 4 save for later. Any other
        /// number or mode stops after the read analytics and GoPlayerSliding.
        /// </summary>
        private async void ForceNotificationShowDialog(string jsonData, string mode)
        {
            // The shared field is overwritten even when parsing fails, so a bad payload leaves
            // data null until the next notification sets it.
            data = new NotificationClass().ParseJson(jsonData);
            if (data == null) return;

            // The read is recorded before the field check below, so a payload that is then
            // rejected still counts as read.
            AnalyticHelper.SetNotificationRead(data.Id);

            // Every listed field must be non-empty and Meta must be present, including Sound,
            // which is not used further here. For example, a payload with no Sound stops at this
            // check, and no prompt or save happens.
            if (String.IsNullOrEmpty(data.Id) || String.IsNullOrEmpty(data.Title) || String.IsNullOrEmpty(data.Sound) || String.IsNullOrEmpty(data.Aok) || String.IsNullOrEmpty(data.Acncl) || String.IsNullOrEmpty(data.Msg) || data.Meta == null)
            {
                return;
            }

            GoPlayerSliding(screenHeight);

            // The prompt is built for every mode, but only AO 2 shows it; the other branches act
            // without it.
            var dialog = new MessageDialog(data.Msg, data.Title);
            dialog.Commands.Add(new UICommand(data.Aok, (command) =>
            {
                Debug.WriteLine("Selected AppMsg Button");
                return;
            }, 1));
            dialog.Commands.Add(new UICommand(data.Acncl, (command) =>
            {
                Debug.WriteLine("Selected AppMsg Cancel Button");
                return;
            }, 0));

            if (mode == "AO")
            {
                switch (data.Ao)
                {
                    case 2:
                        // A click is recorded for either answer, but only OK (id 1) navigates.
                        var res = await dialog.ShowAsync();
                        int Key = Convert.ToInt32(res.Id);
                        switch (Key)
                        {
                            case 1:
                                AnalyticHelper.SetNotificationClick(data.Id);
                                ScreenNavigationCode(data.Scr, data.Meta.Id, data.Title);
                                break;
                            default:
                                AnalyticHelper.SetNotificationClick(data.Id);
                                break;
                        }
                        break;

                    case 4:
                        ScreenNavigationCode(data.Scr, data.Meta.Id, data.Title);
                        break;

                    // The notification is saved rather than shown. ShowStoredNotification shows it
                    // on a later load of the shell through ShowDialog's AO 5 branch. Id comes from
                    // Meta.Id and URL is saved empty.
                    case 5:
                        await new MyMusicHelper().SavePushNotification(new NotificationData()
                        {
                            Id = data.Meta.Id,
                            TargetScreen = data.Scr,
                            URL = "",
                            NotificationReceivedDateTime = DateTime.Now,
                            ActionType = "AO",
                            ActionNo = 5,
                            Message = data.Msg,
                            Title = data.Title,
                            OkText = data.Aok,
                            CancelText = data.Acncl

                        });
                        break;

                    // AO 6 keeps Meta.Url and saves an empty Id, because ShowDialog opens the web
                    // view from URL for this case.
                    case 6:
                        await new MyMusicHelper().SavePushNotification(new NotificationData()
                        {
                            Id = "",
                            TargetScreen = data.Scr,
                            URL = data.Meta.Url,
                            NotificationReceivedDateTime = DateTime.Now,
                            ActionType = "AO",
                            ActionNo = 6,
                            Message = data.Msg,
                            Title = data.Title,
                            OkText = data.Aok,
                            CancelText = data.Acncl

                        });
                        break;
                }
            }
            else if (mode == "AC") // cancel action
            {
                // Cold-start taps follow Ac instead of Ao. Ac 2 navigates straight away without
                // any prompt.
                switch (data.Ac)
                {
                    case 2:
                        ScreenNavigationCode(data.Scr, data.Meta.Id, data.Title);
                        break;

                    // The saved forms mirror AO 5 and AO 6: 3 keeps Meta.Id and 4 keeps Meta.Url,
                    // each with its own ActionType so ShowDialog picks the AC branch. DateTime.Now
                    // records the local time of receipt.
                    case 3:
                        await new MyMusicHelper().SavePushNotification(new NotificationData()
                        {
                            Id = data.Meta.Id,
                            TargetScreen = data.Scr,
                            URL = "",
                            NotificationReceivedDateTime = DateTime.Now,
                            ActionType = "AC",
                            ActionNo = 3,
                            Message = data.Msg,
                            Title = data.Title,
                            OkText = data.Aok,
                            CancelText = data.Acncl

                        });
                        break;

                    case 4:
                        await new MyMusicHelper().SavePushNotification(new NotificationData()
                        {
                            Id = "",
                            TargetScreen = data.Scr,
                            URL = data.Meta.Url,
                            NotificationReceivedDateTime = DateTime.Now,
                            ActionType = "AC",
                            ActionNo = 4,
                            Message = data.Msg,
                            Title = data.Title,
                            OkText = data.Aok,
                            CancelText = data.Acncl

                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Maps a numeric screen code onto baseFrame. Cases that need an item read Meta.Id,
        /// Meta.Url and Title from the shared data field, so data must hold the matching
        /// notification first, as ShowDialog and ShowStoredNotification make sure. A code with no
        /// case, such as 6 or 14, does nothing. A false Navigate throws, and since the method is
        /// async void the caller does not get the exception.
        /// </summary>
        public async void ScreenNavigationCode(int TargetScreenCode, string Id, string Title)
        {
            switch (TargetScreenCode)
            {
                // Codes 1 and 2 both open Support.
                case 1:
                    if (!baseFrame.Navigate(typeof(Views.MySettings.Support))) throw new Exception("Failed to MySettings Support");
                    break;
                case 2:

                    if (!baseFrame.Navigate(typeof(Views.MySettings.Support))) throw new Exception("Failed to MySettigns Support");
                    break;
                case 3:
                    // This code navigates only when both Token and Uid are set; otherwise nothing
                    // happens and nothing is thrown. The page gets a new ProfileData built from
                    // the stored profile.
                    if (!String.IsNullOrEmpty(AppSetting.UserProfile.Token) && !String.IsNullOrEmpty(AppSetting.UserProfile.Uid))
                        if (!baseFrame.Navigate(typeof(CreateProfile), new ProfileData() { Token = AppSetting.UserProfile.Token, Uid = AppSetting.UserProfile.Uid, Msisdn =AppSetting.UserProfile.Msisdn })) throw new Exception("Failed to CreateProfile");

                    break;

                case 4:
                    // Dashboard is passed false as its navigation parameter.
                    if (!baseFrame.Navigate(typeof(Dashboard), false)) throw new Exception("Failed to Dashboard");
                    break;
                case 5:
                    // Code 5 does not navigate. It only calls GoPlayerSliding with screenHeight,
                    // as ForceNotificationShowDialog does before acting.
                    GoPlayerSliding(screenHeight);
                    break;


                case 7:
                    // This returns rather than breaks when no notification is held.
                    if (data == null) return;
                    ItemData getItem = await new ContentHelper().getSong(data.Meta.Id);
                    break;
                case 8:
                    // Codes 8, 9, 11, 12 and 13 all open SongList and differ only in Type: Album,
                    // Playlist, Artist, Mood and Genre. For example, code 11 opens the artist list
                    // for data.Meta.Id with data.Title as its title.
                    if (!baseFrame.Navigate(typeof(SongList),
                                           new PrameterHelperGoSongList() { Id = data.Meta.Id, Type = "Album", Title = data.Title })) throw new Exception("Failed to SongList");
                    break;
                case 9:
                    if (!baseFrame.Navigate(typeof(SongList),
                                           new PrameterHelperGoSongList() { Id = data.Meta.Id, Type = "Playlist", Title = data.Title })) throw new Exception("Failed to SongList");
                    break;
                case 10:
                    if (!baseFrame.Navigate(typeof(MyPlaylists))) throw new Exception("Failed to MyPlayList");
                    break;
                case 11:
                    if (!baseFrame.Navigate(typeof(SongList),
                                           new PrameterHelperGoSongList() { Id = data.Meta.Id, Type = "Artist", Title = data.Title })) throw new Exception("Failed to SongList");
                    break;
                case 12:
                    if (!baseFrame.Navigate(typeof(SongList),
                                           new PrameterHelperGoSongList() { Id = data.Meta.Id, Type = "Mood", Title = data.Title })) throw new Exception("Failed to SongList");
                    break;
                case 13:
                    if (!baseFrame.Navigate(typeof(SongList),
                                           new PrameterHelperGoSongList() { Id = data.Meta.Id, Type = "Genre", Title = data.Title })) throw new Exception("Failed to SongList");
                    break;

                case 18:
                    // Register receives the AppSetting.UserProfile object itself, not a new
                    // ProfileData as the profile-gated codes build.
                    if (!baseFrame.Navigate(typeof(Register), AppSetting.UserProfile)) throw new Exception("Failed to Register");
                    break;
                case 21:
                    // Settings uses the same Token and Uid gate as code 3, and nothing happens
                    // when either is empty.
                    if (!String.IsNullOrEmpty(AppSetting.UserProfile.Token) && !String.IsNullOrEmpty(AppSetting.UserProfile.Uid))
                        if (!baseFrame.Navigate(typeof(Settings), new ProfileData() { Token = AppSetting.UserProfile.Token, Uid = AppSetting.UserProfile.Uid, Msisdn = AppSetting.UserProfile.Msisdn })) throw new Exception("Failed to Settings");
                    break;
                case 23:
                    if (!baseFrame.Navigate(typeof(MyAccount))) throw new Exception("Failed to MyAccount");
                    break;
                case 24:
                    if (!baseFrame.Navigate(typeof(MyMusic.MyJourney))) throw new Exception("Failed to MyJourney");
                    break;
                case 25:
                    if (!String.IsNullOrEmpty(AppSetting.UserProfile.Token) && !String.IsNullOrEmpty(AppSetting.UserProfile.Uid))
                        if (!baseFrame.Navigate(typeof(CreateProfile), new ProfileData() { Token = AppSetting.UserProfile.Token, Uid = AppSetting.UserProfile.Uid, Msisdn = AppSetting.UserProfile.Msisdn })) throw new Exception("Failed to CreateProfile");
                    break;
                case 27:
                    // The web view URL comes from data.Meta.Url, so data must hold a notification
                    // that has Meta set.
                    if (!baseFrame.Navigate(typeof(CommonWebView), new PrameterHelperWebView() { URL = data.Meta.Url })) throw new Exception("Failed to WebView");
                    break;
                case 31:
                    // RegionalMusic is given an empty string as its parameter.
                    if (!baseFrame.Navigate(typeof(RegionalMusic), "")) throw new Exception("Failed to RegionalMusic");
                    break;
                case 32:
                    if (!baseFrame.Navigate(typeof(Language))) throw new Exception("Failed to Language");
                    break;
                case 39:
                    if (!baseFrame.Navigate(typeof(RadioStation))) throw new Exception("Failed to RadioStation");
                    break;
                case 40:
                    bool b = await Windows.System.Launcher.LaunchUriAsync(new Uri("http://windowsphone.com/s?appid=YOUR_APP_ID"));
                    break;
                case 41:
                    if (!String.IsNullOrEmpty(AppSetting.UserProfile.Token) && !String.IsNullOrEmpty(AppSetting.UserProfile.Uid))
                        if (!baseFrame.Navigate(typeof(MusicPreference), new ProfileData() { Token = AppSetting.UserProfile.Token, Uid = AppSetting.UserProfile.Uid, Msisdn = AppSetting.UserProfile.Msisdn })) throw new Exception("Failed to Music Preference");
                    break;
                case 42:
                    // Code 42 opens Language with a profile, and only when Token and Uid exist,
                    // while code 32 opens it with no parameter at all.
                    if (!String.IsNullOrEmpty(AppSetting.UserProfile.Token) && !String.IsNullOrEmpty(AppSetting.UserProfile.Uid))
                        if (!baseFrame.Navigate(typeof(Language), new ProfileData() { Token = AppSetting.UserProfile.Token, Uid = AppSetting.UserProfile.Uid, Msisdn = AppSetting.UserProfile.Msisdn })) throw new Exception("Failed to Language");
                    break;





            }
        }

        /// <summary>
        /// A user with a null Msisdn gets a registration prompt and never reaches the like call. An
        /// answer of "1" slides the player and goes to registration, and any other answer just
        /// returns. A registered user's tap sends the menu item to SongsLike.
        /// </summary>
        private async void BtnBottomFavorite_OnClick(object sender, RoutedEventArgs e)
        {
            if (AppSetting.UserProfile.Msisdn == null)
            {
                if ((await new CustomDialogs().RegistrationRequest()).ToString() == "1")
                {
                    GoPlayerSliding(screenHeight);
                    App.CurrentNavigationHelper.GoRegister();
                }
                return;
            }
            var item = (sender as MenuFlyoutItem).Tag as ItemData;
            var current = _viewModel.CurrentSong;

            // The menu item's Text is passed together with its Tag, which is cast to ItemData.
            await new ContentHelper().SongsLike((sender as MenuFlyoutItem).Text, (sender as MenuFlyoutItem).Tag as ItemData);
        }







    }

}

/*
 * Keeps the music player screen's state as bindable properties, each of which stores its value and
 * raises PropertyChanged under its own name. Download events arrive at Current_DownloadAction,
 * which updates the matching PlayList rows and persists finished ones. Song picks, transport
 * buttons and menu commands become requests to App.ExecutePlayerAction, page events through
 * RaisePageEvent, navigation through App.CurrentNavigationHelper, or dialogs and popups.
 * SetBaseFrame must run before the Radio and Search commands, and CurrentSong must be set before
 * any path that reads CurrentSong.Id.
 */
using DataBaseManager;
using DataBaseManager.HelperClass;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Media.Playback;
using Windows.System.Threading;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Controls;
using JalleVik.localDatabase.Helpers;
using JalleVik.Utility;
using JalleVik.Views;

namespace JalleVik.ViewModel
{
    /// <summary>
    /// RaisePropertyChanged and RaisePageEvent, used throughout, are inherited from Api.ModelBase.
    /// </summary>
    public class mainFrame : Api.ModelBase
    {
        /// <summary>
        /// The key gives the download stage and the value carries a DownloadPrameter whose
        /// DownloadValue identifies the song. Each stage updates the first PlayList entry whose Id
        /// equals that value as a string, and an unknown Id changes nothing. Any exception inside
        /// is caught and discarded, so a bad cast, an unparsable number or a zero total just drops
        /// that event.
        /// </summary>
        public void Current_DownloadAction(object sender, KeyValuePair<JalleVik.Utility.DownloadResponseType, object> e)
        {
            try
            {
                // With no playlist there are no rows to update, so only completion is reflected on
                // the shared spinner and status, and e.Value is never read.
                if (PlayList == null)
                {
                    if (e.Key == DownloadResponseType.COMPLETED)
                    {
                        Progressring = false;
                        IsDownloaded = "Complete";
                    }
                    return;
                }
                // A Value of another type makes this cast throw, which the empty catch below
                // absorbs.
                var downloadData = (DownloadPrameter)e.Value;
                switch (e.Key)
                {
                    case DownloadResponseType.STARTED:
                        var item = PlayList.Where(x => x.Id == downloadData.DownloadValue.ToString()).FirstOrDefault();
                        if (item != null)
                        { item.IsDownloading = Visibility.Visible; }
                        break;
                    case DownloadResponseType.DOWNLOADING:
                        // While a file is transferring, DownloadValue is a pipe-separated string
                        // of song Id, bytes received and total bytes, and all three parts are
                        // required.
                        var itempara = downloadData.DownloadValue.ToString().Split(new char[] { '|' });
                        var itemitem = PlayList.Where(x => x.Id == itempara[0]).FirstOrDefault();
                        if (itemitem != null)
                        {
                            itemitem.IsDownloading = Visibility.Visible;
                            // This is an integer percentage, truncated. For "42|512|2048", 512 *
                            // 100 / 2048 gives 25. Dividing first would give 512 / 2048 = 0. A
                            // total of 0 throws and the update is lost.
                            var p = Convert.ToInt32(itempara[1]) * 100 / Convert.ToInt32(itempara[2]);
                            itemitem.CurrentByte = p;
                        }
                        break;
                    case DownloadResponseType.COMPLETED:
                        var item1 = PlayList.Where(x => x.Id == downloadData.DownloadValue.ToString()).FirstOrDefault();
                        if (item1 != null)
                        {
                            item1.IsDownloading = Visibility.Collapsed;
                            item1.Downloadstatus = "Complete";
                            // UpdateSong receives the entry after its Downloadstatus is already
                            // Complete. The shared spinner and status are reset only when the
                            // entry was found.
                            var dbHelper = new DatabaseHelperClass();
                            dbHelper.UpdateSong(item1);
                            Progressring = false;
                            IsDownloaded = "Complete";
                        }
                        break;
                    // Cancelling only hides the row's progress indicator, and Downloadstatus is
                    // left unchanged.
                    case DownloadResponseType.CANCELLED:
                        var item2 = PlayList.Where(x => x.Id == downloadData.DownloadValue.ToString()).FirstOrDefault();
                        if (item2 != null)
                        { item2.IsDownloading = Visibility.Collapsed; }
                        break;
                }
            }
            catch (Exception ex) { }

        }


        /// <summary>
        /// This flag is cleared when a download completes and whenever a non-null CurrentSong is
        /// set.
        /// </summary>
        private bool progressring = false;
        public bool Progressring
        {
            get
            {
                return progressring;
            }
            set
            {
                progressring = value;
                RaisePropertyChanged("Progressring");
            }
        }
        /// <summary>
        /// The SelectedSong setter refills this on each non-null pick and sends it to the player as
        /// the UpdateTrack list.
        /// </summary>
        private List<string> _updatedata;
        public List<string> updatedata
        {
            get { return _updatedata; }
            set
            {
                _updatedata = value;
                RaisePropertyChanged("updatedata");
            }
        }

        private HelloTuneData currentHelloTune;
        public HelloTuneData CurrentHelloTune
        {
            get
            {
                return currentHelloTune;
            }
            set
            {
                currentHelloTune = value;
                RaisePropertyChanged("CurrentHelloTune");
            }
        }

        /// <summary>
        /// These visibility values are kept as strings that start as "Visible", and any string is
        /// accepted and raised as it is.
        /// </summary>
        private string _upnextvisible = "Visible";
        public string upnextvisible
        {
            get { return _upnextvisible; }
            set
            {
                _upnextvisible = value;
                RaisePropertyChanged("upnextvisible");
            }
        }

        private string _contentVisible = "Visible";
        public string contentVisible
        {
            get { return _contentVisible; }
            set
            {
                _contentVisible = value;
                RaisePropertyChanged("contentVisible");
            }
        }

        private string _prevFp = "Visible";
        public string prevFp
        {
            get { return _prevFp; }
            set
            {
                _prevFp = value;
                RaisePropertyChanged("prevFp");
            }
        }

        private string _prevMp = "Visible";
        public string prevMp
        {
            get { return _prevMp; }
            set
            {
                _prevMp = value;
                RaisePropertyChanged("prevMp");
            }
        }

        private bool _fullScreenPlayerOn;

        public bool fullScreenPlayerOn
        {
            get
            {
                return _fullScreenPlayerOn;
            }
            set
            {
                _fullScreenPlayerOn = value;
                RaisePropertyChanged("fullScreenPlayerOn");
            }
        }

        private bool sliderPressed;
        public bool SliderPressed
        {
            get { return sliderPressed; }
            set
            {
                sliderPressed = value;
                RaisePropertyChanged("SliderPressed");
            }
        }

        /// <summary>
        /// This class never assigns the seek and duration properties itself, and each one only
        /// stores its value and notifies.
        /// </summary>
        private string currentSeekingPosition;
        public string CurrentSeekingPosition
        {
            get { return currentSeekingPosition; }
            set
            {
                currentSeekingPosition = value;
                RaisePropertyChanged("CurrentSeekingPosition");
            }
        }

        private double currentSeekingValue;
        public double CurrentSeekingValue
        {
            get { return currentSeekingValue; }
            set
            {
                currentSeekingValue = value;
                RaisePropertyChanged("CurrentSeekingValue");
            }
        }

        private string totalDurationDisplay;
        public string TotalDurationDisplay
        {
            get { return totalDurationDisplay; }
            set
            {
                totalDurationDisplay = value;
                RaisePropertyChanged("TotalDurationDisplay");
            }
        }

        private double totalDuration;
        public double TotalDuration
        {
            get { return totalDuration; }
            set
            {
                totalDuration = value;
                RaisePropertyChanged("TotalDuration");
            }
        }

        /// <summary>
        /// This stays null until SetBaseFrame runs, but the Radio and Search commands dereference
        /// it.
        /// </summary>
        private Frame baseFrame;
        /// <summary>
        /// The frame is kept for direct navigation, and a NavigationHelper is built around the same
        /// frame for the other commands. A second call replaces both.
        /// </summary>
        public void SetBaseFrame(Frame frame)
        {
            this.baseFrame = frame;
            App.CurrentNavigationHelper = new NavigationHelper(frame);
        }

        public string playPauseStatus;
        private string playPauseImage = "/Assets/fullplayer/play.png";

        public string PlayPauseImage
        {
            get { return playPauseImage; }
            set
            {
                playPauseImage = value;
                RaisePropertyChanged("PlayPauseImage");
            }
        }

        private bool isSongPlayIconLoaderVisibility;
        public bool IsSongPlayIconLoaderVisibility
        {
            get { return isSongPlayIconLoaderVisibility; }
            set
            {
                isSongPlayIconLoaderVisibility = value;
                RaisePropertyChanged("IsSongPlayIconLoaderVisibility");
            }
        }

        /// <summary>
        /// SetPlayImage and SetPauseImage compare these paths by string equality, and
        /// PlayPauseImage starts equal to playImage.
        /// </summary>
        private string playImage = "/Assets/fullplayer/play.png";
        private string pauseImage = "/Assets/fullplayer/pause.png";

        /// <summary>
        /// The image is assigned only when it changes, so two SetPlayImage calls in a row notify
        /// once. SetPauseImage works the same way.
        /// </summary>
        public void SetPlayImage()
        {
            if (PlayPauseImage != playImage)
            {
                PlayPauseImage = playImage;
            }
        }

        public void SetPauseImage()
        {
            if (PlayPauseImage != pauseImage)
            {
                PlayPauseImage = pauseImage;
            }
        }

        private Visibility playerMargin = Visibility.Collapsed;
        public Visibility PlayerMargin
        {
            get { return playerMargin; }
            set
            {
                playerMargin = value;
                RaisePropertyChanged("PlayerMargin");
            }
        }

        /// <summary>
        /// SongAction sets this to true before dispatching, even for an unrecognised label, and
        /// this class never resets it.
        /// </summary>
        public bool isPlayActionHandled = false;

        private Visibility suscriptionVisibility = Visibility.Collapsed;
        public Visibility SuscriptionVisibility
        {
            get { return suscriptionVisibility; }
            set
            {
                suscriptionVisibility = value;
                RaisePropertyChanged("SuscriptionVisibility");
            }
        }

        private string upNext;
        public string UpNext
        {
            get { return upNext; }
            set
            {
                upNext = value;
                RaisePropertyChanged("UpNext");
            }
        }

        private ItemData selectedSong;
        public ItemData SelectedSong
        {
            get
            {
                return selectedSong;
            }
            // The selection works as a one-shot trigger, not a lasting selection. A non-null value
            // starts that song, and the setter then clears itself to null. Those nested null
            // assignments pass through this same setter, which for null only stores and notifies.
            set
            {
                selectedSong = value;
                RaisePropertyChanged("SelectedSong");
                if (value != null)
                {
                    // The full list is sent as the player's tracks, with current set to "". This
                    // request always precedes the song change, because the change itself is queued
                    // on the dispatcher.
                    updatedata = new ContentHelper().GetAllList();
                    App.ExecutePlayerAction(null, new KeyValuePair<PlayActionType, object>(PlayActionType.UpdateTrack, new PlayAllHelper() { tracks = updatedata, current = "" }));
                    // RunAsync is not awaited, so the lambda runs after this setter has returned
                    // and cleared the selection. It captures value, so the later null assignment
                    // does not change which song it plays.
                    CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
               {
                   // A downloaded song is played even offline. A song that is not downloaded, with
                   // no network available, shows the no-internet alert and never sends ChangeSong.
                   var issonglocal = await new ContentHelper().isSongDownloaded(value.Id);
                   if (!issonglocal)
                   {
                       if (!ContentHelper.IsNetworkAvailable())
                       {
                           new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("no_internet_msg"), AlertType.Info, 0);
                           return; 
                       }
                   }
                   App.ExecutePlayerAction(this, PlayerActionHelper.ChangeSong(value.Id));
               });
                    // This runs before the queued change, so CurrentSong is still the old song
                    // here and must not be null. Re-picking the current song also raises
                    // RESET-PLaylist-SELECTED-INDEX, while any other song only clears the
                    // selection.
                    if (value.Id == CurrentSong.Id)
                    {
                        SelectedSong = null;
                        RaisePageEvent(new KeyValuePair<string, object>("RESET-PLaylist-SELECTED-INDEX", null));
                        return;
                    }
                    SelectedSong = null;
                }
            }
        }

        private bool isNextEnable = true;
        public bool IsNextEnable
        {
            get { return isNextEnable; }
            set
            {
                isNextEnable = value;
                RaisePropertyChanged("IsNextEnable");
            }
        }
        /// <summary>
        /// Like prevButtonIcon, this is set through ResourceLoader.GetForCurrentView during
        /// construction, so the object must be created on a thread that has a current view.
        /// </summary>
        private string nextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
        public string NextButtonIcon
        {
            get { return nextButtonIcon; }
            set
            {
                nextButtonIcon = value;
                RaisePropertyChanged("NextButtonIcon");
            }
        }

        private bool isPrevEnable = true;
        public bool IsPrevEnable
        {
            get { return isPrevEnable; }
            set
            {
                isPrevEnable = value;
                RaisePropertyChanged("IsPrevEnable");
            }
        }

        private string prevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
        public string PrevButtonIcon
        {
            get { return prevButtonIcon; }
            set
            {
                prevButtonIcon = value;
                RaisePropertyChanged("PrevButtonIcon");
            }
        }
        private int _mediaLongTime;
        public int MediaLongTime
        {
            get { return _mediaLongTime; }
            set
            {
                _mediaLongTime = value;
                RaisePropertyChanged("MediaLongTime");
            }
        }

        private ItemData currentSong;
        public ItemData CurrentSong
        {
            get
            {
                return currentSong;
            }
            // A non-null song also syncs the playlist rows. The matching entry is flagged as
            // playing and its Downloadstatus is copied to IsDownloaded. Then the first other
            // flagged entry is cleared: moving from A to B flags B and finds A to unflag. If B is
            // not in the list, IsDownloaded keeps its old value. Setting null leaves the flags
            // untouched but still notifies.
            set
            {
                currentSong = value;
                if (value != null)
                {
                    Progressring = false;
                    if (PlayList != null)
                    {
                        // Inside this block the local currentSong is the playlist row and hides
                        // the field. The lambda reads the property, which already returns value.
                        var currentSong = PlayList.Where(x => x.Id == CurrentSong.Id).FirstOrDefault();
                        if (currentSong != null)
                        {
                            currentSong.CurrenPlayingSong = true;
                            IsDownloaded = currentSong.Downloadstatus;
                        }
                        var currentPreviousSong = PlayList.Where(x => x.CurrenPlayingSong == true && x.Id != CurrentSong.Id).FirstOrDefault();
                        if (currentPreviousSong != null)
                        { currentPreviousSong.CurrenPlayingSong = false; }
                    }
                }
                RaisePropertyChanged("CurrentSong");
            }
        }

        private ObservableCollection<ItemData> playList;
        public ObservableCollection<ItemData> PlayList
        {
            get
            {
                return playList;
            }
            set
            {
                playList = value;
                RaisePropertyChanged("PlayList");
            }
        }

        private string _songImage;
        public string SongImage
        {
            get
            {
                return _songImage;
            }
            set
            {
                _songImage = value;
                RaisePropertyChanged("SongImage");
            }
        }

        private string _IsDownloaded;
        public string IsDownloaded
        {
            get
            {
                return _IsDownloaded;
            }
            set
            {
                _IsDownloaded = value;
                RaisePropertyChanged("IsDownloaded");
            }
        }

        private string _songTitle;
        public string SongTitle
        {
            get
            {
                return _songTitle;
            }
            set
            {
                _songTitle = value;
                RaisePropertyChanged("SongTitle");
            }
        }

        private string _songAlbum;
        public string SongAlbum
        {
            get
            {
                return _songAlbum;
            }
            set
            {
                _songAlbum = value;
                RaisePropertyChanged("SongAlbum");
            }
        }

        /// <summary>
        /// Labels are matched exactly and are case-sensitive, and an unmatched label sends nothing.
        /// Next and Previous raise the selection-reset page event before the player request.
        /// </summary>
        public void SongAction(string action)
        {
            isPlayActionHandled = true;
            switch (action)
            {
                case "Next":
                    RaisePageEvent(new KeyValuePair<string, object>("RESET-PLaylist-SELECTED-INDEX", null));
                    App.ExecutePlayerAction(this, PlayerActionHelper.Next());
                    break;

                case "Previous":
                    RaisePageEvent(new KeyValuePair<string, object>("RESET-PLaylist-SELECTED-INDEX", null));
                    App.ExecutePlayerAction(this, PlayerActionHelper.Previous());
                    break;

                case "PlayPause":
                    // A null CurrentSong throws here.
                    App.ExecutePlayerAction(this, new KeyValuePair<PlayActionType, object>(PlayActionType.PlayPause, CurrentSong.Id));
                    break;
            }
        }

        /// <summary>
        /// Most navigating commands raise this page event, and Settings raises it after navigating
        /// rather than before.
        /// </summary>
        public void PlayerSlideDown()
        {
            RaisePageEvent(new KeyValuePair<string, object>("PLAYER-SLIDEDOWN", null));
        }

        /// <summary>
        /// The caller cannot await this async void method. Any exception thrown inside, including
        /// the Radio and Search navigation failures, goes to the synchronization context instead of
        /// the caller. An unknown label does nothing.
        /// </summary>
        public async void NaviationCommand(string action)
        {
            switch (action)
            {
                case "My Account":
                    // A user with no Msisdn gets the registration dialog. A result of "1" slides
                    // the player down and opens registration, and "0" or any other result does
                    // nothing. Buy and My Music use the same gate.
                    if (AppSetting.UserProfile.Msisdn == null)
                    {
                        var data = await new CustomDialogs().RegistrationRequest();
                        switch (data.ToString())
                        {
                            case "1":
                                PlayerSlideDown();
                                App.CurrentNavigationHelper.GoRegister();
                                break;
                            case "0":
                                break;
                        }
                    }
                    else
                    {
                        PlayerSlideDown(); App.CurrentNavigationHelper.GotoMyAccount();
                    }
                    break;
                case "Settings":
                    App.CurrentNavigationHelper.GotoSetting(AppSetting.UserProfile);
                    PlayerSlideDown();
                    break;
                case "+ Playlist":
                    // The player slides down only when AddToPlaylist returns 1.
                    if (await new ContentHelper().AddToPlaylist(CurrentSong) == 1) { PlayerSlideDown(); }
                    break;
                case "Buy":
                    if (AppSetting.UserProfile.Msisdn == null)
                    {
                        var data = await new CustomDialogs().RegistrationRequest();
                        switch (data.ToString())
                        {
                            case "1":
                                PlayerSlideDown();
                                App.CurrentNavigationHelper.GoRegister();
                                break;
                            case "0":
                                break;
                        }
                    }
                    else
                    {
                        PlayerSlideDown();
                        // Buying opens the song's DownloadUrl in the web view. The title and tag
                        // are fixed strings; the web view downloads SongId once the purchase succeeds.
                        App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView() { URL = CurrentSong.DownloadUrl, Title = "Purchasing", Tag = "Buy", SongId = CurrentSong.Id });
                    }
                    break;
                case "Hello Tunes":
                    bool wasPlaying = BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing;
                    if (wasPlaying)
                    {
                        BackgroundMediaPlayer.Current.Pause();
                    }
                    // PlayerMode stays HELLOTUNE through the popup, the purchase request and any
                    // follow-up dialog. It reverts to MUSIC afterwards, including when
                    // CurrentHelloTune is null or the popup is dismissed.
                    AppSetting.PlayerMode = "HELLOTUNE";
                    if (CurrentHelloTune != null)
                    {
                        // The popup gets the tune's title, price and preview URL. Only a Selected
                        // result whose data reads "Purchase" continues, and every other result
                        // falls through to restoring music mode.
                        var result = await new PopupHelper(PopUpTypes.HelloTune, new PrameterHelperHelloTunePopup()
                        {
                            Title = CurrentHelloTune.Title,
                            Price = CurrentHelloTune.Price,
                            data = CurrentHelloTune.PreviewUrl,
                        }, "", null).ShowAsync(null);
                        switch (result.Type)
                        {
                            case IPopupResultType.Selected:
                                if (result.Data.ToString() == "Purchase")
                                {
                                    // The cancellation token comes from a new source that is not
                                    // kept, so nothing here can cancel the request.
                                    var data = await new SongStream().getPurchaseHellloTune(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.UserLanguage, CurrentHelloTune.PurchaseUrl, new CancellationTokenSource().Token);
                                    // A false ResponseStatus shows the no-internet alert.
                                    // Otherwise Code 2 shows the success message, 1 opens
                                    // IntrimUrl in the web view, 3 offers a dialog leading to
                                    // cellular settings, and any other code shows nothing.
                                    if (data.ResponseStatus)
                                    {
                                        switch (data.Code)
                                        {
                                            case 2:
                                                // Every "@" in the message is replaced by the title,
                                                // so "Set @" with the title "Rain" becomes "Set
                                                // Rain".
                                                new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("HelloTuneSuccessMsg").Replace("@", CurrentHelloTune.Title.ToString()), AlertType.Info, 0);
                                                break;
                                            case 1:
                                                PlayerSlideDown();
                                                App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView() { URL = data.IntrimUrl, Title = "Purchase Hellotune", Tag = "Hellotune" });
                                                break;
                                            case 3:
                                                // A result of "1" slides the player down and
                                                // launches the ms-settings-cellular URI, and "0"
                                                // does nothing.
                                                var mobiledata = await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("AppBarHelloTuneButton"), ResourceLoader.GetForCurrentView("Resources").GetString("HelloTuneMoblileSettingMsg"), ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"), ResourceLoader.GetForCurrentView("Resources").GetString("SettingsTitle"), 0);
                                                switch (mobiledata.ToString())
                                                {
                                                    case "0": break;
                                                    case "1":
                                                        PlayerSlideDown();
                                                        await Windows.System.Launcher.LaunchUriAsync(new Uri("ms-settings-cellular://"));
                                                        break;
                                                }
                                                break;
                                        }

                                    }
                                    else
                                    { new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("no_internet_msg"), AlertType.Info, 0); }
                                }
                                break;
                        }
                    }
                    AppSetting.PlayerMode = "MUSIC";
                    // PlayPause toggles the player, so it is sent only to resume music paused at
                    // the start of this case; music the user had paused stays paused. CurrentSong
                    // must be non-null.
                    if (wasPlaying)
                        App.ExecutePlayerAction(this, new KeyValuePair<PlayActionType, object>(PlayActionType.PlayPause, CurrentSong.Id));
                    break;
                // CurrentSong is passed as it is to GoSongInfo.
                case "Song Info":
                    PlayerSlideDown();
                    App.CurrentNavigationHelper.GoSongInfo(CurrentSong);
                    break;
                case "Radio":
                    PlayerSlideDown();
                    // This uses baseFrame directly, so SetBaseFrame must already have run. A false
                    // return from Navigate is turned into an exception. Search does the same
                    // below.
                    if (!baseFrame.Navigate(typeof(Views.RadioStation))) throw new Exception("Failed to Radio Station"); 
                    break;
                case "Search":
                    PlayerSlideDown();
                    if (!baseFrame.Navigate(typeof(JalleVik.Views.Search))) throw new Exception("Failed to search"); 
                    break;
                case "My Music":
                    // Once a Msisdn exists, the player slides down and GotoMyMuisc runs, as My
                    // Account does with its own page.
                    if (AppSetting.UserProfile.Msisdn == null)
                    {
                        var data = await new CustomDialogs().RegistrationRequest();
                        switch (data.ToString())
                        {
                            case "1":
                                PlayerSlideDown();
                                App.CurrentNavigationHelper.GoRegister();
                                break;
                            case "0":
                                break;
                        }
                    }
                    else
                    {
                        PlayerSlideDown(); App.CurrentNavigationHelper.GotoMyMuisc();
                    }
                    break;
            }
        }
    }
}

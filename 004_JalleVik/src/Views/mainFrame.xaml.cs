using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Media.Playback;
using Windows.System.Display;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api.DataClass;
using JalleVik.Api.ModelBase;
using JalleVik.Utility;
using JalleVik.ViewModel;
using JalleVik.Views;

namespace JalleVik.Views
{
    public sealed partial class mainFrame : Page
    {
        ListView lvPlaylist;
        private CyvilioPlayer player;
        Storyboard sbPLayer;
        DoubleAnimation daPLayer;
        double screenHeight;
        public ViewModel.mainFrame _viewModel;
        private const double FlickVelocity = 1.0;

        BottomNavigationBarMainBar footerBarMain;
        BottomNavigationBarPlayer footerBarPlayer;

        private DispatcherTimer _mediaSeeking;
        private int i;
        public NotificationClass data;

        public mainFrame()
        {

            this.InitializeComponent();

            // DataContext must already be a ViewModel.mainFrame, set by the XAML during
            // InitializeComponent. Otherwise the cast throws.
            _viewModel = (ViewModel.mainFrame)this.DataContext;
            _viewModel.SetBaseFrame(baseFrame);
            // The sliding range is the window height minus 121 (51 + 70). An 800-high window gives
            // 679. The full player starts pushed down by this amount, so only the mini player
            // shows.
            screenHeight = Window.Current.Bounds.Height - (51 + 70);
            PlayerSlidingTransform.TranslateY = screenHeight;

            this.MiniPlayer.ManipulationMode = ManipulationModes.TranslateY | ManipulationModes.TranslateRailsY | ManipulationModes.TranslateInertia;

            this.MiniPlayer.ManipulationCompleted += MiniPlayer_ManipulationCompleted;
            this.MiniPlayer.ManipulationDelta += MiniPlayer_ManipulationDelta;

            footerBarMain = new BottomNavigationBarMainBar("");
            footerBarPlayer = new BottomNavigationBarPlayer();
            footerBarMain.command += footerBar_command;
            footerBarPlayer.command += footerBar_command;

            this.BottomAppBar = footerBarMain;
            _viewModel.updatedata = new List<string>();

            BottomAppBar.ClosedDisplayMode = AppBarClosedDisplayMode.Compact;
            BottomAppBar.Visibility = Visibility.Collapsed;

            // media timer
            _mediaSeeking = new DispatcherTimer();
            this._mediaSeeking.Interval = new TimeSpan(0, 0, 1);
            _viewModel.pageEvent += _viewModel_pageEvent;

            baseFrame.SizeChanged += mainFrame_SizeChanged;
            StatusBar.GetForCurrentView().ForegroundColor = Colors.White;

            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
            // In radio mode the Hub is locked, so its sections cannot be swiped.
            if (DataBaseManager.HelperClass.AppSetting.PlayerMode == "RADIO")
            {
                Hub.IsLocked = true;
            }
        }

        /// <summary>
        /// Exceptions from the button update are swallowed, so a failed update leaves the buttons
        /// as they were.
        /// </summary>
        async void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "upnextvisible")
                {
                    if ((e.PropertyName == "upnextvisible"))
                    {
                        ManageNextPrev();
                    }
                }
            }
            catch { }
        }

        private void ManageNextPrev()
        {
            // Repeat all and repeat one always enable both buttons. Repeat none enables them based
            // on the song's position in the playlist.
            switch ((new DataBaseManager.HelperClass.TracksHelper()).SongRepeat)
            {
                case DataBaseManager.HelperClass.SongRepeatMode.All:
                case DataBaseManager.HelperClass.SongRepeatMode.One:
                    // Each property is set only when its state has to flip. Setting upnextvisible
                    // can come back here through PropertyChanged, and these checks make that
                    // second pass change nothing.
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
                case DataBaseManager.HelperClass.SongRepeatMode.None:
                    if (_viewModel.PlayList != null && _viewModel.CurrentSong != null)
                    {
                        // A list with a single song, like the else branch, disables both next and
                        // previous.
                        if (_viewModel.PlayList.Count() > 1)
                        {
                            // FindIndex returns -1 when the current song is not in the list. That
                            // case falls into the middle branch below and enables both buttons.
                            int CurretSongIndex = _viewModel.PlayList.ToList().FindIndex(x => x.Id == _viewModel.CurrentSong.Id);
                            if (CurretSongIndex == _viewModel.PlayList.Count() - 1)
                            {
                                if (_viewModel.IsNextEnable)
                                {
                                    _viewModel.IsNextEnable = false;
                                    _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("NextDisabled");
                                    _viewModel.upnextvisible = "Collapsed";
                                }
                                if (!_viewModel.IsPrevEnable)
                                {
                                    _viewModel.IsPrevEnable = true;
                                    _viewModel.PrevButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Previous");
                                }
                            }
                            else if (CurretSongIndex < _viewModel.PlayList.Count() - 1 && CurretSongIndex != 0)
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
                            else if (CurretSongIndex == 0)
                            {
                                if (!_viewModel.IsNextEnable)
                                {
                                    _viewModel.IsNextEnable = true;
                                    _viewModel.NextButtonIcon = ResourceLoader.GetForCurrentView("Resources").GetString("Next");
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
                    break;
                default:
                    break;
            }
        }

        void mainFrame_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.screenHeight = e.NewSize.Height;
            // While the full player is open its offset stays at 0. Only the closed position
            // follows the new height.
            if (!_viewModel.fullScreenPlayerOn)
            {
                PlayerSlidingTransform.TranslateY = this.screenHeight;
            }
            _viewModel.IsSongPlayIconLoaderVisibility = false;
        }

        void _viewModel_pageEvent(KeyValuePair<string, object> obj)
        {
            switch (obj.Key)
            {
                case "PLAYER-SLIDEDOWN":
                    GoPlayerSliding(screenHeight);
                    break;
                // Clearing both the index and the item removes the selection, so the same playlist
                // entry can be selected again.
                case "RESET-PLaylist-SELECTED-INDEX":
                    if (lvPlaylist != null)
                    {
                        lvPlaylist.SelectedIndex = -1;
                        lvPlaylist.SelectedItem = null;
                    }
                    break;
            }

        }

        async void footerBar_command(object sender, string e)
        {
            switch (e)
            {
                case "DOWNLOAD":
                    {
                        if (_viewModel.CurrentSong != null)
                        {
                            // The download handler reads the song being downloaded from
                            // SharingData, so it is filled before the page event is raised.
                            SharingData.Id = _viewModel.CurrentSong.Id;
                            SharingData.Title = _viewModel.CurrentSong.Title;
                            SharingData.ShortUrl = _viewModel.CurrentSong.Share_Url;
                            AnalyticHelper.SetAction("PLAYER_DOWNLOAD");
                            var p = new KeyValuePair<string, object>("DOWNLOAD".ToString(), _viewModel.CurrentSong);
                            await _viewModel.Current_pageEvent(p);
                        }
                        else
                        {
                            string s = "Song is not available at the moment.Please try again in sometime";
                            var msgdialog = new MessageDialog(s, "Cyvilio");
                            msgdialog.Commands.Add(new UICommand("Ok", null));

                            await msgdialog.ShowAsync();
                        }
                    }
                    break;
                case "SHARE":
                    {
                        if (_viewModel.CurrentSong != null)
                        {
                            SharingData.Id = _viewModel.CurrentSong.Id;
                            SharingData.Title = _viewModel.CurrentSong.Title;
                            SharingData.ShortUrl = _viewModel.CurrentSong.Share_Url;
                            AnalyticHelper.SetItemClicked("PLAYER", "SHARE", "SONG", "HOME");
                            AnalyticHelper.SetItemShareInitiated(_viewModel.CurrentSong.Id.ToString(), "PLAYER", "HOME", "SONG");
                            AnalyticHelper.SetAction("Share");
                            // SharingData must be filled before ShowShareUI, because
                            // OnDataRequested reads the title and link from it.
                            DataTransferManager.ShowShareUI();
                        }
                        else
                        {
                            string s = "Song is not available at the moment.Please try again in sometime";
                            var msgdialog = new MessageDialog(s, "Cyvilio");
                            msgdialog.Commands.Add(new UICommand("Ok", null));

                            await msgdialog.ShowAsync();
                        }

                    }
                    break;
                default:
                    break;
            }
        }

        void MiniPlayer_ManipulationDelta(object sender, ManipulationDeltaRoutedEventArgs e)
        {

            // The offset is clamped to 0..screenHeight, so a drag can never push the player above
            // the top or below its resting place.
            this.PlayerSlidingTransform.TranslateY = Math.Min(screenHeight, Math.Max(0, this.PlayerSlidingTransform.TranslateY + e.Delta.Translation.Y));
            // Opacity scales linearly with the offset: TranslateY / screenHeight. With
            // screenHeight 600, an offset of 300 gives 0.5, fully down gives 1 and fully open
            // gives 0.
            this.MiniPlayer.Opacity = (1.0 / (screenHeight / 2)) * PlayerSlidingTransform.TranslateY * 0.5;
            // Inertial movement is ended at once, so ManipulationCompleted decides the final
            // position instead of letting the flick coast.
            if (e.IsInertial)
                e.Complete();
        }

        void MiniPlayer_ManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
        {
            var velocity = e.Velocities.Linear;
            if (_viewModel.fullScreenPlayerOn)
            {
                // Horizontal flicks switch Hub sections only while the full player is showing. A
                // leftward flick selects section 1 and a rightward one selects section 0.
                if (Math.Abs(velocity.X) > FlickVelocity) // horizontal?
                {
                    if (velocity.X < 0)
                    {
                        Hub.SelectedIndex = 1;
                    }
                    else
                    {
                        Hub.SelectedIndex = 0;
                    }
                }
            }
            // A vertical flick faster than FlickVelocity wins over the position check. Negative Y
            // (upward) opens the player and positive Y closes it.
            if (Math.Abs(velocity.Y) > FlickVelocity) // vertical?
            {
                {
                    if (velocity.Y < 0)
                    {
                        GoPlayerSliding(0);
                        SongListExistorNot();
                    }
                    else
                    {
                        GoPlayerSliding(screenHeight);
                        SongListExistorNot();
                    }
                }
            }
            else if (Math.Abs(this.PlayerSlidingTransform.TranslateY) < Math.Abs(screenHeight / 2))
            {
                GoPlayerSliding(0);
            }
            else
            {
                GoPlayerSliding(screenHeight);
            }
        }

        void SongListExistorNot()
        {
            object page = ((baseFrame.Content as Page).Tag);
            if (page != null)
            {
                var ExistingPage = page.ToString();
                if (ExistingPage == "SongList" || ExistingPage == "MusicCollection" || ExistingPage == "LikeCollection")
                {
                    footerBarMain.ManageSongListMenuVisibility(true);
                }
                else
                {
                    footerBarMain.ManageSongListMenuVisibility(false);
                }
            }
            else
            {
                footerBarMain.ManageSongListMenuVisibility(false);
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            DispatcherTimer _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 1);
            _timer.Tick += new EventHandler<object>((ss, ee) =>
            {
                // i is a field that is never reset here. On the first navigation PrepareData runs
                // on the fourth one-second tick (i goes 0, 1, 2, 3). On any later navigation i is
                // already above 2, so it runs on the first tick.
                if (i > 2)
                {
                    _timer.Stop();
                    PrepareData();
                    // Clearing the captured variable after Stop lets this closure's timer go. A
                    // fresh timer is still created on every navigation.
                    _timer = null;
                }
                i++;
            });
            _timer.Start();

            DownloadManager m = new DownloadManager();
            m.Current.DownloadAction += _viewModel.Current_DownloadAction;
            DataTransferManager dtManager = DataTransferManager.GetForCurrentView();
            dtManager.DataRequested += OnDataRequested;
            dtManager.TargetApplicationChosen += dtManager_TargetApplicationChosen;
        }


        void dtManager_TargetApplicationChosen(DataTransferManager sender, TargetApplicationChosenEventArgs args)
        {
            // SharingData.Id is the id set when sharing started from the share command.
            AnalyticHelper.SetItemShared(args.ApplicationName, "PLAYER", SharingData.Id, "App");
        }

        private void OnDataRequested(DataTransferManager sender, DataRequestedEventArgs args)
        {
            args.Request.Data.Properties.Title = ResourceLoader.GetForCurrentView("Resources").GetString("ShareTitle");
            // A song without a short link is shared with the fixed app link instead. In the
            // ShareMsg resource, "@" is replaced by the title and "#" by the link.
            if (SharingData.ShortUrl == null)
            {
                args.Request.Data.SetText(ResourceLoader.GetForCurrentView("Resources").GetString("ShareMsg").Replace("@", SharingData.Title)
                    .Replace("#", "http://share.example/u/app"));
            }
            else
            {
                args.Request.Data.SetText(ResourceLoader.GetForCurrentView("Resources").GetString("ShareMsg").Replace("@", SharingData.Title)
                             .Replace("#", SharingData.ShortUrl));
            }

        }

        async void PrepareData()
        {
            DataBaseManager.HelperClass.AppSetting.IsPlayerStarted = DataBaseManager.HelperClass.AppSetting.IsPlayerStarted;
            // Artists are fetched only when none are stored. Fetch errors are swallowed, so
            // startup goes on without them.
            if (DataBaseManager.HelperClass.Favoutites.GetAllArtists() == null)
            {
                try
                {
                    var objsonglist = await (new ArtistRequestData(new CancellationTokenSource())).GetArtistData();
                    if (objsonglist != null && objsonglist.data.Count() > 0)
                    {
                        DataBaseManager.HelperClass.Favoutites.Insert(objsonglist.data, DataBaseManager.HelperClass.ItemType.Artist);
                    }
                }
                catch
                {
                }
            }


            DataBaseManager.HelperClass.Favoutites.SetClickEventFlags();
            LastPlayedData objHomeData = DataBaseManager.HelperClass.Home.GetHomeData();

            _viewModel.lblAppVersion.Value = (new ApplicationManifestViewModel()).GetMobileAppVersion();

            //First Time
            if (objHomeData == null)
            {
                // On the first run, empty home data is saved, and the menu uses the helper's tab
                // names.
                objHomeData = new LastPlayedData();
                DataBaseManager.HelperClass.Home.InsertOrReplace(objHomeData, "TabInfo");
                lvHomeMenu.ItemsSource = DataBaseManager.HelperClass.Home.TabName;
            }
            else
            {
                lvHomeMenu.ItemsSource = objHomeData.TabName;

            }
            _viewModel.txtHello.Message = ResourceLoader.GetForCurrentView("Resources").GetString("Hi");

            //App Setting Exists?
            AppSetting objData = DataBaseManager.HelperClass.AppSetting.GetAppSetting();

            if (objData == null)
            {
                objData = new AppSetting();
            }
            // Only positive stored values replace the values already held in SharingData. Zero or
            // negative stored values leave those values in place.
            if (objData.Buffer_Duration > 0)
            {
                SharingData.BufferDuration = objData.Buffer_Duration;
            }
            if (objData.MediaBitrate > 0)
            {
                SharingData.MediaBitrate = objData.MediaBitrate;
            }

            if (objData.SongAnalyticsInterval > 0)
            {
                SharingData.SongAnalyticsInterval = objData.SongAnalyticsInterval;
            }

            if (objData.WaitTimer > 0)
            {
                SharingData.WaitTimer = objData.WaitTimer;
            }

            if (objData.RecentSearchLimit > 0)
            {
                SharingData.RecentSearchLimit = objData.RecentSearchLimit;
            }
            // A stored playlist id of 0 counts as no playlist, so later checks against null treat
            // it as absent.
            if (objData.CurrentPlayListId == 0)
                objData.CurrentPlayListId = null;
            SharingData.CurrentPlayListId = objData.CurrentPlayListId;
            SharingData.IsAutoDownload = objData.IsAutoDownload;
            SharingData.IsTrailer = objData.IsTrailer;
            SharingData.IsMoveToBackWhenBackPressedTriple = objData.IsMoveToBackWhenBackPressedTriple;
            SharingData.IsDataPopup = objData.IsDataPopup;
            SharingData.IsNotification = objData.IsNotification;
            SharingData.IsRadioDetachedPlaylist = objData.IsRadioDetachedPlaylist;
            SharingData.StreamQuality = objData.StreamQuality;
            SharingData.DownloadQuality = objData.DownloadQuality;
            SharingData.IsPortrait = objData.IsPortrait;

            SharingData.VendorId = objData.VendorId;

            //   Set Globlal Properties


            objData.Buffer_Duration = SharingData.BufferDuration;
            objData.MediaBitrate = SharingData.MediaBitrate;
            objData.SongAnalyticsInterval = SharingData.SongAnalyticsInterval;
            objData.WaitTimer = SharingData.WaitTimer;
            objData.RecentSearchLimit = SharingData.RecentSearchLimit;




            if (objData.IsAutoDownload != SharingData.IsAutoDownload)
            {
                objData.IsAutoDownload = SharingData.IsAutoDownload;
            }

            if (objData.IsDataPopup != SharingData.IsDataPopup)
            {
                objData.IsDataPopup = SharingData.IsDataPopup;
            }

            if (objData.IsTrailer != SharingData.IsTrailer)
            {
                objData.IsTrailer = SharingData.IsTrailer;
            }

            if (objData.IsNotification != SharingData.IsNotification)
            {
                objData.IsNotification = SharingData.IsNotification;
            }

            if (objData.IsMoveToBackWhenBackPressedTriple != SharingData.IsMoveToBackWhenBackPressedTriple)
            {
                objData.IsMoveToBackWhenBackPressedTriple = SharingData.IsMoveToBackWhenBackPressedTriple;
            }

            if (objData.IsRadioDetachedPlaylist != SharingData.IsRadioDetachedPlaylist)
            {
                objData.IsRadioDetachedPlaylist = SharingData.IsRadioDetachedPlaylist;
            }

            if (objData.StreamQuality != SharingData.StreamQuality)
            {
                objData.StreamQuality = SharingData.StreamQuality;
            }

            if (objData.DownloadQuality != SharingData.DownloadQuality)
            {
                objData.DownloadQuality = SharingData.DownloadQuality;
            }

            if (objData.IsPortrait != SharingData.IsPortrait)
            {
                objData.IsPortrait = SharingData.IsPortrait;
            }

            if (objData.VendorId != SharingData.VendorId)
            {
                objData.VendorId = SharingData.VendorId;
            }

            objData.LastUpdateDate = DateTime.Now.AddDays(-2);

            //Update New App setting
            DataBaseManager.HelperClass.AppSetting.InsertOrReplace(objData);

            //Intialize device data

            if (objData.DeviceCode == null)
            {
                // Create Device Base Code

                DeviceHelper devicehelper = new DeviceHelper();

                string devicecode = devicehelper.CreateBaseCode();
                SharingData.DeviceCode = devicecode;
                // The device code and vendor are stored before the registration call, so both are
                // persisted even if registration fails.
                await DataBaseManager.HelperClass.AppSetting.InsertOrReplace(new DeviceOperatorModel()
                {
                    DeviceCode = SharingData.DeviceCode,
                    VendorId = SharingData.VendorId
                });
                _viewModel.Setbackground();
                await DataBaseManager.HelperClass.AppSetting.InitializeDeviceData(new InitializeDevice()
                   {
                       NetworkType = (new NetworkManager()).CheckNetworkAvailability(AppEnum.NetworkInterfaceType.Cellular).ToString(),
                       DeviceCode = devicecode,
                       DeviceId = SharingData.DeviceId,
                       AppVersion = DataBaseManager.HelperClass.DeviceDetails.VAppVersion,
                       DeviceMake = DataBaseManager.HelperClass.DeviceDetails.VDeviceMake,
                       DeviceModel = DataBaseManager.HelperClass.DeviceDetails.VDeviceModel,
                       IPAddress = DataBaseManager.HelperClass.DeviceDetails.VIPAdress,
                       MachineKey = SharingData.DeviceId,
                       OS = DataBaseManager.HelperClass.DeviceDetails.VDeviceOS,
                       OSVersion = DataBaseManager.HelperClass.DeviceDetails.VDeviceOSversion,
                       RegistrationId = SharingData.DeviceId,
                       SalesChannel = DataBaseManager.HelperClass.DeviceDetails.VSalesChannel,
                       SAlesMedium = DataBaseManager.HelperClass.DeviceDetails.VSAlesMedium,
                       CyvilioAPS = DataBaseManager.HelperClass.DeviceDetails.WYNKAPS,
                       CyvilioOperator = DataBaseManager.HelperClass.DeviceDetails.WYNKOPERATOR,
                       VendorId = SharingData.VendorId
                   });
            }
            else
            {
                SharingData.VendorId = objData.VendorId;
                SharingData.IsRadioDetachedPlaylist = objData.IsRadioDetachedPlaylist;

                SharingData.DeviceCode = objData.DeviceCode;
            }

            PlayerControl player = new PlayerControl();

            // The last song is looked up by id only when the stored id is positive and the home
            // data has no previous song yet.
            if (DataBaseManager.HelperClass.AppSetting.CurrentSong.HasValue && DataBaseManager.HelperClass.AppSetting.CurrentSong > 0 && objHomeData.PreviousSong == null)
            {
                objHomeData.PreviousSong = DataBaseManager.HelperClass.Tracks.GetSong(DataBaseManager.HelperClass.AppSetting.CurrentSong.Value);

            }

            _viewModel.MiniPlayerImgSource = objHomeData.PreviousSong != null ? objHomeData.PreviousSong.MThumb : SharingData.NoPhoto;
            _viewModel.MiniPlayerWithShuffle = Visibility.Collapsed;

            if (objHomeData.PreviousSong != null)
            {
                MiniPlayerTitle.Text = (objHomeData.PreviousSong.Title != null) ? objHomeData.PreviousSong.Title : "";
                MiniPlayerDesc.Text = (true) ? (objHomeData.PreviousSong.Album != null) ? objHomeData.PreviousSong.Album : ResourceLoader.GetForCurrentView("Resources").GetString("UnknownAlbum") : "";
                _viewModel.MiniPlayerImgSource = (objHomeData.PreviousSong.MThumb != null) ? objHomeData.PreviousSong.Image : SharingData.NoPhoto;
            }
            else if (objData.CurrentPlayListId != null)
            {
                _viewModel.MiniPlayerWithShuffle = Visibility.Visible;
                // In this branch SharingData.CurrentPlayListId was copied from
                // objData.CurrentPlayListId, which is non-null here, so .Value does not throw.
                PlayList objPlaylist = DataBaseManager.HelperClass.Playlist.GetPlaylist(SharingData.CurrentPlayListId.Value);

                MiniPlayerTitle.Text = (objPlaylist.PlayListName != null) ? objPlaylist.PlayListName : "";
                MiniPlayerDesc.Text = (objPlaylist.IsCustom)
                    ? ResourceLoader.GetForCurrentView("Resources").GetString("UserPlaylistTitle")
                    : (objPlaylist.IsRecentlyPlayed == true)
                        ? ResourceLoader.GetForCurrentView("Resources").GetString("Menu2")
                        : ResourceLoader.GetForCurrentView("Resources").GetString("Menu1");

                _viewModel.MiniPlayerImgSource = (objPlaylist.Image != null) ? objPlaylist.Image : SharingData.NoPhoto;
                _viewModel.MiniPlayerWithShuffle = Visibility.Collapsed;
            }
            // The app launch is reported with the stored song id, only when one exists.
            if (DataBaseManager.HelperClass.AppSetting.CurrentSong != null)
                JsCallHelper.AppLaunch(DataBaseManager.HelperClass.AppSetting.CurrentSong.ToString()); // Notify Js of app launch.
        }

        async void Current_PlaylistChanged(object sender, KeyValuePair<PlayActionType, object> e)
        {
            switch (e.Key)
            {
                case PlayActionType.ShuffleStatus:
                    _viewModel.ShuffleSrc = (bool)e.Value ? "/Assets/Shuffle-Blue-26.png" : "/Assets/Shuffle-White-26.png";
                    break;
                case PlayActionType.RepeatStatus:
                    // The repeat status arrives as an int: 0 uses the white icon, 1 the blue icon
                    // and 2 the blue repeat-one icon. Any other value leaves the icon unchanged.
                    switch ((int)e.Value)
                    {
                        case 0:
                            _viewModel.Repeatsrc = "/Assets/Repeat-White-26.png";
                            break;
                        case 1:
                            _viewModel.Repeatsrc = "/Assets/Repeat-Blue-26.png";
                            break;
                        case 2:
                            _viewModel.Repeatsrc = "/Assets/Repeat-Blue-One-26.png";
                            break;
                    }
                    break;
            }

            _viewModel.IsPlaylistEnable = true;
        }

        public async void hidedata()
        {
            // This runs through the main view's dispatcher, so it can be called from a non-UI
            // thread.
            await CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.High, () =>
            {
                pbDownload.Visibility = Visibility.Collapsed;
                HeaderText.Visibility = Visibility.Collapsed;
                CyvilioLogo.Visibility = Visibility.Visible;
            }
            );
        }

        public async void showdata()
        {
            await CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.High, () =>
            {
                pbDownload.Visibility = Visibility.Visible;
                HeaderText.Visibility = Visibility.Visible;
                CyvilioLogo.Visibility = Visibility.Collapsed;
            }
            );
        }


        async void StartTimer()
        {
            // DispatcherTimer must be started and stopped on the UI thread, so the call is
            // dispatched.
            await CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.High, () =>
            {
                this._mediaSeeking.Start();
            }
            );
        }

        async void StopTimer()
        {
            await CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.High, () =>
            {
                this._mediaSeeking.Stop();
            }
            );
        }

        private void _mediaSeeking_Tick(object sender, object e)
        {
            try
            {
                // Position and analytics advance only while audio is actually playing. A paused or
                // buffering player leaves them untouched.
                if (BackgroundMediaPlayer.Current.CurrentState != MediaPlayerState.Playing)
                {
                    return;
                }

                if (!_viewModel.SliderPressed)
                {
                    // The value is capped at TotalDuration and formatted as mm:ss, so 90 seconds
                    // gives "01:30". The text comes from the previous tick's value, because
                    // CurrentSeekingValue is only refreshed after the switch.
                    _viewModel.CurrentSeekingPosition = calculateTotalduration(Math.Min(_viewModel.CurrentSeekingValue, _viewModel.TotalDuration));
                    if (_viewModel.CurrentSeekingPosition != null)
                    {
                        // Each milestone fires only if the one before it fired, in the order 0,
                        // 10, 30, 60, 90. This relies on the one-second tick landing exactly on
                        // each mm:ss string. A seek that skips past "00:10" prevents every later
                        // report for that song.
                        switch (_viewModel.CurrentSeekingPosition)
                        {
                            case "00:10":
                                if (_viewModel.MediaLongTime == 0)
                                {
                                    _viewModel.MediaLongTime = 10;
                                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete"
                                        , DataBaseManager.HelperClass.AppSetting.PlayerMode == "RADIO", 10);
                                }
                                break;
                            case "00:30":
                                if (_viewModel.MediaLongTime == 10)
                                {
                                    _viewModel.MediaLongTime = 30;
                                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete"
                                        , DataBaseManager.HelperClass.AppSetting.PlayerMode == "RADIO", 30);
                                }
                                break;
                            case "01:00":
                                if (_viewModel.MediaLongTime == 30)
                                {
                                    _viewModel.MediaLongTime = 60;
                                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete"
                                        , DataBaseManager.HelperClass.AppSetting.PlayerMode == "RADIO", 60);
                                }
                                break;
                            case "01:30":
                                if (_viewModel.MediaLongTime == 60)
                                {
                                    _viewModel.MediaLongTime = 90;
                                    AnalyticHelper.SetSongPlayedLong(_viewModel.CurrentSong.Id, "song", _viewModel.CurrentSong.Downloadstatus == "Complete"
                                        , DataBaseManager.HelperClass.AppSetting.PlayerMode == "RADIO", 90);
                                }
                                break;
                        }
                    }
                    _viewModel.CurrentSeekingValue = BackgroundMediaPlayer.Current.Position.TotalSeconds;
                }
            }
            catch
            {
            }

        }

        public string calculateTotalduration(double time)
        {
            // The mm:ss format drops hours, so 3700 seconds shows as "01:40".
            return TimeSpan.FromSeconds(time).ToString(@"mm\:ss");
        }

        private void MiniPlayer_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // A tap that a play action already handled is consumed here once, so the player does
            // not also expand.
            if (_viewModel.isPlayActionHandled)
            {
                _viewModel.isPlayActionHandled = false;
                return;
            }
            AnalyticHelper.SetItemClicked("HOME", "EXPAND_PLAYER", "MINI_PLAYER", "HOME");
            GoPlayerSliding(0);
        }

        private void App_HandleBack(object sender, string e)
        {
        }

        void GoPlayerSliding(double offset)
        {
            // The storyboard and animation are built once and reused. Starting From at the current
            // offset makes a snap continue smoothly from where a drag ended.
            if (sbPLayer == null)
            {
                daPLayer = new DoubleAnimation();
                daPLayer.EasingFunction = new QuadraticEase();
                daPLayer.Duration = TimeSpan.FromMilliseconds(200);
                Storyboard.SetTarget(daPLayer, PlayerSlidingTransform);
                Storyboard.SetTargetProperty(daPLayer, "TranslateY");

                sbPLayer = new Storyboard();
                sbPLayer.Duration = TimeSpan.FromMilliseconds(200);
                sbPLayer.Completed += sbPLayer_Completed;

                sbPLayer.Children.Add(daPLayer);
            }

            daPLayer.From = PlayerSlidingTransform.TranslateY;
            daPLayer.To = offset;
            sbPLayer.Begin();
        }

    }
}

/*
 * Hosts the app's main page: a content frame handed to the view model, a bottom app bar whose
 * commands go to MenuOption_Selected, and a player panel that slides vertically over the content.
 * Drags on the mini player move the panel's TranslateY between 0 (fully open) and screenHeight
 * (collapsed), and GoPlayerSliding animates it to either end. A one-second dispatcher timer copies
 * the background player's position into the view model and sends listening-milestone analytics.
 * The view model drives the page through pageEvent and property changes, and sharing uses
 * DataTransferManager handlers wired in OnNavigatedTo.
 */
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
using static JalleVik.Api.ModelBase;
using JalleVik.Utility;
using JalleVik.ViewModel;
using JalleVik.Views;

namespace JalleVik.Views
{
    public sealed partial class mainFrame : Page
    {
        /// <summary>
        /// Used only by the playlist-reset page event, which checks it for null before touching it.
        /// </summary>
        ListView lvPlaylist;
        private CyvilioPlayer player;
        /// <summary>
        /// Created on the first GoPlayerSliding call together with daPLayer and reused for every
        /// later slide.
        /// </summary>
        Storyboard sbPLayer;
        DoubleAnimation daPLayer;
        /// <summary>
        /// Offset at which the player panel is collapsed; it starts as the window height minus 121
        /// and is replaced by the frame height on every SizeChanged.
        /// </summary>
        double screenHeight;
        public ViewModel.mainFrame _viewModel;
        /// <summary>
        /// Threshold on ManipulationVelocities.Linear, which is measured in device-independent
        /// pixels per millisecond; slower releases snap by position instead.
        /// </summary>
        private const double FlickVelocity = 1.0;

        BottomNavigationBarMainBar footerBarMain;
        BottomNavigationBarPlayer footerBarPlayer;

        private DispatcherTimer _mediaSeeking;
        public NotificationClass data;

        public mainFrame()
        {

            this.InitializeComponent();

            // The DataContext set by the XAML must be a ViewModel.mainFrame, or this cast throws.
            _viewModel = (ViewModel.mainFrame)this.DataContext;
            _viewModel.SetBaseFrame(baseFrame);
            // For a window 640 high this gives 640 - 121 = 519.
            screenHeight = Window.Current.Bounds.Height - (51 + 70);
            // The panel starts pushed down to the collapsed offset.
            PlayerSlidingTransform.TranslateY = screenHeight;

            // Rails keep the drag on the vertical axis, and inertia lets a flick carry on until
            // ManipulationDelta completes it.
            this.MiniPlayer.ManipulationMode = ManipulationModes.TranslateY | ManipulationModes.TranslateRailsY | ManipulationModes.TranslateInertia;

            this.MiniPlayer.ManipulationCompleted += MiniPlayer_ManipulationCompleted;
            this.MiniPlayer.ManipulationDelta += MiniPlayer_ManipulationDelta;

            // Both bars forward their commands to the same handler; only the main bar is attached
            // at first.
            footerBarMain = new BottomNavigationBarMainBar("");
            footerBarPlayer = new BottomNavigationBarPlayer();
            footerBarMain.command += (s, e) => MenuOption_Selected(e);
            footerBarPlayer.command += (s, e) => MenuOption_Selected(e);

            this.BottomAppBar = footerBarMain;
            _viewModel.updatedata = new List<string>();

            // The bar starts compact but hidden.
            BottomAppBar.ClosedDisplayMode = AppBarClosedDisplayMode.Compact;
            BottomAppBar.Visibility = Visibility.Collapsed;

            // media timer
            _mediaSeeking = new DispatcherTimer();
            // One second matches the mm:ss text the tick handler compares against its milestone
            // strings.
            this._mediaSeeking.Interval = new TimeSpan(0, 0, 1);
            this._mediaSeeking.Tick += _mediaSeeking_Tick;
            _viewModel.pageEvent += _viewModel_pageEvent;

            baseFrame.SizeChanged += mainFrame_SizeChanged;
            StatusBar.GetForCurrentView().ForegroundColor = Colors.White;

            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
            // In radio mode the Hub is locked so its sections cannot be switched.
            if (DataBaseManager.HelperClass.AppSetting.PlayerMode == "RADIO")
            {
                Hub.IsLocked = true;
            }
        }

        /// <summary>
        /// Sets next/previous enablement, icons and the up-next visibility from the repeat mode and
        /// the current song's place in the playlist. Each change is guarded by the current flag, so
        /// values are only written when the state actually flips. With repeat All or One both
        /// buttons stay enabled. With repeat None and three songs: index 2 disables next and
        /// enables previous, index 1 enables both, index 0 enables next and disables previous. A
        /// single-song list disables both.
        /// </summary>
        private void ManageNextPrev()
        {
            // A new TracksHelper is built on each call, so the repeat mode is read fresh every
            // time.
            switch ((new DataBaseManager.HelperClass.TracksHelper()).SongRepeat)
            {
                case DataBaseManager.HelperClass.SongRepeatMode.All:
                case DataBaseManager.HelperClass.SongRepeatMode.One:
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
                    // With no playlist or no current song, the buttons keep whatever state they
                    // already have.
                    if (_viewModel.PlayList != null && _viewModel.CurrentSong != null)
                    {
                        if (_viewModel.PlayList.Count() > 1)
                        {
                            // If the current song is not in the playlist, FindIndex returns -1 and
                            // none of the branches below changes anything.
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

        /// <summary>
        /// Takes the frame's new height as the collapsed offset and moves the panel there only when
        /// it is not open full screen, so an open player stays at 0.
        /// </summary>
        void mainFrame_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.screenHeight = e.NewSize.Height;
            if (!_viewModel.fullScreenPlayerOn)
            {
                PlayerSlidingTransform.TranslateY = this.screenHeight;
            }
            _viewModel.IsSongPlayIconLoaderVisibility = false;
        }

        /// <summary>
        /// Reacts to keyed requests from the view model; keys not matched here are ignored.
        /// </summary>
        void _viewModel_pageEvent(KeyValuePair<string, object> obj)
        {
            switch (obj.Key)
            {
                case "PLAYER-SLIDEDOWN":
                    GoPlayerSliding(screenHeight);
                    break;
                case "RESET-PLaylist-SELECTED-INDEX":
                    if (lvPlaylist != null)
                    {
                        // Clearing both index and item lets the same entry be picked again and
                        // raise a new selection change.
                        lvPlaylist.SelectedIndex = -1;
                        lvPlaylist.SelectedItem = null;
                    }
                    break;
            }

        }

        void MiniPlayer_ManipulationDelta(object sender, ManipulationDeltaRoutedEventArgs e)
        {

            // Clamps the dragged offset to 0..screenHeight; with height 500, offset 20 and delta
            // -50 the result is max(0, -30) = 0.
            this.PlayerSlidingTransform.TranslateY = Math.Min(screenHeight, Math.Max(0, this.PlayerSlidingTransform.TranslateY + e.Delta.Translation.Y));
            // This reduces to TranslateY / screenHeight: 1 when collapsed, 0 when fully open, 0.5
            // at 250 of 500.
            this.MiniPlayer.Opacity = (1.0 / (screenHeight / 2)) * PlayerSlidingTransform.TranslateY * 0.5;
            // Ending the manipulation as soon as inertia starts hands control to the completed
            // handler, which animates the snap itself.
            if (e.IsInertial)
                e.Complete();
        }

        void MiniPlayer_ManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
        {
            var velocity = e.Velocities.Linear;
            if (_viewModel.fullScreenPlayerOn)
            {
                // Only when the player is full screen does a horizontal flick switch Hub sections:
                // leftward selects index 1, rightward index 0.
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
            // A fast vertical flick wins over position: upward opens the panel, downward collapses
            // it, and either way the song-list menu is refreshed.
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

        /// <summary>
        /// Shows the song-list menu in the main bar only when the frame's current page is tagged
        /// SongList, MusicCollection or LikeCollection; an untagged page hides it.
        /// </summary>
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

        /// <summary>
        /// Stores the navigation parameter as a string (null when it is not a string) and
        /// subscribes to download actions and share requests.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            launchArguments = e.Parameter as string;
            DownloadManager m = new DownloadManager();
            m.Current.DownloadAction += _viewModel.Current_DownloadAction;
            DataTransferManager dtManager = DataTransferManager.GetForCurrentView();
            dtManager.DataRequested += OnDataRequested;
            dtManager.TargetApplicationChosen += dtManager_TargetApplicationChosen;
        }


        void dtManager_TargetApplicationChosen(DataTransferManager sender, TargetApplicationChosenEventArgs args)
        {
            // Sharing analytics are sent only when there is an item to share.
            if (SharingData == null) return;
            AnalyticHelper.SetItemShared(args.ApplicationName, "PLAYER", SharingData.Id, "App");
        }

        /// <summary>
        /// Builds the share text by replacing "@" in the ShareMsg resource with the item title and
        /// "#" with its short link, or with a fixed link when the item has none. With nothing to
        /// share the request is left without data.
        /// </summary>
        private void OnDataRequested(DataTransferManager sender, DataRequestedEventArgs args)
        {
            if (SharingData == null) return;
            args.Request.Data.Properties.Title = ResourceLoader.GetForCurrentView("Resources").GetString("ShareTitle");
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

        /// <summary>
        /// Runs on the main view's dispatcher at high priority, so it can be called from any
        /// thread; it swaps the download progress and header for the logo. Being async void,
        /// callers cannot await it.
        /// </summary>
        public async void hidedata()
        {
            await CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.High, () =>
            {
                pbDownload.Visibility = Visibility.Collapsed;
                HeaderText.Visibility = Visibility.Collapsed;
                CyvilioLogo.Visibility = Visibility.Visible;
            }
            );
        }

        /// <summary>
        /// Reverse of hidedata: shows progress and header and hides the logo, again marshalled to
        /// the UI thread.
        /// </summary>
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


        /// <summary>
        /// The DispatcherTimer belongs to the UI thread, so starting and stopping are both
        /// marshalled there.
        /// </summary>
        async void StartTimer()
        {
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

        /// <summary>
        /// Each second, while the background player is playing and the user is not holding the seek
        /// slider, refreshes the position text and value. The milestones form a chain
        /// 0→10→30→60→90: each case fires only if MediaLongTime holds the value the previous case
        /// set, so each is reported at most once in order.
        /// </summary>
        private void _mediaSeeking_Tick(object sender, object e)
        {
            try
            {
                // Paused or stopped playback leaves the shown position untouched.
                if (BackgroundMediaPlayer.Current.CurrentState != MediaPlayerState.Playing)
                {
                    return;
                }

                // While the slider is pressed, the value the user is dragging is not overwritten.
                if (!_viewModel.SliderPressed)
                {
                    // The text comes from the value stored on the previous tick, capped at the
                    // total duration, so it trails the player by up to one tick.
                    _viewModel.CurrentSeekingPosition = calculateTotalduration(Math.Min(_viewModel.CurrentSeekingValue, _viewModel.TotalDuration));
                    if (_viewModel.CurrentSeekingPosition != null)
                    {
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
                    // Read after the text is formatted, so the next tick displays it.
                    _viewModel.CurrentSeekingValue = BackgroundMediaPlayer.Current.Position.TotalSeconds;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Formats seconds as minutes and seconds: 75 gives "01:15"; hours are dropped, so 3700
        /// gives "01:40".
        /// </summary>
        public string calculateTotalduration(double time)
        {
            return TimeSpan.FromSeconds(time).ToString(@"mm\:ss");
        }

        /// <summary>
        /// When the view model has flagged the tap as already handled, the flag is cleared and the
        /// panel stays where it is; otherwise the tap is logged and the player opens.
        /// </summary>
        private void MiniPlayer_Tapped(object sender, TappedRoutedEventArgs e)
        {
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

        /// <summary>
        /// Animates TranslateY from its current value to the given offset over 200 ms with
        /// quadratic easing. The animation and storyboard are created and wired once, then only
        /// From and To change, and calling Begin again restarts a running slide from where it is.
        /// </summary>
        void GoPlayerSliding(double offset)
        {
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

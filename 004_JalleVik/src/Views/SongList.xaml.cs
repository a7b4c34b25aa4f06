/*
 * Code-behind for a page that lists the songs of one list and handles each song's long-press
 * context menu. The constructor takes the view model from the page's DataContext, initialises it
 * with this page and subscribes to its pageEvent, so the view model can ask the page to clear the
 * ListView selection. A New navigation resets the view model's list state before handing the event
 * to the view model's navigation helper. Menu handlers read a song id or ItemData from the clicked
 * item's Tag and pass it to ContentHelper or the navigation helper. When the flyout opens, the
 * song is fetched again to refresh its Liked flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using System.Linq;
using JalleVik.Utility;
using System.Windows.Input;
using JalleVik.Controls;
using JalleVik.Api.DataClass;
using JalleVik.Api;
using Windows.Storage;
using DataBaseManager;
using DataBaseManager.HelperClass;

namespace JalleVik.Views
{
    //***************************************************************
    //
    //   Purpose        :   To display the list of all the songs 
    //                         of that particular list
    //
    //***************************************************************

    public sealed partial class SongList : Page
    {
        #region constructor and navigation

        public ViewModel.SongList _viewmodel;

        public SongList()
        {
            this.InitializeComponent();

            // InitializeComponent must run first so the DataContext declared in markup exists; the
            // cast throws if it is not a ViewModel.SongList.
            this._viewmodel = (ViewModel.SongList)this.DataContext;
            this._viewmodel.Init(this);
            lvSongs.ScrollIntoView(null);
            // This subscription is the only route shown by which the view model reaches lvSongs.
            this._viewmodel.pageEvent += _viewmodel_pageEvent;

        }

        void _viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            string cmd = obj.Key;
            // Only the "CLEAR-SELECTED-INDEX" key is acted on; any other key is ignored.
            switch (cmd)
            {
                case "CLEAR-SELECTED-INDEX":
                    // Both the index and the item are cleared so that no row stays selected.
                    lvSongs.SelectedIndex = -1;
                    lvSongs.SelectedItem = null;
                    break;
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Only a New navigation clears the view model; other modes, such as Back, skip the
            // reset and keep whatever the view model already holds.
            if (e.NavigationMode == NavigationMode.New)
            {
                // Data, ids and title are emptied, the counters are set to zero, the content and
                // loading indicator are collapsed, and the availability flags are set to true.
                _viewmodel.Data = null;
                _viewmodel.SongID = null;
                _viewmodel.SongImage = null;
                _viewmodel.TotalSongs = 0;
                _viewmodel.DownloadedSong = 0;
                _viewmodel.Title = null;
                _viewmodel.PageContentVisibility = Visibility.Collapsed;
                _viewmodel.SongsAvailable = true;
                _viewmodel.IsDataAvailable = true;
                _viewmodel.Isloading = Visibility.Collapsed;
            }

            // The helper is called in every navigation mode, after any reset.
            _viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected async override void OnNavigatedFrom(NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
        }
        #endregion constructor and navigation

        #region Menu Events

        /// <summary>
        /// This is the click handler for the purchase operation. An unregistered user is asked to
        /// register first, otherwise the purchase page of the song is opened.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PurchaseSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // A null Msisdn is treated as an unregistered user.
            if (AppSetting.UserProfile.Msisdn == null)
            {
                var dialog = await new CustomDialogs().RegistrationRequest();
                // "1" opens registration and "0" does nothing; any other result also does nothing,
                // and the method returns in every case without purchasing.
                switch (dialog.ToString())
                {
                    case "1":
                        App.CurrentNavigationHelper.GoRegister();
                        break;
                    case "0":
                        break;
                }
                return;
            }

            // The menu item's Tag is read as the song id string.
            var item = await new ContentHelper().getSong(((sender as MenuFlyoutItem).Tag.ToString()));
            // getSong gives null when the song cannot be fetched; the purchase is then skipped.
            if (item == null)
                return;

            // The fetched song's DownloadUrl and Id are opened in the web view with the "Buy" tag.
            App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView()
            {
                URL = item.DownloadUrl,
                Title = "Purchasing",
                Tag = "Buy",
                SongId = item.Id,

            });

        }

        /// <summary>
        /// Download the song
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async private void DownloadSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The label switches to "cancel all" before the download request starts.
            _viewmodel.DownloadandCancelVisibility = "cancel all";
            var subID = await (new ContentHelper()).GetSubscriptionAndDownload(null, (sender as MenuFlyoutItem).Tag.ToString(), true, "PLAYER", "SONG", (sender as MenuFlyoutItem).Tag.ToString(), "DOWNLOAD");
            
            // A result of 0 restores "download all"; 1 or any other value leaves "cancel all" in
            // place.
            switch (subID)
            {
                case 0:
                    _viewmodel.DownloadandCancelVisibility = "download all";
                    break;
                case 1:
            break;
            }
        }

        /// <summary>
        /// To like the song
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async private void LikeSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The item's label text and its ItemData Tag are both passed to SongsLike.
            await (new ContentHelper()).SongsLike((sender as MenuFlyoutItem).Text, ((sender as MenuFlyoutItem).Tag as ItemData));
        }

        private void ShareSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The shared song is stored in the static ModelBase.SharingData before the system
            // share UI is shown.
            ModelBase.SharingData = (sender as MenuFlyoutItem).Tag as ItemData;
            Windows.ApplicationModel.DataTransfer.DataTransferManager.ShowShareUI();
        }

        private void GetInfoSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            _viewmodel.navigationHelper.GoSongInfo((sender as MenuFlyoutItem).Tag as ItemData);
        }

        /// <summary>
        /// To add the song to playlist
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void AddtoPlaylistSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            await (new ContentHelper()).AddToPlaylist((sender as MenuFlyoutItem).Tag as ItemData);
        }

        /// <summary>
        /// To play the song
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlayNowSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // As in the purchase handler, the Tag's string form is used as the song id.
            _viewmodel.navigationHelper.PlaySongNow((sender as MenuFlyoutItem).Tag.ToString());
        }

        /// <summary>
        /// Handle the hold event to show the flyout to perform operations on the song
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewItem_Holding(object sender, HoldingRoutedEventArgs e)
        {
            var grid = sender as FrameworkElement;
            // The held element needs a flyout attached in markup; that flyout is then shown
            // anchored to the element.
            FlyoutBase.GetAttachedFlyout(grid).ShowAt(grid);
        }

        /// <summary>
        /// Tuning the menu flyout to take the current like value of the song
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async private void MenuFlyout_Opened(object sender, object e)
        {
            // The song id is taken from the second menu entry's ItemData, so this depends on the
            // order of the items in the flyout.
            var songid = ((((sender as MenuFlyout).Items[1] as MenuFlyoutItem).Tag as ItemData).Id).ToString();
            var song = await (new ContentHelper()).getSong(songid);
            // The fetched song is matched to the list entry by Id; when no entry matches or the
            // fetch returns null, nothing changes.
            var item = this._viewmodel.Data.Where(x => x.Id == songid).FirstOrDefault();
            if (item != null && song != null)
            {
                // The list entry copies the fetched value, e.g. a fetched Liked of true sets the
                // entry to true even if it showed false.
                if(song.Liked)
                {
                    item.Liked = true;
                }
                else
                {
                    item.Liked = false;
                }
            }
        }

        #endregion Menu Events

    }
}

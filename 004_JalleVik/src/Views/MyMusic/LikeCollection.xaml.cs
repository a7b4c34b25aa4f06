/*
 * Code-behind for a page that lists a song collection. It takes its view model from the
 * DataContext and passes navigation events on to the view model's navigation helper. Context-menu
 * handlers read the song from the menu item's Tag and send purchases, downloads, likes, sharing,
 * info, playlist adds and playback to ContentHelper or the navigation helper. The view model can
 * ask the page to clear the list selection by raising pageEvent.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.ApplicationModel.DataTransfer;
using JalleVik.localDatabase.Helpers;
using JalleVik.Api.DataClass;
using JalleVik.Controls;
using Windows.UI.Xaml.Media.Imaging;
using JalleVik.ViewModel.MyMusic;
using JalleVik.Utility;
using JalleVik.Api;

namespace JalleVik.Views.MyMusic
{
    public sealed partial class LikeCollection : Page
    {
        private ViewModel.MyMusic.MusicCollectons viewmodel;
        public LikeCollection()
        {
            this.InitializeComponent();
            // If DataContext is not a MusicCollectons, the cast yields null and the next call
            // throws.
            viewmodel = this.DataContext as ViewModel.MyMusic.MusicCollectons;
            viewmodel.Init(this);
            viewmodel.pageEvent += viewmodel_pageEvent;
        }

        private void viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            // Only the CLEAR-SELECTED-INDEX key is acted on; any other key is ignored.
            switch (obj.Key)
            {
                case "CLEAR-SELECTED-INDEX":
                    lvSongs.SelectedIndex = -1;
                    lvSongs.SelectedItem = null;
                    break;
            }
        }
        #region PageFunction

        /// <summary>
        /// Pressing Enter marks the event handled and moves focus away from the sender; other keys
        /// pass through.
        /// </summary>
        private void txtMobileMumber_KeyUp(Object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                e.Handled = true;
                ContentHelper.LoseFocus(sender);
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {

            // State is reset only on new navigation; back and forward navigation keep the earlier
            // items and counts. The reset runs before the navigation helper is called.
            if (e.NavigationMode == NavigationMode.New)
            {
                viewmodel.Items = null;
                viewmodel.MissingSongs = 0;
                viewmodel.SongImage = null;
                viewmodel.TotalSongs = 0;
                viewmodel.DownloadedSong = 0;
                viewmodel.DownloadDetailVisibility = Visibility.Collapsed;
                viewmodel.Isloading = Visibility.Collapsed;
            }
            viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            viewmodel.navigationHelper.OnNavigatedFrom(e);
        }
        #endregion

        #region Click Event


        private async void PurchaseSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // A null Msisdn leads to the registration prompt instead of a purchase. A result of
            // "1" opens registration, any other result does nothing, and the method returns either
            // way.
            if (AppSetting.UserProfile.Msisdn == null)
            {
                var result = await new CustomDialogs().RegistrationRequest();
                switch (result.ToString())
                {
                    case "1":
                        App.CurrentNavigationHelper.GoRegister();
                        break;
                    case "0":
                        break;
                    default:
                        break;

                }
                return;
            }
            var data = await new ContentHelper().getSong((sender as MenuFlyoutItem).Tag.ToString());
            ItemData song = data;
            // getSong gives null when the song cannot be fetched; the purchase is then skipped.
            if (song == null)
                return;
            // The fetched song's DownloadUrl opens in a web view titled "Purchasing", tagged
            // "Buy".
            App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView { URL = song.DownloadUrl, Title = "Purchasing", Tag = "Buy", SongId = song.Id });
        }

        private async void DownloadSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The label switches to "cancel all" before the await, and only a result of 0 restores
            // "download all"; results 1, 2 and any others leave it as "cancel all".
            viewmodel.DownloadandCancelVisibility = "cancel all";
            var a = await new ContentHelper().GetSubscriptionAndDownload(null, (sender as MenuFlyoutItem).Tag.ToString(), true, "PLAYER", "SONG", (sender as MenuFlyoutItem).Tag.ToString(), "DOWNLOAD");
            switch (a)
            {
                case 0:
                    viewmodel.DownloadandCancelVisibility = "download all";
                    break;
                case 1:
                    break;
                case 2:
                    break;
                default:
                    break;
            }

        }
        private async void LikeSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            DatabaseHelperClass dbHelper = new DatabaseHelperClass();
            PrameterHelperGoSongList param = viewmodel.param;
            // The song is removed from the local collection identified by param.Id before
            // SongsLike is called with the menu item's text.
            dbHelper.removeItemFromCollection(param.Id, ((sender as MenuFlyoutItem).Tag as ItemData).Id.ToString());
            await new ContentHelper().SongsLike((sender as MenuFlyoutItem).Text, (sender as MenuFlyoutItem).Tag as ItemData);
            viewmodel.Items.Remove((sender as MenuFlyoutItem).Tag as ItemData);
            // Counter example: with 5 songs, 2 of them downloaded, removing a song whose status is
            // "Complete" gives 1 downloaded, 4 total and 3 missing.
            if (((sender as MenuFlyoutItem).Tag as ItemData).Downloadstatus == "Complete")
            {
                viewmodel.DownloadedSong -= 1;
            }
            viewmodel.TotalSongs -= 1;
            viewmodel.MissingSongs = viewmodel.TotalSongs - viewmodel.DownloadedSong;
            // When the last song is removed, the content is hidden and the page is marked as
            // having no data.
            if (viewmodel.TotalSongs == 0)
            {
                viewmodel.PageContentVisibility = Visibility.Collapsed;
                viewmodel.IsDataAvailable = false;
            }
        }
        private void ShareSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The song is placed in the static ModelBase.SharingData before the share pane opens.
            ModelBase.SharingData = (sender as MenuFlyoutItem).Tag as ItemData;
            DataTransferManager.ShowShareUI();
        }

        private void GetInfoSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            viewmodel.navigationHelper.GoSongInfo((sender as MenuFlyoutItem).Tag as JalleVik.Api.DataClass.ItemData);
        }


        private async void AddtoPlaylistSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            await new ContentHelper().AddToPlaylist((sender as MenuFlyoutItem).Tag as ItemData);
        }


        private void PlayNowSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            viewmodel.navigationHelper.PlaySongNow(((sender as MenuFlyoutItem).Tag).ToString());
        }

        #endregion

        #region Function
        private void listViewItem_Holding(object sender, HoldingRoutedEventArgs e)
        {
            var reciever = sender as FrameworkElement;
            // A hold gesture opens the flyout attached to the held element, positioned at that
            // element.
            FlyoutBase.GetAttachedFlyout(reciever).ShowAt(reciever);
        }

        private async void MenuFlyout_Opened(object sender, object e)
        {
            // The song is read from the second menu item's Tag, so the flyout needs at least two
            // items and that Tag must be an ItemData.
            string songid = ((((sender as MenuFlyout).Items[1]) as MenuFlyoutItem).Tag as JalleVik.Api.DataClass.ItemData).Id.ToString();
            var data = await new ContentHelper().getSong(songid);
            ItemData song = data;
            // The list entry is found by Id. If either the entry or the fetched song is null,
            // nothing changes.
            ItemData original = viewmodel.Items.Where(x => x.Id == songid).FirstOrDefault();
            if (original != null && song != null)
                if (song.Liked)
                {
                    // The list entry takes the fetched Liked value, so the like state shown
                    // matches the latest fetch.
                    original.Liked = true;
                }
                else
                {
                    original.Liked = false;
                }
        }


        #endregion

    }
}

/*
 * Code-behind for a page that lists a song collection. The page's view model is read from
 * DataContext and set up with the page, and the page handles its pageEvent messages. Each song row
 * has a context menu, and each menu item carries the song in its Tag. The handlers pass that song
 * to ContentHelper, the navigation helper or the view model. Removing a song also keeps the
 * TotalSongs, DownloadedSong and MissingSongs counters consistent with each other.
 */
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
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api.DataClass;
using JalleVik.Utility;
using DataBaseManager;
using DataBaseManager.HelperClass;
using Windows.ApplicationModel.DataTransfer;
using JalleVik.Controls;
using Newtonsoft.Json;
using JalleVik.Api;
using System.Net.Http;

namespace JalleVik.Views.MyMusic
{
    public sealed partial class MusicCollectons : Page
    {
        ViewModel.MyMusic.MusicCollectons viewmodel;
        public MusicCollectons()
        {
            this.InitializeComponent();
            // The view model comes from the DataContext set up by InitializeComponent, so the XAML
            // must supply this view model type. Init and the pageEvent subscription depend on that
            // cast succeeding.
            viewmodel = (ViewModel.MyMusic.MusicCollectons)DataContext;
            viewmodel.Init(this);
            viewmodel.pageEvent += viewmodel_pageEvent;
        }

        void viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            // Only the "CLEAR-SELECTED-INDEX" key is acted on; messages with any other key are
            // ignored.
            switch (obj.Key)
            {
                case "CLEAR-SELECTED-INDEX":
                    // The index is set to -1 and the item to null, so no row stays selected.
                    lvSongs.SelectedIndex = -1;
                    lvSongs.SelectedItem = null;
                    break;
            }
        }

        private void txtMobileMumber_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            // Enter is marked handled and focus is moved off the sender; every other key passes
            // through unchanged.
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                e.Handled = true;
                ContentHelper.LoseFocus(sender);
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Only a new navigation resets the collection, counters and visibilities. Back or
            // forward navigation keeps the previous state, so the earlier collection is shown
            // again.
            if (e.NavigationMode == NavigationMode.New)
            {
                viewmodel.Items = null;
                viewmodel.Title = null;
                viewmodel.MissingSongs = 0;
                viewmodel.SongImage = null;
                viewmodel.TotalSongs = 0;
                viewmodel.DownloadedSong = 0;
                viewmodel.DownloadDetailVisibility = Visibility.Collapsed;
                viewmodel.Isloading = Visibility.Collapsed;
            }
            viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override async void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            viewmodel.navigationHelper.OnNavigatedFrom(e);
        }

        private async void PurchaseSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // A null Msisdn is treated as an unregistered user. Only a dialog result of "1" leads
            // to registration; any other result does nothing.
            if (AppSetting.UserProfile.Msisdn == null)
            {
                var Result = await new CustomDialogs().RegistrationRequest();
                switch (Result.ToString())
                {
                    case "1": App.CurrentNavigationHelper.GoRegister();
                        break;
                    case "0": 
                        break;
                    default: 
                        break;
                }
            }
            else
            {
                var detail = await new ContentHelper().getSong((sender as MenuFlyoutItem).Tag.ToString());
                // getSong gives null when the song cannot be fetched; the purchase is then skipped.
                if (detail == null)
                    return;
                // The song's DownloadUrl is opened in the web view with the "Buy" tag and the song
                // Id.
                App.CurrentNavigationHelper.GotoWebView(new Utility.PrameterHelperWebView() { URL = detail.DownloadUrl, Title = "Purchasing", Tag = "Buy",SongId=detail.Id });
            }
        }

        private async void DownloadSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The label turns to "cancel all" before the download is requested. Only an ext.CANCEL
            // result switches it back to "download all"; LOGIN, CONTINUE and other results leave
            // it as it is.
            viewmodel.DownloadandCancelVisibility = "cancel all";
            ext res = (ext)await new ContentHelper().GetSubscriptionAndDownload(null, (sender as MenuFlyoutItem).Tag.ToString(), true, "PLAYER", "SONG", (sender as MenuFlyoutItem).Tag.ToString(), "DOWNLOAD");
            switch (res)
            {
                case ext.LOGIN: break;
                case ext.CANCEL:
                    viewmodel.DownloadandCancelVisibility = "download all";
                    break;
                case ext.CONTINUE: break;
                default: break;
            }
        }

        private async void RemoveSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            if (AppSetting.UserProfile.Msisdn == null)
            {
                var Result = await new CustomDialogs().RegistrationRequest();
                switch (Result.ToString())
                {
                    case "1":
                        App.CurrentNavigationHelper.GoRegister();
                        break;
                    case "0":
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // The Tag must be an ItemData. The song is removed by Id through the view model
                // and then from the displayed Items.
                viewmodel.RemoveSingleSong(((sender as MenuFlyoutItem).Tag as ItemData).Id);
                viewmodel.Items.Remove((sender as MenuFlyoutItem).Tag as ItemData);
                // Counters are adjusted after removal. With TotalSongs 5 and DownloadedSong 3,
                // removing a "Complete" song gives 4 and 2, so MissingSongs is 2. Removing any
                // other song gives 4 and 3, so MissingSongs is 1.
                if (((sender as MenuFlyoutItem).Tag as ItemData).Downloadstatus == "Complete")
                {
                    viewmodel.DownloadedSong -= 1;
                }
                viewmodel.TotalSongs -= 1;
                viewmodel.MissingSongs = viewmodel.TotalSongs - viewmodel.DownloadedSong;
                // Removing the last song hides the page content and marks that no data is
                // available.
                if (viewmodel.TotalSongs == 0)
                {
                    viewmodel.PageContentVisibility = Visibility.Collapsed;
                    viewmodel.IsDataAvailable = false;
                }
            }
        }

        private async void LikeSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's text is passed along with the song to SongsLike.
            await new ContentHelper().SongsLike((sender as MenuFlyoutItem).Text, (sender as MenuFlyoutItem).Tag as ItemData);
        }

        void ShareSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The song is stored in the static ModelBase.SharingData before the share UI opens, so
            // the sharing step can read it from there.
            ModelBase.SharingData = (sender as MenuFlyoutItem).Tag as ItemData;
            DataTransferManager.ShowShareUI();
        }

        private void GetInfoSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            viewmodel.navigationHelper.GoSongInfo((sender as MenuFlyoutItem).Tag as ItemData);
        }

        private async void AddtoPlaylistSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            await new ContentHelper().AddToPlaylist((sender as MenuFlyoutItem).Tag as ItemData);
        }

        private void PlayNowSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            viewmodel.navigationHelper.PlaySongNow((sender as MenuFlyoutItem).Tag.ToString());
        }

        private void listViewItem_Holding(object sender, HoldingRoutedEventArgs e)
        {
            // Holding a row opens the flyout attached to that row's element.
            MenuFlyout.GetAttachedFlyout(sender as FrameworkElement).ShowAt(sender as FrameworkElement);
        }

        private async void MenuFlyout_Opened(object sender, object e)
        {
            // The song id is read from the flyout's second item, so that item's Tag must be an
            // ItemData.
            string songid = (((sender as MenuFlyout).Items[1] as MenuFlyoutItem).Tag as ItemData).Id.ToString();
            var detail = await new ContentHelper().getSong(songid);
            // The fetched Liked state is copied onto the matching item in Items. If the fetch
            // returns null or no item has this id, nothing changes.
            var temp = viewmodel.Items.Where(x => x.Id == songid).FirstOrDefault();
            if (temp != null && detail != null)
            {
                if (detail.Liked)
                {
                    temp.Liked = true;
                }
                else
                {
                    temp.Liked = false;
                }
            }
        }
    }
}

/*
 * Backs a page that lists purchased songs and wires each song's context menu to actions. The
 * constructor takes the view model from DataContext, calls Init with this page and subscribes to
 * its string-keyed pageEvent. Navigation handlers reset view-model state and forward to its
 * navigationHelper. Every menu handler reads either a song id or an ItemData from the clicked
 * MenuFlyoutItem's Tag and hands it to ContentHelper or navigationHelper. Removal also keeps the
 * view model's song counters in step.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Linq;
using JalleVik.Api;
using JalleVik.Api.ApiHelper;
using JalleVik.Api.DataClass;
using JalleVik.Utility;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;
using JalleVik.Controls;

namespace JalleVik.Views.MyMusic
{
    public sealed partial class PurchaseList : Page
    {
        public bool IsSuccess = false;
        public string SongID;

        ViewModel.MyMusic.PurchaseList viewmodel;
        public PurchaseList()
        {
            this.InitializeComponent();
            // The direct cast throws if DataContext holds another type, and a null DataContext
            // makes the Init call below fail, so DataContext must already be this view model after
            // InitializeComponent.
            viewmodel = (ViewModel.MyMusic.PurchaseList)DataContext;
            viewmodel.Init(this);
            viewmodel.pageEvent += viewmodel_pageEvent;
        }

        private void viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            // Only "CLEAR-SELECTED-INDEX" is acted on; any other key is ignored.
            switch (obj.Key)
            {
                case "CLEAR-SELECTED-INDEX":
                    // Both the index and the item are cleared so the list keeps no selection.
                    lvSongs.SelectedIndex = -1;
                    lvSongs.SelectedItem = null;
                    break;
            }
        }

        private void txtMobileMumber_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            // Enter is marked handled and focus is dropped through ContentHelper.LoseFocus; other
            // keys pass through untouched.
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                e.Handled = true;
                ContentHelper.LoseFocus(sender);
            }
        }

        protected override async void OnNavigatedTo(NavigationEventArgs e)
        {
            // State is reset only on a new navigation, so going Back or Forward to this page keeps
            // the earlier items and counts.
            if (e.NavigationMode == NavigationMode.New)
            {
                viewmodel.Items = null;
                viewmodel.Title = null;
                viewmodel.MissingSongs = 0;
                viewmodel.SongImage = null;
                viewmodel.TotalSongs = 0;
                viewmodel.DownloadedSong = 0;
                viewmodel.Isloading = Visibility.Collapsed;
            }
            // Forwarded on every navigation mode, after any reset above.
            viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            viewmodel.navigationHelper.OnNavigatedFrom(e);
        }

        private async void DownloadSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The label switches before the await. A result of 0 restores "download all", while 1
            // or any other value leaves "cancel all" showing.
            viewmodel.DownloadandCancelVisibility = "cancel all";
            int result = await new ContentHelper().GetSubscriptionAndDownload(null, ((MenuFlyoutItem)sender).Tag.ToString(), true,
                                "PLAYER",
                                "SONG",
                                ((MenuFlyoutItem)sender).Tag.ToString(),
                                "PURCHASED"
                               );

            switch (result)
            {
                case 0:
                    viewmodel.DownloadandCancelVisibility = "download all";
                    break;
                case 1:
                    break;
            }
        }

        private async void PurchasedSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            var tappedsong = await new ContentHelper().getSong(((MenuFlyoutItem)sender).Tag.ToString());
            try
            {
                // The file is looked up in the Music library under the name built from title and
                // album. If it is found nothing else happens; any exception from the lookup leads
                // to the purchase web view with the song's DownloadUrl and Id.
                var file = await KnownFolders.MusicLibrary.GetFileAsync(ApiUtility.getSaveExportFormat(tappedsong.Title, tappedsong.Album));
            }
            catch { viewmodel.navigationHelper.GotoWebView(new PrameterHelperWebView() { Title = "Purchasing ...", Tag = "Download", URL = tappedsong.DownloadUrl, SongId = tappedsong.Id}); }
        }

        private async void LikeSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's own Text is passed along with the song.
            await new ContentHelper().SongsLike((sender as MenuFlyoutItem).Text,
                        ((MenuFlyoutItem)sender).Tag as ItemData);
        }

        private void ShareSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
                // The song is stored on the static ModelBase.SharingData before the share UI
                // opens.
                ModelBase.SharingData = (((MenuFlyoutItem)sender).Tag as ItemData);
                DataTransferManager.ShowShareUI();
        }

        private void GetInfoSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            viewmodel.navigationHelper.GoSongInfo(((MenuFlyoutItem)sender).Tag as ItemData);
        }


        private async void AddtoPlaylistSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            await new ContentHelper().AddToPlaylist(((MenuFlyoutItem)sender).Tag as ItemData);
        }

        private void PlayNowSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            viewmodel.navigationHelper.PlaySongNow(((MenuFlyoutItem)sender).Tag.ToString());
        }

        private async void MenuFlyout_Opened(object sender, object e)
        {
            // Items[1] must be a MenuFlyoutItem whose Tag is an ItemData, because its Id
            // identifies the song for the whole menu.
            string songid = (((MenuFlyoutItem)(sender as MenuFlyout).Items[1]).Tag as ItemData).Id.ToString();
            var thissong = await new ContentHelper().getSong(songid);
            // With duplicate ids only the first match is updated; if either lookup gives null the
            // Liked flag stays as it was.
            var playlistsong = viewmodel.Items.Where(x => x.Id == songid).FirstOrDefault();
            if (playlistsong != null && thissong != null)
            {
                if (thissong.Liked)
                {
                    playlistsong.Liked = true;
                }
                else
                {
                    playlistsong.Liked = false;
                }

            }

        }

        private void listViewItem_Holding(object sender, Windows.UI.Xaml.Input.HoldingRoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            FlyoutBase flyout = FlyoutBase.GetAttachedFlyout(element);
            // The flyout shown is the one attached to the held element itself.
            flyout.ShowAt(element);
        }

        private async void RemoveSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // Removal needs a non-null Msisdn; otherwise a registration dialog is shown and only a
            // result of "1" opens registration.
            if (AppSetting.UserProfile.Msisdn != null)
            {
                viewmodel.RemoveSingleSong((((MenuFlyoutItem)sender).Tag as ItemData).Id);
                viewmodel.Items.Remove(((MenuFlyoutItem)sender).Tag as ItemData);
                // Downloaded count drops only for songs whose Downloadstatus is "Complete".
                if ((((MenuFlyoutItem)sender).Tag as ItemData).Downloadstatus == "Complete") { viewmodel.DownloadedSong--; };
                viewmodel.TotalSongs--;
                // For example, removing the last song takes TotalSongs from 1 to 0, which
                // collapses the page content and sets IsDataAvailable to false.
                if (viewmodel.TotalSongs == 0)
                {
                    viewmodel.PageContentVisibility = Visibility.Collapsed;
                    viewmodel.IsDataAvailable = false;
                }
            }
            else
            {
                var res = await new CustomDialogs().RegistrationRequest();
                if (res.ToString() == "1")
                    App.CurrentNavigationHelper.GoRegister();
            }
        }
    }
}

/*
 * Code-behind for a song search results page that hands data and list state to a
 * ViewModel.SearchSongList, which it takes from the page's DataContext. The constructor subscribes
 * to the view model's keyed page events so the view model can ask the page to clear the list
 * selection. Each song's context flyout offers buy, download, like, share, info, add-to-playlist
 * and play-now items. Each item handler reads the song from the MenuFlyoutItem's Tag, either as an
 * id string or as an ItemData, and passes it to ContentHelper or the navigation helper. Opening a
 * flyout refetches the song and copies its Liked flag onto the matching list entry.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;
using Windows.ApplicationModel.Resources;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Store;
using JalleVik.Api;
using JalleVik.Api.DataClass;
using JalleVik.Utility;
using JalleVik.ViewModel;
using DataBaseManager;
using JalleVik.Controls;
using Windows.ApplicationModel;

namespace JalleVik.Views
{
    public sealed partial class SearchSongList : Page
    {
        private ViewModel.SearchSongList _viewmodel;

        public SearchSongList()
        {
            this.InitializeComponent();
            // DataContext is read after InitializeComponent has loaded the page's XAML; the cast
            // throws if it holds any other type.
            _viewmodel = (ViewModel.SearchSongList)this.DataContext;
            _viewmodel.Init(this);
            _viewmodel.pageEvent += _viewmodel_pageEvent;
        }

        /// <summary>
        /// The page acts only on the "CLEAR-SELECTED-INDEX" key; other keys are ignored.
        /// </summary>
        void _viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            switch (obj.Key)
            {               

                case "CLEAR-SELECTED-INDEX":
                    // Both the index and the item are reset so that nothing in the list stays
                    // selected.
                    albumlist.SelectedIndex = -1;
                    albumlist.SelectedItem = null;
                    break;
                default:
                    break;
            }

        }


        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Only a fresh navigation clears the results; back and forward navigation keep the
            // list the user left.
            if (e.NavigationMode == NavigationMode.New)
            {
                _viewmodel.ItemList = null;
            }
            _viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
        }

        private async void PurchaseSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // A null Msisdn means the user has no registered number, so a registration prompt is
            // shown instead of a purchase. A result of "1" opens registration, and any other
            // result does nothing.
            if (AppSetting.UserProfile.Msisdn == null)
            {
                var data = await new CustomDialogs().RegistrationRequest();
                var result = data.ToString();
                switch (result)
                {
                    case "1":
                        App.CurrentNavigationHelper.GoRegister();
                        break;

                    case "0":
                        break;
                }

            }
            else
            {
                // In this handler the Tag holds the song id, which is converted to a string.
                var song = await new ContentHelper().getSong(((sender as MenuFlyoutItem).Tag).ToString());
                // getSong gives null when the song cannot be fetched; the purchase is then skipped.
                if (song == null)
                    return;

                // The purchase runs in a web view opened at the song's DownloadUrl and tagged
                // "Buy", with the song id passed along.
                App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView()
                {
                    URL = song.DownloadUrl,
                    Title = "Purchasing",
                    Tag = "Buy",
                    SongId = song.Id
                });
            }
        }

        private async void DownloadSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The Tag's id string is passed in two argument positions, alongside the "PLAYER",
            // "SONG" and "DOWNLOAD" labels.
            if (await new ContentHelper().GetSubscriptionAndDownload(null, ((sender as MenuFlyoutItem).Tag).ToString(), true, "PLAYER", "SONG", ((sender as MenuFlyoutItem).Tag).ToString(), "DOWNLOAD") != 0)
            {
            }
        }

        private async void LikeSongFromQueue_Click(object sender, RoutedEventArgs e)
        {

            // The item's own Text and its ItemData Tag are both passed to SongsLike.
            await new ContentHelper().SongsLike((sender as MenuFlyoutItem).Text, (sender as MenuFlyoutItem).Tag as ItemData);
        }

        private void ShareSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The song is placed in the static SharingData before the share UI opens, so it is in
            // place when sharing starts.
            ModelBase.SharingData = (sender as MenuFlyoutItem).Tag as ItemData;
            DataTransferManager.ShowShareUI();
        }

        private void GetInfoSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            _viewmodel.navigationHelper.GoSongInfo((sender as MenuFlyoutItem).Tag as ItemData);
        }

        private async void AddtoPlaylistSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            await new ContentHelper().AddToPlaylist((sender as MenuFlyoutItem).Tag as ItemData);
        }

        private void PlayNowSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            _viewmodel.navigationHelper.PlaySongNow(((sender as MenuFlyoutItem).Tag).ToString());
        }

        private void listViewItem_Holding(object sender, HoldingRoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            var f = FlyoutBase.GetAttachedFlyout(element);
            f.ShowAt(element);
        }


        private async void MenuFlyout_Opened(object sender, object e)
        {
            // This relies on the flyout's second item, at index 1, carrying an ItemData Tag whose
            // Id is the song id.
            var songid = ((((((sender as MenuFlyout).Items[1]) as MenuFlyoutItem).Tag) as ItemData).Id).ToString();

            var viewitem = await new ContentHelper().getSong(songid);

            // FirstOrDefault gives null when no list entry has this id, and the update below is
            // then skipped.
            var item = _viewmodel.ItemList.Where(x => x.Id == songid).FirstOrDefault();

            if (item != null && viewitem != null)
            {
                // Any Liked value other than true is stored as false.
                if (viewitem.Liked == true)
                {
                    item.Liked = true;
                }
                else
                {
                    item.Liked = false;
                }
            }
        }

    }
}

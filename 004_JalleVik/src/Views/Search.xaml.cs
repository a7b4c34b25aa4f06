/*
 * Code-behind for the search page, which links the search box, the result list and its rows to a
 * ViewModel.Search taken from the page's DataContext. The page pushes typed text and picked rows
 * into the view model, and the view model calls back through pageEvent. Tapping a group header
 * opens a song list or an album list. Holding a song row opens a flyout whose items fetch that
 * song with Account.getContent before sharing it, showing its info or adding it to a playlist. A
 * New navigation clears the view model's search state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.StartScreen;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using JalleVik.Api;
using DataBaseManager;
using DataBaseManager.HelperClass;
using System.Threading;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Utility;
namespace JalleVik.Views
{
    public sealed partial class Search : Page
    {
        ViewModel.Search _viewmodel;
        public Search()
        {
            this.InitializeComponent();
            searchBox.KeyUp += searchBox_KeyUp;
            // DataContext is read after InitializeComponent, so a DataContext set by the page's
            // XAML is already there. The cast throws if it is not a ViewModel.Search.
            _viewmodel = (ViewModel.Search)DataContext;
            _viewmodel.Init(this);
            // The page subscribes only after Init has received the page.
            _viewmodel.pageEvent += _viewmodel_pageEvent;
        }

        /// <summary>
        /// Only the key "CLEAR-SELECTED-INDEX" is handled. Other keys and the pair's Value are
        /// ignored.
        /// </summary>
        void _viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            var item=obj.Key;
            switch (item)
            {
                case "CLEAR-SELECTED-INDEX":
                    mainList.SelectedIndex = -1;
                    mainList.SelectedItem = null;
                    break;
                
            }
            
        }


        private void searchBox_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            // Enter only drops focus from the box. The search text reaches the view model through
            // TextChanged on every edit.
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                e.Handled = true;
                ContentHelper.LoseFocus(sender);
            }
        }
        protected override void OnNavigatedTo(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            // Only a New navigation resets state. Coming back with Back keeps the earlier text and
            // results, because both the view model fields and the box are left as they were.
            if (e.NavigationMode == Windows.UI.Xaml.Navigation.NavigationMode.New)
            {
                _viewmodel.Items = null;
                _viewmodel.SelectedItem = null;
                _viewmodel.SearchText = null;
                _viewmodel.Timer = null;
                _viewmodel.SearchContent = new List<string>();
                _viewmodel.searchData = new Dictionary<string, ModSearch>();
                searchBox.Text = string.Empty;
            }
            _viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
        }

        private void TextBox_TextChanged(object sender, Windows.UI.Xaml.Controls.TextChangedEventArgs e)
        {
                // Each edit is forwarded, including an empty box as an empty string.
                _viewmodel.SearchText = searchBox.Text;
        }

        private void ListView_SelectionChanged(object sender, Windows.UI.Xaml.Controls.SelectionChangedEventArgs e)
        {
            // Setting SelectedIndex back to -1 raises SelectionChanged again, and this guard
            // ignores that second call. The reset lets the same row be chosen twice in a row.
            if ((sender as ListView).SelectedIndex != -1)
            {
                _viewmodel.SelectedItem = (sender as ListView).SelectedItem as ModSearchListItem;
                (sender as ListView).SelectedIndex = -1;
            }
        }

        private void Grid_Tapped(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            
            // The Grid's Tag must be a ModSearchList. A null Tag, or a null SearchId or
            // SearchSubtype, throws.
            var obj = (sender as Grid).Tag as ModSearchList;
            // The id is compared case-insensitively, so "Song" also goes here. That branch fixes
            // Type to "song", while the other branch passes the item's own SearchType. Both pass
            // the current search text as ContentLang.
            if (obj.SearchId.ToLower() == "song")
                _viewmodel.navigationHelper.GoSearchSongList(new ItemData(){ContentLang = _viewmodel.SearchText,Id = obj.SearchId,Type = "song",Title = obj.SearchTitle,Subtype = obj.SearchSubtype.ToLower()});
            else
            {
                
                _viewmodel.navigationHelper.GoSearchAlbumList(new ItemData(){ContentLang = _viewmodel.SearchText,Id = obj.SearchId,Type = obj.SearchType,Title =obj.SearchTitle,Subtype = obj.SearchSubtype.ToLower()});
            }
            
        }


        private async void ShareSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // The flyout item's Tag holds the song id, and it is fetched as type "SONG" with a
            // fresh token source.
            var info =
                await
                    new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                        AppSetting.UserLanguage, 0, 0, 0, "SONG", (sender as MenuFlyoutItem).Tag.ToString(),
                        new CancellationTokenSource());
            // When ResponseStatus is false, no share sheet is shown and nothing is reported.
            if (info.ResponseStatus)
            {
                // ModelBase.SharingData must be set before ShowShareUI, because the share request
                // is answered from it.
                ModelBase.SharingData = info;
                DataTransferManager.ShowShareUI();

            }
        }

        private async void GetInfoSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            var info =
                await
                    new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                        AppSetting.UserLanguage, 0, 0, 0, "SONG", (sender as MenuFlyoutItem).Tag.ToString(),
                        new CancellationTokenSource());
            var resultInfo = info;

                if (resultInfo.ResponseStatus)
                    _viewmodel.navigationHelper.GoSongInfo(resultInfo);
        }

        private async void AddtoPlaylistSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            var resultInfo =
                await
                    new Account().getContent(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                        AppSetting.UserLanguage, 0, 0, 0, "SONG", (sender as MenuFlyoutItem).Tag.ToString(),
                        new CancellationTokenSource());

            if (resultInfo.ResponseStatus)
            {
                await new ContentHelper().AddToPlaylist(resultInfo);

            }
        }

        private void PlayNowSongFromQueue_Click(object sender, RoutedEventArgs e)
        {
            // Play Now sends the id straight on, without fetching the content first.
            _viewmodel.navigationHelper.PlaySongNow((sender as MenuFlyoutItem).Tag.ToString());
        }

        private void listViewItem_Holding(object sender, HoldingRoutedEventArgs e)
        {
            // The row Grid's Tag is bound to IsHolding, so only song rows open the menu. Album and
            // other rows ignore the hold. The cast throws if the binding gives no bool.
            if ((bool)(sender as FrameworkElement).Tag)
            {
                // The flyout is the one attached to this row element, so it opens anchored at the
                // row that was held.
                FrameworkElement senderElement = sender as FrameworkElement;
                FlyoutBase flyoutBase = FlyoutBase.GetAttachedFlyout(senderElement);

                flyoutBase.ShowAt(senderElement);
            }

        }

    }
}

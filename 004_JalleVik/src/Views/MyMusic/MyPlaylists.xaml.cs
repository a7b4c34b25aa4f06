/*
 * Code-behind for a playlists page. It takes its view model from the DataContext, initialises it
 * with the page, and handles the view model's page events. Navigation is forwarded to the view
 * model's navigation helper. A long press opens the flyout attached to an item, and a successful
 * delete reloads the playlist data.
 */
using DataBaseManager.HelperClass;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Navigation;
using JalleVik.ViewModel.MyMusic;
using Windows.UI.Xaml.Input;
using JalleVik.Api.DataClass;
using JalleVik.Utility;
namespace JalleVik.Views.MyMusic
{
    public sealed partial class MyPlaylists : Page
    {
        JalleVik.ViewModel.MyMusic.MyPlaylists viewmodel;
        public MyPlaylists()
        {
            this.InitializeComponent();

            // The XAML must already have set DataContext to this view model type, so this runs
            // after InitializeComponent.
            viewmodel = DataContext as JalleVik.ViewModel.MyMusic.MyPlaylists;
            viewmodel.Init(this);
            viewmodel.pageEvent += viewmodel_pageEvent;


        }

        void viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            var key = obj.Key;
            switch (key)
            {
                case "CLEAR-SELECTED-INDEX":
                    // The selection is cleared through both SelectedIndex and SelectedItem.
                    lvSongs.SelectedIndex = -1;
                    lvSongs.SelectedItem = null;
                    break;

            }
        }


        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Songs is reset only on fresh navigation, so back and forward keep the loaded data.
            if (e.NavigationMode == NavigationMode.New)
            {
                viewmodel.Songs = null;
            }

            viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            viewmodel.navigationHelper.OnNavigatedFrom(e);
        }

        private async void DeletePlaylist_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's Tag carries the playlist ItemData; analytics and the reload run only
            // if deletion returns true.
            if (await new MyMusicHelper().DeletePlayList((sender as MenuFlyoutItem).Tag as ItemData))
            {
              AnalyticHelper.SetDeletePlaylist(((sender as MenuFlyoutItem).Tag as ItemData).Id, "userplaylist", "PLAYLIST");
                viewmodel.Songs = null;
                var tmpvm = viewmodel;
                ItemData item = await new MyMusicHelper().GetMyPlaylist();
                tmpvm.Songs = item;
                tmpvm = null;
            }

        }

        private void StackPanel_Holding(object sender, HoldingRoutedEventArgs e)
        {
            // The held element's own attached flyout is shown, anchored to that element.
            FlyoutBase.GetAttachedFlyout((FrameworkElement)sender).ShowAt((FrameworkElement)sender);
        }

    }
}

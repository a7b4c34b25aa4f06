/*
 * Code-behind for a song detail page that takes its view model from the DataContext and forwards
 * navigation events to its helper, clearing the song data on leaving. Tapping a grid tagged
 * "Album" and choosing a list item both end in the view model's selectionChanged.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using JalleVik.Api.DataClass;
using JalleVik.ViewModel;


namespace JalleVik.Views
{
    public sealed partial class SongInfo : Page
    {

        JalleVik.ViewModel.SongInfo _viewmodel = null;

        public SongInfo()
        {
            this.InitializeComponent();
            _viewmodel = this.DataContext as JalleVik.ViewModel.SongInfo;
            _viewmodel.Init(this);
        }

        protected override void OnNavigatedTo(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
            // Data is cleared only after the helper has handled leaving, so the next visit starts
            // without the previous song.
            _viewmodel.Data = null;
        }

        private void Grid_Tapped(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            // Tag must be set, or ToString throws; tags other than "Album" do nothing.
            var s = (sender as Grid).Tag.ToString();
            switch (s)
            {
                case "Album":
                    // The album reference has its Type set to "ALBUM" before it is handed on.
                    _viewmodel.Data.AlbumRef.Type = "ALBUM";
                    _viewmodel.selectionChanged(_viewmodel.Data.AlbumRef);
                    break;
            }
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if ((sender as ListView).SelectedIndex != -1)
            {
                // A selected item that is not CategoryPropertyData arrives as null.
                _viewmodel.selectionChanged((sender as ListView).SelectedItem as CategoryPropertyData);
            }
        }
    }
}

using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Views.MyMusic
{
    /// <summary>
    /// The library's categories: rented, downloaded and liked songs, playlists, the journey.
    /// </summary>
    public sealed partial class MyMusic : Page
    {
        private ViewModel.MyMusic.MyMusic _viewmodel;

        public MyMusic()
        {
            this.InitializeComponent();
            // The view model comes from the XAML-declared DataContext, so it is read after
            // InitializeComponent.
            _viewmodel = (ViewModel.MyMusic.MyMusic)this.DataContext;
            _viewmodel.Init(this);
            _viewmodel.pageEvent += _viewmodel_pageEvent;
        }

        void _viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            if (obj.Key == "CLEAR-SELECTED-INDEX")
                lvCategories.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
        }
    }
}

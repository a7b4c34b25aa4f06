using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Views
{
    /// <summary>
    /// All the albums (or artists, playlists) a search found; a tapped one opens its song list.
    /// </summary>
    public sealed partial class SearchAlbumList : Page
    {
        private ViewModel.SearchAlbumList _viewmodel;

        public SearchAlbumList()
        {
            this.InitializeComponent();
            // The view model comes from the XAML-declared DataContext, so it is read after
            // InitializeComponent.
            _viewmodel = (ViewModel.SearchAlbumList)this.DataContext;
            _viewmodel.Init(this);
            _viewmodel.pageEvent += _viewmodel_pageEvent;
        }

        void _viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            if (obj.Key == "CLEAR-SELECTED-INDEX")
                albumlist.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The page is cached: a new search drops the earlier results, going back keeps them.
            if (e.NavigationMode == NavigationMode.New)
                _viewmodel.ItemList = null;
            _viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
        }
    }
}

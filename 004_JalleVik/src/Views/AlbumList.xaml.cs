using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Views
{
    /// <summary>
    /// The albums, artists or moods of a dashboard section; a tapped one opens its song list.
    /// </summary>
    public sealed partial class AlbumList : Page
    {
        private ViewModel.AlbumList _viewmodel;

        public AlbumList()
        {
            this.InitializeComponent();
            // The view model comes from the XAML-declared DataContext, so it is read after
            // InitializeComponent.
            _viewmodel = (ViewModel.AlbumList)this.DataContext;
            _viewmodel.Init(this);
            _viewmodel.pageEvent += _viewmodel_pageEvent;
        }

        void _viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            if (obj.Key == "CLEAR-SELECTED-INDEX")
                lvAlbums.SelectedIndex = -1;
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

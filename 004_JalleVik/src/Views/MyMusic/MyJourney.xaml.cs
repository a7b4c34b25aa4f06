using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Views.MyMusic
{
    /// <summary>
    /// The songs the user has listened to; a tapped one is played.
    /// </summary>
    public sealed partial class MyJourney : Page
    {
        private ViewModel.MyMusic.MyJourney _viewmodel;

        public MyJourney()
        {
            this.InitializeComponent();
            // The view model comes from the XAML-declared DataContext, so it is read after
            // InitializeComponent.
            _viewmodel = (ViewModel.MyMusic.MyJourney)this.DataContext;
            _viewmodel.Init(this);
            _viewmodel.pageEvent += _viewmodel_pageEvent;
        }

        void _viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            if (obj.Key == "CLEAR-SELECTED-INDEX")
                lvJourney.SelectedIndex = -1;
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

using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Views
{
    /// <summary>
    /// The radio stations; a tapped one plays.
    /// </summary>
    public sealed partial class RadioStation : Page
    {
        private ViewModel.RadioStation _viewmodel;

        public RadioStation()
        {
            this.InitializeComponent();
            // The view model comes from the XAML-declared DataContext, so it is read after
            // InitializeComponent.
            _viewmodel = (ViewModel.RadioStation)this.DataContext;
            _viewmodel.Init(this);
            _viewmodel.pageEvent += _viewmodel_pageEvent;
        }

        void _viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            if (obj.Key == "CLEAR-SELECTED-INDEX")
                lvRadios.SelectedIndex = -1;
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

using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Views.MySettings
{
    /// <summary>
    /// Rate and share the app, FAQ, terms, privacy, contact, and the app tour.
    /// </summary>
    public sealed partial class Support : Page
    {
        private ViewModel.MySettings.Support _viewmodel;

        public Support()
        {
            this.InitializeComponent();
            // The view model comes from the XAML-declared DataContext, so it is read after
            // InitializeComponent.
            _viewmodel = (ViewModel.MySettings.Support)this.DataContext;
            _viewmodel.Init(this);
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

using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Views.MySettings
{
    /// <summary>
    /// App language, notifications, auto playlists, download over wifi only, and the account reset.
    /// </summary>
    public sealed partial class AppSettings : Page
    {
        private ViewModel.MySettings.AppSettings _viewmodel;

        public AppSettings()
        {
            this.InitializeComponent();
            // The view model comes from the XAML-declared DataContext, so it is read after
            // InitializeComponent.
            _viewmodel = (ViewModel.MySettings.AppSettings)this.DataContext;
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

using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Views.MySettings
{
    /// <summary>
    /// The music language beside English and Hindi, and the streaming and download quality.
    /// </summary>
    public sealed partial class MusicPreference : Page
    {
        private ViewModel.MySettings.MusicPreference _viewmodel;

        public MusicPreference()
        {
            this.InitializeComponent();
            // The view model comes from the XAML-declared DataContext, so it is read after
            // InitializeComponent.
            _viewmodel = (ViewModel.MySettings.MusicPreference)this.DataContext;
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

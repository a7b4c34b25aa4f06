/*
 * Code-behind for a settings page that takes its view model from the XAML DataContext, initializes
 * it with the page, and forwards navigation events to that view model's navigation helper. A fresh
 * (New) navigation resets the profile data, the button label and the loading indicator before the
 * helper runs. Taps on the page's list are mapped by position to actions, and the selection is
 * then cleared so the same entry can be tapped again.
 */
using Windows.UI.Xaml;
using JalleVik.ViewModel;
using Windows.UI.Xaml.Controls;

namespace JalleVik.Views
{
    public sealed partial class Settings : Page
    {
        JalleVik.ViewModel.Settings _viewmodel = null;

        public Settings()
        {
            this.InitializeComponent();
            // The `as` cast yields null if the DataContext is not this view model type, and the
            // Init call below would then throw.
            _viewmodel = this.DataContext as JalleVik.ViewModel.Settings;
            _viewmodel.Init(this);
        }

        protected override void OnNavigatedTo(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            // Only a New navigation resets state; Back or Forward navigation keeps whatever the
            // view model already held.
            if (e.NavigationMode == Windows.UI.Xaml.Navigation.NavigationMode.New)
            {
                _viewmodel.Profiledata = null;
                _viewmodel.Name = Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("RegiterButton");
                _viewmodel.Isloading = Visibility.Collapsed;
            }
            _viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
        }

        private async void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting SelectedIndex to -1 after handling raises SelectionChanged again, and this
            // check makes that second event do nothing.
            if ((sender as ListView).SelectedIndex != -1)
            {
                switch ((sender as ListView).SelectedIndex)
                {
                    // Cases follow item order in the list, e.g. the third item (index 2) opens app
                    // settings for the stored user profile.
                    case 0:
                        _viewmodel.register();
                        break;
                    case 1:
                        _viewmodel.navigationHelper.GotoMusicPreference(DataBaseManager.HelperClass.AppSetting.UserProfile);
                        break;
                    case 2:
                        _viewmodel.navigationHelper.GotoAppSettings(DataBaseManager.HelperClass.AppSetting.UserProfile);
                        break;
                    case 3:
                        _viewmodel.navigationHelper.GotoSupport();
                        break;
                    case 4:
                        _viewmodel.devlopmentsetting();
                        break;
                }
                (sender as ListView).SelectedIndex = -1;
            }
        }
    }
}

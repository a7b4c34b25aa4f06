using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Views
{
    /// <summary>
    /// The user's packs with their subscribe or unsubscribe buttons, and the way to a promo code.
    /// </summary>
    public sealed partial class MyAccount : Page
    {
        private ViewModel.MyAccount _viewmodel;

        public MyAccount()
        {
            this.InitializeComponent();
            // The view model comes from the XAML-declared DataContext, so it is read after
            // InitializeComponent.
            _viewmodel = (ViewModel.MyAccount)this.DataContext;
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

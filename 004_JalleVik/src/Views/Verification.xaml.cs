using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Views
{
    /// <summary>
    /// The PIN sent to the number being registered: continue with it, have it sent again or
    /// called out, or skip.
    /// </summary>
    public sealed partial class Verification : Page
    {
        private ViewModel.Verify _viewmodel;

        public Verification()
        {
            this.InitializeComponent();
            // The view model comes from the XAML-declared DataContext, so it is read after
            // InitializeComponent.
            _viewmodel = (ViewModel.Verify)this.DataContext;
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

using System;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.Networking.Connectivity;
using JalleVik.ViewModel;
using Windows.UI.Popups;

// The Basic Page item template is documented at http://go.microsoft.com/fwlink/?LinkId=234237

namespace JalleVik.Views
{
    /// <summary>
    /// A basic page that provides characteristics common to most applications.
    /// </summary>
    public sealed partial class Register : Page
    {
        private ViewModel.Register _viewmodel;

        public Register()
        {
            this.InitializeComponent();

            // The view model comes from the XAML-declared DataContext. It must be read after
            // InitializeComponent has created it.
            _viewmodel = (ViewModel.Register)this.DataContext;

            txtMobileMumber.KeyUp += txtMobileMumber_KeyUp;

            _viewmodel.Init(this);
           
        }

        private void txtMobileMumber_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Enter)
            {
                e.Handled = true;
                // Enter dismisses the keyboard by moving focus away, instead of inserting anything
                // into the number box.
                JalleVik.Utility.ContentHelper.LoseFocus(sender);
            }
        }
        
        /// <summary>
        /// Invoked when this page is about to be displayed in a Frame.
        /// </summary>
        /// <param name="e">Event data that describes how this page was reached.
        /// This parameter is typically used to configure the page.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // The number box is emptied on leaving, so returning to the page starts blank.
            // Clearing it raises TextChanged, which also empties MobileNumber.
            if(!string.IsNullOrEmpty(txtMobileMumber.Text))
                txtMobileMumber.Text = string.Empty;
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only input is stored as an empty string. Any other input is passed
            // through untrimmed.
            if (txtMobileMumber.Text.Trim().Length == 0)
                _viewmodel.MobileNumber = txtMobileMumber.Text.Trim();
            else
                _viewmodel.MobileNumber = txtMobileMumber.Text;
        }
    }
}

using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using JalleVik.ViewModel;
using JalleVik.Utility;

namespace JalleVik.Views
{
    public sealed partial class CreateProfile : Page
    {
        public Profile _viewmodel;
        public CreateProfile()
        {
            this.InitializeComponent();
            _viewmodel = (Profile)this.DataContext;
            // KeyUp is wired here; TextChanged is wired in XAML.
            txtUserName.KeyUp += txtUserName_KeyUp;
            _viewmodel.Init(this);
        }

        void txtUserName_KeyUp(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            // Enter drops focus so the on-screen keyboard closes, and Handled keeps the key from
            // reaching other handlers.
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                e.Handled = true;
                ContentHelper.LoseFocus(sender);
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
            // Keyboard focus on arrival opens the keyboard for the name entry at once.
            txtUserName.Focus(FocusState.Keyboard);

        }

        /// <summary>
        /// Invoked when this page is no longer displayed.
        /// </summary>
        /// <param name="e">Event data that describes how this page was reached.
        /// This parameter is typically used to configure the page.</param>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A name of only spaces is stored as an empty string, so the view model never sees
            // blank text; any other text is kept as typed, with its spaces.
            if (txtUserName.Text.Trim().Length == 0)
            {
                _viewmodel.UserName = txtUserName.Text.Trim();
                return;
            }
            _viewmodel.UserName = txtUserName.Text;
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
        }


    }

     
}

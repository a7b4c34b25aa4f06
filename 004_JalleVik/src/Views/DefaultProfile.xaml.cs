/*
 * Code-behind for a profile creation page whose view model comes from the DataContext. The
 * navigation parameter goes to the view model's loaddata as ProfileData, leaving records the
 * screen as closed for analytics, and each user name change reaches the view model.
 */
using DataBaseManager.HelperClass;
using DataBaseManager.Model;
using System;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api.DataClass;
using JalleVik.Utility;

namespace JalleVik.Views
{
    public sealed partial class DefaultProfile : Page
    {
        ViewModel.DefaultProfile _viewmodel;

        public DefaultProfile()
        {
            InitializeComponent();
            _viewmodel = (DataContext as ViewModel.DefaultProfile);
            txtUserName.KeyUp += new KeyEventHandler(txtUserName_KeyUp);
            _viewmodel.Init(this);
        }

        private void txtUserName_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            // Enter is marked handled and focus leaves the box, so the key ends editing instead of
            // travelling on to other handlers.
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                e.Handled = true;
                ContentHelper.LoseFocus(sender);
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            _viewmodel.loaddata(e.Parameter as ProfileData);
        }
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            AppSetting.ScreenId = "CREATE_PROFILE"; AnalyticHelper.SetScreenClosed();
            base.OnNavigatedFrom(e);
        }


        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only text becomes an empty name, while other text keeps its spaces: "  "
            // gives "", but " Ann " stays " Ann ".
            if (txtUserName.Text.Trim().Length == 0)
                _viewmodel.UserName = txtUserName.Text.Trim();
            else _viewmodel.UserName = txtUserName.Text;
        }
    }
}

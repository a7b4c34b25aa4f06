/*
 * Backs the promo code entry page, where the XAML sets the view model as DataContext and the
 * constructor hands the page to it through Init. Navigation events go to the view model's
 * navigationHelper. Each edit of the text box is copied into the view model's PromoCode, and
 * leaving the page empties the box.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using JalleVik.ViewModel;
using Windows.Storage.Pickers;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.Networking.BackgroundTransfer;
using DataBaseManager.HelperClass;
using Windows.UI.Xaml.Media.Animation;
using Windows.Media.Playback;
using Newtonsoft.Json;
using Windows.UI.Popups;
using Windows.ApplicationModel.Core;

namespace JalleVik.Views
{
    public sealed partial class MyAccountPromoCode : Page
    {
        JalleVik.ViewModel.MyAccountPromoCode viewmodel;

        public MyAccountPromoCode()
        {
            this.InitializeComponent();
            // InitializeComponent must run first so the XAML-declared DataContext exists; if it is
            // another type the cast throws.
            viewmodel = (JalleVik.ViewModel.MyAccountPromoCode)DataContext;
            viewmodel.Init(this);
        }
        #region Navigation
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            viewmodel.navigationHelper.OnNavigatedTo(e);
        }
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            if (!String.IsNullOrEmpty(txtPromo.Text))
            {
                // Setting Text raises txtPromo_TextChanged, so PromoCode is reset to empty as well
                // and an old code is not kept for the next visit.
                txtPromo.Text = string.Empty;
            }
            base.OnNavigatedFrom(e);
            viewmodel.navigationHelper.OnNavigatedFrom(e);
        }
        #endregion
        private void txtPromo_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every keystroke, so PromoCode always matches the box contents.
            viewmodel.PromoCode = txtPromo.Text;
        }
    }
}

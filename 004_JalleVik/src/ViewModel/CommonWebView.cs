/*
 * A page view model that hooks navigation load and save events once base initialization has run,
 * and tears itself down through the base class when page state is saved.
 */
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

using JalleVik.Utility;

namespace JalleVik.ViewModel
{
    public class CommonWebView :IviewModel
    {
        public override void ClearCache()
        {
        }

        public override void Init(Page page)
        {
            base.Initialize(page);
            // Handlers are attached only after base.Initialize(page) has run for this page.
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        private void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            // Saving state is treated as leaving the page, so the base teardown runs here.
            base.Distroy();
        }

        private void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            PrameterHelperWebView prarameter = (PrameterHelperWebView)e.NavigationParameter;
        }
    }
}

using System;
using DataBaseManager.HelperClass;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace JalleVik.ViewModel
{
    /// <summary>
    /// The profile screen of the first run for a carrier user whose number is known (after the
    /// tour): the same name and picture as Profile, but done means the first run is over and the
    /// shell opens in a new root frame, as the tour's other way out does.
    /// </summary>
    public class DefaultProfile : Profile
    {
        protected override void Finish()
        {
            Frame rootFrame = new Frame();
            Window.Current.Content = rootFrame;
            new AppSetting().FirstTime = false;
            if (!rootFrame.Navigate(typeof(Views.mainFrame), null))
            {
                throw new Exception("Failed to Dashboard");
            }
        }
    }
}
